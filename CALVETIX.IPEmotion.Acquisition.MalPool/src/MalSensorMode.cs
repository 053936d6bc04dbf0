/*
 * Models one sensor mode: its parameter values, and the logic that fits a requested lower bound,
 * upper bound and unit to what the sensor allows. Every Find method first checks for a
 * MalSensorRangeList child. If there is none, it works with continuous bands:
 * MinValueMin..MaxValueMin for the lower bound and MinValueMax..MaxValueMax for the upper bound,
 * plus the optional Resolution and BipolarFixed rules. If the child exists, the method searches
 * its discrete ranges by exact value. BuildRuntimeData turns the same two sources into the
 * SensorMin, SensorMax and SensorUnit property objects, which stay null until it has run. Static
 * helpers convert modes to localized names and back, and take the physical dimension from the low
 * 16 bits of a mode value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Every parameter except Expanded is stored under one of the PARAMETER_ keys through the
    /// inherited GetValue and ChangeValue, so this class holds only the three runtime property
    /// fields and the expanded flag itself.
    /// </summary>
    public class MalSensorMode : MalPoolObject
    {
        /// <summary>
        /// Keys into the inherited parameter storage; renaming a string makes the matching property
        /// read and write a different stored value.
        /// </summary>
        public const string PARAMETER_SENSOR_MODE = "mode";
        public const string PARAMETER_MIN_VALUE_MIN = "minValueMin";
        public const string PARAMETER_MAX_VALUE_MIN = "maxValueMin";
        public const string PARAMETER_DEFAULT_VALUE_MIN = "defaultValueMin";
        public const string PARAMETER_MIN_VALUE_MAX = "minValueMax";
        public const string PARAMETER_MAX_VALUE_MAX = "maxValueMax";
        public const string PARAMETER_DEFAULT_VALUE_MAX = "defaultValueMax";
        public const string PARAMETER_UNIT = "unit";
        public const string PARAMETER_BIPOLAR_FIXED = "bipolarFixed";
        public const string PARAMETER_UNIT_FACTOR = "unitFactor";
        public const string PARAMETER_RESOLUTION = "resolution";

        /// <summary>
        /// Created only by BuildRuntimeData and replaced on each call; they are null before the
        /// first call.
        /// </summary>
        private MalPropertySensorMin sensorMinProperty;
        private MalPropertySensorMax sensorMaxProperty;
        private MalPropertySensorUnit sensorUnitProperty;

        #region Interface

        public SensorMode Mode
        {
            get
            {
                // GetValue receives SensorMode.Undefined as its default argument, and UnitType and
                // CanAcquireDms are derived from whatever this returns.
                return GetValue(PARAMETER_SENSOR_MODE, SensorMode.Undefined);
            }
            set
            {
                ChangeValue(PARAMETER_SENSOR_MODE, value);
            }
        }

        /// <summary>
        /// Lowest allowed lower bound in the continuous case; MaxValueMin is the highest allowed
        /// lower bound, and together they form the band that FindSensor, FindSensorByMin and
        /// BuildRuntimeData use for the minimum.
        /// </summary>
        public double MinValueMin
        {
            get
            {
                return (double)GetValue(PARAMETER_MIN_VALUE_MIN, 0.0);
            }
            set
            {
                ChangeValue(PARAMETER_MIN_VALUE_MIN, value);
            }
        }

        public double MaxValueMin
        {
            get
            {
                return (double)GetValue(PARAMETER_MAX_VALUE_MIN, 0.0);
            }
            set
            {
                ChangeValue(PARAMETER_MAX_VALUE_MIN, value);
            }
        }

        public double DefaultValueMin
        {
            get
            {
                // The default argument is the current MinValueMin, so when no default is stored
                // the default minimum follows MinValueMin instead of a fixed number.
                return (double)GetValue(PARAMETER_DEFAULT_VALUE_MIN, MinValueMin);
            }
            set
            {
                ChangeValue(PARAMETER_DEFAULT_VALUE_MIN, value);
            }
        }

        public double MinValueMax
        {
            get
            {
                // Lower end of the band for the upper bound; MaxValueMax is the upper end. Both
                // take 10.0 as their default argument, so with nothing stored the band is 10..10
                // and BuildRuntimeData marks SensorMax read-only.
                return (double)GetValue(PARAMETER_MIN_VALUE_MAX, 10.0);
            }
            set
            {
                ChangeValue(PARAMETER_MIN_VALUE_MAX, value);
            }
        }

        public double MaxValueMax
        {
            get
            {
                return (double)GetValue(PARAMETER_MAX_VALUE_MAX, 10.0);
            }
            set
            {
                ChangeValue(PARAMETER_MAX_VALUE_MAX, value);
            }
        }

        public double DefaultValueMax
        {
            get
            {
                // With no stored default, the default maximum follows MaxValueMax in the same way
                // that DefaultValueMin follows MinValueMin.
                return (double)GetValue(PARAMETER_DEFAULT_VALUE_MAX, MaxValueMax);
            }
            set
            {
                ChangeValue(PARAMETER_DEFAULT_VALUE_MAX, value);
            }
        }

        public PhysicalDimensionTypes UnitType
        {
            get
            {
                // Masks the mode's integer value to its low 16 bits, so all modes that share those
                // bits share a dimension; for example, a mode value of 0x20003 gives dimension
                // 0x0003. GetUnitTypeFromMode applies the same mask to any mode.
                return (PhysicalDimensionTypes)((int)Mode & 0xFFFF);
            }
        }

        public string Unit
        {
            get
            {
                // In the continuous case the Find methods return this as the unit, replacing the
                // caller's unit.
                return GetValue(PARAMETER_UNIT, String.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_UNIT, value);
            }
        }

        public bool BipolarFixed
        {
            get
            {
                // When true, the continuous-case Find methods mirror one bound onto the other; a
                // minimum of -5 yields a maximum of 5. A bound of exactly 0 is not mirrored, and
                // the other bound is clamped to its band as usual.
                return GetValue(PARAMETER_BIPOLAR_FIXED, false);
            }
            set
            {
                ChangeValue(PARAMETER_BIPOLAR_FIXED, value);
            }
        }

        public double UnitFactor
        {
            get
            {
                // Read here only for the MalSensorRange that GetDefaultSensorRange builds when
                // there is no range list; the default argument is 1.0.
                return (double)GetValue(PARAMETER_UNIT_FACTOR, 1.0);
            }
            set
            {
                ChangeValue(PARAMETER_UNIT_FACTOR, value);
            }
        }

        public double Resolution
        {
            get
            {
                // Only values above 0 turn on CorrectToResolution. Every caller checks Resolution
                // > 0.0 first, because that method divides by it.
                return (double)GetValue(PARAMETER_RESOLUTION, 0.0);
            }
            set
            {
                ChangeValue(PARAMETER_RESOLUTION, value);
            }
        }

        /// <summary>
        /// These three getters return whatever BuildRuntimeData last created, or null before it has
        /// run.
        /// </summary>
        public MalPropertySensorMin SensorMinProperty
        {
            get
            {
                return sensorMinProperty;
            }
        }

        public MalPropertySensorMax SensorMaxProperty
        {
            get
            {
                return sensorMaxProperty;
            }
        }

        public MalPropertySensorUnit SensorUnitProperty
        {
            get
            {
                return sensorUnitProperty;
            }
        }

        /// <summary>
        /// Without a range list, this builds a new MalSensorRange on each call from
        /// DefaultValueMin, DefaultValueMax, Unit and UnitFactor. Otherwise the choice of default
        /// belongs to the list.
        /// </summary>
        public MalSensorRange GetDefaultSensorRange()
        {
            if (SensorRangeList == null)
            {
                return new MalSensorRange() { MinValue = DefaultValueMin, MaxValue = DefaultValueMax, Unit = Unit, UnitFactor = UnitFactor };
            }
            else
            {
                return SensorRangeList.GetDefaultSensorRange();
            }
        }

        public MalSensorRangeList SensorRangeList
        {
            get
            { 
                // Scans ChildList on every access and returns the first MalSensorRangeList child.
                // The Find methods read this property several times per call, and each read
                // repeats the scan.
                foreach (ParamObject paramObject in ChildList)
                {
                    if (paramObject is MalSensorRangeList)
                    {
                        return paramObject as MalSensorRangeList;
                    }
                }
                // Null here is what switches every Find method and BuildRuntimeData to the
                // continuous-band logic.
                return null; 
            }
        }

        /// <summary>
        /// Always succeeds in the continuous case, because it clamps rather than rejects. With a
        /// range list it ignores the request and returns the list's default range, and it returns
        /// false only when that default is null.
        /// </summary>
        public bool FindSensor(double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue, out string newUnit)
        {
            // Outputs start as copies of the inputs, so each path leaves every out parameter
            // assigned even if it only changes some of them.
            newMinValue = minValue;
            newMaxValue = maxValue;
            newUnit = unit;

            if (SensorRangeList == null)
            {
                // Example with the band -10..0: a requested minimum of -20 becomes -10, 3 becomes
                // 0, and -4 stays -4.
                if (newMinValue < MinValueMin)
                {
                    newMinValue = MinValueMin;
                }
                else if (newMinValue > MaxValueMin)
                {
                    newMinValue = MaxValueMin;
                }

                // Tests the clamped minimum, not the requested one. The mirrored maximum skips the
                // MinValueMax..MaxValueMax clamp, so with min -10 it is 10 whatever that band
                // says.
                if (BipolarFixed && newMinValue != 0.0)
                {
                    newMaxValue = -newMinValue;
                }
                else if (newMaxValue < MinValueMax)
                {
                    newMaxValue = MinValueMax;
                }
                else if (newMaxValue > MaxValueMax)
                {
                    newMaxValue = MaxValueMax;
                }

                newUnit = Unit;

                return true;
            }

            MalSensorRange sensorRange = SensorRangeList.GetDefaultSensorRange();
            if (sensorRange == null)
            {
                return false;
            }

            newMinValue = sensorRange.MinValue;
            newMaxValue = sensorRange.MaxValue;
            newUnit = sensorRange.Unit;

            return true;
        }

        /// <summary>
        /// Unlike FindSensor, this rejects a minimum outside MinValueMin..MaxValueMin and returns
        /// false instead of clamping it. newUnit starts empty, so a false result, or the non-NONE
        /// range-list path, leaves the unit empty.
        /// </summary>
        public bool FindSensorByMin(double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue, out string newUnit)
        {
            newMinValue = minValue;
            newMaxValue = maxValue;
            newUnit = String.Empty;

            if (SensorRangeList == null)
            {
                if (newMinValue >= MinValueMin && newMinValue <= MaxValueMin)
                {
                    if (Resolution > 0.0)
                    {
                        // Rounds away from zero to a multiple of Resolution, after the band check.
                        // With Resolution 0.5, a minimum of -1.2 becomes -1.5.
                        newMinValue = CorrectToResolution(minValue);
                    }

                    // The maximum is either mirrored from the corrected minimum or clamped into
                    // MinValueMax..MaxValueMax from the caller's requested maximum.
                    if (BipolarFixed && newMinValue != 0.0)
                    {
                        newMaxValue = -newMinValue;
                    }
                    else if (maxValue > MaxValueMax)
                    {
                        newMaxValue = MaxValueMax;
                    }
                    else if (maxValue < MinValueMax)
                    {
                        newMaxValue = MinValueMax;
                    }

                    newUnit = Unit;

                    return true;
                }

                return false;
            }

            // Only dimensionless modes take the unit into account; for every other dimension the
            // ranges are matched by numbers alone.
            if (UnitType == PhysicalDimensionTypes.NONE)
            {
                return FindSensorRangeByMin(minValue, maxValue, unit, ref newMaxValue, ref newUnit);
            }

            return FindSensorRangeByMin(minValue, maxValue, ref newMaxValue);
        }

        /// <summary>
        /// Looks at each range whose MinValue equals minValue exactly as a double. Each such match
        /// overwrites newMaxValue, so without an exact maximum match the last matching range wins.
        /// Example with ranges (0,5) and (0,10): a request of (0,7) gives 10 and true, while (0,5)
        /// returns at once with 5.
        /// </summary>
        private bool FindSensorRangeByMin(double minValue, double maxValue, ref double newMaxValue)
        {
            bool foundMinSensor = false;

            foreach (MalSensorRange sensorRange in SensorRangeList)
            {
                if (minValue == sensorRange.MinValue)
                {
                    newMaxValue = sensorRange.MaxValue;
                    if (maxValue == sensorRange.MaxValue)
                    {
                        return true;
                    }
                    foundMinSensor = true;
                }
            }

            return foundMinSensor;
        }

        /// <summary>
        /// Among ranges whose MinValue equals minValue, an exact match on maximum and unit returns
        /// at once. A match on maximum only keeps the caller's maximum and unit, and can replace an
        /// earlier unit-only match. A unit-only match takes that range's maximum and unit, but only
        /// if nothing was found before. Ranges with the same minimum but a different maximum and
        /// unit are ignored. The foreach reads SensorRangeList, so a caller must make sure it
        /// exists.
        /// </summary>
        public bool FindSensorRangeByMin(double minValue, double maxValue, string unit, ref double newMaxValue, ref string newUnit)
        {
            bool foundMinSensor = false;

            foreach (MalSensorRange sensorRange in SensorRangeList)
            {
                if (minValue == sensorRange.MinValue)
                {
                    if (maxValue == sensorRange.MaxValue && unit == sensorRange.Unit)
                    {
                        newMaxValue = maxValue;
                        newUnit = unit;
                        return true;
                    }

                    // Example with ranges (0,10,"V") and (0,10,"mV"): a request of (0,10,"mV")
                    // first hits this branch on the "V" range, then returns true on the exact "mV"
                    // range.
                    if (maxValue == sensorRange.MaxValue)
                    {
                        newMaxValue = maxValue;
                        newUnit = unit;
                        foundMinSensor = true;
                    }
                    else if (!foundMinSensor && unit == sensorRange.Unit)
                    {
                        newMaxValue = sensorRange.MaxValue;
                        newUnit = sensorRange.Unit;
                        foundMinSensor = true;
                    }
                }
            }

            return foundMinSensor;
        }

        /// <summary>
        /// Mirror image of FindSensorByMin: the maximum must lie in MinValueMax..MaxValueMax or the
        /// result is false. The minimum is then either mirrored or clamped into
        /// MinValueMin..MaxValueMin.
        /// </summary>
        public bool FindSensorByMax(double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue, out string newUnit)
        {
            newMinValue = minValue;
            newMaxValue = maxValue;
            newUnit = String.Empty;

            if (SensorRangeList == null)
            {
                if (newMaxValue >= MinValueMax && newMaxValue <= MaxValueMax)
                {
                    if (Resolution > 0.0) 
                    {
                        // With Resolution 0.25, a maximum of 3.1 becomes ceiling(12.4) * 0.25 =
                        // 3.25, and BipolarFixed then gives a minimum of -3.25.
                        newMaxValue = CorrectToResolution(newMaxValue);
                    }

                    if (BipolarFixed && newMaxValue != 0.0)
                    {
                        newMinValue = -newMaxValue;
                    }
                    else if (minValue > MaxValueMin)
                    {
                        newMinValue = MaxValueMin;
                    }
                    else if (minValue < MinValueMin)
                    {
                        newMinValue = MinValueMin;
                    }

                    newUnit = Unit;

                    return true;
                }

                return false;
            }

            if (UnitType == PhysicalDimensionTypes.NONE)
            {
                return FindSensorRangeByMax(minValue, maxValue, unit, ref newMinValue, ref newUnit);
            }

            return FindSensorRangeByMax(minValue, maxValue, ref newMinValue);
        }

        /// <summary>
        /// Same scan as the private FindSensorRangeByMin, keyed on an exact MaxValue: every match
        /// overwrites newMinValue, and an exact minimum match returns at once.
        /// </summary>
        private bool FindSensorRangeByMax(double minValue, double maxValue, ref double newMinValue)
        {
            bool foundMaxSensor = false;

            foreach (MalSensorRange sensorRange in SensorRangeList)
            {
                if (maxValue == sensorRange.MaxValue)
                {
                    newMinValue = sensorRange.MinValue;
                    if (minValue == sensorRange.MinValue)
                    {
                        return true;
                    }
                    foundMaxSensor = true;
                }
            }

            return foundMaxSensor;
        }

        /// <summary>
        /// Same precedence as the unit-aware FindSensorRangeByMin, with the roles of minimum and
        /// maximum swapped; it also needs SensorRangeList to exist.
        /// </summary>
        public bool FindSensorRangeByMax(double minValue, double maxValue, string unit, ref double newMinValue, ref string newUnit)
        {
            bool foundMaxSensor = false;

            foreach (MalSensorRange sensorRange in SensorRangeList)
            {
                if (maxValue == sensorRange.MaxValue)
                {
                    if (minValue == sensorRange.MinValue && unit == sensorRange.Unit)
                    {
                        newMinValue = minValue;
                        newUnit = unit;
                        return true;
                    }

                    if (minValue == sensorRange.MinValue)
                    {
                        newMinValue = minValue;
                        newUnit = unit;
                        foundMaxSensor = true;
                    }
                    else if (!foundMaxSensor && unit == sensorRange.Unit)
                    {
                        newMinValue = sensorRange.MinValue;
                        newUnit = sensorRange.Unit;
                        foundMaxSensor = true;
                    }
                }
            }

            return foundMaxSensor;
        }

        /// <summary>
        /// In the continuous case this clamps the bounds like FindSensor, never applies Resolution,
        /// and always returns true. The unit is not an output here, because the caller has already
        /// fixed it.
        /// </summary>
        public bool FindSensorByUnit(double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue)
        {
            newMinValue = minValue;
            newMaxValue = maxValue;

            if (SensorRangeList == null)
            {
                if (minValue > MaxValueMin)
                {
                    newMinValue = MaxValueMin;
                }
                else if (minValue < MinValueMin)
                {
                    newMinValue = MinValueMin;
                }

                if (BipolarFixed && newMinValue != 0.0)
                {
                    newMaxValue = -newMinValue;
                }
                else if (maxValue > MaxValueMax)
                {
                    newMaxValue = MaxValueMax;
                }
                else if (maxValue < MinValueMax)
                {
                    newMaxValue = MinValueMax;
                }

                return true;
            }

            // Only ranges whose unit equals the requested unit count. An exact bound match returns
            // at once. A same-minimum match overwrites every time, so the last one wins: with
            // ranges (0,10,"bar") and (0,20,"bar"), a request of (0,15,"bar") yields 20. A
            // same-maximum match is taken only while nothing has been found.
            bool foundUnitSensor = false;

            foreach (MalSensorRange sensorRange in SensorRangeList)
            {
                if (unit == sensorRange.Unit)
                {
                    if (minValue == sensorRange.MinValue && maxValue == sensorRange.MaxValue)
                    {
                        newMinValue = minValue;
                        newMaxValue = maxValue;
                        return true;
                    }

                    if (minValue == sensorRange.MinValue)
                    {
                        newMinValue = minValue;
                        newMaxValue = sensorRange.MaxValue;
                        foundUnitSensor = true;
                    }
                    else if (!foundUnitSensor && maxValue == sensorRange.MaxValue)
                    {
                        newMinValue = sensorRange.MinValue;
                        newMaxValue = maxValue;
                        foundUnitSensor = true;
                    }
                }
            }

            return foundUnitSensor;
        }

        /// <summary>
        /// Finds the narrowest allowed range that contains the request. In the continuous case the
        /// request may be widened but never narrowed. On false, neither ref output is written.
        /// </summary>
        public bool FindBestSensorRange(double minValue, double maxValue, ref double newMinValue, ref double newMaxValue)
        {
            if (SensorRangeList == null)
            {
                if (Resolution > 0.0)
                {
                    minValue = CorrectToResolution(minValue);
                    maxValue = CorrectToResolution(maxValue);
                }

                if (BipolarFixed)
                {
                    // Makes the range symmetric around the larger magnitude, which is at least
                    // MinValueMax. A request of (-3,7) with MinValueMax 1 becomes (-7,7).
                    double tmpMaxValue = Math.Max(Math.Abs(minValue), Math.Abs(maxValue));
                    if (tmpMaxValue < MinValueMax)
                    {
                        tmpMaxValue = MinValueMax;
                    }

                    minValue = -tmpMaxValue;
                    maxValue = tmpMaxValue;
                }
                else
                {
                    // Lowering the minimum to MaxValueMin and raising the maximum to MinValueMax
                    // both widen the request. Example with bands -10..0 and 1..10: a request of
                    // (2,5) becomes (0,5) and succeeds.
                    if (minValue > MaxValueMin)
                    {
                        minValue = MaxValueMin;
                    }

                    if (maxValue < MinValueMax)
                    {
                        maxValue = MinValueMax;
                    }
                }

                // A bound that still lies outside the outer band cannot be fixed by widening, so
                // the request fails. With the bands above, (-20,5) fails.
                if (minValue < MinValueMin || maxValue > MaxValueMax)
                {
                    return false;
                }

                newMinValue = minValue;
                newMaxValue = maxValue;

                return true;
            }

            bool foundRange = false;

            foreach (MalSensorRange sensorRange in SensorRangeList)
            {
                double divMinValue = Math.Max(Math.Abs(sensorRange.MinValue), Math.Abs(minValue));
                double divMaxValue = Math.Max(Math.Abs(sensorRange.MaxValue), Math.Abs(maxValue));
                // A relative difference: the gap divided by the larger magnitude, or by 1 when
                // both values are 0. This way 1e-14 acts as an equality tolerance that scales with
                // the values. 1000 and 1000.0000000000001 count as equal.
                double diffMinValue = Math.Abs((sensorRange.MinValue - minValue) / (divMinValue > 0.0 ? divMinValue : 1.0));
                double diffMaxValue = Math.Abs((sensorRange.MaxValue - maxValue) / (divMaxValue > 0.0 ? divMaxValue : 1.0));

                // A range that matches within the tolerance returns at once, even if a containing
                // range was picked earlier in the loop.
                if (diffMinValue < 1e-14 && diffMaxValue < 1e-14)
                {
                    newMinValue = sensorRange.MinValue;
                    newMaxValue = sensorRange.MaxValue;
                    return true;
                }
                if (sensorRange.MinValue <= minValue && sensorRange.MaxValue >= maxValue)
                {
                    // The ref values are read only after foundRange is true, so the caller's
                    // initial values never take part. Example with ranges (-10,10), (-5,5) and
                    // (0,5): a request of (0,4) ends at (0,5), the narrowest range that contains
                    // it.
                    if (!foundRange || newMaxValue - newMinValue > sensorRange.MaxValue - sensorRange.MinValue)
                    {
                        newMinValue = sensorRange.MinValue;
                        newMaxValue = sensorRange.MaxValue;
                        foundRange = true;
                    }
                }
            }

            return foundRange;
        }

        /// <summary>
        /// Always returns true. In the continuous case it intersects the request with
        /// MinValueMin..MaxValueMax; MaxValueMin and MinValueMax play no part. With a range list it
        /// picks the range that overlaps the request most.
        /// </summary>
        public bool FindMaxSensorRange(double minValue, double maxValue, ref double newMinValue, ref double newMaxValue)
        {
            if (SensorRangeList == null)
            {
                if (Resolution > 0.0)
                {
                    minValue = CorrectToResolution(minValue);
                    maxValue = CorrectToResolution(maxValue);
                }

                newMinValue = Math.Max(minValue, MinValueMin);
                newMaxValue = Math.Min(maxValue, MaxValueMax);

                // Example with MinValueMin -10 and MaxValueMax 5: a request of (-3,7) is cut to
                // (-3,5), then mirrored to (-5,5). That can reach past the intersected bounds.
                if (BipolarFixed)
                {
                    double newAbsValue = Math.Max(Math.Abs(newMinValue), Math.Abs(newMaxValue));
                    newMinValue = -newAbsValue;
                    newMaxValue = newAbsValue;
                }

                return true;
            }

            // maxOverlap starts at 0, so only a range that overlaps by a positive amount can be
            // chosen. If none does, the result stays (0,0), and the method still returns true.
            newMinValue = newMaxValue = 0.0;
            double maxOverlap = 0.0;

            foreach (MalSensorRange sensorRange in SensorRangeList)
            {
                double minSensorValue = Math.Max(minValue, sensorRange.MinValue);
                double maxSensorValue = Math.Min(maxValue, sensorRange.MaxValue);

                if ((maxSensorValue - minSensorValue) > maxOverlap)
                {
                    newMinValue = sensorRange.MinValue;
                    newMaxValue = sensorRange.MaxValue;
                    maxOverlap = maxSensorValue - minSensorValue;
                }
                else if ((maxSensorValue - minSensorValue) == maxOverlap &&
                         (sensorRange.MaxValue - sensorRange.MinValue) < (newMaxValue - newMinValue))
                {
                    newMinValue = sensorRange.MinValue;
                    newMaxValue = sensorRange.MaxValue;
                }
            }

            return true;
        }

        public bool CanAcquireDms
        {
            get
            {
                // True only when the mode's dimension bits equal Voltage.
                return UnitType == PhysicalDimensionTypes.Voltage;
            }
        }

        /// <summary>
        /// Rounds to a multiple of Resolution, away from zero: with Resolution 0.5, 2.3 becomes
        /// 2.5, -2.3 becomes -2.5, and 0 stays 0. It divides by Resolution, so it must not be
        /// called unless Resolution &gt; 0.0.
        /// </summary>
        private double CorrectToResolution(double newValue)
        {
            newValue = newValue >= 0 ? Math.Ceiling(newValue / Resolution) : Math.Floor(newValue / Resolution);
            return newValue * Resolution;
        }

        /// <summary>
        /// Build up an object structure that contains the combined sensor range information of all defined sensor ranges.
        /// </summary>
        public void BuildRuntimeData()
        {
            // New objects on every call, so references taken from the three getters before a
            // rebuild keep pointing at the old ones.
            sensorMinProperty = new MalPropertySensorMin();
            sensorMinProperty.Name = "SensorMin";

            sensorMaxProperty = new MalPropertySensorMax();
            sensorMaxProperty.Name = "SensorMax";

            sensorUnitProperty = new MalPropertySensorUnit();
            sensorUnitProperty.Name = "SensorUnit";

            // In the continuous case, the min and max properties expose their bands as limits.
            // Each becomes read-only when its band is a single value, as with the default 10..10
            // maximum band. The unit is always fixed, and no value lists are set.
            if (SensorRangeList == null)
            {
                sensorMinProperty.MinValue = MinValueMin;
                sensorMinProperty.MaxValue = MaxValueMin;
                sensorMinProperty.ReadOnly = MinValueMin == MaxValueMin;

                sensorMaxProperty.MinValue = MinValueMax;
                sensorMaxProperty.MaxValue = MaxValueMax;
                sensorMaxProperty.ReadOnly = MinValueMax == MaxValueMax;

                sensorUnitProperty.ReadOnly = true;
                return;
            }

            // Used as sets of the distinct values already seen, keyed by exact double or string.
            // The stored ranges are never read, and each value list keeps the order in which
            // values first appear.
            Dictionary<double, MalSensorRange> minValueDictionary = new Dictionary<double,MalSensorRange>();
            Dictionary<double, MalSensorRange> maxValueDictionary = new Dictionary<double,MalSensorRange>();
            Dictionary<string, MalSensorRange> unitDictionary = new Dictionary<string,MalSensorRange>();

            sensorMinProperty.ValueList = new MalValueList();
            sensorMaxProperty.ValueList = new MalValueList();
            sensorUnitProperty.ValueList = new MalValueList();

            foreach (MalSensorRange sensorRange in SensorRangeList)
            {
                if (!minValueDictionary.ContainsKey(sensorRange.MinValue))
                {
                    sensorMinProperty.ValueList.AddChild(new MalValue(sensorRange.MinValue));
                    minValueDictionary.Add(sensorRange.MinValue, sensorRange);
                }

                if (!maxValueDictionary.ContainsKey(sensorRange.MaxValue))
                {
                    sensorMaxProperty.ValueList.AddChild(new MalValue(sensorRange.MaxValue));
                    maxValueDictionary.Add(sensorRange.MaxValue, sensorRange);
                }

                // Units are collected only for dimensionless modes. For any other dimension
                // unitDictionary stays empty, so the unit property ends up read-only with an empty
                // value list.
                if (UnitType == PhysicalDimensionTypes.NONE && !unitDictionary.ContainsKey(sensorRange.Unit))
                {
                    sensorUnitProperty.ValueList.AddChild(new MalValue(sensorRange.Unit));
                    unitDictionary.Add(sensorRange.Unit, sensorRange);
                }
            }

            // A property is editable only when the ranges offer at least two distinct values. If
            // every range starts at 0, SensorMin is read-only.
            sensorMinProperty.ReadOnly = minValueDictionary.Count <= 1;
            sensorMaxProperty.ReadOnly = maxValueDictionary.Count <= 1;
            sensorUnitProperty.ReadOnly = unitDictionary.Count <= 1;
        }

        /// <summary>
        /// Maps a mode to its localized display name; any mode not listed, including Undefined,
        /// gets the undefined-mode text.
        /// </summary>
        public static string GetModeName(SensorMode mode)
        {
            switch (mode)
            {
                case SensorMode.NoUnit:
                    return Resources.SENSOR_MODE_NO_UNIT;
                case SensorMode.Status:
                    return Resources.SENSOR_MODE_STATUS;
                case SensorMode.Length:
                    return Resources.SENSOR_MODE_LENGTH;
                case SensorMode.Mass:
                    return Resources.SENSOR_MODE_MASS;
                case SensorMode.Time:
                    return Resources.SENSOR_MODE_TIME;
                case SensorMode.Current:
                    return Resources.SENSOR_MODE_CURRENT;
                case SensorMode.Temperature:
                    return Resources.SENSOR_MODE_TEMPERATURE;
                case SensorMode.MolarAmount:
                    return Resources.SENSOR_MODE_MOLAR_AMOUNT;
                case SensorMode.LuminousIntensity:
                    return Resources.SENSOR_MODE_LUMINOUS_INTENSITY;
                case SensorMode.Voltage:
                    return Resources.SENSOR_MODE_VOLTAGE;
                case SensorMode.Resistance:
                    return Resources.SENSOR_MODE_RESISTANCE;
                case SensorMode.Frequency:
                    return Resources.SENSOR_MODE_FREQUENCY;
                case SensorMode.Force:
                    return Resources.SENSOR_MODE_FORCE;
                case SensorMode.Energy:
                    return Resources.SENSOR_MODE_ENERGY;
                case SensorMode.Power:
                    return Resources.SENSOR_MODE_POWER;
                case SensorMode.Pressure:
                    return Resources.SENSOR_MODE_PRESSURE;
                case SensorMode.Speed:
                    return Resources.SENSOR_MODE_SPEED;
                case SensorMode.Rpm:
                    return Resources.SENSOR_MODE_RPM;
                case SensorMode.MassFlowRate:
                    return Resources.SENSOR_MODE_MASSFLOWRATE;
                case SensorMode.Angle:
                    return Resources.SENSOR_MODE_ANGLE;
                case SensorMode.Strain:
                    return Resources.SENSOR_MODE_STRAIN;
                case SensorMode.BaudRate:
                    return Resources.SENSOR_MODE_BAUDRATE;
                case SensorMode.Percent:
                    return Resources.SENSOR_MODE_PERCENT;
                case SensorMode.ByteSpace:
                    return Resources.SENSOR_MODE_BYTE_SPACE;
                case SensorMode.Acceleration:
                    return Resources.SENSOR_MODE_ACCELERATION;
                case SensorMode.Torque:
                    return Resources.SENSOR_MODE_TORQUE;
                case SensorMode.VolumetricFlowRate:
                    return Resources.SENSOR_MODE_VOLUMETRIC_FLOW_RATE;
                case SensorMode.SpecificEnthalpy:
                    return Resources.SENSOR_MODE_SPECIFIC_ENTHALPY;
                case SensorMode.EnergyFluxDensity:
                    return Resources.SENSOR_MODE_ENERGY_FLUX_DENSITY;
                case SensorMode.BridgeDetuning:
                    return Resources.SENSOR_MODE_BRIDGE_DETUNING;

                case SensorMode.CurrentWithSens:
                    return Resources.SENSOR_MODE_CURRENT_SENS;
                case SensorMode.Thermocouple:
                    return Resources.SENSOR_MODE_THERMOCOUPLE;
                case SensorMode.ThermocoupleTypeK:
                    return Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_K;
                case SensorMode.ThermocoupleTypeJ:
                    return Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_J;
                case SensorMode.ThermocoupleTypeN:
                    return Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_N;
                case SensorMode.ThermocoupleTypeR:
                    return Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_R;
                case SensorMode.ThermocoupleTypeS:
                    return Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_S;
                case SensorMode.ThermocoupleTypeB:
                    return Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_B;
                case SensorMode.ThermocoupleTypeT:
                    return Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_T;
                case SensorMode.ThermocoupleTypeE:
                    return Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_E;
                case SensorMode.Pt100:
                    return Resources.SENSOR_MODE_PT100;
                case SensorMode.Pt200:
                    return Resources.SENSOR_MODE_PT200;
                case SensorMode.Pt1000:
                    return Resources.SENSOR_MODE_PT1000;
                case SensorMode.Pt500:
                    return Resources.SENSOR_MODE_PT500;
                case SensorMode.Sens:
                    return Resources.SENSOR_MODE_SENS;
                case SensorMode.Stg:
                    return Resources.SENSOR_MODE_STG;
                case SensorMode.Icp:
                    return Resources.SENSOR_MODE_ICP;
                case SensorMode.FrequencyFromPeriod:
                    return Resources.SENSOR_MODE_FREQUENCY_FROM_PERIOD;
                case SensorMode.FrequencyWithDirection:
                    return Resources.SENSOR_MODE_FREQUENCY_WITH_DIRECTION;
                case SensorMode.PeriodicDuration:
                    return Resources.SENSOR_MODE_PERIOD_DURATION;
                case SensorMode.PulseDuration:
                    return Resources.SENSOR_MODE_PULSE_DURATION;
                case SensorMode.PauseDuration:
                    return Resources.SENSOR_MODE_PAUSE_DURATION;
                case SensorMode.EventCounter:
                    return Resources.SENSOR_MODE_EVENT_COUNTER;
                case SensorMode.EventCounterWithDirection:
                    return Resources.SENSOR_MODE_EVENT_COUNTER_WITH_DIRECTION;
                case SensorMode.DutyCycle:
                    return Resources.SENSOR_MODE_DUTY_CYCLE;
                case SensorMode.TimingOffset:
                    return Resources.SENSOR_MODE_TIMING_OFFSET;
            }

            return Resources.SENSOR_MODE_UNDEFINED;
        }

        /// <summary>
        /// Inverse of GetModeName using an ordinal-free, culture-sensitive comparison with the
        /// current culture. Unknown names return Undefined, not NoUnit. The first matching
        /// resource wins, so two modes with identical localized names always resolve to the earlier
        /// one in this list.
        /// </summary>
        public static SensorMode GetMode(string modeName)
        {
            // Checks run in this order, not in the order of GetModeName, so the order decides
            // which mode wins when two resources are equal.
            if (String.Compare(modeName, Resources.SENSOR_MODE_NO_UNIT) == 0)
            {
                return SensorMode.NoUnit;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_STATUS) == 0)
            {
                return SensorMode.Status;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_LENGTH) == 0)
            {
                return SensorMode.Length;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_MASS) == 0)
            {
                return SensorMode.Mass;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_TIME) == 0)
            {
                return SensorMode.Time;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_CURRENT) == 0)
            {
                return SensorMode.Current;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_CURRENT_SENS) == 0)
            {
                return SensorMode.CurrentWithSens;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_TEMPERATURE) == 0)
            {
                return SensorMode.Temperature;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_THERMOCOUPLE) == 0)
            {
                return SensorMode.Thermocouple;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_K) == 0)
            {
                return SensorMode.ThermocoupleTypeK;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_J) == 0)
            {
                return SensorMode.ThermocoupleTypeJ;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_N) == 0)
            {
                return SensorMode.ThermocoupleTypeN;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_R) == 0)
            {
                return SensorMode.ThermocoupleTypeR;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_S) == 0)
            {
                return SensorMode.ThermocoupleTypeS;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_B) == 0)
            {
                return SensorMode.ThermocoupleTypeB;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_T) == 0)
            {
                return SensorMode.ThermocoupleTypeT;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_THERMOCOUPLE_TYPE_E) == 0)
            {
                return SensorMode.ThermocoupleTypeE;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_PT100) == 0)
            {
                return SensorMode.Pt100;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_PT200) == 0)
            {
                return SensorMode.Pt200;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_PT1000) == 0)
            {
                return SensorMode.Pt1000;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_PT500) == 0)
            {
                return SensorMode.Pt500;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_MOLAR_AMOUNT) == 0)
            {
                return SensorMode.MolarAmount;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_LUMINOUS_INTENSITY) == 0)
            {
                return SensorMode.LuminousIntensity;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_VOLTAGE) == 0)
            {
                return SensorMode.Voltage;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_SENS) == 0)
            {
                return SensorMode.Sens;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_STG) == 0)
            {
                return SensorMode.Stg;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_ICP) == 0)
            {
                return SensorMode.Icp;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_RESISTANCE) == 0)
            {
                return SensorMode.Resistance;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_FREQUENCY) == 0)
            {
                return SensorMode.Frequency;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_FREQUENCY_FROM_PERIOD) == 0)
            {
                return SensorMode.FrequencyFromPeriod;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_FREQUENCY_WITH_DIRECTION) == 0)
            {
                return SensorMode.FrequencyWithDirection;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_PERIOD_DURATION) == 0)
            {
                return SensorMode.PeriodicDuration;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_PULSE_DURATION) == 0)
            {
                return SensorMode.PulseDuration;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_PAUSE_DURATION) == 0)
            {
                return SensorMode.PauseDuration;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_EVENT_COUNTER) == 0)
            {
                return SensorMode.EventCounter;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_EVENT_COUNTER_WITH_DIRECTION) == 0)
            {
                return SensorMode.EventCounterWithDirection;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_DUTY_CYCLE) == 0)
            {
                return SensorMode.DutyCycle;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_TIMING_OFFSET) == 0)
            {
                return SensorMode.TimingOffset;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_FORCE) == 0)
            {
                return SensorMode.Force;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_ENERGY) == 0)
            {
                return SensorMode.Energy;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_POWER) == 0)
            {
                return SensorMode.Power;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_PRESSURE) == 0)
            {
                return SensorMode.Pressure;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_SPEED) == 0)
            {
                return SensorMode.Speed;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_RPM) == 0)
            {
                return SensorMode.Rpm;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_MASSFLOWRATE) == 0)
            {
                return SensorMode.MassFlowRate;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_ANGLE) == 0)
            {
                return SensorMode.Angle;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_STRAIN) == 0)
            {
                return SensorMode.Strain;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_BAUDRATE) == 0)
            {
                return SensorMode.BaudRate;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_PERCENT) == 0)
            {
                return SensorMode.Percent;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_BYTE_SPACE) == 0)
            {
                return SensorMode.ByteSpace;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_ACCELERATION) == 0)
            {
                return SensorMode.Acceleration;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_TORQUE) == 0)
            {
                return SensorMode.Torque;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_VOLUMETRIC_FLOW_RATE) == 0)
            {
                return SensorMode.VolumetricFlowRate;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_SPECIFIC_ENTHALPY) == 0)
            {
                return SensorMode.SpecificEnthalpy;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_ENERGY_FLUX_DENSITY) == 0)
            {
                return SensorMode.EnergyFluxDensity;
            }
            if (String.Compare(modeName, Resources.SENSOR_MODE_BRIDGE_DETUNING) == 0)
            {
                return SensorMode.BridgeDetuning;
            }

            return SensorMode.Undefined;
        }

        /// <summary>
        /// Static form of the UnitType mask, for a mode that is not stored on an instance.
        /// </summary>
        public static PhysicalDimensionTypes GetUnitTypeFromMode(SensorMode mode)
        {
            return (PhysicalDimensionTypes)((int)mode & 0xFFFF);
        }

        #endregion

        #region internal use

        /// <summary>
        /// Backed by a plain field, not by ChangeValue, so it is not part of the stored parameter
        /// values; it starts as true.
        /// </summary>
        public bool Expanded
        {
            get
            {
                return expanded;
            }
            set
            {
                expanded = value;
            }
        }

        #endregion

        #region variables

        private bool expanded = true;

        #endregion
    }
}
