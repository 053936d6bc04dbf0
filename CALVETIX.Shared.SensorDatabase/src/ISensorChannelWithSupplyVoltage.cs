using CALVETIX.Visual.Controls;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A channel that supplies its sensor.
    /// </summary>
    public interface ISensorChannelWithSupplyVoltage
    {
        double[] SensorSupplyValues { get; }
        /// <summary>
        /// Supply voltages the channel offers in the mode for a sensor of the resistance.
        /// </summary>
        double[] GetSensorSupplyValues(SensorMode mode, double resistance);
    }
}
