/*
 * Reads raw bus-traffic messages (CAN, CAN FD and FlexRay) that a BlockSignal stores as one byte
 * array per message. It exposes each message's id, length, flags, interface, payload, timestamps
 * and frame kind through ITrafficInterpreter. The static helpers pick the traffic signals out of a
 * DataGroup and wrap each one in an interpreter. Each per-message query first calls
 * RefreshActualMessage, which decodes one message into the actual* fields and skips the work when
 * the same index is asked again. GetStatistics takes no index and reads whichever message was
 * decoded last, so an index-taking call must come before it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using DataType = CALVETIX.Shared.Types.DataType;

namespace CALVETIX.IPEmotion.DataPool
{
    public class IpemotionTrafficInterpreter : ITrafficInterpreter
    {
        /// <summary>
        /// Lazily yields one interpreter for each object that IsTraffic accepts and skips the rest,
        /// so an empty group or one without traffic signals yields nothing; interpreters are
        /// created only as the sequence is enumerated.
        /// </summary>
        public static IEnumerable<ITrafficInterpreter> InterpreterEnumerator(DataGroup dataGroup)
        {
            foreach (DataObject dataObject in dataGroup)
            {
                if (IsTraffic(dataObject))
                {
                    yield return CreateTrafficInterpreter(dataObject);
                }
            }
        }

        /// <summary>
        /// The 'as' cast gives null for a null node or for any node that is not a BlockSignal, so
        /// both cases return false instead of throwing.
        /// </summary>
        public static bool IsTraffic(DataNode dataNode)
        {
            var trafficSignal = dataNode as BlockSignal;
            return trafficSignal != null && trafficSignal.DataFormatType.IsTraffic();
        }

        /// <summary>
        /// Only these formats carry an interface byte that RefreshActualMessage decodes; every
        /// other traffic format reports interface 0.
        /// </summary>
        public static bool HasMultipleInterfaces(DataNode dataNode)
        {
            if (!IsTraffic(dataNode))
            {
                return false;
            }

            var trafficSignal = dataNode as BlockSignal;
            switch (trafficSignal.DataFormatType)
            {
                case DataType.CanExt:
                case DataType.CanFdExt:
                case DataType.FlexrayTrafficDataRingbuffer:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns null rather than throwing for non-traffic nodes, so callers must check the
        /// result.
        /// </summary>
        public static ITrafficInterpreter CreateTrafficInterpreter(DataNode dataNode)
        {
            if (IsTraffic(dataNode))
            {
                return new IpemotionTrafficInterpreter(dataNode as BlockSignal);
            }

            return null;
        }

        private readonly BlockSignal trafficSignal;
        /// <summary>
        /// The actual* fields cache the decoded form of the message at actualMessageIndex and are
        /// valid only after RefreshActualMessage has run.
        /// </summary>
        private int actualMessageLength;
        private uint actualMessageId;
        /// <summary>
        /// -1 matches no message index, so the first query always decodes.
        /// </summary>
        private int actualMessageIndex = -1;
        private byte actualMessageType;
        private byte actualMessageInterface;
        private ushort actualMessageFlags;
        /// <summary>
        /// Empty until the first decode, so GetStatistics needs an earlier index-based call to have
        /// a message to read.
        /// </summary>
        private byte[] actualMessageBuffer = new byte[0];
        /// <summary>
        /// Only stored through LastMessageTime; IsValidFrame uses it to recognise filler messages.
        /// </summary>
        private double lastMessageTime;
        /// <summary>
        /// Either 0 or 1; GetStatistics subtracts it from the counter offsets. With 1,
        /// StdFrameCount is read from bytes 1-2 instead of 2-3.
        /// </summary>
        private int statisticOffset;

        /// <summary>
        /// Only CreateTrafficInterpreter calls this, and it checks IsTraffic first, so every
        /// instance it creates has trafficSignal set.
        /// </summary>
        private IpemotionTrafficInterpreter(BlockSignal trafficSignal)
        {
            if (trafficSignal.DataFormatType.IsTraffic())
            {
                this.trafficSignal = trafficSignal;
            }
        }

        private void RefreshActualMessage(int messageIndex)
        {
            // Cache hit: a series of queries on one index decodes the buffer only once.
            if (messageIndex == actualMessageIndex)
            {
                return;
            }

            this.actualMessageBuffer = this.trafficSignal[messageIndex];
            // Byte 0 is the message type. For CAN-style formats it is masked below, but the raw
            // byte stays in the buffer for the 0x40 and 0x80 tests elsewhere.
            this.actualMessageType = this.actualMessageBuffer[0];
            this.actualMessageInterface = 0;
            this.statisticOffset = 0; // is only set for can and Flexray actually

            // The layout is chosen by the signal's format, not by the message, so every message of
            // one interpreter is decoded the same way.
            DataType dataFormatType = this.GetDataType();
            switch (dataFormatType)
            {
                case DataType.FLEXRAY_TRAFFIC:
                case DataType.FlexrayTrafficDataRingbuffer:
                    // FlexRay layout: byte 1 is the length and the payload starts at byte 2. Flags
                    // sit at 256 and the 16-bit id at 258; the cycle is at 260 and, for FlexrayTrafficDataRingbuffer,
                    // the interface at 261.
                    this.actualMessageLength = this.actualMessageBuffer[1];
                    this.actualMessageFlags = BitConverter.ToUInt16(this.actualMessageBuffer, 256);
                    this.actualMessageId = BitConverter.ToUInt16(this.actualMessageBuffer, 258);
                    if (dataFormatType == DataType.FlexrayTrafficDataRingbuffer)
                    {
                        this.actualMessageInterface = this.actualMessageBuffer[261];
                        this.statisticOffset = 1;
                    }

                    break;
                default:
                    // 47 is 0x2F, so the mask clears bits 0x10, 0x40 and 0x80 and the type
                    // comparisons in the Is*Frame methods ignore them.
                    this.actualMessageType = (byte)(this.actualMessageType & 47);
                    // CAN trailer: the last 6 bytes hold 16-bit flags and then a 32-bit id, read
                    // in machine byte order. For a 16-byte buffer, the flags come from bytes 10-11
                    // and the id from bytes 12-15.
                    this.actualMessageFlags =
                        BitConverter.ToUInt16(this.actualMessageBuffer, this.actualMessageBuffer.Length - 6);
                    // Byte 1 holds a DLC code, which CanMessageHelper turns into a byte count.
                    this.actualMessageLength =
                        CanMessageHelper.GetCanFdLengthFromDlc(this.actualMessageBuffer[1]);
                    this.actualMessageId =
                        BitConverter.ToUInt32(this.actualMessageBuffer, this.actualMessageBuffer.Length - 4);
                    // Extended formats split the two flag bytes: the flags become only the byte at
                    // Length-6, overwriting the 16-bit value read above, and the interface is the
                    // byte at Length-5.
                    if (dataFormatType == DataType.CanExt || dataFormatType == DataType.CanFdExt)
                    {
                        this.actualMessageFlags = this.actualMessageBuffer[this.actualMessageBuffer.Length - 6];
                        this.actualMessageInterface = this.actualMessageBuffer[this.actualMessageBuffer.Length - 5];
                        this.statisticOffset = 1;
                    }

                    break;
            }

            // Recorded only after every field is decoded, so later calls with this index reuse the
            // fields.
            this.actualMessageIndex = messageIndex;
        }

        #region ITrafficInterpreter Member

        /// <summary>
        /// Gets the string that contains the name of the message signal holding the traffic data.
        /// </summary>
        /// <value>The string containing the message signal name.</value>
        public string Name => this.trafficSignal.Name;

        /// <summary>
        /// Gets the number of contained CAN messages.
        /// </summary>
        /// <value>The count of messages in this <see cref="ITrafficInterpreter"/>.</value>
        public int MessageCount => this.trafficSignal.Count;

        public DateTime ReferenceStartTime => this.trafficSignal.X.RelativeTimeZeroPoint;

        public DateTime ReferenceDisplayStartTime => this.trafficSignal.X.TransformToDisplayDateTime(this.trafficSignal.X.RelativeTimeZeroPoint);

        /// <summary>Gets the message relative time.</summary>
        /// <param name="messageIndex">Index of message.</param>
        /// <returns>The time of the message in seconds.</returns>
        public double GetMessageTime(int messageIndex)
        {
            // Times come from the X axis at the same index, not from the message bytes, so no
            // decode is needed.
            return this.trafficSignal.X.GetValueAsRelativeSeconds(messageIndex);
        }

        /// <summary>Gets the message absolute time.</summary>
        /// <param name="messageIndex">Index of message.</param>
        /// <returns>The absolute date time of the message.</returns>
        public DateTime GetAbsoluteMessageTime(int messageIndex)
        {
            return this.trafficSignal.X.GetValueAsDisplayDateTime(messageIndex);
        }

        public int FindTimePosition(double time)
        {
            return this.trafficSignal.X.IndexOf(time, SearchType.CrossingNearest);
        }

        public double LastMessageTime { get => this.lastMessageTime; set => this.lastMessageTime = value; }

        /// <summary>
        /// Stays 0 for formats without an interface byte.
        /// </summary>
        public int GetInterfaceNo(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);
            return this.actualMessageInterface;
        }

        /// <summary>
        /// Caps the decoded length at the payload limit of the format. For example, a CAN message
        /// whose DLC decodes to 12 reports 8, and a CAN FD message decoding to 64 reports 64. Any
        /// other format throws InvalidOperationException.
        /// </summary>
        public int GetMessageLength(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);

            switch (this.GetDataType())
            {
                case DataType.CAN_TRAFFIC:
                case DataType.CanExt:
                    return Math.Min(8, this.actualMessageLength);

                case DataType.CAN_FD_TRAFFIC:
                case DataType.CanFdExt:
                    return Math.Min(64, this.actualMessageLength);

                case DataType.FLEXRAY_TRAFFIC:
                case DataType.FlexrayTrafficDataRingbuffer:
                    return Math.Min(254, this.actualMessageLength);

                default:
                    throw new InvalidOperationException();
            }
        }

        public uint GetMessageId(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);
            return this.actualMessageId;
        }

        /// <summary>
        /// No per-message state is decoded, so this is always 0.
        /// </summary>
        public int GetMessageState(int messageIndex)
        {
            return 0;
        }

        public byte GetMessageByte(int messageIndex, int byteIndex)
        {
            this.RefreshActualMessage(messageIndex);
            // The payload starts after the 2-byte header. byteIndex is not compared with the
            // length here; IsMessageByteDefined tells whether it lies inside the payload.
            return this.actualMessageBuffer[2 + byteIndex];
        }

        public byte[] GetMessageBytes(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);

            // The copy uses the decoded length as it is, not the capped value from
            // GetMessageLength.
            byte[] bytes = new byte[this.actualMessageLength];
            this.RefreshActualMessage(messageIndex);
            Buffer.BlockCopy(this.actualMessageBuffer, srcOffset: 2, bytes, dstOffset: 0, this.actualMessageLength);
            return bytes;
        }

        /// <summary>
        /// This function is used for compatibility reasons with former function GetCanData.
        /// </summary>
        /// <returns>A new instance with message infos.</returns>
        public ICanData GetICanData(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);

            // FlexRay messages are filled from the fixed FlexRay layout; all other formats go on
            // to the CAN branch below.
            DataType dataType = this.GetDataType();
            if (dataType == DataType.FLEXRAY_TRAFFIC || dataType == DataType.FlexrayTrafficDataRingbuffer)
            {
                FlexrayTrafficData flexrayData = new FlexrayTrafficData();
                // The copy count is the raw byte 1, the same value RefreshActualMessage stores as
                // the FlexRay length.
                byte checkLength = this.actualMessageBuffer[1];
                flexrayData.DataType = this.GetDataType(messageIndex);
                flexrayData.Identifier = this.actualMessageId;
                flexrayData.FrameType = this.actualMessageType;
                flexrayData.Flags = this.actualMessageFlags;
                // Both i and checkLength are bytes, so at most 255 payload bytes are copied.
                for (byte i = 0; i < checkLength; i++)
                {
                    flexrayData.DataBytes[i] = this.actualMessageBuffer[2 + i];
                }

                flexrayData.Dlc = (byte)this.actualMessageLength;
                flexrayData.TimestampAbsolute = this.GetAbsoluteMessageTime(messageIndex);
                flexrayData.Timestamp = this.GetMessageTime(messageIndex);
                // InterfaceNo is one-based in the returned data: stored interface 0 becomes 1.
                flexrayData.InterfaceNo = this.GetInterfaceNo(messageIndex) + 1;
                flexrayData.Cycle = this.actualMessageBuffer[260];

                return flexrayData;
            }

            CanTrafficData canData = new CanTrafficData();
            canData.DataType = this.GetDataType(messageIndex);
            canData.Identifier = this.actualMessageId;
            canData.FrameType = this.actualMessageType;
            canData.Flags = this.actualMessageFlags;
            // Copies everything between the 2-byte header and the 6-byte trailer, whatever the
            // decoded length. For a 16-byte buffer, bytes 2-9 go to DataBytes[0..7].
            for (int i = 2; i < this.actualMessageBuffer.Length - 6; i++)
            {
                canData.DataBytes[i - 2] = this.actualMessageBuffer[i];
            }

            // For CAN_FD_TRAFFIC/CanFdExt messages without the FD bit 0x40 that are statistics frames (type
            // 32), flags and id are read from fixed offsets 10 and 12 instead of the trailer.
            byte firstByte = this.actualMessageBuffer[0];
            if ((firstByte & 64) == 0)
            {
                // CAN/CANEx aber auch IeCAN/IeCANEx
                if (dataType == DataType.CAN_FD_TRAFFIC || dataType == DataType.CanFdExt)
                {
                    // actualMessageType is already masked with 47, and the 0x20 bit survives that
                    // mask, so this test sees the raw type bit.
                    if (this.actualMessageType == 32)
                    {
                        canData.Flags = BitConverter.ToUInt16(this.actualMessageBuffer, 10);
                        canData.Identifier = BitConverter.ToUInt32(this.actualMessageBuffer, 12);
                    }
                }
            }

            // The DLC is re-encoded from the decoded length instead of being copied from byte 1.
            canData.Dlc = CanMessageHelper.GetCanFdDlcFromLength((byte)this.actualMessageLength);
            canData.TimestampAbsolute = this.GetAbsoluteMessageTime(messageIndex);
            canData.Timestamp = this.GetMessageTime(messageIndex);
            canData.InterfaceNo = this.GetInterfaceNo(messageIndex) + 1;

            return canData;
        }

        /// <summary>
        /// Delivers the data type of a message.
        /// </summary>
        /// <remarks>
        /// For CAN_FD_TRAFFIC and CanFdExt traffic, a message whose first byte has bit 0x40 cleared is reported as DataType.CAN_TRAFFIC.
        /// Otherwise the data type of the traffic signal is returned.
        /// </remarks>
        /// <param name="messageIndex">The message index.</param>
        /// <returns>The data type of the message.</returns>
        public DataType GetDataType(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);

            byte firstByte = this.actualMessageBuffer[0];
            if ((firstByte & 64) == 0)
            {
                // CAN/CANEx aber auch IeCAN/IeCANEx
                if (this.trafficSignal.DataFormatType == DataType.CAN_FD_TRAFFIC ||
                    this.trafficSignal.DataFormatType == DataType.CanFdExt)
                {
                    return DataType.CAN_TRAFFIC;
                }
            }

            return this.GetDataType();
        }

        /// <summary>Determines whether current bus data type is Flexray.</summary>
        /// <returns>
        /// <c>True</c> if bus data type is Flexray, <c>otherwise</c>> <c>false</c>.
        /// </returns>
        public bool IsFlexrayTraffic()
        {
            // Depends only on the signal's format, so every message of one interpreter gives the
            // same answer.
            return this.GetDataType() == DataType.FLEXRAY_TRAFFIC || this.GetDataType() == DataType.FlexrayTrafficDataRingbuffer;
        }

        public byte GetFlexrayCycleNumber(int messageIndex)
        {
            // The check comes before decoding, so non-FlexRay interpreters throw without touching
            // the buffer.
            if (!this.IsFlexrayTraffic())
            {
                // data type is not Flexray
                throw new ParameterValueInvalidException();
            }

            this.RefreshActualMessage(messageIndex);
            // Byte 260 is the cycle in the FlexRay layout, the same byte GetICanData uses.
            return this.actualMessageBuffer[260];
        }

        public DataType GetDataType()
        {
            return this.trafficSignal.DataFormatType;
        }

        public bool IsMessageByteDefined(int messageIndex, int byteIndex)
        {
            this.RefreshActualMessage(messageIndex);
            // Index must be non-negative and below both the decoded length and the buffer size
            // minus the header. With length 8 and a 16-byte buffer, indexes 0-7 give true and 8
            // gives false.
            return byteIndex >= 0 &&
                   byteIndex < this.actualMessageLength &&
                   byteIndex < this.actualMessageBuffer.Length - 2;
        }

        public bool IsStatisticFrame(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);
            // For CAN formats this compares the masked type; for FlexRay it compares raw byte 0.
            if (this.actualMessageType == 32)
            {
                return true;
            }

            return false;
        }

        public BusStatistics GetStatistics()
        {
            // Reads the message decoded last and takes no index. The five frame counters shift
            // back by statisticOffset, while Overrun and BusLoad stay at fixed offsets 12 and 14.
            // BusLoad is the raw value divided by 10, so 457 gives 45.7.
            BusStatistics busStatistics = new BusStatistics
                                              {
                                                  StdFrameCount =
                                                      BitConverter.ToUInt16(
                                                      this.actualMessageBuffer,
                                                      2 - this.statisticOffset),
                                                  StdRemoteFrameCount =
                                                      BitConverter.ToUInt16(
                                                      this.actualMessageBuffer,
                                                      4 - this.statisticOffset),
                                                  ExtFrameCount =
                                                      BitConverter.ToUInt16(
                                                      this.actualMessageBuffer,
                                                      6 - this.statisticOffset),
                                                  ExtRemoteFrameCount =
                                                      BitConverter.ToUInt16(
                                                      this.actualMessageBuffer,
                                                      8 - this.statisticOffset),
                                                  ErrorFrame =
                                                      BitConverter.ToUInt16(
                                                      this.actualMessageBuffer,
                                                      10 - this.statisticOffset),
                                                  Overrun = BitConverter.ToUInt16(this.actualMessageBuffer, 12),
                                                  BusLoad = BitConverter.ToUInt16(this.actualMessageBuffer, 14) / 10.0
                                              };


            return busStatistics;
        }

        public bool IsBusInfoFrame(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);
            // Type 0 marks a bus-info frame.
            if (this.actualMessageType == 0)
            {
                return true;
            }

            return false;
        }

        public bool IsDebugFrame(int messageIndex)
        {
            return false;
        }

        public bool IsErrorFrame(int messageIndex, out bool isExclusiveErrorFrame)
        {
            isExclusiveErrorFrame = false;
            this.RefreshActualMessage(messageIndex);
            // Type 4 reports both an error frame and an exclusive one; every other type leaves
            // isExclusiveErrorFrame false.
            if (this.actualMessageType == 4)
            {
                isExclusiveErrorFrame = true;
                return true;
            }

            return false;
        }

        public bool IsLinFrame(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);

            // Tests bit 0x80 of the raw byte 0, because the type mask in RefreshActualMessage
            // clears that bit from actualMessageType.
            return (this.actualMessageBuffer[0] & 128) != 0;
        }

        public bool IsExtendedId(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);

            // Tests bit 31 of the decoded id. The FlexRay id is read as 16 bits, so FlexRay
            // messages always give false.
            if ((this.actualMessageId & 0x80000000) != 0)
            {
                return true;
            }

            return false;
        }

        public bool IsTransmitFrame(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);
            // Type 2 marks a transmitted frame.
            if (this.actualMessageType == 2)
            {
                return true;
            }

            return false;
        }

        public bool IsRemoteFrame(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);
            // Type 8 marks a remote frame.
            if (this.actualMessageType == 8)
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// The four state tests each check one flag bit: 0x0008 offline, 0x0001 error active,
        /// 0x0004 error passive and 0x0002 warning. For CanExt and CanFdExt the flags are a single
        /// byte, which still holds all four bits.
        /// </summary>
        public bool IsStateBusOffline(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);
            if ((this.actualMessageFlags & 0x0008) != 0)
            {
                return true;
            }

            return false;
        }

        public bool IsStateBusErrorActive(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);
            if ((this.actualMessageFlags & 0x0001) != 0)
            {
                return true;
            }

            return false;
        }

        public bool IsStateBusErrorPassive(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);
            if ((this.actualMessageFlags & 0x0004) != 0)
            {
                return true;
            }

            return false;
        }

        public bool IsStateBusWarning(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);
            if ((this.actualMessageFlags & 0x0002) != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Always false, like IsStateBusErrorCommunication below.
        /// </summary>
        public bool IsStateBusErrorOverflow(int messageIndex)
        {
            return false;
        }

        public bool IsStateBusErrorCommunication(int messageIndex)
        {
            return false;
        }

        /// <summary>
        /// Checks if message in traffic is valid. Filler messages in ASC are invalid.
        /// </summary>
        /// <param name="messageIndex">The message Index.</param>
        /// <returns><c>True</c> if traffic message is valid, otherwise <c>false</c>.</returns>
        public bool IsValidFrame(int messageIndex)
        {
            this.RefreshActualMessage(messageIndex);

            // A message counts as filler only when id, length and flags are all zero and
            // LastMessageTime is exactly 0.0. LastMessageTime is the externally set value, not
            // this message's own time.
            if (this.actualMessageId == 0 && this.actualMessageLength == 0 && this.actualMessageFlags == 0 &&
                Equals(this.lastMessageTime, 0.0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// For debug purpose only!
        /// </summary>
        public ITrafficMessageBaseInfo GetAcutalInfo(int messageIndex)
        {
            // Every getter uses the same index, so only the first one decodes and the rest hit the
            // cache. Index is read after GetMessageId has refreshed, so it equals messageIndex.
            return new TrafficMessageBaseInfo
                       {
                           Time = this.GetMessageTime(messageIndex),
                           AbsoluteMessageTime = this.GetAbsoluteMessageTime(messageIndex),
                           IsStatisticFrame = this.IsStatisticFrame(messageIndex),
                           IsBusInfoFrame = this.IsBusInfoFrame(messageIndex),
                           IsDebugFrame = this.IsDebugFrame(messageIndex),
                           IsLinFrame = this.IsLinFrame(messageIndex),
                           IsExtendedId = this.IsExtendedId(messageIndex),
                           IsTransmitFrame = this.IsTransmitFrame(messageIndex),
                           IsRemoteFrame = this.IsRemoteFrame(messageIndex),
                           IsValidFrame = this.IsValidFrame(messageIndex),
                           InterfaceNo = this.GetInterfaceNo(messageIndex),
                           Length = this.GetMessageLength(messageIndex),
                           Id = this.GetMessageId(messageIndex),
                           Index = this.actualMessageIndex,
                           IsErrorFrame = this.IsErrorFrame(messageIndex, out bool isExclusiveErrorFrame),
                           IsExclusiveErrorFrame = isExclusiveErrorFrame
                       };
        }

        #endregion
    }
}
