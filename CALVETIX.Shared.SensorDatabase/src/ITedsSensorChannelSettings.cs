namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// The TEDS sensor data kept in a channel's settings.
    /// </summary>
    public interface ITedsSensorChannelSettings
    {
        ulong TedsId { get; }
    }
}
