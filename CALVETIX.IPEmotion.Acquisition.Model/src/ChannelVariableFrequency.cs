/*
 * A double-valued variable channel named from the FREQUENCY resource and shown only while the
 * global VariableConfiguration setting is on. For VBScript macro recording, it extends the
 * parent's path with FrequencyChannel when the parent is a FunctionGenerator, and with
 * VariableDoubleChannels.Item(index) otherwise.
 */
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
using Properties = CALVETIX.IPEmotion.Acquisition.Model.Properties;
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableFrequency : ChannelVariableDouble
    {
        public ChannelVariableFrequency() {
        }

        public ChannelVariableFrequency(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.FREQUENCY;
            }
        }

        public override bool IsVisible() {
            // The channel is hidden whenever either the base visibility or the global setting is
            // false.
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
                        if (code.Length > 0)
                        {
                            // A FunctionGenerator parent is addressed through its named
                            // FrequencyChannel member, so no index is written; any other parent
                            // gets the indexed form.
                            FunctionGenerator fgen = parent as FunctionGenerator;
                            if (fgen != null)
                                code += ".FrequencyChannel";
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
