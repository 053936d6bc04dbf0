namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface einer Uds Signals
    /// </summary>
    public interface IMalSignalUds : IMalSignal, IMalChannel, IMalNode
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
        /// Read-only, unlike the other members of this interface.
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

        /// <summary>
        /// ReadService and AddressType are what this interface adds over the members shared with
        /// the KWP signal.
        /// </summary>
        ServiceJobType ReadService
        {
            get;
            set;
        }

        AddressType AddressType
        {
            get;
            set;
        }
    }
}
