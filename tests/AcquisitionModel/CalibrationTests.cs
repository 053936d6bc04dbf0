/*
 * Tests CharacteristicExtension on a faked XCP curve signal. It converts between physical and raw
 * values in both byte orders, and writes a PAR file and reads it back. It also covers a PAR file
 * with no header being rejected, the access and limit check for setting a value, and fixed axis
 * points for both deposit types. Curve builds every description object with Fake, which gives each
 * property the value that follows its name.
 */
using System.Collections.Generic;
using System.IO;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.AcquisitionModel
{
    public class CalibrationTests
    {
        // A curve of three UWORD values followed by a standard X axis of three UBYTE points.
        private static IXcpSignal Curve(ByteOrder byteOrder, CalibrationAccess access = CalibrationAccess.CALIBRATION)
        {
            // The function values sit at position 1 as 16-bit values in row direction and the X
            // axis points sit at position 2 as 8-bit values. With three of each, a 9-byte buffer
            // holds 6 value bytes followed by 3 axis bytes.
            IRecordLayout layout = Fake.Of<IRecordLayout>(
                "FncValues", Fake.Of<IFncValues>("Position", (ushort)1, "DataType", DataType.U_INT16, "IndexMode", IndexMode.RowDir),
                "AxisPtsX", Fake.Of<IAxisPoints>("Position", (ushort)2, "DataType", DataType.U_INT8, "IndexIncrement", true));
            IAxisDescription axis = Fake.Of<IAxisDescription>("AxisType", AxisType.StdAxis, "AxisPoints", (ushort)3, "ByteOrder", byteOrder);
            ICharacteristicDescription description = Fake.Of<ICharacteristicDescription>("RecordLayout", layout, "AxisDescriptionX", axis,
                "ArraySizeX", (ushort)3, "ArraySizeY", (ushort)1, "LowerLimit", 10.0, "UpperLimit", 100.0, "CalibrationAccess", access);
            // The scaling gives physical = raw × 0.5 + 10, so the physical limits 10 and 100 match
            // raw values 0 and 180.
            return Fake.Of<IXcpSignal>("SignalKey", "Curve1", "DataType", DataType.CURVE, "ByteOrder", byteOrder, "CharacteristicDescription", description,
                "OptScaling", Fake.Of<IFactorOffsetScaling>("Factor", 0.5, "Offset", 10.0));
        }

        [Theory]
        [InlineData(ByteOrder.INTEL, 100, 0)]
        [InlineData(ByteOrder.MOTOROLA_FORW, 0, 100)]
        public void ConvertsBetweenPhysicalAndRaw(ByteOrder byteOrder, byte low, byte high)
        {
            IXcpSignal curve = Curve(byteOrder);
            byte[] raw = new byte[9];

            // 60.0 becomes raw (60 − 10) / 0.5 = 100. With INTEL the low byte comes first, giving
            // {100, 0}; with MOTOROLA_FORW it is {0, 100}. Both byte orders read back as 60.0.
            CharacteristicExtension.SetScaledValue(curve, raw, 1, 60.0);

            Assert.Equal(new byte[] { low, high }, CharacteristicExtension.GetRawValue(curve.CharacteristicDescription, raw, 1));
            Assert.Equal(60.0, CharacteristicExtension.GetScaledValue(curve, raw, 1));
        }

        [Theory]
        [InlineData(ByteOrder.INTEL)]
        [InlineData(ByteOrder.MOTOROLA_FORW)]
        public void ParFileWrittenIsReadBack(ByteOrder byteOrder)
        {
            IXcpSignal curve = Curve(byteOrder);
            // The first six bytes are the three 16-bit curve values and the last three are the
            // axis points 10, 20 and 30.
            byte[] raw = { 1, 0, 2, 1, 3, 0, 10, 20, 30 };
            string file = Path.GetTempFileName();
            File.WriteAllText(file, CharacteristicExtension.CreateParFileHeader("ecu.a2l", "name", "dept", "project", "object", "comment")
                + CharacteristicExtension.GetParDescriptions(new Dictionary<IXcpSignal, byte[]> { { curve, raw } }));

            byte[] readBack = new byte[9];
            Assert.True(CharacteristicExtension.ReadParFile(file, new Dictionary<IXcpSignal, byte[]> { { curve, readBack } }));
            File.Delete(file);

            // Only the six value bytes are compared after the round trip; the axis bytes of
            // readBack are not checked.
            Assert.Equal(new byte[] { 1, 0, 2, 1, 3, 0 }, new List<byte>(readBack).GetRange(0, 6));
            // Axis point index 1 is the second axis byte in raw, so the expected value is 20.
            Assert.Equal(20.0, CharacteristicExtension.GetXAxisPointValue(curve.CharacteristicDescription, raw, 1));
        }

        [Fact]
        public void ParFileWithoutHeaderIsRejected()
        {
            byte[] raw = new byte[9];
            var lines = new List<string> { "Curve1 [UINT(16),(1,3)]  7 ; 13.5", ":  7 ; 13.5", ":  7 ; 13.5" };
            Assert.False(CharacteristicExtension.ReadParFile(lines, new Dictionary<IXcpSignal, byte[]> { { Curve(ByteOrder.INTEL), raw } }));
            Assert.Equal(new byte[9], raw);
        }

        /// <summary>
        /// The limits are 10 and 100. 50 lies inside them, while 100.5 is above and 9.0 below, so
        /// both fail. NO_CALIBRATION fails even at 50.
        /// </summary>
        [Theory]
        [InlineData(CalibrationAccess.CALIBRATION, 50.0, true)]
        [InlineData(CalibrationAccess.CALIBRATION, 100.5, false)]
        [InlineData(CalibrationAccess.CALIBRATION, 9.0, false)]
        [InlineData(CalibrationAccess.NO_CALIBRATION, 50.0, false)]
        public void ValueIsSetableOnlyWritableAndWithinLimits(CalibrationAccess access, double value, bool setable)
        {
            Assert.Equal(setable, CharacteristicExtension.IsCharacteristicValueSetable(Curve(ByteOrder.INTEL, access).CharacteristicDescription, value));
        }

        [Theory]
        [InlineData(DepositType.Absolute, 3.0)]
        [InlineData(DepositType.Difference, 6.0)]
        public void FixAxisPointsFollowDepositType(DepositType deposit, double expected)
        {
            // The fixed points are 1, 2 and 3. At index 2, Absolute gives the point itself, 3,
            // while Difference adds up the steps, 1 + 2 + 3 = 6.
            IAxisDescription axis = Fake.Of<IAxisDescription>("AxisType", AxisType.FixAxis, "AxisPoints", (ushort)3, "DepositType", deposit,
                "FixAxisDescription", Fake.Of<IFixAxisDescription>("FixAxisPoints", new[] { 1.0, 2.0, 3.0 }));
            Assert.Equal(expected, CharacteristicExtension.GetFixAxisPointValue(axis, 2));
        }
    }
}
