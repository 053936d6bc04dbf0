/*
 * Describes an imported PDU by its length, header type, identifier, byte order, key and comment,
 * and keeps the signals it carries in the inherited list.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Dialog
{
  /// <summary>
  /// This class defines a dummy Pdu
  /// </summary>
  internal class DummyPdu : DummySignalList, IImportedPdu
  {

    public uint Length
    {
      get;
      set;
    }


    public PduHeaderType HeaderType
    {
      get;
      set;
    }


    public uint PduID
    {
      get;
      set;
    }


    public ByteOrder ByteOrder
    {
      get;
      set;
    }

    public string Comment
    {
      get;
      set;
    }

    /// <summary>
    /// Parent is pointed at this PDU before the signal is stored, which is how DummyMessage's move
    /// methods later recognise the PDU as the signal's source.
    /// </summary>
    public void AddSignal(ISignal signal)
    {
      signal.Parent = this;
      Add(signal);
    }

    public void RemoveSignal(ISignal signal)
    {
      Remove(signal);
    }

    public string PduKey { get; set; }
  }
}
