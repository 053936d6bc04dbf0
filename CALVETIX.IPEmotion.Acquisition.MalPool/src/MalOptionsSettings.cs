using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Data container for options settings.
	/// </summary>
	public class MalOptionsSettings : MalPoolObject
	{
		/// <summary>
		/// Data container version.
		/// </summary>
		public const int ModelVersion = 1;

		/// <summary>
		/// Descriptive information for this MAL revision.
		/// </summary>
		public MalDescription MalDescription { get; set; }

		#region Life cycle

		/// <summary>
		/// Constructor.
		/// </summary>
		public MalOptionsSettings()
		{
		}

		#endregion
	}
}
