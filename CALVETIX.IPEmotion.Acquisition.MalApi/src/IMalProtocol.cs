namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines Protokolls; base of all protocol interfaces.
    /// </summary>
    public interface IMalProtocol : IMalNode
    {
    }
}
