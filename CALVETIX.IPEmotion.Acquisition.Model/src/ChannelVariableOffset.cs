/*
 * A double-valued variable channel named from the OFFSET resource and visible only when the global
 * VariableConfiguration setting is on. When VBScript macros are recorded, it appends OffsetChannel
 * to a FunctionGenerator parent's path and VariableDoubleChannels.Item(index) to any other
 * parent's path.
 */
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
using Properties = CALVETIX.IPEmotion.Acquisition.Model.Properties;
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableOffset : ChannelVariableDouble
    {
        public ChannelVariableOffset() {
        }

        public ChannelVariableOffset(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.OFFSET;
            }
        }

        public override bool IsVisible() {
            // Base visibility and the global setting must both be true for the channel to appear.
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
                            // The parent type decides the form: a FunctionGenerator exposes a
                            // named OffsetChannel member, while other parents are addressed
                            // through the indexed collection.
                            FunctionGenerator fgen = parent as FunctionGenerator;
                            if (fgen != null)
                                code += ".OffsetChannel";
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
