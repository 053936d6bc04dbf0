/*
 * Checks display-name round trips for several enums, the fallbacks for unknown names, colour
 * lookup by step and by RGB interpolation, and the factory's lookup of enum types by name.
 */
using System;
using System.Drawing;
using CALVETIX.Shared.Types;
using Xunit;

namespace CALVETIX.Tests.Types
{
    public class TypesTests
    {
        [Fact]
        public void EnumDisplayNameRoundTrips()
        {
            // Each enum value must turn into a non-empty display name that maps back to the same
            // value.
            string name = BridgeTypeExtension.GetBridgeTypeName(BridgeType.HalfBridge);
            Assert.False(string.IsNullOrEmpty(name));
            Assert.Equal(BridgeType.HalfBridge, BridgeTypeExtension.GetBridgeType(name));
            Assert.Equal(DltMessageLogLevelType.DLT_LOG_WARN, DltMessageLogLevelExtension.GetMode(DltMessageLogLevelExtension.GetModeName(DltMessageLogLevelType.DLT_LOG_WARN)));
            Assert.Equal(BridgeType.QuarterBridge120Ohm, BridgeTypeExtension.GetBridgeType(BridgeType.QuarterBridge120Ohm.GetBridgeTypeName()));
            Assert.Equal(SensorType.HalfBridge, SensorTypesHelper.FindSensorTypeByName(SensorTypesHelper.GetSensorTypeName(SensorType.HalfBridge)));
        }

        [Fact]
        public void UnknownDisplayNameFallsBack()
        {
            // An unknown bridge name gives Unknown, and a null log level name gives DLT_LOG_OFF.
            Assert.Equal(BridgeType.Unknown, BridgeTypeExtension.GetBridgeType("no such bridge"));
            Assert.Equal(DltMessageLogLevelType.DLT_LOG_OFF, DltMessageLogLevelExtension.GetMode(null));
        }

        [Fact]
        public void ColorForValueStepsAndInterpolates()
        {
            var ranges = new ColorRanges();
            // Two stops: black at 0 and (200, 100, 0) at 10. In step mode a value below the first
            // stop, or between the stops, gets the lower colour, and 10 gets the second.
            ranges.Add(0, Color.FromArgb(255, 0, 0, 0));
            ranges.Add(10, Color.FromArgb(255, 200, 100, 0));
            Assert.Equal(Color.FromArgb(255, 0, 0, 0), ranges.GetColorForValue(-5));
            Assert.Equal(Color.FromArgb(255, 0, 0, 0), ranges.GetColorForValue(2.5));
            Assert.Equal(Color.FromArgb(255, 200, 100, 0), ranges.GetColorForValue(10));
            // With RGB interpolation, 2.5 is a quarter of the way from 0 to 10, so each channel
            // moves a quarter: 200 / 4 = 50 and 100 / 4 = 25.
            ranges.InterpolationMode = ColorRangeInterpolationMode.RgbInterpolation;
            Assert.Equal(Color.FromArgb(255, 50, 25, 0), ranges.GetColorForValue(2.5));
        }

        [Fact]
        public void FactoryResolvesEnumTypeByName()
        {
            // A known enum name resolves to its type, and a name of a type that is not an enum
            // gives null. An unknown name throws TypeLoadException or a type derived from it,
            // which is why ThrowsAny is used.
            Assert.Equal(typeof(BridgeType), Factory.Instance.GetEnumType(null, "BridgeType"));
            Assert.Null(Factory.Instance.GetEnumType(null, "Factory"));
            Assert.ThrowsAny<TypeLoadException>(() => Factory.Instance.GetEnumType(null, "NoSuchType"));
        }
    }
}
