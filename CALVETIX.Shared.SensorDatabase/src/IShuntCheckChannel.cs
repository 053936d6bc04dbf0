using System.Collections.Generic;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A strain gauge channel on which a shunt check runs.
    /// </summary>
    public interface IShuntCheckChannel : IDMSChannelSettings
    {
        IShuntCheckMeasurementResult MeasurementResult { get; }

        bool IsBridgeTypeSupported(BridgeType newBridgeType);

        List<string> BridgeResistanceStringList { get; }

        /// <summary>
        /// Physical range of the channel.
        /// </summary>
        double SensorRangeMinValue { get; }
        double SensorRangeMaxValue { get; }

        /// <summary>
        /// Converts a sensor output (mV/V) into the channel's physical unit.
        /// </summary>
        double ConvertSensorRangeToPhysicalUnit(double value);

        string FormatPhysicalValue(double value);
    }
}
