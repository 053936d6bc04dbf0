/*
 * Defines the ramp kind of function generator. It reports Ramp as its signal type and reuses the
 * base class's table of property keys to script names without adding entries. It builds its
 * VBScript path by appending its own position among the parent's children to the parent's path.
 * The table is built on first read and cached in a static field shared by every ramp instance.
 */
using System.Collections.Generic;

using CALVETIX.IPEmotion.Acquisition.Model.Properties;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using Configuration = CALVETIX.IPEmotion.Base.Settings;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    public class FunctionGeneratorRamp : FunctionGeneratorFunction
    {
        #region Private Properties

        /// <summary>
        /// Cached copy of the base table, shared by all ramp instances; it stays null until
        /// KnownProperties is first read.
        /// </summary>
        static private Dictionary<string, string> commands;

        #endregion Private Properties

        #region Public Methods

        public override int ShownInSetupTree()
        {
            // Yields 28 when variable configuration is enabled and -1 otherwise.
            return IPEmotion.Base.Settings.VariableConfiguration ? 28 : -1;
        }

        #endregion Public Methods

        #region Public Properties

        public override FunctionGeneratorSignalType SignalType => FunctionGeneratorSignalType.Ramp;

        public override string SignalTypeString => Resources.FGEN_RAMP;

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (commands != null)
                    return commands;

                // Copies the base entries into a new dictionary, so the cached table is separate
                // from the base one; ramp adds nothing of its own.
                commands = new Dictionary<string, string>(base.KnownProperties);
                return commands;
            }
        }

        public override string HierarchieToScriptCode()
        {
            string result = string.Empty;

            IParamObject parent = Parent;
            if (parent != null)
            {
                // The index becomes the Item(...) argument, so the recorded path follows this
                // node's current position under its parent.
                int childIndex = parent.GetChildIndex(this);
                ScriptLanguage lang = ScriptRecorder.Language;
                switch (lang)
                {
                    case ScriptLanguage.VBScript:
                        // Only VBScript produces a path; any other language returns an empty
                        // string. An empty parent path is left empty, so nothing dangles. Example:
                        // parent path "P" and index 2 give "P.RampFunctionGenerators.Item(2)".
                        result = ((IMacroRecording)parent).HierarchieToScriptCode();
                        if (result.Length > 0)
                            result += ".RampFunctionGenerators.Item(" + childIndex + ")";
                        break;
                }
            }
            return result;
        }

        #endregion Public Properties
    }
}
