/*
 * A double-valued variable channel named from the KP resource and shown only when the global
 * VariableConfiguration setting is on. It returns an empty script path, so it is left out of macro
 * recording.
 */
using System.Collections.Generic;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
using Properties = CALVETIX.IPEmotion.Acquisition.Model.Properties;
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableKp : ChannelVariableDouble
    {
        public ChannelVariableKp() {
        }

        public ChannelVariableKp(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.KP;
            }
        }

        public override bool IsVisible() {
            return base.IsVisible() && IPEmotion.Base.Settings.VariableConfiguration;
        }

        /// <summary>
        /// This class has its own static cache, built once as an unchanged copy of the
        /// ChannelVariableDouble list, so later changes to this dictionary affect only Kp channels.
        /// </summary>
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
            return string.Empty;
        }
    }
}
