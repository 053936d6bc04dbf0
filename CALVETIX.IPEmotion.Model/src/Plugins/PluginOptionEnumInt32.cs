using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Model.Plugins;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginOptionEnumInt32 class definition
	/// It inherits from PluginOptionInt32
	/// </summary>
    public class PluginOptionEnumInt32 : PluginOptionInt32
    {
		/// <summary>
		/// the option type
		/// </summary>
        public override PluginOptionType OptionType
        {
            get
            {
                return PluginOptionType.ENUM_INT32;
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
            int newValue;
            // A boxed int skips all caption handling.
            if (value is int)
            {
                newValue = (int) value; 
            }
			else if (value is string) // make sure any culture string is checked correctly - {no: ERROR, NO: ERROR}
			{
				string valStr = value as string;
				// A string equal to a caption returns that entry's stored value directly. Captions
				// are compared case-sensitively.
				foreach (PluginValue val in ValueList)
				{
					if (valStr == val.Caption)
					{
						return val.Value;
					}
				}

				// A number that fits long but not int gets "not available" rather than "invalid
				// format".
				if (!int.TryParse(value.ToString(), out newValue)) // value is no enum value, type given indexed instead of as string
				{
					// check if value is integer -> error..
					long newLongValue;
					if (long.TryParse(value.ToString(), out newLongValue))
					{
						errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
					}
					else
					{
						errorDescription = Resources.VALUE_INVALID_FORMAT;
					}
					return null;
				}
			}
            else if (!int.TryParse(value.ToString(), out newValue))
            {
                IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Typical, "CONFIGURATION", "GetCheckedValue of wrong type");
                // check if value is integer -> error..
                long newLongValue;
                if (long.TryParse(value.ToString(), out newLongValue))
                {
                    errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                }
                else
                {
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                }
                return null;
            }
            // enum is checked for valid values
            if (ValueList != null)
            {
                foreach (PluginValue val in ValueList)
                {
                    if (newValue == (int)val.Value)
                    {
                        return newValue;
                    }
                }

                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }
            // enum without valueList is invalid
            return null;
        }

		/// <summary>
		/// This method returns the display value of the given object
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
        public override string GetDisplayValue(object value)
        {
            if (ValueList == null)
            {
                return string.Empty;
            }
            // find value in valie list and return caption
            foreach (PluginValue val in ValueList)
            {
                // Values are compared as text, so an int and a string of the same number match.
                if (value.ToString() == val.Value.ToString())
                {
                    return val.Caption;
                }
            }
            return string.Empty;
        }

		/// <summary>
		/// This method returns the display value of the given plugin
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public override string GetDisplayValue(PluginValue value)
        {
            return value.Caption;
        }
    }
}
