// ReSharper disable once CheckNamespace
namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
	/// Represents a plugin user ui control radio group.
	/// </summary>
    public class PluginUiControlRadioGroup : PluginUiControlDynamic
    {
		#region constructor
		/// <summary>
		/// Initializes a new instance of this class.
		/// </summary>
        public PluginUiControlRadioGroup()
            :base()
		{         
            controlType = PluginControlType.RADIO_GROUP;
            // Three lines by default, so the unset height is 19 * 3 = 57.
            defaultLineCount = 3;
		}
		#endregion

        /// <summary>
        /// The ui control vertical size.
        /// </summary>
        public override int SizeY
        {
            // With no stored height, the height follows the line count, at 19 per line.
            get { return (int)GetValue(PARAMETER_SIZE_Y, defaultSizeY * LineCount); }
            set { ChangeValue(PARAMETER_SIZE_Y, value); }
        }
    }
}
