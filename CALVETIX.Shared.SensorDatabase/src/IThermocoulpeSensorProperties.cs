namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Thermocouple data of a temperature sensor.
    /// </summary>
    public interface IThermocoulpeSensorProperties
    {
        ThermocoupleType ThermocoupleType { get; }
        bool ColdJunctionCompensation { get; }
    }
}
