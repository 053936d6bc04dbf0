/*
 * Holds an imported SOME/IP message with its identifier, length, request id, protocol and
 * interface versions, message type, return code, timing, sender and receiver names, and keeps its
 * signals in the inherited list. MessageDefinition has no backing value and always reads null.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Dialog
{
  /// <summary>
  /// This class defines a dummy SOME-IP message
  /// </summary>

  internal class DummySomeIpMessage : DummySignalList, ISomeIpMessageImporter
  {
    public ISomeIpMessageDefinition MessageDefinition
    {
      get
      {
        return null;
      }
    }
    public uint MessageId { get; set; }
    public uint Length { get; set; }
    public uint RequestId { get; set; }
    public byte ProtocolVersion { get; set; }
    public byte InterfaceVersion { get; set; }
    public byte MessageType { get; set; }
    public byte ReturnCode { get; set; }

    /// <summary>
    /// Parent is set to this message before the signal is stored, so each signal added here points
    /// back to the message that contains it.
    /// </summary>
    public void AddSignal(ISomeIpSignal signal)
    {
      signal.Parent = this;
      Add(signal);
    }

    public void RemoveSignal(ISomeIpSignal signal)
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
