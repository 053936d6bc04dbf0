/*
 * An unsigned-integer variable channel named from the LOOP resource and visible only while the
 * global VariableConfiguration setting is on. In VBScript macros it appears as LoopCountChannel
 * under a profile generator.
 */
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using Properties = CALVETIX.IPEmotion.Acquisition.Model.Properties;
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableLoop : ChannelVariableUInt
    {
        public ChannelVariableLoop() {
        }

        public ChannelVariableLoop(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.LOOP;
            }
        }

        public override bool IsVisible() {
            return base.IsVisible() && IPEmotion.Base.Settings.VariableConfiguration;
        }

        /// <summary>
        /// HierarchieToScriptCode
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string code = string.Empty;
            // The as cast treats any parent that is not a ProfileGeneratorBase as missing, so such
            // channels produce an empty script path, and the sibling indexing inherited from
            // ChannelVariableUInt is never used.
            IParamObject parent = Parent as ProfileGeneratorBase;
            if (parent != null)
            {
                ScriptLanguage language = ScriptRecorder.Language;
                switch (language)
                {
                    case ScriptLanguage.VBScript:
                        code = ((IMacroRecording)parent).HierarchieToScriptCode();
                        if (code.Length > 0)
                        {
                            code += ".LoopCountChannel";
                        }
                        break;
                }
            }
            return code;
        }
    }
}
