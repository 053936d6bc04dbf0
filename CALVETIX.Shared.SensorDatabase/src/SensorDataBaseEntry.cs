using System;
using System.Collections.Generic;
using System.Xml.Linq;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;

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

        /// <summary>
        /// A new type with linear output and physical ranges in the units given.
        /// </summary>
        public SensorDataBaseEntry(string manufacturer, SensorType typeId, string typeName, string sensorName, string outputUnit,
            double outputMin, double outputMax, string physicalUnit, double physicalMin, double physicalMax)
        {
            Manufacturer = manufacturer;
            SensorTypeId = typeId;
            SensorTypeName = typeName;
            SensorName = sensorName;
            SensorOutputUnit = outputUnit;
            SensorOutputRange = new RangeWithUnit(outputMin, outputMax, outputUnit);
            SensorPhysicalUnit = physicalUnit;
            SensorPhysicalRange = new RangeWithUnit(physicalMin, physicalMax, physicalUnit);
        }

        public List<ISpecificSensor> SpecificSensors { get; } = new List<ISpecificSensor>();
        public string PreferredSensorPhysicalUnit { get; set; }

        public override IList<SensorMode> PreferedSensorModes { get; } = new List<SensorMode>();

        /// <summary>
        /// Dimension of the physical range by name; a new one moves the range, with its numbers,
        /// into the user unit of that dimension.
        /// </summary>
        public string SensorPhysicalTypeName
        {
            get { return SensorPhysicalRange == null ? string.Empty : SensorPhysicalRange.PhysicalDimensionName; }
            set
            {
                SensorPhysicalUnit = UserUnit(value);
                SensorPhysicalRange = ChangeUnit(SensorPhysicalRange, SensorPhysicalUnit);
            }
        }

        /// <summary>
        /// Dimension of the output range by name, as SensorPhysicalTypeName.
        /// </summary>
        public string SensorOutputTypeName
        {
            get { return SensorOutputRange == null ? string.Empty : SensorOutputRange.PhysicalDimensionName; }
            set
            {
                SensorOutputUnit = UserUnit(value);
                SensorOutputRange = ChangeUnit(SensorOutputRange, SensorOutputUnit);
            }
        }

        private static string UserUnit(string dimensionName)
        {
            PhysicalDimensionTypes type = UnitConverter.PhysicalDimensionType(dimensionName);
            return UnitConverter.UnitName(type, UnitConverter.UserUnit(type));
        }

        private static RangeWithUnit ChangeUnit(RangeWithUnit range, string unit)
        {
            if (range == null)
                return new RangeWithUnit(0, 1, unit);
            return new RangeWithUnit(range.MinValue.ValueAs(range.MinValue.UnitString), range.MaxValue.ValueAs(range.MaxValue.UnitString), unit, range.IsSymetric);
        }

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

        /// <summary>
        /// The preferred device modes follow as a comma separated SensorModes attribute.
        /// </summary>
        internal override void WriteXml(XElement element)
        {
            base.WriteXml(element);
            if (PreferedSensorModes.Count > 0)
                element.Add(new XAttribute("SensorModes", string.Join(",", PreferedSensorModes)));
        }

        internal override void ReadXml(XElement element)
        {
            base.ReadXml(element);
            PreferedSensorModes.Clear();
            foreach (string name in ((string)element.Attribute("SensorModes") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                SensorMode mode;
                if (Enum.TryParse(name, out mode))
                    PreferedSensorModes.Add(mode);
            }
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
