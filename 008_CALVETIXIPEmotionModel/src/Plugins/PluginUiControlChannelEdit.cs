using CALVETIX.IPEmotion.Model.Plugins;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control integer edit.
    /// </summary>
    public class PluginUiControlChannelEdit : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlChannelEdit()
            : base()
        {
            // Uses all dynamic defaults; only the control type differs.
            controlType = PluginControlType.CHANNEL;
        }
        #endregion
    }
}
