using System;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Option node of type "String".
	/// Can be configured with min and max character count (in .NET character = 2 bytes).
	/// <br/>
	/// During acquisition values are in range of min and max character count.
	/// </summary>
	public class MalOptionString : MalOption
	{
		/// <summary>
		/// Parameter name for common minimum character count parameter.
		/// </summary>
		public const string PARAMETER_MIN_CHAR = "minChar";

		/// <summary>
		/// Parameter name for common maximum character count parameter.
		/// </summary>
		public const string PARAMETER_MAX_CHAR = "maxChar";

		/// <summary>
		/// The maximum string length defined to 256 chars shorter than the former 512 which was too large for (de- and) serialization.
		/// </summary>
		public const int MAX_STRING_LENGTH = 256;

		/// <summary>
		/// The type of this option.
		/// </summary>
		public override MalOptionType OptionType { get { return MalOptionType.STRING; } }

		/// <summary>
		/// Gets or sets initial value which can be null
		/// and must be in the range of the current min and max character count.
		/// </summary>
		public override object InitValue
		{
			// Stored as text, so any object assigned is converted via ToString, and a null
			// assignment throws there.
			get { return GetValue(PARAMETER_INIT_VALUE, String.Empty); }
			set { ChangeValue(PARAMETER_INIT_VALUE, value.ToString()); }
		}

		/// <summary>
		/// Gets the initial value (can be null).
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <param name="errorDescription">The error description (set if the result value is null).</param>
		/// <returns>
		/// A value meeting the boundary limits.
		/// <br/>
		/// This can be a modified value (e.g. round to resolution for double types).
		/// <br/>
		/// This can be a previous known valid value in case of wrong value format.
		/// <br/>
		/// This can be null if no boundary value could be returned (description is given in the errorDescription parameter).
		/// </returns>
		public override object GetCheckedValue(object value, ref string errorDescription)
		{
			// Any object is accepted and compared by its ToString length; a null value throws
			// here.
			String checkingValue = value.ToString();

			// Minimum is checked before maximum, so an option with MinChar greater than MaxChar
			// reports too few characters first.
			if (checkingValue.Length < MinChar)
			{
				errorDescription = String.Format(Resources.VALUE_TOO_LESS_CHARACTERS, checkingValue.Length, MinChar);
				return null;
			}
			else if (checkingValue.Length > MaxChar)
			{
				errorDescription = String.Format(Resources.VALUE_TOO_MANY_CHARACTERS, checkingValue.Length, MaxChar);
				return null;
			}

			// Returns the text form, so non-string input is stored as its string representation.
			return checkingValue;
		}

		/// <summary>
		/// Gets or sets the minimum character count a string option needs.
		/// </summary>
		public int MinChar
		{
			get { return GetValue(PARAMETER_MIN_CHAR, 0); }
			set { ChangeValue(PARAMETER_MIN_CHAR, value); }
		}

		/// <summary>
		/// Gets or sets the maximum character count a string option can have.
		/// </summary>
		public int MaxChar
		{
			// Without a configured maximum, strings are limited to 256 characters.
			get { return GetValue(PARAMETER_MAX_CHAR, MAX_STRING_LENGTH); }
			set { ChangeValue(PARAMETER_MAX_CHAR, value); }
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public MalOptionString()
			: base()
		{
		}
	}
}
