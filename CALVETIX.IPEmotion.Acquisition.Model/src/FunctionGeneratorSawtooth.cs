/*
 * Defines the sawtooth kind of function generator. It reports Sawtooth as its signal type and
 * reuses the base class's table of property keys to script names without additions. It builds its
 * VBScript path from the parent's path plus its own index among the parent's children. The table
 * is created on first read and cached in a static field shared by every sawtooth instance.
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
    public class FunctionGeneratorSawtooth : FunctionGeneratorFunction
    {
        #region Private Properties

        /// <summary>
        /// Cached copy of the base table, common to all sawtooth instances; null until
        /// KnownProperties is first read.
        /// </summary>
        private static Dictionary<string, string> commands;

        #endregion Private Properties

        #region Public Methods

        public override int ShownInSetupTree()
        {
            // Yields 27 when variable configuration is enabled and -1 otherwise.
            return IPEmotion.Base.Settings.VariableConfiguration ? 27 : -1;
        }

        #endregion Public Methods

        #region Public Properties

        public override FunctionGeneratorSignalType SignalType => FunctionGeneratorSignalType.Sawtooth;

        public override string SignalTypeString => Resources.FGEN_SAWTOOTH;

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (commands != null)
                    return commands;

                // Copies the base entries into a separate dictionary; sawtooth adds no entries of
                // its own.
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
                // The index is used as the Item(...) argument, so the path follows this node's
                // current position under its parent.
                int childIndex = parent.GetChildIndex(this);
                ScriptLanguage lang = ScriptRecorder.Language;
                switch (lang)
                {
                    case ScriptLanguage.VBScript:
                        // Only VBScript yields a path, and an empty parent path stays empty.
                        // Example: parent "P" and index 1 give
                        // "P.SawtoothFunctionGenerators.Item(1)".
                        result = ((IMacroRecording)parent).HierarchieToScriptCode();
                        if (result.Length > 0)
                            result += ".SawtoothFunctionGenerators.Item(" + childIndex + ")";
                        break;
                }
            }
            return result;
        }

        #endregion Public Properties
    }
}
