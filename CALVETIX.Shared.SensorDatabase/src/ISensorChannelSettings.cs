namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Sensor data of a channel: sensitivity (mV per reference physical value), supply and physical range.
    /// </summary>
    public interface ISensorChannelSettings
    {
        double SensorSensitivity { get; }
        double SensorSupply { get; }
        bool SensorSupplySymetric { get; }
        double SensorPhysicalMax { get; }
        double SensorPhysicalMin { get; }
        bool SensorIsRatiometric { get; }
        double SensorSensitivityPhysicalReferenceValue { get; }
        bool UnipolarSensorSupplySymetric { get; }
    }
}
