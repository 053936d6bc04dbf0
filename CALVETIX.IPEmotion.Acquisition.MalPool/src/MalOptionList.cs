using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Node for options.
	/// </summary>
	public class MalOptionList : MalPoolObject
	{
		#region Life cycle

		/// <summary>
		/// Constructor.
		/// </summary>
		public MalOptionList()
			: base()
		{
		}

		#endregion
	}
}
