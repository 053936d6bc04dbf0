using System;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Model.Plugins;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginOptionUInt32 class definition
	/// It inherits from PluginOption
	/// </summary>
    public class PluginOptionUInt32 : PluginOption
    {
		/// <summary>
		/// the minimum value parameter as text
		/// </summary>
		public const string PARAMETER_MIN_VALUE = "minValue";

		/// <summary>
		/// the maximum value parameter as text
		/// </summary>
		public const string PARAMETER_MAX_VALUE = "maxValue";

		/// <summary>
		/// the option type
		/// </summary>
        public override PluginOptionType OptionType
        {
            get
            {
                return PluginOptionType.UINT32;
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
                // When no init value is stored, MinValue is returned, which is 0 if no minimum is
                // set.
                return (uint)GetValue(PARAMETER_INIT_VALUE, MinValue);
            }
            set
            {
                uint init;
                // parse string for uint values
                if (uint.TryParse(value.ToString(), out init))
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
            // check for values in ranges
            uint newValue;
            if (!uint.TryParse(value.ToString(), out newValue))
            {
                // check if value is integer -> value not available..
                ulong newLongValue;
                // A negative number fails both parses and is reported as an invalid format, not as
                // out of range.
                if (ulong.TryParse(value.ToString(), out newLongValue))
                {
                    if (ValueList != null) // in int with value list the only reasons for failure are no translations and wrong value
                    {
                        errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                    }
                    else
                    {
                        errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
                    }
                }
                else
                {
                    errorDescription = Resources.VALUE_INVALID_FORMAT;
                }
                return null;
            }
            // only given values possible
            if (ValueList != null)
            {
                foreach (PluginValue val in ValueList)
                {
                    if (newValue == (uint)val.Value)
                    {
                        return newValue;
                    }
                }
                errorDescription = string.Format(Resources.VALUE_NOT_AVAILABLE);
                return null;
            }
            // between min/max values
            if ((newValue < MinValue) || (newValue > MaxValue))
            {
                errorDescription = string.Format(Resources.VALUE_OUT_OF_RANGE, MinValue, MaxValue);
                return null;
            }
            return newValue;
        }

		/// <summary>
		/// This method returns the minimum value as uint
		/// </summary>
		/// <value></value>
        public uint MinValue
        {
            get 
            {
                return (uint)GetValue(PARAMETER_MIN_VALUE, UInt32.MinValue);
            }
            set
            {
                ChangeValue(PARAMETER_MIN_VALUE, value);
            }
        }

		/// <summary>
		/// This method returns the maximum value as uint
		/// </summary>
		/// <value></value>
        public uint MaxValue
        {
            get
            {
                return (uint)GetValue(PARAMETER_MAX_VALUE, UInt32.MaxValue);
            }
            set
            {
                ChangeValue(PARAMETER_MAX_VALUE, value);
            }
        }
    }
}
