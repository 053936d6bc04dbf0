using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// The sensor database read from XML files: a base file shipped with the program, then the
    /// user's own sensors and those taken from TEDS, each in its own file. Only what was not read
    /// from the base file is saved again. Unreadable files throw XmlException.
    /// </summary>
    public class SensorDatabaseXML : ISensorDatabase
    {
        private readonly List<IBaseSensor> sensors = new List<IBaseSensor>();
        /// <summary>
        /// Types and instances read from the base file.
        /// </summary>
        private readonly HashSet<object> baseFileSensors = new HashSet<object>();

        public SensorDatabaseXML()
        {
        }

        public SensorDatabaseXML(string fileName)
        {
            ReadFile(fileName, true);
        }

        /// <summary>
        /// Adds the sensors of a user or TEDS file; instances replace those with the same serial
        /// number.
        /// </summary>
        public void ReadUserSensorsFromFile(string fileName)
        {
            ReadFile(fileName, false);
        }

        public List<IBaseSensor> SensorList
        {
            get { return sensors; }
        }

        public int Count
        {
            get { return sensors.Count; }
        }

        public IBaseSensor this[int index]
        {
            get { return sensors[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return sensors.GetEnumerator();
        }

        /// <summary>
        /// A serial number already used within the type is raised by one (non-numeric: "0") until
        /// it is free. A sensor of an unknown type gets a new type.
        /// </summary>
        public bool AddSensor(ref ISpecificSensor newSpecSensor)
        {
            IBaseSensor baseSensor = FindBaseSensor(newSpecSensor);
            if (baseSensor == null)
            {
                baseSensor = new SensorDataBaseEntry(newSpecSensor);
                sensors.Add(baseSensor);
            }
            string serial = newSpecSensor.SensorSerialNumber ?? string.Empty;
            while (baseSensor.SpecificSensors.Any(o => o.SensorSerialNumber.Trim() == serial.Trim()))
            {
                int number;
                serial = int.TryParse(serial.Trim(), out number) ? (number + 1).ToString() : "0";
            }
            newSpecSensor.SensorSerialNumber = serial;
            baseSensor.AddSpecificSensor(newSpecSensor);
            return true;
        }

        /// <summary>
        /// Without a serial number the sensor replaces its type's data, otherwise the instance
        /// with the same serial number (or is added).
        /// </summary>
        public bool AddOrReplaceSensor(ISpecificSensor newSpecSensor)
        {
            IBaseSensor baseSensor = FindBaseSensor(newSpecSensor);
            if (baseSensor == null)
            {
                baseSensor = new SensorDataBaseEntry(newSpecSensor);
                sensors.Add(baseSensor);
            }
            else if (string.IsNullOrEmpty(newSpecSensor.SensorSerialNumber))
            {
                baseSensor.TransferBaseSensorSettings(newSpecSensor);
            }
            if (string.IsNullOrEmpty(newSpecSensor.SensorSerialNumber))
                return true;

            ISpecificSensor found = baseSensor.SpecificSensors.Find(o => o.SensorSerialNumber == newSpecSensor.SensorSerialNumber);
            if (found != null)
                found.TransferSpecificSensorSettings(newSpecSensor);
            else
                baseSensor.AddSpecificSensor(newSpecSensor);
            return true;
        }

        /// <summary>
        /// Without a matching serial number the whole type goes; the last instance takes its
        /// type along.
        /// </summary>
        public bool RemoveSensor(ISpecificSensor entry)
        {
            IBaseSensor baseSensor = FindBaseSensor(entry);
            if (baseSensor == null)
                return false;
            int index = baseSensor.SpecificSensors.FindIndex(o => o.SensorSerialNumber == entry.SensorSerialNumber);
            if (index >= 0)
                baseSensor.SpecificSensors.RemoveAt(index);
            if (index < 0 || baseSensor.SpecificSensors.Count == 0)
                sensors.Remove(baseSensor);
            return true;
        }

        /// <summary>
        /// Saves the user's sensors that carry no TEDS id, and the user's types.
        /// </summary>
        public void SaveUserSensorsToFile(string fileName)
        {
            Save(fileName, false);
        }

        /// <summary>
        /// Saves the sensors taken from TEDS (with a TEDS id) that are not in the base file.
        /// </summary>
        public void SaveTedsSensorsToFile(string fileName)
        {
            Save(fileName, true);
        }

        private void Save(string fileName, bool teds)
        {
            var root = new XElement("SensorDatabase");
            foreach (SensorDataBaseEntry sensor in sensors.OfType<SensorDataBaseEntry>())
            {
                var instances = sensor.SpecificSensors.Where(o => !baseFileSensors.Contains(o) && (o.TedsId != 0) == teds).ToList();
                if (instances.Count > 0 || (!teds && sensor.SpecificSensors.Count == 0 && !baseFileSensors.Contains(sensor)))
                    root.Add(sensor.ToXml(instances));
            }
            new XDocument(root).Save(fileName);
        }

        private void ReadFile(string fileName, bool baseFile)
        {
            foreach (var element in XDocument.Load(fileName).Root.Elements("Sensor"))
            {
                var type = new SensorDataBaseEntry();
                type.ReadXml(element);
                IBaseSensor baseSensor = FindBaseSensor(type);
                if (baseSensor == null)
                {
                    baseSensor = type;
                    sensors.Add(type);
                    if (baseFile)
                    {
                        baseFileSensors.Add(type);
                        type.IsModifiable = false;
                    }
                }
                foreach (var child in element.Elements("SpecificSensor"))
                {
                    var sensor = new SpecificSensorDataBaseEntry(baseSensor);
                    sensor.ReadXml(child);
                    if (baseFile)
                    {
                        baseFileSensors.Add(sensor);
                        sensor.IsModifiable = false;
                    }
                    AddOrReplaceSensor(sensor);
                }
            }
        }

        private IBaseSensor FindBaseSensor(ISensorSpec sensor)
        {
            return sensors.Find(o => o.SensorName == sensor.SensorName && o.Manufacturer == sensor.Manufacturer &&
                                     o.SensorTypeId == sensor.SensorTypeId && o.SensorTypeName == sensor.SensorTypeName);
        }
    }
}
