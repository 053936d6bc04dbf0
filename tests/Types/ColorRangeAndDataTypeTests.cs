/*
 * Checks that colour ranges added out of order sort by start and pick the band a value falls in,
 * and that data type names map back to their values.
 */
using System.Drawing;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.Types
{
    public class ColorRangeAndDataTypeTests
    {
        [Fact]
        public void SortedColourRangesGiveTheBandOfTheValue()
        {
            var ranges = new ColorRanges();
            ranges.Add(80, Color.Red);
            ranges.Add(0, Color.Green);
            ranges.Add(50, Color.Yellow);

            ((IColorRanges)ranges).Sort();

            Assert.Equal(new[] { 0.0, 50, 80 }, new[] { ranges[0].RangeStart, ranges[1].RangeStart, ranges[2].RangeStart });
            // 75 lies in the band starting at 50, so the colour is yellow. The colours are
            // compared by ARGB because Color equality also compares the known-colour name.
            Assert.Equal(Color.Yellow.ToArgb(), ranges.GetColorForValue(75).ToArgb());
        }

        [Fact]
        public void UndefinedNameMapsBackToUndefined()
        {
            // Both the UNDEFINED name and a normal type's name must map back to the same enum
            // value.
            Assert.Equal(DataType.UNDEFINED, DataTypeExtension.GetDataType(DataType.UNDEFINED.GetDataTypeName()));
            Assert.Equal(DataType.FLOAT64, DataTypeExtension.GetDataType(DataType.FLOAT64.GetDataTypeName()));
        }
    }
}
