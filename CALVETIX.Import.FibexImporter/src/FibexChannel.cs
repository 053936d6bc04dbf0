/*
 * Reads a channel node's FRAME-TRIGGERINGS and PDU-TRIGGERINGS sections into two lists, creating
 * each triggering through the factory and letting it read its own node. In the second pass,
 * SetRefs forwards the shared elements, processing information and requirements objects to every
 * triggering so each can resolve its ID references. ReadObject must run first, because it stores
 * the node that GetFxNode queries and creates the lists that SetRefs walks.
 */
namespace CALVETIX.Import.FibexImporter
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// A bus channel holding the frame and PDU triggerings read from its own node.
    /// </summary>
    public class FibexChannel : FibexObject
    {
        /// <summary>
        /// GetFxNode joins these names to the fx prefix through a relative XPath, so they match
        /// only fx-namespaced direct children of the channel node.
        /// </summary>
        private const string frameTriggeringsNodeName = "FRAME-TRIGGERINGS";
        private const string frameTriggeringNodeName = "FRAME-TRIGGERING";

        private const string pduTriggeringsNodeName = "PDU-TRIGGERINGS";
        private const string pduTriggeringNodeName = "PDU-TRIGGERING";

        /// <summary>
        /// Typed as IList but holds a List&lt;FibexFrameTriggering&gt;; the foreach in SetRefs
        /// casts each item back to that type.
        /// </summary>
        private IList frameTriggeringList;
        private IList pduTriggeringList;

        public IList FrameTriggeringList
        {
            get
            {
                return this.frameTriggeringList;
            }
        }

        public IList PduTriggeringList
        {
            get
            {
                return this.pduTriggeringList;
            }
        }

        public override void ReadObject(XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            base.ReadObject(objectNode, namespaceManager, fibexFactory);

            // Created before the section check, so a channel without FRAME-TRIGGERINGS still ends
            // up with an empty, non-null list, and a second ReadObject replaces the list instead
            // of appending to it.
            this.frameTriggeringList = new List<FibexFrameTriggering>();
            var frameTriggeringsNode = GetFxNode(frameTriggeringsNodeName);
            if (frameTriggeringsNode != null)
            {
                // The XPath is relative to the section node, so only FRAME-TRIGGERING elements
                // directly under FRAME-TRIGGERINGS are taken.
                var frameTriggeringNodes = GetFxNodeList(frameTriggeringsNode, frameTriggeringNodeName);
                if (frameTriggeringNodes == null)
                {
                    return;
                }

                foreach (XmlNode node in frameTriggeringNodes)
                {
                    var frameTriggering = fibexFactory.CreateFrameTriggering();
                    if (frameTriggering == null)
                    {
                        // This returns from ReadObject itself, not just from the loop: frame
                        // triggerings added so far are kept, and the PDU-TRIGGERINGS section below
                        // is never read.
                        return;
                    }
                    // The child reads its node before it is added, so if its ReadObject throws, it
                    // never enters the list.
                    frameTriggering.ReadObject(node, namespaceManager, fibexFactory);
                    this.frameTriggeringList.Add(frameTriggering);
                }
            }

            // This is reached only when the frame-triggering section is absent or was read completely, so
            // PduTriggeringList can stay null. SetRefs checks both lists for null.
            this.pduTriggeringList = new List<FibexPduTriggering>();
            var pduTriggeringsNode = GetFxNode(pduTriggeringsNodeName);
            if (pduTriggeringsNode == null)
            {
                return;
            }

            var pduTriggeringNodes = GetFxNodeList(pduTriggeringsNode, pduTriggeringNodeName);
            if (pduTriggeringNodes == null)
            {
                return;
            }

            foreach (XmlNode node in pduTriggeringNodes)
            {
                var pduTriggering = fibexFactory.CreatePduTriggering();
                if (pduTriggering == null)
                {
                    // A null from the factory stops reading here as well, and the PDU triggerings
                    // collected before it stay in the list.
                    return;
                }
                pduTriggering.ReadObject(node, namespaceManager, fibexFactory);
                this.pduTriggeringList.Add(pduTriggering);
            }
        }

        public override void SetRefs(FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
        {
            // Frame triggerings are linked before PDU triggerings. Each child resolves against the
            // elements object passed in, not against this channel's own lists.
            if (this.frameTriggeringList != null)
            {
                foreach (FibexFrameTriggering frameTriggering in this.frameTriggeringList)
                {
                    frameTriggering.SetRefs(elements, processingInformation, requirements);
                }
            }

            if (this.PduTriggeringList != null)
            {
                foreach (FibexPduTriggering pduTriggering in this.PduTriggeringList)
                {
                    pduTriggering.SetRefs(elements, processingInformation, requirements);
                }
            }
        }
    }
}
