using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Shared.Base;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// TEDS parser on project level; its tables (manufacturers, templates) lie in the given
    /// application data folder. It decodes the basic TEDS (IEEE 1451.4): the first 64 bits, with
    /// manufacturer id (14 bits), model number (15), version letter (5, Chr5), version number (6)
    /// and serial number (24), least significant bit first. Of the standard templates that follow,
    /// it decodes the fields of templates 30 and 36 that the TEDS editor changes.
    /// </summary>
    public class TedsParser : ITedsParser
    {
        private readonly string databasePath;

        public TedsParser(string databasePath)
        {
            this.databasePath = databasePath;
        }

        /// <summary>
        /// Manufacturer names by their TEDS manufacturer id, from the manufacturer table.
        /// </summary>
        public static Dictionary<int, string> ManufacturerNames { get; } = new Dictionary<int, string>();

        public static IEnumerable<string> SensorManufacturerNames => ManufacturerNames.Values;

        /// <summary>
        /// Temperature range of the standard thermocouple types in °C; null for other types.
        /// </summary>
        public static RangeWithUnit ThermocouplePhysicalRange(ThermocoupleType type)
        {
            double[] range = ThermocoupleRange(type);
            return range == null ? null : new RangeWithUnit(range[0], range[1], "°C");
        }

        /// <summary>
        /// Thermoelectric voltage of the standard thermocouple types over their range, in mV.
        /// </summary>
        public static RangeWithUnit ThermocoupleSensorRange(ThermocoupleType type)
        {
            double[] range = ThermocoupleRange(type);
            return range == null ? null : new RangeWithUnit(range[2], range[3], "mV");
        }

        // Min and max temperature in °C and the voltages there in mV (IEC 60584-1).
        private static double[] ThermocoupleRange(ThermocoupleType type)
        {
            switch (type)
            {
                case ThermocoupleType.B: return new[] { 0, 1820, 0, 13.820 };
                case ThermocoupleType.E: return new[] { -270, 1000, -9.835, 76.373 };
                case ThermocoupleType.J: return new[] { -210, 1200, -8.095, 69.553 };
                case ThermocoupleType.K: return new[] { -270, 1372, -6.458, 54.886 };
                case ThermocoupleType.N: return new[] { -270, 1300, -4.345, 47.513 };
                case ThermocoupleType.R: return new[] { -50, 1768, -0.226, 21.103 };
                case ThermocoupleType.S: return new[] { -50, 1768, -0.236, 18.693 };
                case ThermocoupleType.T: return new[] { -270, 400, -6.258, 20.872 };
                default: return null;
            }
        }

        /// <summary>
        /// The sensor that the TEDS data describe. Its name is model number, version letter and
        /// version number (e.g. "1234B2"); its output and physical range are the given default range.
        /// </summary>
        public IEditableTedsSensor GetSensorDescriptionFromTedsData(ushort length, byte[] data, RangeWithUnit defaultRange)
        {
            ulong basic = 0;
            for (int i = 0; i < Math.Min(8, (int)length); i++)
                basic |= (ulong)data[i] << (8 * i);

            int manufacturerId = (int)(basic & 0x3FFF);
            string manufacturer;
            var sensor = new SpecificTedsSensorDataBaseEntry(new SensorDataBaseEntry())
            {
                TedsId = basic,
                Manufacturer = ManufacturerNames.TryGetValue(manufacturerId, out manufacturer) ? manufacturer : manufacturerId.ToString(),
                SensorName = string.Format("{0}{1}{2}", (basic >> 14) & 0x7FFF, EditableTedsProperty.Char5Array[(basic >> 29) & 0x1F], (basic >> 34) & 0x3F),
                SensorSerialNumber = ((basic >> 40) & 0xFFFFFF).ToString(),
                SensorOutputRange = defaultRange,
                SensorOutputUnit = defaultRange.MinValue.UnitString,
                SensorPhysicalRange = new RangeWithUnit(defaultRange),
                SensorPhysicalUnit = defaultRange.MinValue.UnitString
            };
            ReadTemplate(length, data, sensor);
            return sensor;
        }

        /// <summary>
        /// Physical units of template 30 by their measurand code.
        /// </summary>
        private static readonly string[] MeasurandUnits = { "K", "°C", "Pa", "N", "m", "m/s²", "V", "A", "Hz", "rad" };

        /// <summary>
        /// Thermocouple types of template 36 by their codes 0 to 7.
        /// </summary>
        private static readonly ThermocoupleType[] ThermocoupleCodes = { ThermocoupleType.B, ThermocoupleType.E, ThermocoupleType.J, ThermocoupleType.K, ThermocoupleType.N, ThermocoupleType.R, ThermocoupleType.S, ThermocoupleType.T };

        /// <summary>
        /// The fields of the standard templates after the template id, in their order. Fields of
        /// an encoding this parser does not edit (ConRelRes) stand as Invalid, for their width.
        /// </summary>
        private static EditableTedsProperty[] TemplateFields(uint templateId)
        {
            switch (templateId)
            {
                case 30: // High level voltage output sensor
                    return new[]
                    {
                        new EditableTedsProperty(TedsEditableProperty.PhysicalMeasurementUnit, TedsDataTypes.BINARYINTEGER, 6),
                        new EditableTedsProperty(TedsEditableProperty.SensorPhysicalMin, TedsDataTypes.FLOAT, 32),
                        new EditableTedsProperty(TedsEditableProperty.SensorPhysicalMax, TedsDataTypes.FLOAT, 32),
                        new EditableTedsProperty(TedsEditableProperty.SensorOutputMin, TedsDataTypes.BINARY, 16, "V", -100, 100),
                        new EditableTedsProperty(TedsEditableProperty.SensorOutputMax, TedsDataTypes.BINARY, 16, "V", -100, 100),
                        new EditableTedsProperty(TedsEditableProperty.CouplingACDC, TedsDataTypes.BINARYINTEGER, 1),
                        new EditableTedsProperty(TedsEditableProperty.InputResistance, TedsDataTypes.BINARY, 16, "Ohm", 0, 6553.5),
                        new EditableTedsProperty(TedsEditableProperty.Invalid, TedsDataTypes.BINARY, 6), // response time
                        new EditableTedsProperty(TedsEditableProperty.ReferenceSensorSupply, TedsDataTypes.BINARY, 8, "V", 0, 25.5),
                        new EditableTedsProperty(TedsEditableProperty.SensorSupplyMin, TedsDataTypes.BINARY, 8, "V", 0, 25.5),
                        new EditableTedsProperty(TedsEditableProperty.SensorSupplyMax, TedsDataTypes.BINARY, 8, "V", 0, 25.5),
                        new EditableTedsProperty(TedsEditableProperty.Invalid, TedsDataTypes.BINARY, 6), // supply current draw
                        new EditableTedsProperty(TedsEditableProperty.Calendar, TedsDataTypes.BINARYINTEGER, 16, "d"),
                        new EditableTedsProperty(TedsEditableProperty.CalibrationInitials, TedsDataTypes.ASCII, 15),
                        new EditableTedsProperty(TedsEditableProperty.CalibrationPeriod, TedsDataTypes.BINARYINTEGER, 12, "d"),
                        new EditableTedsProperty(TedsEditableProperty.Invalid, TedsDataTypes.BINARYINTEGER, 11) // measurement location id
                    };
                case 36: // Thermocouple
                    return new[]
                    {
                        new EditableTedsProperty(TedsEditableProperty.SensorPhysicalMin, TedsDataTypes.BINARY, 11, "°C", -273, 1774),
                        new EditableTedsProperty(TedsEditableProperty.SensorPhysicalMax, TedsDataTypes.BINARY, 11, "°C", -273, 1774),
                        new EditableTedsProperty(TedsEditableProperty.SensorOutputMin, TedsDataTypes.BINARY, 7, "V", -0.025, 0.102),
                        new EditableTedsProperty(TedsEditableProperty.SensorOutputMax, TedsDataTypes.BINARY, 7, "V", -0.025, 0.102),
                        new EditableTedsProperty(TedsEditableProperty.ThermocoupleType, TedsDataTypes.BINARYINTEGER, 4),
                        new EditableTedsProperty(TedsEditableProperty.ColdJunctionCompensationType, TedsDataTypes.BINARYINTEGER, 1),
                        new EditableTedsProperty(TedsEditableProperty.Invalid, TedsDataTypes.BINARY, 6), // sensor impedance
                        new EditableTedsProperty(TedsEditableProperty.Invalid, TedsDataTypes.BINARY, 6), // response time
                        new EditableTedsProperty(TedsEditableProperty.Calendar, TedsDataTypes.BINARYINTEGER, 16, "d"),
                        new EditableTedsProperty(TedsEditableProperty.CalibrationInitials, TedsDataTypes.ASCII, 15),
                        new EditableTedsProperty(TedsEditableProperty.CalibrationPeriod, TedsDataTypes.BINARYINTEGER, 12, "d"),
                        new EditableTedsProperty(TedsEditableProperty.Invalid, TedsDataTypes.BINARYINTEGER, 11) // measurement location id
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Decodes the template after the basic TEDS: a 2-bit selector (0 for a standard template),
        /// the 8-bit template id and the template's fields. Data without a known template keep
        /// only the basic TEDS.
        /// </summary>
        private static void ReadTemplate(ushort length, byte[] data, SpecificTedsSensorDataBaseEntry sensor)
        {
            if (length * 8 < 74)
                return;
            ulong header = new EditableTedsProperty(TedsEditableProperty.Invalid, TedsDataTypes.BINARYINTEGER, 10) { StartBit = 64 }.GetBits(data);
            if ((header & 3) != 0)
                return;
            uint templateId = (uint)(header >> 2);
            var fields = TemplateFields(templateId);
            if (fields == null || length * 8 < 74 + fields.Sum(f => f.BitCount))
                return;
            sensor.TemplateID = templateId;
            // A template without excitation fields gives a sensor without supply: 0 V.
            sensor.SensorSupply = new RangeWithUnit(0, 0, "V");
            sensor.SensorOutputUnit = "V";
            if (templateId == 30)
                for (uint i = 0; i < MeasurandUnits.Length; i++)
                    sensor.SupportedTedsUnits[i] = MeasurandUnits[i];
            else
                sensor.SensorPhysicalUnit = "°C";
            var values = new Dictionary<TedsEditableProperty, double>();
            uint start = 74;
            foreach (var f in fields)
            {
                f.StartBit = start;
                start += f.BitCount;
                if (f.Property == TedsEditableProperty.Invalid)
                    continue;
                sensor.EditableTedsProperties[f.Property] = f;
                double value = f.DataType == TedsDataTypes.ASCII ? 0 : f.GetValue(data);
                values[f.Property] = value;
                switch (f.Property)
                {
                    case TedsEditableProperty.PhysicalMeasurementUnit:
                        sensor.SensorPhysicalUnit = value < MeasurandUnits.Length ? MeasurandUnits[(int)value] : string.Empty;
                        break;
                    case TedsEditableProperty.SensorPhysicalMax:
                        sensor.SensorPhysicalRange = new RangeWithUnit(values[TedsEditableProperty.SensorPhysicalMin], value, sensor.SensorPhysicalUnit);
                        break;
                    case TedsEditableProperty.SensorOutputMax:
                        sensor.SensorOutputRange = new RangeWithUnit(values[TedsEditableProperty.SensorOutputMin], value, "V");
                        break;
                    case TedsEditableProperty.CouplingACDC:
                        sensor.UserProperties["AC or DC Coupling"] = value == 0 ? "DC" : "AC";
                        break;
                    case TedsEditableProperty.InputResistance:
                        sensor.Resistance = value;
                        break;
                    case TedsEditableProperty.ReferenceSensorSupply:
                        sensor.ReferenceSensorSupply = new ValueWithUnit(value, "V");
                        break;
                    case TedsEditableProperty.SensorSupplyMax:
                        sensor.SensorSupply = new RangeWithUnit(values[TedsEditableProperty.SensorSupplyMin], value, "V");
                        break;
                    case TedsEditableProperty.ThermocoupleType:
                        // Codes 0 to 7 are the letter types, 8 none of them, 9 user defined.
                        sensor.ThermocoupleType = value < 8 ? ThermocoupleCodes[(int)value] : value == 8 ? ThermocoupleType.None : value == 9 ? ThermocoupleType.CustomUserDefined : ThermocoupleType.Invalid;
                        break;
                    case TedsEditableProperty.ColdJunctionCompensationType:
                        sensor.ColdJunctionCompensation = value == 0;
                        break;
                    case TedsEditableProperty.Calendar:
                        sensor.CalibrationDate = new DateTime(1998, 1, 1).AddDays(value);
                        break;
                    case TedsEditableProperty.CalibrationInitials:
                        sensor.CalibrationInitials = f.GetText(data);
                        break;
                    case TedsEditableProperty.CalibrationPeriod:
                        sensor.CalibrationExpirationDate = sensor.CalibrationDate.AddDays(value);
                        break;
                }
            }
        }
    }
}
