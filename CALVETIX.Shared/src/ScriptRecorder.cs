namespace CALVETIX.Shared
{
    /// <summary>
    /// Records the script code of the user's actions for the macro recorder: while the recorder
    /// is active, each code line added is handed to the ScriptCodeAdded handlers.
    /// </summary>
    public static class ScriptRecorder
    {
        /// <summary>True while recording; the program's objects produce script code only then.</summary>
        public static bool RecorderActive { get; set; }

        /// <summary>The language the code is produced in.</summary>
        public static ScriptLanguage Language { get; set; }

        public static event AddScriptCodeEventHandler ScriptCodeAdded;

        public static void AddScriptCode(string scriptCode)
        {
            AddScriptCodeEventHandler handler = ScriptCodeAdded;
            if (RecorderActive && handler != null)
            {
                handler(null, new AddScriptCodeEventArgs(scriptCode));
            }
        }
    }
}
