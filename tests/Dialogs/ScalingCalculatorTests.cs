using CALVETIX.Visual.Dialogs;
using Xunit;

namespace CALVETIX.Tests.Dialogs
{
    public class ScalingCalculatorTests
    {
        /// <summary>
        /// The scaling calculator turns a linearisation table (rows of X and Y) into factor and
        /// offset: a monotonic table through its values at minX and maxX, a non-monotonic one
        /// through its Y extremes; a flat table gives no scaling.
        /// </summary>
        [Theory]
        [InlineData(new double[] { 0, 10, 5, 20, 10, 40 }, 0, 5, true, 2, 10)]
        [InlineData(new double[] { 0, 0, 5, 10, 10, 5 }, 0, 10, true, 1, 0)]
        [InlineData(new double[] { 0, 5, 10, 5 }, 0, 10, false, 1, 0)]
        public void ScalingCalculatorTakesFactorAndOffsetFromTable(double[] rows, double minX, double maxX, bool valid, double factor, double offset)
        {
            var table = new double[rows.Length / 2, 2];
            for (int i = 0; i < rows.Length; i++)
                table[i / 2, i % 2] = rows[i];

            Assert.Equal(valid, ScalingCalculator.CalculateFactorOffsetFromLinearizationTable(table, minX, maxX, out double f, out double o));
            Assert.Equal(factor, f, 9);
            Assert.Equal(offset, o, 9);
        }
    }
}
