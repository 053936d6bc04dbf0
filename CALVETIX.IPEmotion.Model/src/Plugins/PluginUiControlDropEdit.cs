namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control drop edit.
    /// </summary>
    public class PluginUiControlDropEdit : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlDropEdit()
            :base()
        {
            controlType = PluginControlType.DROP_EDIT;
            // A default of seven lines, matching the combo and drop down.
            defaultLineCount = 7;
        }
        #endregion
    }
}
