namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System.Collections.Generic;
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface eines CanDb Signals
    /// </summary>
    public interface IMalSignalCanDb : IMalSignal, IMalChannel, IMalNode
    {
        /// <summary>
        /// Gets or sets the CAN-ID.
        /// </summary>
        uint CanID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Signal-Key für die Eindeutigkeit eines Signalnamens.
        /// </summary>
        string SignalKey
        {
            // Names may repeat; this key is what keeps each signal distinct.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the MultiplexerType.
        /// </summary>
        MultiplexerType MultiplexerType
        {
            get;
            set;
        }

        /// <summary>
        /// Get-only: filters are added or removed on the returned list itself.
        /// </summary>
        List<IMalSignalDataFilter> FilterList
        {
            get;
        }
    }
}
