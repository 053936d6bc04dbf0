using System;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Option node of type "UInt32" (unsigned integer, 4 byte).
	/// <br/>
	/// During acquisition values are in range of min and max value with clipping.
	/// </summary>
	public class MalOptionUInt32 : MalOption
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
		public override MalOptionType OptionType { get { return MalOptionType.UINT32; } }

		/// <summary>
		/// Gets or sets initial value which can be null
		/// and must be in the range of the current min and max value.
		/// Data type is UInt32.
		/// </summary>
		public override object InitValue
		{
			// Falls back to MinValue, which defaults to 0 for this type.
			get { return GetValue(PARAMETER_INIT_VALUE, MinValue); }
			set
			{
				UInt32 paramValue;
				if (UInt32.TryParse(value.ToString(), out paramValue))
				{
					ChangeValue(PARAMETER_INIT_VALUE, paramValue);
				}
			}
		}

		/// <summary>
		/// Gets a checked UInt32 value.
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <param name="errorDescription">The error description (set if the result value is null).</param>
		/// <returns>
		/// A value meeting the boundary limits.
		/// </returns>
		public override object GetCheckedValue(object value, ref string errorDescription)
		{
			UInt32 newValue;
			ulong value64;
			// Negative numbers fail UInt32 and UInt64 parsing alike, so they get a format error
			// rather than out of range.
			if (!UInt32.TryParse(value.ToString(), out newValue))
			{
				// Fits UInt64 but not UInt32: too large, e.g. "5000000000" reports out of range.
				if (UInt64.TryParse(value.ToString(), out value64))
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
			if (ValueList != null)
			{
				foreach (MalValue paramValue in ValueList)
				{
					// The cast assumes list entries hold boxed UInt32 values; other types throw
					// here.
					if (newValue == (UInt32)paramValue.Value)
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
		/// If the <see cref="MalOption.InitValue"/> was not set this value is used.
		/// </summary>
		public UInt32 MinValue
		{
			// The cast to UInt32 is needed so the boxed default matches the later unbox.
			get { return (UInt32)GetValue(PARAMETER_MIN_VALUE, (UInt32)0); }
			set { ChangeValue(PARAMETER_MIN_VALUE, value); }
		}

		/// <summary>
		/// Gets or sets the maximum value an int option can have.
		/// </summary>
		public UInt32 MaxValue
		{
			get { return GetValue(PARAMETER_MAX_VALUE, UInt32.MaxValue); }
			set { ChangeValue(PARAMETER_MAX_VALUE, value); }
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public MalOptionUInt32()
			: base()
		{
		}
	}
}
