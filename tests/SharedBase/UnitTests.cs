/*
 * Checks the static UnitConverter: tag lookup, parsing "value unit" strings into base-unit values,
 * conversion, saving and reloading, unknown names, a user-defined unit, and adding values. xUnit
 * creates a new class instance for every test, so the constructor runs Init before each one.
 */
using System;
using System.IO;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.SharedBase
{
    // UnitConverter keeps its unit list in static state: all its tests stay in this one class.
    public class UnitTests
    {
        public UnitTests()
        {
            // Init gets a file that does not exist, so each test starts from the list Init sets up
            // when no units file is found.
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
        }

        [Fact]
        public void UnitLookupAndConversion()
        {
            // A tag is the dimension in the upper 16 bits plus the unit's index in the lower 16;
            // km/h is index 1 of Speed.
            Assert.Equal(((uint)PhysicalDimensionTypes.Speed << 16) + 1, UnitConverter.UnitTag("km/h"));
            Assert.Equal("°F", UnitConverter.UnitName(PhysicalDimensionTypes.Temperature, 1));
            Assert.Equal(PhysicalDimensionTypes.Length, UnitConverter.PhysicalDimensionType("Length"));

            // Values are kept in the base unit: 72 km/h / 3.6 = 20 m/s, and 20 m/s is about
            // 44.7387 mph. Likewise 68 °F is (68 − 32) × 5/9 = 20 °C, and 5 mV is 0.005 V.
            var speed = new ValueWithUnit("72 km/h", PhysicalDimensionTypes.Speed);
            Assert.Equal(20, speed.Value, 9);
            Assert.Equal(44.7387, speed.ValueAs("mph"), 3);
            Assert.Equal(20, new ValueWithUnit("68 °F", PhysicalDimensionTypes.Temperature).Value, 9);
            Assert.Equal(0.005, new ValueWithUnit("5 mV", PhysicalDimensionTypes.Voltage).Value, 12);
        }

        [Fact]
        public void SavedUnitsReadBackWithDimensionNames()
        {
            string file = Path.GetTempFileName();
            // Reloading from a file the converter saved itself must still resolve dimensions by
            // name.
            UnitConverter.Save(file);
            UnitConverter.Init(file);
            File.Delete(file);
            Assert.Equal(PhysicalDimensionTypes.Length, UnitConverter.PhysicalDimensionType("Length"));
        }

        [Fact]
        public void UnknownUnitOrDimensionNameIsReported()
        {
            // An unknown unit gives a tag with the upper 16 bits all set and index 0. An unknown
            // dimension name gives Undefined.
            Assert.Equal(0xFFFF0000u, UnitConverter.UnitTag("furlong"));
            Assert.Equal(PhysicalDimensionTypes.Undefined, UnitConverter.PhysicalDimensionType("Charm"));
            Assert.Equal(PhysicalDimensionTypes.NONE, UnitConverter.PhysicalDimensionType(""));
            // A seconds value parsed as Voltage throws, and the message names the expected
            // dimension.
            var e = Assert.Throws<ApplicationException>(() => new ValueWithUnit("5 s", PhysicalDimensionTypes.Voltage));
            Assert.Contains("Voltage", e.Message);
        }

        [Fact]
        public void UserUnitSurvivesTwoSavesAndReloads()
        {
            // Adds "fur" to Length at index 77; 2 fur must give 2 × 201.168 = 402.336 m.
            Assert.NotNull(UnitConverter.AddUnit("fur", PhysicalDimensionTypes.Length, 77, 201.168, 0, false, false));
            string file = Path.GetTempFileName();
            try
            {
                // Two rounds check that the unit survives a reload of a file that itself came from
                // a reload.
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
                // Re-running Init from the missing file removes the added unit again before the
                // next test.
                UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            }
        }

        [Fact]
        public void OunceInchConvertsToNewtonMetre()
        {
            // 1 ounce-inch is about 0.0070615518 N·m.
            Assert.Equal(0.0070615518, new ValueWithUnit("1 oz-in", PhysicalDimensionTypes.Torque).Value, 9);
        }

        [Fact]
        public void SumOfTwoSpeedsIsTheSumOfTheirValues()
        {
            // 72 km/h and 36 km/h are 20 and 10 m/s, so the sum holds 30 in the base unit.
            var sum = new ValueWithUnit("72 km/h", PhysicalDimensionTypes.Speed) + new ValueWithUnit("36 km/h", PhysicalDimensionTypes.Speed);
            Assert.Equal(30, sum.Value, 9);
        }
    }
}
