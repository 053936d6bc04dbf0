/*
 * A variable channel fixed to U_INT32 whose DataType setter ignores assignments, named from the
 * same NUMBER resource as double channels. Its macro path uses the same counting as
 * ChannelVariableDouble, so integer channels share the VariableDoubleChannels sequence with double
 * channels. Before base formatting, its start value is converted from bytes to a physical value.
 * The Loop and Step channels derive from it.
 */
using System.Collections.Generic;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableUInt : ChannelVariable
    {
        public ChannelVariableUInt() {
        }

        public ChannelVariableUInt(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.NUMBER;
            }
        }

        public override DataType DataType
        {
            get
            {
                return DataType.U_INT32;
            }

            set
            {
            }
        }

        static private Dictionary<string, string> commands;
        /// <summary>
        /// The flag makes the copy happen once; afterwards every read returns the same dictionary,
        /// which holds exactly the base keys.
        /// </summary>
        private static bool commandListInited;
        public override Dictionary<string, string> KnownProperties {
            get {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);      
                    commandListInited = true;
                }
                    
                return commands;
            }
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
                //We need the index of the double channel. The status and text channels
                //are hidden from the user/script. Therefore, we need to calculate the
                //index from the number of the double channels.
                IParamObjectList Channels = parent.GetChildListWithType(typeof(ChannelVariable), false);
                // Preceding siblings that are neither text nor status channels are counted, so
                // doubles and integers share one numbering: with the children UInt U, Text T and
                // Double D, U gets index 0 and D gets index 1.
                int index = 0;
                for (int i = 0; i < Channels.Count; i++)
                {
                    ChannelVariable channel = (ChannelVariable)Channels[i];
                    if (!(channel is ChannelVariableText) && !(channel is ChannelVariableStatus))
                    {
                        if (channel == this)
                            break;
                        index++;
                    }
                }
                //end index calculation

                ScriptLanguage language = ScriptRecorder.Language;
                switch (language)
                {
                    case ScriptLanguage.VBScript:
                        code = ((IMacroRecording)parent).HierarchieToScriptCode();
                        if (code.Length > 0)
                        {
                            code += ".VariableDoubleChannels.Item(" + index + ")";
                        }
                        break;
                }
            }
            return code;
        }

        protected override string ValueToVBScriptCode(string keyString, object obj)
        {
            switch (keyString)
            {
                case PARAMETER_START_VALUE:
                    // PhysicalValueFromByteArray turns the raw start-value bytes into a number
                    // before the base formatter sees them; other keys pass through unchanged.
                    obj = PhysicalValueFromByteArray((byte[])obj);
                    break;
            }
            return base.ValueToVBScriptCode(keyString, obj);
        }
    }
}
