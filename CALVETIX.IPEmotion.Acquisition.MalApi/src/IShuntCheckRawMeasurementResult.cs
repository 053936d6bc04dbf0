namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Result of a shunt check ("external shunt check" or "raw measurement").
    /// Value are wiped out after a required system reset.
    /// </summary>
    public interface IShuntCheckRawMeasurementResult
    {
        /// <summary>
        /// Measured offset in physical unit.
        /// </summary>
        double Offset { get; }

        /// <summary>
        /// Measured quadrants:
        /// (Index 0 &amp; 1): positive/negative quadrant for configured converter polarity
        /// (Index 2 &amp; 3): positive/negative quadrant for complementary converter polarity
        /// or only one timeframe for shunt check excitation.
        /// </summary>
        double[] Quandrant { get; }

        /// <summary>
        /// Status is computed after measurement.
        /// <value>
        /// True if measurement was possible.
        /// </value>
        /// </summary>
        bool Status { get; }
    }
}
