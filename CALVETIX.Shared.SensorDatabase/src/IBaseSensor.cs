using System.Collections.Generic;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A sensor type of the database with its serial-numbered instances.
    /// </summary>
    public interface IBaseSensor : ISensorSpec
    {
        List<ISpecificSensor> SpecificSensors { get; }

        /// <summary>
        /// Physical unit in which the sensor's values are shown.
        /// </summary>
        string PreferredSensorPhysicalUnit { get; set; }

        bool IsModifiable { get; }

        void AddSpecificSensor(ISpecificSensor sensor);

        /// <summary>
        /// Takes the type data (not serial number, TEDS id or calibration) from the sensor.
        /// </summary>
        void TransferBaseSensorSettings(ISensorSpec sensor);
    }
}
