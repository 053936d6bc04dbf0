/*
 * Extends the double parameter so values are entered and shown as text with a physical unit, using
 * a ValueWithUnit object set up from UnitType and the three captions. GetCheckedValue parses the
 * text with that object, then applies the inherited list, range and resolution rules and formats
 * the limits in the unit for its error messages. GetDisplayValue formats a stored double the same
 * way. Both methods configure the formatter identically, so any change to how captions are applied
 * has to be made in both.
 */
using System;
using System.Resources;

using CALVETIX.IPEmotion.Acquisition.MalApi;
using CALVETIX.IPEmotion.Acquisition.MalApiEx;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Wert mit Einheit fuer MAL Members erweitern
    /// </summary>
    public class MalParameterValueWithUnit : MalParameterDouble
    {
        /// <summary>
        /// Uparameter Unit Type
        /// </summary>
        public const string PARAMETER_UNIT_TYPE = "unitType"; 
        /// <summary>
        /// Parameter Zero Caption 
        /// </summary>
        public const string PARAMETER_ZERO_CAPTION = "zeroCaption";
        /// <summary>
        /// Parameter Negative Caption 
        /// </summary>
        public const string PARAMETER_NEGATIVE_CAPTION = "negativeCaption";
        /// <summary>
        /// Parameter Positive Caption 
        /// </summary>
        public const string PARAMETER_POSITIVE_CAPTION = "positiveCaption";

        #region public properties

        /// <summary>
        /// Einheitstyp. Z.B. NMEA_INT
        /// </summary>
        public PhysicalDimensionTypes UnitType
        {
            // The unit type is written as an int and cast back to the enum on read; UNKNOWN is the
            // default when none is stored.
            get { return (PhysicalDimensionTypes)GetValue(PARAMETER_UNIT_TYPE, PhysicalDimensionTypes.UNKNOWN); }
            set { ChangeValue(PARAMETER_UNIT_TYPE, (int)value); }
        }

        /// <summary>
        /// Zero-Caption. Z.B. "Disable"
        /// </summary>
        public string ZeroCaption
        {
            get { return GetValue(PARAMETER_ZERO_CAPTION, string.Empty); }
            set { ChangeValue(PARAMETER_ZERO_CAPTION, value); }
        }

        /// <summary>
        /// Negativ-Caption. Z.B. "x-"
        /// </summary>
        public string NegativeCaption
        {
            get { return GetValue(PARAMETER_NEGATIVE_CAPTION, string.Empty); }
            set { ChangeValue(PARAMETER_NEGATIVE_CAPTION, value); }
        }

        /// <summary>
        /// Positiv-Caption. Z.B. "x+"
        /// </summary>
        public string PositiveCaption
        {
            get { return GetValue(PARAMETER_POSITIVE_CAPTION, string.Empty); }
            set { ChangeValue(PARAMETER_POSITIVE_CAPTION, value); }
        }

        /// <summary>
        /// Parameter Type
        /// </summary>
        public override MalParameterType ParameterType
        {
            get { return MalParameterType.VALUE_WITH_UNIT; }
        }

        #endregion public properties

        #region public urs functions

        /// <summary>
        /// Wert von out nach in überetragen
        /// </summary>
        /// <param name="value">Value</param>
        /// <param name="errorDescription">Error Description</param>
        /// <returns>Wert</returns>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            // The value 0 is a placeholder: this object serves as the parser and is reused below
            // to format the range limits.
            ValueWithUnit val_unit = new ValueWithUnit(0, UnitType, 0);
            // A zero caption replaces the normal zero text and drops the unit from it.
            if (ZeroCaption != string.Empty)
            {
                val_unit.ZeroDisplayFormat = ZeroCaption;
                val_unit.ZeroUnitDisplayFormat = string.Empty;
            }
            // Captions are prepended to the default sign formats rather than replacing them.
            val_unit.NegativeDisplayFormat = NegativeCaption + val_unit.NegativeDisplayFormat;
            val_unit.PositiveDisplayFormat = PositiveCaption + val_unit.PositiveDisplayFormat;

            // NaN marks a parse failure; any other result continues into the same checks as the
            // base class.
            double dval = val_unit.ExtractValue(value.ToString());
            if (double.IsNaN(dval))
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }

            // With a value list, range and resolution are not checked, and a near match per
            // ConvertTool.CheckFloat with 0.1 returns the list's stored value.
            if (ValueList != null)
            {
                foreach (MalValue val in ValueList)
                    if (dval == (double)val.Value)
                        return dval;
                foreach (MalValue val in ValueList)
                    if (ConvertTool.CheckFloat(dval, (double)val.Value, 0.1))
                        return val.Value;
                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }

            if (dval < MinValue || dval > MaxValue)
            {
                // The parser object is reused to render both limits with the parameter's unit and
                // captions, so the message shows formatted text rather than raw doubles.
                val_unit.Value = MinValue;
                string min_val = val_unit.FormatValue();
                val_unit.Value = MaxValue;
                string max_val = val_unit.FormatValue();
                errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, min_val, max_val);
                return null;
            }

            if (Resolution > 0d)
            {
                // Auf Mulptipel der kleinsten Einheit prüfen
                if (Math.Abs(Math.IEEERemainder(dval, Resolution)) > 0.001)
                {
                    // The step is rendered through UnitConverter for the message. On success the
                    // value is snapped to the nearest multiple, as in the base class.
                    errorDescription = string.Format(Resources.VALUE_RESOLUTION, UnitConverter.PhysicalValueToDisplayString(Resolution, UnitType));
                    return null;
                }
                dval = Math.Round(dval / Resolution);
                dval *= Resolution;
            }

            return dval;
        }

        /// <summary>
        /// Anzeigt den Wert
        /// </summary>
        /// <param name="value">Den Wert</param>
        /// <returns>der formatierte Wert</returns>
        public override string GetDisplayValue(object value)
        {
            // The value must be a boxed double; any other type makes this cast throw.
            ValueWithUnit val_unit = new ValueWithUnit((double)value, UnitType, 0);
            if (ZeroCaption != string.Empty)
            {
                val_unit.ZeroDisplayFormat = ZeroCaption;
                val_unit.ZeroUnitDisplayFormat = string.Empty;
            }
            val_unit.NegativeDisplayFormat = NegativeCaption + val_unit.NegativeDisplayFormat;
            val_unit.PositiveDisplayFormat = PositiveCaption + val_unit.PositiveDisplayFormat;
            // Formatting uses the same captions as GetCheckedValue, so the displayed text uses the
            // formats the parser was configured with.
            return val_unit.FormatValue();
        }

        #endregion public urs functions
    }
}
