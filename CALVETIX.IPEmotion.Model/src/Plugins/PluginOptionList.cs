namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginOptionList class definition
	/// </summary>
    public class PluginOptionList : PluginObject
    {
    }
}
