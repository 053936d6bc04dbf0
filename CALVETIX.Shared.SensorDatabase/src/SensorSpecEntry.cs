/*
 * Keeps a sensor's data sheet values as settable properties that sensor types and instances share,
 * derives from the output and physical ranges a linear scaling from output to physical values, and
 * moves the values to and from the attributes of one XML element. Subclasses fill an entry either
 * through CopySpec from another spec or through ReadXml, and store it through WriteXml. Both XML
 * methods are virtual, so a derived entry can add its own attributes after the base ones. ReadXml
 * reads onto the current values, so an entry that already holds its type's data keeps some of them
 * where the element has no attribute.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Data sheet values shared by sensor types and sensor instances, and their XML form: one
    /// attribute per value, user properties as Property child elements.
    /// </summary>
    public abstract class SensorSpecEntry : ISensorSpec, IDMSSensorProperties, IThermocoulpeSensorProperties
    {
        public string SensorName { get; set; } = string.Empty;
        public string Manufacturer { get; set; } = string.Empty;
        public SensorType SensorTypeId { get; set; }
        public string SensorTypeName { get; set; } = string.Empty;
        public RangeWithUnit SensorOutputRange { get; set; }
        public string SensorOutputUnit { get; set; } = string.Empty;
        public RangeWithUnit SensorPhysicalRange { get; set; }
        public string SensorPhysicalUnit { get; set; } = string.Empty;
        public RangeWithUnit SensorSupply { get; set; }
        public ValueWithUnit ReferenceSensorSupply { get; set; }
        public ValueWithUnit SensorSupplyCurrentMax { get; set; }
        public bool OutputProportionalToSupply { get; set; }
        /// <summary>
        /// Never null after CopySpec or ReadXml, which both put a fresh dictionary here; WriteXml
        /// enumerates it without a null check.
        /// </summary>
        public Dictionary<string, string> UserProperties { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// These defaults match the fallbacks in ReadXml: an unknown bridge type, bridge factor 1
        /// and k-factor 2.
        /// </summary>
        public BridgeType BridgeType { get; set; } = BridgeType.Unknown;
        public double BridgeFactor { get; set; } = 1.0;
        public double LateralStrainFactor { get; set; }
        public double KFactor { get; set; } = 2.0;
        public double EpsilonMax { get; set; }
        public double Resistance { get; set; }
        /// <summary>
        /// These two arrays and ChannelName are carried over by CopySpec but have no attribute in
        /// WriteXml or ReadXml.
        /// </summary>
        public double[,] LinearizationValues { get; set; }
        public double[] PolynomCoefficients { get; set; }
        public string ChannelName { get; set; }
        public ThermocoupleType ThermocoupleType { get; set; }
        public bool ColdJunctionCompensation { get; set; }
        /// <summary>
        /// False for what the base file ships: those sensors are not changed.
        /// </summary>
        public bool IsModifiable { get; internal set; } = true;

        /// <summary>
        /// Each subclass supplies these; instance entries take them from their type.
        /// </summary>
        public abstract IList<SensorMode> PreferedSensorModes { get; }

        public virtual string UniqueName
        {
            // Virtual so that an instance can append its serial number; e.g. manufacturer "ABC"
            // and name "P3" give "ABC P3".
            get { return Manufacturer + " " + SensorName; }
        }

        /// <summary>
        /// Linear map of the output range onto the physical range; 1 without both ranges.
        /// </summary>
        public double ScalingFactor
        {
            get
            {
                if (SensorOutputRange == null || SensorPhysicalRange == null)
                    return 1.0;
                // Slope of the line through (output min, physical min) and (output max, physical
                // max): output 4 to 20 and physical 0 to 100 give 100 / 16 = 6.25. The raw Value
                // of each limit is used, with no unit conversion. Equal output limits divide by
                // zero in double arithmetic and give infinity or NaN, not an exception.
                return (SensorPhysicalRange.MaxValue.Value - SensorPhysicalRange.MinValue.Value) /
                       (SensorOutputRange.MaxValue.Value - SensorOutputRange.MinValue.Value);
            }
        }

        /// <summary>
        /// Maps the output minimum onto the physical minimum; 0 without both ranges.
        /// </summary>
        public double ScalingOffset
        {
            get
            {
                if (SensorOutputRange == null || SensorPhysicalRange == null)
                    return 0.0;
                // Intercept of that line: 0 - 4 * 6.25 = -25, so an output of 20 maps to 20 * 6.25
                // - 25 = 100, the physical maximum.
                return SensorPhysicalRange.MinValue.Value - SensorOutputRange.MinValue.Value * ScalingFactor;
            }
        }

        /// <summary>
        /// Copies the data sheet values; the strain gauge values only when the source has them.
        /// </summary>
        protected void CopySpec(ISensorSpec spec)
        {
            SensorName = spec.SensorName;
            Manufacturer = spec.Manufacturer;
            SensorTypeId = spec.SensorTypeId;
            SensorTypeName = spec.SensorTypeName;
            // Ranges and supply values are passed to their types' constructors, or stay null when
            // the source has none.
            SensorOutputRange = spec.SensorOutputRange == null ? null : new RangeWithUnit(spec.SensorOutputRange);
            SensorOutputUnit = spec.SensorOutputUnit;
            SensorPhysicalRange = spec.SensorPhysicalRange == null ? null : new RangeWithUnit(spec.SensorPhysicalRange);
            SensorPhysicalUnit = spec.SensorPhysicalUnit;
            SensorSupply = spec.SensorSupply == null ? null : new RangeWithUnit(spec.SensorSupply);
            ReferenceSensorSupply = spec.ReferenceSensorSupply == null ? null : new ValueWithUnit(spec.ReferenceSensorSupply);
            SensorSupplyCurrentMax = spec.SensorSupplyCurrentMax == null ? null : new ValueWithUnit(spec.SensorSupplyCurrentMax);
            OutputProportionalToSupply = spec.OutputProportionalToSupply;
            // A new dictionary, empty for a null source, so adding keys here leaves the source's
            // dictionary unchanged; Clone likewise gives new arrays of the same doubles.
            UserProperties = spec.UserProperties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(spec.UserProperties);
            LinearizationValues = (double[,])spec.LinearizationValues?.Clone();
            PolynomCoefficients = (double[])spec.PolynomCoefficients?.Clone();
            ChannelName = spec.ChannelName;
            // A source without the thermocouple or strain gauge interface leaves those properties
            // at their current values, not at defaults.
            if (spec is IThermocoulpeSensorProperties thermocouple)
            {
                ThermocoupleType = thermocouple.ThermocoupleType;
                ColdJunctionCompensation = thermocouple.ColdJunctionCompensation;
            }
            if (spec is IDMSSensorProperties dms)
            {
                BridgeType = dms.BridgeType;
                BridgeFactor = dms.BridgeFactor;
                LateralStrainFactor = dms.LateralStrainFactor;
                KFactor = dms.KFactor;
                EpsilonMax = dms.EpsilonMax;
                Resistance = dms.Resistance;
            }
        }

        /// <summary>
        /// Writes each scalar as an attribute, enums by member name, and doubles and bools in XML
        /// form; ranges follow only when set, then user properties as child elements. It only adds,
        /// so call it on an element without these attributes: adding an attribute name that is
        /// already present makes XElement.Add throw.
        /// </summary>
        internal virtual void WriteXml(XElement element)
        {
            element.Add(new XAttribute("Name", SensorName ?? string.Empty),
                new XAttribute("Manufacturer", Manufacturer ?? string.Empty),
                new XAttribute("SensorTypeId", SensorTypeId),
                new XAttribute("SensorTypeName", SensorTypeName ?? string.Empty),
                new XAttribute("OutputUnit", SensorOutputUnit ?? string.Empty),
                new XAttribute("PhysicalUnit", SensorPhysicalUnit ?? string.Empty),
                new XAttribute("Ratiometric", OutputProportionalToSupply),
                new XAttribute("BridgeType", BridgeType),
                new XAttribute("BridgeFactor", BridgeFactor),
                new XAttribute("LateralStrainFactor", LateralStrainFactor),
                new XAttribute("KFactor", KFactor),
                new XAttribute("EpsilonMax", EpsilonMax),
                new XAttribute("Resistance", Resistance),
                new XAttribute("ThermocoupleType", ThermocoupleType),
                new XAttribute("ColdJunctionCompensation", ColdJunctionCompensation));
            WriteRange(element, "Output", SensorOutputRange, SensorOutputUnit);
            WriteRange(element, "Physical", SensorPhysicalRange, SensorPhysicalUnit);
            // Supply limits are stored in volts; output and physical limits in their own unit
            // strings.
            WriteRange(element, "Supply", SensorSupply, "V");
            if (ReferenceSensorSupply != null)
                element.Add(new XAttribute("ReferenceSupply", ReferenceSensorSupply.Value));
            if (SensorSupplyCurrentMax != null)
                element.Add(new XAttribute("SupplyCurrentMax", SensorSupplyCurrentMax.Value));
            // A null value is written as empty text, so it reads back as an empty string, not
            // null.
            foreach (var property in UserProperties)
                element.Add(new XElement("Property", new XAttribute("Key", property.Key), new XAttribute("Value", property.Value ?? string.Empty)));
        }

        /// <summary>
        /// Strings fall back to empty and strain gauge values to the same defaults as the property
        /// initializers; thermocouple values, ranges and supply values fall back to what the entry
        /// already holds.
        /// </summary>
        internal virtual void ReadXml(XElement element)
        {
            SensorName = (string)element.Attribute("Name") ?? string.Empty;
            Manufacturer = (string)element.Attribute("Manufacturer") ?? string.Empty;
            SensorTypeId = ReadEnum(element, "SensorTypeId", SensorType.UNKNOWN);
            SensorTypeName = (string)element.Attribute("SensorTypeName") ?? string.Empty;
            SensorOutputUnit = (string)element.Attribute("OutputUnit") ?? string.Empty;
            SensorPhysicalUnit = (string)element.Attribute("PhysicalUnit") ?? string.Empty;
            // The (bool?) and (double?) casts give null for a missing attribute and parse the XML
            // form regardless of culture; text that is not a valid number or boolean throws
            // FormatException.
            OutputProportionalToSupply = (bool?)element.Attribute("Ratiometric") ?? false;
            BridgeType = ReadEnum(element, "BridgeType", BridgeType.Unknown);
            BridgeFactor = (double?)element.Attribute("BridgeFactor") ?? 1.0;
            LateralStrainFactor = (double?)element.Attribute("LateralStrainFactor") ?? 0.0;
            KFactor = (double?)element.Attribute("KFactor") ?? 2.0;
            EpsilonMax = (double?)element.Attribute("EpsilonMax") ?? 0.0;
            Resistance = (double?)element.Attribute("Resistance") ?? 0.0;
            ThermocoupleType = ReadEnum(element, "ThermocoupleType", ThermocoupleType);
            ColdJunctionCompensation = (bool?)element.Attribute("ColdJunctionCompensation") ?? ColdJunctionCompensation;
            // An instance without its own ranges or supply values keeps those of its type.
            SensorOutputRange = ReadRange(element, "Output", SensorOutputUnit) ?? SensorOutputRange;
            SensorPhysicalRange = ReadRange(element, "Physical", SensorPhysicalUnit) ?? SensorPhysicalRange;
            SensorSupply = ReadRange(element, "Supply", "V") ?? SensorSupply;
            double? value = (double?)element.Attribute("ReferenceSupply");
            // Both supply values are read back as bare numbers in V and A, the units given here.
            ReferenceSensorSupply = value.HasValue ? new ValueWithUnit(value.Value, "V") : ReferenceSensorSupply;
            value = (double?)element.Attribute("SupplyCurrentMax");
            SensorSupplyCurrentMax = value.HasValue ? new ValueWithUnit(value.Value, "A") : SensorSupplyCurrentMax;
            // Unlike the ranges, user properties are replaced, not merged: an element without
            // Property children leaves the dictionary empty, and a repeated Key keeps its last
            // value.
            UserProperties = new Dictionary<string, string>();
            foreach (var property in element.Elements("Property"))
                UserProperties[(string)property.Attribute("Key")] = (string)property.Attribute("Value");
        }

        private static void WriteRange(XElement element, string name, RangeWithUnit range, string unit)
        {
            if (range == null)
                return;
            // ValueAs(unit) gives the numbers that ReadRange later pairs with the same unit
            // string.
            element.Add(new XAttribute(name + "Min", range.MinValue.ValueAs(unit)),
                new XAttribute(name + "Max", range.MaxValue.ValueAs(unit)),
                new XAttribute(name + "Symmetric", range.IsSymetric));
        }

        private static RangeWithUnit ReadRange(XElement element, string name, string unit)
        {
            double? min = (double?)element.Attribute(name + "Min");
            double? max = (double?)element.Attribute(name + "Max");
            // Both limits are needed; one alone counts as no range, and ReadXml then keeps the
            // current range. A missing Symmetric flag reads as false.
            if (!min.HasValue || !max.HasValue)
                return null;
            return new RangeWithUnit(min.Value, max.Value, unit, (bool?)element.Attribute(name + "Symmetric") ?? false);
        }

        protected static T ReadEnum<T>(XElement element, string name, T defaultValue) where T : struct
        {
            T value;
            // Enum.TryParse takes a member name or a number, case sensitive; a missing attribute
            // gives a null string, TryParse fails and the default is returned.
            return Enum.TryParse((string)element.Attribute(name), out value) ? value : defaultValue;
        }
    }
}
