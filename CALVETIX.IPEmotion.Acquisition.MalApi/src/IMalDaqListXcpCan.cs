namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer XCP-on-CAN-DAQ-Liste
    /// </summary>
    public interface IMalDaqListXcpCan : IMalDaqListXcp, IMalDaqList, IMalNode
    {
        /// <summary>
        /// Gets or sets the CAN-ID of the DAQ list; bit 31 set marks an extended identifier.
        /// </summary>
        uint CanID
        {
            get;
            set;
        }
    }
}
