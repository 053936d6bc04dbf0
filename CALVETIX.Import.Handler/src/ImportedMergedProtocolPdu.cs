/*
 * Copies a protocol. When its parent is an ECU, the copy is given a new ECU copy as parent, which
 * ends the merged chain.
 */
namespace CALVETIX.Import.Handler
{
  public class ImportedMergedProtocolPdu : ImportedProtocolPdu
  {
    public ImportedMergedProtocolPdu(ImportedProtocolPdu proto) : base(proto)
    {
      ImportedEcu parent = proto.Parent as ImportedEcu;
      if (parent != null)
      {
        ImportedEcu mergedParent = new ImportedEcu(parent);
        this.Parent = mergedParent;
      }
    }
  }
}
