namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control combo edit.
    /// </summary>
    public class PluginUiControlComboEdit : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlComboEdit()
            : base()
        {
			controlType = PluginControlType.COMBO_EDIT;
            // A default of seven lines, as for the other drop-style controls.
            defaultLineCount = 7;
		}
		#endregion
	}
}
