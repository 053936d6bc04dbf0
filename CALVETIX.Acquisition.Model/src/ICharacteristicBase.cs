namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// This definition is used for Characteristic Map and Characteristic Curve
	/// </summary>
	public interface ICharacteristicBase
	{
		/// <summary>
		/// Number of points along the X axis; a curve uses only X, a map adds Y on top of this.
		/// </summary>
		int ArraySizeX { get; }
		/// <summary>
		/// Description of the X axis that the map or curve values are indexed by.
		/// </summary>
		IAxisDescription AxisDescriptionX { get; }
		/// <summary>
		/// Layout that defines how the values are arranged in ECU memory.
		/// </summary>
		IRecordLayout RecordLayout { get; }
		/// <summary>
		/// Lower bound of the calibration values, in the same units as UpperLimit.
		/// </summary>
		double LowerLimit { get; }
		double UpperLimit { get; }
		/// <summary>
		/// Access rights that decide whether the characteristic may be changed during calibration.
		/// </summary>
		CalibrationAccess CalibrationAccess { get; }
	}
}
