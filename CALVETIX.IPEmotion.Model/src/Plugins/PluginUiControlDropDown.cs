namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control drop down.
    /// </summary>
    public class PluginUiControlDropDown : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlDropDown()
            :base()
		{
            controlType = PluginControlType.DROP_DOWN;
            // A default of seven lines for the drop down.
            defaultLineCount = 7;
        }
		#endregion
	}
}
