using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using CALVETIX.Shared.Base.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.Base
{
    /// <summary>
    /// Unit definition for a dimensional quantity
    /// </summary>
    public class UnitDefinition
    {
        #region private/internal constants

        internal const string NODE_NAME_UNIT = "Unit";
        
        /// <summary>
        /// The name of the name node
        /// </summary>
        internal const string NODE_NAME_UNIT_NAME = "name";

        /// <summary>
        /// The name of the subtype node
        /// </summary>
        private const string NODE_NAME_UNIT_SUBTYPE = "subType";

        /// <summary>
        /// The name of the factor node
        /// </summary>
        internal const string NODE_NAME_UNIT_FACTOR = "factor";

        /// <summary>
        /// The name of the offset node
        /// </summary>
        internal const string NODE_NAME_UNIT_OFFSET = "offset";

        /// <summary>
        /// The name of the inverse node
        /// </summary>
        private const string NODE_NAME_UNIT_INVERSE = "inverse";

        /// <summary>
        /// The name of the metric node
        /// </summary>
        private const string NODE_NAME_UNIT_METRIC = "metric";

        /// <summary>
        /// The name of the display variant node
        /// </summary>
        private const string NODE_NAME_UNIT_DISPLAYVARIANTS = "DisplayVariants";
        #endregion

        #region private fields

        /// <summary>
        /// physical dimension type
        /// </summary>
        private PhysicalDimensionTypes type = PhysicalDimensionTypes.UNKNOWN;

        /// <summary>
        /// unit subtype
        /// </summary>
        private ushort subType = 0;

        /// <summary>
        /// Unit name
        /// </summary>
        private string name = string.Empty;
        
        /// <summary>
        /// scaling factor
        /// </summary>
        private double factor = 1;

        /// <summary>
        /// scaling offset
        /// </summary>
        private double offset = 0;

        /// <summary>
        /// flag for inverse unit coefficient (only used for 'Frequency-Period')
        /// </summary>
        private bool inverse = false;

        /// <summary>
        /// flag for metric (SI_Praefix allowed) units
        /// </summary>
        private bool metric = false;

        /// <summary>
        /// List of additional display variants for this unit
        /// </summary>
        private List<UnitDisplayVariant> displayVariants = new List<UnitDisplayVariant>();

        /// <summary>
        /// flag for user defined unit
        /// </summary>
        private bool userDefined = false;
        #endregion

        #region constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="UnitDefinition"/> class
        /// </summary>
        /// <param name="dimType">target phyiscal dimension</param>
        public UnitDefinition(PhysicalDimensionTypes dimType)
        {
            type = dimType;
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="UnitDefinition"/> class
        /// </summary>
        /// <param name="dimType">target phyiscal dimension</param>
        /// <param name="unitSubType">identifier of the unit</param>
        /// <param name="unitScalingFactor">scaling factor of the unit</param>
        /// <param name="unitScalingOffset">scaling offset of the unit</param>
        /// <param name="unitName">name of the unit</param>
        /// <param name="inverseUnit">flag for inverse unit coefficient (inverse = true)</param>
        /// <param name="metricUnit">flag for metric (SI_Praefix allowed) units</param>
        /// <param name="unitDisplayVariants">additional display variants</param>
        public UnitDefinition(PhysicalDimensionTypes dimType, ushort unitSubType, double unitScalingFactor, double unitScalingOffset, string unitName, bool inverseUnit, bool metricUnit, List<UnitDisplayVariant> unitDisplayVariants = null)
        {
            type = dimType;
            subType = unitSubType;
            factor = unitScalingFactor;
            offset = unitScalingOffset;
            name = unitName;
            inverse = inverseUnit;
            metric = metricUnit;
            if (unitDisplayVariants != null)
                displayVariants = unitDisplayVariants;
        }
        #endregion

        #region public properties

        /// <summary>
        /// Returns the symbol string for the ui
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Returns the scaling factor
        /// </summary>
        public double Factor
        {
            get
            {
                return factor;
            }
        }

        /// <summary>
        /// Returns the scaling offset
        /// </summary>
        public double Offset
        {
            get
            {
                return offset;
            }
        }

        /// <summary>
        /// Returns true, if this unit uses an inverse calculation (only used for 'Frequency-Period')
        /// </summary>
        public bool IsInverse
        {
            get
            {
                return inverse;
            }
        }

        /// <summary>
        /// Returns true, if this unit allows SI-Praefixes
        /// </summary>
        public bool IsMetric
        {
            get
            {
                return metric;
            }
        }

        /// <summary>
        /// Returns true, if this is a user defined unit
        /// </summary>
        internal bool UserDefined
        {
            get
            {
                return userDefined;
            }
            set
            {
                userDefined = value;
            }
        }

        /// <summary>
        /// Returns the list of additional display variants for this unit
        /// </summary>
        public List<UnitDisplayVariant> DisplayVariants
        {
            get
            {
                return displayVariants;
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Converts an underlying value to the unit
        /// </summary>
        /// <param name="val">the value to change</param>
        /// <returns>the converted value</returns>
        public double ValueToUnit(double val)
        {
            if (inverse)
            {
                // For inverse units the value is inverted before scaling; a val of 0 gives
                // infinity instead of throwing.
                return (1 / val - offset) / factor; 
            }
            else
            {
                // Conversion is (val - offset) / factor, e.g. with factor 1000 and offset 0, an
                // underlying 2500 gives 2.5.
                return (val - offset) / factor;
            }                        
        }

        /// <summary>
        /// Returns the preferred unit string corresponding to the physical value (e.g. kN / kg)
        /// </summary>
        /// <param name="val">Underlying value</param>
        /// <returns>String representation for UI</returns>
        public string DisplayUnitString(double val)
        {
            int index = DisplayUnitIndex(val);
            if (index >= 0)
                return displayVariants[index].Name;
            else
                return name;
        }

        /// <summary>
        /// Returns the preferred unit factor corresponding to the physical value (e.g. factor for kN / kg)
        /// </summary>
        /// <param name="val">Underlying value</param>
        /// <returns>Unit factor for displayed values</returns>
        public double DisplayUnitFactor(double val)
        {
            int index = DisplayUnitIndex(val);
            if (index >= 0)
            // Display-Variant verwendbar
            {
                return displayVariants[index].Factor;
            }           
            else
            // Kein Display-Variant vorhanden, daher default-Einheit
            {
                return factor;
            }
        }

        /// <summary>
        /// Returns the curvalue of the underlying value based on saved display variants
        /// </summary>
        /// <param name="val">the value to use as source format</param>
        /// <returns>the view format of the passed in value</returns>
        internal double DisplayValue(double val)
        {
            // A display variant divides by its own factor only and ignores offset and inverse;
            // only the default unit path applies them.
            int index = DisplayUnitIndex(val);
            if (index >= 0)
                // Display-Variant verwendbar
                return val / displayVariants[index].Factor;
            else 
                // Kein Display-Variant, also Default-Einheit
                return ValueToUnit(val);
        }
        #endregion

        #region internal properties

        /// <summary>
        /// Returns the current physical dimension type
        /// </summary>
        public PhysicalDimensionTypes Type
        {
            get
            {
                return type;
            }
        }
        /// <summary>
        /// Returns the current unit subtype
        /// </summary>
        public ushort SubType
        {
            get
            {
                return subType;
            }
        }          
        #endregion

        #region internal methods
        /// <summary>        
        /// Defines a unit from the passed XmlNode
        /// </summary>
        /// <param name="node">The XmlNode to retreive unit information from</param>
        /// <returns>True if XmlNode was parsed correctly</returns>
        public bool ReadFromXML(XmlNode node)
        {
            // Unit name
            XmlNode nameNode = node.SelectSingleNode(NODE_NAME_UNIT_NAME);
            if (nameNode == null) return false;
            name = nameNode.InnerText;
            // A missing or empty name rejects the unit, and fields already assigned on this
            // instance stay as they are.
            if (name.Length < 1) return false;

            // subType
            XmlNode subTypeNode = node.SelectSingleNode(NODE_NAME_UNIT_SUBTYPE);
            if (subTypeNode != null)
            {
                subType = Convert.ToUInt16(subTypeNode.InnerText);
            }

            // A new NumberFormatInfo uses the invariant decimal point, so factor and offset text
            // read the same as WriteToXML writes it, whatever the current culture is.
            NumberFormatInfo nf = new NumberFormatInfo();

            // scaling factor
            XmlNode factorNode = node.SelectSingleNode(NODE_NAME_UNIT_FACTOR);
            if (factorNode != null)
            {
                factor = Convert.ToDouble(factorNode.InnerText, nf);
            }

            // check for valid factor content
            if (factor <= 0)
            {
                throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, Resources.ERROR_UNITCONVERSION_INVALID_CONVERSIONFACTOR_READ, name, factor));
            }

            // scaling offset
            XmlNode offsetNode = node.SelectSingleNode(NODE_NAME_UNIT_OFFSET);
            if (offsetNode != null)
            {
                offset = Convert.ToDouble(offsetNode.InnerText, nf);
            }

            // inverse
            XmlNode inverseNode = node.SelectSingleNode(NODE_NAME_UNIT_INVERSE);
            if (inverseNode != null)
            {
                inverse = Convert.ToBoolean(inverseNode.InnerText);
            }
              
            // supports metric (SI-Praefix)
            XmlNode metricNode = node.SelectSingleNode(NODE_NAME_UNIT_METRIC);
            if (metricNode != null)
            {
                metric = Convert.ToBoolean(metricNode.InnerText);
            }

            // now parse the display variants
            XmlNode variantNode = node.SelectSingleNode(NODE_NAME_UNIT_DISPLAYVARIANTS);

            if (variantNode != null)
            {
                foreach (XmlNode childNode in variantNode.ChildNodes)
                {
                    UnitDisplayVariant variant = new UnitDisplayVariant();
                    if (variant.ReadFromXML(childNode))
                        displayVariants.Add(variant);
                }
            }
            // The user-defined flag comes from the global UnitConverter state at read time, so it
            // reflects which file is being read rather than anything in the node.
            userDefined = UnitConverter.ReadingUserUnits;
            return true;
        }

        private void WriteUnitProperty(XmlNode node, string propName, string value, string propType)
        {
            XmlNode nodeProp = node.OwnerDocument.CreateElement(propName);
            nodeProp = node.AppendChild(nodeProp);
            XmlAttributeCollection attrCollProp = nodeProp.Attributes;
            XmlAttribute attrProp = nodeProp.OwnerDocument.CreateAttribute("type");
            attrProp = attrCollProp.Append(attrProp);
            attrProp.Value = propType;
            nodeProp.InnerText = value;
        }

        /// <summary>
        /// Writes the current instance information to the passed XmlNode
        /// </summary>
        /// <param name="node">XmlNode for writing information</param>
        public void WriteToXML(XmlNode node)
        {
            XmlNode nodeUnit = node.OwnerDocument.CreateElement(NODE_NAME_UNIT);
            nodeUnit = node.AppendChild(nodeUnit);
            WriteUnitProperty(nodeUnit, NODE_NAME_UNIT_NAME, name, "String");
            WriteUnitProperty(nodeUnit, NODE_NAME_UNIT_SUBTYPE, subType.ToString(), "UnsignedShort");
            WriteUnitProperty(nodeUnit, NODE_NAME_UNIT_FACTOR, factor.ToString(CultureInfo.InvariantCulture), "Double");
            // Offset, inverse and metric are written only when they differ from their defaults,
            // and ReadFromXML restores those defaults when the nodes are absent.
            if (offset != 0)
            {
                WriteUnitProperty(nodeUnit, NODE_NAME_UNIT_OFFSET, offset.ToString(CultureInfo.InvariantCulture), "Double");
            }
            if (inverse)
            {
                WriteUnitProperty(nodeUnit, NODE_NAME_UNIT_INVERSE, inverse.ToString(CultureInfo.InvariantCulture), "Boolean");
            }
            if (metric)
            {
                WriteUnitProperty(nodeUnit, NODE_NAME_UNIT_METRIC, metric.ToString(CultureInfo.InvariantCulture), "Boolean");
            }
            if (displayVariants.Count > 0)
            {
                XmlNode vnode = nodeUnit.OwnerDocument.CreateElement(NODE_NAME_UNIT_DISPLAYVARIANTS);
                vnode = nodeUnit.AppendChild(vnode);
                foreach (UnitDisplayVariant variant in displayVariants)
                {
                    variant.WriteToXML(vnode);
                }
            }
        }
              
        #endregion

        #region private methods

        /// <summary>
        /// Returns the preferred unit index corresponding to the physical value
        /// </summary>
        /// <param name="val">Underlying value</param>
        /// <returns>unit index to select correct unit string</returns>
        private int DisplayUnitIndex(double val)
        {
            // Suche Display-Variante, die am besten passt
            for (int i=0; i < displayVariants.Count; i++)
            {
                // The first variant whose MinValue is not above the absolute value wins, so the
                // list must be ordered by descending MinValue, as AddDisplayVariant keeps it; e.g.
                // minimums 1000 and 1 with a value of 50 select the second variant.
                if (Math.Abs(val) >= displayVariants[i].MinValue)
                    return i;
            }
            // Liste durchlaufen, Abbruch in der schleife falls gefunden
            return -1;   // Default-Einheit                        
        }
        
        #endregion

        #region public methods

        /// <summary>
        /// Adds a new display variant to a unit dimension (only used when building units, not used anymore for normal run)
        /// </summary>
        /// <param name="unitName">Name of variant</param>
        /// <param name="scalingFactor">Scaling factor of variant</param>
        /// <param name="minDisplayValue">min value of the underlying value, so that it is acceptable to to be presented with this unit</param>
        public void AddDisplayVariant(string unitName, double scalingFactor, double minDisplayValue)
        {
            // A variant name that already exists is ignored, and its factor and minimum are not
            // updated.
            bool found = false;
            for (int i = 0; i < displayVariants.Count; i++)
            {
                if (displayVariants[i].Name.Equals(unitName))
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                UnitDisplayVariant dVariant = new UnitDisplayVariant(unitName, scalingFactor, minDisplayValue);
                for (int i = 0; i < displayVariants.Count; i++)
                {
                    // The new variant is inserted before the first variant with a smaller minimum,
                    // which keeps the list in descending MinValue order for DisplayUnitIndex.
                    if (displayVariants[i].MinValue < minDisplayValue)
                    {
                        displayVariants.Insert(i, dVariant);
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    displayVariants.Add(dVariant);
                }
            }
        }

        /// <summary>
        /// Returns the unit <see langword="as"/>string
        /// </summary>
        /// <returns>unit string</returns>
        public override string ToString()
        {
            return name;
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Gets the corrected (remove 'k' praefix for gram) unitname und SiFactor
        /// </summary>
        /// <param name="siFactor">SiFactor for the name</param>
        /// <returns>corrected unitname</returns>
        internal string GetCorrectedUnitNameAndFactor(out double siFactor)
        {
            // remove 'k' praefix for gram and adjust siFactor
            if (Name.Equals("kg"))
            {
                siFactor = 0.001;
                return "g";
            }
            else if (Name.StartsWith("kg/"))     // handle multi gram-special
            {
                siFactor = 0.001;
                return "g/" + Name.Remove(0, 3);
            }
            else if (Name.Equals("µm/m"))
            {
                // "µm/m" maps to the base "m/m" with a factor of 1e6.
                siFactor = 1000000.0;
                return "m/m";
            }
            siFactor = 1;
            return Name;            
        }

        internal uint FindIsoPraefixOrDisplayVariant(ref string unitStr, out double siFactor)
        {
            // A metric unit whose base name is not in unitStr, as for a display variant name, goes
            // on to its display variants.
            if (IsMetric && unitStr.LastIndexOf(GetCorrectedUnitNameAndFactor(out siFactor)) >= 0)
            {
                // Iso-Praefix testen
                string resovledName = GetCorrectedUnitNameAndFactor(out siFactor);
                // Everything before the last occurrence of the base name is treated as the prefix,
                // e.g. "mg" with base "g" gives the prefix "m" and a factor of 0.001 * 1e-3.
                int iEnd = unitStr.LastIndexOf(resovledName);
                string pString = unitStr.Remove(iEnd);
                if (!string.IsNullOrEmpty(pString))
                {                    
                    // Only the first character of the prefix selects the factor; "da" is the only
                    // two-character prefix and is passed as a separate flag so that "d" can mean
                    // deci.
                    siFactor = siFactor * SiPraefixFactor(pString[0], pString.Equals("da") ? true : false);
                }
                unitStr = Name;
                return ((uint)Type << 16) + SubType;
            }
            else if (DisplayVariants.Count > 0)
            {
                // Display-Variante testen
                foreach (UnitDisplayVariant dVar in DisplayVariants)
                {
                    if (dVar.Name.Equals(unitStr))
                    {
                        unitStr = Name;
                        // The variant factor is expressed relative to the unit's own factor, e.g.
                        // a variant factor of 1000 on a unit with factor 1 gives siFactor 1000.
                        siFactor = dVar.Factor / Factor;                        
                        return ((uint)Type << 16) + SubType;
                    }
                }
            }
            siFactor = 1;
            return 0xFFFF0000; // Unit unknown
        }
        #endregion

        #region helpers

        /// <summary>
        /// Maps an SI prefix character to its power of ten; 'd' is deka only when the flag is set,
        /// and an unrecognised character gives 0.
        /// </summary>
        private static double SiPraefixFactor(char praefix, bool deka)
        {
            switch (praefix)
            {
                case 'Y':
                    return 1e24;
                case 'Z':
                    return 1e21;
                case 'E':
                    return 1e18;
                case 'P':
                    return 1e15;
                case 'T':
                    return 1e12;
                case 'G':
                    return 1e9;
                case 'M':
                    return 1e6;
                case 'k':
                    return 1e3;
                case 'h':
                    return 1e2;
                case 'd':
                    return deka ? 1e1 : 1e-1;
                case 'c':
                    return 1e-2;
                case 'm':
                    return 1e-3;
                case 'µ':
                    return 1e-6;
                case 'n':
                    return 1e-9;
                case 'p':
                    return 1e-12;
                case 'f':
                    return 1e-15;
                case 'a':
                    return 1e-18;
                case 'z':
                    return 1e-21;
                case 'y':
                    return 1e-24;
                default:
                    return 0;
            }
        }

        #endregion
    }
}
