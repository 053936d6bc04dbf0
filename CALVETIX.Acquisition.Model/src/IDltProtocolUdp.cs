namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// DLT over UDP.
    /// </summary>
    public interface IDltProtocolUdp : IDltProtocolEthernet
    {
    }
}
