namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Linear scaling of a channel: physical = sensor value * factor + offset.
    /// </summary>
    public interface IScalingSettings
    {
        double ScalingFactor { get; }
        double ScalingOffset { get; }
    }
}
