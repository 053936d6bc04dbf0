/*
 * Reads a FIBEX cluster element and links it to its channels in two passes. ReadObject keeps the
 * XML node through the base class, then collects the ID-REF text of every fx:CHANNEL-REF under
 * fx:CHANNEL-REFS. SetRefs later matches those ids against the already-read channels and fills
 * ChannelList in reference order. Protocol, ProtocolVersion and Speed read the stored node on
 * every access, so ReadObject must run before them and SetRefs before ChannelList is used.
 */
namespace CALVETIX.Import.FibexImporter
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

    public class FibexCluster : FibexObject
    {
        private const string channelRefsNodeName = "CHANNEL-REFS";
        private const string channelRefNodeName = "CHANNEL-REF";

        private const string protocolNodeName = "PROTOCOL";
        private const string protocolVersionNodeName = "PROTOCOL-VERSION";

        private const string PARAMETER_SPEED = "SPEED";
        /// <summary>
        /// Returned by Speed when fx:SPEED is missing or XmlConvert cannot parse it, so a cluster
        /// without a speed reports 10000000.
        /// </summary>
        private const double defaultSpeed = 1e+07;

        /// <summary>
        /// Stays null when the node has no fx:CHANNEL-REFS child, which SetRefs treats as a cluster
        /// with no channels.
        /// </summary>
        private List<string> channelRefIdList;
        /// <summary>
        /// Null until SetRefs runs; SetRefs then always replaces it with a List of FibexChannel,
        /// possibly empty.
        /// </summary>
        private IList channelList;

        public string Protocol
        {
            get
            {
                return GetValueString(prefixFx, protocolNodeName, string.Empty);
            }
        }

        public string ProtocolVersion
        {
            get
            {
                return GetValueString(prefixFx, protocolVersionNodeName, string.Empty);
            }
        }

        public double Speed
        {
            get
            {
                return GetValueDouble(prefixFx, PARAMETER_SPEED, defaultSpeed);
            }
        }

        public IList ChannelList
        {
            get
            {
                return this.channelList;
            }
        }

        public override void ReadObject(XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            base.ReadObject(objectNode, namespaceManager, fibexFactory);

            // The lookup is relative to the node stored by the base call above, so that call has
            // to come first.
            var channelRefs = GetFxNode(channelRefsNodeName);
            if (channelRefs == null)
            {
                return;
            }

            var channelRefNodes = GetFxNodeList(channelRefs, channelRefNodeName);
            if (channelRefNodes == null)
            {
                return;
            }

            this.channelRefIdList = new List<string>();
            foreach (XmlNode node in channelRefNodes)
            {
                // A CHANNEL-REF without an ID-REF attribute is skipped, not recorded as an empty
                // id.
                var idRef = node.Attributes[attributeIdRef];
                if (idRef != null)
                {
                    this.channelRefIdList.Add(idRef.InnerText);
                }
            }
        }

        public override void SetRefs(FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
        {
            // Recreated on each call, so running SetRefs twice does not duplicate channels, and a
            // cluster without references ends with an empty list instead of null.
            this.channelList = new List<FibexChannel>();
            if (this.channelRefIdList == null)
            {
                return;
            }

            // Each id is matched by a linear search that takes the first channel with that ID. Ids
            // with no matching channel are dropped silently. An id listed twice adds the same
            // channel twice.
            foreach (var refId in this.channelRefIdList)
            {
                foreach (var channel in elements.Channels)
                {
                    // A case-sensitive comparison, so "Ch1" does not match "CH1".
                    if (string.Compare(refId, channel.ID) == 0)
                    {
                        this.channelList.Add(channel);
                        break;
                    }
                }
            }
        }
    }
}
