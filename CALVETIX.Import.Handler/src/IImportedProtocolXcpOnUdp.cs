namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// XCP over UDP.
    /// </summary>
    public interface IImportedProtocolXcpOnUdp : IImportedProtocolXcpOnEthernet
    {
    }
}
