/*
 * A double-valued variable channel named from the STEP_TIME resource and visible only when the
 * global VariableConfiguration setting is on. It keeps a separate static copy of the
 * ChannelVariableDouble property list and returns an empty script path, so it never appears in
 * recorded macros.
 */
using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
using Properties = CALVETIX.IPEmotion.Acquisition.Model.Properties;
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableStepTime : ChannelVariableDouble
    {
        public ChannelVariableStepTime() {
        }

        public ChannelVariableStepTime(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.STEP_TIME;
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
            // The empty result replaces the VariableDoubleChannels indexing inherited from
            // ChannelVariableDouble.
            string code = string.Empty;
            //StepTime cannot be changed by macro!
            return code;
        } 
    }
}
