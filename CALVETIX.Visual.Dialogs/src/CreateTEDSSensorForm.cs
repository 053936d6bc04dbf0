/*
 * Turns up to two sensor specifications into two parallel two-level tables of display strings, so
 * that both sensors can be shown or compared group by group. The constructor fills TedsGroups1
 * from the first spec and TedsGroups2 from the second. It calls the same seven Add methods in the
 * same order for each. Each method adds at most one outer group, keyed by a localized resource
 * caption, whose inner entries map fixed names such as "CalibrationDate" to text that is already
 * formatted. The physical range, output range and supply groups are added for every non-null spec,
 * while the calibration, DMS, linearization and additional groups depend on the data; the Has
 * properties report whether either table got one of those optional groups.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CALVETIX.Visual.Dialogs.Properties;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

using DevExpress.XtraEditors;
using CALVETIX.Shared;
using CALVETIX.Shared.SensorDatabase;
using System.Xml.Serialization;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Outer key is a group caption from Resources; the inner dictionary maps an entry name to its
    /// display text.
    /// </summary>
    public class TedsProperties : Dictionary<string, Dictionary<string, string>>
    {
        public TedsProperties()
        { }
    }
    /// <summary>
    /// Holds the two tables built once in the constructor; nothing here changes them afterwards.
    /// </summary>
    public class TEDSChannelComparer
    {

        /// <summary>
        /// warningDays only affects the calibration group. Each Add method calls Dictionary.Add
        /// with its group caption, so it must run at most once per table; a second call for the
        /// same table would throw ArgumentException on the duplicate key.
        /// </summary>
        public TEDSChannelComparer(ISpecificSensorSpec channel1, ISpecificSensorSpec channel2, int warningDays)
        {
            this.TedsGroups1 = new TedsProperties();
            this.TedsGroups2 = new TedsProperties();
            // A null channel leaves its table empty, so the Has properties then reflect only the
            // other channel.
            if(channel1 != null)
            {
                // The spec's own physical unit becomes the display unit for the physical range, so
                // its min and max are converted to that unit before formatting.
                string physicalUnit = channel1.SensorPhysicalUnit;
                this.AddCalibrationInformation(TedsGroups1, channel1, warningDays);
                this.AddPhysicalRangeInformation(TedsGroups1, channel1, physicalUnit);
                this.AddSensorRangeInformation(TedsGroups1, channel1);
                this.AddSensorSupplyInformation(TedsGroups1, channel1);
                this.AddDmsInformation(TedsGroups1, channel1);
                this.AddLinearizationInformation(TedsGroups1, channel1);
                this.AddAdditionalInformation(TedsGroups1, channel1);

            }
            if (channel2 != null)
            {
                string physicalUnit = channel2.SensorPhysicalUnit;
                this.AddCalibrationInformation(TedsGroups2, channel2, warningDays);
                this.AddPhysicalRangeInformation(TedsGroups2, channel2, physicalUnit);
                this.AddSensorRangeInformation(TedsGroups2, channel2);
                this.AddSensorSupplyInformation(TedsGroups2, channel2);
                this.AddDmsInformation(TedsGroups2, channel2);
                this.AddLinearizationInformation(TedsGroups2, channel2);
                this.AddAdditionalInformation(TedsGroups2, channel2);

            }

        }

        /// <summary>
        /// Assigned only in the constructor and never null afterwards, even when the matching
        /// channel was null.
        /// </summary>
        internal TedsProperties TedsGroups1 { get; private set; }
        internal TedsProperties TedsGroups2 { get; private set; }

        /// <summary>
        /// False only when neither spec produced a calibration group, i.e. each was null or had a
        /// calibration year before 1900.
        /// </summary>
        public bool HasCalibrationInformation 
            { get { return this.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION) || this.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION); } }
        /// <summary>
        /// The DMS group exists only for strain gauge bridge or strain gauge sensors, so this is
        /// false for all other sensor types.
        /// </summary>
        public bool HasDmsInformation 
            { get { return this.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION) || this.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION); } }
        /// <summary>
        /// True when either spec has non-empty linearization values or polynomial coefficients.
        /// </summary>
        public bool HasLinearizationInformation 
            { get { return this.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION) || this.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION); } }
        /// <summary>
        /// True when either spec has user properties or is a non-strain-gauge sensor with positive
        /// resistance.
        /// </summary>
        public bool HasAdditionalInformation 
            { get { return this.TedsGroups1.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION) || this.TedsGroups2.ContainsKey(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION); } }

        #region Command handling

        /// <summary>
        /// Adds date, expiration, optional initials and a validity text. Validity is judged on
        /// calendar dates against today, and a near expiry turns the valid text into a warning that
        /// names the expiration date.
        /// </summary>
        protected void AddCalibrationInformation(Dictionary<string, Dictionary<string, string>> TedsGroups, ISpecificSensorSpec sensorSpec, int calibrationWarningDays)
        {
            if (sensorSpec == null)
                return;
            // A calibration year before 1900, such as that of a default DateTime, counts as no
            // calibration, so no group is added.
            if (sensorSpec.CalibrationDate.Year < 1900)
                return;

            TedsGroups.Add(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION, new Dictionary<string, string>());
            // Valid needs three conditions: expiration after today; a calibration date not in the
            // future, or an expiration that differs from the calibration date; and a calibration
            // date at most one year ahead. Example: calibrated today, expiring in 30 days gives
            // valid; expiring yesterday gives invalid.
            bool isCalibrationValid = sensorSpec.CalibrationExpirationDate.Date > DateTime.Now.Date
                                           && (sensorSpec.CalibrationDate.Date <= DateTime.Now.Date || sensorSpec.CalibrationExpirationDate != sensorSpec.CalibrationDate)
                                           && sensorSpec.CalibrationDate.Date <= DateTime.Now.Date.AddYears(1);
            string calibrationValid;
            if (isCalibrationValid)
            {
                // Subtract uses the current time, not the date, and Days truncates to whole days.
                // An expiration at midnight a bit under ten days away gives 9; with a warningDays
                // of 14 the warning text is chosen.
                if(sensorSpec.CalibrationExpirationDate.Subtract(DateTime.Now).Days <= calibrationWarningDays)
                    calibrationValid = string.Format(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION_VALID_WARNING, sensorSpec.CalibrationExpirationDate.ToShortDateString());
                else
                    calibrationValid = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION_VALID;
            }
            else
                calibrationValid = CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION_INVALID;
            var calibration = TedsGroups[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_CALIBRATION];
            calibration.Add("CalibrationDate", sensorSpec.CalibrationDate.ToShortDateString());
            calibration.Add("CalibrationExpirationDate", sensorSpec.CalibrationExpirationDate.ToShortDateString());
            // Initials come from the spec field first, then from the user property "Calibration
            // Initials". With neither, the entry is left out and the group has three entries
            // instead of four.
            if (!string.IsNullOrEmpty(sensorSpec.CalibrationInitials))
                calibration.Add("CalibrationInitials", sensorSpec.CalibrationInitials);
            else if(sensorSpec.UserProperties != null && sensorSpec.UserProperties.ContainsKey("Calibration Initials"))
                calibration.Add("CalibrationInitials", sensorSpec.UserProperties["Calibration Initials"]);
            calibration.Add("CalibrationValid", calibrationValid);


        }


        /// <summary>
        /// Always adds the physical group for a non-null spec. The dimension name is taken from the
        /// unit type of the range minimum only.
        /// </summary>
        protected void AddPhysicalRangeInformation(Dictionary<string, Dictionary<string, string>> TedsGroups, ISpecificSensorSpec sensorSpec, string physicalDisplayUnit)
        {
            if (sensorSpec == null)
                return;

            TedsGroups.Add(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION, new Dictionary<string, string>());
            var physicalGroup = TedsGroups[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION];
            string dimension = UnitConverter.PhysicalDimensionName(sensorSpec.SensorPhysicalRange.MinValue.UnitType);
            physicalGroup.Add("PhysicalDimensionName", dimension);
            string unit = string.IsNullOrEmpty(sensorSpec.SensorPhysicalUnit) ? string.Empty : sensorSpec.SensorPhysicalUnit;
            physicalGroup.Add("PhysicalUnit", unit);
            // The conversion runs even when physicalDisplayUnit is empty, but its result is used
            // only when a unit is given. Otherwise the value's own display value and unit are
            // shown. G6 keeps six significant digits, so 1234.5678 becomes "1234.57".
            double convertedValue = sensorSpec.SensorPhysicalRange.MinValue.ValueAs(physicalDisplayUnit);
            string physicalValue = string.IsNullOrEmpty(physicalDisplayUnit) ? string.Format("{0:G6} {1}", sensorSpec.SensorPhysicalRange.MinValue.DisplayValue, sensorSpec.SensorPhysicalRange.MinValue.DisplayUnitString) : string.Format("{0:G6} {1}", convertedValue, physicalDisplayUnit);
            physicalGroup.Add("PhysicalMin", physicalValue);
            convertedValue = sensorSpec.SensorPhysicalRange.MaxValue.ValueAs(physicalDisplayUnit);
            physicalValue = string.IsNullOrEmpty(physicalDisplayUnit) ? string.Format("{0:G6} {1}", sensorSpec.SensorPhysicalRange.MaxValue.DisplayValue, sensorSpec.SensorPhysicalRange.MaxValue.DisplayUnitString) : string.Format("{0:G6} {1}", convertedValue, physicalDisplayUnit);
            physicalGroup.Add("PhysicalMax", physicalValue);


        }



        /// <summary>
        /// Mirrors the physical range method for the sensor output range, but picks a unit per
        /// value instead of using one given unit.
        /// </summary>
        protected void AddSensorRangeInformation(Dictionary<string, Dictionary<string, string>> TedsGroups, ISpecificSensorSpec sensorSpec)
        {
            if (sensorSpec == null)
                return;

            TedsGroups.Add(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION, new Dictionary<string, string>());
            var sensorOutputUnitGroup = TedsGroups[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION];
            string dimension = UnitConverter.PhysicalDimensionName(sensorSpec.SensorOutputRange.MinValue.UnitType);
            sensorOutputUnitGroup.Add("OutputDimensionName", dimension);
            string unit = string.IsNullOrEmpty(sensorSpec.SensorOutputUnit) ? string.Empty : sensorSpec.SensorOutputUnit;
            sensorOutputUnitGroup.Add("SensorUnit", unit);
            // When the minimum is exactly 0, it is shown in the spec's SensorOutputUnit. Any other
            // value uses its own display unit; the value is converted to the chosen unit and then
            // formatted with G6.
            string unitString = sensorSpec.SensorOutputRange.MinValue.Value == 0 ? sensorSpec.SensorOutputUnit : sensorSpec.SensorOutputRange.MinValue.DisplayUnitString;
            double convertedValue = sensorSpec.SensorOutputRange.MinValue.ValueAs(unitString);
            string sensorValue = string.Format("{0:G6} {1}", convertedValue, unitString);
            sensorOutputUnitGroup.Add("SensorMin", sensorValue);
            // The maximum is judged on its own, so min and max can end up in different units when
            // only one of them is zero.
            unitString = sensorSpec.SensorOutputRange.MaxValue.Value == 0 ? sensorSpec.SensorOutputUnit : sensorSpec.SensorOutputRange.MaxValue.DisplayUnitString;
            convertedValue = sensorSpec.SensorOutputRange.MaxValue.ValueAs(unitString);
            sensorValue = string.Format("{0:G6} {1}", convertedValue, unitString);
            sensorOutputUnitGroup.Add("SensorMax", sensorValue);
        }

        /// <summary>
        /// Min, max and reference supply are always added. The maximum supply current is added only
        /// when present, and the excitation type is always added as a fixed label.
        /// </summary>
        protected void AddSensorSupplyInformation(Dictionary<string, Dictionary<string, string>> TedsGroups, ISpecificSensorSpec sensorSpec)
        {
            if (sensorSpec == null)
                return;

            TedsGroups.Add(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CAPTION, new Dictionary<string, string>());
            var sensorSupplyGroup = TedsGroups[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_SUPPLY_CAPTION];
            string sensorValue = string.Format("{0:G6} {1}", sensorSpec.SensorSupply.MinValue.DisplayValue, sensorSpec.SensorSupply.MinValue.DisplayUnitString);
            sensorSupplyGroup.Add("SensorSupplyMin", sensorValue);
            sensorValue = string.Format("{0:G6} {1}", sensorSpec.SensorSupply.MaxValue.DisplayValue, sensorSpec.SensorSupply.MaxValue.DisplayUnitString);
            sensorSupplyGroup.Add("SensorSupplyMax", sensorValue);
            sensorValue = string.Format("{0:G6} {1}", sensorSpec.ReferenceSensorSupply.DisplayValue, sensorSpec.ReferenceSensorSupply.DisplayUnitString);
            sensorSupplyGroup.Add("ReferenceSensorSupply", sensorValue);
            if (sensorSpec.SensorSupplyCurrentMax != null)
            {
                sensorValue = string.Format("{0:G6} {1}", sensorSpec.SensorSupplyCurrentMax.DisplayValue, sensorSpec.SensorSupplyCurrentMax.DisplayUnitString);
                sensorSupplyGroup.Add("SensorSupplyCurrentMax", sensorValue);
            }
            string excitationType = string.Empty;
            // The cast needs the spec to be a SpecificSensorDataBaseEntry; any other
            // ISpecificSensorSpec implementation makes it throw InvalidCastException.
            switch (((SpecificSensorDataBaseEntry)sensorSpec).ExcitationType)
            {
                // The default case shares the DC label, so any excitation value not listed here is
                // shown as "DC".
                case TedsSensorExcitationType.DC:
                default:
                    excitationType = "DC";
                    break;
                case TedsSensorExcitationType.BipolarDC:
                    excitationType = "Bipolar DC";
                    break;
                case TedsSensorExcitationType.ACrms:
                    excitationType = "AC (rms)";
                    break;
            }
            sensorSupplyGroup.Add("SensorExcitationType", excitationType);
        }


        /// <summary>
        /// Only strain gauge bridges and strain gauges get this group; other types return before
        /// anything is added.
        /// </summary>
        protected void AddDmsInformation(Dictionary<string, Dictionary<string, string>> TedsGroups, ISpecificSensorSpec sensorSpec)
        {
            if (sensorSpec == null)
                return;

            if (sensorSpec.SensorTypeId != SensorType.StrainGaugeBridge && sensorSpec.SensorTypeId != SensorType.StrainGauge)
                return;


            TedsGroups.Add(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION, new Dictionary<string, string>());
            var dmsGroup = TedsGroups[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION];
            // BridgeType.Unknown (-1) means none is set and shows as an empty string.
            string dmsValue = sensorSpec.BridgeType != BridgeType.Unknown ? sensorSpec.BridgeType.GetBridgeTypeName() : string.Empty;
            dmsGroup.Add("BridgeType", dmsValue);
            dmsValue = string.Format("{0:G6}", sensorSpec.KFactor);
            dmsGroup.Add("KFactor", dmsValue);
            dmsValue = string.Format("{0:G6}", sensorSpec.BridgeFactor);
            dmsGroup.Add("BridgeFactor", dmsValue);
            // A lateral strain factor of exactly zero is treated as unset and left out.
            if (sensorSpec.LateralStrainFactor != 0)
            {
                dmsValue = string.Format("{0:G6}", sensorSpec.LateralStrainFactor);
                dmsGroup.Add("LateralStrainFactor", dmsValue);
            }
            // Wrapping the raw resistance with the Resistance dimension lets ValueWithUnit supply
            // the display value and unit text.
            ValueWithUnit resistance = new ValueWithUnit(sensorSpec.Resistance, PhysicalDimensionTypes.Resistance, 0);
            dmsValue = string.Format("{0:G6} {1}", resistance.DisplayValue, resistance.DisplayUnitString);
            dmsGroup.Add("Resistance", dmsValue);
            // Inside this method the condition keeps EpsilonMax for strain gauge bridges only, and
            // only when it is non-zero.
            if (sensorSpec.SensorTypeId != SensorType.StrainGauge && sensorSpec.EpsilonMax != 0)
            {
                var epsMax = new ValueWithUnit(sensorSpec.EpsilonMax, PhysicalDimensionTypes.Strain, 0);
                dmsValue = string.Format("{0:G6} {1}", epsMax.DisplayValue, epsMax.DisplayUnitString);
                dmsGroup.Add("EpsilonMax", dmsValue);
            }

        }



        /// <summary>
        /// Adds only the linearization type, not the values themselves, and skips the group when
        /// both arrays are null or empty.
        /// </summary>
        protected void AddLinearizationInformation(Dictionary<string, Dictionary<string, string>> TedsGroups, ISpecificSensorSpec sensorSpec)
        {
            if (sensorSpec == null)
                return;
            string linearizationType = string.Empty;
            bool hasLinearizationValues = sensorSpec.LinearizationValues != null && sensorSpec.LinearizationValues.Length > 0;
            bool hasPolynomValues = sensorSpec.PolynomCoefficients != null && sensorSpec.PolynomCoefficients.Length > 0;
            if (!hasLinearizationValues && !hasPolynomValues)
                return;

            TedsGroups.Add(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION, new Dictionary<string, string>());
            var linearizationGroup = TedsGroups[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION];
            // When both arrays are filled, the multipoint label wins over the polynomial one.
            linearizationType = hasLinearizationValues ? Resources.SENSOR_LINEARIZATION_MULTIPOINT : Resources.SENSOR_LINEARIZATION_POLYNOM;
            linearizationGroup.Add("LinearizationType", linearizationType);

        }

        /// <summary>
        /// Collects the resistance of non-strain-gauge sensors plus all user properties.
        /// Strain-gauge types show their resistance in the DMS group instead.
        /// </summary>
        protected void AddAdditionalInformation(Dictionary<string, Dictionary<string, string>> TedsGroups, ISpecificSensorSpec sensorSpec)
        {
            if (sensorSpec == null)
                return;

            bool dmsResistance = false;
            // Resistance counts here only when it is above zero, so zero or negative values add no
            // row.
            if (sensorSpec.SensorTypeId != SensorType.StrainGaugeBridge && sensorSpec.SensorTypeId != SensorType.StrainGauge)
            {
                if (sensorSpec.Resistance > 0)
                    dmsResistance = true;
            }
            // With no user properties and no resistance row, the group is not created, and
            // HasAdditionalInformation stays false for this side.
            if ((sensorSpec.UserProperties == null || sensorSpec.UserProperties.Count < 1) && !dmsResistance)
                return;

            TedsGroups.Add(CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION, new Dictionary<string, string>());
            var additionalGroup = TedsGroups[CALVETIX.Visual.Dialogs.Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION];
            if (dmsResistance)
            {
                var resistance = new ValueWithUnit(sensorSpec.Resistance, PhysicalDimensionTypes.Resistance, 0);
                string dmsValue = string.Format("{0:G6} {1}", resistance.DisplayValue, resistance.DisplayUnitString);
                additionalGroup.Add("Resistance", dmsValue);
            }
            if (sensorSpec.UserProperties != null)
            {
                // Properties are copied in the dictionary's enumeration order. A "Calibration
                // Initials" entry is listed here as well, even if it was used for the calibration
                // group.
                foreach (var userProperty in sensorSpec.UserProperties)
                {
                    string name = userProperty.Key;
                    string linearizationType = userProperty.Value;
                    // Keys come from a dictionary and are unique. A user property named
                    // "Resistance" would still collide with the resistance row above, so it is
                    // skipped in that case.
                    if (!additionalGroup.ContainsKey(name))
                        additionalGroup.Add(name, linearizationType);


                }
            }
        }


        #endregion
    }
}
