namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines Ethernet-Anschlusses
    /// </summary>
    public interface IMalConnectorEth : IMalConnectorBus, IMalNode
    {
    }
}
