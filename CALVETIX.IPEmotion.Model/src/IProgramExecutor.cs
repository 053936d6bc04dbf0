using System;
using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Model
{
    /// <summary>
    /// Executes scripts and programs.
    /// </summary>
    public interface IProgramExecutor
    {
        /// <summary>
        /// Gets a list of loaded script names.
        /// </summary>
        /// <returns>Loaded scripts.</returns>
        List<string> GetLoadedScripts();

        /// <summary>
        /// Gets a list of loaded script objects.
        /// </summary>
        /// <returns>Loaded scripts.</returns>
        System.Collections.IList GetLoadedScriptObjects();

        /// <summary>
        /// Loads a script file into the workspace.
        /// </summary>
        /// <param name="filename">Script file to load.</param>
        /// <returns>Name of the loaded script.</returns>
        string LoadScript( string filename );

        /// <summary>
        /// Executes script or program.
        /// </summary>
        /// <param name="name">Program or script file name or script name.</param>
        /// <param name="arguments">Argument string.</param>
        /// <param name="type">Specifies if the specified program is a script or a program to execute.</param>
        /// <param name="mode">Specifies if asynchron or synchron mode is used.</param>
        /// <exception cref="ArgumentException">file/script doesn't exist.</exception>
        void RunProgram( string name, string arguments, ProgramType type, ProgramMode mode );

        /// <summary>
        /// Runs a script by the given name.
        /// </summary>
        /// <param name="name">the script name.</param>
        /// <param name="resultVariableName">the name of the result variable.</param>
        /// <returns>The result out of the interpreter or null.</returns>
        object RunScriptWithResult( string name, string resultVariableName );

        /// <summary>
        /// Called to execute a script function.
        /// </summary>
        /// <param name="scriptName">script name.</param>
        /// <param name="functionName">function name.</param>
        /// <param name="parameters">params to be given to the script function.</param>
        /// <returns>true if successful, false otherwise</returns>
        bool ExecuteScriptFunction(string scriptName, string functionName, params object[] parameters);

        /// <summary>
        /// Called when a script is changed. (deleted, renamed, properties of script have changed)
        /// </summary>
        event ScriptChangedHandler ScriptChanged;

        /// <summary>
        /// Read-only here. The interface gives no setter and no event for changes of this value,
        /// since ScriptChanged covers only script deletes, renames and property changes.
        /// </summary>
        bool IsScriptConfigValid { get; }  
        
        /// <summary>
        /// Returns whether a script by a given name exists.
        /// </summary>
        /// <param name="name">script name.</param>
        bool ScriptExists(string name);
    }
}
