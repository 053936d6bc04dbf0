using System.Collections.Generic;
using System.Xml.Linq;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A sensor type of the database; its instances follow as SpecificSensor child elements.
    /// </summary>
    public class SensorDataBaseEntry : SensorSpecEntry, IBaseSensor
    {
        public SensorDataBaseEntry()
        {
        }

        /// <summary>
        /// A new type with the data of the given sensor and no instances.
        /// </summary>
        public SensorDataBaseEntry(ISensorSpec spec)
        {
            CopySpec(spec);
        }

        public List<ISpecificSensor> SpecificSensors { get; } = new List<ISpecificSensor>();

        /// <summary>
        /// An instance of this library joins this type as its base sensor.
        /// </summary>
        public void AddSpecificSensor(ISpecificSensor sensor)
        {
            if (sensor is SpecificSensorDataBaseEntry entry)
                entry.BaseSensor = this;
            SpecificSensors.Add(sensor);
        }

        public void TransferBaseSensorSettings(ISensorSpec sensor)
        {
            CopySpec(sensor);
        }

        internal XElement ToXml(IEnumerable<ISpecificSensor> sensors)
        {
            var element = new XElement("Sensor");
            WriteXml(element);
            foreach (var sensor in sensors)
            {
                var child = new XElement("SpecificSensor");
                (sensor as SpecificSensorDataBaseEntry ?? new SpecificSensorDataBaseEntry(this, sensor)).WriteXml(child);
                element.Add(child);
            }
            return element;
        }
    }
}
