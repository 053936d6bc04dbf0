using CALVETIX.IPEmotion.Model.Plugins;
using CALVETIX.IPEmotion.Model.Properties;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Model.Plugins
{
    /// <summary>
    /// Represents a plugin user ui control integer edit.
    /// </summary>
    public class PluginUiControlCanIdEdit : PluginUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PluginUiControlCanIdEdit()
            :base()
        {
            controlType = PluginControlType.CAN_ID_EDIT;
            // The default of 16 is one of the two values the setter accepts.
            defaultLineCount = 16;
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
                // Only 10 and 16 are valid; 1, which integer edit accepts, is rejected here.
                switch (value)
                {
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
