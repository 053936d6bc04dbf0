using System.Windows.Forms;
using CALVETIX.IPEmotion.Model.Plugins;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control label.
    /// </summary>
    public class PluginUiControlLabel : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlLabel()
        {
            // Labels sit at the left edge, before the default edit column at X 150.
            controlType = PluginControlType.LABEL;
            defaultSizeX = 138;
            defaultPosX = 6;
        }
        #endregion
    }
}
