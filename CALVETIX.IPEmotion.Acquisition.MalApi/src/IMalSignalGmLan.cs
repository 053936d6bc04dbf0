namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface eines GM LAN Signals
    /// </summary>
    public interface IMalSignalGmLan : IMalSignal, IMalChannel, IMalNode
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

        byte JobMode
        {
            get;
            set;
        }

        /// <summary>
        /// A byte, matching the protocol's FreeDpidRange bounds; PID below is ushort like
        /// FreePidRange.
        /// </summary>
        byte DPID
        {
            get;
            set;
        }

        /// <summary>
        /// A byte, so the start position lies in 0..255.
        /// </summary>
        byte DPIDStartByte
        {
            get;
            set;
        }

        ushort PID
        {
            get;
            set;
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
