/*
 * Base for protocol objects that keep CAN bit-timing values as plain stored properties and hold
 * their message list among their own children. Each subclass only supplies ProtocolType, from
 * which ProtocolName is also derived.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Dialog
{
	internal abstract class DummyCanMsgBasedProtocol : DummySignalList, ICanMsgBasedProtocol, IImportedProtocol
	{
		public abstract ProtocolTypes ProtocolType { get; }

		public uint Baudrate { get; set; }
		public double SamplePoint { get; set; }
		public byte BtlCycles { get; set; }
		public byte Sjw { get; set; }

		public void AddCanMsgList(ICanMessageList canMsgListToAdd)
		{
			Add(canMsgListToAdd);
		}

		public ICanMessageList CanMessageList
		{
			// Looks only at direct children and returns the first ICanMessageList, or null if
			// there is none.
			get { return GetChildWithType(typeof(ICanMessageList), false) as ICanMessageList; }
		}

		public void RemoveCanMsgList(ICanMessageList canMsgListToRemove)
		{
			Remove(canMsgListToRemove);
		}

		public string ProtocolName
		{
			get { return new EProtocolToString(ProtocolType, 0).ToString(); }
		}
	}

}
