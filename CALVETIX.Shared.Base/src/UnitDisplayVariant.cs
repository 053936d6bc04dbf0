using System.Globalization;
using System.Xml;

namespace CALVETIX.Shared.Base
{
    /// <summary>
    /// Class that defines a unit display variant including its scaling factor and its appropriate symbol for display purposes
    /// </summary>
    public class UnitDisplayVariant
    {
        #region private constants

        /// <summary>
        /// The name of the min value node
        /// </summary>
        private const string NODE_NAME_UNIT_MIN_VALUE = "minValue";        

        #endregion

        #region fields

        /// <summary>
        /// UI-Symbol string
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// Scaling factor
        /// </summary>
        private double factor = 1;

        /// <summary>
        /// min value for display variant
        /// </summary>
        private double minValue;

        #endregion
        #region constructors

        /// <summary>
        /// Initialises a new instance of the <see cref="UnitDisplayVariant"/> class
        /// </summary>
        public UnitDisplayVariant()
            : base()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="UnitDisplayVariant"/> class
        /// </summary>
        /// <param name="unitName">Name of variant</param>
        /// <param name="scalingFactor">Scaling factor of variant</param>
        /// <param name="minDisplayValue">min value of the underlying value, so that it is acceptable to to be presented with this unit</param>
        public UnitDisplayVariant(string unitName, double scalingFactor, double minDisplayValue)
        {
            name = unitName;
            factor = scalingFactor;
            minValue = minDisplayValue;
        }       
        #endregion

        #region internal methods
        /// <summary>
        /// Defines a unit from the passed XmlNode
        /// </summary>
        /// <param name="node">The XmlNode to retreive unit information from</param>
        /// <returns>True if XmlNode was parsed correctly</returns>
        internal bool ReadFromXML(XmlNode node)
        {
            // name
            XmlNode nameNode = node.SelectSingleNode("name");
            if (nameNode == null) return false;
            name = nameNode.InnerText;
            if (name.Length < 1) return false;

            // Invariant-style parsing matches the InvariantCulture text written by WriteToXML.
            NumberFormatInfo nf = new NumberFormatInfo();

            // factor
            XmlNode factorNode = node.SelectSingleNode("factor");
            if (factorNode != null)
            {
                factor = System.Convert.ToDouble(factorNode.InnerText, nf);
            }

            // min value
            XmlNode minNode = node.SelectSingleNode(NODE_NAME_UNIT_MIN_VALUE);
            // Without a minValue node the minimum stays 0, so the variant matches every value in
            // DisplayUnitIndex and hides any variant listed after it.
            if (minNode != null)
            {
                minValue = System.Convert.ToDouble(minNode.InnerText, nf);
            }
            return true;
        }

        private void WriteUnitProperty(XmlNode node, string name, string value, string type)
        {
            XmlNode nodeProp = node.OwnerDocument.CreateElement(name);
            nodeProp = node.AppendChild(nodeProp);
            XmlAttributeCollection attrCollProp = nodeProp.Attributes;
            XmlAttribute attrProp = nodeProp.OwnerDocument.CreateAttribute("type");
            attrProp = attrCollProp.Append(attrProp);
            attrProp.Value = type;
            nodeProp.InnerText = value;
        }

        /// <summary>
        /// Writes the current instance information to the passed XmlNode
        /// </summary>
        /// <param name="node">XmlNode for writing information</param>
        internal void WriteToXML(XmlNode node)
        {
            // The variant element is named "Unit", the same as a unit element, but it is only read
            // back from inside a DisplayVariants node.
            XmlNode nodeUnit = node.OwnerDocument.CreateElement("Unit");
            nodeUnit = node.AppendChild(nodeUnit);
            WriteUnitProperty(nodeUnit, "name", name, "String");
            WriteUnitProperty(nodeUnit, "factor", factor.ToString(CultureInfo.InvariantCulture), "Double");
            WriteUnitProperty(nodeUnit, NODE_NAME_UNIT_MIN_VALUE, minValue.ToString(CultureInfo.InvariantCulture), "Double");
        }
        #endregion

        #region public properties

        /// <summary>
        /// Returns the min value of the underlying value, so that it is acceptable to to be presented within this unit
        /// </summary>
        public double MinValue
        {
            get
            {
                return minValue;
            }
        }

        /// <summary>
        /// Returns the factor for the units
        /// </summary>
        public double Factor
        {
            get
            {
                return factor;
            }
        }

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
        #endregion
    }
}
