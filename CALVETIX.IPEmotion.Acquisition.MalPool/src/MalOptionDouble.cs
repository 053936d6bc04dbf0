using System;
using System.Globalization;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Option node of type "Double".
	/// <br/>
	/// During acquisition values are in range of min and max value with clipping and by rounding to resolution.
	/// </summary>
	public class MalOptionDouble : MalOption
	{
		/// <summary>
		/// Parameter name for common minimum value parameter.
		/// </summary>
		public const string PARAMETER_MIN_VALUE = "minValue";

		/// <summary>
		/// Parameter name for common maximum value parameter.
		/// </summary>
		public const string PARAMETER_MAX_VALUE = "maxValue";

		/// <summary>
		/// Parameter name for common resolution parameter.
		/// </summary>
		public const string PARAMETER_RESOLUTION = "resolution";

		/// <summary>
		/// The type of this option.
		/// </summary>
		public override MalOptionType OptionType { get { return MalOptionType.DOUBLE; } }

		/// <summary>
		/// Gets or sets initial value which can be null
		/// and must be in the range of the current min and max value.
		/// Data type is Double.
		/// </summary>
		public override object InitValue
		{
			// Falls back to MinValue, which is Double.MinValue when no minimum is set.
			get { return (double)GetValue(PARAMETER_INIT_VALUE, MinValue); }
			set
			{
				double paramValue;
				// Parses with the current culture, so a dot or comma decimal depends on the system
				// settings.
				if (Double.TryParse(value.ToString(), out paramValue))
				{
					ChangeValue(PARAMETER_INIT_VALUE, paramValue);
				}
			}
		}

		/// <summary>
		/// Gets a checked Double value (checks value list, min, max and resolution).
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <param name="errorDescription">The error description (set if the result value is null).</param>
		/// <returns>
		/// A value meeting the boundary limits.
		/// </returns>
		public override object GetCheckedValue(object value, ref string errorDescription)
		{
			double newValue;
			// Current-culture parsing: under a comma-decimal culture "1.5" parses differently than
			// intended or fails.
			if (!Double.TryParse(value.ToString(), out newValue))
			{
				errorDescription = Resources.VALUE_INVALID_FORMAT;
				return null;
			}
			if (ValueList != null)
			{
				foreach (MalValue paramValue in ValueList)
				{
					// Exact floating-point equality; a list entry 0.1 is matched only by input
					// parsing to the identical double.
					if (newValue == (double)paramValue.Value)
					{
						return newValue;
					}
				}
				errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
				return null;
			}

			if (newValue < MinValue || newValue > MaxValue)
			{
				errorDescription = String.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
				return null;
			}

			if (Resolution > 0)
			{
				// Check resolution by modulo division near to zero.
				if (Math.Abs(Math.IEEERemainder(newValue, Resolution)) > 0.001)
				{
					errorDescription = String.Format(Resources.VALUE_RESOLUTION, Resolution);
					return null;
				}
				// Snapping to the nearest multiple removes the small drift the 0.001 tolerance
				// lets through, e.g. 11.7500000001 becomes 47 × 0.25 = 11.75.
				newValue = Math.Round(newValue / Resolution);
				newValue *= Resolution; // Will all get rid of cop. errors as 11.7500000001
			}

			return newValue;
		}

		/// <summary>
		/// Uses the <see cref="F:CultureInfo.InvariantCulture"/> for number to string conversion.
		/// </summary>
		/// <param name="settings">The options settings to get the actual value from. Never <c>null</c>.</param>
		/// <returns>
		/// <inheritdoc/>
		/// </returns>
		public override string GetMemberValueAsInvariantCultureString(MalOptionsSettings settings)
		{
			// Invariant culture keeps the exported text culture-independent, e.g. 1.5 is always
			// "1.5".
			return Convert.ToDouble(GetMemberValue(settings)).ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Uses the <see cref="F:CultureInfo.InvariantCulture"/> for number string to number conversion.
		/// </summary>
		/// <param name="settings">The options settings to set the value from. Never <c>null</c>.</param>
		/// <param name="newValue"><inheritdoc/></param>
		public override void SetMemberValueFromInvariantCultureString(MalOptionsSettings settings, object newValue)
		{
			double doubleVal;
			string stringVal = newValue.ToString();      // Since double.Parse(null) results in cryptic system exceptions.
			// Tries invariant culture first, then falls back to the current culture for text
			// written with local separators.
			if (!double.TryParse(stringVal, NumberStyles.Float, CultureInfo.InvariantCulture, out doubleVal) &&		// InvariantCulture as then the values at import and export are never touched
				!double.TryParse(stringVal, out doubleVal))                                                          // and won't become cop'ed.
			{
				// The value seems to be corrupt, but due to permissive convention irrevocably silent skip it now (est. since R-7-0-4).
				return;
			}

			// Parsed input still passes through the full check, so range and resolution rules
			// apply to imported text.
			SetMemberValue(settings, doubleVal);
		}

		/// <summary>
		/// Gets or sets the minimum value a double option can have.
		/// If the <see cref="MalOption.InitValue"/> was not set this value is used.
		/// </summary>
		public double MinValue
		{
			get { return (double)GetValue(PARAMETER_MIN_VALUE, Double.MinValue); }
			set { ChangeValue(PARAMETER_MIN_VALUE, value); }
		}

		/// <summary>
		/// Gets or sets the maximum value a double option can have.
		/// </summary>
		public double MaxValue
		{
			get { return (double)GetValue(PARAMETER_MAX_VALUE, Double.MaxValue); }
			set { ChangeValue(PARAMETER_MAX_VALUE, value); }
		}

		/// <summary>
		/// Gets or sets a value the parameter is dividable by.
		/// A value less than or equal to 0 disables the resolution check in GetCheckedValue.
		/// </summary>
		public double Resolution
		{
			// Default 0 disables the resolution check and rounding.
			get { return (double)GetValue(PARAMETER_RESOLUTION, 0.0); }
			set { ChangeValue(PARAMETER_RESOLUTION, value); }
		}
	}
}
