using System;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Option node of type "Value_with_Unit".
	/// This class has the same constraints as <see cref="MalOptionDouble"/>.
	/// </summary>
	public class MalOptionValueWithUnit : MalOptionDouble
	{
		/// <summary>
		/// Parameter name for common unit type parameter.
		/// </summary>
		public const string PARAMETER_UNIT_TYPE = "unitType";

		/// <summary>
		/// Parameter name for common zero fixed caption parameter.
		/// </summary>
		public const string PARAMETER_ZERO_CAPTION = "zeroCaption";

		/// <summary>
		/// Parameter name for common negative value fixed caption parameter.
		/// </summary>
		public const string PARAMETER_NEGATIVE_CAPTION = "negativeCaption";

		/// <summary>
		/// Parameter name for common positive value fixed caption parameter.
		/// </summary>
		public const string PARAMETER_POSITIVE_CAPTION = "positiveCaption";

		/// <summary>
		/// Gets or sets the physical unit this number should be interpreted.
		/// Each setting is the Id of a specific type in <see cref="PhysicalDimensionTypes"/>.
		/// </summary>
		public PhysicalDimensionTypes UnitType
		{
			// Without a stored unit type the value is UNKNOWN (65535).
			get { return (PhysicalDimensionTypes)GetValue(PARAMETER_UNIT_TYPE, PhysicalDimensionTypes.UNKNOWN); }
			set { ChangeValue(PARAMETER_UNIT_TYPE, (Int32)value); }
		}

		/// <summary>
		/// Supplies a caption shown instead of the formatted value for a zero value.
		/// An empty string is the default setting.
		/// </summary>
		public string ZeroCaption
		{
			get { return GetValue(PARAMETER_ZERO_CAPTION, String.Empty); }
			set { ChangeValue(PARAMETER_ZERO_CAPTION, value); }
		}

		/// <summary>
		/// Supplies a caption prefixed to the display format of negative values.
		/// An empty string is the default setting.
		/// </summary>
		public string NegativeCaption
		{
			get { return GetValue(PARAMETER_NEGATIVE_CAPTION, String.Empty); }
			set { ChangeValue(PARAMETER_NEGATIVE_CAPTION, value); }
		}

		/// <summary>
		/// Supplies a caption prefixed to the display format of positive values.
		/// An empty string is the default setting.
		/// </summary>
		public string PositiveCaption
		{
			get { return GetValue(PARAMETER_POSITIVE_CAPTION, String.Empty); }
			set { ChangeValue(PARAMETER_POSITIVE_CAPTION, value); }
		}

		/// <summary>
		/// Option type = VALUE_WITH_UNIT.
		/// </summary>
		public override MalOptionType OptionType
		{
			get { return MalOptionType.VALUE_WITH_UNIT; }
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
			// Built only as a parser and formatter; the initial value 0 is replaced by the
			// extraction below.
			ValueWithUnit valWithUnit = new ValueWithUnit(0, UnitType, 0);

			// Applying the same captions as GetDisplayValue lets text produced for display be
			// parsed back.
			if (ZeroCaption != string.Empty)
			{
				valWithUnit.ZeroDisplayFormat = ZeroCaption;
				valWithUnit.ZeroUnitDisplayFormat = string.Empty;
			}

			// Captions are prepended to the existing formats, so the numeric part of the format is
			// kept.
			valWithUnit.NegativeDisplayFormat = NegativeCaption + valWithUnit.NegativeDisplayFormat;
			valWithUnit.PositiveDisplayFormat = PositiveCaption + valWithUnit.PositiveDisplayFormat;

			// Parsing goes through the text form, so plain numbers and unit-bearing display
			// strings are handled the same way; NaN signals failure.
			double newValue = valWithUnit.ExtractValue(value.ToString());
			if (Double.IsNaN(newValue))
			{
				errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
				return null;
			}
			if (ValueList != null)
			{
				foreach (MalValue paramValue in ValueList)
				{
					if (newValue == (double)paramValue.Value)
					{
						return newValue;
					}
				}
				errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
				return null;
			}

			if (newValue < MinValue || newValue > MaxValue)
			{
				// The shared formatter is reused so the range message shows limits with unit and
				// captions, like the displayed values.
				valWithUnit.Value = MinValue;
				String sMinVal = valWithUnit.FormatValue();

				valWithUnit.Value = MaxValue;
				String sMaxVal = valWithUnit.FormatValue();

				errorDescription = String.Format(Properties.Resources.VALUE_OUT_OF_RANGE, sMinVal, sMaxVal);
				return null;
			}

			if (Resolution > 0)
			{
				// Check resolution by modulo division near to zero.
				if (Math.Abs(Math.IEEERemainder(newValue, Resolution)) > 0.001)
				{
					// Resolution is shown in the option's unit so the message matches what the
					// user sees.
					errorDescription = String.Format(Properties.Resources.VALUE_RESOLUTION,
						UnitConverter.PhysicalValueToDisplayString(Resolution, UnitType));
					return null;
				}
				newValue = Math.Round(newValue / Resolution);
				newValue *= Resolution; // Will all get rid of cop. errors as 11.7500000001
			}

			return newValue;
		}

		/// <summary>
		/// Gets the realtime value as displayable string content considering the physical unit and the captions.
		/// </summary>
		/// <param name="value">The value to display.</param>
		/// <returns>The display value.</returns>
		public override String GetDisplayValue(Object value)
		{
			// The direct cast requires a boxed double; other numeric types throw here.
			ValueWithUnit valWithUnit = new ValueWithUnit((double)value, UnitType, 0);

			if (ZeroCaption != string.Empty)
			{
				valWithUnit.ZeroDisplayFormat = ZeroCaption;
				valWithUnit.ZeroUnitDisplayFormat = string.Empty;
			}

			valWithUnit.NegativeDisplayFormat = NegativeCaption + valWithUnit.NegativeDisplayFormat;
			valWithUnit.PositiveDisplayFormat = PositiveCaption + valWithUnit.PositiveDisplayFormat;

			return valWithUnit.FormatValue();
		}
	}
}
