using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model.Properties;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginOptionBoolean class definition 
	/// It inherits from PluginOption
	/// </summary>
    public class PluginOptionBoolean : PluginOption
    {
		/// <summary>
		/// the default init value
		/// </summary>
        private const bool defaultValueDefault = true;

		/// <summary>
		/// the option type
		/// </summary>
        public override PluginOptionType OptionType
        {
            get
            {
                return PluginOptionType.BOOLEAN;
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
                // When no init value is stored, the default is true.
                return (bool)GetValue(PARAMETER_INIT_VALUE, defaultValueDefault);
            }
            set
            {
                bool init;
                // parse string for bool values
                if (bool.TryParse(value.ToString(), out init))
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
			// checks if value is bool
            bool newValue;
            // Only text that bool.TryParse accepts passes, for example "True" or "false". 0 and 1
            // are rejected.
            if (!bool.TryParse(value.ToString(), out newValue))
            {
                errorDescription = Resources.VALUE_INVALID_FORMAT;
                return null;
            }
            return newValue;
        }
    }
}
