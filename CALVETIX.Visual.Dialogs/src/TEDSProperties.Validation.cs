/*
 * Validates cell edits in the TEDS properties grid and writes the outcome back into the editor's
 * BaseContainerValidateEditorEventArgs (e.Value, e.ErrorText, e.Valid). Most handlers parse the
 * typed text into a ValueWithUnit, add a default unit when none was typed, check the unit's
 * physical type, and put the normalised text back into e.Value. Most then call
 * CheckTedsValueValid, which uses Propertyname2PropertyEnum to map the field name to a
 * TedsEditableProperty and checks the value's unit and range against that property on the
 * channel's sensor. An empty error text means success. Some handlers add field-specific rules on
 * top, such as rejecting negative values or checking the order of supply min, max and reference.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Shared.Base;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Properties Grid for TEDS
    /// </summary>
    public partial class TEDSProperties : DevExpress.XtraEditors.XtraUserControl
    {
        #region Private Methods

        /// <summary>
        /// Accepts only text ending in "/V". It strips that suffix, runs ValidatOutputRangeValue on
        /// what is left, then appends "/V" to whatever value that check leaves in e.Value. For
        /// example, "2 mV/V" is checked as "2 mV" and shown again with "/V" added, whether or not
        /// the inner check passed.
        /// </summary>
        private void ValidatRelativeOutputRangeValue(string fieldName,
                                                     ISpecificSensorSpec specificSensor,
                                                     TEDSPropertiesEdit.TedsChannel tedsChannel,
                                                     BaseContainerValidateEditorEventArgs e)
     // Unit%/V
        {    
            try
            {
                string inputText = (string)e.Value;
                // Null or empty input becomes String.Empty, which then fails the suffix test below
                // and is reported as an invalid value.
                inputText = !String.IsNullOrEmpty(inputText) ? inputText.Trim() : String.Empty;
                // The suffix test is case-sensitive, so "2 mV/v" is rejected.
                if (inputText.EndsWith("/V"))
                {
                    inputText = inputText.Remove(inputText.Length - 2);
                }
                else
                {
                    e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid = false;
                    return;
                }

                // The inner validator reads e.Value, so the stripped text has to be stored there
                // before the call.
                e.Value = inputText;
                ValidatOutputRangeValue(fieldName,specificSensor,tedsChannel,e);

                // now append Unit/V in every case
                e.Value = e.Value?.ToString() + "/V";
            }
            catch (System.ApplicationException)
            {
                e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
            }
        }

        /// <summary>
        /// Validates a sensor supply voltage. The value must have a voltage unit and be inside the
        /// property's TEDS range. For the supply min, max and reference fields it must also keep
        /// the order min ≤ reference ≤ max against the values stored for the sensor.
        /// </summary>
        private void ValidatSensorExcitationValue(string fieldName,
                                                  ISpecificSensorSpec specificSensor,
                                                  TEDSPropertiesEdit.TedsChannel tedsChannel,
                                                  BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                // The string-to-ValueWithUnit conversion does the parsing; an ApplicationException
                // during parsing ends in the catch below.
                ValueWithUnit v = (string)e.Value;
                if ( string.IsNullOrEmpty( v.UnitString ) )
                {   //missing unit? append volts 
                    // A bare number is read as volts, so "5" becomes "5 V" and is parsed again.
                    e.Value = e.Value?.ToString() + " V";
                    v       = (string)e.Value; //calc new value ...
                }
                // Comparing unit types against a parsed "1 V" accepts any voltage unit, such as
                // "500 mV", and rejects units of other dimensions.
                if ( v.UnitType == (new ValueWithUnit("1 V")).UnitType )
                {
                    e.Value     = v.ToString();
                    // Range and unit check against the TEDS property. If it fails, the method
                    // returns before the cross-field checks.
                    e.ErrorText = this.CheckTedsValueValid( tedsChannel , fieldName , v );
                    e.Valid     = string.IsNullOrEmpty(e.ErrorText);
                    if (!e.Valid)
                        return;

                    // additional Wertevalidation
                    double actualSensorSupplyMin        = (tedsChannel?.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorSupplyMin        ) != null )
                                                          ? ((SpecificSensorDataBaseEntry)specificSensor).BaseSensor.SensorSupply.MinValue.Value
                                                          : double.NaN;

                    // Each stored supply value is read from the sensor database entry only when
                    // the channel's sensor exposes the matching editable property. Otherwise it is
                    // NaN, which turns off every comparison against it below. When the property
                    // exists, specificSensor has to be a SpecificSensorDataBaseEntry for the cast
                    // to succeed.
                    double actualSensorSupplyMax        = (tedsChannel?.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorSupplyMax        ) != null )
                                                          ? ((SpecificSensorDataBaseEntry)specificSensor).BaseSensor.SensorSupply.MaxValue.Value
                                                          : double.NaN;
                    double actualReferenceSensorSupply  = (tedsChannel?.TedsSensor.GetEditableProperty(TedsEditableProperty.ReferenceSensorSupply) != null )
                                                          ? ((SpecificSensorDataBaseEntry)specificSensor).BaseSensor.ReferenceSensorSupply.Value
                                                          : double.NaN;

                    // Relative difference from each stored value, using the stored value as the
                    // divisor when it is positive and 1 otherwise. This lets values that differ
                    // only by rounding pass. Example: with a max of 10 and an entered min of
                    // 10.0000005, 5e-7/10 = 5e-8 is not above 1e-7, so no error; an entered min of
                    // 10.1 gives 0.01, which fails.
                    double incrementMin = Math.Abs( v.Value - actualSensorSupplyMin )      / Math.Abs( actualSensorSupplyMin > 0 ? actualSensorSupplyMin : 1);
                    double incremenMax  = Math.Abs( v.Value - actualSensorSupplyMax )      / Math.Abs( actualSensorSupplyMax > 0 ? actualSensorSupplyMax : 1);
                    double incrementRef = Math.Abs( v.Value - actualReferenceSensorSupply) / Math.Abs( actualReferenceSensorSupply > 0 ? actualReferenceSensorSupply : 1);

                    // The field name picks which ordering rule applies. Only the first rule that
                    // fails sets an error text.
                    switch ( fieldName )
                    {
                        case "SensorSupplyMin":
                            // The minimum may not be above the stored maximum, nor above the
                            // stored reference supply.
                            if ( ( !double.IsNaN(actualSensorSupplyMax     ) && v.Value > actualSensorSupplyMax      ) && ( incremenMax  > 1e-7 ) ) e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEDS_SENSOR_SUPPLY_MIN_GREATER_SUPPLY_MAX;
                            else if( ( !double.IsNaN(actualReferenceSensorSupply) && v.Value > actualReferenceSensorSupply) && ( incrementRef > 1e-7 ) ) e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEDS_SENSOR_SUPPLY_MIN_GREATER_SUPPLY_REF;
                            break;
                        case "SensorSupplyMax":
                            // The maximum may not be below the stored minimum, nor below the
                            // stored reference supply.
                            if ( ( !double.IsNaN(actualSensorSupplyMin     ) && v.Value < actualSensorSupplyMin      ) && ( incrementMin > 1e-7 ) ) e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEDS_SENSOR_SUPPLY_MAX_LESS_THAN_SUPPLY_MIN;
                            else if( ( !double.IsNaN(actualReferenceSensorSupply) && v.Value < actualReferenceSensorSupply) && ( incrementRef > 1e-7 ) ) e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEDS_SENSOR_SUPPLY_MAX_LESS_THAN_SUPPLY_REF;
                            break;
                        case "ReferenceSensorSupply":
                            // The reference supply has to lie between the stored minimum and
                            // maximum.
                            if ( ( !double.IsNaN(actualSensorSupplyMin     ) && v.Value < actualSensorSupplyMin      ) && ( incrementMin > 1e-7 ) ) e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEDS_SENSOR_SUPPLY_REF_LESS_THAN_SUPPLY_MIN;
                            else if( ( !double.IsNaN(actualSensorSupplyMax ) && v.Value > actualSensorSupplyMax      ) && ( incremenMax  > 1e-7 ) ) e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEDS_SENSOR_SUPPLY_REF_GREATER_SUPPLY_MAX;
                            break;
                        // Other field names get only the range check done above.
                        default :
                            break;
                    }
                    // Recomputed because the switch may have set an error after e.Valid was set to
                    // true.
                    e.Valid = string.IsNullOrEmpty(e.ErrorText);
                }
                else
                {
                    // The text parsed, but its unit is not a voltage.
                    e.ErrorText = Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid = false;
                }
            }
            catch (ApplicationException)
            {
                e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                e.Valid = false;
            }
        }

        /// <summary>
        /// Validates a supply current. It follows the same steps as the voltage handler: default
        /// unit, unit-type check, TEDS range check, and then a ban on negative values.
        /// </summary>
        private void ValidatSensorSupplyCurrentValue(string fieldName,TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                ValueWithUnit v = (string)e.Value;
                if ( string.IsNullOrEmpty( v.UnitString ) )
                {   //missing unit? append milliampere  
                    // A bare number is read as milliamperes, so "20" becomes "20 mA".
                    e.Value = e.Value?.ToString() + " mA";
                    v       = (string)e.Value; //calc new value ...
                }
                // Any current unit passes this test; "0.02 A" is accepted here and converted when
                // the range is checked.
                if ( v.UnitType == (new ValueWithUnit("1 A")).UnitType )
                {
                    e.Value     = v.ToString();
                    e.ErrorText = this.CheckTedsValueValid( tedsChannel , fieldName , v );
                    e.Valid     = string.IsNullOrEmpty(e.ErrorText);
                    if (!e.Valid)
                        return;
                    // additional Wertevalidation
                    if (v.Value < 0)
                    {
                        // This runs only after the range check has passed, so a negative value
                        // that is also out of range shows the range message instead.
                        e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEDS_SENSOR_SUPPLY_CURRENT_MAX_LESS_THAN_ZERO; 
                        e.Valid     = false;
                    }
                }
                else
                {
                    e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid = false;
                }
            }
            catch (System.ApplicationException)
            {
                e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                e.Valid = false;
            }
        }

        /// <summary>
        /// Validates a resistance. The default unit is ohm, the unit must be a resistance, the
        /// value must be in the TEDS range, and negative values are rejected.
        /// </summary>
        private void ValidatSensorResistanceValue(string fieldName,TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                ValueWithUnit v = (string)e.Value;
                if ( string.IsNullOrEmpty( v.UnitString ) )
                {   //missing unit? append ohm  
                    // A bare number is read as ohms, so "350" becomes "350 Ω".
                    e.Value = e.Value?.ToString() + " Ω";
                    v       = (string)e.Value; //calc new value ...
                }

                // Units of another dimension fall through to the generic invalid-value message.
                if ( v.UnitType == (new ValueWithUnit("1 Ω")).UnitType )
                {
                    e.Value     = v.ToString();
                    e.ErrorText = this.CheckTedsValueValid( tedsChannel , fieldName , v );
                    e.Valid     = string.IsNullOrEmpty(e.ErrorText);

                    if ( !e.Valid )

                        return;
                    // additional Wertevalidation
                    if ( v.Value < 0 )
                    {
                        // This is checked only after the TEDS range check has already passed.
                        e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEDS_SENSOR_RESISTANCE_VALUE_NEGATIVE;
                        e.Valid = false;
                    }
                }
                else
                { 
                    e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid = false;
                }
            }
            catch (ApplicationException)
            {
                e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                e.Valid = false;
            }
        }

        /// <summary>
        /// Validates a response time. The default unit is seconds, the unit must be a time, the
        /// value must be in the TEDS range, and negative values are rejected.
        /// </summary>
        private void ValidatSensorResponseTime(string fieldName,TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                ValueWithUnit v = (string)e.Value;
                if ( string.IsNullOrEmpty( v.UnitString ) )
                {   //missing unit? append seconds 
                    // A bare number is read as seconds, so "0.01" becomes "0.01 s".
                    e.Value = e.Value?.ToString() + " s";
                    v       = (string)e.Value; //calc new value ...
                }
                // Any time unit, such as "10 ms", passes this test.
                if ( v.UnitType == (new ValueWithUnit("1 s")).UnitType )
                {
                    e.Value     = v.ToString();
                    e.ErrorText = this.CheckTedsValueValid( tedsChannel , fieldName , v );
                    e.Valid     = string.IsNullOrEmpty(e.ErrorText);
                    if (!e.Valid)
                        return;
                    // additional Wertevalidation
                    if (v.Value < 0)
                    {
                        // This is checked only after the TEDS range check has passed.
                        e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEDS_SENSOR_RESPONSE_TIME_NEGATIVE;
                        e.Valid = false;
                    }
                }
                else
                {
                    e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid = false;
                }
            }
            catch (ApplicationException)
            {
                e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                e.Valid = false;
            }
        }

        /// <summary>
        /// Generic handler for a physical value whose expected unit comes from the channel's
        /// editable TEDS property, not from a fixed default.
        /// </summary>
        private void ValidatPhysicalValue(string fieldName,TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            // An unmapped field name marks the edit invalid without any error text.
            TedsEditableProperty editableProperty = Propertyname2PropertyEnum(fieldName);
            if (editableProperty == TedsEditableProperty.Invalid)
            {
                e.Valid = false;
                return;
            }

            // If the channel is null or its sensor lacks this property, the edit is also invalid
            // without a message.
            IEditableTedsProperty editableSensor = tedsChannel?.TedsSensor.GetEditableProperty(editableProperty);
            if (editableSensor == null)
            {
                e.Valid = false;
                return;
            }
            try
            {
                ValueWithUnit v = (string)e.Value;
                if ( string.IsNullOrEmpty( v.UnitString ) )
                {   //missing unit? append property unit 
                    // A bare number gets the property's own unit; for example, with a property
                    // unit of "Hz", "50" becomes "50 Hz".
                    e.Value = e.Value?.ToString() + " " + editableSensor.Unit;
                    v       = (string)e.Value; //calc new value ...
                }
                // The typed unit must have the same physical type as the property unit, so "1 kHz"
                // passes for a frequency property.
                if ( v.UnitType == (new ValueWithUnit("1 " + editableSensor.Unit)).UnitType )
                {
                    // Frequencies are always shown formatted in Hz; other dimensions keep
                    // ValueWithUnit's default text.
                    if ( v.UnitType == PhysicalDimensionTypes.Frequency )
                        e.Value = v.FormatValueAs("Hz");
                    else
                        e.Value = v.ToString();

                    // The range check runs on v as typed, not on the reformatted display text.
                    e.ErrorText = this.CheckTedsValueValid( tedsChannel , fieldName , v );
                    e.Valid = string.IsNullOrEmpty(e.ErrorText);
                    if (!e.Valid)
                        return;

                }
                else
                {
                    e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid = false;
                }
            }
            catch (ApplicationException)
            {
                e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                e.Valid = false;
            }
        }

        /// <summary>
        /// Validates a sensitivity, whose unit is a ratio of the sensor display unit to the
        /// physical display unit. Parsing and any conversion happen in ExtraceSensitivityValue.
        /// </summary>
        private void ValidatSensorSensitivityValue(string fieldName,TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                ValueWithUnit v;
                string        displayText;
                // False means the unit could not be split into the expected numerator and
                // denominator types.
                var           isExtractable = this.ExtraceSensitivityValue((string)e.Value, out v, out displayText);
                if (!isExtractable)
                {
                    e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid     = false;
                    return;
                }
                // The editor keeps the normalised text from before any scaling, while v may hold a
                // converted value that is then used for the range check.
                e.Value = displayText;

                // NaN or infinite values are rejected before the range check.
                if (Double.IsNaN(v.Value) || Double.IsInfinity(v.Value))
                {
                    e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid     = false;
                    return;
                }
                e.ErrorText = this.CheckTedsValueValid(tedsChannel, fieldName, v);
                e.Valid     = string.IsNullOrEmpty(e.ErrorText);
            }
            catch (ApplicationException)
            {
                e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                e.Valid     = false;
            }
        }

        /// <summary>
        /// Parses a sensitivity text into v and its display form. It returns false when the
        /// numerator's unit type differs from the sensor display unit's type or the denominator's
        /// from the physical display unit's type. For composite units it rescales v to the base
        /// units.
        /// </summary>
        private bool ExtraceSensitivityValue(string text, out ValueWithUnit v, out string displayText)
        {
            v = text;
            //===============================================================
            //missing unit? append sensor display unit and physical unit
            //===============================================================
            if ( string.IsNullOrEmpty(v.UnitString) )
            {
                // A bare number gets "<sensor unit>/<physical unit>", with parentheses when the
                // physical unit itself has a slash. For example, with "mV" and "m/s²", "5" becomes
                // "5 mV/(m/s²)".
                text = text + " " + sensorDisplayUnit + (physicalDisplayUnit.Contains("/") ? "/(" + physicalDisplayUnit + ")" : "/" + physicalDisplayUnit);
                v    = text;
            }

            displayText = v.ToString();
            // Splits at the first slash only, so in "mV/(m/s²)" the denominator keeps its inner
            // slash. An entry without a slash gets an empty denominator.
            var vtarr        = v.UnitString.Split(new[] {'/'}, 2);
            var numerator    = vtarr[0];
            var denominator  = vtarr.Length > 1 ? vtarr[1] : String.Empty;

            ValueWithUnit numeratorVWU   = new ValueWithUnit("1 " + numerator);
            // The parentheses are removed so the denominator parses as a unit of its own, for
            // example "m/s²".
            denominator                  = denominator.TrimStart('(').TrimEnd(')');
            ValueWithUnit denominatorVWU = new ValueWithUnit("1 " + denominator);

            ValueWithUnit sensorDisplay  = new ValueWithUnit("1 " + sensorDisplayUnit  );
            ValueWithUnit physicalDisplay= new ValueWithUnit("1 " + physicalDisplayUnit);

            // Both sides are checked separately, because the combined ratio unit may not have a
            // known dimension.
            if ( ( numeratorVWU.UnitType != sensorDisplay.UnitType ) ||
                 ( denominatorVWU.UnitType != physicalDisplay.UnitType ) )

                return false;

            // Manual rescaling is needed only when ValueWithUnit cannot classify the ratio as a
            // whole.
            if (v.UnitType == PhysicalDimensionTypes.UNKNOWN)
            {
                if (!numerator.Equals(sensorDisplayUnit))
                {
                    // A numerator that differs from the sensor display unit is scaled by its
                    // display factor, and its text is replaced by the base unit string.
                    v.Value *= numeratorVWU.DisplayUnitFactor;
                    v.UnitString = v.UnitString.Replace(numeratorVWU.DisplayUnitString, numeratorVWU.UnitString);
                }
                if (!denominator.Equals(physicalDisplayUnit))
                {
                    // The denominator's factor divides, because it sits below the fraction bar.
                    v.Value /= denominatorVWU.DisplayUnitFactor;
                    v.UnitString = v.UnitString.Replace(denominatorVWU.DisplayUnitString, denominatorVWU.UnitString);
                }
            }

            // displayText was captured before the scaling, so only v carries the converted value.
            return true;
        }

       /// <summary>
        /// Validate a value as a double without unit (extrat unit) 
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="tedsChannel"></param>
        /// <param name="e"></param>
        private void ValidatSensorUnitlessDoubleValue(string fieldName,TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            // Empty input fails with the numeric-value message instead of a generic one.
            try
            {
                string inputText = (string)e.Value;


                if (String.IsNullOrEmpty(inputText))
                {
                    e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                    e.Valid = false;
                    return;
                }


                double isd;
                // Parsing uses the current culture, so the decimal separator follows the user's
                // locale.
                if (!Double.TryParse(inputText, out isd))
                {
                    e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                    e.Valid = false;
                    return;
                }
                // The parsed number is turned back into text for the range check, which expects a
                // unitless value for such properties.
                e.ErrorText = this.CheckTedsValueValid(tedsChannel, fieldName, isd.ToString());
                e.Valid     = String.IsNullOrEmpty(e.ErrorText);


            }
            catch (ApplicationException)
            {
                e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                e.Valid = false;
            }            
        }

        /// <summary>
        /// Validates a gage offset, whose unit is always some unit per volt. The "/V" suffix is
        /// optional when typing: "0.5" becomes "0.5 V/V" and "2 mV/V" stays "2 mV/V".
        /// </summary>
        private void ValidatGageOffsetValue(string fieldName,TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                string inputText = (string)e.Value;
                // Trimming first lets a trailing space before "/V" be handled.
                inputText = inputText.Trim();
                // The suffix is stripped so the remaining part parses as a plain unit such as
                // "mV".
                if (!String.IsNullOrEmpty(inputText) && inputText.EndsWith("/V"))
                {
                    inputText = inputText.Remove(inputText.Length - 2);
                }
                ValueWithUnit v = inputText;
                if (String.IsNullOrEmpty(v.UnitString))
                {   //missing unit? append v
                    // A bare number gets volts, giving the dimensionless V/V ratio once the suffix
                    // is added back.
                    inputText = inputText + "V";
                    v = inputText; //calc new value ...
                }

                // "/V" is always added again, so the stored text always carries the per-volt
                // denominator.
                v.UnitString = v.UnitString + "/V";
                e.Value = v.ToString();


                // NaN or infinite values are rejected before the TEDS check.
                if (Double.IsNaN(v.Value) || Double.IsInfinity(v.Value))
                {
                    e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid = false;
                    return;
                }
                // The range check receives the full ratio value, including "/V".
                e.ErrorText = this.CheckTedsValueValid(tedsChannel, fieldName, v);
                e.Valid     = String.IsNullOrEmpty(e.ErrorText);

            }
            catch (ApplicationException)
            {
                e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                e.Valid = false;
            }                        
        }

        /// <summary>
        /// Young's modulus defaults to pascal when no unit is typed.
        /// </summary>
        private void ValidatYoungsModulusValue(string fieldName,TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            ValidateUserPropertyValueWithUnit(fieldName,"Pa",tedsChannel,e);      
        }

        /// <summary>
        /// Gage area defaults to square millimetres when no unit is typed.
        /// </summary>
        private void ValidatGageAreaValue(string fieldName,TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            ValidateUserPropertyValueWithUnit(fieldName,"mm²",tedsChannel,e);
        }

        /// <summary>
        /// Shared handler for user properties with a default unit. It does no unit-type test of its
        /// own; a wrong dimension is caught by CheckTedsValueValid.
        /// </summary>
        private void ValidateUserPropertyValueWithUnit(string fieldName, string defaultUnit, TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                ValueWithUnit v = (string)e.Value;
                // missing unit? append unit
                if (string.IsNullOrEmpty(v.UnitString))
                {
                    // For example, "210e9" with the default "Pa" becomes "210e9 Pa" before it is
                    // parsed again.
                    e.Value = e.Value?.ToString() + " " + defaultUnit;
                    v       = (string)e.Value; //calc new value ...
                }
                // The normalised text is written back even if a later check fails.
                e.Value = v.ToString();

                if ( Double.IsNaN(v.Value) || Double.IsInfinity(v.Value) )
                {
                    e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid     = false;
                    return;
                }

                // Unit and range are checked against the channel's TEDS property.
                e.ErrorText = this.CheckTedsValueValid(tedsChannel, fieldName, v);
                e.Valid     = String.IsNullOrEmpty(e.ErrorText);
            }
            catch (ApplicationException)
            {
                e.ErrorText = Visual.Dialogs.Properties.Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                e.Valid     = false;
            }  
        }

        /// <summary>
        /// Checks only the length limit and whether the channel supports a name. A name that passes
        /// leaves e.Valid and e.ErrorText as they were on entry.
        /// </summary>
        private void ValidatChannelName(TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            // Tests ob die Elektronik den Kanalnamen unterstützt.
            string v = (string)e.Value;
            // Names longer than this many characters are rejected, and the limit is inserted into
            // the error text.
            int maximumStringTEDS = 63; // max 63 epromdefs.
            if (v.Length > maximumStringTEDS)
            {
                e.Valid = false;
                e.ErrorText = String.Format(Visual.Dialogs.Properties.Resources.ERROR_TEDS_INITIALS_STRING_TOO_LONG, maximumStringTEDS);
                return;
            }

            // A sensor without a ChannelName property makes the edit invalid without an error
            // text.
            var editableSensor = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.ChannelName);
            if (editableSensor == null)
            {
                e.Valid = false;
                return;
            }
        }

        #endregion Private Methods

        #region "Property <-> TEDS ENUM mapping"

        /// <summary>
        /// Unknown names map to Invalid instead of throwing. Callers treat that
        /// value as "nothing to check" or as invalid.
        /// </summary>
        internal static TedsEditableProperty Propertyname2PropertyEnum(string property)
        {
            // The lookup uses the propName2Enum map, so every field name handled above has to be
            // registered there to be checked.
            if (!propName2Enum.ContainsKey(property))
                return TedsEditableProperty.Invalid;
            else
                return propName2Enum[property];
        }

        #endregion "Property <-> TEDS ENUM mapping"

        #region Check validation for each propery with range.

        /// <summary>
        /// Returns an error text, or String.Empty when the value fits the property's unit and
        /// range. An empty result also comes back when there is nothing to check.
        /// </summary>
        private string CheckTedsValueValid( TEDSPropertiesEdit.TedsChannel tedsChannel,
                                            string property, ValueWithUnit valueWithUnit)
        {

            // Without a channel no property is known, so the value passes unchecked.
            if (tedsChannel == null)
                return string.Empty;
            TedsEditableProperty editableProperty = Propertyname2PropertyEnum(property);
            if (editableProperty == TedsEditableProperty.Invalid)
                return string.Empty;

            IEditableTedsProperty editableSensor = tedsChannel.TedsSensor.GetEditableProperty(editableProperty);
            // A unit value of 1 in the property's unit is used only to classify that unit's
            // dimension.
            ValueWithUnit evwu = new ValueWithUnit(1.0, editableSensor.Unit);

            // The unit's dimension decides the unit test: an unknown dimension needs the exact
            // unit text, a dimensionless property needs a unitless value, and any other dimension
            // needs a matching type.
            if (evwu.UnitType == PhysicalDimensionTypes.UNKNOWN)
            {
                // The comparison is an exact, case-sensitive string match, so equivalent spellings
                // are rejected.
                if (!valueWithUnit.UnitString.Equals(editableSensor.Unit))
                    return String.Format(Visual.Dialogs.Properties.Resources.ERROR_TEDS_PROPERTY_VALUE_WRONG_UNIT, editableSensor.Unit);
            }
            else if (evwu.UnitType == PhysicalDimensionTypes.NONE)
            {
                // For a dimensionless property any typed unit is an error, even one that would
                // cancel out.
                if (valueWithUnit.UnitType != PhysicalDimensionTypes.NONE) //NumericWord
                {
                    return Visual.Dialogs.Properties.Resources.ERROR_TEDS_PROPERTY_VALUE_WITH_UNIT;
                }
            }
            else
            {
                // Any unit of the same dimension passes here and is converted below.
                if (valueWithUnit.UnitType != evwu.UnitType) //NumericWord
                {
                    return String.Format(Visual.Dialogs.Properties.Resources.ERROR_TEDS_PROPERTY_VALUE_INVALID_UNIT, editableSensor.Unit);
                }
            }
            // The value is read in the property's unit before the range test. For example, "0.03
            // A" against a property in mA with range 0 to 20 gives 30, which is out of range.
            double v = valueWithUnit.ValueAs(editableSensor.Unit);
            if (!editableSensor.IsValidValue(v))
            {
                // Min and max are shown with up to seven significant digits plus the property
                // unit, such as "0 mA" and "20 mA".
                string minS = String.Format("{0:G7} {1}", editableSensor.MinValue, editableSensor.Unit);
                string maxS = String.Format("{0:G7} {1}", editableSensor.MaxValue, editableSensor.Unit);
                return String.Format(Visual.Dialogs.Properties.Resources.ERROR_TEDS_PROPERTY_VALUE_OUT_OF_RANGE, minS, maxS);
            }
            else
                return String.Empty;
        }

        #endregion
    }
}
