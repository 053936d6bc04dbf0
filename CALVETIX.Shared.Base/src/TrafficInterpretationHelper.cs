/*
 * Turns raw traffic records into frame objects and builds new frames from field values.
 * HandleTraffic routes a record by its DataType to the CAN, FlexRay or LIN interpreter. The LIN
 * interpreter hands the record to the CAN one, which picks the frame class from the masked type
 * byte and whether the bus is LIN or CAN. The string helpers wrap these interpreters and return an
 * empty string wherever no frame is produced. HandleTestDrive writes separate fields into a fresh
 * buffer and decodes it through HandleTraffic, while the Create methods call frame constructors
 * directly.
 */
using System;

namespace CALVETIX.Shared.Base
{
	/// <summary>
	/// Dispatches a raw traffic record to the matching frame type. The first byte of the record
	/// holds the frame type bits.
	/// </summary>
	public static class TrafficInterpretationHelper
	{
		/// <summary>
		/// Only the byte at offset is read here; the chosen frame class reads the rest. For
		/// example, 0x81 under LIN_TRAFFIC masks to 0x01 and gives a LinFrame, while 0x81 under
		/// CAN_TRAFFIC masks to 0x01 and gives a CanFrame. Unmapped types return null.
		/// </summary>
		public static ITrafficData InterpreteCanFromBuffer(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			// LIN keeps the low seven bits. Other buses keep mask 0x2F, so bits 0x10, 0x40 and
			// 0x80 are ignored, including the LIN flag 0x80 that LinFrame sets.
			byte t = buffer[offset];
			// Only DataType.LIN_TRAFFIC uses the 0x7F mask, so Lin2 records are masked with 0x2F.
			if (dataType == Shared.Types.DataType.LIN_TRAFFIC)
				t = (byte)(t & 0x7F);
			else
				t = (byte)(t & 0x2F);
			switch (t)
			{
				// A status frame needs a LIN or CAN data type, so a FlexRay data type passed here
				// gives null.
				case 0x00:
					if (IsLin(dataType))
						return new LinStatusFrame(buffer, offset, dataType);
					else if (IsCan(dataType))
						return new CanStatusFrame(buffer, offset, dataType);
					return null;
				case 0x01:
				// Types 0x01, 0x02 and 0x08 are data frames, and the masked type is passed on to
				// the frame.
				case 0x02:
				case 0x08:
					if (IsLin(dataType))
						return new LinFrame(buffer, offset, dataType, t);
					// Any bus that is not LIN, including non-CAN types, is decoded as a CAN frame
					// here.
					return new CanFrame(buffer, offset, dataType, t);
				// Unlike status and statistics, error frames have no CAN check: every non-LIN bus
				// gets a CanErrorFrame.
				case 0x04:
					if (IsLin(dataType))
						return new LinErrorFrame(buffer, offset, dataType, t);
					return new CanErrorFrame(buffer, offset, dataType, t);
				// Statistics records take no type byte, unlike data and error frames.
				case 0x20:
					if (IsLin(dataType))
						return new LinStatistics(buffer, offset, dataType);
					else if (IsCan(dataType))
						return new CanStatistics(buffer, offset, dataType);
					return null;
				// Other masked values fall through to null. For example, 0x11 stays 0x11 under
				// LIN_TRAFFIC and gives null, but under Lin2 it masks to 0x01 and decodes as a
				// LinFrame.
				default:
					break;
			}
			return null;
		}

		/// <summary>
		/// LIN records share the CAN dispatch, and the dataType alone decides whether LIN or CAN
		/// classes are built.
		/// </summary>
		public static ITrafficData InterpreteLinFromBuffer(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			return InterpreteCanFromBuffer(buffer, offset, dataType);
		}

		/// <summary>
		/// FlexRay uses the 0x2F mask with no bus check and has no status type, so 0x00 and 0x08
		/// return null here, although the CAN path accepts them.
		/// </summary>
		public static ITrafficData InterpreteFlexRayFromBuffer(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			byte t = buffer[offset];
			t = (byte)(t & 0x2F);
			switch (t)
			{
				case 0x01:
				case 0x02:
					return new FlexrayFrame(buffer, offset, dataType, t);
				case 0x04:
					return new FlexrayErrorFrame(buffer, offset, dataType, t);
				case 0x20:
					return new FlexrayStatistics(buffer, offset, dataType);
				default:
					break;
			}
			return null;
		}

		/// <summary>
		/// Returns null for data types that have no decoder.
		/// </summary>
		public static ITrafficData HandleTraffic(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			// Obdii and SimOut records are decoded as CAN, and both FlexRay types share one
			// interpreter.
			switch (dataType)
			{
				case Shared.Types.DataType.CAN_TRAFFIC:
				case Shared.Types.DataType.Can2:
				case Shared.Types.DataType.Obdii:
				case Shared.Types.DataType.SimOut:
					return InterpreteCanFromBuffer(buffer, offset, dataType);
				case Shared.Types.DataType.FLEXRAY_TRAFFIC:
				case Shared.Types.DataType.FlexrayDynamic:
					return InterpreteFlexRayFromBuffer(buffer, offset, dataType);
				case Shared.Types.DataType.LIN_TRAFFIC:
				case Shared.Types.DataType.Lin2:
					return InterpreteLinFromBuffer(buffer, offset, dataType);
				default:
					break;
			}
			return null;
		}

		/// <summary>
		/// The string helpers below all map a null frame to an empty string, so callers never get
		/// null from them.
		/// </summary>
		public static string HandleTrafficAsString(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			ITrafficData traffic = HandleTraffic(buffer, offset, dataType);
			return (traffic == null) ? string.Empty : traffic.ToString();
		}

		public static string HandleTrafficAsTrafficAsciiString(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			ITrafficData traffic = HandleTraffic(buffer, offset, dataType);
			return (traffic == null) ? string.Empty : traffic.ToTrafficAsciiString();
		}

		public static string InterpreteCanFromBufferAsString(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			ITrafficData canFrame = InterpreteCanFromBuffer(buffer, offset, dataType);
			return (canFrame == null) ? string.Empty : canFrame.ToString();
		}

		public static string InterpreteFlexrayFromBufferAsTrafficAsciiString(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			ITrafficData flexrayFrame = InterpreteFlexRayFromBuffer(buffer, offset, dataType);
			return (flexrayFrame == null) ? string.Empty : flexrayFrame.ToTrafficAsciiString();
		}

		public static string InterpreteFlexrayFromBufferAsString(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			ITrafficData flexrayFrame = InterpreteFlexRayFromBuffer(buffer, offset, dataType);
			return (flexrayFrame == null) ? string.Empty : flexrayFrame.ToString();
		}

		public static string InterpreteCanFromBufferAsTrafficAsciiString(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			ITrafficData canFrame = InterpreteCanFromBuffer(buffer, offset, dataType);
			return (canFrame == null) ? string.Empty : canFrame.ToTrafficAsciiString();
		}

		public static string InterpreteLinFromBufferAsString(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			ITrafficData linFrame = InterpreteLinFromBuffer(buffer, offset, dataType);
			return (linFrame == null) ? string.Empty : linFrame.ToString();
		}

		public static string InterpreteLinFromBufferAsTrafficAsciiString(byte[] buffer, int offset, Shared.Types.DataType dataType)
		{
			ITrafficData linFrame = InterpreteLinFromBuffer(buffer, offset, dataType);
			return (linFrame == null) ? string.Empty : linFrame.ToTrafficAsciiString();
		}

		#region TestDrive

		/// <summary>
		/// Builds a raw record from its separate fields and decodes it. SimOut and Can2 use a
		/// larger layout with its fields at higher offsets.
		/// </summary>
		public static ITrafficData HandleTestDrive(byte frameType, uint messageId,
			bool isExtended, byte messageLength, byte[] messageData,
			ushort flags, byte interfaceNo, Shared.Types.DataType dataType)
		{
			// In the short layout the 16-byte buffer ends with the 4-byte identifier at bytes 12
			// to 15. In the long layout it is 72 bytes with the identifier at 68 to 71.
			int dataLenIndex = 16;
			int flagsIndex = 10;
			int interfaceIndex = 11;
			int idIndex = 12;
			if (dataType == Shared.Types.DataType.SimOut || dataType == Shared.Types.DataType.Can2)
			{
				dataLenIndex = 72;
				flagsIndex = 66;
				interfaceIndex = 67;
				idIndex = 68;
			}
			// dataLenIndex serves as the buffer length, so the identifier written at idIndex fills
			// the last four bytes.
			byte[] buffer = new byte[dataLenIndex];
			buffer[0] = frameType;
			// Byte 1 holds the length as given, and it is not checked against messageData.Length.
			buffer[1] = messageLength;
			// Bit 31 of the identifier marks an extended (29-bit) identifier.
			if (isExtended)
				messageId = messageId | 0x80000000;

			// BitConverter uses the platform's byte order for the identifier and the flags.
			Array.Copy(BitConverter.GetBytes(messageId), 0, buffer, idIndex, 4);
			Array.Copy(BitConverter.GetBytes(flags), 0, buffer, flagsIndex, 2);
			buffer[interfaceIndex] = interfaceNo;
			// The payload starts at byte 2. It must fit before the flags field: 8 bytes in the
			// short layout and 64 in the long one.
			Array.Copy(messageData, 0, buffer, 2, messageData.Length);
			// The frame type goes through the same masking as recorded traffic, so an unmapped
			// frameType or dataType yields null.
			return HandleTraffic(buffer, 0, dataType);
		}

		#endregion

		#region Creation of traffic frames
		/// <summary>
		/// The Create methods pass their arguments straight to the frame constructors, and any
		/// range limits are those of the constructors.
		/// </summary>
		public static ITrafficFrameData CreateCanDataFrame(UInt16 interfaceIndex, UInt32 identifier, byte dlc, bool isRemote, bool isTransmit, byte[] payloadData)
		{
			return new CanFrame(interfaceIndex, identifier, dlc, isRemote, isTransmit, payloadData);
		}

		public static ITrafficFrameData CreateCanFdDataFrame(UInt16 interfaceIndex, UInt32 identifier, byte dlc, Byte dataLen, bool isBrs, bool isRemote, bool isTransmit, byte[] payloadData)
		{
			return new CanFrame(interfaceIndex, identifier, dlc, dataLen, isBrs, isRemote, isTransmit, payloadData);
		}

		public static ITrafficFrameData CreateCanErrorFrame(UInt16 interfaceIndex, byte dlc)
		{
			return new CanErrorFrame(interfaceIndex, dlc);
		}

		public static ITrafficFrameData CreateCanFdErrorFrame(UInt16 interfaceIndex, byte dlc)
		{
			return new CanFdErrorFrame(interfaceIndex, dlc);
		}

		public static ITrafficFrameData CreateCanStatisticsFrame(UInt16 interfaceIndex, UInt16 stdDataFrames, UInt16 stdRemoteFrames,
			 UInt16 extDataFrames, UInt16 extRemoteFrames, UInt16 errorFrames, UInt16 overloadFrames, UInt16 busLoad)
		{
			return new CanStatistics(interfaceIndex, stdDataFrames, stdRemoteFrames, extDataFrames, extRemoteFrames, errorFrames, overloadFrames, busLoad);
		}

		public static ITrafficFrameData CreateCanStatusFrame(UInt16 interfaceIndex, UInt32 identifier, byte dlc, UInt64 status, byte flags)
		{
			return new CanStatusFrame(interfaceIndex, identifier, dlc, status, flags);
		}

		public static ITrafficFrameData CreateCanFdStatusFrame(UInt16 interfaceIndex, UInt32 identifier, byte dlc, UInt64 status, byte flags)
		{
			return new CanFdStatusFrame(interfaceIndex, identifier, dlc, status, flags);
		}

		/// <summary>
		/// As in the LinFrame constructor, interfaceIndex counts from 1, and dlc is capped at the
		/// maximum payload length.
		/// </summary>
		public static ITrafficFrameData CreateLinFrame(UInt16 interfaceIndex, UInt32 identifier, byte dlc, bool isTransmit, byte[] payloadData)
		{
			return new LinFrame(interfaceIndex, identifier, dlc, isTransmit, payloadData);
		}

		public static ITrafficFrameData CreateLinErrorFrame(UInt16 interfaceIndex, UInt32 identifier, byte dlc, byte[] payloadData)
		{
			// LIN error frames are always built as received, because the transmit flag is fixed to
			// false.
			return new LinErrorFrame(interfaceIndex, identifier, dlc, false, payloadData);
		}

		public static ITrafficFrameData CreateLinStatisticFrame(UInt16 interfaceIndex, UInt16 dataFrames, UInt16 errorFrames, UInt16 busLoad)
		{
			return new LinStatistics(interfaceIndex, dataFrames, errorFrames, busLoad);
		}

		public static ITrafficFrameData CreateLinStatusFrame(UInt16 interfaceIndex, UInt16 status)
		{
			return new LinStatusFrame(interfaceIndex, status);
		}

		/// <summary>
		/// byteCount is accepted here but not passed on to the frame.
		/// </summary>
		public static ITrafficFrameData CreateFlexRayFrame(UInt16 interfaceIndex, UInt16 frameId, byte cycleCount, UInt16 byteCount, UInt16 dataCount, bool isTransmit, byte[] payloadData)
		{
			return new FlexrayFrame(interfaceIndex, frameId, cycleCount, dataCount, isTransmit, payloadData);
		}

		public static ITrafficFrameData CreateFlexRayErrorFrame(UInt16 interfaceIndex, UInt16 frameId, byte cycleCount, UInt16 byteCount, UInt16 dataCount, byte[] payloadData)
		{
			return new FlexrayErrorFrame(interfaceIndex, frameId, cycleCount, dataCount);
		}

		/// <summary>
		/// Bus load is passed as a UInt16 with the two counters, in the same order as for LIN
		/// statistics.
		/// </summary>
		public static ITrafficFrameData CreateFlexRayStatisticFrame(UInt16 interfaceIndex, UInt16 dataFrames, UInt16 errorFrames, UInt16 busLoad)
		{
			return new FlexrayStatistics(interfaceIndex, dataFrames, errorFrames, busLoad);
		}
		#endregion

		/// <summary>
		/// A LIN type makes the CAN interpreter build the Lin* classes instead of the Can* ones.
		/// </summary>
		static internal bool IsLin(Shared.Types.DataType dataType)
		{
			return dataType == Shared.Types.DataType.LIN_TRAFFIC || dataType == Shared.Types.DataType.Lin2;
		}

		/// <summary>
		/// These are the four types that HandleTraffic routes to the CAN interpreter. FlexRay types
		/// make both IsCan and IsLin false.
		/// </summary>
		static internal bool IsCan(Shared.Types.DataType dataType)
		{
			return dataType == Shared.Types.DataType.CAN_TRAFFIC ||
					 dataType == Shared.Types.DataType.Can2 ||
					 dataType == Shared.Types.DataType.Obdii ||
					 dataType == Shared.Types.DataType.SimOut;
		}
	}
}
