namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Supplied by a channel whose device runs a shunt check.
    /// </summary>
    public interface IMalChannelShuntCheckExtension
    {
        bool Available { get; }

        /// <summary>
        /// The result of the last shunt check; null when none was measured.
        /// </summary>
        IShuntCheckRawMeasurementResult MeasurementResult { get; }

        double QuarterBridgeCompletionResistance { get; }
    }
}
