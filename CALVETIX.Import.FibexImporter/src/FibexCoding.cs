/*
 * Reads coding, coded type, conversion method, signal group and ordered signal entries from FIBEX
 * XML nodes and derives a signal's machine data type, scaling, unit and display range from them.
 * Each object is filled in two passes: ReadObject stores its own node, child objects and reference
 * IDs, and SetRefs later resolves those IDs against units and signals already read, so ReadObject
 * must come before SetRefs. For the data type, a coding asks its coded type first and its first
 * conversion method second. Factor, offset, unit and display limits come only from that conversion
 * method. Ordered signals carry a bit offset that a referencing signal instance writes, so their
 * bit positions become relative to that instance.
 */
using System.Collections;
using CALVETIX.Shared.Types;
using System.Xml;
using System;
using System.Globalization;
using System.Collections.Generic;

namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// Wraps a coding's coded type and conversion methods and derives data type and scaling from
    /// them; only the first conversion method is used.
    /// </summary>
    public class FibexCoding : FibexObject
    {
        /// <summary>
        /// GetHoNode looks these names up under the ho prefix in ReadObject, like the two below.
        /// </summary>
        private const string codedTypeNodeName = "CODED-TYPE";
        private const string compuMethodsNodeName = "COMPU-METHODS";
        private const string compuMethodNodeName = "COMPU-METHOD";

        /// <summary>
        /// ReadObject creates this even when the CODED-TYPE element is absent. It stays null only
        /// on a coding that was never read, and then BitLength falls back to 16.
        /// </summary>
        private FibexCodedType codedType = null;
        /// <summary>
        /// SetRefs visits every COMPU-METHOD read here, in document order, although only entry 0
        /// feeds the properties.
        /// </summary>
        private IList compuMethodList = null;

        public DataType DataType
            {
            get
                {
                // The explicit base data type wins; bit length from the conversion method's limits
                // is next; plain unsigned sizing by bit length is the last resort.
                if (codedType != null)
                    {
                    // A BASE-DATA-TYPE of A_INT16 returns INT16 here at once. With no such
                    // attribute, the coded type sizes itself from ENCODING and BIT-LENGTH, so
                    // SIGNED with 12 bits also returns INT16 here.
                    DataType dataType = codedType.DataType;
                    if (dataType != DataType.UNDEFINED)
                        return dataType;
                    }

				if( this.CompuMethod != null )
					{
					// This is reached when the coded type gives UNDEFINED, for example for a
					// missing or unknown ENCODING. The coded type's bit length sizes whatever
					// signedness the internal limits imply, so 12 bits with a lower limit of -2048
					// gives INT16.
					DataType dataType = this.CompuMethod.GetDataTypeFromBitLength(this.BitLength);
					if( dataType != DataType.UNDEFINED )
						return dataType;
					}
									
				// After ReadObject codedType is always set, so this unsigned sizing is the
				// effective last step. Only bit lengths above 64 fall through to UNDEFINED.
				if( this.codedType != null )
					{
					// Worked number: a 12 bit coded type with no other information becomes UINT16.
					if (this.BitLength <= 8)
						return DataType.U_INT8;
					if (this.BitLength <= 16)
						return DataType.U_INT16;
					if (this.BitLength <= 32)
						return DataType.U_INT32;
					if (this.BitLength <= 64)
						return DataType.U_INT64;
					}	
                return DataType.UNDEFINED;
                }
            }

        /// <summary>
        /// The coded type's sizing and the conversion method's sizing both use this one width.
        /// </summary>
        public int BitLength
            {
            get
                {
                if (codedType != null)
                    return codedType.BitLength;

                // 16 bits is assumed when no coded type has been read.
                return 16;
                }
            }

        /// <summary>
        /// Without a COMPU-METHOD the factor is 1 and the offset 0, so the physical value equals
        /// the raw value.
        /// </summary>
        public double Factor
            {
            get
                {
                if( CompuMethod != null )
                    return CompuMethod.Factor;

                return 1;
                }
            }
		
		public double Offset
            {
            get
                {
                if( CompuMethod != null )
                    return CompuMethod.Offset;

                return 0;
                }
            }

		/// <summary>
		/// The text comes from the FibexUnit that the conversion method resolves in SetRefs, so it
		/// is empty before SetRefs has run.
		/// </summary>
		public string Unit
			{
			get
				{
				if( CompuMethod != null )
					return CompuMethod.Unit;
				
				return string.Empty;
				}
			}
		
		/// <summary>
		/// NaN rather than 0 marks an absent limit, so a real limit of 0 can still be told apart
		/// from none.
		/// </summary>
		public double DisplayMin
            {
            get
                {
				if( CompuMethod != null )
					return CompuMethod.DisplayMin;
				
				return double.NaN;
                }
            }
		
		public double DisplayMax
            {
            get
                {
				if( CompuMethod != null )
					return CompuMethod.DisplayMax;
				
				return double.NaN;
                }
            }
		
        /// <summary>
        /// Throws if accessed before ReadObject, because the list is created there.
        /// </summary>
        private FibexCompuMethod CompuMethod
            {
            get
                {
                if (compuMethodList.Count > 0)
                    {
                    return compuMethodList[0] as FibexCompuMethod;
                    }
                return null;
                }
            }

        public override void ReadObject (XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
            {
            base.ReadObject (objectNode, namespaceManager, fibexFactory);

            // Always creates a coded type, so codedType is not null after ReadObject even without
            // a CODED-TYPE element.
            codedType = new FibexCodedType();

            XmlNode ctNode = GetHoNode(codedTypeNodeName);
            if( ctNode != null )
                {
                codedType.ReadObject(ctNode, namespaceManager, fibexFactory);                
                }

			// The list is created before the early returns below, so CompuMethod and SetRefs can
			// use it even without COMPU-METHODS. An empty list makes every scaling property take
			// its default.
			compuMethodList = new List<FibexCompuMethod>();
			
            XmlNode cmsNode = GetHoNode(compuMethodsNodeName);
            if( cmsNode == null )
                return;

            XmlNodeList cmNodeList = GetHoNodeList(cmsNode, compuMethodNodeName);
            if( cmNodeList == null )
                return;

            // Each node becomes one FibexCompuMethod, created directly rather than through the
            // factory, and all of them are kept.
            foreach( XmlNode node in cmNodeList )
                {
                FibexCompuMethod cm = new FibexCompuMethod();
                cm.ReadObject(node, namespaceManager, fibexFactory);

                compuMethodList.Add(cm);
                }
            }

        /// <summary>
        /// Only the conversion methods have references to resolve here; the coded type has none.
        /// </summary>
        public override void SetRefs (FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
            {
            foreach( FibexCompuMethod fibexCompuMethod in compuMethodList )
                {
                fibexCompuMethod.SetRefs(elements, processingInformation, requirements);
                }
            }
        }

    public class FibexCodedType : FibexObject
        {
        /// <summary>
        /// This is read as a namespace-qualified attribute on the CODED-TYPE node itself, not as a
        /// child element.
        /// </summary>
        private const string baseDataTypeAttributeName = "BASE-DATA-TYPE";
        private const string bitLengthNodeName = "BIT-LENGTH";
        private const string encodingNodeName = "ENCODING";

        public ushort BitLength
            {
            // The value 16 is the default passed for a missing BIT-LENGTH.
            get { return GetValueUshort(prefixHo, bitLengthNodeName, 16); }
            }

        public DataType DataType
            {
            get
                {
                // Without an XML node there is no base type attribute, so the encoding and bit
                // length decide the type.
                if (xmlNode == null)
                    return DataTypeFromBitLength;

                XmlNode typeNode = xmlNode.Attributes.GetNamedItem(baseDataTypeAttributeName, "http://www.asam.net/xml"); 
                if( typeNode == null)
                    {
                    return DataTypeFromBitLength;
                    }

                // Names match exactly and case-sensitively. A present but unknown name never
                // consults ENCODING and BIT-LENGTH; only a missing attribute does.
                switch( typeNode.InnerText )
                    {
                    case "A_UINT8":
                        return DataType.U_INT8;

                    case "A_INT8":
                        return DataType.INT8;

                    case "A_UINT16":
                        return DataType.U_INT16;

                    case "A_INT16":
                        return DataType.INT16;

                    case "A_UINT32":
                        return DataType.U_INT32;

                    case "A_INT32":
                        return DataType.INT32;

                    case "A_UINT64":
                        return DataType.U_INT64;

                    case "A_INT64":
                        return DataType.INT64;

                    case "A_FLOAT32":
                        return DataType.FLOAT32;

                    case "A_FLOAT64":
                        return DataType.FLOAT64;
                    }

                // An unrecognised base data type name yields UNDEFINED and leaves the decision to
                // the caller's fallbacks.
                return DataType.UNDEFINED;
                }
            }

        private DataType DataTypeFromBitLength
            {
            get
                {
                // An absent ENCODING gives an empty string, which matches no case and yields
                // UNDEFINED, so FibexCoding then tries the conversion method.
                string encoding = GetValueString(prefixHo, encodingNodeName, string.Empty);
                switch (encoding)
                    {
                    case "SIGNED":
                    // SIGNED with 24 bits passes the 16 bit test and stops at the 32 bit test,
                    // giving INT32.
                    if (this.BitLength <= 8)
                        return DataType.INT8;
                    if (this.BitLength <= 16)
                        return DataType.INT16;
                    if (this.BitLength <= 32)
                        return DataType.INT32;
                    if (this.BitLength <= 64)
                        return DataType.INT64;
                    return DataType.UNDEFINED;

                    case "UNSIGNED":
                        // BIT is sized like an unsigned integer: a 1 bit flag becomes UINT8.
                        case "BIT":
                    if (this.BitLength <= 8)
                        return DataType.U_INT8;
                    if (this.BitLength <= 16)
                        return DataType.U_INT16;
                    if (this.BitLength <= 32)
                        return DataType.U_INT32;
                    if (this.BitLength <= 64)
                        return DataType.U_INT64;
                    return DataType.UNDEFINED;

                    case "IEEE-FLOATING-TYPE":
                    // A float of 32 bits or fewer maps to FLOAT32; anything over 64 bits is
                    // UNDEFINED.
                    if (this.BitLength <= 32)
                        return DataType.FLOAT32;
                    if (this.BitLength <= 64)
                        return DataType.FLOAT64;
                    return DataType.UNDEFINED;
                    }

                return DataType.UNDEFINED;
                }
            }
        }

	
    /// <summary>
    /// Reads one COMPU-METHOD. CATEGORY decides the scaling, the physical constraints give the
    /// display limits, the internal constraints give signedness, and UNIT-REF is resolved to a
    /// FibexUnit in SetRefs.
    /// </summary>
    public class FibexCompuMethod : FibexObject
        {
        private const string unitRefNodeName = "UNIT-REF";
        private const string categoryNodeName = "CATEGORY";
        /// <summary>
        /// These physical limits serve only the display range; the internal constraints below serve
        /// only signedness.
        /// </summary>
        private const string limitLowNodeName = "PHYS-CONSTRS/ho:SCALE-CONSTR/ho:LOWER-LIMIT";
        private const string limitHighNodeName = "PHYS-CONSTRS/ho:SCALE-CONSTR/ho:UPPER-LIMIT";
        /// <summary>
        /// This is a relative path from the COMPU-METHOD node to every numerator V element in
        /// document order. The ho prefix must be known to the namespace manager for SelectNodes to
        /// accept it.
        /// </summary>
        private const string coeffNodeName = "ho:COMPU-INTERNAL-TO-PHYS/ho:COMPU-SCALES/ho:COMPU-SCALE/ho:COMPU-RATIONAL-COEFFS/ho:COMPU-NUMERATOR/ho:V";

		private const string internalNodeName = "ho:INTERNAL-CONSTRS";
		private const string scaleNodeName = "ho:SCALE-CONSTR";
		/// <summary>
		/// Any scale that carries this attribute is skipped when choosing signedness, whatever the
		/// attribute's value.
		/// </summary>
		private const string validityAttributeName = "VALIDITY";
		
		private const string lowerLimitNodeName = "ho:LOWER-LIMIT";
		private const string upperLimitNodeName = "ho:UPPER-LIMIT";
		
        /// <summary>
        /// Holds the ID-REF text from ReadObject until SetRefs turns it into unit.
        /// </summary>
        private string unitRef = null;
        private FibexUnit unit = null;

        /// <summary>
        /// Chooses signedness from the first internal scale constraint that has no VALIDITY
        /// attribute, parsable limits, and lower below upper; lower 0, upper 255 with 8 bits gives
        /// UINT8, lower -128 gives INT8.
        /// </summary>
        public DataType GetDataTypeFromBitLength(int bitLength)
            {
			if( this.xmlNode == null )
				return DataType.UNDEFINED;
			
			XmlNode internalNode = this.xmlNode.SelectSingleNode(internalNodeName, this.xmlNamespaceManager);
			if( internalNode == null )
				return DataType.UNDEFINED;

			// Scales are tried in document order and the first usable one decides; later scales
			// are ignored.
			XmlNodeList scaleNodeList = internalNode.SelectNodes(scaleNodeName, this.xmlNamespaceManager);
			if( scaleNodeList == null )
				return DataType.UNDEFINED;
				
			foreach( XmlNode scaleNode in scaleNodeList )
				{
				XmlNode validityNode = scaleNode.Attributes.GetNamedItem(validityAttributeName, "http://www.asam.net/xml"); 
				if( validityNode == null)
					{
				    XmlNode lowerLimitNode = scaleNode.SelectSingleNode(lowerLimitNodeName, this.xmlNamespaceManager);
					if( lowerLimitNode == null)
						continue;
					
					XmlNode upperLimitNode = scaleNode.SelectSingleNode(upperLimitNodeName, this.xmlNamespaceManager);
					if( upperLimitNode == null)
						continue;
					
					double lowerLimit;
					if( !double.TryParse(lowerLimitNode.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out lowerLimit) )
						continue;
					
					double upperLimit;
					if( !double.TryParse(upperLimitNode.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture, out upperLimit) )
						continue;
					
					// Empty or inverted ranges, for example 5 to 5, are skipped and the next scale
					// is tried.
					if( lowerLimit >= upperLimit )
						continue;
					
					// Only the lower limit and the bit length matter. A lower limit of 0 and an
					// upper limit of 70000 with 8 bits still gives UINT8, because the upper limit
					// is not checked against the width.
					if( lowerLimit >= 0 )
						{
						if (bitLength <= 8)
							return DataType.U_INT8;
						if (bitLength <= 16)
							return DataType.U_INT16;
						if (bitLength <= 32)
							return DataType.U_INT32;
						// Unlike the coded type sizing, lengths above 64 bits still give a 64 bit
						// type here rather than UNDEFINED.
						return DataType.U_INT64;
						}
					
					// Any negative lower limit selects a signed type, so a lower limit of -1 with
					// 32 bits gives INT32.
					if (bitLength <= 8)
						return DataType.INT8;
					if (bitLength <= 16)
						return DataType.INT16;
					if (bitLength <= 32)
						return DataType.INT32;
					return DataType.INT64;
					}
				}
            
			return DataType.UNDEFINED;
            }
		
        public double Factor
            {
            get
                {
                // CATEGORY is compared exactly, and any other or missing CATEGORY gives a factor
                // of 1.
                switch( Category )
                    {
                    case "IDENTICAL":
                        return 1;

                    case "LINEAR":
                        // For LINEAR, numerator coefficient 0 is the offset and coefficient 1 the
                        // factor: values 2 and 0.5 mean physical = 2 + 0.5 × raw.
                        XmlNodeList nodeList = xmlNode.SelectNodes(coeffNodeName, xmlNamespaceManager);
                        if (nodeList == null )
                            return 1;

                        XmlNode coeffNode = nodeList[1]; 

                        // Parse is not guarded; missing or non-numeric coefficients throw to the
                        // caller.
                        return Double.Parse(coeffNode.InnerText, CultureInfo.InvariantCulture);
                    }

                return 1;
                }
            }

        public double Offset
            {
            get
                {
                switch( Category )
                    {
                    case "IDENTICAL":
                        return 0;

                    case "LINEAR":
                        XmlNodeList nodeList = xmlNode.SelectNodes(coeffNodeName, xmlNamespaceManager);
                        if (nodeList == null )
                            return 1;

                        // This uses the same V list as Factor, so a LINEAR method needs at least
                        // two V elements for both Factor and Offset to succeed.
                        XmlNode coeffNode = nodeList[0]; 

                        return Double.Parse(coeffNode.InnerText, CultureInfo.InvariantCulture);
                    }

                // Categories other than LINEAR and IDENTICAL, and a missing CATEGORY, add no
                // offset.
                return 0;
                }
            }

        public string Unit
            {
            get
                {
                if (unit != null)
                    return unit.DisplayName;

				return String.Empty;
                }
            }

        public double DisplayMin
            {
            get
                {
                // Returns NaN when the upper or lower physical limit is absent, so callers must
                // test with double.IsNaN, not equality.
                return GetValueDouble(prefixHo, limitLowNodeName, double.NaN);
                }
            }

        public double DisplayMax
            {
            get
                {
                return GetValueDouble(prefixHo, limitHighNodeName, double.NaN);
                }
            }

        private string Category
            {
            get { return GetValueString(prefixHo, categoryNodeName, string.Empty); }
            }
    
        /// <summary>
        /// Only the unit reference ID is captured here. Category, coefficients and limits are read
        /// from the stored node each time a property is accessed.
        /// </summary>
        public override void ReadObject (XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
            {
            base.ReadObject (objectNode, namespaceManager, fibexFactory);

            XmlNode node = GetHoNode(unitRefNodeName);
            if( node == null )
                return;

            // The ID-REF attribute name comes from the base class. A UNIT-REF without that
            // attribute leaves unitRef null.
            XmlAttribute attr = node.Attributes[attributeIdRef];
            if( attr != null )
                unitRef = attr.InnerText;
            }

        public override void SetRefs (FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
            {
            // A missing UNIT-REF leaves unitRef null; no unit matches and Unit returns an empty
            // string.
            foreach( FibexUnit fibexUnit in processingInformation.Units )
                {
                // The first unit with an equal ID wins. Because unit is not cleared first, a call
                // that finds no match keeps any unit found earlier.
                if( string.Compare(unitRef, fibexUnit.ID) == 0 )
                    {
                    unit = fibexUnit;
                    break;
                    }
                }
            }
        }

    /// <summary>
    /// Groups ordered signals whose bit positions are relative to the signal instance that
    /// references the group.
    /// </summary>
    public class FibexSignalGroup : FibexObject
        {
        private const string bitLengthNodeName = "BIT-LENGTH";
        private const string orderedSignalsNodeName = "ORDERED-SIGNALS";
        private const string orderedSignalNodeName = "ORDERED-SIGNAL";

        /// <summary>
        /// Holds the factory-created ordered signals in document order, and stays null until
        /// ReadObject runs.
        /// </summary>
        private IList orderedSignalList = null;

        public IList OrderedSignal
            {
            get { return orderedSignalList; }
            }

        /// <summary>
        /// Defaults to 16 bits when BIT-LENGTH is absent.
        /// </summary>
        public ushort BitLength
            {
            get { return GetValueUshort(prefixHo, bitLengthNodeName, 16); }
            }

        public override void ReadObject (XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
            {
            base.ReadObject (objectNode, namespaceManager, fibexFactory);

            orderedSignalList = new List<FibexOrderedSignal>();

            // Unlike codings, signal groups look up their children under the fx prefix.
            XmlNode oNode = GetFxNode(orderedSignalsNodeName);
            if( oNode == null )
                return;

            XmlNodeList nodeList = GetFxNodeList(oNode, orderedSignalNodeName);
            if (nodeList == null)
                return;

            foreach (XmlNode node in nodeList)
                {
                FibexOrderedSignal orderedSignal = fibexFactory.CreateOrderedSignal();
                // A null from the factory ends reading; ordered signals already added are kept.
                if (orderedSignal == null)
                    return;

                orderedSignal.ReadObject(node, namespaceManager, fibexFactory);

                orderedSignalList.Add(orderedSignal);
                }
            }

        /// <summary>
        /// Resolving each member's signal never touches BitOffset. So this may run before or after
        /// the SetRefs of the signal instance that references the group.
        /// </summary>
        public override void SetRefs (FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
            {
            foreach( FibexOrderedSignal orderedSignal in orderedSignalList )
                orderedSignal.SetRefs(elements, processingInformation, requirements);
            }
        }

    /// <summary>
    /// One member of a signal group. Its position is its own BIT-POSITION plus an offset written by
    /// the referencing signal instance, and its signal is resolved from the element signals.
    /// </summary>
    public class FibexOrderedSignal : FibexObject
        {
        private const string signalRefNodeName = "SIGNAL-REF";
        private const string bitPositionNodeName = "BIT-POSITION";
        private const string isHighLowByteOrderNodeName = "IS-HIGH-LOW-BYTE-ORDER";

        private string signalRef = null;
        /// <summary>
        /// Stays zero until a signal instance that references the group resolves it. Until then
        /// BitPosition is relative to the group; afterwards it is the position inside the frame.
        /// </summary>
        private ushort bitOffset = 0;
        private FibexSignal signal = null;

        public ushort BitPosition
            {
            // The sum is cast back to ushort, so a total above 65535 wraps around.
            get { return (ushort)(GetValueUshort(prefixFx, bitPositionNodeName, 0) + bitOffset); }
            }

        public ushort BitOffset
            {
            get { return bitOffset; }
            set { bitOffset = value; }
            }

        public bool IsHighLowByteOrder
            {
            // A missing IS-HIGH-LOW-BYTE-ORDER reads as false.
            get { return GetValueBool(prefixFx, isHighLowByteOrderNodeName, false); }
            }

        public FibexSignal Signal
            {
            get { return signal; }
            }

        public override void ReadObject (XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
            {
            base.ReadObject (objectNode, namespaceManager, fibexFactory);

            // The ordered signal uses the fx prefix for SIGNAL-REF, the same as the signal
            // instance.
            XmlNode node = GetFxNode(signalRefNodeName);
            if( node == null )
                return;

            XmlAttribute attr = node.Attributes[attributeIdRef];
            if( attr != null )
                signalRef = attr.InnerText;
            }

        /// <summary>
        /// The first signal whose ID equals signalRef wins. With no match, signal keeps its
        /// previous value because it is not cleared first.
        /// </summary>
        public override void SetRefs (FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
            {
            foreach( FibexSignal fibexSignal in elements.Signals )
                {
                if( string.Compare(signalRef, fibexSignal.ID) == 0 )
                    {
                    signal = fibexSignal;
                    break;
                    }
                }
            }
        }
}
