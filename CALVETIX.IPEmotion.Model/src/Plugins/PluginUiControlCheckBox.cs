using CALVETIX.IPEmotion.Model.Plugins;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control check box.
    /// </summary>
    public class PluginUiControlCheckBox : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlCheckBox()
            :base()
        {
            controlType = PluginControlType.CHECK_BOX;
            // Wider than the default 100 so the box and its text fit.
            defaultSizeX = 150;
        }
        #endregion
    }
}
