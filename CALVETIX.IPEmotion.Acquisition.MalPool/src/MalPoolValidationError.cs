using System;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Description of an error collected during validation.
	/// </summary>
	public class MalPoolValidationError
	{
		private MalPoolValidationErrorType errorType;
		private String sourceName;
		private String infoParameter;
		private MalPoolObjectWithType errorSource;

		#region Life cycle

		/// <summary>
		/// Constructor.
		/// </summary>
		public MalPoolValidationError(MalPoolValidationErrorType initType, MalPoolObjectWithType malObject, String initParameter)
		{
			errorType = initType;
			// Starts empty; callers set the source unit name afterwards if known.
			sourceName = String.Empty;
			errorSource = malObject;
			infoParameter = initParameter;
		}

		#endregion

		/// <summary>
		/// Type of error.
		/// </summary>
		public MalPoolValidationErrorType ErrorType { get { return errorType; } }

		/// <summary>
		/// We try to divide configuration and routine errors therefore we store the source unit name too.
		/// </summary>
		public string SourceName
		{
			// Empty unless a caller assigned it after construction.
			get { return sourceName; }
			set { sourceName = value; }
		}

		/// <summary>
		/// Type of configuration or routine where error occurred.
		/// </summary>
		public String TypeString { get { return errorSource.ToString(); } }

		/// <summary>
		/// Type name of configuration or routine where error occurred.
		/// </summary>
		public String TypeName { get { return errorSource.TypeName; } }

		/// <summary>
		/// Type id of configuration or routine where error occurred.
		/// </summary>
		public String TypeId { get { return errorSource.TypeId; } }

		/// <summary>
		/// Tells which information was wrong.
		/// For further informations see remarks.
		/// </summary>
		/// <remarks>
		/// <c>WRITE_MAL_DESCRIPTION_FAILED</c><br/>
		/// Never filled
		/// <br/>
		/// <c>OPTION_INIT_FAILED</c><br/>
		/// The name of the option mentioned in the error source <see cref="SourceObject"/>.
		/// <br/>
		/// <c>PARAMETER_INIT_FAILED</c><br/>
		/// The name of the parameter mentioned in the error source <see cref="SourceObject"/>.
		/// </remarks>
		public String InfoParameter { get { return infoParameter; } }

		/// <summary>
		/// Gets the object which contains the error.
		/// </summary>
		public MalPoolObjectWithType SourceObject { get { return errorSource; } }
	}
}
