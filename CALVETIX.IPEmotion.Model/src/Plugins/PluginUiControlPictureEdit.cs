using System.Windows.Forms;
using CALVETIX.IPEmotion.Model.Plugins;
using CALVETIX.Shared.Base.ErrorHandling;


namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control picture edit.
    /// </summary>
    public class PluginUiControlPictureEdit : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlPictureEdit()
            :base()
        {
            controlType = PluginControlType.PICTURE_EDIT;
        }
        #endregion

        /// <summary>
        /// The ui control vertical size.
        /// </summary>
        public override int SizeY
        {
            // Its height is stored and editable, unlike the fixed-height base.
            get { return (int)GetValue(PARAMETER_SIZE_Y, defaultSizeY); }
            set { ChangeValue(PARAMETER_SIZE_Y, value); }
        }
    }
}
