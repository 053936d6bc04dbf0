namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Axis with fixed points stored directly in the description instead of being read from ECU
	/// memory.
	/// </summary>
	public interface IFixAxisDescription
	{
		/// <summary>
		/// The fixed points in which the values are given.
		/// </summary>
		double[] FixAxisPoints { get; }
	}
}
