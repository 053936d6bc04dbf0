namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// XCP over TCP.
    /// </summary>
    public interface IImportedProtocolXcpOnTcp : IImportedProtocolXcpOnEthernet
    {
    }
}
