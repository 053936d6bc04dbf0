/*
 * Gives typed read access to one measure-point signal whose data sits in named parameters of the
 * underlying ParamObject, read through GetValue and HasValue with the PARAMETER_ keys below. Raw
 * values such as sensor limits, units and sample rate are returned directly, while derived
 * properties combine them. The low 16 bits of the sensor mode value select a physical dimension,
 * which drives unit conversion of the physical limits and display formatting of ranges.
 * MeasurePointImportSignal wraps an instance and forwards these properties, and computes its
 * scaling factor and offset from the sensor and physical limits produced here.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    ///     Acquisition Model MeasurePointPlanSignal object.
    /// </summary>         
    public class MeasurePointPlanSignal : ParamObject
    {
        #region Constants

        /// <summary>
        /// Parameter keys: each property below reads the value stored under one of them, so
        /// renaming a key changes which stored value is read.
        /// </summary>
        public const string PARAMETER_POINT = "point";
        public const string PARAMETER_GROUP = "group";
        public const string PARAMETER_SENSOR_MODE = "sensorMode";
        public const string PARAMETER_SENSOR_MIN = "sensorMin";
        public const string PARAMETER_SENSOR_MAX = "sensorMax";
        public const string PARAMETER_SENSOR_UNIT = "sensorUnit";
        public const string PARAMETER_SENSOR_NAME = "sensorName";
        public const string PARAMETER_PHYSICAL_MIN = "physicalMin";
        public const string PARAMETER_PHYSICAL_MAX = "physicalMax";
        public const string PARAMETER_PHYSICAL_UNIT = "physicalUnit";
        public const string PARAMETER_SAMPLE_RATE = "sampleRate";

        #endregion Constants

        #region Fields

        private bool selected = false;

        #endregion Fields

        #region Properties

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        /// <summary>
        /// Gets name of the measure point signal.
        /// </summary>
        public override string Name
        {
            get { return (string)GetValue("name", string.Empty); }
        }

        /// <summary>
        /// Gets the point.
        /// </summary>
        public string Point
        {
            get { return (string)GetValue(PARAMETER_POINT, string.Empty); }
        }

        /// <summary>
        /// Gets the group.
        /// </summary>
        public string Group
        {
            get { return (string)GetValue(PARAMETER_GROUP, string.Empty); }
        }

        /// <summary>
        /// Gets the sensor mode.
        /// </summary>
        public uint SensorModeValue
        {
            // The raw mode value is used in two ways: cast to SensorMode for mode checks, and
            // masked to its low 16 bits to pick the physical dimension for unit conversion.
            get { return (uint)GetValue(PARAMETER_SENSOR_MODE, 0); }
        }

        /// <summary>
        /// Gets the <see cref="SensorMode" />.
        /// </summary>
        public SensorMode SensorMode
        {
            get
            {
                try
                {
                    var value = SensorModeValue;

                    var parsedSensorMode = (SensorMode)value;

                    return parsedSensorMode;
                }
                catch (Exception)
                {
                    return SensorMode.Undefined;
                }
            }
        }

        /// <summary>
        /// Gets the sensor mode string.
        /// </summary>
        public string SensorModeString
        {
            get { return MalSensorMode.GetModeName(SensorMode); }
        }

        /// <summary>
        /// Gets the minimum sensor range value.
        /// </summary>
        public double SensorMin
        {
            // A missing minimum yields double.MaxValue and a missing maximum yields
            // double.MinValue, so an absent range reads as inverted; SensorRange checks HasValue
            // itself rather than relying on these defaults.
            get { return (double)GetValue(PARAMETER_SENSOR_MIN, double.MaxValue); }
        }

        /// <summary>
        /// Gets the maximum sensor range value.
        /// </summary>
        public double SensorMax
        {
            get { return (double)GetValue(PARAMETER_SENSOR_MAX, double.MinValue); }
        }

        /// <summary>
        /// Gets the sensor range unit.
        /// </summary>
        public string SensorUnit
        {
            get { return (string)GetValue(PARAMETER_SENSOR_UNIT, string.Empty); }
        }

        /// <summary>
        /// Gets the sensor range.
        /// </summary>
        public string SensorRange
        {
            get
            {
                // Precedence: a sensor name replaces any numeric range; next, a range missing
                // either limit gives an empty string; an undefined mode prints the raw numbers
                // with the stored unit; otherwise each limit is formatted for the mode's
                // dimension. Example for an undefined mode with min 0, max 10 and unit "V": "0 V
                // .. 10 V" in the current culture.
                if (!string.IsNullOrEmpty(SensorName))
                {
                    return SensorName;
                }
                else if (!HasValue(PARAMETER_SENSOR_MIN) || !HasValue(PARAMETER_SENSOR_MAX))
                {
                    return string.Empty;
                }
                else if (SensorMode == SensorMode.Undefined)
                {
                    return
                        string.Format(
                            CultureInfo.CurrentCulture,
                            "{0} {2} .. {1} {2}",
                            SensorMin,
                            SensorMax,
                            SensorUnit);
                }

                // Keeps the low 16 bits of the mode value and treats them as the
                // PhysicalDimensionTypes value that UnitConverter expects.
                var unitT = (PhysicalDimensionTypes) (SensorModeValue & 0xFFFF);

                return string.Format(
                    CultureInfo.CurrentCulture,
                    "{0} .. {1}",
                    UnitConverter.PhysicalValueToDisplayString(SensorMin, unitT),
                    UnitConverter.PhysicalValueToDisplayString(SensorMax, unitT));
            }
        }

        /// <summary>
        /// Gets Sensor name.
        /// </summary>
        public string SensorName
        {
            get { return (string)GetValue(PARAMETER_SENSOR_NAME, string.Empty); }
        }

        /// <summary>
        /// Gets the minimum physical range value.
        /// </summary>
        public double PhysicalMin
        {
            get
            {
                // An explicit physical minimum is returned unchanged when a physical unit is also
                // stored or the mode is undefined; only otherwise is it wrapped in ValueWithUnit
                // with the mode's dimension and returned as its user-unit value.
                if (HasValue(PARAMETER_PHYSICAL_MIN))
                {
                    var value = (double) GetValue(PARAMETER_PHYSICAL_MIN);

                    if (HasPhysicalUnit())
                    {
                        return value;
                    }

                    if (SensorMode == SensorMode.Undefined)
                    {
                        return value;
                    }

                    var unitT = (PhysicalDimensionTypes) (SensorModeValue & 0xFFFF);
                    var convertedValue = new ValueWithUnit(value, unitT);
                    return convertedValue.UserUnitValue;
                }

                {
                    // Without an explicit physical minimum, the sensor minimum is used instead,
                    // converted to the user unit in the same way unless the mode is undefined.
                    if (SensorMode == SensorMode.Undefined)
                    {
                        return SensorMin;
                    }

                    var unitT = (PhysicalDimensionTypes) (SensorModeValue & 0xFFFF);
                    var value = new ValueWithUnit(SensorMin, unitT);
                    return value.UserUnitValue;
                }
            }
        }

        /// <summary>
        /// Gets the maximum physical range value.
        /// </summary>
        public double PhysicalMax
        {
            get
            {
                // Follows the same rules as PhysicalMin: an explicit value is returned as is when
                // a unit is stored or the mode is undefined, and is converted otherwise; without
                // one, the sensor maximum stands in.
                if (HasValue(PARAMETER_PHYSICAL_MAX))
                {
                    var value = (double) GetValue(PARAMETER_PHYSICAL_MAX);

                    if (HasPhysicalUnit())
                    {
                        return value;
                    }

                    if (SensorMode == SensorMode.Undefined)
                    {
                        return value;
                    }

                    var unitT = (PhysicalDimensionTypes) (SensorModeValue & 0xFFFF);
                    var convertedValue = new ValueWithUnit(value, unitT);
                    return convertedValue.UserUnitValue;
                }

                {
                    if (SensorMode == SensorMode.Undefined)
                    {
                        return SensorMax;
                    }

                    var unitT = (PhysicalDimensionTypes) (SensorModeValue & 0xFFFF);
                    var value = new ValueWithUnit(SensorMax, unitT);
                    return value.UserUnitValue;
                }
            }
        }

        /// <summary>
        /// Gets indicator if "PhysicalUnit" is set.
        /// </summary>
        public bool HasPhysicalUnit()
        {
            return HasValue(PARAMETER_PHYSICAL_UNIT);
        }

        /// <summary>
        /// Gets the physical range unit.
        /// </summary>
        public string PhysicalUnit
        {
            get
            {
                // Chooses the unit to match PhysicalMin and PhysicalMax: the stored physical unit,
                // else the sensor unit for an undefined mode, else the user-unit string of the
                // mode's dimension.
                if (HasValue(PARAMETER_PHYSICAL_UNIT))
                {
                    return (string) GetValue(PARAMETER_PHYSICAL_UNIT);
                }

                if (SensorMode == SensorMode.Undefined)
                {
                    return SensorUnit;
                }

                var unitT = (PhysicalDimensionTypes) (SensorModeValue & 0xFFFF);
                // The value 0 only serves to build a ValueWithUnit so that its user-unit string
                // can be read; the number itself is never returned.
                var value = new ValueWithUnit(0, unitT);
                return value.UserUnitString;
            }
        }

        /// <summary>
        /// Gets the physical range.
        /// </summary>
        public string PhysicalRange
        {
            get
            {
                // A sensor name again overrides the numeric form; otherwise PhysicalMin and
                // PhysicalMax supply values even when no physical limits are stored, because they
                // fall back to the sensor limits.
                if (!string.IsNullOrEmpty(SensorName))
                {
                    return SensorName;
                }

                return
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "{0} {2} .. {1} {2}",
                        PhysicalMin,
                        PhysicalMax,
                        PhysicalUnit);
            }
        }

        /// <summary>
        /// Gets sample rate of the measure point signal.
        /// </summary>
        public double SampleRate
        {
            get
            {
                // A missing sample rate reads as 0.0, and SampleRateString treats this, or any
                // negative value, as not defined.
                return (double)GetValue(PARAMETER_SAMPLE_RATE, 0.0);
            }
        }
        
        /// <summary>
        /// Gets sample rate string of the measure point signal
        /// </summary>
        public string SampleRateString
        {
            get
            {
                // Example: a rate of 0 gives the NOT_DEFINED resource text, while a positive rate
                // is formatted as a frequency by UnitConverter.
                return SampleRate <= 0.0 
                    ? Resources.NOT_DEFINED 
                    : UnitConverter.PhysicalValueToDisplayString(SampleRate, PhysicalDimensionTypes.Frequency);
            }
        }
        #endregion Properties
    }
}
