using System.Collections.Generic;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Data sheet of a sensor: what a sensor type and each of its instances describe alike.
    /// </summary>
    public interface ISensorSpec : IDMSSensorProperties, IChannelLinearization, IScalingSettings, IThermocoulpeSensorProperties
    {
        string SensorName { get; set; }
        string Manufacturer { get; set; }
        SensorType SensorTypeId { get; set; }
        string SensorTypeName { get; set; }

        RangeWithUnit SensorOutputRange { get; set; }
        string SensorOutputUnit { get; }
        RangeWithUnit SensorPhysicalRange { get; set; }
        string SensorPhysicalUnit { get; }

        /// <summary>
        /// Allowed supply voltage range; null when the sensor needs no supply.
        /// </summary>
        RangeWithUnit SensorSupply { get; set; }
        /// <summary>
        /// Supply at which the sensor was calibrated; null when not given.
        /// </summary>
        ValueWithUnit ReferenceSensorSupply { get; set; }
        ValueWithUnit SensorSupplyCurrentMax { get; set; }
        /// <summary>
        /// True for a ratiometric sensor: its output scales with the supply.
        /// </summary>
        bool OutputProportionalToSupply { get; set; }

        Dictionary<string, string> UserProperties { get; }

        /// <summary>
        /// Manufacturer and name, for an instance also its serial number: what tells the sensor
        /// apart in the database.
        /// </summary>
        string UniqueName { get; }

        /// <summary>
        /// Device modes the sensor is measured in, the best first.
        /// </summary>
        IList<SensorMode> PreferedSensorModes { get; }

        /// <summary>
        /// Name of the measuring point the sensor stands for; null when none is given.
        /// </summary>
        string ChannelName { get; set; }
    }
}
