using System.Collections.Generic;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Data sheet of a sensor: what a sensor type and each of its instances describe alike.
    /// </summary>
    public interface ISensorSpec
    {
        string SensorName { get; }
        string Manufacturer { get; }
        SensorType SensorTypeId { get; }
        string SensorTypeName { get; }

        RangeWithUnit SensorOutputRange { get; }
        string SensorOutputUnit { get; }
        RangeWithUnit SensorPhysicalRange { get; }
        string SensorPhysicalUnit { get; }

        /// <summary>
        /// Allowed supply voltage range; null when the sensor needs no supply.
        /// </summary>
        RangeWithUnit SensorSupply { get; }
        /// <summary>
        /// Supply at which the sensor was calibrated; null when not given.
        /// </summary>
        ValueWithUnit ReferenceSensorSupply { get; }
        ValueWithUnit SensorSupplyCurrentMax { get; }
        /// <summary>
        /// True for a ratiometric sensor: its output scales with the supply.
        /// </summary>
        bool OutputProportionalToSupply { get; }

        Dictionary<string, string> UserProperties { get; }
    }
}
