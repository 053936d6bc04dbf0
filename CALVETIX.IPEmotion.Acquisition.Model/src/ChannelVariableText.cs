/*
 * A variable channel fixed to the TEXT data type, with the text name and icon. It adds the display
 * minimum, maximum and decimal-digit keys to the property list, and reports the matching
 * DisplayMinString, DisplayMaxString and DigitsAfterDecimalPointString members as read-only. In
 * VBScript macros it resolves to VariableTextChannels.Item(index), and its byte-array start value
 * is decoded into a string before base formatting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableText : ChannelVariable
    {
        public ChannelVariableText() {
        }

        public ChannelVariableText(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.TEXT;
            }
        }

        public override Bitmap Symbol
        {
            get
            {
                return Properties.Resources.TextChannel16;
            }
        }

        public override DataType DataType
        {
            get
            {
                return DataType.TEXT;
            }

            set
            {
            }
        }

        /// <summary>
        /// Only these three member names are read-only; every other name returns false without
        /// consulting the base class.
        /// </summary>
        public override bool IsReadOnlyMember(string fieldName) {
            switch (fieldName) {
                case "DisplayMinString": return true;
                case "DisplayMaxString": return true;
                case "DigitsAfterDecimalPointString": return true;
            }

            return false;
        }

        static private Dictionary<string, string> commands;
        /// <summary>
        /// Initialization is guarded by this flag rather than a null check; after the first read
        /// the same dictionary is returned, and ChannelMarker builds its own list by copying it.
        /// </summary>
        private static bool commandListInited;
        public override Dictionary<string, string> KnownProperties {
            get {
                if (!commandListInited)
                {
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands[PARAMETER_DISPLAY_MIN] = string.Empty;
                    commands[PARAMETER_DISPLAY_MAX] = string.Empty;
                    commands[PARAMETER_DIGITS_AFTER_DECIMAL] = string.Empty;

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
                // Only text-typed siblings are searched, so numeric and status channels do not
                // affect the index.
                IParamObjectList Channels = parent.GetChildListWithType(typeof(ChannelVariableText), false);
                int index = Channels.GetChildIndex(this);
                ScriptLanguage language = ScriptRecorder.Language;
                switch (language)
                {
                    case ScriptLanguage.VBScript:
                        code = ((IMacroRecording)parent).HierarchieToScriptCode();
                        if (code.Length > 0)
                        {
                            code += ".VariableTextChannels.Item(" + index + ")";
                        }
                        break;
                }
            }
            return code;
        }

        protected override string ValueToVBScriptCode(string keyString, object obj)
        {
            switch(keyString)
            {
                case PARAMETER_START_VALUE:
                    byte[] bytes = (byte[])obj;
                    string stringStartValue = string.Empty;
                    // Each character is read from two bytes with BitConverter.ToChar, and the last
                    // two bytes are never read: a six-byte array is read at offsets 0 and 2 and
                    // gives two characters. An array of two bytes or fewer gives an empty string.
                    for(int i=0; i< bytes.Length-2; i+=2)
                    {
                        stringStartValue += BitConverter.ToChar(bytes, i);
                    }
                    obj = stringStartValue;
                    break;
            }
            return base.ValueToVBScriptCode(keyString, obj);
        }

    }
}
