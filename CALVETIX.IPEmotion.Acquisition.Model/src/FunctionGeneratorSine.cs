/*
 * Defines the sine kind of function generator. It reports Sine as its signal type and reuses the
 * base class's table of property keys to script names without additions. It builds its VBScript
 * path by appending its index among the parent's children to the parent's path. The table is made
 * on first read and cached in a static field shared by every sine instance.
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
    public class FunctionGeneratorSine : FunctionGeneratorFunction
    {
        #region Private Properties

        /// <summary>
        /// Cached copy of the base table, shared by all sine instances; null until KnownProperties
        /// is first read.
        /// </summary>
        static private Dictionary<string, string> commands;

        #endregion Private Properties

        #region Public Methods

        public override int ShownInSetupTree()
        {
            // Yields 26 when variable configuration is enabled and -1 otherwise.
            return IPEmotion.Base.Settings.VariableConfiguration ? 26 : -1;
        }

        #endregion Public Methods

        #region Public Properties

        public override FunctionGeneratorSignalType SignalType => FunctionGeneratorSignalType.Sine;

        public override string SignalTypeString => Resources.FGEN_SINE;

        public override Dictionary<string, string> KnownProperties
        {
            get
            {
                if (commands != null)
                    return commands;

                // Copies the base entries into a separate dictionary; sine adds no entries of its
                // own.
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
                // The index becomes the Item(...) argument, so the path depends on this node's
                // current position under its parent.
                int childIndex = parent.GetChildIndex(this);
                ScriptLanguage lang = ScriptRecorder.Language;
                switch (lang)
                {
                    case ScriptLanguage.VBScript:
                        // Only VBScript yields a path, and an empty parent path stays empty.
                        // Example: parent "P" and index 3 give "P.SineFunctionGenerators.Item(3)".
                        result = ((IMacroRecording)parent).HierarchieToScriptCode();
                        if (result.Length > 0)
                            result += ".SineFunctionGenerators.Item(" + childIndex + ")";
                        break;
                }
            }
            return result;
        }

        #endregion Public Properties
    }
}
