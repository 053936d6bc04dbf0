/*
 * A double-valued variable channel named from the TIME resource and visible only when the global
 * VariableConfiguration setting is on. Under a ProfileGeneratorBase parent it records as
 * TimeChannel in VBScript macros; under any other parent it yields an empty script path.
 */
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using Properties = CALVETIX.IPEmotion.Acquisition.Model.Properties;
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableTime : ChannelVariableDouble
    {
        public ChannelVariableTime() {
        }

        public ChannelVariableTime(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.TIME;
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
            // The as cast decides the case: a parent of another type is treated like no parent,
            // and the double-channel indexing from the base class is bypassed.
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
                            code += ".TimeChannel";
                        }
                        break;
                }
            }
            return code;
        }
    }
}
