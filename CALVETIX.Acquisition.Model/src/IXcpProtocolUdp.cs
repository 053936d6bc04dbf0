namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// XCP ethernet transport layer based on UDP.
    /// </summary>
    public interface IXcpProtocolUdp : IXcpProtocolEthernet
    {
    }
}
