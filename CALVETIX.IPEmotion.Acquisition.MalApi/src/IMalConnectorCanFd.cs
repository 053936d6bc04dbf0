namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines CAN-FD-Anschlusses
    /// </summary>
    public interface IMalConnectorCanFd : IMalConnectorCan, IMalConnectorBus, IMalNode
    {
        /// <summary>
        /// True when the bus runs CAN FD frames, false for classic CAN.
        /// </summary>
        bool UseFd
        {
            get;
            set;
        }
    }
}
