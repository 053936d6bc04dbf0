using System;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model.Properties;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// PluginOptionValueWithUnit class definition
    /// It inherits from PluginOptionDouble
    /// </summary>
    public class PluginOptionValueWithUnit : PluginOptionDouble
    {
		/// <summary>
		/// the unit type parameter as text
		/// </summary>
        public const string PARAMETER_UNIT_TYPE = "unitType";

		/// <summary>
		/// the zero caption parameter as text
		/// </summary>
		public const string PARAMETER_ZERO_CAPTION = "zeroCaption";

		/// <summary>
		/// the negative caption parameter as text
		/// </summary>
		public const string PARAMETER_NEGATIVE_CAPTION = "negativeCaption";

		/// <summary>
		/// the positive caption parameter as text
		/// </summary>
		public const string PARAMETER_POSITIVE_CAPTION = "positiveCaption";

		/// <summary>
		/// This method returns the physical dimension type
		/// </summary>
		/// <value></value>
        public PhysicalDimensionTypes UnitType 
        {
            get
            {
                // When no unit type is stored, the value is UNKNOWN (65535).
                return (PhysicalDimensionTypes)GetValue(PARAMETER_UNIT_TYPE, PhysicalDimensionTypes.UNKNOWN);
            }
            set
            {
                ChangeValue(PARAMETER_UNIT_TYPE, (int)value);
            }
        }

		/// <summary>
		/// This method returns the zero caption
		/// </summary>
		/// <value></value>
        public string ZeroCaption
        {
            get
            {
                return (string)GetValue(PARAMETER_ZERO_CAPTION, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_ZERO_CAPTION, value);
            }
        }

		/// <summary>
		/// This method returns the negative caption 
		/// </summary>
		/// <value></value>
        public string NegativeCaption
        {
            get
            {
                return (string)GetValue(PARAMETER_NEGATIVE_CAPTION, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_NEGATIVE_CAPTION, value);
            }
        }

		/// <summary>
		/// This method returns the positive caption 
		/// </summary>
		/// <value></value>
        public string PositiveCaption
        {
            get
            {
                return (string)GetValue(PARAMETER_POSITIVE_CAPTION, string.Empty);
            }
            set
            {
                ChangeValue(PARAMETER_POSITIVE_CAPTION, value);
            }
        }

		/// <summary>
		/// returns the option type
		/// </summary>
		/// <value></value>
        public override PluginOptionType OptionType
        {
            get
            {
                return PluginOptionType.VALUE_WITH_UNIT;
            }
        }

		/// <summary>
		/// This method checkes if the given value is valid
		/// </summary>
		/// <param name="value"></param>
		/// <param name="errorDescription"></param>
		/// <returns></returns>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            // check for values in ranges
			var doubleWithUnit = new ValueWithUnit(0.0, UnitType, 0);
			// A non-empty zero caption replaces the whole display of zero, including the unit.
			if (ZeroCaption != string.Empty)
			{
                doubleWithUnit.ZeroDisplayFormat = ZeroCaption;
                doubleWithUnit.ZeroUnitDisplayFormat = string.Empty;
			}
            // The captions are prefixed so that text shown with such a prefix can be parsed back
            // by ExtractValue.
            doubleWithUnit.NegativeDisplayFormat = NegativeCaption + doubleWithUnit.NegativeDisplayFormat;
            doubleWithUnit.PositiveDisplayFormat = PositiveCaption + doubleWithUnit.PositiveDisplayFormat;

            double newValue = doubleWithUnit.ExtractValue(value.ToString());
            // ExtractValue signals unparsable text with NaN.
            if (double.IsNaN(newValue)) // not a number
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }
            // only given values possible
            if (ValueList != null)
            {
                foreach (PluginValue val in ValueList)
                {
                    if (newValue == (double)val.Value)
                    {
                        return newValue;
                    }
                }
                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }
            // between min/max values
            if ((newValue < MinValue) || (newValue > MaxValue))
            {
                // Both limits are formatted with the unit, so the message uses the same form as
                // the display.
                doubleWithUnit.Value = MinValue;
                string min = doubleWithUnit.FormatValue();
                doubleWithUnit.Value = MaxValue;
                string max = doubleWithUnit.FormatValue();

                errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, min, max);
                return null;
            }
            // check resolution
			if(Resolution > 0)
			{
				if(System.Math.Abs(System.Math.IEEERemainder(newValue, Resolution)) > 0.001)
				{
					errorDescription = string.Format(Resources.VALUE_RESOLUTION, UnitConverter.PhysicalValueToDisplayString(Resolution, UnitType));
					return null;
				}

				// The value is snapped to the exact multiple of Resolution, as in
				// PluginOptionDouble.
				double rnd = System.Math.Round(newValue / Resolution);
				newValue = rnd * Resolution;
			}

            return newValue;
        }

		/// <summary>
		/// This method return the display value of the given object
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
        public override string GetDisplayValue(object value)
        {
            // The cast requires a boxed double, and any other type throws.
            var doubleWithUnit = new ValueWithUnit((double)value, UnitType, 0);
            if (ZeroCaption != string.Empty)
            {
                doubleWithUnit.ZeroDisplayFormat = ZeroCaption;
                doubleWithUnit.ZeroUnitDisplayFormat = string.Empty;
            }
            doubleWithUnit.NegativeDisplayFormat = NegativeCaption + doubleWithUnit.NegativeDisplayFormat;
            doubleWithUnit.PositiveDisplayFormat = PositiveCaption + doubleWithUnit.PositiveDisplayFormat;
            return doubleWithUnit.FormatValue();
        }
    }
}
