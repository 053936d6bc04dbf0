namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface des J1939-Protokolls
    /// </summary>
    public interface IMalProtocolJ1939 : IMalProtocol, IMalNode
    {
    }
}
