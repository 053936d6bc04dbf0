using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{

  /// <summary>
  /// Acquisition representation for an iPdu used to import protocols.
  /// </summary>
  public class ImportedPdu : SignalList, IImportedPdu
  {

    /// <summary>
    /// Constructor 
    /// </summary>
    public ImportedPdu() : base()
    {
      
    }

    /// <summary>
    /// Indicates if PDU name is mixed.
    /// </summary>
    public bool NameMixed
    {
      get; set;
    }

    /// <summary>
    /// Indicates if PDU header type is mixed.
    /// </summary>
    public bool HeaderTypeMixed
    {
      get; set;
    }

    /// <summary>
    /// Indicates if pduId is mixed.
    /// </summary>
    public bool PduIdMixed
    {
      get; set;
    }

    /// <summary>
    /// Indicates if length is mixed.
    /// </summary>
    public bool LengthMixed
    {
      get; set;
    }

    /// <summary>
    /// Indicates if byte order is mixed.
    /// </summary>
    public bool ByteOrderMixed
    {
      get; set;
    }

    /// <summary>
    /// Indicates if comment is mixed.
    /// </summary>
    public bool CommentMixed
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the iPDU header type.
    /// </summary>
    public PduHeaderType HeaderType
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the iPDU ID.
    /// </summary>
    public uint PduID
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the length of the iPDU.
    /// </summary>
    public uint Length
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets the ImportedIPdu byte order.
    /// </summary>
    public ByteOrder ByteOrder
    {
      get; set; 
    }

    /// <summary>
    /// Gets or sets the comment of the current ImportedIPdu.
    /// </summary>
    public string Comment
    {
      get; set;
    }

    /// <summary>
    /// Adds a new signal.
    /// </summary>
    /// <param name="sig"></param>
    public void AddSignal(ISignal sig)
    {
      // The parent is set before the signal is added. A PDU has no child PDUs of its own, so its
      // signal list is used directly.
      sig.Parent = this;
      GetSignalList().Add(sig);
    }

    /// <summary>
    /// Removes a signal.
    /// </summary>
    /// <param name="sig"></param>
    public void RemoveSignal(ISignal sig)
    {
      // Removal does not clear sig.Parent.
      GetSignalList().Remove(sig);
    }

    /// <summary>
    /// Gets or sets the key of the iPDU
    /// </summary>
    public string PduKey
    {
      // This is a text key, separate from the numeric PduID.
      get; set;
    }
  }
}
