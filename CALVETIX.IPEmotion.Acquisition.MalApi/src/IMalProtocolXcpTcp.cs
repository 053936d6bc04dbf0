namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface des XCP-on-TCP-Protokolls
    /// </summary>
    public interface IMalProtocolXcpTcp : IMalProtocolXcpEthernet, IMalProtocolXcp, IMalProtocol, IMalNode
    {
    }
}
