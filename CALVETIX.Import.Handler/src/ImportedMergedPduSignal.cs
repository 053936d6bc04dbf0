/*
 * Builds a copy of a signal for merging whose ancestors, up to the ECU, are all new merged copies.
 * CompareSignalProperties then marks each PDU property that differs from another signal as mixed.
 * It also hands the other signal's message, layer, protocol and ECU to the matching compare method
 * on its own ancestors.
 */
namespace CALVETIX.Import.Handler
{
  public class ImportedMergedPduSignal : ImportedPduSignal
  {
    public ImportedMergedPduSignal(ImportedPduSignal sig) : base(sig)
    {
      ImportedPduMessage parent = sig.Parent as ImportedPduMessage;
      if (parent != null)
      {
        ImportedMergedPduMessage mergedParent = new ImportedMergedPduMessage(parent);
        this.Parent = mergedParent;
      }
    }

    public override void CompareSignalProperties(ImportedSignalBase sig)
    {
      base.CompareSignalProperties(sig);
      // The casts throw if sig is not an ImportedPduSignal. These flags are only ever set to true
      // here, so differences build up over repeated comparisons.
      if (this.Timeout != ((ImportedPduSignal)sig).Timeout)
      {
        this.TimeoutMixed = true;
      }
      if (this.Cyclic != ((ImportedPduSignal)sig).Cyclic)
      {
        this.CyclicMixed = true;
      }
      if (this.MessageId != ((ImportedPduSignal)sig).MessageId)
      {
        this.MessageIdMixed = true;
      }
      if (this.UpdateBitPosition != ((ImportedPduSignal)sig).UpdateBitPosition)
      {
        this.UpdateBitPositionMixed = true;
      }
      ImportedPduMessage ownMessage = this.Parent as ImportedPduMessage;
      if (ownMessage == null)
      {
        return;
      }
      ImportedPduIpTransportLayer ownLayer = ownMessage.Parent as ImportedPduIpTransportLayer;
      // Each level is resolved with as-casts, so a chain that breaks off yields nulls instead of
      // throwing. Nulls on the other side are passed on unchanged to the compare methods.
      ImportedProtocolPdu ownProtocol = ownLayer != null ? ownLayer.Parent as ImportedProtocolPdu : null;
      ImportedEcu ownEcu = ownProtocol != null ? ownProtocol.Parent as ImportedEcu : null;
      ImportedPduMessage otherMessage = sig.Parent as ImportedPduMessage;
      ImportedPduIpTransportLayer otherLayer = otherMessage != null ? otherMessage.Parent as ImportedPduIpTransportLayer : null;
      ImportedProtocolPdu otherProtocol = otherLayer != null ? otherLayer.Parent as ImportedProtocolPdu : null;
      ImportedEcu otherEcu = otherProtocol != null ? otherProtocol.Parent as ImportedEcu : null;
      ownMessage.CompareMessages(otherMessage);
      if (ownLayer != null)
      {
        ownLayer.CompareLayers(otherLayer);
      }
      if (ownProtocol != null)
      {
        ownProtocol.CompareProtocols(otherProtocol);
      }
      if (ownEcu == null)
      {
        return;
      }
      ownEcu.CompareEcus(otherEcu);
    }
  }
}
