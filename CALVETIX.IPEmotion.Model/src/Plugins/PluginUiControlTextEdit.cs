using CALVETIX.IPEmotion.Model.Plugins;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control text edit.
    /// </summary>
    public class PluginUiControlTextEdit : PluginUiControlDynamic
    {
        /// <summary>
        /// The ui control vertical size.
        /// </summary>
        public override int SizeY
        {
            // Height grows with lines: one line gives 3 + 16 = 19, matching defaultSizeY; three
            // lines give 51.
            get { return 3 + 16 * this.LineCount; }
            set { /* do nothing */}
        }

        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlTextEdit()
            :base()
        {
            controlType = PluginControlType.TEXT_EDIT;
        }
        #endregion
    }
}
