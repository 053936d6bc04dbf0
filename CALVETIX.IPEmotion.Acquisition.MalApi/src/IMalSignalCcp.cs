namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface eines CCP Signals
    /// </summary>
    public interface IMalSignalCcp : IMalSignal, IMalChannel, IMalNode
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
        /// Read-only, unlike Address, AddressExt, ArrayIndex and SignalKey.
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
