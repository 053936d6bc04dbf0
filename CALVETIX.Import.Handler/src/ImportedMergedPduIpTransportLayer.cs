/*
 * Copies a transport layer. When the layer's parent is a protocol, the copy gets a new merged
 * protocol copy as its parent.
 */
namespace CALVETIX.Import.Handler
{
  public class ImportedMergedPduIpTransportLayer : ImportedPduIpTransportLayer
  {
    public ImportedMergedPduIpTransportLayer(ImportedPduIpTransportLayer layer) : base(layer)
    {
      ImportedProtocolPdu parent = layer.Parent as ImportedProtocolPdu;
      if (parent != null)
      {
        ImportedMergedProtocolPdu mergedParent = new ImportedMergedProtocolPdu(parent);
        this.Parent = mergedParent;
      }
    }
  }
}
