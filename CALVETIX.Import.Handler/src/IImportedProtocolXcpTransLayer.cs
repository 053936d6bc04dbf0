/*
 * Names and versions an XCP transport layer; the name can be written, the version only read.
 */
namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolXcpTransLayer
    {
        ushort TransportLayerVersion { get; }
        string TransportLayerName { get; set; }
    }
}
