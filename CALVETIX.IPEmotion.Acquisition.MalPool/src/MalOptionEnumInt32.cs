using System;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Option node of type "Enum".
	/// This class has the same constraints as <see cref="MalOptionInt32" />.
	/// </summary>
	public class MalOptionEnumInt32 : MalOptionInt32
	{
		/// <summary>
		/// The type of this option.
		/// </summary>
		public override MalOptionType OptionType { get { return MalOptionType.ENUM_INT32; } }

		/// <summary>
		/// Gets a checked Enum value (returns either the enum name or the number's value).
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <param name="errorDescription">The error description (set if the result value is null).</param>
		/// <returns>
		/// An Int32 value meeting the boundary limits.
		/// </returns>
		public override object GetCheckedValue(object value, ref string errorDescription)
		{
			// Three input forms are handled: a boxed Int32, a caption or number string, and any
			// other object parsed via its text.
			Int32 valueInt32 = 0;
			if (value is Int32)
			{
				valueInt32 = (Int32)value;
			}
			else if (value is String)
			{
				String strVal = (value as String);
				// ValueList is dereferenced here without a null check, so string input requires a
				// value list.
				foreach (MalValue paramValue in ValueList)
				{
					// A caption match returns the list entry's value directly, skipping the later
					// value check.
					if (strVal == paramValue.Caption)
					{
						return paramValue.Value;
					}
				}
				if (!Int32.TryParse(value.ToString(), out valueInt32))
				{
					Int64 value64;
					if (Int64.TryParse(value.ToString(), out value64))
					{
						errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
					}
					else
					{
						errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
					}
					return null;
				}
			}
			else if (!Int32.TryParse(value.ToString(), out valueInt32))
			{
				// A non-Int32, non-string input is traced as a warning before the error is
				// reported.
				IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.CONFIGURATION, "CONFIGURATION", "GetCheckedValue of wrong type");
				Int64 value64;
				if (Int64.TryParse(value.ToString(), out value64))
				{
					errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
				}
				else
				{
					errorDescription = Properties.Resources.VALUE_INVALID_FORMAT;
				}
				return null;
			}

			// Numeric input is accepted only if it appears in the value list.
			if (ValueList != null)
			{
				foreach (MalValue paramValue in ValueList)
				{
					if (valueInt32 == (int)paramValue.Value)
					{
						return valueInt32;
					}
				}
				errorDescription = String.Format(Properties.Resources.VALUE_NOT_AVAILABLE);
				return null;
			}

			// Without a value list no numeric value is accepted, unlike the Int32 base which falls
			// back to min/max.
			return null;
		}

		/// <summary>
		/// Gets the realtime value as displayable string content considering enum values where a description exists.
		/// Also handles Double with same mechanism.
		/// </summary>
		/// <param name="value">The value to display.</param>
		/// <returns>The display value (independently via culture).</returns>
		public override String GetDisplayValue(Object value)
		{
			// Without a value list nothing can be named, so an empty string is shown.
			if (ValueList == null) return String.Empty;

			foreach (MalValue paramValue in ValueList)
			{
				// Compared as text so that boxed values of different numeric types can still
				// match, e.g. a double 2 against an Int32 2 both print "2".
				if (value.ToString() == paramValue.Value.ToString())
				{
					return paramValue.Caption;
				}
			}
			return String.Empty;
		}

		/// <summary>
		/// Gets the display value from a <see cref="MalValue"/>.
		/// This method is a quicker variant of <see cref="GetDisplayValue(Object)"/> when the display value is only set to the value's caption.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public override String GetDisplayValue(MalValue value)
		{
			// Skips the list search since the entry already carries its caption.
			return value.Caption;
		}
	}
}
