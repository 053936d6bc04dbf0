using System;
using System.Collections.Generic;

namespace CALVETIX.Shared
{
	/// <summary>
	/// Records property changes and command calls of an object so they can be emitted as script
	/// code for the macro commander.
	/// </summary>
	public interface IMacroRecording
	{
		/// <summary>
		/// Dictionary of properties that are allowed to set on the object
		/// Key is set to the internal (html) name and value to the public name
		/// </summary>
		Dictionary<string,string> KnownProperties { get; }
		/// <summary>
		/// Return a set parameter string e.g:
		/// setParameter("red",255);
		/// </summary>
		/// <param name="key">key of the property</param>
		/// <param name="obj">value to set</param>
		/// <returns></returns>
		string RecordSetParameter(string key,object obj);
		/// <summary>
		/// Record Command Calls
		/// </summary>
		/// <param name="command">Command</param>
		/// <param name="parameter">Parameter</param>

		void RecordCommand(string command,object[] parameter);
		/// <summary>
		/// Convert all changes to script code that should be executed by Macro Commander
		/// </summary>
		/// <returns></returns>
		string HierarchieToScriptCode();
		/// <summary>
		/// Supports the use of a set command for changing properties
		/// </summary>
		bool SupportsSetPropertyValue
		{
			// When false, callers cannot use a set command for property changes.
			get;
		}
	}
}
