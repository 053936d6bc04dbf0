/*
 * Abstract base for one traffic record that holds both a payload buffer and a raw frame buffer,
 * each sized from the data type's payload and message sizes. Field positions in the frame are
 * fixed at the start (type at 0, DLC at 1, data from 2) and counted back from the frame end
 * (flags, interface, then a four-byte identifier). Derived frames fill the buffers and the
 * protected setters. They use GetMessageType and SetMessageType to convert between a type byte and
 * the Rx, Tx and Remote flags, and SetIdentifier to split off the extended flag.
 */
using CALVETIX.Shared.Types;
using System;

namespace CALVETIX.Shared.Base
{
	public abstract class BaseTrafficData : ITrafficData, ITrafficFrameData
	{
		protected BaseTrafficData(DataType dataType)
		{
			DataType = dataType;

			MaxPayloadDataLength = (byte)dataType.GetTrafficPayloadMessageSize();
			MaxFrameLength = dataType.GetTrafficMessageSize();

			// Both buffers are allocated here, so derived constructors can write into
			// FrameDataBytes by position straight away.
			DataBytes = new byte[MaxPayloadDataLength];
			FrameDataBytes = new byte[this.MaxFrameLength];
		}

		#region Message definitions
		protected int PosType { get { return 0; } }
		protected int PosDlc { get { return 1; } }
		protected int PosFirstData { get { return 2; } }
		/// <summary>
		/// The identifier takes the last four bytes, the interface byte sits just before it and the
		/// flags before that; for a frame length of 16, flags are at 10, interface at 11 and
		/// identifier at 12 to 15.
		/// </summary>
		protected virtual int PosFlags { get { return this.MaxFrameLength - 6; } }
		protected virtual int PosInterface { get { return this.MaxFrameLength - 5; } }
		protected virtual int PosId { get { return this.MaxFrameLength - 4; } }
		#endregion
		
		protected byte MaxPayloadDataLength { get; }
		protected int MaxFrameLength { get; }

		#region ITrafficFrameData implementation
		// BaseFrame
		public abstract byte FrameType { get; }
		public abstract byte Dlc { get; }
		public byte[] DataBytes { get; protected set; }
		public byte[] FrameDataBytes { get; protected set; }
		public int InterfaceNo { get; protected set; }

		// CanFrame
		public ushort Flags { get; protected set; }
		public uint Identifier { get; protected set; }
		public bool IsExtended { get; protected set; }

		public virtual int Offset
		{
			get
			{
				if (this.DataType == DataType.CanIfCtrlTx || this.DataType == DataType.CanIfCtrlRx)
				{
					return 72;
				}
				else if (this.IsFlexray)
				{
					return 262;
				}

				return 16;
			}
		}
		
		public bool IsCanFd { get; protected set; }
		public byte Cycle { get; protected set; }
		public bool IsRx { get; protected set; }
		public bool IsTx { get; protected set; }
		public bool IsRemote { get; protected set; }

		public virtual bool IsStatus { get { return false; } }
		public virtual ICanStatusFrame CanStateFrame { get { return null; } }
		public virtual ILinStatusFrame LinStateFrame { get { return null; } }

		public abstract bool IsStatistic { get; }
		public abstract bool IsCan { get; }
		public abstract bool IsLin { get; }
		public abstract bool IsFlexray { get; }
		public virtual ICanStatistics CanStatisticFrame { get { return null; } }
		public virtual ILinStatistics LinStatisticsFrame { get { return null; } }
		public virtual IFlexrayStatistics FlexrayStatisticsFrame { get { return null; } }

		public DataType DataType { get; protected set; }
		#endregion

		#region Message handling methods
		/// <summary>
		/// Error wins over remote and remote over transmit; with no flag set the frame counts as
		/// received, so exactly one of the four type values is returned.
		/// </summary>
		protected byte GetMessageType(bool isRemote, bool isTransmit, bool isError = false)
		{
			byte type = 0;

			if (isError)
			{
				type |= (byte)CanMessageType.ERROR;
			}
			else if (isRemote)
			{
				type |= (byte)CanMessageType.REMOTE;
			}
			else if (isTransmit)
			{
				type |= (byte)CanMessageType.TRANSMIT;
			}
			else
			{
				type |= (byte)CanMessageType.RECEIVE;
			}

			return type;
		}

		protected void SetMessageType(byte type)
		{
			// The whole byte is compared, so a type byte with extra bits such as the FD bit leaves
			// all three flags false.
			IsRx = (type == (byte)CanMessageType.RECEIVE) ? true : false;
			IsTx = (type == (byte)CanMessageType.TRANSMIT) ? true : false;
			IsRemote = (type == (byte)CanMessageType.REMOTE) ? true : false;
		}

		protected void SetIdentifier(uint identifier, bool checkExtendedId = true)
		{
			this.Identifier = identifier;

			if (!checkExtendedId)
			{
				return;
			}

			// The top bit marks an extended identifier and is cleared once recorded, e.g.
			// 0x80000123 gives IsExtended true and Identifier 0x123; with checkExtendedId false
			// the raw value is stored and IsExtended keeps its previous value.
			this.IsExtended = (this.Identifier & 0x80000000) != 0;
			if (this.IsExtended)
			{
				this.Identifier &= 0x7FFFFFFF;
			}
		}
		#endregion

		public abstract string ToTrafficAsciiString();
	}
}
