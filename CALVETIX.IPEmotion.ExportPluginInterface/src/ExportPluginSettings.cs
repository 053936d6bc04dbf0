/*
 * Holds one string constant, "DataPluginSettings", naming the settings directory node; no
 * behaviour is defined here.
 */
using System;

namespace CALVETIX.IPEmotion.ExportPluginInterface
{
    public class ExportPluginSettings
    {
        ///<summary>The Settings Directory, e.g. &lt;xxxpluginsettings&gt;</summary>
        public const String NODE_NAME_SETTINGS_DIRECTORY = "DataPluginSettings";
    }
}
