/*
 * A variable channel fixed to 64-bit floating point whose DataType setter ignores assignments. In
 * VBScript macros it records itself as VariableDoubleChannels.Item(n) under its parent's path,
 * where n counts only the sibling channels that are neither text nor status channels. Before base
 * formatting, it converts a byte-array start value to its physical value. Subclasses reuse this
 * macro handling or replace it.
 */
using System.Collections.Generic;
using System.Drawing;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableDouble : ChannelVariable
    {
        public ChannelVariableDouble() {
        }

        public ChannelVariableDouble(Shared.Model.IDServer idServer)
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

        public override Bitmap Symbol
        {
            get
            {
                return Properties.Resources.AnalogChannel16;
            }
        }

        public override DataType DataType
        {
            get
            {
                return DataType.FLOAT64;
            }

            // Assignments are discarded, so DataType always reads FLOAT64 whatever a caller or
            // loader sets.
            set
            { 
            }
        }

        static private Dictionary<string, string> commands;
        public override Dictionary<string, string> KnownProperties {
            get {
                // The list is built on the first read and reused afterwards; it adds no keys
                // beyond the base list.
                if (commands == null)                
                    commands = new Dictionary<string, string>(base.KnownProperties);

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
                // Example: with the siblings Double A, Status S, Text T and Double B, channel B
                // gets index 1, because A is counted and S and T are skipped. ChannelVariableUInt
                // siblings are counted like doubles. If this channel is not found, the index ends
                // equal to the number of counted channels.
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
                    // The start value arrives as raw bytes and is turned into a number by
                    // PhysicalValueFromByteArray, so the base formatter receives a number instead
                    // of the array; all other keys pass through unchanged.
                    obj = PhysicalValueFromByteArray((byte[])obj);
                    break;
            }
            return base.ValueToVBScriptCode(keyString, obj);
        }
   };
}
