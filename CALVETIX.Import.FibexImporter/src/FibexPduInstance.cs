/*
 * Reads a FIBEX PDU instance, which holds a bit position, byte order and optional update-bit
 * position from its XML node, plus a PDU-REF id. ReadObject records the ID-REF of fx:PDU-REF, and
 * SetRefs later resolves it against the already-read PDUs to set Pdu. The numeric properties query
 * the node on each access, so they need ReadObject to have run.
 */
namespace CALVETIX.Import.FibexImporter
{
    using System.Xml;

    public class FibexPduInstance : FibexObject
    {
        private const string pduRefNodeName = "PDU-REF";
        private const string bitPositionNodeName = "BIT-POSITION";
        private const string isHighLowByteOrderNodeName = "IS-HIGH-LOW-BYTE-ORDER";
        private const string updateBitPositionNodeName = "PDU-UPDATE-BIT-POSITION";
        /// <summary>
        /// 65535 serves as the "not present" marker, because a missing or unparseable value also
        /// comes back as this default.
        /// </summary>
        private const ushort updateBitPositionDefault = 0xffff;

        private string pduRef;
        private FibexPdu pdu;

        public ushort BitPosition
        {
            get
            {
                // A missing or unparseable position reads as 0, which cannot be told apart from a
                // real position 0.
                return GetValueUshort(prefixFx, bitPositionNodeName, 0);
            }
        }

        public bool IsHighLowByteOrder
        {
            get
            {
                return GetValueBool(prefixFx, isHighLowByteOrderNodeName, false);
            }
        }

        /// <summary>
        /// Returns -1 when the update bit is missing, unparseable or exactly 65535; otherwise the
        /// value is widened, so "12" gives 12.
        /// </summary>
        public int UpdateBitPosition
        {
            get
            {
                var valueUshort = GetValueUshort(prefixFx, updateBitPositionNodeName, updateBitPositionDefault);
                if (valueUshort == updateBitPositionDefault)
                {
                    return -1;
                }
                return valueUshort;
            }
        }

        public FibexPdu Pdu
        {
            get
            {
                return this.pdu;
            }
        }

        public override void ReadObject(XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            base.ReadObject(objectNode, namespaceManager, fibexFactory);

            var pduRefNode = GetFxNode(pduRefNodeName);
            if (pduRefNode == null)
            {
                return;
            }

            // Without an ID-REF attribute pduRef stays null, and SetRefs then leaves Pdu unset.
            var idRefAttrs = pduRefNode.Attributes[attributeIdRef];
            if (idRefAttrs != null)
            {
                this.pduRef = idRefAttrs.InnerText;
            }
        }

        public override void SetRefs(FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
        {
            // Pdu is not reset here. With no reference, or no PDU whose ID matches, it keeps
            // whatever it held before: null on the first call.
            if (!string.IsNullOrEmpty(this.pduRef))
            {
                foreach (var p in elements.Pdus)
                {
                    if (string.Compare(this.pduRef, p.ID) == 0)
                    {
                        this.pdu = p;
                        break;
                    }
                }
            }
        }
    }
}
