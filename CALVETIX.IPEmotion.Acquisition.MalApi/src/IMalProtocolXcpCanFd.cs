namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface des XCP-on-CAN-FD-Protokolls und XCP-on-CAN-FD PIKT-Protokolls
    /// </summary>
    public interface IMalProtocolXcpCanFd : IMalProtocolXcpCan, IMalProtocolXcp,
                                            IMalProtocol, IMalNode
    {
        /// <summary>
        /// Gets or sets the Max. DLC CAN-FD.
        /// </summary>
        byte FdMaxDlc
        {
            // CAN FD DLC codes run 0 to 15, and code 15 stands for 64 data bytes.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Max. DLC CAN-FD Required.
        /// </summary>
        bool FdMaxDlcRequired
        {
            // Separate from the inherited MaxDlcRequired; the two flags are set independently.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Receiver Sample Point.
        /// </summary>
        byte FdReceiverSamplePoint
        {
            // The sample point and bit timing settings are bytes, so each lies in 0..255.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the BTL Cycles.
        /// </summary>
        byte FdBtlCycles
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Sync Jump Width (SJW).
        /// </summary>
        byte FdSjw
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Sync Edge.
        /// </summary>
        byte FdSyncEdge
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Sender Sample Point.
        /// </summary>
        byte FdSenderSamplePoint
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Transceiver Delay Compensation.
        /// </summary>
        bool FdTransceiverDelayCompensation
        {
            get;
            set;

        }
    }
}
