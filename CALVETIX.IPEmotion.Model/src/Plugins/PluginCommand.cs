using System;

namespace CALVETIX.IPEmotion.Model.Plugins
{
	/// <summary>
    /// Represents a plugin command.
	/// </summary>
	public class PluginCommand : PluginObject
	{
		/// <summary>
        /// Caption of the command
		/// </summary>
		public const string PARAMETER_CAPTION = "caption";

		/// <summary>
        /// Description of the command
		/// </summary>
        public const string PARAMETER_DESCRIPTION = "description";

		/// <summary>
        /// Code of this command
		/// </summary>
		public const string PARAMETER_CODE = "code";
		/// <summary>
        /// function name of the validation function
		/// </summary>
		public const string PARAMETER_VALIDATION = "validation";
        /// <summary>
        /// function name of the notification function
		/// </summary>
		public const string PARAMETER_NOTIFICATION = "notification";
		/// <summary>
        /// configuration flag
		/// </summary>
		public const string PARAMETER_CONFIGURATION = "configuration";
        /// <summary>
        /// acquisition flag
        /// </summary>
        public const string PARAMETER_ACQUISITION = "acquisition";

		/// <summary>
        /// default code for commands
		/// </summary>
        private const UInt32 defaultCode = 0;

		#region properties
		/// <summary>
		/// Command type
		/// </summary>
		public virtual PluginCommandType CommandType
		{
			// The base class has no data type; each subclass overrides this.
			get { return PluginCommandType.UNDEFINED; }
		}

		/// <summary>
		/// Command caption
		/// </summary>
		public string Caption
		{
			get { return (String)GetValue(PARAMETER_CAPTION, string.Empty); }
			set { ChangeValue(PARAMETER_CAPTION, value); }
		}

		/// <summary>
		/// Command description
		/// </summary>
		public string Description
		{
			get { return (String)GetValue(PARAMETER_DESCRIPTION, string.Empty); }
			set { ChangeValue(PARAMETER_DESCRIPTION, value); }
		}

		/// <summary>
		/// Command code
		/// </summary>
		public UInt32 Code
		{
			// The stored value must be a boxed UInt32; an int would fail the unboxing cast.
			get { return (UInt32)GetValue(PARAMETER_CODE, defaultCode); }
			set { ChangeValue(PARAMETER_CODE, value); }
		}

		/// <summary>
		/// Command validation function name
		/// </summary>
		public string Validation
		{
			get { return (String)GetValue(PARAMETER_VALIDATION, string.Empty); }
			set { ChangeValue(PARAMETER_VALIDATION, value); }
		}

		/// <summary>
		/// Command notification function name
		/// </summary>
		public string Notification
		{
			get { return (String)GetValue(PARAMETER_NOTIFICATION, string.Empty); }
			set { ChangeValue(PARAMETER_NOTIFICATION, value); }
		}

		/// <summary>
		/// Command configuration flag
		/// </summary>
		public bool Configuration
		{
            // Commands count as configuration unless stated otherwise, while acquisition defaults
            // to false.
            get { return (bool)GetValue(PARAMETER_CONFIGURATION, true); }
			set { ChangeValue(PARAMETER_CONFIGURATION, value); }
		}

        /// <summary>
        /// Command acquisition flag.
        /// </summary>
        public Boolean Acquisition
        {
            get { return (bool)GetValue(PARAMETER_ACQUISITION, false); }
            set { ChangeValue(PARAMETER_ACQUISITION, value); }
        }

		#endregion
	}
}
