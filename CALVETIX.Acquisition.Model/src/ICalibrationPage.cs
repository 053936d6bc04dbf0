namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// This class represents a calibration page.
    /// </summary>
    public interface ICalibrationPage : Shared.Model.IParamObject, ISignalList
    {
        /// <summary>
        /// Gets/sets the page number.
        /// </summary>
        ushort PageNumber { get; set; }

        /// <summary>
        /// Gets/sets the address extension.
        /// </summary>
        byte AddressExtension { get; set; }

        /// <summary>
        /// Gets/sets the base address.
        /// </summary>
        uint BaseAddress { get; set; }

        /// <summary>
        /// Gets/sets the page length.
        /// </summary>
        uint PageLength { get; set; }

        /// <summary>
        /// Gets/sets the memory type.
        /// </summary>
        MemorySegmentMemoryType MemoryType { get; set; }
    }
}
