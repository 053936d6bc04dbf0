using System;
using System.Xml.Linq;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A sensor instance: the data of its type, which it may change, plus serial number, TEDS id
    /// and calibration.
    /// </summary>
    public class SpecificSensorDataBaseEntry : SensorSpecEntry, ISpecificSensor
    {
        /// <summary>
        /// A new instance of the type, starting with the type's data.
        /// </summary>
        public SpecificSensorDataBaseEntry(IBaseSensor baseSensor)
        {
            BaseSensor = baseSensor;
            CopySpec(baseSensor);
        }

        /// <summary>
        /// A copy of the sensor under the given type.
        /// </summary>
        public SpecificSensorDataBaseEntry(IBaseSensor baseSensor, ISpecificSensorSpec sensor)
        {
            BaseSensor = baseSensor;
            TransferSpecificSensorSettings(sensor);
        }

        public IBaseSensor BaseSensor { get; internal set; }
        public string SensorSerialNumber { get; set; } = string.Empty;
        public ulong TedsId { get; set; }
        public DateTime CalibrationDate { get; set; }
        public DateTime CalibrationExpirationDate { get; set; }

        public void TransferSpecificSensorSettings(ISpecificSensorSpec sensor)
        {
            CopySpec(sensor);
            SensorSerialNumber = sensor.SensorSerialNumber;
            TedsId = sensor.TedsId;
            CalibrationDate = sensor.CalibrationDate;
            CalibrationExpirationDate = sensor.CalibrationExpirationDate;
        }

        internal override void WriteXml(XElement element)
        {
            base.WriteXml(element);
            element.Add(new XAttribute("SerialNumber", SensorSerialNumber ?? string.Empty),
                new XAttribute("TedsId", TedsId),
                new XAttribute("CalibrationDate", CalibrationDate),
                new XAttribute("CalibrationExpirationDate", CalibrationExpirationDate));
        }

        internal override void ReadXml(XElement element)
        {
            base.ReadXml(element);
            SensorSerialNumber = (string)element.Attribute("SerialNumber") ?? string.Empty;
            TedsId = (ulong?)element.Attribute("TedsId") ?? 0;
            CalibrationDate = (DateTime?)element.Attribute("CalibrationDate") ?? DateTime.MinValue;
            CalibrationExpirationDate = (DateTime?)element.Attribute("CalibrationExpirationDate") ?? DateTime.MinValue;
        }
    }
}
