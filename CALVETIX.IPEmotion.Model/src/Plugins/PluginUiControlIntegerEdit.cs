using CALVETIX.IPEmotion.Model.Plugins;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control integer edit.
    /// </summary>
    public class PluginUiControlIntegerEdit : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlIntegerEdit()
            :base()
        {
            controlType = PluginControlType.INTEGER_EDIT;
            // The default of 10 is one of the three values the LineCount setter accepts.
            defaultLineCount = 10;                        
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
                // Only 1, 10 and 16 are accepted; any other value throws and leaves the stored
                // value unchanged.
                switch(value)
                {
                    case 1:
                    case 10:
                    case 16:
                        ChangeValue(PARAMETER_LINE_COUNT, value);                        
                        break;
                    default:
                        throw new ParameterValueInvalidException(Resources.VALUE_INVALID_FORMAT);
                }
            }
        }
    }
}
