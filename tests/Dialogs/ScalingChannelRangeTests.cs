using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Dialogs;
using Xunit;

namespace CALVETIX.Tests.Dialogs
{
    [Collection("WinForms")]
    public class ScalingChannelRangeTests
    {
        /// <summary>
        /// The scaling calculator's channel properties: a range applied while no device mode is
        /// selected leaves no range, a range of any dimension without a unit.
        /// </summary>
        [Fact]
        public void RangeWithoutDeviceModeLeavesARangeOfAnyDimension()
        {
            UnitConverter.Init(string.Empty);
            using (var properties = new ScalingChannelProperties())
            {
                properties.SelectedRange = new SensorRange("", PhysicalDimensionTypes.Voltage, "", 10);

                Assert.Equal(PhysicalDimensionTypes.DT_ALL_PHYSICALS, properties.SelectedRange.PhysicalDimension);
                Assert.Equal(string.Empty, properties.SelectedRange.Unit);
            }
        }
    }
}
