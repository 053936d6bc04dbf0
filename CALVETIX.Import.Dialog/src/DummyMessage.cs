/*
 * Holds an imported CAN message's identifier, mask, length, timing and text attributes, and stores
 * its signals and PDUs together in the list inherited from DummySignalList. The two move methods
 * find a signal's current container through its Parent, take the signal out of it and add it to a
 * destination message or PDU.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Dialog
{
  /// <summary>
  /// This class defines a dummy message
  /// </summary>
  internal class DummyMessage : DummySignalList, ICanMessageImporter
  {
    public uint CanID { get; set; }
    public uint CanMask { get; set; }
    public ushort Length { get; set; }
    public string Sender { get; set; }
    public bool IsFd { get; set; }
    public bool Cyclic { get; set; }



    public void AddSignal(ICanDBSignal signal)
    {
      Add(signal);
    }

    public void RemoveSignal(ICanDBSignal signal)
    {
      Remove(signal);
    }

    public void AddPdu(IPdu pdu)
    {
      Add(pdu);
    }

    public void RemovePdu(IPdu pdu)
    {
      Remove(pdu);
    }

    public string Comment { get; set; }

    public double CycleTime { get; set; }

    /// <summary>
    /// A signal whose Parent is a PDU is removed from that PDU, and any other signal from this
    /// message. The removal comes first, then the destination's AddSignal is called.
    /// </summary>
    public void MoveSignalToMessage(ICanDBSignal canDbSignal, ICanMessage destinationMessage)
    {
      IPdu sourcePdu = canDbSignal.Parent as IPdu;
      if (sourcePdu != null)
      {
        sourcePdu.RemoveSignal(canDbSignal);
      }
      else
      {
        RemoveSignal(canDbSignal);
      }

      destinationMessage.AddSignal(canDbSignal);
    }

    public void MoveSignalToPdu(ICanDBSignal canDbSignal, IPdu destinationPdu)
    {
      IPdu sourcePdu = canDbSignal.Parent as IPdu;
      if (sourcePdu != null)
      {
        sourcePdu.RemoveSignal(canDbSignal);
      }
      else
      {
        RemoveSignal(canDbSignal);
      }

      destinationPdu.AddSignal(canDbSignal);
    }
  }
}
