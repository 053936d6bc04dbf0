namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A channel the scaling calculator edits (a marker).
    /// </summary>
    public interface IScalingCalculatorChannel : IScalableChannel
    {
    }
}
