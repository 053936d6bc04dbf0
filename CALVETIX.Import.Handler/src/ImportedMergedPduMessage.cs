/*
 * Copies a message. When its parent is an IP transport layer, the parent is replaced with a merged
 * layer copy, which copies its own ancestors in turn.
 */
using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Handler
{
  public class ImportedMergedPduMessage : ImportedPduMessage
  {
    public ImportedMergedPduMessage(ImportedPduMessage msg) : base(msg)
    {
      ImportedPduIpTransportLayer parent = msg.Parent as ImportedPduIpTransportLayer;
      if (parent != null)
      {
        ImportedMergedPduIpTransportLayer mergedParent = new ImportedMergedPduIpTransportLayer(parent);
        this.Parent = mergedParent;
      }
    }
  }
}
