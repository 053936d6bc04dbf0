using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
	/// <summary>
	/// Node for parameters.
	/// </summary>
	public class MalParameterList : MalPoolObject
	{
		#region Life cycle

		/// <summary>
		/// Constructor.
		/// </summary>
		public MalParameterList()
			: base()
		{
		}

		#endregion
	}
}
