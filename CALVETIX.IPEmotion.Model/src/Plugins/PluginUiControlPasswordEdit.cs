namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control text edit.
    /// </summary>
    public class PluginUiControlPasswordEdit : PluginUiControlTextEdit
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlPasswordEdit()
            :base()
        {
            // Inherits the text edit height formula of 3 + 16 per line.
            controlType = PluginControlType.PASSWORD_EDIT;
        }
        #endregion
    }
}
