namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A channel that takes a sensor from the sensor database.
    /// </summary>
    public interface ISensorDatabaseChannel : ISensorDatabaseChannelSettings
    {

    }
}
