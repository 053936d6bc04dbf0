namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a list of plugin commands.
    /// </summary>
    public class PluginCommandList : PluginObject
    {
    }
}
