namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// DLT over TCP.
    /// </summary>
    public interface IDltProtocolTcp : IDltProtocolEthernet
    {
    }
}
