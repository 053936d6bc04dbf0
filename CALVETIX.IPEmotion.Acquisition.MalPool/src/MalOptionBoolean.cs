using System;
using CALVETIX.IPEmotion.Acquisition.MalPool.Properties;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Option node of type "Boolean".
	/// </summary>
	public class MalOptionBoolean : MalOption
	{
		/// <summary>
		/// The default value for a newly created option.
		/// </summary>
		private const bool defaultValueDefault = true;

		/// <summary>
		/// The type of this option.
		/// </summary>
		public override MalOptionType OptionType { get { return MalOptionType.BOOLEAN; } }

		/// <summary>
		/// Gets or sets initial value which can be null.
		/// </summary>
		public override object InitValue
		{
			// A newly created option reads true until an init value is stored.
			get { return GetValue(PARAMETER_INIT_VALUE, defaultValueDefault); }
			set
			{
				bool paramValue;
				// Unparsable input is ignored silently and the previous init value stays.
				if (bool.TryParse(value.ToString(), out paramValue))
				{
					ChangeValue(PARAMETER_INIT_VALUE, paramValue);
				}
			}
		}

		/// <summary>
		/// Gets a checked value for boolean option.
		/// </summary>
		/// <param name="value">The value to check.</param>
		/// <param name="errorDescription">The error description (set if the result value is null).</param>
		/// <returns>
		/// A value meeting the boundary limits.
		/// </returns>
		public override object GetCheckedValue(object value, ref string errorDescription)
		{
			bool newValue;
			// Parsing goes through text, so both a bool and the strings "True"/"false" pass; "1"
			// or "yes" do not.
			if (!Boolean.TryParse(value.ToString(), out newValue))
			{
				errorDescription = Resources.VALUE_INVALID_FORMAT;
				return null;
			}

			return newValue;
		}
	}
}
