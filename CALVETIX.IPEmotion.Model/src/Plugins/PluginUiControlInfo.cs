using System.Windows.Forms;
using CALVETIX.IPEmotion.Model.Plugins;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control info.
    /// </summary>
    public class PluginUiControlInfo : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlInfo()
            :base()
        {
            controlType = PluginControlType.INFO;
            defaultSizeX = 150;
            // Placed at X 306, to the right of the default edit column at 150 plus width 100.
            defaultPosX = 306;
        }
        #endregion

        /// <summary>
        /// The ui control line count.
        /// </summary>
        public override int LineCount
        {
            get 
            {
                return base.LineCount;
            }
            set
            {
                // Only one to three lines are allowed; anything else throws before the value is
                // stored.
                if(value != 1 && value != 2 && value != 3)
                {
                    throw new ParameterValueInvalidException(Resources.VALUE_INVALID_FORMAT);
                }
                ChangeValue(PARAMETER_LINE_COUNT, value);                
            }
        }
    }
}
