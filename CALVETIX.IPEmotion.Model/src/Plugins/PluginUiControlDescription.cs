namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control description.
    /// </summary>
    public class PluginUiControlDescription : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlDescription()
            :base()
        {
            controlType = PluginControlType.DESCRIPTION;
            // Same placement and width as a label: left edge, 138 wide.
            defaultSizeX = 138;
            defaultPosX = 6;
        }
        #endregion
    }
}
