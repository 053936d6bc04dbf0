namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
    /// Represents a plugin user ui control group.
	/// </summary>
    public class PluginUiControlGroup : PluginUiControlDynamic
	{
        /// <summary>
        /// The ui control vertical size.
        /// </summary>
        public override int SizeY
        {
            // A group stores its own height, falling back to the single-line 19 until one is set.
            get { return (int)GetValue(PARAMETER_SIZE_Y, defaultSizeY); }
            set { ChangeValue(PARAMETER_SIZE_Y, value); }
        }

		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
        public PluginUiControlGroup()
			:base()
		{
            controlType = PluginControlType.GROUP;
		    defaultSizeX = 400;
            defaultPosX = 6;
        }
	}
}
