namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// GMLAN signal read by memory address, and possibly an array.
    /// </summary>
    public interface IGmLanSignal : IArraySignal, IImportedSignal
	{
        /// <summary>
        /// ECU memory address of the signal.
        /// </summary>
        uint Address { get; set; }

        // -1 = No Data, ... -> A = EXT(0x406), B = IND(0xFE), R = REQ_SEED(0x34)
        int AddressExt { get; set; }

        /// <summary>
        /// Read-only; true marks a placeholder slot rather than a real signal.
        /// </summary>
        bool IsEmptySlot { get; }

        /// <summary>
        /// Read-only size of the signal.
        /// </summary>
        byte Size { get; }
    }
}
