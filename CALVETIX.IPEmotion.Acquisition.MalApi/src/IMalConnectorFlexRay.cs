namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines FlexRay-Anschlusses
    /// </summary>
    public interface IMalConnectorFlexRay : IMalConnectorBus, IMalNode
    {
    }
}
