using System;
using System.Diagnostics.CodeAnalysis;

using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Visual.Dialogs.Properties;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Represents a sensor range setting: a measuring range setting for a sensor.
    /// </summary>
    public class SensorRange : ISensorRange
    {
        #region Attributes

        private string mode = string.Empty;

        private readonly PhysicalDimensionTypes dimension = PhysicalDimensionTypes.UNKNOWN;
        private readonly string unit = string.Empty;

        private double minValueMin;
        private double minValueMax;

        private double maxValueMin;
        private double maxValueMax;

        //set always true as default
        private bool bipolarFixed = true;

        private bool accuracyAbsolute = false;
        private double accuracy = 1.52587890625E-05;

        private double quantization;

        #endregion

        #region Constructor

        private SensorRange(string deviceMode, PhysicalDimensionTypes unitType, string sensorUnit, bool isBipolarFixed)
        {
            mode = deviceMode;
            bipolarFixed = isBipolarFixed;
            // A range of any dimension has no unit of its own.
            dimension = unitType;
            if (unitType == PhysicalDimensionTypes.DT_ALL_PHYSICALS && string.IsNullOrEmpty(sensorUnit))
                return;
            // A non-empty custom unit string takes precedence over unitType, and the dimension is
            // then taken from the parsed unit.
            ValueWithUnit vu = string.IsNullOrEmpty(sensorUnit) ?
                new ValueWithUnit(1, unitType) :
                new ValueWithUnit(1, sensorUnit);
            dimension = vu.UnitType;
            this.unit = vu.UnitString;
        }

        /// <summary>
        /// Constructor for SensorRange
        /// </summary>
        /// <param name="deviceMode">Measuring Mode. Allowed values are: "SPG" (for scope modules) or ""</param>
        /// <param name="unitType">Unit of the measuring range</param>
        /// <param name="sensorUnit">Name of a custom sensor unit or null</param>
        /// <param name="minMin">Minimum value for negative measuring range</param>
        /// <param name="minMax">Maximum value for negative measuring range</param>
        /// <param name="maxMin">Minimum value for positive measuring range</param>
        /// <param name="maxMax">Maximum value for positive measuring range</param>
        /// <param name="isBipolarFixed">Indicates that the range is bipolar</param>
        public SensorRange(string deviceMode, PhysicalDimensionTypes unitType, string sensorUnit, double minMin, double minMax, double maxMin, double maxMax, bool isBipolarFixed) : this(deviceMode, unitType, sensorUnit, isBipolarFixed)
        {
            minValueMin = minMin;
            minValueMax = minMax;
            maxValueMin = maxMin;
            maxValueMax = maxMax;
        }

        /// <summary>
        /// Constructor for SensorRange
        /// </summary>
        /// <param name="deviceMode">Measuring Mode. Allowed values are: "SPG" (for scope modules) or ""</param>
        /// <param name="unitType">Unit of the measuring range</param>
        /// <param name="sensorUnit">Name of a custom sensor unit or null</param>
        /// <param name="min">Minimum value for the measuring range</param>
        /// <param name="max">Maximum value for the measuring range</param>
        /// <param name="isBipolarFixed">Indicates that the range is symmetric around zero</param>
        public SensorRange(string deviceMode, PhysicalDimensionTypes unitType, string sensorUnit, double min, double max, bool isBipolarFixed) : this(deviceMode, unitType, sensorUnit, isBipolarFixed)
        {
            // Bipolar ranges are stored as mirrored halves built from the magnitudes, so the sign
            // and order of min and max do not matter. For example, min = -5 and max = 10 give
            // -10..-5 for the negative half and 5..10 for the positive half.
            if (isBipolarFixed)
            {
                double absMin = Math.Abs(min);
                double absMax = Math.Abs(max);
                minValueMin = -Math.Max(absMin, absMax);
                minValueMax = -Math.Min(absMin, absMax);
                maxValueMin = Math.Min(absMin, absMax);
                maxValueMax = Math.Max(absMin, absMax);
            }
            else
            {
                // For a non-bipolar range both halves hold the same min..max. ToString and
                // GetOptimalRangeLimits detect this case by comparing the halves.
                minValueMin = maxValueMin = min;
                minValueMax = maxValueMax = max;
            }
        }

        /// <summary>
        /// Constructor for SensorRange
        /// </summary>
        /// <param name="deviceMode">Measuring Mode. Allowed values are: "SPG" (for scope modules) or "". For all other modules, this parameter should be an empty string</param>
        /// <param name="unitType">Unit of the measuring range</param>
        /// <param name="sensorUnit">Name of a custom sensor unit or null</param>
        /// <param name="min">Minimum value for the measuring range</param>
        /// <param name="max">Maximum value for the measuring range</param>
        /// <param name="isBipolarFixed">Indicates that the range is symmetric around zero</param>
        /// <param name="accAbs">true if the accurcy values is an absolute error, otherwise the accuracy indicates a percentage error</param>
        /// <param name="acc">The accurcy value</param>
        public SensorRange(string deviceMode, PhysicalDimensionTypes unitType, string sensorUnit, double min, double max, bool isBipolarFixed, bool accAbs, double acc) : this(deviceMode, unitType, sensorUnit, min, max, isBipolarFixed)
        {
            accuracyAbsolute = accAbs;
            accuracy = acc;
        }

        /// <summary>
        /// Constructor for SensorRange
        /// </summary>
        /// <param name="deviceMode">Measuring Mode. Allowed values are: "SPG" (for scope modules) or "". For all other modules, this parameter should be an empty string</param>
        /// <param name="unitType">Unit of the measuring range</param>
        /// <param name="sensorUnit">Name of a custom sensor unit or null</param>
        /// <param name="min">Minimum value for the measuring range</param>
        /// <param name="max">Maximum value for the measuring range</param>
        public SensorRange(string deviceMode, PhysicalDimensionTypes unitType, string sensorUnit, double min, double max) : this(deviceMode, unitType, sensorUnit, min, max, (-min == max))
        {
        }

        /// <summary>
        /// Constructor for SensorRange
        /// </summary>
        /// <param name="deviceMode">Measuring Mode. Allowed values are: "SPG" (for scope modules) or "". For all other modules, this parameter should be an empty string</param>
        /// <param name="unitType">Unit of the measuring range</param>
        /// <param name="sensorUnit">Name of a custom sensor unit or null</param>
        /// <param name="min">Minimum value for the measuring range</param>
        /// <param name="max">Maximum value for the measuring range</param>
        /// <param name="accAbs">true if the accurcy values is an absolute error, otherwise the accuracy indicates a percentage error</param>
        /// <param name="acc">The accurcy value</param>
        public SensorRange(string deviceMode, PhysicalDimensionTypes unitType, string sensorUnit, double min, double max, bool accAbs, double acc) : this(deviceMode, unitType, sensorUnit, min, max)
        {
            accuracyAbsolute = accAbs;
            accuracy = acc;
        }

        /// <summary>
        /// Constructor for SensorRange
        /// </summary>
        /// <param name="deviceMode">Measuring Mode. Allowed values are: "SPG" (for scope modules) or "". For all other modules, this parameter should be an empty string</param>
        /// <param name="unitType">Unit of the measuring range</param>
        /// <param name="sensorUnit">Name of a custom sensor unit or null</param>
        /// <param name="limit">Maximum value for the measuring range</param>
        public SensorRange(string deviceMode, PhysicalDimensionTypes unitType, string sensorUnit, double limit) : this(deviceMode, unitType, sensorUnit, (limit < 0) ? limit : -limit, (limit < 0) ? -limit : limit)
        {
        }

        /// <summary>
        /// Constructor for SensorRange
        /// </summary>
        /// <param name="deviceMode">Measuring Mode. Allowed values are: "SPG" (for scope modules) or "". For all other modules, this parameter should be an empty string</param>
        /// <param name="unitType">Unit of the measuring range</param>
        /// <param name="sensorUnit">Name of a custom sensor unit or null</param>
        /// <param name="limit">Maximum value for the measuring range</param>
        /// <param name="accAbs">true if the accurcy values is an absolute error, otherwise the accuracy indicates a percentage error</param>
        /// <param name="acc">The accurcy value</param>
        public SensorRange(string deviceMode, PhysicalDimensionTypes unitType, string sensorUnit, double limit, bool accAbs, double acc) : this(deviceMode, unitType, sensorUnit, limit)
        {
            accuracyAbsolute = accAbs;
            accuracy = acc;
        }

        /// <summary>
        /// Constructor for SensorRange
        /// </summary>
        /// <param name="deviceMode">Measuring Mode. Allowed values are: "SPG" (for scope modules) or "". For all other modules, this parameter should be an empty string</param>
        /// <param name="unitType">Unit of the measuring range</param>
        /// <param name="sensorUnit">Name of a custom sensor unit or null</param>
        /// <param name="minMin">Minimum value for negative measuring range</param>
        /// <param name="minMax">Maximum value for negative measuring range</param>
        /// <param name="maxMin">Minimum value for positive measuring range</param>
        /// <param name="maxMax">Maximum value for positive measuring range</param>
        public SensorRange(string deviceMode, PhysicalDimensionTypes unitType, string sensorUnit, double minMin, double minMax, double maxMin, double maxMax) : this(deviceMode, unitType, sensorUnit, minMin, minMax, maxMin, maxMax, false)
        {
        }

        /// <summary>
        /// Constructor for SensorRange
        /// </summary>
        /// <param name="deviceMode">Measuring Mode. Allowed values are: "SPG" (for scope modules) or "". For all other modules, this parameter should be an empty string</param>
        /// <param name="unitType">Unit of the measuring range</param>
        /// <param name="sensorUnit">Name of a custom sensor unit or null</param>
        /// <param name="minMin">Minimum value for negative measuring range</param>
        /// <param name="minMax">Maximum value for negative measuring range</param>
        /// <param name="maxMin">Minimum value for positive measuring range</param>
        /// <param name="maxMax">Maximum value for positive measuring range</param>
        /// <param name="accAbs">true if the accurcy values is an absolute error, otherwise the accuracy indicates a percentage error</param>
        /// <param name="acc">The accurcy value</param>
        public SensorRange(string deviceMode, PhysicalDimensionTypes unitType, string sensorUnit, double minMin, double minMax, double maxMin, double maxMax, bool accAbs, double acc) : this(deviceMode, unitType, sensorUnit, minMin, minMax, maxMin, maxMax)
        {
            accuracyAbsolute = accAbs;
            accuracy = acc;
        }

        /// <summary>
        /// Constructor for SensorRange
        /// </summary>
        /// <param name="deviceMode">Measuring Mode. Allowed values are: "SPG" (for scope modules) or "". For all other modules, this parameter should be an empty string</param>
        /// <param name="unitType">Unit of the measuring range</param>
        /// <param name="sensorUnit">Name of a custom sensor unit or null</param>
        /// <param name="minMin">Minimum value for negative measuring range</param>
        /// <param name="minMax">Maximum value for negative measuring range</param>
        /// <param name="maxMin">Minimum value for positive measuring range</param>
        /// <param name="maxMax">Maximum value for positive measuring range</param>
        /// <param name="isBipolarFixed">Indicates that the range is symmetric around zero</param>
        /// <param name="accAbs">true if the accurcy values is an absolute error, otherwise the accuracy indicates a percentage error</param>
        /// <param name="acc">The accurcy value</param>
        public SensorRange(string deviceMode, PhysicalDimensionTypes unitType, string sensorUnit, double minMin, double minMax, double maxMin, double maxMax, bool isBipolarFixed, bool accAbs, double acc) : this(deviceMode, unitType, sensorUnit, minMin, minMax, maxMin, maxMax, isBipolarFixed)
        {
            accuracyAbsolute = accAbs;
            accuracy = acc;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value that indicates the mode of the sensor range measurement.
        /// </summary>
        public string Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// Gets a value that indicates the physical dimension.
        /// </summary>
        public PhysicalDimensionTypes PhysicalDimension
        {
            get { return dimension; }
        }

        /// <summary>
        /// Gets a value that indicates the unit.
        /// </summary>
        public string Unit
        {
            get { return unit; }
        }

        /// <summary>
        /// Gets or sets a value that indicates the minimum minimum value.
        /// </summary>
        public double MinValueMin
        {
            get { return minValueMin; }
            set { minValueMin = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates the maximum minimum value.
        /// </summary>
        public double MinValueMax
        {
            get { return minValueMax; }
            set { minValueMax = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates the minimum limit value.
        /// </summary>
        public double MaxValueMin
        {
            get { return maxValueMin; }
            set { maxValueMin = value; }
        }

        /// <summary>
        /// Gets or sets a value that indicates the maximum limit value.
        /// </summary>
        public double MaxValueMax
        {
            get { return maxValueMax; }
            set { maxValueMax = value; }
        }

        /// <summary>
        /// Gets or sets whether the results of <see cref="SensorRange.GetOptimalRangeLimits"/> will be symmetric or relative to the actual maximum and minimum values of the method's arguments.
        /// </summary>
        public bool BipolarFixed
        {
            get { return bipolarFixed; }
            set { bipolarFixed = value; }
        }

        /// <summary>
        /// Gets or sets if the accuracy value is an absolute error
        /// </summary>
        public bool AccuracyAbsolute
        {
            get { return accuracyAbsolute; }
            set { accuracyAbsolute = value; }
        }

        /// <summary>
        /// Gets or sets the accurcy value
        /// </summary>
        public double Accuracy
        {
            get { return accuracy; }
            set { accuracy = value; }
        }

        /// <summary>
        /// Gets or sets the smallest increment for a value between the <see cref="MaxValueMin"/> and the <see cref="MaxValueMax"/>.
        /// </summary>
        public double Quantization
        {
            get { return quantization; }
            set
            {
                // Zero is allowed and turns off step rounding in GetOptimalRangeLimits; only
                // negative values are rejected.
                if (value < 0) throw new ApplicationException("Invalid value for Quantization.");
                quantization = value;
            } // set
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets a string representing this object. Used by ToolTip.
        /// </summary>
        /// <returns>Returns a display string for this sensor range setting.</returns>
        public override string ToString()
        {
            // Bipolar ranges are shown from the positive half only, as a span or as a single
            // value.
            string sReturn;
            if (this.BipolarFixed)
            {
                sReturn = (MaxValueMin != MaxValueMax) ?
                    string.Format(Resources.SENSOR_RANGE_BIPOLAR_FIXED, MaxValueMin, MaxValueMax, Unit) :
                    string.Format(Resources.SENSOR_RANGE_BIPOLAR_FIXED_SIMPLE, MaxValueMax, Unit);
            }
            else
            {
                string minRange;
                // Both halves are equal, so one span is enough for the display.
                if ((MinValueMin == MaxValueMin) && (MinValueMax == MaxValueMax))
                {
                    minRange = MinValueMin != MinValueMax ? string.Format(Resources.SENSOR_RANGE_PART, MinValueMin, MinValueMax) : MinValueMin.ToString();
                    sReturn = string.Format(Resources.SENSOR_RANGE_SIMPLE, minRange, Unit);
                }
                else
                {
                    minRange = MinValueMin != MinValueMax ? string.Format(Resources.SENSOR_RANGE_PART, MinValueMin, MinValueMax) : MinValueMin.ToString();
                    string maxRange = MaxValueMin != MaxValueMax ? string.Format(Resources.SENSOR_RANGE_PART, MaxValueMin, MaxValueMax) : MaxValueMax.ToString();
                    sReturn = string.Format(Resources.SENSOR_RANGE_COMPLEX, minRange, maxRange, Unit);
                }
            }
            return sReturn;
        }

        #endregion

        #region Methods

        ///<summary>
        ///Gets the optimal range settings for the requested min and max limits programmatically in SI-units.
        ///</summary>
        ///<returns>The rangeMin and rangeMax out parameters define the minimum and maximum values of the optimal range setting.</returns>
        public void GetOptimalRangeLimits(double min, double max, out double rangeMin, out double rangeMax)
        {
            // The outputs start as the inputs, so the NaN early return hands the request back
            // unchanged.
            rangeMin = min;
            rangeMax = max;

            // Check if one of the input parameters is NaN (this means the channel has no active sensor),
            // if so, then we do nothing.
            if (Double.IsNaN(min) || Double.IsNaN(max))
                return;

            // Determine the range for bipolar measuring ranges
            if (BipolarFixed)
            {
                // With only one positive entry there is nothing to choose, and the full stored
                // range is returned whatever was requested.
                if (MaxValueMax == MaxValueMin)
                {
                    // the range setting contains only one entry
                    rangeMin = MinValueMin;
                    rangeMax = MaxValueMax;
                }
                else
                {
                    // Bipolar measuring ranges
                    double maxOfMinAndMax = Math.Max(Math.Abs(min), Math.Abs(max));
                    // The requested magnitude is at or below the smallest setting, so the smallest
                    // symmetric range is used.
                    if (maxOfMinAndMax <= MaxValueMin)
                    {
                        rangeMin = -MaxValueMin;
                        rangeMax = MaxValueMin;
                    }
                    else if (maxOfMinAndMax >= MaxValueMax)
                    {
                        // The lower limit comes from the stored negative half rather than from
                        // -MaxValueMax. The two are equal for ranges built by the bipolar
                        // constructors.
                        rangeMin = MinValueMin;
                        rangeMax = MaxValueMax;
                    }
                    else
                    {
                        if (Quantization != 0)
                        {
                            double zeroBasedIncrement = maxOfMinAndMax - MaxValueMin;
                            // IEEERemainder returns a value between -Quantization/2 and
                            // +Quantization/2. Its magnitude is therefore zero or tiny only when
                            // the increment is already a whole number of steps. The 1e-7 tolerance
                            // stops floating point noise from pushing an exact step up to the next
                            // one.
                            double rest = Math.IEEERemainder(zeroBasedIncrement, Quantization);
                            if (Math.Abs(rest) > 0.0000001)
                            {
                                // Ceiling rounds up so the chosen range still covers the request.
                                // For example, MaxValueMin = 1, Quantization = 0.5 and a request
                                // of 2.3 give an increment of 1.3, then Ceiling(2.6) = 3, so the
                                // limit is 1 + 1.5 = 2.5.
                                int inc = (int)Math.Ceiling(zeroBasedIncrement / Quantization);
                                maxOfMinAndMax = MaxValueMin + inc * Quantization;
                                // Rounding up can pass the top of the range, so the result is
                                // clamped to MaxValueMax.
                                if (maxOfMinAndMax > MaxValueMax)
                                    maxOfMinAndMax = MaxValueMax;
                            }
                        }

                        rangeMin = -maxOfMinAndMax;
                        rangeMax = maxOfMinAndMax;
                    }
                }
            }

            // Comparable with the Calvetix Desktop implementation.
            // This case should only be executed for scope channels.
            else if ((MaxValueMax == MinValueMax) && (MaxValueMin == MinValueMin))
            {
                // If the range has a single value, that value is used; otherwise the requested max
                // is clamped into MaxValueMin..MaxValueMax before it is rounded.
                if (MinValueMin == MinValueMax)
                    max = MaxValueMax;
                else if (max < MaxValueMin)
                    max = MaxValueMin;
                else if (max > MaxValueMax)
                    max = MaxValueMax;

                // In this branch the lower limit is always 0, whatever min was requested.
                rangeMin = 0;

                if (Quantization != 0)
                {
                    // Steps are counted from MaxValueMin, not from zero, so the grid starts at the
                    // lowest allowed setting.
                    double zeroBasedIncrement = max - MaxValueMin;
                    double rest = Math.IEEERemainder(zeroBasedIncrement, Quantization);
                    if (Math.Abs(rest) > 0.0000001)
                    {
                        int inc = (int)Math.Ceiling(zeroBasedIncrement / Quantization);
                        max = MaxValueMin + inc * Quantization;
                        if (max > MaxValueMax)
                            max = MaxValueMax;
                    }
                }

                rangeMax = max;
            }

            // Determine the range for variable measuring ranges
            // Comparable with the Calvetix Desktop implementation
            else
            {
                if (MaxValueMax == MaxValueMin)
                    max = MaxValueMax;
                else if (max < MaxValueMin)
                    max = MaxValueMin;
                else if (max > MaxValueMax)
                    max = MaxValueMax;

                // The requested min is clamped into the negative half in the same way as max is
                // clamped into the positive half above.
                if (MinValueMax == MinValueMin)
                    min = MinValueMin;
                else if (min < MinValueMin)
                    min = MinValueMin;
                else if (min > MinValueMax)
                    min = MinValueMax;

                if (Quantization != 0)
                {
                    // Only values strictly inside a half are rounded. Values clamped to a boundary
                    // are already valid settings.
                    if ((min > MinValueMin) && (min < MinValueMax))
                    {
                        // round negative values to the lower range setting, like the Gateway does.
                        // This also makes sense because the absolute value of a negative measuring range should overdrive, not underdrive.
                        double zeroBasedIncrement = min - MinValueMin;
                        double rest = Math.IEEERemainder(zeroBasedIncrement, Quantization);
                        if (Math.Abs(rest) > 0.0000001)
                        {
                            // Floor moves the lower limit toward MinValueMin, which is more
                            // negative. For example, MinValueMin = -10, Quantization = 2 and min =
                            // -5.5 give Floor(4.5 / 2) = 2, so min becomes -6. The result cannot
                            // fall below MinValueMin because the increment is positive.
                            int inc = (int)Math.Floor(zeroBasedIncrement / Quantization);
                            min = MinValueMin + inc * Quantization;
                        }
                    }
                    if ((max > MaxValueMin) && (max < MaxValueMax))
                    {
                        double zeroBasedIncrement = max - MaxValueMin;
                        double rest = Math.IEEERemainder(zeroBasedIncrement, Quantization);
                        if (Math.Abs(rest) > 0.0000001)
                        {
                            // Ceiling moves the upper limit up to the next step, and the result is
                            // then clamped to MaxValueMax.
                            int inc = (int)Math.Ceiling(zeroBasedIncrement / Quantization);
                            max = MaxValueMin + inc * Quantization;
                            if (max > MaxValueMax)
                                max = MaxValueMax;
                        }
                    } // quantize max
                }

                rangeMin = min;
                rangeMax = max;
            }
        }
        #endregion
    } // class SensorRange

    /// <summary>
    /// Provides information about one DMS material and its K-factor
    /// </summary>
    public class DMSMaterial : IDMSMaterial
    {
        private readonly string name = string.Empty;
        private readonly double kFactor = 2.0;

        /// <summary>
        /// Constructor for DMSMaterial
        /// </summary>
        /// <param name="materialName">Name of the DMS Material</param>
        /// <param name="kValue">K-factor of the DMS Material</param>
        public DMSMaterial(string materialName, double kValue)
        {
            name = materialName;
            kFactor = kValue;
        }

        /// <summary>
        /// The internal name of the DMS material
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// The K-Factor of the DMS material
        /// </summary>
        public double KValue
        {
            get { return kFactor; }
        }
    }

    /// <summary>
    /// Represents a list of SensorRange objects.
    /// </summary>
    public class SensorRangeList : System.Collections.Generic.List<ISensorRange>
    {
        #region Methods

        /// <summary>
        /// Finds the sensor range that most closely matches the passed sensor range.
        /// </summary>
        /// <param name="value">The sensor range to find a matching entry for.</param>
        /// <returns>The matching sensor rane entry, or -1, if no match can be found.</returns>
        public int FindMatchingSensorRange(ISensorRange value)
        {
            int iReturn = -1;
            int iSecond = -1;

            // Initialize best separation only with large values
            double bestMin = double.MinValue;
            double bestMax = double.MaxValue;

            // A request is one-sided when one end is zero or both ends have the same sign. Such
            // requests are matched on the side in use instead of needing a range that covers both
            // ends.
            bool useRelativeRange = ((value.MaxValueMax == 0) ||
                                     (value.MinValueMin == 0) ||
                                     (Math.Sign(value.MaxValueMax) == Math.Sign(value.MinValueMin)));

            // True when the one-sided request lies on the positive side. Candidates are then
            // chosen by their upper limit, otherwise by their lower limit.
            bool INC_BEST = (useRelativeRange && (value.MaxValueMax > 0));

            for (int i = 0; i < Count; ++i)
            {
                ISensorRange current = this[i];

                // Candidates with a different dimension are skipped. When the dimension is
                // Invalid, the unit strings must also match exactly, compared ordinally and
                // case-sensitively.
                if ((value.PhysicalDimension != current.PhysicalDimension) ||
                    ((value.PhysicalDimension == PhysicalDimensionTypes.UNKNOWN) &&
                     (!value.Unit.Equals(current.Unit, StringComparison.Ordinal))))
                {
                    continue;
                }
                else if ((value.MinValueMin == current.MinValueMin) &&
                         (value.MinValueMax == current.MinValueMax) &&
                         (value.MaxValueMin == current.MaxValueMin) &&
                         (value.MaxValueMax == current.MaxValueMax) &&
                         (value.BipolarFixed == current.BipolarFixed))
                {
                    // An exact match on all four limits and the bipolar flag ends the search at
                    // once and takes precedence over any best-fit candidate.
                    iReturn = i;
                    break;
                }
                else
                {

                    // We want E.g. a 100N setting for 90N. If there is no, we prefer 2000N to 10N.
                    // Or we want a -100 to +100 setting for -90.
                    // If there is no such setting we will prefer a 0 to 100 setting to a -100 to 0 setting

                    if (useRelativeRange)
                    {
                        if (INC_BEST)
                        {
                            // A candidate is skipped if it does not reach the requested max or is
                            // wider than the best found so far. The smallest sufficient max
                            // therefore wins, and a later candidate with an equal max replaces an
                            // earlier one.
                            if ((current.MaxValueMax < value.MaxValueMax) || (bestMax < current.MaxValueMax))
                                continue;

                            if (current.MinValueMin == current.MaxValueMax)
                            {
                                // This candidate is accepted only if its lower value is not below
                                // the recorded best min. The best min is then reset to 0.
                                if (bestMin > current.MinValueMin)
                                    continue;

                                bestMin = 0;
                                bestMax = current.MaxValueMax;
                            } // if
                            else
                            {
                                // A candidate must reach down to the requested min and must not be
                                // narrower on the negative side than the current best.
                                if ((current.MinValueMin > value.MinValueMin) || (bestMin > current.MinValueMin))
                                    continue;

                                bestMin = current.MinValueMin;
                                bestMax = current.MaxValueMax;
                            } // else
                        } // if
                        else
                        {
                            // On the negative side a candidate must reach down to the requested
                            // min.
                            if (current.MinValueMin > value.MinValueMin)
                                continue;
                            if (bestMin > current.MinValueMin)
                                continue;
                            // A single-value candidate here is recorded with a best max of 0. This
                            // makes any later candidate with a positive upper limit fail the check
                            // at 636.
                            if ((current.MinValueMin == current.MaxValueMax))
                            {
                                if (bestMin > current.MinValueMin)
                                    continue;
                                bestMin = current.MinValueMin;
                                bestMax = 0;
                            } // if short (=negative) range found
                            else
                            {
                                // Full ranges must also cover the requested max and must not be
                                // wider on the positive side than the current best.
                                if ((current.MaxValueMax < value.MaxValueMax) || (bestMax < current.MaxValueMax))
                                    continue;
                                bestMin = current.MinValueMin;
                                bestMax = current.MaxValueMax;
                            } // long (=positive) range found
                        } // else
                    } // if
                    else
                    {
                        // For two-sided requests a candidate must cover both requested ends. Among
                        // candidates that do, the tightest one is kept, and a later candidate with
                        // equal limits replaces an earlier one.
                        if ((current.MinValueMin > value.MinValueMin) ||
                            (current.MaxValueMax < value.MaxValueMax) ||
                            (bestMin > current.MinValueMin) ||
                            (bestMax < current.MaxValueMax))
                            continue;

                        bestMin = current.MinValueMin;
                        bestMax = current.MaxValueMax;
                    } // else

                    // Records the latest candidate that passed the best-fit checks. It is returned
                    // only if no exact match was found, and -1 means no candidate of a matching
                    // dimension and unit passed.
                    iSecond = i;
                } // else
            } // for

            if (iReturn < 0)
                iReturn = iSecond;

            return iReturn;
        } // Find for SensorRangeSetting

        /// <summary>
        /// Finds the sensor range that most closely matches the passed parameters:
        /// <paramref name="physicalDimension"/> for <see cref="SensorRange.PhysicalDimension"/>, 
        /// <paramref name="unit"/> for <see cref="SensorRange.Unit"/>, 
        /// <paramref name="min"/> for <see cref="SensorRange.MinValueMax"/> and 
        /// <paramref name="max"/> for <see cref="SensorRange.MaxValueMax"/>.
        /// </summary>
        /// <param name="deviceMode">The measuring mode.</param>
        /// <param name="physicalDimension">The physical dimension to find a matching entry for.</param>
        /// <param name="unit">The unit to find a matching entry for.</param>
        /// <param name="min">The minimum value to find a matching entry for.</param>
        /// <param name="max">The maximum value to find a matching entry for.</param>
        /// <returns>The matching sensor rane entry, or -1, if no match can be found.</returns>
        public int FindMatchingSensorRange(string deviceMode, PhysicalDimensionTypes physicalDimension, string unit, double min, double max)
        {
            // This constructor sets the bipolar flag only when min equals -max. Only then can an
            // exact match against a bipolar entry succeed.
            ISensorRange setting = new SensorRange(deviceMode, physicalDimension, unit, min, max);
            return FindMatchingSensorRange(setting);
        } // GetSensorRangeForDimensionAndLimits
        #endregion
    } // class RangeSettingList
} // namespace
