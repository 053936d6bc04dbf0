/*
 * Checks how CAN, CAN FD, LIN and FlexRay statistic records are decoded from raw buffers, and what
 * the frames the helper builds look like, by comparing their printed text forms. Record builds the
 * buffers by hand, and built frames go back through the decoders via FrameDataBytes, so building
 * and decoding must agree on the layout.
 */
using System;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.SharedBase
{
    public class TrafficTests
    {
        // Record layout: type, DLC, payload, then flags, interface and identifier in the last 6 bytes.
        private static byte[] Record(int size, byte type, byte dlc, uint id, params byte[] data)
        {
            var buffer = new byte[size];
            buffer[0] = type;
            buffer[1] = dlc;
            Array.Copy(data, 0, buffer, 2, data.Length);
            // BitConverter writes the identifier in the machine's byte order, and the bytes
            // between the payload and the identifier stay zero.
            Array.Copy(BitConverter.GetBytes(id), 0, buffer, size - 4, 4);
            return buffer;
        }

        [Fact]
        public void CanFrameIsDecoded()
        {
            // Type 0x01 decodes as a receive frame and 0x02 as a transmit frame, as the printed Rx
            // and Tx show.
            var frame = TrafficInterpretationHelper.HandleTraffic(Record(16, 0x01, 3, 0x123, 0xAA, 0xBB, 0xCC), 0, DataType.CAN_TRAFFIC);
            Assert.True(frame.IsCan && frame.IsRx && !frame.IsCanFd);
            Assert.Equal("123 Rx d 3 AA BB CC", frame.ToString());

            var extended = TrafficInterpretationHelper.HandleTraffic(Record(16, 0x02, 0, 0x80000000 | 0x1ABCDE), 0, DataType.CAN_TRAFFIC);
            // The top bit of the identifier marks it as extended: the printed ID drops that bit
            // and gains an x suffix.
            Assert.Equal("1ABCDEx Tx d 0", extended.ToString());
        }

        [Fact]
        public void CanFdFrameIsDecoded()
        {
            var data = new byte[12];
            for (byte i = 0; i < data.Length; i++) data[i] = i;
            // Receive frame with the FD bit in its type and the bitrate switch in its flags; DLC 9 stands for 12 bytes.
            var buffer = Record(72, 0x41, 9, 0x123, data);
            // In a 72-byte record the 6-byte trailer starts at 72 - 6 = 66, so this sets the flags
            // byte.
            buffer[66] = 0x80;
            var frame = TrafficInterpretationHelper.InterpreteCanFromBuffer(buffer, 0, DataType.CanIfCtrlRx);
            Assert.True(frame.IsCanFd);
            Assert.Equal("CANFD Rx 123 1 0 9 12 00 01 02 03 04 05 06 07 08 09 0A 0B", frame.ToTrafficAsciiString());
        }

        [Fact]
        public void CanFdFrameIsReadBackAsItWasMade()
        {
            var data = new byte[16];
            for (byte i = 0; i < data.Length; i++) data[i] = i;
            // In CAN FD a DLC of 10 stands for 16 bytes, and it is printed in hex as A.
            var made = TrafficInterpretationHelper.CreateCanFdDataFrame(1, 0x123, 10, 16, true, false, true, data);
            var frame = TrafficInterpretationHelper.InterpreteCanFromBuffer(made.FrameDataBytes, 0, DataType.CanIfCtrlTx);
            Assert.True(frame.IsCanFd);
            Assert.Equal("CANFD 1 Tx 123 1 0 A 16 00 01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F", frame.ToTrafficAsciiString());
        }

        [Fact]
        public void MadeCanFramesPrintTheirData()
        {
            var made = TrafficInterpretationHelper.CreateCanDataFrame(1, 0x123, 3, false, true, new byte[] { 0xAA, 0xBB, 0xCC });
            // A built classic frame prints its channel first, which a decoded one does not.
            Assert.Equal("1 123 Tx d 3 AA BB CC", made.ToString());

            var data = new byte[12];
            for (byte i = 0; i < data.Length; i++) data[i] = i;
            // DLC 9 stands for 12 bytes.
            var fd = (ITrafficData)TrafficInterpretationHelper.CreateCanFdDataFrame(1, 0x123, 9, 12, true, false, true, data);
            Assert.Equal("CANFD 1 Tx 123 1 0 9 12 00 01 02 03 04 05 06 07 08 09 0A 0B", fd.ToTrafficAsciiString());
        }

        [Fact]
        public void LinFrameIsDecoded()
        {
            // Type 0x81 decodes as a LIN receive frame.
            var frame = TrafficInterpretationHelper.HandleTraffic(Record(16, 0x81, 2, 0x3C, 0x11, 0x22), 0, DataType.LIN_TRAFFIC);
            Assert.True(frame.IsLin && !frame.IsCan);
            Assert.Equal("3C Rx d 2 11 22", frame.ToString());
        }

        [Theory]
        [InlineData(0x03, DataType.CAN_TRAFFIC)] // no such frame type
        [InlineData(0x01, DataType.FLOAT64)]     // no traffic decoder for the type
        public void UndecodableRecordGivesNothing(byte type, DataType dataType)
        {
            // An unknown frame type and a data type without a decoder both give an empty string
            // instead of an exception.
            Assert.Equal(string.Empty, TrafficInterpretationHelper.HandleTrafficAsString(Record(16, type, 0, 1), 0, dataType));
        }

        [Fact]
        public void FlexRayStatisticIsReadBackAsItWasMade()
        {
            // The counts are read from the record the helper built, so its field positions must
            // match those the decoder reads.
            var made = TrafficInterpretationHelper.CreateFlexRayStatisticFrame(1, 1234, 56, 250);
            var frame = TrafficInterpretationHelper.InterpreteFlexRayFromBuffer(made.FrameDataBytes, 0, DataType.FlexrayTrafficDataRingbuffer);
            Assert.Equal(1234, frame.FlexrayStatisticsFrame.DataFrames);
            Assert.Equal(56, frame.FlexrayStatisticsFrame.ErrorFrames);
            Assert.Equal(250, frame.FlexrayStatisticsFrame.BusLoad);
        }
    }
}
