using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// This class provides a container for an axis description.
    /// </summary>
    public interface IAxisPoints
    {
        #region Properties
        /// <summary>
        /// Contains the position of the axis points memory block within the referencing record layout.
        /// </summary>
        ushort Position { get; }

        /// <summary>
        /// Contains the data type of the memory block for the axis points.
        /// </summary>
        DataType DataType { get; }

        /// <summary>
        /// Contains the information if the indexing of the memory cells is incremented (not valid in XSD)
        /// </summary>
        bool IndexIncrement { get; }

        /// <summary>
        /// Gets the axis points addressing or calibrating object type.
        /// </summary>
        AddressingType Addressing { get; }
        #endregion Properties
    }
}
