namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface eines XCP Signals
    /// </summary>
    public interface IMalSignalXcp : IMalSignal, IMalChannel, IMalNode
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
        /// Read-only; the address fields and key stay settable.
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
