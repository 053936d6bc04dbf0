namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
	/// PluginSubPlugIns class definition
	/// </summary>
    public class PluginSubPlugIns : PluginObject
    {
    }
}
