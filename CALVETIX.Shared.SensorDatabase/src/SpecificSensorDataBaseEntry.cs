/*
 * Describes one physical sensor of a given type: it starts from the type's data sheet values or
 * from another instance, and adds serial number, TEDS identity, calibration dates and TEDS
 * template values. Its preferred input modes come from the type it links to. The XML form extends
 * the base element with serial number, TEDS id and calibration attributes; template id, template
 * manufacturer, excitation type, range flag and sensitivity move only through
 * TransferSpecificSensorSettings.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Shared.Types;
using System.Xml.Linq;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A sensor instance: the data of its type, which it may change, plus serial number, TEDS id
    /// and calibration.
    /// </summary>
    public class SpecificSensorDataBaseEntry : SensorSpecEntry, ISpecificSensor, ISpecificTedsSensorSpec
    {
        /// <summary>
        /// A new instance of the type, starting with the type's data.
        /// </summary>
        public SpecificSensorDataBaseEntry(IBaseSensor baseSensor)
        {
            BaseSensor = baseSensor;
            // BaseSensor is set first; the copy then fills each data sheet value with the type's,
            // leaving the instance fields at their defaults.
            CopySpec(baseSensor);
        }

        /// <summary>
        /// A copy of the sensor under the given type.
        /// </summary>
        public SpecificSensorDataBaseEntry(IBaseSensor baseSensor, ISpecificSensorSpec sensor)
        {
            BaseSensor = baseSensor;
            // The data come from the given sensor, not from baseSensor, which only supplies the
            // type link and so the preferred modes.
            TransferSpecificSensorSettings(sensor);
        }

        public IBaseSensor BaseSensor { get; internal set; }

        /// <summary>
        /// Those of the sensor type.
        /// </summary>
        public override IList<SensorMode> PreferedSensorModes
        {
            // Needs BaseSensor set; a null type makes this getter throw.
            get { return BaseSensor.PreferedSensorModes; }
        }

        public override string UniqueName
        {
            // E.g. "ABC P3" with serial 12345 gives "ABC P3 12345"; an empty serial leaves a
            // trailing space.
            get { return base.UniqueName + " " + SensorSerialNumber; }
        }
        public string SensorSerialNumber { get; set; } = string.Empty;
        public ulong TedsId { get; set; }
        public DateTime CalibrationDate { get; set; }
        public DateTime CalibrationExpirationDate { get; set; }
        public string CalibrationInitials { get; set; } = string.Empty;
        public uint TemplateID { get; set; }
        public ushort TemplateManufacturerID { get; set; }
        public TedsSensorExcitationType ExcitationType { get; set; }
        public bool SensorRangeFixed { get; set; }
        public double Sensitivity { get; set; }

        public void TransferSpecificSensorSettings(ISpecificSensorSpec sensor)
        {
            CopySpec(sensor);
            SensorSerialNumber = sensor.SensorSerialNumber;
            TedsId = sensor.TedsId;
            CalibrationDate = sensor.CalibrationDate;
            CalibrationExpirationDate = sensor.CalibrationExpirationDate;
            CalibrationInitials = sensor.CalibrationInitials;
            // A source without TEDS template data leaves this entry's template values as they are.
            if (sensor is ISpecificTedsSensorSpec teds)
            {
                TemplateID = teds.TemplateID;
                TemplateManufacturerID = teds.TemplateManufacturerID;
                ExcitationType = teds.ExcitationType;
                SensorRangeFixed = teds.SensorRangeFixed;
                Sensitivity = teds.Sensitivity;
            }
        }

        internal override void WriteXml(XElement element)
        {
            base.WriteXml(element);
            // Dates are written in XML date-time form and TedsId as its decimal value.
            element.Add(new XAttribute("SerialNumber", SensorSerialNumber ?? string.Empty),
                new XAttribute("TedsId", TedsId),
                new XAttribute("CalibrationDate", CalibrationDate),
                new XAttribute("CalibrationExpirationDate", CalibrationExpirationDate),
                new XAttribute("CalibrationInitials", CalibrationInitials ?? string.Empty));
        }

        internal override void ReadXml(XElement element)
        {
            base.ReadXml(element);
            SensorSerialNumber = (string)element.Attribute("SerialNumber") ?? string.Empty;
            // Missing attributes reset these fields rather than keeping current values: 0 for the
            // TEDS id and DateTime.MinValue for both dates.
            TedsId = (ulong?)element.Attribute("TedsId") ?? 0;
            CalibrationDate = (DateTime?)element.Attribute("CalibrationDate") ?? DateTime.MinValue;
            CalibrationExpirationDate = (DateTime?)element.Attribute("CalibrationExpirationDate") ?? DateTime.MinValue;
            CalibrationInitials = (string)element.Attribute("CalibrationInitials") ?? string.Empty;
        }
    }
}
