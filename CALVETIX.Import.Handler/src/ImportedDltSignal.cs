/*
 * Represents a signal imported from a DLT description, adding string-layout settings and a PDU id
 * to the base imported signal. Setting Parent caches the parent message's own parent as the
 * protocol, which ProtocolName, ProtocolType and Protocol then read back. CompareSignalProperties
 * sets a Mixed flag for each field that differs from another DLT signal, then compares the owning
 * message, protocol and ECU in turn.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;

namespace CALVETIX.Import.Handler {

  /// <summary>
  /// Signal imported from DLT file
  /// </summary>
  public class ImportedDltSignal : ImportedSignal, IDltSignal {

    private IImportedProtocol _protocol;

    public ImportedDltSignal(bool s, string n, string k, string d) : base(s, n, k, d) {}

    /// <summary>
    /// Copies the DLT-specific fields from sig; the Mixed flags are not copied and start out false.
    /// </summary>
    protected internal ImportedDltSignal(ImportedDltSignal sig) : base(sig) {
      PrefixedLengthBits = sig.PrefixedLengthBits;
      StringTermination = sig.StringTermination;
      StringEncoding = sig.StringEncoding;
      StringLengthInfo = sig.StringLengthInfo;
      StringMinLength = sig.StringMinLength;
      StringMaxLength = sig.StringMaxLength;
      PduId = sig.PduId;
    }

    /// <summary>
    /// Caches the grandparent as the protocol. The cache is null if value is null, or if value's
    /// parent does not implement IImportedProtocol.
    /// </summary>
    public override IParamObject Parent {
      set {
        base.Parent = value;
        _protocol = value?.Parent as IImportedProtocol;
      }
    }

    /// <summary>
    /// Reads the cached protocol, so Parent must already hold a message whose parent implements
    /// IImportedProtocol; otherwise _protocol is null and this access throws a
    /// NullReferenceException.
    /// </summary>
    public override string ProtocolName => _protocol.ProtocolName;

    public override ProtocolTypes ProtocolType => _protocol.ProtocolType;

    public override IImportedProtocol Protocol => _protocol;

    /// <summary>
    /// DLT signals report no sender; the value is always the empty string.
    /// </summary>
    public override string Sender => String.Empty;

    public int PrefixedLengthBits { get; set; }

    public StringTerminationType StringTermination { get; set; }

    public StringEncodingType StringEncoding { get; set; }

    public StringLengthInfoType StringLengthInfo { get; set; }

    public uint StringMinLength { get; set; }

    public uint StringMaxLength { get; set; }

    public bool PrefixedLengthBitsMixed { get; set; }

    public bool StringTerminationMixed { get; set; }

    public bool StringEncodingMixed { get; set; }

    public bool StringLengthInfoMixed { get; set; }

    public bool StringMinLengthMixed { get; set; }

    public bool StringMaxLengthMixed { get; set; }

    public override string Message {
      get
      {
        // Falls back to an empty name when the parent is not a DLT message, for example before
        // Parent is set.
        return (DltMessage == null) ? string.Empty : DltMessage.Name; ;
      }
    }

    /// <summary>
    /// Likewise yields 0 when there is no DLT message parent.
    /// </summary>
    public override uint MessageId => DltMessage?.MessageId ?? 0u;

    public override string PduId {
      get; set;
    }

    public bool PduIdMixed { get; set; }

    private IDltMessage DltMessage {
      get {
        return Parent as IDltMessage;
      }
    }

    /// <summary>
    /// sig must be an ImportedDltSignal, because each comparison casts it directly. Flags are only
    /// ever set to true here, so after several comparisons a flag records whether any compared
    /// signal differed.
    /// </summary>
    public override void CompareSignalProperties(ImportedSignalBase sig) {
      base.CompareSignalProperties(sig);

      if (PrefixedLengthBits != ((ImportedDltSignal)sig).PrefixedLengthBits) {
        PrefixedLengthBitsMixed = true;
      }
      if (StringTermination != ((ImportedDltSignal)sig).StringTermination) {
        StringTerminationMixed = true;
      }
      if (StringEncoding != ((ImportedDltSignal)sig).StringEncoding) {
        StringEncodingMixed = true;
      }
      if (StringLengthInfo != ((ImportedDltSignal)sig).StringLengthInfo) {
        StringLengthInfoMixed = true;
      }
      if (StringMinLength != ((ImportedDltSignal)sig).StringMinLength) {
        StringMinLengthMixed = true;
      }
      if (StringMaxLength != ((ImportedDltSignal)sig).StringMaxLength) {
        StringMaxLengthMixed = true;
      }
      if (PduId != ((ImportedDltSignal)sig).PduId) {
        PduIdMixed = true;
      }

      //compare message and ecu
      var thisDltMessage = Parent as ImportedDltMessage;
      // Without a DLT message parent there is nothing further to compare.
      if (thisDltMessage == null) { return; }
      var thisProtocol = thisDltMessage.Parent as ImportedProtocolDltEthernet;
      var thisEcu = thisProtocol?.Parent as ImportedEcu;
      // The other signal's chain may stop early; a missing message, protocol or ECU is passed on
      // as null.
      var dltMessage = sig.Parent as ImportedDltMessage;
      var otherProtocol = dltMessage?.Parent as ImportedProtocolDltEthernet;
      var otherEcu = otherProtocol?.Parent as ImportedEcu;
      thisDltMessage.CompareMessages(dltMessage);
      thisProtocol?.CompareProtocols(otherProtocol);
      thisEcu?.CompareEcus(otherEcu);
    }
  }
}
