/*
 * Reads the clusters, channels, ECUs, PDUs, frames and signals under the ELEMENTS node into one
 * list per section. Each Read method follows the same steps: it finds the fx section node, selects
 * its direct children, creates each child through the factory and lets the child read its own
 * node. In the second pass, SetRefs walks every list and hands the same elements, processing
 * information and requirements objects to each child, which looks up referenced IDs in them.
 * ReadObject has to run first, because the Read methods replace the constructor's empty lists with
 * the filled ones.
 */
namespace CALVETIX.Import.FibexImporter
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Root of the ELEMENTS section. It owns the top-level lists that SetRefs searches when
    /// resolving ID references.
    /// </summary>
    public class FibexElements : FibexObject
    {
        private const string clustersNodeName = "CLUSTERS";
        private const string clusterNodeName = "CLUSTER";

        private const string channelsNodeName = "CHANNELS";
        private const string channelNodeName = "CHANNEL";

        private const string ecusNodeName = "ECUS";
        private const string ecuNodeName = "ECU";

        private const string framesNodeName = "FRAMES";
        private const string frameNodeName = "FRAME";

        private const string pdusNodeName = "PDUS";
        private const string pduNodeName = "PDU";

        private const string signalsNodeName = "SIGNALS";
        private const string signalNodeName = "SIGNAL";

        /// <summary>
        /// Unlike the other lists, this is declared as IList and holds a List&lt;FibexCluster&gt;.
        /// The foreach in SetRefs casts each item to FibexCluster.
        /// </summary>
        public IList Clusters { get; private set; }

        public List<FibexChannel> Channels { get; private set; }

        public List<FibexEcu> Ecus { get; private set; }

        public List<FibexPdu> Pdus { get; private set; }

        public List<FibexGateway> Gateways { get; private set; }

        public List<FibexFrame> Frames { get; private set; }

        public List<FibexSignal> Signals { get; private set; }

        public List<FibexFunction> Functions { get; private set; }

        /// <summary>
        /// Every list is created here, so a file without an ELEMENTS section leaves them empty;
        /// ReadObject replaces the ones it reads with new lists. Gateways and Functions are never
        /// filled by ReadObject, so their SetRefs loops run over empty lists.
        /// </summary>
        public FibexElements()
        {
            this.Clusters = new List<FibexCluster>();
            this.Channels = new List<FibexChannel>();
            this.Ecus = new List<FibexEcu>();
            this.Pdus = new List<FibexPdu>();
            this.Frames = new List<FibexFrame>();
            this.Gateways = new List<FibexGateway>();
            this.Signals = new List<FibexSignal>();
            this.Functions = new List<FibexFunction>();
        }

        /// <summary>
        /// The read order does not matter for resolving references, because all linking happens
        /// later in SetRefs.
        /// </summary>
        public override void ReadObject(XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            base.ReadObject(objectNode, namespaceManager, fibexFactory);

            // Each Read call assigns a new list, so calling ReadObject twice rebuilds every
            // section rather than appending to it.
            this.ReadClusters(namespaceManager, fibexFactory);

            this.ReadChannels(namespaceManager, fibexFactory);

            this.ReadEcus(namespaceManager, fibexFactory);

            this.ReadPdus(namespaceManager, fibexFactory);

            this.ReadFrames(namespaceManager, fibexFactory);

            this.ReadSignals(namespaceManager, fibexFactory);
        }

        private void ReadClusters(XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            // Reset before the lookups, so a missing CLUSTERS section leaves an empty list rather
            // than one kept from an earlier read.
            this.Clusters = new List<FibexCluster>();

            var clusterNode = GetFxNode(clustersNodeName);
            if (clusterNode == null)
            {
                return;
            }

            // The XPath is relative, so only fx CLUSTER elements directly under CLUSTERS are
            // taken.
            var clusterNodes = GetFxNodeList(clusterNode, clusterNodeName);
            if (clusterNodes == null)
            {
                return;
            }

            // If the factory returns null, reading stops and the clusters collected so far are
            // kept. The other Read methods follow the same pattern.
            foreach (XmlNode node in clusterNodes)
            {
                var c = fibexFactory.CreateCluster();
                if (c == null)
                {
                    return;
                }
                // The cluster only records its CHANNEL-REF IDs here. Its channel objects are
                // linked later in SetRefs from the Channels list.
                c.ReadObject(node, namespaceManager, fibexFactory);
                this.Clusters.Add(c);
            }
        }

        private void ReadChannels(XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            // Channels are read as a separate top-level list. Clusters refer to them only by ID,
            // so this list is what cluster linking searches.
            this.Channels = new List<FibexChannel>();

            var channelNode = GetFxNode(channelsNodeName);
            if (channelNode == null)
            {
                return;
            }

            var channelNodes = GetFxNodeList(channelNode, channelNodeName);
            if (channelNodes == null)
            {
                return;
            }

            foreach (XmlNode node in channelNodes)
            {
                var c = fibexFactory.CreateChannel();
                if (c == null)
                {
                    return;
                }
                // Each channel reads its own frame and PDU triggerings inside this call.
                c.ReadObject(node, namespaceManager, fibexFactory);
                this.Channels.Add(c);
            }
        }

        private void ReadEcus(XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            this.Ecus = new List<FibexEcu>();

            var ecuNode = GetFxNode(ecusNodeName);
            if (ecuNode == null)
            {
                return;
            }

            var ecuNodes = GetFxNodeList(ecuNode, ecuNodeName);
            if (ecuNodes == null)
            {
                return;
            }

            foreach (XmlNode node in ecuNodes)
            {
                var ecu = fibexFactory.CreateEcu();
                if (ecu == null)
                {
                    return;
                }
                // Each ECU reads its controllers inside this call; nothing further is linked for
                // them.
                ecu.ReadObject(node, namespaceManager, fibexFactory);
                this.Ecus.Add(ecu);
            }
        }

        private void ReadPdus(XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            this.Pdus = new List<FibexPdu>();

            var pduNode = GetFxNode(pdusNodeName);
            if (pduNode == null)
            {
                return;
            }

            var pduNodes = GetFxNodeList(pduNode, pduNodeName);
            if (pduNodes == null)
            {
                return;
            }

            foreach (XmlNode node in pduNodes)
            {
                var pdu = fibexFactory.CreatePdu();
                if (pdu == null)
                {
                    return;
                }
                // Each PDU reads its signal instances here, and those instances are linked later
                // when SetRefs reaches the PDU.
                pdu.ReadObject(node, namespaceManager, fibexFactory);
                this.Pdus.Add(pdu);
            }
        }

        private void ReadFrames(XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            this.Frames = new List<FibexFrame>();

            var frameNode = GetFxNode(framesNodeName);
            if (frameNode == null)
            {
                return;
            }

            var frameNodes = GetFxNodeList(frameNode, frameNodeName);
            if (frameNodes == null)
            {
                return;
            }

            foreach (XmlNode node in frameNodes)
            {
                var frame = fibexFactory.CreateFrame();
                if (frame == null)
                {
                    return;
                }
                frame.ReadObject(node, namespaceManager, fibexFactory);
                this.Frames.Add(frame);
            }
        }

        private void ReadSignals(XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            this.Signals = new List<FibexSignal>();

            var signalNode = GetFxNode(signalsNodeName);
            if (signalNode == null)
            {
                return;
            }

            var signalNodes = GetFxNodeList(signalNode, signalNodeName);
            if (signalNodes == null)
            {
                return;
            }

            foreach (XmlNode node in signalNodes)
            {
                var signal = fibexFactory.CreateSignal();
                if (signal == null)
                {
                    return;
                }
                signal.ReadObject(node, namespaceManager, fibexFactory);
                this.Signals.Add(signal);
            }
        }

        /// <summary>
        /// Call this only after ReadObject on this object and on the processing information and
        /// requirements sections, because children look up IDs in these lists.
        /// </summary>
        public override void SetRefs(FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
        {
            // Cluster linking only compares CHANNEL-REF IDs with each channel's ID, which comes
            // from the channel's XML node. It therefore does not need the channels' SetRefs to
            // have run first.
            foreach (FibexCluster cluster in this.Clusters)
            {
                cluster.SetRefs(elements, processingInformation, requirements);
            }

            // Channels pass SetRefs on to their triggerings, and each PDU triggering takes the
            // first PDU in elements.Pdus whose ID matches its PDU-REF.
            foreach (var channel in this.Channels)
            {
                channel.SetRefs(elements, processingInformation, requirements);
            }

            foreach (var ecu in this.Ecus)
            {
                ecu.SetRefs(elements, processingInformation, requirements);
            }

            // Every PDU in this list had ReadObject called before it was added, so its
            // signal-instance list exists when its SetRefs iterates it.
            foreach (var pdu in this.Pdus)
            {
                pdu.SetRefs(elements, processingInformation, requirements);
            }

            foreach (var frame in this.Frames)
            {
                frame.SetRefs(elements, processingInformation, requirements);
            }

            foreach (var gateway in this.Gateways)
            {
                gateway.SetRefs(elements, processingInformation, requirements);
            }

            foreach (var function in this.Functions)
            {
                function.SetRefs(elements, processingInformation, requirements);
            }

            foreach (var signal in this.Signals)
            {
                signal.SetRefs(elements, processingInformation, requirements);
            }
        }
    }
}
