/*
 * A double-valued variable channel named from the TI resource and visible only when the global
 * VariableConfiguration setting is on. It returns an empty script path, so recorded macros never
 * refer to it.
 */
using System.Collections.Generic;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
using Properties = CALVETIX.IPEmotion.Acquisition.Model.Properties;
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableTi : ChannelVariableDouble
    {
        public ChannelVariableTi() {
        }

        public ChannelVariableTi(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.TI;
            }
        }

        public override bool IsVisible() {
            return base.IsVisible() && IPEmotion.Base.Settings.VariableConfiguration;
        }

        /// <summary>
        /// This static cache is separate from the ChannelVariableDouble list it copies once on the
        /// first read.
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
