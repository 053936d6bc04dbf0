namespace CALVETIX.Shared.Model
{
	/// <summary>
	/// Holds shared id constants only; the private constructor plus abstract keeps it from ever
	/// being instantiated.
	/// </summary>
	public abstract class ConstValues
	{
		/// <summary>
		/// Equal to IDServer.NO_ID, so both constants can be compared interchangeably.
		/// </summary>
		public const int NO_ID = -1;			// special pseudo id
		public const int INVALID_ID = 0;		// real invalid id

		private ConstValues()
		{
		}
	}
}
