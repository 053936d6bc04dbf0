/*
 * Unit tests of the acquisition base code. They cover FIBEX import and decoding raw CAN and
 * FlexRay traffic records with TrafficAnalzerHelper, including identifier filtering and skipping
 * records that carry no value. They also cover packing and reading signal values by byte order,
 * including CAN FD, transforming raw values for display, and the file-type rules of traffic
 * description mappings. The popup queue is tested too. Helpers build the CAN records and the
 * signals byte by byte, so each expected value can be traced to the offsets it came from.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using CALVETIX.Import.FibexImporter;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.AcquisitionBase
{
    public class AcquisitionBaseTests
    {
        [Fact]
        public void FibexFileIsReadIntoItsModel()
        {
            var import = new FlexRayImport();
            import.ReadFromFile(TestWorkspace.DataFile("FlexRay.xml"));

            Assert.Equal("Demo", import.Project.ShortName);
            Assert.Equal("Body", import.Cluster.ShortName);
            Assert.Equal("A", ((FibexChannel)import.Cluster.ChannelList[0]).ShortName);
            // The map is indexed by frame id 5, and the first triggering of that id is taken.
            FibexFrameTriggering triggering = import.FibexMessageMap[5][0];
            Assert.Equal(new byte[] { 1, 4 }, new[] { triggering.BaseCycle, triggering.CycleRepetition });
            Assert.Equal("Wheel", triggering.Frame.ShortName);
            Assert.Equal(8, triggering.Frame.ByteLength);

            var instance = (FibexSignalInstance)triggering.Frame.SignalInstanceList[0];
            Assert.Equal(8, instance.BitPosition);
            Assert.Equal("Speed", instance.Signal.ShortName);
            FibexCoding coding = instance.Signal.Coding;
            Assert.Equal(DataType.U_INT16, coding.DataType);
            // The assertion expects a signed offset of -10, which the display tests below also
            // use.
            Assert.Equal(new[] { 16, 0.5, -10 }, new[] { coding.BitLength, coding.Factor, coding.Offset });
            Assert.Equal("km/h", coding.Unit);
        }

        // One CAN record as the traffic channel delivers it: time stamp, type, DLC, 8 data bytes,
        // flags, interface and identifier.
        private static byte[] CanRecord(long ticks, byte type, uint id, params byte[] data)
        {
            // Layout: bytes 0-7 time stamp, 8 type, 9 DLC, 10-17 data, 18 flags, 19 interface,
            // 20-23 identifier; the data must fit in 8 bytes.
            var record = new byte[24];
            Array.Copy(BitConverter.GetBytes(ticks), record, 8);
            record[8] = type;
            // The DLC is the number of data bytes passed, so CanRecord(..., 1) gives DLC 1.
            record[9] = (byte)data.Length;
            Array.Copy(data, 0, record, 10, data.Length);
            record[19] = 1; // interface 2
            Array.Copy(BitConverter.GetBytes(id), 0, record, 20, 4);
            return record;
        }

        private static List<ICanData> HandleCan(bool filtering, params byte[][] records)
        {
            var buffer = new List<byte>();
            foreach (byte[] record in records)
            {
                buffer.AddRange(record);
            }
            // Two filters, at most one standard and one extended, with only 0x123 added; Update
            // builds the ConnectorFilterLists passed to HandleCan.
            var calculator = new CanIdFilterCalculator { FilterCount = 2, MaxStandardFilter = 1, MaxExtendedFilter = 1 };
            calculator.AddCanId(-1, 0x123, true);
            calculator.Update();
            var list = new List<ICanData>();
            // The one-byte array holds the no-value marker 0xEE; records whose type byte equals it
            // are skipped, as RecordsMarkedAsNoValueAreSkipped shows.
            TrafficAnalzerHelper.HandleCan(buffer.ToArray(), new byte[] { 0xEE }, DataType.CanExt, list, filtering,
                calculator.ConnectorFilterLists, 0, buffer.Count, 0);
            return list;
        }

        [Fact]
        public void CanTrafficIsDecoded()
        {
            // Stopwatch.Frequency ticks are one second, and they read back as 1000.0, so time
            // stamps come out in milliseconds.
            var frame = (CanTrafficData)HandleCan(false, CanRecord(Stopwatch.Frequency, 0x01, 0x123, 0x0A, 0xFF, 0x12))[0];

            Assert.Equal(1000.0, frame.Timestamp, 6);
            // Type 0x01 reads as "Rx"; only the three data bytes given by the DLC appear, as
            // spaced hex.
            Assert.Equal(new object[] { "Rx", 0x123u, 2, "Analyzer CAN Traffic", "0A FF 12" },
                new object[] { frame.TypeName, frame.Identifier, frame.InterfaceNo, frame.DataTypeName, frame.Data });
        }

        /// <summary>
        /// The filter holds only 0x123: type 0x01 with 0x123 is kept and with 0x124 dropped, type
        /// 0x02 with 0x80000123 is dropped, and a type 0x00 record with 0x124 is kept despite
        /// filtering.
        /// </summary>
        [Theory]
        [InlineData(0x01, 0x123u, true)]
        [InlineData(0x01, 0x124u, false)]
        [InlineData(0x02, 0x80000123u, false)]
        [InlineData(0x00, 0x124u, true)]
        public void FilteringKeepsFramesOfTheRequestedIdentifiers(byte type, uint id, bool kept)
        {
            Assert.Equal(kept, HandleCan(true, CanRecord(0, type, id, 1)).Count == 1);
        }

        [Fact]
        public void RecordsMarkedAsNoValueAreSkipped()
        {
            // The first record's type is the 0xEE marker, so only the 0x123 record remains.
            List<ICanData> list = HandleCan(false, CanRecord(0, 0xEE, 0x124, 1), CanRecord(0, 0x01, 0x123, 2));

            Assert.Equal(new object[] { 1, 0x123u }, new object[] { list.Count, ((CanTrafficData)list[0]).Identifier });
        }

        [Fact]
        public void FlexRayTrafficIsDecoded()
        {
            // FlexRay records are 280 bytes; the payload starts at byte 10.
            var record = new byte[280];
            record[8] = 0x41; // data frame; the 0x40 bit is cleared
            record[9] = 2;
            record[10] = 0xAB;
            // The identifier is a little-endian ushort at bytes 266-267, and the cycle is the byte
            // at 268.
            Array.Copy(BitConverter.GetBytes((ushort)5), 0, record, 266, 2);
            record[268] = 9;
            var list = new List<ICanData>();
            TrafficAnalzerHelper.HandleFlexRay(record, new byte[] { 0xEE }, list, 0, record.Length, 0);

            var frame = (FlexrayTrafficData)list[0];
            Assert.Equal(new object[] { (byte)0x01, 5u, (byte)9, 1, (byte)0xAB },
                new object[] { frame.FrameType, frame.Identifier, frame.Cycle, frame.InterfaceNo, frame.DataBytes[0] });
        }

        private static CanDbSignal SpeedSignal(ByteOrder byteOrder, int startBit)
        {
            // The message uses the identifier 0x123 that HandleCan's filter holds; the signal is
            // 16 bits with factor 0.5 and offset -10.
            var message = new CanDbMessage { CanID = 0x123, Length = 8 };
            var signal = new CanDbSignal
            {
                Name = "Speed", Unit = "km/h", ByteOrder = byteOrder, StartBit = startBit, BitCount = 16, BitMask = 0xFFFF,
                DataType = DataType.U_INT16, OptScaling = new ImporterFactorOffsetScaling { Factor = 0.5, Offset = -10 },
            };
            message.AddSignal(signal);
            return signal;
        }

        [Fact]
        public void SignalOfAReceivedFrameIsShown()
        {
            CanDbSignal signal = SpeedSignal(ByteOrder.INTEL, 8);
            signal.InitAfterImport();
            // INTEL from bit 8 reads bytes 1-2 as little-endian: 0x00DC = 220, and 220 * 0.5 - 10
            // = 100.
            var frame = (CanTrafficData)HandleCan(false, CanRecord(0, 0x01, 0x123, 0, 0xDC, 0, 0, 0, 0, 0, 0))[0];
            var identifier = new CanIdentifierData(frame);
            identifier.AddSignal(signal);

            // ToString("F1") builds the expected text with the current culture's decimal
            // separator, as the shown value does.
            Assert.Equal(100.0.ToString("F1") + " km/h [DC]", identifier.ChildDataList[0].Data);
        }

        [Fact]
        public void FlexRaySignalIsReadFromItsBitPositionOffset()
        {
            var frame = new ImporterFlexRayFrame { FrameID = 5, Length = 8 };
            var signal = new ImporterFlexRaySignal
            {
                Name = "Speed", Unit = "km/h", ByteOrder = ByteOrder.INTEL, StartBit = 0, BitCount = 16, BitMask = 0xFFFF,
                DataType = DataType.U_INT16, OptScaling = new ImporterFactorOffsetScaling { Factor = 0.5, Offset = -10 },
            };
            frame.AddSignal(signal);
            var traffic = new FlexrayTrafficData { Identifier = 5, Dlc = 8 };
            // Byte 0 holds 0xFF outside the signal; without the 8-bit offset the read would take
            // 0xDCFF instead of 0xDC.
            traffic.DataBytes[0] = 0xFF;
            traffic.DataBytes[1] = 0xDC;
            var identifier = new FlexrayIdentifierData(traffic);
            identifier.AddSignal(signal, 8);

            // The signal starts 8 bits into the frame: 0xDC = 220, 220 * 0.5 - 10 = 100.
            Assert.Equal(100.0.ToString("F3") + " km/h [DC]", identifier.ChildDataList[0].Data);
        }

        /// <summary>
        /// INTEL from bit 8 puts the low byte at index 1 and the high byte at 2; MOTOROLA_FORW from
        /// bit 16 reverses them.
        /// </summary>
        [Theory]
        [InlineData(ByteOrder.INTEL, 8, 1, 2)]
        [InlineData(ByteOrder.MOTOROLA_FORW, 16, 2, 1)]
        public void SignalValueIsPackedByItsByteOrder(ByteOrder byteOrder, int startBit, int lowByte, int highByte)
        {
            CanDbSignal signal = SpeedSignal(byteOrder, startBit);
            var data = new byte[8];
            signal.GetMessageValue(1000, ref data);

            // (1000 + 10) / 0.5 = 2020 = 0x07E4
            Assert.Equal(new byte[] { 0xE4, 0x07 }, new[] { data[lowByte], data[highByte] });
            // Reading the packed bytes back must give the original 1000.
            Assert.Equal(1000, signal.GetSignalValue(data));
        }

        [Fact]
        public void SignalWithoutScalingIsPackedAndReadWithFactorOneAndOffsetZero()
        {
            CanDbSignal signal = SpeedSignal(ByteOrder.INTEL, 8);
            signal.OptScaling = null;
            var data = new byte[8];
            signal.GetMessageValue(1000, ref data);

            // Without scaling, the raw 1000 = 0x03E8 is stored little-endian in bytes 1 and 2.
            Assert.Equal(new byte[] { 0xE8, 0x03 }, new[] { data[1], data[2] });
            Assert.Equal(1000, signal.GetSignalValue(data));
        }

        [Fact]
        public void SignalValueIsPackedIntoACanFdFrame()
        {
            // The signal's parent message is widened to a 16-byte FD frame after the signal was
            // added.
            CanDbSignal signal = SpeedSignal(ByteOrder.MOTOROLA_FORW, 16);
            var message = (CanDbMessage)signal.GetParent();
            message.Length = 16;
            message.IsFd = true;
            var data = new byte[16];
            // 0x55 in the last byte must survive packing, so only the signal's bytes are written.
            data[15] = 0x55;
            signal.GetMessageValue(1000, ref data);

            // Big-endian, as in the theory above: 0x07 then 0xE4 from bit 16.
            Assert.Equal(new byte[] { 0x07, 0xE4, 0x55 }, new[] { data[1], data[2], data[15] });
            Assert.Equal(1000, signal.GetSignalValue(data));
        }

        [Fact]
        public void RawValuesAreTransformedForDisplay()
        {
            // The expected 100 is 0xDC = 220 scaled by 0.5 and -10, shown with F1 and the unit.
            var raw = new byte[] { 0, 0, 0xDC, 0 };
            var factorOffset = new TransformationFactorOffsetUInt16(2, "F1", 0.5, -10, "km/h");
            Assert.Equal(100.0.ToString("F1") + " km/h", factorOffset.GetDisplayValue(raw, true));

            // The ranges are 0 to 200 for "Low" and 200 to 300 for "High"; 220 lies only in the
            // second.
            var gear = new TransformationVtabUInt16(2, "F0", new double[] { 0, 200 }, new double[] { 200, 300 },
                new[] { "Low", "High" }, null, 1, 0, 1, 0, null);
            Assert.Equal("High", gear.GetDisplayValue(raw, false));
        }

        [Theory]
        [InlineData(new double[] { 1, 2 }, new double[] { 1, 2 }, TransformationMode.VerbalTable)]
        [InlineData(new double[] { 1, 2 }, new double[] { 1, 5 }, TransformationMode.VerbalTableRange)]
        public void VerbalTableOfPointsReportsItsMode(double[] min, double[] max, TransformationMode mode)
        {
            // Equal minimum and maximum in every entry makes a table of points (VerbalTable); a
            // maximum above its minimum makes it VerbalTableRange.
            var table = new TransformationVtabUInt8(0, "F0", min, max, new[] { "a", "b" }, null, 1, 0, 1, 0, null);
            Assert.Equal(mode, table.TransformationMode);
        }

        /// <summary>
        /// An .ldf file is accepted only with Lin, and its extension is matched regardless of case;
        /// a .dbc file is accepted with Can but not with FlexRay.
        /// </summary>
        [Theory]
        [InlineData("bus.ldf", TrafficType.Can, false)]
        [InlineData("bus.LDF", TrafficType.Lin, true)]
        [InlineData("bus.dbc", TrafficType.FlexRay, false)]
        [InlineData("bus.dbc", TrafficType.Can, true)]
        public void DescriptionFileMustSuitTheTraffic(string file, TrafficType trafficType, bool allowed)
        {
            var mapping = new TrafficDescriptionFileMapping();
            mapping.DescriptionFile = file;
            Exception error = Record.Exception(() => mapping.TrafficType = trafficType);
            Assert.Equal(allowed, error == null);
            // A refusal must be a ParameterValueInvalidException, not any other exception.
            Assert.True(allowed || error is ParameterValueInvalidException);
        }

        [Fact]
        public void PopupsAreRaisedOneAtATime()
        {
            var raised = new List<IPopupElement>();
            var done = new ManualResetEvent(false);
            // Records each raised element, signals done at the second, then sets the element's
            // WaitHandle so the handler can go on to the next one.
            PopupElementEventHandler handler = (sender, e) =>
            {
                raised.Add(e.Element);
                if (raised.Count == 2)
                {
                    done.Set();
                }
                e.Element.WaitHandle.Set();
            };
            // The event is static, so the handler is removed in finally to keep it out of later
            // tests.
            PopupElementHandler.PopupElementEventHandler += handler;
            try
            {
                PopupElementHandler.Start();
                var first = new PopupElement();
                var second = new PopupElement();
                PopupElementHandler.AddElement(first);
                PopupElementHandler.AddElement(second);
                // Waits at most five seconds for both elements, which must arrive in the order
                // they were added.
                Assert.True(done.WaitOne(5000));
                Assert.Equal(new IPopupElement[] { first, second }, raised);
            }
            finally
            {
                PopupElementHandler.PopupElementEventHandler -= handler;
            }
        }
    }
}
