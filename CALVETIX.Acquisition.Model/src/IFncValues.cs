using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Object type that represents a record layout values
    /// Holds functions for Signal Range values.
    /// is DataType.None if not defined
    /// </summary>
    public interface IFncValues
    {
        /// <summary>
        /// Position of the function values within the record layout.
        /// </summary>
        ushort Position { 
            get; 
        }

        /// <summary>
        /// DataType.None here means the record layout defines no function values.
        /// </summary>
        DataType DataType { 
            get; 
        }

        IndexMode IndexMode { 
            get; 
        }

        AddressingType Addressing { 
            get; 
        }
    }
}
