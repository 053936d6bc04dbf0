/*
 * A double-valued variable channel named from the AMPLITUDE resource, visible only when the global
 * VariableConfiguration setting is on. When VBScript macros are recorded, it appends
 * AmplitudeChannel to the parent's path if the parent is a FunctionGenerator, and
 * VariableDoubleChannels.Item(index) for any other parent.
 */
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
using Properties = CALVETIX.IPEmotion.Acquisition.Model.Properties;
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableAmplitude : ChannelVariableDouble
    {
        public ChannelVariableAmplitude() {
        }

        public ChannelVariableAmplitude(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.AMPLITUDE;
            }
        }

        public override bool IsVisible() {
            // Both conditions must hold, so turning the global setting off hides the channel
            // whatever its own visibility is.
            return base.IsVisible() && IPEmotion.Base.Settings.VariableConfiguration;
        }

        /// <summary>
        /// HierarchieToScriptCode
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string code = string.Empty;
            IParamObject parent = Parent;
            if (parent != null)
            {
                IParamObjectList Channels = parent.GetChildListWithType(typeof(ChannelVariableStatus), false);
                int index = Channels.GetChildIndex(this);
                ScriptLanguage language = ScriptRecorder.Language;
                switch (language)
                {
                    case ScriptLanguage.VBScript:
                        code = ((IMacroRecording)parent).HierarchieToScriptCode();
                        // An empty parent path means the parent cannot be addressed from a script,
                        // so the channel returns an empty string as well, as it does for a null
                        // parent or any language other than VBScript.
                        if (code.Length > 0)
                        {
                            FunctionGenerator fgen = parent as FunctionGenerator;
                            if (fgen != null)
                                code += ".AmplitudeChannel";
                            else
                                code += ".VariableDoubleChannels.Item(" + index + ")";
                        }
                        break;
                }
            }
            return code;
        }
    }
}
