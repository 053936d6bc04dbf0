using System;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Option node of type "Int32" (signed integer, 4 byte).
	/// <para>
	/// During acquisition values are in range of min and max value with clipping.
	/// </para>
	/// </summary>
	public class MalOptionInt32 : MalOption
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
		/// The type of this option.
		/// </summary>
		public override MalOptionType OptionType { get { return MalOptionType.INT32; } }

		/// <summary>
		/// Gets or sets initial value which can be null
		/// and must be in the range of the current min and max value.
		/// Data type is Int32.
		/// </summary>
		public override object InitValue
		{
			// Without a stored init value the minimum is used, which is Int32.MinValue when no
			// minimum is set either.
			get { return GetValue(PARAMETER_INIT_VALUE, MinValue); }
			set
			{
				int paramValue;
				// Input that does not parse as Int32 is ignored, leaving the previous init value.
				if (Int32.TryParse(value.ToString(), out paramValue))
				{
					ChangeValue(PARAMETER_INIT_VALUE, paramValue);
				}
			}
		}

		/// <summary>
		/// Gets a checked Int32 value.
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <param name="errorDescription">The error description (set if the result value is null).</param>
		/// <returns>
		/// A value meeting the boundary limits.
		/// </returns>
		public override object GetCheckedValue(object value, ref string errorDescription)
		{
			int newValue;
			long value64;
			// Parsing via ToString accepts both numbers and numeric text in the current culture.
			if (!Int32.TryParse(value.ToString(), out newValue))
			{
				// A value that fits Int64 but not Int32 is a number out of range, so it gets a
				// range or availability message instead of a format error; e.g. "3000000000"
				// reports out of range.
				if (Int64.TryParse(value.ToString(), out value64))
				{
					if (ValueList != null)
					{
						errorDescription = String.Format(Resources.VALUE_NOT_AVAILABLE);
					}
					else
					{
						errorDescription = String.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
					}
				}
				else
				{
					errorDescription = Resources.VALUE_INVALID_FORMAT;
				}
				return null;
			}

			// When a value list exists it replaces the min/max check entirely; only listed values
			// are accepted.
			if (ValueList != null)
			{
				foreach (MalValue paramValue in ValueList)
				{
					// The cast assumes every list entry holds a boxed Int32; any other entry type
					// throws here.
					if (newValue == (int)paramValue.Value)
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

			return newValue;
		}

		/// <summary>
		/// Gets or sets the minimum value an int option can have.
		/// If the <see cref="InitValue"/> was not set this value is used.
		/// </summary>
		public int MinValue
		{
			// Default is Int32.MinValue, so an unconfigured option accepts the full Int32 range.
			get { return GetValue(PARAMETER_MIN_VALUE, Int32.MinValue); }
			set { ChangeValue(PARAMETER_MIN_VALUE, value); }
		}

		/// <summary>
		/// Gets or sets the maximum value an int option can have.
		/// </summary>
		public int MaxValue
		{
			get { return GetValue(PARAMETER_MAX_VALUE, Int32.MaxValue); }
			set { ChangeValue(PARAMETER_MAX_VALUE, value); }
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public MalOptionInt32()
			: base()
		{
		}
	}
}
