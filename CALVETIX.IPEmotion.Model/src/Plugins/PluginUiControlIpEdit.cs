namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control ip edit.
    /// </summary>
    public class PluginUiControlIpEdit : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlIpEdit()
            :base()
        {
            controlType = PluginControlType.IP_EDIT;            
        }
        #endregion
    }
}
