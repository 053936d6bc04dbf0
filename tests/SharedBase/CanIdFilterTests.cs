using CALVETIX.Shared.Base;
using Xunit;

namespace CALVETIX.Tests.SharedBase
{
    public class CanIdFilterTests
    {
        [Fact]
        public void AcceptanceFilterIsCalculated()
        {
            var calculator = new CanIdFilterCalculator { FilterCount = 2, MaxStandardFilter = 1, MaxExtendedFilter = 1 };
            calculator.AddCanId(-1, 0x100, true);
            calculator.AddCanId(-1, 0x101, true);
            calculator.Update();
            Assert.Equal(0x100u, calculator.Filters[0].Value);
            Assert.Equal(0x7FEu, calculator.Filters[0].Mask);
            Assert.True(calculator.FilterWithoutLeaks);

            // 0x102 widens the mask to 0x100..0x103, so 0x103 leaks through.
            calculator.AddCanId(-1, 0x102, true);
            Assert.False(calculator.FilterWithoutLeaks);
            Assert.Equal(0x7FCu, calculator.Filters[0].Mask);
        }
    }
}
