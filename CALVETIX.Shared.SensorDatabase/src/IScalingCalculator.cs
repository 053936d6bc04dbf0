namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// The dialog that edits the scaling of channels.
    /// </summary>
    public interface IScalingCalculator
    {
    }
}
