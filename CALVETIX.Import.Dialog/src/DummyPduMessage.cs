/*
 * Holds an imported PDU-based message's identifier, length, timing, sender and receiver names, and
 * keeps its PDU signals in the inherited list.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Dialog
{
  /// <summary>
  /// This class defines a dummy pdu message
  /// </summary>

  internal class DummyPduMessage : DummySignalList, IPduMessageImporter
  {
    public uint MessageId { get; set; }
    public uint Length { get; set; }

    /// <summary>
    /// Parent is set to this message before the signal is stored, so the signal records which
    /// message contains it.
    /// </summary>
    public void AddSignal(IPduSignal signal)
    {
      signal.Parent = this;
      Add(signal);
    }

    public void RemoveSignal(IPduSignal signal)
    {
      Remove(signal);
    }

    public string Comment { get; set; }

    public double CycleTime { get; set; }

    public bool Cyclic { get; set; }

    public string Sender { get; set; }

    public string ReceiverNames { get; set; }
  }
}
