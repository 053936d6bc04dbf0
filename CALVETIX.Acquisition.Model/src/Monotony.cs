namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// This enum is needed for monotony check. It is placed here under the CALVETIX.Acquisition.Model namespace instead of usage of System.Object;
	/// To make better separation of Model from professional namespaces / librarys.
	/// </summary>
	public enum Monotony
	{
		/// <summary>
		/// Monotony classes for a characteristic line. The Mon values permit equal neighbours,
		/// while the Strict values require every step to change.
		/// </summary>
		MonIncrease,
		MonDecrease,
		StrictIncrease,
		StrictDecrease,
		/// <summary>
		/// Any monotony, whether increasing or decreasing.
		/// </summary>
		Monotonous,
		StrictMon,
		NotMon				// Indicate that  the characteristic line is not monotone 
	}
}
