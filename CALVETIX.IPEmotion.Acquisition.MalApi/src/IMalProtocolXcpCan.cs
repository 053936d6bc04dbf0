namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface des XCP-on-CAN-Protokolls
    /// </summary>
    public interface IMalProtocolXcpCan : IMalProtocolXcp, IMalProtocol, IMalNode
    {
        /// <summary>
        /// Gets or sets the CAN Identifier Master.
        /// </summary>
        uint CanIDMaster
        {
            // 11-bit identifiers stop at 0x7FF and 29-bit ones at 0x1FFFFFFF; both fit in the
            // uint.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CAN Identifier Slave.
        /// </summary>
        uint CanIDSlave
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Max. DLC Required.
        /// </summary>
        bool MaxDlcRequired
        {
            get;
            set;
        }
    }
}
