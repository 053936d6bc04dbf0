using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
    /// <summary>
    /// Represents a plugin user ui control integer edit.
    /// </summary>
    public class MalUiControlChannelEdit : MalUiControlDynamic
    {
        #region constructor
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public MalUiControlChannelEdit()
            : base()
        {
            // Uses all dynamic defaults; only the control type differs.
            controlType = MalControlType.CHANNEL;
        }
        #endregion
    }
}
