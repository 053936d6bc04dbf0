using System;
using System.ComponentModel;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model.Properties;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginOption class definition
	/// </summary>
    public abstract class PluginOption : PluginObject
    {
		/// <summary>
		/// the parameter caption text
		/// </summary>
        public const string PARAMETER_CAPTION = "caption";

		/// <summary>
		/// the parameter description text
		/// </summary>
		public const string PARAMETER_DESCRIPTION = "description";

		/// <summary>
		/// the parameter configuration text
		/// </summary>
		public const string PARAMETER_CONFIGURATION = "configuration";

		/// <summary>
		/// the parameter init value text
		/// </summary>
		public const string PARAMETER_INIT_VALUE = "initValue";

		/// <summary>
		/// the option type
		/// </summary>
        public virtual PluginOptionType OptionType
        {
            get { return PluginOptionType.UNDEFINED; }
        }

		/// <summary>
		/// returns the option type as string
		/// </summary>
		/// <value></value>
	    public string OptionTypeString
	    {
		    get { return OptionType.ToString(); }
	    }

		/// <summary>
		/// This method returns the caption of the PluginOption
		/// </summary>
		/// <value></value>
        public string Caption
        {
            get { return (string)GetValue(PARAMETER_CAPTION, string.Empty); }
            set { ChangeValue(PARAMETER_CAPTION, value); }
        }

		/// <summary>
		/// This method returns the description 
		/// </summary>
		/// <value></value>
        public string Description
        {
            get { return (string)GetValue(PARAMETER_DESCRIPTION, string.Empty); }
            set { ChangeValue(PARAMETER_DESCRIPTION, value); }
        }

		/// <summary>
		/// This method returns if the option is configurable by the plugin
		/// </summary>
		/// <value></value>
        public bool Configuration
        {
            get { return (bool)GetValue(PARAMETER_CONFIGURATION, false); }
            set { ChangeValue(PARAMETER_CONFIGURATION, value); }
        }

		/// <summary>
		/// This method returns the value list of the option
		/// </summary>
		/// <value></value>
        public PluginValueList ValueList
        {
            get
            {
                // search child with valueList
                foreach (var child in ChildList)
                {
                    if (child is PluginValueList)
                    {
                        return child as PluginValueList;
                    }
                }
                return null;
            }
            set
            {
                // Any list that is already attached is removed first, so this setter never leaves
                // two value lists on the option.
                if (ValueList != null)
                {
                    ChildList.Remove(ValueList);
                }
                if (value != null)
                {
                    AddChild(value);
                }
            }
        }

		/// <summary>
		/// This method returns the init value of the option
		/// </summary>
		/// <value></value>
        public virtual object InitValue 
        {
            get { return null; }
            set { }
        }

		/// <summary>
		/// This method sets the init value
		/// </summary>
		/// <param name="malDescription"></param>
		/// <exception cref="ParameterValueInvalidException"></exception>
		public virtual void SetInitValue(ParamObject malDescription)
        {
			// An init value that fails this option's own check throws, so nothing is written to
			// malDescription.
			string errorDescription = string.Empty;
			var newValueP = GetCheckedValue(InitValue, ref errorDescription);
			if(newValueP == null)
			{
				throw new ParameterValueInvalidException(errorDescription);
			}

			malDescription.SetValue(Name, newValueP);
        }

		/// <summary>
		/// This method returns the member value of the given settings
		/// </summary>
		/// <param name="settings"></param>
		/// <returns></returns>
		public virtual object GetMemberValue(PluginDescriptionSettings settings)
        {
            // If the settings have no entry for this option, the option's init value is returned.
            return settings.GetValue(Name, InitValue);
        }

		/// <summary>
		/// This method sets the value of the given setting
		/// </summary>
		/// <param name="settings"></param>
		/// <param name="newValue"></param>
		/// <exception cref="ParameterValueInvalidException"></exception>
		public virtual void SetMemberValue(PluginDescriptionSettings settings, object newValue)
        {
			string errorDescription = string.Empty;
			// newValue is replaced by the checked, converted value before it is stored.
			if ((newValue = GetCheckedValue(newValue, ref errorDescription)) == null)
			{
				throw new ParameterValueInvalidException(errorDescription);
			}
			settings.SetOrAddValue(Name, newValue);
        }

		/// <summary>
		/// This method checkes if the given value is invalid
		/// </summary>
		/// <param name="value"></param>
		/// <param name="errorDescription"></param>
		/// <returns></returns>
		public virtual object GetCheckedValue(object value, ref string errorDescription)
        {
            // The base class accepts nothing. Subclasses must override this, or every set throws.
            return null;
        }

		/// <summary>
		/// This method returns the display value of the given value
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public virtual string GetDisplayValue(object value)
        {
            // A null value throws here.
            return value.ToString();
        }

		/// <summary>
		/// This method returns the display value of the given plugin
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public virtual string GetDisplayValue(PluginValue value)
        {
            return  GetDisplayValue(value.Value);
        }

		/// <summary>
		/// This method return the member value as string by using the given settings
		/// </summary>
		/// <param name="settings"></param>
		/// <returns></returns>
		public virtual string GetMemberValueAsInvariantCultureString(PluginDescriptionSettings settings)
		{
			return GetMemberValue(settings).ToString();
		}

		/// <summary>
		/// This method sets the member value from the invariant culture string
		/// </summary>
		/// <param name="settings"></param>
		/// <param name="newValue"></param>
		public virtual void SetMemberValueFromInvariantCultureString(PluginDescriptionSettings settings, object newValue)
		{
			SetMemberValue(settings, newValue);
		}

		/// <summary>
		/// This method returns the value info as string
		/// </summary>
		/// <value></value>
        public string ValueListInfo 
        { 
            get
            {
                if (ValueList == null)
                {
                    return "NotAvailable";
                }
                // The count is of the list's direct children.
                return string.Format("{0} entries", ValueList.ChildList.Count);
            }
        }

		/// <summary>
		/// checkes if the option type is an enumeration
		/// </summary>
		/// <param name="optionType"></param>
		/// <returns></returns>
        public static bool IsEnumType(PluginOptionType optionType)
        {
            return (optionType == PluginOptionType.ENUM_INT32);
        }
    }
}
