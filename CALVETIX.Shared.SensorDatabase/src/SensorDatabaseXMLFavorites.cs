using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// The favourite sensors, kept in their own XML file by manufacturer, name, type and serial
    /// number (empty for a sensor type). A missing file is an empty list.
    /// </summary>
    public class SensorDatabaseXMLFavorites
    {
        private static readonly string[] Attributes = { "Manufacturer", "Name", "SensorTypeId", "SensorTypeName", "SerialNumber" };
        private readonly string fileName;
        private readonly HashSet<string> favorites = new HashSet<string>();

        public SensorDatabaseXMLFavorites(string fileName)
        {
            this.fileName = fileName;
            Read();
        }

        public bool Contains(ISensorSpec sensor)
        {
            return favorites.Contains(Key(sensor));
        }

        public void Add(ISensorSpec sensor)
        {
            favorites.Add(Key(sensor));
        }

        public void Remove(ISensorSpec sensor)
        {
            favorites.Remove(Key(sensor));
        }

        /// <summary>
        /// Reads the file again; changes not written are lost.
        /// </summary>
        public void Read()
        {
            favorites.Clear();
            if (!File.Exists(fileName))
                return;
            foreach (var element in XDocument.Load(fileName).Root.Elements("Favorite"))
                favorites.Add(string.Join("\n", Attributes.Select(o => (string)element.Attribute(o) ?? string.Empty)));
        }

        public void Write()
        {
            new XDocument(new XElement("Favorites", favorites.Select(key =>
                new XElement("Favorite", key.Split('\n').Select((value, i) => new XAttribute(Attributes[i], value)))))).Save(fileName);
        }

        private static string Key(ISensorSpec sensor)
        {
            var serialNumber = sensor is ISpecificSensorSpec specific ? specific.SensorSerialNumber : string.Empty;
            return string.Join("\n", sensor.Manufacturer, sensor.SensorName, sensor.SensorTypeId, sensor.SensorTypeName, serialNumber);
        }
    }
}
