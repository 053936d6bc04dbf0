namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a list of ip members.
    /// </summary>
    public class PluginUiTabLinkList : PluginObject
    {
    }
}
