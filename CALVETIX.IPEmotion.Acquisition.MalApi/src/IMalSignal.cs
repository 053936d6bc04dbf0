namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface eines Signals. Basis für alle Signaltypen
    /// </summary>
    public interface IMalSignal : IMalChannel, IMalNode
    {
        /// <summary>
        /// Gets or sets the B Start.
        /// </summary>
        int StartBit
        {
            // Start and length are in bits, so a field beginning at byte 2 starts at bit 16.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the B Laenge.
        /// </summary>
        int BitCount
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Bitmaske.
        /// </summary>
        ulong BitMask
        {
            // ulong leaves room for a 64-bit mask.
            get;
            set;
        }

        ByteOrder ByteOrder
        {
            get;
            set;
        }
    }
}
