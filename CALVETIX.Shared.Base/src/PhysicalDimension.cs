/*
 * Models one physical dimension as a type, a caption, a list of unit definitions and a chosen user
 * unit, which are read from and written to XML child elements. UpdateKnownUnits builds a table of
 * accepted unit spellings from the list. FindUnitWithPraefix searches only that table, so the
 * table reflects the list only as of its last rebuild. A hit is mapped back to a position in the
 * list. Unit codes pack the dimension type into the upper 16 bits and the unit subtype into the
 * lower 16 bits.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using CALVETIX.Shared.Base.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.Base
{
    /// <summary>
    /// Describes a phsical dimension which can have different <see cref="UnitDefinition">units</see>.
    /// </summary>
    public class PhysicalDimension
    {
        #region private stuff

        /// <summary>
        /// Child element names shared by ReadFromXML and WriteToXML, so reading and writing use the
        /// same XML layout.
        /// </summary>
        private const string NODE_NAME_UNIT_TYPE = "unitType";
        private const string NODE_NAME_UNIT_LIST = "UnitList";
        private const string NODE_NAME_USER_UNIT = "userUnit";
        private const string NODE_NAME_CAPTION = "caption";

        /// <summary>
        /// Subtype of the chosen unit. The public setter checks it against the unit list, while
        /// ReadFromXML stores the value it reads without that check.
        /// </summary>
        private ushort userUnit;
        private readonly List<UnitDefinition> units = new List<UnitDefinition>();
        /// <summary>
        /// Maps each accepted spelling (base name, SI-prefixed name, display variant) to its unit.
        /// It stays empty until UpdateKnownUnits runs.
        /// </summary>
        private readonly Dictionary<string, UnitDefinition> knownUnits = new Dictionary<string, UnitDefinition>();

        #endregion private stuff

        #region public stuff

        /// <summary>
        /// Creates an empty dimension (not valid).
        /// </summary>
        public PhysicalDimension() { }

        /// <summary>
        /// Creates a dimension definition including a list of defined units.
        /// </summary>
        /// <param name="dimType"><see cref="PhysicalDimensionTypes">Physical dimension type</see>.</param>
        /// <param name="unitList">List of available units.</param>
        internal PhysicalDimension(PhysicalDimensionTypes dimType, List<UnitDefinition> unitList)
        {
            Type = dimType;
            Name = string.Empty;
            // The caller's list object itself becomes the unit list, so later changes made through
            // either reference show up in Units.
            units = unitList;
        }

        internal PhysicalDimension(PhysicalDimensionTypes dimType, string dimName)
        {
            Type = dimType;
            Name = dimName;
        }

        internal Dictionary<string, UnitDefinition> KnownUnits
        {
            get { return knownUnits; }
        }

        /// <summary>
        /// Returns false when unitType or UnitList is missing, but by then Type, Name and userUnit
        /// may already be set. Text that is not a number, or does not fit a ushort, makes
        /// Convert.ToUInt16 throw. Parsed units are appended to the existing list, so a second call
        /// adds them again.
        /// </summary>
        internal bool ReadFromXML(XmlNode node)
        {
            XmlNode typeNode = node.SelectSingleNode(NODE_NAME_UNIT_TYPE);
            if (typeNode == null)
            {
                return false;
            }

            Type = (PhysicalDimensionTypes)Convert.ToUInt16(typeNode.InnerText);
            XmlNode nameNode = node.SelectSingleNode(NODE_NAME_CAPTION);
            if (nameNode != null)
            {
                Name = nameNode.InnerText;
            }

            XmlNode userUnitNode = node.SelectSingleNode(NODE_NAME_USER_UNIT);
            if (userUnitNode != null)
            {
                userUnit = Convert.ToUInt16(userUnitNode.InnerText);
            }

            XmlNode listNode = node.SelectSingleNode(NODE_NAME_UNIT_LIST);
            if (listNode == null)
            {
                return false;
            }

            foreach (XmlNode unitNode in listNode.ChildNodes)
            {
                var unitdef = new UnitDefinition(Type);
                // Only children whose own parse succeeds are kept. The others are skipped without
                // an error.
                if (unitdef.ReadFromXML(unitNode))
                {
                    units.Add(unitdef);
                }
            }
            return true;
        }

        internal void WriteToXML(XmlNode node)
        {
            // Writes unitType and userUnit as elements carrying a type attribute of UnsignedShort,
            // then the caption, then the UnitList element.
            XmlNode typeNode = node.OwnerDocument.CreateElement(NODE_NAME_UNIT_TYPE);
            XmlNode newTypeNode = node.AppendChild(typeNode);
            XmlAttributeCollection attributes = newTypeNode.Attributes;
            XmlAttribute dummyAttr = newTypeNode.OwnerDocument.CreateAttribute("type");
            // typeNode is reused here to hold the appended attribute, whose value is set on the
            // next line.
            typeNode = attributes.Append(dummyAttr);
            typeNode.Value = "UnsignedShort";
            newTypeNode.InnerText = ((ushort)Type).ToString();

            typeNode = node.OwnerDocument.CreateElement(NODE_NAME_USER_UNIT);
            XmlNode newUnitNode = node.AppendChild(typeNode);
            attributes = newUnitNode.Attributes;
            dummyAttr = newUnitNode.OwnerDocument.CreateAttribute("type");
            typeNode = attributes.Append(dummyAttr);
            typeNode.Value = "UnsignedShort";
            newUnitNode.InnerText = userUnit.ToString();

            node.AppendChild(node.OwnerDocument.CreateElement(NODE_NAME_CAPTION)).InnerText = Name;

            typeNode = node.OwnerDocument.CreateElement(NODE_NAME_UNIT_LIST);
            XmlNode newListNode = node.AppendChild(typeNode);
            foreach (UnitDefinition unit in units)
            {
                // Only user-defined units are written, so reading this node back restores just
                // those units.
                if (unit.UserDefined)
                {
                    unit.WriteToXML(newListNode);
                }
            }
        }

        /// <summary>
        /// Returns the type of this dimension.
        /// </summary>
        public PhysicalDimensionTypes Type { get; private set; }

        /// <summary>
        /// Returns the name of this dimension.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Returns the correctly instantiated list of units.
        /// </summary>
        public List<UnitDefinition> Units
        {
            get { return units; }
        }

        /// <summary>
        /// Returns the user defined unit.
        /// </summary>
        public UInt16 UserUnit
        {
            get { return userUnit; }
            set
            {
                // Assigning the current value skips the check, even when the list is empty. Any
                // other value must equal the SubType of a listed unit. Otherwise an
                // ApplicationException is thrown and the old value stays.
                if (userUnit != value)
                {
                    bool valid = false;
                    for (int i = 0; i < units.Count; i++)
                    {
                        if (units[i].SubType == value)
                        {
                            userUnit = value;
                            valid = true;
                            break;
                        }
                    }
                    if (!valid)
                    {
                        throw new ApplicationException(Resources.ERROR_UNITCONVERSION_UNIT_UNKNOWN);
                    }
                }
            }
        }

        /// <summary>
        /// Registers 20 SI-prefix keys, from Y down to y and including the two-letter da, each
        /// placed before the unit's corrected name and all pointing to the same unit. The SI factor
        /// returned by the name correction is not used here.
        /// </summary>
        internal static void AddUnitSiPraefixVariants(Dictionary<string, UnitDefinition> unitList, UnitDefinition unit)
        {
            double siFactor;
            string unitName = unit.GetCorrectedUnitNameAndFactor(out siFactor);

            AddToList(unitList, "Y" + unitName, unit);
            AddToList(unitList, "Z" + unitName, unit);
            AddToList(unitList, "E" + unitName, unit);
            AddToList(unitList, "P" + unitName, unit);
            AddToList(unitList, "T" + unitName, unit);
            AddToList(unitList, "G" + unitName, unit);
            AddToList(unitList, "M" + unitName, unit);
            AddToList(unitList, "k" + unitName, unit);
            AddToList(unitList, "h" + unitName, unit);
            AddToList(unitList, "da" + unitName, unit);

            AddToList(unitList, "d" + unitName, unit);
            AddToList(unitList, "c" + unitName, unit);
            AddToList(unitList, "m" + unitName, unit);
            AddToList(unitList, "µ" + unitName, unit);
            AddToList(unitList, "n" + unitName, unit);
            AddToList(unitList, "p" + unitName, unit);
            AddToList(unitList, "f" + unitName, unit);
            AddToList(unitList, "a" + unitName, unit);
            AddToList(unitList, "z" + unitName, unit);
            AddToList(unitList, "y" + unitName, unit);
        }

        private static void AddToList(Dictionary<string, UnitDefinition> unitList, string key, UnitDefinition unit)
        {
            // Keeps the first unit registered under a key, so the order of the calls decides which
            // unit wins a clash.
            if (!unitList.ContainsKey(key))
            {
                unitList.Add(key, unit);
            }
        }

        /// <summary>
        /// Füllt die Liste der bekannten Einheiten mit allen Einheiten, ihren SI-Präfix-Varianten
        /// und ihren Anzeigevarianten.
        /// </summary>
        public void UpdateKnownUnits()
        {
            // Fills the table in three passes, in order of precedence: base names, then prefixed
            // forms of metric units, then display variants. Since an existing key is never
            // replaced, a metric unit named g adds kg, but if another unit is already named kg,
            // that key stays with the other unit.
            knownUnits.Clear();
            double siFactor;
            foreach (UnitDefinition unit in Units)
            {
                // unsere Haupeinheitenliste, authoritative source
                string unitName = unit.GetCorrectedUnitNameAndFactor(out siFactor);
                if (!knownUnits.ContainsKey(unitName))
                {
                    knownUnits.Add(unitName, unit);
                }
            }

            foreach (UnitDefinition unit in Units)
            {
                if (unit.IsMetric)
                {
                    AddUnitSiPraefixVariants(knownUnits, unit);
                }
            }

            foreach (UnitDefinition unit in Units)
            {
                foreach (UnitDisplayVariant variant in unit.DisplayVariants)
                {
                    if (!knownUnits.ContainsKey(variant.Name))
                    {
                        knownUnits.Add(variant.Name, unit);
                    }
                }
            }
        }

        /// <summary>
        /// Uses an exact, case-sensitive match on Name rather than on the corrected name, and
        /// returns -1 when no unit matches.
        /// </summary>
        private int UnitIndex(string unitStr)
        {
            for (int i = 0; i < units.Count; i++)
            {
                if (units[i].Name.Equals(unitStr))
                    return i;
            }
            return -1;
        }

        public uint FindUnitWithPraefix(ref string unitStr, out double siFactor, out int unitIndex)
        {
            // siFactor stays 1 for a base-name hit and for a miss. A prefixed name or a display
            // variant gets its factor from the unit.
            siFactor = 1;
            // Nothing is found until UpdateKnownUnits has filled the table.
            if (knownUnits.ContainsKey(unitStr))
            {
                UnitDefinition unit = knownUnits[unitStr];
                if (unit.Name.Equals(unitStr))
                {
                    unitIndex = UnitIndex(unitStr); ; // normale Maßeinheit
                    // Packs type and subtype, e.g. type 3 with subtype 5 gives (3 << 16) + 5 =
                    // 196613.
                    return ((uint)((ushort)unit.Type) << 16) + unit.SubType;
                }

                // The unit may rewrite unitStr through ref. The index below is looked up from the
                // rewritten text, which is also what the caller gets back.
                uint result = unit.FindIsoPraefixOrDisplayVariant(ref unitStr, out siFactor);
                // 0xFFFF0000 is the not-found code, so a miss inside the unit falls through to the
                // shared return below.
                if (result != 0xFFFF0000)
                {
                    unitIndex = UnitIndex(unitStr);
                    return result;
                }
            }
            unitIndex = -1;
            return 0xFFFF0000; // nicht gefunden, wird als Stringtransponder-Datum ausgelegt
        }

        #endregion public stuff
    }
}
