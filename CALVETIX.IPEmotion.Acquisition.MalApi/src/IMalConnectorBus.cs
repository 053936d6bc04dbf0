namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines Busanschlusses; base of the CAN, LIN, FlexRay and Ethernet connectors.
    /// </summary>
    public interface IMalConnectorBus : IMalNode
    {
    }
}
