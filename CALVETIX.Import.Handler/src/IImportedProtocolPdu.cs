namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// PDU protocol over Ethernet.
    /// </summary>
    public interface IImportedProtocolPdu : IImportedProtocolEthernetBased
    {
    }
}
