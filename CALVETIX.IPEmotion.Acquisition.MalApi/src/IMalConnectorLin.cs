namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines LIN-Anschlusses
    /// </summary>
    public interface IMalConnectorLin : IMalConnectorBus, IMalNode
    {
    }
}
