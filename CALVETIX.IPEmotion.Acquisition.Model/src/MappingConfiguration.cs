using System.Collections.Generic;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// This class contains the information how to load a mapping configuration to a device.
    /// </summary>
    public class MappingConfiguration : AcquisitionNode
    {
        #region Protected Methods

        /// <summary>
        /// Convert a command of the macro code into VB Script code according to the defined rules.
        /// </summary>
        /// <param name="command">The command to convert.</param>
        /// <param name="parameter">The parameters of the command.</param>
        /// <param name="hier">The corrected hierarchy of the node.</param>
        /// <returns>This method returns the converted string.</returns>
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }

        #endregion Protected Methods

        #region Public Properties

        public HardwareConfiguration HardwareConfiguration
        {
            get
            {
                // Returns the first HardwareConfiguration child, or null when there is none.
                foreach (IParamObject node in ChildList)
                {
                    if (node is HardwareConfiguration)
                    {
                        return node as HardwareConfiguration;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gets a list with all known properties (string) of this class.
        /// </summary>
        /// <value>The known properties.</value>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // Returns null rather than an empty dictionary, so callers must handle null.
                return null;
            }
        }

        #endregion Public Properties

        #region IpeMotionNode Members Macro Recording

        /// <summary>
        /// Returns the code to get a reference to a node
        /// </summary>
        /// <returns></returns>
        public override string HierarchieToScriptCode()
        {
            // Empty result means this node and its children cannot be addressed from recorded
            // scripts.
            return string.Empty;
        }

        #endregion IpeMotionNode Members Macro Recording
    }
}
