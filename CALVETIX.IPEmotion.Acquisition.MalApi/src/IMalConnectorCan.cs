namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines CAN-Anschlusses
    /// </summary>
    public interface IMalConnectorCan : IMalConnectorBus, IMalNode
    {
    }
}
