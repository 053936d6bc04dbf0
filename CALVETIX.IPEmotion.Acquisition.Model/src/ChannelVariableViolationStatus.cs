using CALVETIX.Shared;
using CALVETIX.Shared.Model; // GetValue 
using CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    ///  class of violation status channel variables.
    /// </summary>
    public class ChannelVariableViolationStatus : ChannelVariableStatus
    {
        #region construction

        /// <summary>
        /// Constructor
        /// </summary>
        public ChannelVariableViolationStatus()
            : base()
        {
        }

        /// <summary>
        /// Contructor with definition of the DPServer which contains this object
        /// </summary>
        /// <param name="idServer"></param>
        public ChannelVariableViolationStatus(IDServer idServer)
            : base(idServer)
        {
        }

        #endregion construction

        /// <summary>
        /// Get channelname
        /// </summary>
        public override string DefaultName
        {
            // The name is fixed per type; nothing stored on the instance changes it.
            get
            {
                // The default name comes from localized resources and can differ between UI
                // languages.
                return Resources.VIOLATION_STATUS;
            }
        }

        /// <summary>
        /// Get hierarchy to script code snippet
        /// </summary>
        /// <returns>The hierarchy to script code string</returns>
        public override string HierarchieToScriptCode()
        {
            // This channel always yields an empty path, so recorded scripts never address it.
            return string.Empty;
        }
    }
}
