/*
 * Holds a sensor definition as a parameter object: scalar settings are read and written by key
 * through GetValue and ChangeValue with per-key defaults, while the child list holds one
 * sensor-mode list plus optional offset-adjust and shunt-check definitions. Range and sensor
 * lookups walk that mode list and hand the actual search to the matching MalSensorMode. The
 * best-range and max-range searches either take a single mode and accept variants that share its
 * low 16 bits, preferring the exact mode, or take a set of modes and keep the candidate with the
 * narrowest range. SensorModeProperty stays null until BuildRuntimeData runs, which turns the mode
 * list into a selectable property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.IPEmotion.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Types;
using MalApi = CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    public class MalSensorDefinition : MalPoolObject
    {
        #region const parameter
        public const string PARAMETER_MODE_NOTIFICATION = "modeNotification";
        public const string PARAMETER_SENSOR_RANGE_NOTIFICATION = "sensorRangeNotification";
        public const string PARAMETER_PHYSICAL_RANGE_NOTIFICATION = "physicalRangeNotification";
        public const string PARAMETER_TEDS_SUPPORT = "tedsSupport";
        public const string PARAMETER_SENSOR_EXCITATION_PARAMETER = "sensorExcitationParameter";
        public const string PARAMETER_BRIDGE_TYPE_PARAMETER = "bridgeTypeParameter";
        public const string PARAMETER_BRIDGE_RESISTANCE_PARAMETER = "bridgeResistanceParameter";
        public const string PARAMETER_MAX_CURRENT = "maxCurrent";
        /// <summary>
        /// Fallback handed to GetValue for TedsSupport when no value is stored under its key.
        /// </summary>
        private const uint tedsSupportDefault = 0;

        /// <summary>
        /// Only BuildRuntimeData assigns this, and each call replaces it with a new object, so
        /// holders of an older reference keep a stale mode list.
        /// </summary>
        private MalPropertySensorMode sensorModeProperty = null;
        public MalPropertySensorMode SensorModeProperty
        {
            get { return sensorModeProperty; }
        }

        /// <summary>
        /// BuildRuntimeData copies this text into the mode property's Notification at the moment it
        /// runs, so later changes reach the property only after a rebuild.
        /// </summary>
        public string ModeNotification
        {
            get { return GetValue(PARAMETER_MODE_NOTIFICATION, string.Empty); }
            set { ChangeValue(PARAMETER_MODE_NOTIFICATION, value); }
        }

        public string SensorRangeNotification
        {
            get { return GetValue(PARAMETER_SENSOR_RANGE_NOTIFICATION, string.Empty); }
            set { ChangeValue(PARAMETER_SENSOR_RANGE_NOTIFICATION, value); }
        }

        public string PhysicalRangeNotification
        {
            get { return GetValue(PARAMETER_PHYSICAL_RANGE_NOTIFICATION, string.Empty); }
            set { ChangeValue(PARAMETER_PHYSICAL_RANGE_NOTIFICATION, value); }
        }

        public uint TedsSupport
        {
            get 
            { 
                return GetValue(PARAMETER_TEDS_SUPPORT, tedsSupportDefault);
            }

            set { ChangeValue(PARAMETER_TEDS_SUPPORT, value); }
        }       
        
        public string SensorExcitationParameter
        {
            get { return GetValue(PARAMETER_SENSOR_EXCITATION_PARAMETER, string.Empty); }
            set { ChangeValue(PARAMETER_SENSOR_EXCITATION_PARAMETER, value); }
        }

        public string BridgeTypeParameter
        {
            get { return GetValue(PARAMETER_BRIDGE_TYPE_PARAMETER, string.Empty); }
            set { ChangeValue(PARAMETER_BRIDGE_TYPE_PARAMETER, value); }
        }

        public string BridgeResistanceParameter
        {
            get { return GetValue(PARAMETER_BRIDGE_RESISTANCE_PARAMETER, string.Empty); }
            set { ChangeValue(PARAMETER_BRIDGE_RESISTANCE_PARAMETER, value); }
        }


        #endregion 


        #region publick methods
        /// <summary>
        /// Moves every existing child into one new MalSensorModeList, which then becomes the only
        /// child. If any child already is a mode list, the method returns and leaves childList
        /// untouched. Clearing before AddChild matters: without it the moved children would appear
        /// both directly and inside the new list. With no children, the result is a single empty
        /// mode list.
        /// </summary>
        public void Update()
        {
            MalSensorModeList sensorModeList = new MalSensorModeList();

            foreach (ParamObject block in childList)
            {
                if (block is MalSensorModeList)
                {
                    return;
                }
                sensorModeList.AddChild(block);
            }
            childList.Clear();
            AddChild(sensorModeList);
        }

        /// <summary>
        /// The getter can change the object: if no child is a MalSensorModeList, it creates an
        /// empty one and attaches it. Every lookup below reads this property, so calling any of
        /// them on a bare definition adds that list. When several mode lists exist, only the first
        /// is used.
        /// </summary>
        public MalSensorModeList SensorModeList
        {
            get
            {
                foreach (ParamObject child in ChildList)
                {
                    MalSensorModeList sensorModeList = child as MalSensorModeList;
                    if (sensorModeList != null)
                    {
                        return sensorModeList;
                    }
                }

                MalSensorModeList list = new MalSensorModeList();
                AddChild(list);
                return list;
            }
        }

        /// <summary>
        /// Treats the first entry as the default mode. The `as` cast yields null if that entry is
        /// not a MalSensorMode, and the method also returns null for an empty list.
        /// </summary>
        public MalSensorMode GetDefaultSensorMode()
        {
            if (SensorModeList.ModeList.Count > 0)
            {
                return SensorModeList.ModeList[0] as MalSensorMode;
            }

            return null;
        }

        /// <summary>
        /// Only an exact mode value matches, and the first such entry wins. The foreach casts every
        /// entry it visits to MalSensorMode, so the list is expected to contain only that type.
        /// </summary>
        public MalSensorMode FindSensorMode(MalApi.SensorMode mode)
        {
            foreach (MalSensorMode sensorMode in SensorModeList.ModeList)
            {
                if (sensorMode.Mode == mode)
                {
                    return sensorMode;
                }
            }

            return null;
        }

        /// <summary>
        /// Delegates to FindSensor on the first entry whose mode matches exactly. If no entry
        /// matches, the outputs are 0, 0 and an empty unit.
        /// </summary>
        public bool FindSensorByMode(MalApi.SensorMode mode, double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue, out string newUnit)
        {
            foreach (MalSensorMode sensorMode in SensorModeList.ModeList)
            {
                if (sensorMode.Mode == mode)
                {
                    return sensorMode.FindSensor(minValue, maxValue, unit, out newMinValue, out newMaxValue, out newUnit);
                }
            }

            newMinValue = 0;
            newMaxValue = 0;
            newUnit = string.Empty;
            return false;
        }

        /// <summary>
        /// When no mode matches, the outputs are NaN rather than the zeros FindSensorByMode gives,
        /// so callers must check the return value and not the outputs.
        /// </summary>
        public bool FindSensorByMin(MalApi.SensorMode mode, double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue, out string newUnit)
        {
            foreach (MalSensorMode sensorMode in SensorModeList.ModeList)
            {
                if (sensorMode.Mode == mode)
                {
                    return sensorMode.FindSensorByMin(minValue, maxValue, unit, out newMinValue, out newMaxValue, out newUnit);
                }
            }

            newMinValue = Double.NaN;
            newMaxValue = Double.NaN;
            newUnit = string.Empty;
            return false;
        }

        public bool FindSensorByMax(MalApi.SensorMode mode, double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue, out string newUnit)
        {
            foreach (MalSensorMode sensorMode in SensorModeList.ModeList)
            {
                if (sensorMode.Mode == mode)
                {
                    return sensorMode.FindSensorByMax(minValue, maxValue, unit, out newMinValue, out newMaxValue, out newUnit);
                }
            }

            newMinValue = Double.NaN;
            newMaxValue = Double.NaN;
            newUnit = string.Empty;
            return false;
        }

        /// <summary>
        /// Like FindSensorByMode but returns no unit. On no match, both outputs are 0.
        /// </summary>
        public bool FindSensorByUnit(MalApi.SensorMode mode, double minValue, double maxValue, string unit, out double newMinValue, out double newMaxValue)
        {
            foreach (MalSensorMode sensorMode in SensorModeList.ModeList)
            {
                if (sensorMode.Mode == mode)
                {
                    return sensorMode.FindSensorByUnit(minValue, maxValue, unit, out newMinValue, out newMaxValue);
                }
            }

            newMinValue = 0;
            newMaxValue = 0;
            return false;
        }

        /// <summary>
        /// Treats modes as one family when their low 16 bits agree. Each family member whose search
        /// succeeds overwrites newMode and the range, and an exact match returns at once. Example:
        /// asked for 0x10003 with entries 0x3 then 0x10003, the first success records 0x3, then the
        /// exact entry returns 0x10003. Without a successful exact match, the last successful
        /// variant is reported. A failing later variant leaves the earlier values in place.
        /// </summary>
        public bool FindBestSensorRange(MalApi.SensorMode mode, double minValue, double maxValue, string unit, out MalApi.SensorMode newMode, out double newMinValue, out double newMaxValue)
        {
            newMode = MalApi.SensorMode.Undefined;
            newMinValue = 0;
            newMaxValue = 0;
            bool bestResultFound = false;

            foreach (MalSensorMode sensorMode in SensorModeList.ModeList)
            {
                // Masking both sides to 0xFFFF drops the upper bits, so 0x10003 and 0x3 compare
                // equal here.
                if ((MalApi.SensorMode)((uint)mode & 0xFFFF) == (MalApi.SensorMode)((uint)sensorMode.Mode & 0xFFFF))
                {
                    // newMinValue and newMaxValue go in by ref, so whatever an earlier candidate
                    // wrote is what the next candidate receives.
                    if (sensorMode.FindBestSensorRange(minValue, maxValue, ref newMinValue, ref newMaxValue))
                    {
                        newMode = sensorMode.Mode;
                        if (mode == sensorMode.Mode)
                        {
                            // base mode 
                            return true;
                        }

                        bestResultFound = true;
                    }
                }
            }

            return bestResultFound;
        }

        /// <summary>
        /// Unlike the single-mode overload, modes must appear exactly in the given set, and every
        /// successful candidate is collected instead of returning early. A null or empty set gives
        /// false with Undefined and zeros.
        /// </summary>
        public bool FindBestSensorRange(IList<MalApi.SensorMode> modes, double minValue, double maxValue, string unit, out MalApi.SensorMode newMode, out double newMinValue, out double newMaxValue)
        {
            newMode = MalApi.SensorMode.Undefined;
            newMinValue = 0;
            newMaxValue = 0;

            if (modes == null)
            {
                return false;
            }

            List<RankedSensorModeResult> ranking = new List<RankedSensorModeResult>();

            foreach (MalSensorMode sensorMode in SensorModeList.ModeList)
            {
                if (modes.Contains(sensorMode.Mode))
                {
                    // The same ref pair is reused, so each candidate starts from the values the
                    // previous success left behind.
                    if (sensorMode.FindBestSensorRange(minValue, maxValue, ref newMinValue, ref newMaxValue))
                    {
                        // rank the results according to SensorRange, lower is better
                        ranking.Add(new RankedSensorModeResult(sensorMode.Mode, newMinValue, newMaxValue));
                    }
                }
            }

            if (ranking.Count > 0)
            {
                // OrderBy is a stable sort, so equal ranges keep list order. Example: (0,10) and
                // (-5,5) both have range 10 and the earlier one wins, while a later (0,2) with
                // range 2 beats both.
                ranking = ranking.OrderBy(x => x.Range).ToList();

                newMinValue = ranking[0].SensorMin;
                newMaxValue = ranking[0].SensorMax;
                newMode = ranking[0].Mode;
                return true;
            }

            // Resets the outputs because the ref calls inside the loop may have changed them even
            // though no candidate was ranked.
            newMode = MalApi.SensorMode.Undefined;
            newMinValue = 0;
            newMaxValue = 0;
            return false;
        }

        /// <summary>
        /// Same family matching and exact-mode early return as the single-mode FindBestSensorRange,
        /// but it delegates to FindMaxSensorRange on each mode.
        /// </summary>
        public bool FindMaxSensorRange(MalApi.SensorMode mode, double minValue, double maxValue, out MalApi.SensorMode newMode, out double newMinValue, out double newMaxValue)
        {
            newMode = MalApi.SensorMode.Undefined;
            newMinValue = 0;
            newMaxValue = 0;
            bool bestResultFound = false;

            foreach (MalSensorMode sensorMode in SensorModeList.ModeList)
            {
                if ((MalApi.SensorMode)((uint)mode & 0xFFFF) == (MalApi.SensorMode)((uint)sensorMode.Mode & 0xFFFF))
                {
                    if (sensorMode.FindMaxSensorRange(minValue, maxValue, ref newMinValue, ref newMaxValue))
                    {
                        newMode = sensorMode.Mode;
                        if (mode == sensorMode.Mode)
                        {
                            // base mode 
                            return true;
                        }

                        bestResultFound = true;
                    }
                }
            }

            return bestResultFound;
        }

        /// <summary>
        /// Collects results from FindMaxSensorRange, yet still picks the narrowest resulting range,
        /// using the same stable ascending order.
        /// </summary>
        public bool FindMaxSensorRange(IList<MalApi.SensorMode> modes, double minValue, double maxValue, out MalApi.SensorMode newMode, out double newMinValue, out double newMaxValue)
        {
            newMode = MalApi.SensorMode.Undefined;
            newMinValue = 0;
            newMaxValue = 0;

            if (modes == null)
            {
                return false;
            }

            List<RankedSensorModeResult> ranking = new List<RankedSensorModeResult>();

            foreach (MalSensorMode sensorMode in SensorModeList.ModeList)
            {
                if (modes.Contains(sensorMode.Mode))
                {
                    if (sensorMode.FindMaxSensorRange(minValue, maxValue, ref newMinValue, ref newMaxValue))
                    {
                        // rank the results according to SensorRange, lower is better
                        ranking.Add(new RankedSensorModeResult(sensorMode.Mode, newMinValue, newMaxValue));
                    }
                }
            }

            if (ranking.Count > 0)
            {
                ranking = ranking.OrderBy(x => x.Range).ToList();

                newMinValue = ranking[0].SensorMin;
                newMaxValue = ranking[0].SensorMax;
                newMode = ranking[0].Mode;
                return true;
            }

            newMode = MalApi.SensorMode.Undefined;
            newMinValue = 0;
            newMaxValue = 0;
            return false;
        }

        /// <summary>
        /// Returns a constant, so callers that branch on it always take the no-supply path.
        /// </summary>
        public bool HasSensorSupply()
        {
            //no sensor supply support anymore!
            return false;
        }

        public double GetDefaultSensorSupply()
        {
            //no sensor supply support anymore!
            return 0;
        }

        /// <summary>
        /// The argument is ignored and the answer is false for every value.
        /// </summary>
        public bool FindSensorSupply(double value)
        {
            //no sensor supply support anymore!
            return false;
        }

        /// <summary>
        /// True as soon as any mode reports it can. An empty mode list gives false, and reading
        /// SensorModeList may first attach that empty list.
        /// </summary>
        public bool CanAcquireDms
        {
            get
            {
                foreach (MalSensorMode sensorMode in SensorModeList.ModeList)
                {
                    if (sensorMode.CanAcquireDms)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public double MaxCurrent
        {
            // Defaults to 50.0 when no value is stored. The cast fixes the result as double
            // whatever GetValue's inferred return type is.
            get { return (double)GetValue(PARAMETER_MAX_CURRENT, 50.0); }
            set { ChangeValue(PARAMETER_MAX_CURRENT, value); }
        }

        /// <summary>
        /// Rebuilds the mode selector from scratch. Each mode adds one MalValue that pairs its
        /// numeric mode with its display name, in list order, and then builds its own runtime data.
        /// Call it again after editing the mode list, because nothing else refreshes
        /// sensorModeProperty.
        /// </summary>
        public void BuildRuntimeData()
        {
            sensorModeProperty = new MalPropertySensorMode();
            sensorModeProperty.Name = "SensorModeValue"; //logical name for the the mode value in the MalPropertySensorMode object

            foreach (MalSensorMode mode in SensorModeList.ModeList)
            {
                sensorModeProperty.ValueList.AddChild(new MalValue((int)mode.Mode, MalSensorMode.GetModeName(mode.Mode)));
                mode.BuildRuntimeData();
            }

            // if user wants to see only one option, we can lock this property
            sensorModeProperty.ReadOnly = sensorModeProperty.ValueList.ValueList.Count <= 1;

            // Add notification
            sensorModeProperty.Notification = ModeNotification;
        }

        /// <summary>
        /// Returns the first child of this type, or null if there is none. Unlike SensorModeList,
        /// it never creates a child.
        /// </summary>
        public MalOffsetAdjustDefinition OffsetAdjustDefinition
        {
            get
            {
                foreach (ParamObject child in ChildList)
                {
                    MalOffsetAdjustDefinition malOffsetAdjust = child as MalOffsetAdjustDefinition;
                    if (malOffsetAdjust != null)
                    {
                        return malOffsetAdjust;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Same first-match lookup as OffsetAdjustDefinition. Returns null when absent and adds
        /// nothing.
        /// </summary>
        public MalShuntCheckDefinition ShuntCheckDefinition
        {
            get
            {
                foreach (ParamObject child in ChildList)
                {
                    MalShuntCheckDefinition malShuntCheck = child as MalShuntCheckDefinition;
                    if (malShuntCheck != null)
                    {
                        return malShuntCheck;
                    }
                }

                return null;
            }
        }
        #endregion

        #region subclasses

        /// <summary>
        /// One successful candidate in the multi-mode searches, used only to order results by range
        /// width.
        /// </summary>
        public class RankedSensorModeResult
        {
            public RankedSensorModeResult(
              MalApi.SensorMode mode,
              double min,
              double max)
            {
                Mode = mode;
                SensorMin = min;
                SensorMax = max;
            }
            public MalApi.SensorMode Mode
            {
                get;
                set;
            }
            public double SensorMin
            {
                get;
                set;
            }
            public double SensorMax
            {
                get;
                set;
            }
            /// <summary>
            /// Computed as SensorMax minus SensorMin, for example 2 to 12 gives 10. It is negative
            /// if max is below min, which would sort that candidate first.
            /// </summary>
            public double Range
            {
                get
                {
                    return SensorMax - SensorMin;
                }
            }
        }
        #endregion
    }
}
