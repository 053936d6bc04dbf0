namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A channel that can take a passive or active sensor.
    /// </summary>
    public interface ISensorChannel : ISensorChannelSettings
    {
        bool SupportsSensor { get; }
    }
}
