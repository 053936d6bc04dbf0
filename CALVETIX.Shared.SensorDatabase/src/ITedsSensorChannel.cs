namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A channel that can read a TEDS sensor.
    /// </summary>
    public interface ITedsSensorChannel
    {
        bool SupportsTedsSensor { get; }

        /// <summary>
        /// Id of the TEDS chip read; 0 when none.
        /// </summary>
        ulong TedsId { get; }

        /// <summary>
        /// The data of the TEDS sensor read; null when none.
        /// </summary>
        ISpecificTedsSensorSpec TedsProperties { get; }
    }
}
