using System.Windows.Forms;
using CALVETIX.IPEmotion.Model.Plugins;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control button.
    /// </summary>
    public class PluginUiControlButton : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlButton()
            :base()
        {
            controlType = PluginControlType.BUTTON;
            defaultSizeX = 150;
        }
        #endregion
        

        /// <summary>
        /// The ui control vertical size.
        /// </summary>
        public override int SizeY
        {
            // A grows one pixel per line: the default single line gives 19.
            get { return 18 + LineCount; }
            set { } // shold not be changed
        }
    }
}
