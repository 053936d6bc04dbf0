namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Strain gauge settings of a channel, with the shunt used to check the bridge.
    /// </summary>
    public interface IDMSChannelSettings : IDMSSensorProperties
    {
        /// <summary>
        /// Completion resistance of a quarter bridge in ohm; 0 when it equals the gauge.
        /// </summary>
        double QuaterBridgeCompletionResistance { get; }

        /// <summary>
        /// Shunt resistance in ohm.
        /// </summary>
        double ShuntcheckResistance { get; set; }

        /// <summary>
        /// Allowed deviation of a shunt check value, in percent.
        /// </summary>
        double Tolerance { get; set; }
    }
}
