using System.IO;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.SharedBase
{
    public class UnitAndCanFilterMendTests
    {
        [Fact]
        public void UserUnitSurvivesTwoSavesAndReloads()
        {
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            Assert.NotNull(UnitConverter.AddUnit("fur", PhysicalDimensionTypes.Length, 77, 201.168, 0, false, false));
            string file = Path.GetTempFileName();
            try
            {
                for (int i = 0; i < 2; i++)
                {
                    UnitConverter.Save(file);
                    UnitConverter.Init(file);
                    Assert.Equal(((uint)PhysicalDimensionTypes.Length << 16) + 77, UnitConverter.UnitTag("fur"));
                }
                Assert.Equal(402.336, new ValueWithUnit("2 fur", PhysicalDimensionTypes.Length).Value, 9);
            }
            finally
            {
                File.Delete(file);
                UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            }
        }

        [Fact]
        public void AcceptanceFilterPassesEveryRequestedIdAndReadsTheSameTwice()
        {
            var calculator = new CanIdFilterCalculator { FilterCount = 2, MaxStandardFilter = 1, MaxExtendedFilter = 1 };
            calculator.AddCanId(-1, 0x100, true);
            calculator.AddCanId(-1, 0x200, true);
            calculator.Update();
            ICanIdFilter filter = calculator.Filters[0];

            uint mask = filter.Mask;
            Assert.Equal(0u, filter.Value);
            Assert.Equal(0x4FFu, mask);
            Assert.Equal(filter.Value, 0x100u & mask);
            Assert.Equal(filter.Value, 0x200u & mask);
            Assert.True(filter.Efficiency > 0.99);
            Assert.Equal(mask, filter.Mask);
        }
    }
}
