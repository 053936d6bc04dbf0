using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Input range of a channel: device mode, sensor range and the physical unit.
    /// </summary>
    public interface IGeneralChannelSettings
    {
        string DeviceMode { get; }
        double SensorRangeMinValue { get; }
        double SensorRangeMaxValue { get; }
        string SensorRangeUnit { get; }
        PhysicalDimensionTypes SensorRangeUnitType { get; }
        string PhysicalUnit { get; }
    }
}
