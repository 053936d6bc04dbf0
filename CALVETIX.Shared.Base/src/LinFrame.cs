/*
 * Represents a LIN frame on the CAN frame layout. The create constructor fills the inherited
 * FrameDataBytes with a LIN-flagged type byte, the interface number, the identifier and the
 * payload, and the overrides report the frame as LIN and not CAN.
 */
using CALVETIX.Shared.Types;
using System;

namespace CALVETIX.Shared.Base
{
	internal class LinFrame : CanFrame
	{
		public LinFrame(byte[] buffer, int offset, DataType dataType, byte type)
			: base(buffer, offset, dataType, type)
		{
		}

		//CREATE
		public LinFrame(UInt16 interfaceIndex, UInt32 identifier, byte dlc, bool isTransmit, byte[] payloadData)
			 : base(DataType.LIN_TRAFFIC)
		{
			byte t = GetMessageType(false, isTransmit, false);
			SetMessageType(t);
			// Bit 0x80 is added only to the byte written into the buffer; the value passed to
			// SetMessageType carries no flag.
			t |= 0x80; //Lin Flag
			byte[] bufferId = BitConverter.GetBytes(identifier);
			FrameDataBytes[PosType] = t;
			// Callers pass a one-based interface index, and the buffer stores it zero-based, so
			// index 1 is written as 0.
			FrameDataBytes[PosInterface] = (byte)(interfaceIndex - 1);
			if (payloadData != null)
			{
				// The copy length is capped at MaxPayloadDataLength, so payloadData must hold at
				// least that many bytes. With no payload, the DLC byte is not written here.
				dlc = Math.Min(dlc, MaxPayloadDataLength);
				Array.Copy(payloadData, 0, FrameDataBytes, PosFirstData, dlc);
				FrameDataBytes[PosDlc] = Math.Min(dlc, MaxPayloadDataLength);
			}
			Array.Copy(bufferId, 0, FrameDataBytes, PosId, bufferId.Length);
		}

		#region ITrafficData Members

		public override bool IsLin
		{
			get { return true; }
		}

		public override bool IsCan
		{
			get { return false; }
		}
		#endregion
	}
}
