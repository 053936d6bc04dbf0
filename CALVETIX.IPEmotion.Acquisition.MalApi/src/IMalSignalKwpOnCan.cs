namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface einer KWP on CAN Signals
    /// </summary>
    public interface IMalSignalKwpOnCan : IMalSignal, IMalChannel, IMalNode
    {
        uint Address
        {
            get;
            set;
        }

        int AddressExt
        {
            get;
            set;
        }

        int ArrayIndex
        {
            get;
            set;
        }

        /// <summary>
        /// Read-only, unlike the settable address, extension, index and key.
        /// </summary>
        string SplittedName
        {
            get;
        }

        /// <summary>
        /// Gets or sets the Signal-Key für die Eindeutigkeit eines Signalnamens.
        /// </summary>
        string SignalKey
        {
            get;
            set;
        }
    }
}
