/*
 * An unsigned-integer variable channel named from the STEPS resource and visible only when the
 * global VariableConfiguration setting is on. It keeps its own copy of the inherited property list
 * and returns an empty script path, so it is excluded from macro recording.
 */
using System.Collections.Generic;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using Properties = CALVETIX.IPEmotion.Acquisition.Model.Properties;
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableStep : ChannelVariableUInt
    {
        public ChannelVariableStep() {
        }

        public ChannelVariableStep(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.STEPS;
            }
        }

        public override bool IsVisible() {
            return base.IsVisible() && IPEmotion.Base.Settings.VariableConfiguration;
        }

        static private Dictionary<string, string> commands;
        public override Dictionary<string, string> KnownProperties {
            get {
                if (commands != null)
                    return commands;

                commands = new Dictionary<string, string>(base.KnownProperties);

                return commands;
            }
        }

        /// <summary>
        /// HierarchieToScriptCode
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            // Returning an empty path replaces the sibling-index logic inherited from
            // ChannelVariableUInt, so no macro line addresses this channel.
            string code = string.Empty;
            //Step cannot be changed by macro!
            return code;
        } 
    }
}
