/*
 * Models the stop trigger of an acquisition as a formula channel that defers to its parent nodes
 * for its identity. Its recorded script path is the parent's path. Node selection is delegated to
 * the nearest ancestor that accepts it. The recordable parameter set is kept in a static
 * dictionary separate from the start trigger's, in which the formula key maps to
 * StopTriggerCondition.
 */
namespace CALVETIX.IPEmotion.Acquisition.Model
{
    using CALVETIX.IPEmotion.Model;
    using CALVETIX.Shared;
    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Model;
    using System.Collections.Generic;

    /// <summary>
    /// Stop trigger condition, stored as a formula channel. It has no sample rate of its own and is
    /// selected through its parent nodes.
    /// </summary>
    public class ChannelFormulaTriggerStop : ChannelFormula
    {
        /// <summary>
        /// Separate from the start trigger's field of the same name because static fields belong to
        /// each class; it stays null until KnownProperties is first read.
        /// </summary>
        private static Dictionary<string, string> commands;

        public ChannelFormulaTriggerStop()
        {
            // These two assignments match the other constructor, so both creation paths start with
            // zero handles and a false default state.
            this.globalHandles = 0;
            this.defaultState = false;
        }

        public ChannelFormulaTriggerStop(IDServer idServer) : base(idServer)
        {
            this.globalHandles = 0;
            this.defaultState = false;
            // The name is set only when an IDServer is supplied; the parameterless constructor
            // keeps what the base constructor assigned.
            base.Name = CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.FORMULA;
        }

        [ToBeDone("AB", "AB", "Implementation fehlt noch!")]
        protected override string CommandToVBScriptCode(string command, object[] parameter, string hier)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns the parent's path without appending an index, so recorded parameters address the
        /// parent node directly.
        /// </summary>
        public override string HierarchieToScriptCode()
        {
            string str = string.Empty;
            IParamObject parent = base.Parent;
            if (parent != null)
            {
                // A null parent or a language other than VBScript returns the empty string set
                // above.
                ScriptLanguage language = ScriptRecorder.Language;
                if (language == ScriptLanguage.VBScript)
                {
                    // This is a direct cast, so a parent that lacks IMacroRecording raises
                    // InvalidCastException instead of yielding an empty path.
                    str = ((IMacroRecording) parent).HierarchieToScriptCode();
                }
            }
            return str;
        }

        /// <summary>
        /// Walks up the parents until one of them handles the selection. Returns -1 when none does.
        /// </summary>
        public override int SelectNode()
        {
            int num = -1;
            // The walk stops at the first ancestor that is not an IpeMotionNode or is null, and
            // then -1 is returned unless some earlier ancestor answered.
            for (IpeMotionNode parent = base.parent as IpeMotionNode; parent != null; parent = parent.Parent as IpeMotionNode)
            {
                // For example, a parent that returns -1 is skipped, and a grandparent that returns
                // 5 ends the loop with 5 as the result.
                if ((num = parent.SelectNode()) != -1)
                {
                    break;
                }
            }
            return num;
        }

        public override bool HasOwnSampleRate() => 
            false;

        public override string DefaultName =>
            CALVETIX.IPEmotion.Acquisition.Model.Properties.Resources.STOPTRIGGER;

        /// <summary>
        /// This static cache is separate from the ChannelFormula cache. It is built from the base
        /// set plus the keys added here, and formula is recorded as StopTriggerCondition.
        /// </summary>
        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                // The dictionary is created on the first call only, and every later call and
                // instance gets that same object.
                if (commands == null)
                {
                    // The base entries are copied first, and assignment through the indexer
                    // replaces any that repeat instead of throwing as Add would.
                    commands = new Dictionary<string, string>(base.KnownProperties);
                    commands["name"] = string.Empty;
                    commands["comment"] = string.Empty;
                    commands[PARAMETER_ACTIVE] = string.Empty;
                    commands[PARAMETER_SAMPLE_RATE] = string.Empty;
                    commands[PARAMETER_VISIBLE] = string.Empty;
                    commands[PARAMETER_EXTENSION_DATA] = string.Empty;
                    commands[PARAMETER_CYCLIC] = string.Empty;
                    commands[PARAMETER_DATA_TYPE] = string.Empty;
                    commands[PARAMETER_BINARY_MIN] = string.Empty;
                    commands[PARAMETER_BINARY_MAX] = string.Empty;
                    commands[PARAMETER_SENSOR_MIN] = string.Empty;
                    commands[PARAMETER_SENSOR_MAX] = string.Empty;
                    commands[PARAMETER_SENSOR_UNIT] = string.Empty;
                    commands[PARAMETER_SENSOR_MODE] = string.Empty;
                    commands[PARAMETER_PHYSICAL_MIN] = string.Empty;
                    commands[PARAMETER_PHYSICAL_MAX] = string.Empty;
                    commands[PARAMETER_PHYSICAL_UNIT] = string.Empty;
                    commands[PARAMETER_NO_VALUE_VALUE] = string.Empty;
                    commands[PARAMETER_DISPLAY_MIN] = string.Empty;
                    commands[PARAMETER_DISPLAY_MAX] = string.Empty;
                    commands[PARAMETER_DATA_SIZE_MAX] = string.Empty;
                    commands[PARAMETER_NO_VALUE_VALUE] = string.Empty;
                    commands[PARAMETER_DATA_DIRECTION] = string.Empty;
                    commands[PARAMETER_DIGITS_AFTER_DECIMAL] = string.Empty;
                    commands[PARAMETER_MEASURE_POINT] = string.Empty;
                    commands[PARAMETER_MEASURE_POINT_GROUP] = string.Empty;
                    // This line comes last so the recorded name for the formula key is
                    // StopTriggerCondition rather than an empty value.
                    commands[ChannelFormula.PARAMETER_FORMULA] = "StopTriggerCondition";
                }
                return commands;
            }
        }
    }
}
