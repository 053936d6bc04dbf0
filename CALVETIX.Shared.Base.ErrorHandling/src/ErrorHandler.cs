using System;
using System.Collections;

namespace CALVETIX.Shared.Base.ErrorHandling
{
	/// <summary>
	/// The ErrorHandler class collect the erros. Optional the error inormations are written to a logfile.
	/// </summary>
	public class ErrorHandler
	{	
		#region Protected Members
		protected ILogfileWriter		logfile;				
		protected MessageBuilder		messageBuilder;
		protected ArrayList				errorInfos = new ArrayList();		
		#endregion // Protected Members

		#region Internal Members
        internal ErrorContextDictionary   errorInfosByContextName = new ErrorContextDictionary();       
		#endregion // Internal Members

		#region Private Members		
		/// <summary>
		/// Used by the parameterless constructor, where no logfile is set, so nothing is written.
		/// </summary>
		private LogfileFlags		logfileFlags = LogfileFlags.WriteMessage;		
		#endregion // Private Members
 
		#region Constructors & Destructor
		/// <summary>
		/// Construction.
		/// </summary>
		public ErrorHandler()
		{			
		}

		/// <summary>
		/// Construction.
		/// </summary>
		/// <param name="logfile">Reference to an active logfile or null.</param>
		/// <param name="logfileFlags">Type of formatting for the logfile.</param>
		public ErrorHandler(ILogfileWriter logfile, LogfileFlags logfileFlags)
		{
			this.logfile      = logfile;
			this.logfileFlags = logfileFlags;			
		}

		/// <summary>
		/// Construction.
		/// </summary>
		/// <param name="logfile">Reference to an active logfile or null.</param>
		/// <param name="logfileFlags">Type of formatting for the logfile.</param>
		/// <param name="messageBuilder">Construction message for the logfile or null.</param>
		public ErrorHandler(ILogfileWriter logfile, LogfileFlags logfileFlags, MessageBuilder messageBuilder)
		{
			this.logfile        = logfile;
			this.logfileFlags   = logfileFlags;
			this.messageBuilder = messageBuilder;
		}
		#endregion // Constructors & Destructor
		
		#region Public Properties
		private int Count
		{
			get{ return errorInfos.Count;}
		}

		/// <summary>
		/// Readonly errors list indexer.
		/// </summary>		
		public IErrorInfoReader this[int index]
		{
			get{ return (IErrorInfoReader)errorInfos[index];}
		}

		/// <summary>
		/// IEnumerable interface for list <c>Info:IErrorInfoReader</c>.
		/// </summary>
		public IEnumerable Info
		{
			get{ return errorInfos;}
		}

        /// <summary>
        /// Readonly collection of context tags.
        /// </summary>
        public ICollection ContextTag
        {
            get{ return errorInfosByContextName.Keys;}
        }
		#endregion // Public Properties

		#region Public Functions
		/// <summary>
		/// Readonly errors list by context. All errors written with the specified contextTag are collected.
		/// </summary>
		/// <param name="contextTag">Tag used by <c>Add(..., contextTag)</c></param>
		/// <returns>Collection <c>Info:IEnumerable</c> or <c>null</c> if context was not used</returns>
		public ICollection GetInfosByContext(string contextTag)
		{
			return errorInfosByContextName[contextTag];
		}

		/// <summary>
		/// Adds an error to the list and optional write informations to logfile.
		/// </summary>
		/// <param name="errorInfo">Readonly error information.</param>
		public void Add(IErrorInfoReader errorInfo)
		{									
			WriteToLogfile(errorInfo, logfileFlags, null);

			errorInfos.Add(errorInfo);
		}

		/// <summary>
		/// Adds an error to the list and optional write informations to logfile.
		/// </summary>
		/// <param name="errorInfo">Readonly error information.</param>
        /// <param name="context">Error context, contains tag and logfile flags</param>
        public void Add(IErrorInfoReader errorInfo, IErrorContext context)
		{													
			// The error is written here with the context's flags and tag, then written again by
			// Add below with the handler's own flags, unless those flags are Disable or no logfile
			// is set.
			WriteToLogfile(errorInfo, context.Flags, context.Tag);

			// Routes through Add so the error always lands in the flat list as well as in its
			// context list.
			Add(errorInfo);

			ArrayList collection = errorInfosByContextName[context.Tag];

			// The dictionary indexer yields null for a tag not yet used, so the first error with a
			// tag creates its list.
			if (collection == null)
			{
				collection = new ArrayList();
				errorInfosByContextName[context.Tag] = collection;
			}

			collection.Add(errorInfo);
		}

		/// <summary>
		/// Removes an error from list
		/// </summary>
		/// <param name="errorInfo">Readonly error information.</param>
		public void Remove(IErrorInfoReader errorInfo)
		{			
			// ArrayList.Remove drops only the first occurrence, so an error added twice keeps one
			// entry.
			errorInfos.Remove(errorInfo);

			foreach(ArrayList ai in errorInfosByContextName.Values)
			{								
				ai.Remove(errorInfo);
			}
		}

		/// <summary>
		/// Removes all errors, collected with specified context.
		/// </summary>
		/// <param name="contextTag">Tag used by <c>Add(..., contextTag)</c></param>		
		public void Remove(string contextTag)
		{
			ArrayList collection = errorInfosByContextName[contextTag];

			if (collection != null)
			{
				foreach(IErrorInfoReader errorInfo in collection)
				{
					// Only errors from this context leave the flat list; the same instance added
					// without a context loses just one occurrence.
					errorInfos.Remove(errorInfo);
				}

				// Dropping the key also removes the tag from ContextTag, so GetInfosByContext
				// returns null for it again.
				errorInfosByContextName.Remove(contextTag);
			}
		}

		/// <summary>
		/// Clears the list.
		/// </summary>
		public void Clear()
		{
			errorInfos.Clear();

			// Both stores are cleared together so no context list refers to errors missing from
			// the flat list.
			errorInfosByContextName.Clear();
		}

		#endregion // Public Functions

		#region Protected Functions

		/// <summary>
		/// Write an error info to the logfile.
		/// </summary>
		/// <param name="errorinfo">Error information to write.</param>
		/// <param name="logfileFlags">Type of formatting for the logfile.</param>
		/// <param name="optTag">Optional logfile tag or null.</param>
		protected void WriteToLogfile(IErrorInfoReader errorinfo, LogfileFlags	logfileFlags, string optTag)
		{
			// Only the exact Disable value turns logging off; a combination that includes other
			// flags is still checked bit by bit below.
			if (logfile == null || LogfileFlags.Disable == logfileFlags)
				return;

			// Starts empty, so without a message builder the line holds only the tag and/or code
			// parts, or is empty.
			string log = "";

			// Logfile: write Message
			if ((LogfileFlags.WriteMessage & logfileFlags) > 0)
			{
				if (messageBuilder != null)
					log = messageBuilder.FormatMessage(errorinfo);
			}

			// Logfile: write with tag
			if ((LogfileFlags.WriteWithTag & logfileFlags) > 0)
			{
				if (optTag != null)
				{
					// Prepended after the message is built, so the tag always leads, e.g.
					// "[Import] message".
					log = "[" + optTag + "] " + log;
				}
			}

			// Logfile: write Code
			if ((LogfileFlags.WriteCode & logfileFlags) > 0)
			{
				// Appends both the enum name and its numeric value, e.g. " (Code=Name, 5)".
				log += " (Code=" + errorinfo.Code + ", " + (int)errorinfo.Code + ")";	// Convert <ErrCode> to number
			}

			// The main line goes out before the info entries, so each entry line follows its
			// error's line.
			logfile.WriteLine(log);

			// Logfile: write Info list
			if ((LogfileFlags.WriteInfoList & logfileFlags) > 0)
			{
				foreach(DictionaryEntry infoItem in errorinfo.Infos)
				{
					log = "  <" + infoItem.Key + "> = \"" + infoItem.Value + "\"";
					logfile.WriteLine(log);
				}
			}
		}

		#endregion // Protected Functions
	}
}
