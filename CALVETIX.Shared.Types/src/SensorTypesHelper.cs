/*
 * Maps SensorType values to localized display names and back through one array whose positions are
 * the enum's numeric values. GetSensorTypeName indexes the array after a range check, and
 * FindSensorTypeByName scans it for an exact match. Both depend on the array keeping the same
 * order and length as SensorType: an entry inserted or dropped shifts every later name onto the
 * wrong sensor type.
 */
using System;
using CALVETIX.Shared.Types.Properties;

namespace CALVETIX.Shared.Types
{
    public static class SensorTypesHelper
    {
        /// <summary>
        /// The array of sensor type names
        /// </summary>
        public static readonly string[] SensorTypeNames = new string[] { 
            "",//unknow sensor
            Resources.SENSORTYPE_DISPLACEMENT_TRANSDUCER,
            Resources.SENSORTYPE_LOAD_CELL,
            Resources.SENSORTYPE_SHUNT,
            Resources.SENSORTYPE_CURRENT_TRANSFORMER, 
            Resources.SENSORTYPE_VOLTAGE_TRANSFORMER, 
            Resources.SENSORTYPE_FORCE_TRANSDUCER,
            Resources.SENSORTYPE_PRESSURE_TRANSMITTER, 
            Resources.SENSORTYPE_ABSOLUTE_PRESSURE_TRANSMITTER, 
            Resources.SENSORTYPE_GAUGE_PRESSURE_TRANSMITTER, 
            Resources.SENSORTYPE_DIFFERENTIAL_PRESSURE_TRANSMITTER, 
            Resources.SENSORTYPE_FLOW_RATE_TURBINE, 
            Resources.SENSORTYPE_PISTON_FLOWMETER, 
            Resources.SENSORTYPE_SCREW_FLOWMETER, 
            Resources.SENSORTYPE_VORTEX_SHEDDING_DEVICE, 
            Resources.SENSORTYPE_ACCELEROMETER, 
            Resources.SENSORTYPE_TRI_AXIAL_ACCELEROMETER, 
            Resources.SENSORTYPE_TORQUE_METER, 
            Resources.SENSORTYPE_COUNTER, 
            Resources.SENSORTYPE_STRAIN_GAUGE, 
            Resources.SENSORTYPE_LVDT, 
            Resources.SENSORTYPE_STRAIN_GAUGE_BRIDGE, 
            Resources.SENSORTYPE_TEMPERATURE_SENSOR, 
            Resources.SENSORTYPE_SMART_4_TO_20MA,
            Resources.SENSORTYPE_FREQUENCY_OUTPUT,
            Resources.SENSORTYPE_HALF_BRIDGE,
        };

        public static string GetSensorTypeName(SensorType type)
        {
            // Out-of-range values such as -1 or 26 return an empty string instead of throwing.
            if ((int)type < 0 || (int)type >= SensorTypeNames.Length)
                return string.Empty;

            // For example, SensorType.Shunt, value 3, returns the entry at index 3.
            return SensorTypeNames[(int)type];
        }

        public static SensorType FindSensorTypeByName(string name)
        {
            // Starts at 1, so the empty name at index 0 is never compared; any name without a
            // match, including an empty one, ends at UNKNOWN.
            for (int nIndex = 1; nIndex < SensorTypeNames.Length; nIndex++)
            {
                // Equals is ordinal and case-sensitive, so the name must match the current
                // resource text exactly.
                if (SensorTypeNames[nIndex].Equals(name))
                    return (SensorType)nIndex;
            }
            return SensorType.UNKNOWN;
        }
    }
}
