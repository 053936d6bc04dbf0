using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.IPEmotion.Model.Properties;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginOptionExternal class definition
	/// It inherits from PluginOption
	/// </summary>
    public class PluginOptionExternal : PluginOption
    {
		/// <summary>
		/// the option type
		/// </summary>
        public override PluginOptionType OptionType
        {
            get { return PluginOptionType.EXTERNAL; }
        }

		/// <summary>
		/// This method checkes if the given value is valid
		/// </summary>
		/// <param name="value"></param>
		/// <param name="errorDescription"></param>
		/// <returns></returns>
        public override object GetCheckedValue(object value, ref string errorDescription)
        {
            // No check is made here. The value is passed on as it is.
            return value;
        }

		/// <summary>
		/// This method returns the member value of the given settings
		/// </summary>
		/// <param name="settings"></param>
		/// <returns></returns>
        public override object GetMemberValue(PluginDescriptionSettings settings)
        {
            // Without a MAL description nothing is read, and the setter below does nothing.
            if (settings.MalDescription == null)
            {
                return null;
            }
            // Reading and writing go to the MAL description's option getter and setter instead of
            // the settings store.
            return settings.MalDescription.CallOptionGetter(Name);
        }

		/// <summary>
		/// This method sets the value of the given setting
		/// </summary>
		/// <param name="settings"></param>
		/// <param name="newValue"></param>
		public override void SetMemberValue(PluginDescriptionSettings settings, object newValue)
        {
            if (settings.MalDescription == null)
            {
                return;
            }
            settings.MalDescription.CallOptionSetter(Name, newValue);
        }
    }
}
