namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// XCP ethernet transport layer based on TCP.
    /// </summary>
    public interface IXcpProtocolTcp : IXcpProtocolEthernet
    {
    }
}
