namespace CALVETIX.IPEmotion.ImportPluginInterface
{
    /// <summary>
    /// Holds constants shared by import plugins for locating their stored settings.
    /// </summary>
    public class ImportPluginSettings
    {
        // node name for data plugin settings
        public const string NODE_NAME_SETTINGS_DIRECTORY = "DataPluginSettings";
    }
}
