using System;
using System.Collections.Generic;
using CALVETIX.Shared.Base;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// TEDS parser on project level; its tables (manufacturers, templates) lie in the given
    /// application data folder. It decodes the basic TEDS (IEEE 1451.4): the first 64 bits, with
    /// manufacturer id (14 bits), model number (15), version letter (5, Chr5), version number (6)
    /// and serial number (24), least significant bit first.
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
            return sensor;
        }
    }
}
