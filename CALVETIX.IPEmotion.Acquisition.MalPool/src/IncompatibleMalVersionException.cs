using System;
using System.Runtime.Serialization;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// This exception is thrown if the MAL version read does not match the minimum MAL version required.
	/// </summary>
	public class IncompatibleMalVersionException : ApplicationException
	{
		#region Variables

		private readonly string versionRead;
		private readonly string versionNeeded; 
		private readonly string message;

		/// <summary>
		/// Starts empty so the message format gets a string, not null, when no name is given.
		/// </summary>
		private readonly string malName = string.Empty;
				
		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public IncompatibleMalVersionException()
		{}
        
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="message"></param>
		/// <param name="innerException"></param>
		public IncompatibleMalVersionException(string message, Exception innerException) : base (message, innerException)
		{}

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="message"></param>
		public IncompatibleMalVersionException(string message) : base(message)
		{}

		/// <summary>
		/// Constructor with version information.
		/// </summary>
		/// <param name="name">the Mal's name</param>
		/// <param name="read">version of mal file</param>
		/// <param name="needed">version of ipemotion</param>
		public IncompatibleMalVersionException(string name, string read, string needed)
		{
			this.malName = name;
			this.versionRead = read;
			this.versionNeeded = needed;
			// The message is built once here. Later changes to the resources do not affect an
			// exception that already exists. The other constructors leave it null, so Message
			// falls back to the base text.
			message = GetMinimumRequiredVersionInfo();
		}
		#endregion

		#region Serialization
		public IncompatibleMalVersionException(SerializationInfo info, StreamingContext context) : base(info, context)
		{}

		/// <summary>
		/// Override the GetObjectData to include the custom fields.
		/// </summary>
		/// <param name="info">serialization object</param>
		/// <param name="context">streaming context</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// The custom fields are stored under the names MalName, VersionRead and VersionNeeded.
			info.AddValue("MalName", malName);
			info.AddValue("VersionRead", versionRead);
			info.AddValue("VersionNeeded", versionNeeded);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns an informative (multi-line) error message.
		/// </summary>
		public override string Message
		{
			get
			{
				// A null or empty custom message falls back to the text passed to the base
				// constructor.
				if (!string.IsNullOrEmpty(message))
				{
					return message;
				}
				return base.Message;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Use this method to facilitate error messages because of incompatible mal files.
		/// </summary>
		/// <returns></returns>
		public string GetMinimumRequiredVersionInfo()
		{
			// Gives three CRLF-separated lines: the general loading error, the too-new notice with
			// the name, and the needed version.
			string line1 = string.Format(Properties.Resources.MAL_VERSION_NEWER, malName);
			string line2 = string.Format(Properties.Resources.MAL_VERSION_NEEDED, VersionNeeded);
			return string.Format("{0}\r\n{1}\r\n{2}", Properties.Resources.ERROR_LOADING_CONFIGURATION, line1, line2);
		}

        /// <summary>
        /// returns the local version of GetMinimumRequiredVersionInfo
        /// </summary>
        /// <returns></returns>
        public string GetMinimumRequiredVersionInfoLocal()
        {
            // Same as GetMinimumRequiredVersionInfo but without the leading general error line,
            // giving two lines.
            string line1 = string.Format(Properties.Resources.MAL_VERSION_NEWER, malName);
            string line2 = string.Format(Properties.Resources.MAL_VERSION_NEEDED, VersionNeeded);
            return string.Format("{0}\r\n{1}", line1, line2);
        }

		#endregion

		#region Properties
		/// <summary>
		/// The display name of the needed MalVersion if it is valid; otherwise the needed version as given.
		/// </summary>
		private string VersionNeeded
		{
			get
			{
				// A version string that does not parse is shown as given rather than dropped.
				MalVersion v = new MalVersion(versionNeeded);
				if (!v.Valid)
				{
					return versionNeeded;
				}
				return v.DisplayName;
			}
		}
		#endregion
	}
}
