/*
 * A variable channel fixed to the BIT data type, named STATUS and shown with the digital-channel
 * icon. Under a ControlNode parent it is visible only when the global VariableConfiguration
 * setting is on; under other parents only base visibility counts. In VBScript macros it resolves
 * to StatusChannel under a FunctionGenerator or StorageGroup, and to
 * VariableStatusChannels.Item(index) otherwise. Its start value is written as a Boolean.
 */
using System.Collections.Generic;
using System.Drawing;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared;
using Properties = CALVETIX.IPEmotion.Acquisition.Model.Properties;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class ChannelVariableStatus : ChannelVariable
    {
        public ChannelVariableStatus() {
        }

        public ChannelVariableStatus(Shared.Model.IDServer idServer)
            : base(idServer)
        {
        }

        public override string DefaultName
        {
            get
            {
                return Properties.Resources.STATUS;
            }
        }

        public override Bitmap Symbol
        {
            get
            {
                return Properties.Resources.DigitalChannel16;
            }
        }

        public override DataType DataType
        {
            get
            {
                return DataType.BIT;
            }

            // The setter ignores assignments, so DataType stays BIT.
            set
            {
            }
        }

        public override bool IsVisible() {
            // Example: with the setting off, a status channel whose parent is not a ControlNode
            // stays visible, while one under a ControlNode is hidden.
            return base.IsVisible() && 
                  (!(Parent is ControlNode) || IPEmotion.Base.Settings.VariableConfiguration);
        }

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
            string code = string.Empty;
            IParamObject parent = Parent;
            if (parent != null)
            {
                // The index is looked up only among the parent's status-typed children, so double
                // and text siblings do not shift it.
                IParamObjectList Channels = parent.GetChildListWithType(typeof(ChannelVariableStatus), false);
                int index = Channels.GetChildIndex(this);
                ScriptLanguage language = ScriptRecorder.Language;
                switch (language)
                {
                    case ScriptLanguage.VBScript:
                        code = ((IMacroRecording)parent).HierarchieToScriptCode();
                        if (code.Length > 0)
                        {
                            FunctionGenerator fgen = parent as FunctionGenerator;
                            if (fgen != null)
                                code += ".StatusChannel";
                            else if (parent is StorageGroup)
                                code += ".StatusChannel";
                            else
                                code += ".VariableStatusChannels.Item(" + index + ")";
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
                    double physVal = PhysicalValueFromByteArray((byte[])obj);
                    // Any nonzero physical value becomes true and only exactly zero becomes false:
                    // 0.0 gives false, while 1.0 or -0.5 give true.
                    obj = (physVal == 0) ? false : true;
                    break;
            }
            return base.ValueToVBScriptCode(keyString, obj);
        }
    };
}
