namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Sensor range of a free two-point scaling.
    /// </summary>
    public interface IFreeScalingSettings
    {
        double FreeSensorMin { get; }
        double FreeSensorMax { get; }
    }
}
