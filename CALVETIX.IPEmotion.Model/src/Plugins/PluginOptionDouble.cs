using System;
using System.Globalization;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Model.Plugins;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginOptionDouble class definition
	/// It inherits from PluginOption
	/// </summary>
    public class PluginOptionDouble : PluginOption
    {
		/// <summary>
		/// the minimum value parameter as text
		/// </summary>
        public const string PARAMETER_MIN_VALUE = "minValue";

		/// <summary>
		/// the maximum value parameter as text
		/// </summary>
		public const string PARAMETER_MAX_VALUE = "maxValue";

		/// <summary>
		/// the resulution parameter as text
		/// </summary>
		public const string PARAMETER_RESOLUTION = "resolution";

		/// <summary>
		/// the option type
		/// </summary>
        public override PluginOptionType OptionType
        {
            get
            {
                return PluginOptionType.DOUBLE;
            }
        }

		/// <summary>
		/// This method returns the init value as object
		/// </summary>
		/// <value></value>
        public override object InitValue
        {
            get
            {
                // When no init value is stored, MinValue is returned, which is double.MinValue if
                // no minimum is set either.
                return (double)GetValue(PARAMETER_INIT_VALUE, MinValue);
            }
            set
            {
                double init;
                // parse string for double values
                if (double.TryParse(value.ToString(), out init))
                {
                    ChangeValue(PARAMETER_INIT_VALUE, init);
                }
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
            double newValue;
            if (!double.TryParse(value.ToString(), out newValue))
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
                errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
                return null;
            }
            // check resolution
            if (Resolution > 0)
            {
                // IEEERemainder gives the distance to the nearest multiple. With resolution 0.5,
                // 2.5 passes (0) and 2.7 fails (0.2).
                if (System.Math.Abs(System.Math.IEEERemainder(newValue, Resolution)) > 0.001)
                {
                    errorDescription = string.Format(Resources.VALUE_RESOLUTION, Resolution);
                    return null;
                }

                // The value is snapped to the exact multiple, which removes the small error that
                // the 0.001 tolerance allows.
                double rnd = System.Math.Round(newValue / Resolution);
                newValue = rnd * Resolution;
            }
            return newValue;
        }

		/// <summary>
		/// This method returns the invariant culture string of the given setting
		/// </summary>
		/// <param name="settings"></param>
		/// <returns></returns>
		public override string GetMemberValueAsInvariantCultureString(PluginDescriptionSettings settings)
		{
			return (System.Convert.ToDouble(GetMemberValue(settings))).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// This method sets the member value from the invariant culture string
		/// </summary>
		/// <param name="settings"></param>
		/// <param name="newValue"></param>
		public override void SetMemberValueFromInvariantCultureString(PluginDescriptionSettings settings, object newValue)
		{
			double d;
			string s = newValue.ToString();
			// Invariant culture is tried first, then the current culture. Text that neither can
			// parse is silently ignored.
			if(!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)
				&& !double.TryParse(s, out d)) // try default culture if invariant could not be parsed
			{
				return;
			}

			SetMemberValue(settings, d);
		}

		/// <summary>
		/// This method returns the minimum value as double
		/// </summary>
		/// <value></value>
        public double MinValue
        {
            get
            {
                // With no stored limits, the range covers the full double range.
                return (double)GetValue(PARAMETER_MIN_VALUE, double.MinValue);
            }
            set
            {
                ChangeValue(PARAMETER_MIN_VALUE, value);
            }
        }

		/// <summary>
		/// This method returns the maximum value as double
		/// </summary>
		/// <value></value>
        public double MaxValue
        {
            get
            {
                return (double)GetValue(PARAMETER_MAX_VALUE, double.MaxValue);
            }
            set
            {
                ChangeValue(PARAMETER_MAX_VALUE, value);
            }
        }

		/// <summary>
		/// This method returns the resolution as double
		/// </summary>
		/// <value></value>
        public double Resolution
        {
            get
            {
                return (double)GetValue(PARAMETER_RESOLUTION, 0.0);
            }
            set
            {
                ChangeValue(PARAMETER_RESOLUTION, value);
            }
        }
    }
}
