using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model.Properties;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginOptionString class definition
	/// It inherits from PluginOption
	/// </summary>
    public class PluginOptionString : PluginOption
    {
		/// <summary>
		/// the minimum char parameter as text
		/// </summary>
		public const string PARAMETER_MIN_CHAR = "minChar";

		/// <summary>
		/// the maximum char parameter as text
		/// </summary>
		public const string PARAMETER_MAX_CHAR = "maxChar";

		/// <summary>
		/// the maximum string lenght
		/// </summary>
		public const int MAX_STRING_LENGTH = 256; // limited because of some internal algorithms...

		/// <summary>
		/// the option type
		/// </summary>
        public override PluginOptionType OptionType
        {
            get
            {
                return PluginOptionType.STRING;
            }
        }

		/// <summary>
		/// This method returns the init value of the instance as object
		/// </summary>
		/// <value></value>
        public override object InitValue
        {
            get
            {
                // When no init value is stored, the default is an empty string.
                return GetValue(PARAMETER_INIT_VALUE, string.Empty);
            }
            set
            {
                // Any value is stored as its ToString text. A null value throws.
                ChangeValue(PARAMETER_INIT_VALUE, value.ToString());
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
            // Both bounds are inclusive. With the defaults, 0 to 256 characters are accepted.
            string newString = value.ToString();
            if (newString.Length < MinChar)
            {
                errorDescription = string.Format(Resources.VALUE_TOO_LESS_CHARACTERS, newString.Length, MinChar);
                return null;
            }
            if (newString.Length > MaxChar)
            {
                errorDescription = string.Format(Resources.VALUE_TOO_MANY_CHARACTERS, newString.Length, MaxChar);
                return null;
            }
            return newString;
        }

		/// <summary>
		/// This method returns the minimum char as int
		/// </summary>
		/// <value></value>
        public int MinChar
        {
            get
            {
                return (int)GetValue(PARAMETER_MIN_CHAR, 0);
            }
            set
            {
                ChangeValue(PARAMETER_MIN_CHAR, value);
            }
        }

		/// <summary>
		/// This method returns the maximum char as int
		/// </summary>
		/// <value></value>
        public int MaxChar
        {
            get
            {
                // If no maximum is stored, MAX_STRING_LENGTH is used.
                return (int)GetValue(PARAMETER_MAX_CHAR, MAX_STRING_LENGTH);
            }
            set
            {
                ChangeValue(PARAMETER_MAX_CHAR, value);
            }
        }
    }
}
