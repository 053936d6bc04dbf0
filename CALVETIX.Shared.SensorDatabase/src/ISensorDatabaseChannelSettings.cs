namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// The database sensor chosen for a channel.
    /// </summary>
    public interface ISensorDatabaseChannelSettings
    {
        string SensorName { get; }
        string SensorSerialNumber { get; }
    }
}
