/*
 * Turns CAN traffic into frame objects: one set of constructors parses a received buffer at an
 * offset, the other builds an outgoing frame in FrameDataBytes for a given interface. CanBaseFrame
 * reads the interface number and identifier shared by all CAN frames. CanFrame adds DLC, payload,
 * flags and Rx/Tx/remote state, while the error frames only write type, DLC and interface. The
 * text methods choose the CANFD layout only when IsCanFd is set.
 */
using System.Globalization;
using CALVETIX.Shared.Types;
using System.Text;
using System;

namespace CALVETIX.Shared.Base
{
	internal abstract class CanBaseFrame : BaseTrafficData
	{
		protected CanBaseFrame(CALVETIX.Shared.Types.DataType dataType): base(dataType)
		{
		}

		protected CanBaseFrame(byte[] buffer, int offset, CALVETIX.Shared.Types.DataType dataType) : base(dataType)
		{
			// The first byte of the buffer is the frame type; its FD bit decides whether a
			// control-data frame counts as CAN FD.
			int receivedType = buffer[offset];

			this.IsCanFd = (dataType == CALVETIX.Shared.Types.DataType.CanIfCtrlRx || dataType == Types.DataType.CanIfCtrlTx);
			// The interface byte is stored zero-based and raised by one here; the building
			// constructors write interfaceIndex - 1 to match.
			this.InterfaceNo = buffer[offset + this.PosInterface] + 1;
			this.SetIdentifier(BitConverter.ToUInt32(buffer, offset + this.PosId));

			// A CanIfCtrl frame without the FD bit is reported as classic CAN, even though its
			// data type is FD-capable.
			if ((receivedType & (int)CanMessageType.FDFrame) == 0)
			{
				if (dataType == CALVETIX.Shared.Types.DataType.CanIfCtrlRx || dataType == CALVETIX.Shared.Types.DataType.CanIfCtrlTx)
				{
					this.IsCanFd = false;
				}
			}
		}

		#region ITrafficData overrides

		public override bool IsStatistic { get { return false; } }
		public override bool IsLin { get { return false; } }
		public override bool IsFlexray { get { return false; } }

		#endregion

		#region Trigger frame message definitions
		protected sealed override int PosInterface { get { return base.PosInterface; } }
		protected sealed override int PosId { get { return base.PosId; } }
		#endregion

		/// <summary>
		/// Read once, when the type is first used, from the culture current at that moment.
		/// </summary>
		internal static NumberFormatInfo numberformat = NumberFormatInfo.CurrentInfo;
	}

	internal class CanErrorFrame : CanBaseFrame, ICanErrorFrame
	{
		protected CanErrorFrame(Types.DataType type) : base(type)
		{
		}

		public CanErrorFrame(byte[] buffer, int offset, CALVETIX.Shared.Types.DataType dataType, byte type) : base(buffer, offset, dataType)
		{
		}

		public CanErrorFrame(ushort interfaceIndex, byte dlc) : this(CALVETIX.Shared.Types.DataType.CanIfCanTx)
		{
			this.FrameDataBytes[PosType] = (byte)CanMessageType.ERROR;
			// The DLC byte is capped at the payload size, and the interface is stored zero-based.
			this.FrameDataBytes[this.PosDlc] = Math.Min(dlc, this.MaxPayloadDataLength);
			this.FrameDataBytes[this.PosInterface] = (byte)(interfaceIndex - 1);
		}

		public override string ToString()
		{
			return "ErrorFrame";
		}

		public override string ToTrafficAsciiString()
		{
			if (!IsCanFd)
			{
				return "ErrorFrame";
			}

			return "CANFD ErrorFrame";
		}

		public override byte FrameType { get { return (byte)CanMessageType.ERROR; } }
		public override byte Dlc { get { return 0; } }
		public override bool IsCan { get { return true; } }
	}

	internal class CanFdErrorFrame : CanErrorFrame
	{
		/// <summary>
		/// Uses the FD-capable CanIfCtrlTx data type so the buffers get that type's sizes, and ORs
		/// the FD bit into the type byte alongside ERROR.
		/// </summary>
		public CanFdErrorFrame(ushort interfaceIndex, byte dlc) : base(CALVETIX.Shared.Types.DataType.CanIfCtrlTx)
		{
			this.IsCanFd = true;

			this.FrameDataBytes[PosType] = (byte)CanMessageType.ERROR;
			this.FrameDataBytes[PosType] |= (byte)CanMessageType.FDFrame;

			this.FrameDataBytes[PosDlc] = Math.Min(dlc, this.MaxPayloadDataLength);
			this.FrameDataBytes[this.PosInterface] = (byte)(interfaceIndex - 1);
		}
	}

	internal class CanFrame : CanBaseFrame, ICanFrame
	{
		private readonly byte[] dataString;
		public CanFrame(byte[] buffer, int offset, CALVETIX.Shared.Types.DataType dataType, byte type) : base(buffer, offset, dataType)
		{
			this.Dlc = buffer[offset + this.PosDlc];
			this.SetMessageType(type);

			// Dlc is taken raw from the buffer, and the payload byte count comes from it through
			// GetCanFdLengthFromDlc.
			byte canFdLength = this.Dlc.GetCanFdLengthFromDlc();

			// DataBytes always receives the full payload size from offset + 2 whatever the DLC,
			// while dataString keeps only the DLC-derived length, clipped to what remains in the
			// buffer.
			Array.Copy(buffer, offset + 2, this.DataBytes, 0, this.DataBytes.Length);

			if (!this.IsRemote && (canFdLength > 0))
			{
				dataString = new byte[canFdLength];
				Array.Copy(buffer, offset + 2, dataString, 0, Math.Min(canFdLength, buffer.Length - (offset + 2)));
			}

			// Received types carry a two-byte flags field and transmit types a single byte; other
			// data types leave Flags at zero.
			switch (dataType)
			{
				case CALVETIX.Shared.Types.DataType.CanHwLayerRx:
				case CALVETIX.Shared.Types.DataType.CanIfCtrlRx:
				   this.Flags = BitConverter.ToUInt16(buffer, offset + this.PosFlags);
				   break;
				case CALVETIX.Shared.Types.DataType.CanIfCanTx:
				case CALVETIX.Shared.Types.DataType.CanIfCtrlTx:
					this.Flags = buffer[offset + this.PosFlags];
					break;
				default:
					break;
			}
		}

		protected CanFrame(Types.DataType type) : base(type)
		{
		}

		/// <summary>
		/// Builds a classic frame. The identifier is written at PosId in machine byte order through
		/// BitConverter. With a null payload, the DLC byte and Dlc stay zero and dataString stays
		/// null, so DataString returns empty.
		/// </summary>
		public CanFrame(ushort interfaceIndex, uint identifier, byte dlc, bool isRemote, bool isTransmit, byte[] payloadData) : this(CALVETIX.Shared.Types.DataType.CanIfCanTx)
		{
			byte type = this.GetMessageType(isRemote, isTransmit);
			this.SetMessageType(type);

			byte[] idArray = BitConverter.GetBytes(identifier);

			this.FrameDataBytes[this.PosType] = type;
			this.FrameDataBytes[this.PosInterface] = (byte)(interfaceIndex - 1);

			if(payloadData != null)
			{
				dlc = Math.Min(dlc, this.MaxPayloadDataLength);
				System.Array.Copy(payloadData, 0, this.FrameDataBytes, PosFirstData, dlc);

				this.FrameDataBytes[this.PosDlc] = dlc;
				this.Dlc = dlc;
				this.dataString = new byte[dlc];
				System.Array.Copy(this.FrameDataBytes, PosFirstData, this.dataString, 0, dlc);
			}

			System.Array.Copy(idArray, 0, this.FrameDataBytes, this.PosId, idArray.Length);

			this.InterfaceNo = interfaceIndex;
			// SetIdentifier gets the raw value, so an identifier with the top bit set goes into
			// the frame unchanged but is reported with IsExtended and the bit cleared.
			this.SetIdentifier(identifier);
		}

		public CanFrame(ushort interfaceIndex, uint identifier, byte dlc, byte dataLen, bool isBrs, bool isRemote, bool isTransmit, byte[] payloadData) : base(CALVETIX.Shared.Types.DataType.CanIfCtrlTx)
		{
			this.IsCanFd = true;

			byte type = GetMessageType(isRemote, isTransmit);
			// This must run before the FD bit is ORed in; afterwards the exact-match comparison
			// would leave IsRx, IsTx and IsRemote all false.
			this.SetMessageType(type);

			type |= (int)CanMessageType.FDFrame;
			if(isBrs)
			{
				this.Flags |= (int)CanMessageType.BitrateSwitch;
			}

			byte[] idArray = BitConverter.GetBytes(identifier);

			this.FrameDataBytes[this.PosType] = type;
			this.FrameDataBytes[this.PosFlags] = (byte)this.Flags;
			this.FrameDataBytes[this.PosInterface] = (byte)(interfaceIndex - 1);

			if (payloadData != null)
			{
				// dlc is capped at the DLC code for the maximum payload size, and dataLen at that
				// code's length and at the payload array's length; e.g. dlc 9 with a 3-byte
				// payload writes DLC 9, copies 3 bytes and leaves dataString 12 bytes long.
				dlc = Math.Min(dlc, this.MaxPayloadDataLength.GetCanFdDlcFromLength());
				this.FrameDataBytes[this.PosDlc] = dlc;

				dataLen = Math.Min(dataLen, dlc.GetCanFdLengthFromDlc());
				dataLen = Math.Min(dataLen, (byte)payloadData.Length);

				System.Array.Copy(payloadData, 0, this.FrameDataBytes, PosFirstData, dataLen);

				this.Dlc = dlc;
				// Bytes past dataLen up to the DLC's length stay zero, as when the frame is read back.
				this.dataString = new byte[dlc.GetCanFdLengthFromDlc()];
				System.Array.Copy(this.FrameDataBytes, PosFirstData, this.dataString, 0, this.dataString.Length);
			}

			System.Array.Copy(idArray, 0, this.FrameDataBytes, this.PosId, idArray.Length);

			this.InterfaceNo = interfaceIndex;
			this.SetIdentifier(identifier);
		}

		public string DataString
		{
			get
			{
				if (!this.IsRemote && dataString != null && dataString.Length > 0)
				{
					byte canFdLength = this.Dlc.GetCanFdLengthFromDlc();

					var stringBuilder = new StringBuilder();
					// Each byte up to the DLC-derived length becomes a space plus two hex digits,
					// e.g. bytes 0x01 and 0xAB give " 01 AB".
					for (byte i = 0; i < canFdLength; i++)
					{
						stringBuilder.Append(" ");
						stringBuilder.Append(this.dataString[i].ToString("X2", numberformat));
					}

					return stringBuilder.ToString();
				}

				return String.Empty;
			}
		}

		public override bool IsCan { get { return true; } }

		#region CAN string
		public override string ToString()
		{
			StringBuilder str = new StringBuilder();

			// Only transmit data types get the interface number as a prefix, and remote frames are
			// labelled Rx. For example, a received extended frame 0x123 with two bytes prints
			// "123x Rx d 2 01 AB".
			if(this.DataType == Types.DataType.CanIfCtrlTx || this.DataType == Types.DataType.CanIfCanTx || this.DataType == Types.DataType.CanContactTx)
			{
				str.Append(InterfaceNo + " ");
			}
			str.Append(String.Format("{0:X}{1} ", Identifier, IsExtended ? "x" : String.Empty));
			str.Append(((IsRx || IsRemote) ? "Rx" : "Tx") + " ");
			str.Append(IsRemote ? "r" : "d " + this.Dlc.GetCanFdLengthFromDlc());

			if (!this.IsRemote)
			{
				str.Append(DataString);
			}

			return str.ToString();
		}

		public override string ToTrafficAsciiString()
		{
			// For example, a CanIfCtrlTx transmit on interface 1 with ID 0x1A, DLC 9 and bit-rate
			// switch prints "CANFD 1 Tx 1A 1 0 9 12" followed by the data; non-FD frames fall back
			// to ToString.
			if (IsCanFd)
			{
				byte canFdLength = this.Dlc.GetCanFdLengthFromDlc();

				var str = new StringBuilder();
				str.Append("CANFD ");

				if(DataType == CALVETIX.Shared.Types.DataType.CanIfCtrlTx)
				{
					str.AppendFormat("{0} ", this.InterfaceNo);
				}

				// CAN-ID Rx/Tx
				str.AppendFormat("{2} {0:X}{1}", this.Identifier, this.IsExtended ? "x" : "", (this.IsRx || this.IsRemote) ? "Rx" : "Tx");

				if(!this.IsRemote)
				{
					//FDF BRS DLC LEN
					str.AppendFormat(" {2:0} 0 {0:X} {1}", this.Dlc, canFdLength, this.IsBitrateSwitchOnCanFd ? 1 : 0);
				}

				if(this.IsRemote)
				{
					str.Append(" RemoteFrame");
				}
				else
				{
					str.Append(this.DataString);
				}

				return str.ToString();
			}
			else
			{
				return this.ToString();
			}
		}
		#endregion

		#region Trigger frame message definitions
		protected sealed override int PosFlags { get { return base.PosFlags; } }
		#endregion

		#region ICanFrame
		/// <summary>
		/// Tests the bit-rate-switch bit in Flags, which the FD builder sets and the received flags
		/// field carries.
		/// </summary>
		public bool IsBitrateSwitchOnCanFd => (this.Flags & (int)CanMessageType.BitrateSwitch) != 0;

		public override byte Dlc { get; }

		public override byte FrameType
		{
			get
			{
				// Remote is checked first. With none of the three flags set the result is Default,
				// as for a frame parsed with the FD bit in its type byte.
				if (IsRemote)
				{
					return (byte)CanMessageType.REMOTE;
				}
				if (IsRx)
				{
					return (byte)CanMessageType.RECEIVE;
				}
				if (IsTx)
				{
					return (byte)CanMessageType.TRANSMIT;
				}
				return (byte)CanMessageType.Default;
			}
		}
		#endregion
	}
}
