/*
 * Reads SIGNAL-GROUPS/SIGNAL-GROUP children of a requirements node into SignalGroups, creating
 * each group through the factory and letting it read its own node. SetRefs then forwards the
 * shared elements, processing information and requirements objects to each group so it can resolve
 * its references.
 */
namespace CALVETIX.Import.FibexImporter
{
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Holds SIGNAL-GROUPS. SignalGroups is null until ReadObject runs, so SetRefs must follow
    /// ReadObject.
    /// </summary>
    public class FibexRequirements : FibexObject
    {
        private const string signalGroupsNodeName = "SIGNAL-GROUPS";
        private const string signalGroupNodeName = "SIGNAL-GROUP";

        public List<FibexSignalGroup> SignalGroups { get; private set; }

        public override void ReadObject(XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            base.ReadObject(objectNode, namespaceManager, fibexFactory);

            this.ReadSignalGroups(namespaceManager, fibexFactory);
        }

        private void ReadSignalGroups(XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            // Created before the section checks, so after ReadObject the list is non-null even
            // when SIGNAL-GROUPS is absent, and rereading replaces it.
            this.SignalGroups = new List<FibexSignalGroup>();

            var signalGroupsNode = GetFxNode(signalGroupsNodeName);
            if (signalGroupsNode == null)
            {
                return;
            }

            var signalGroupNodes = GetFxNodeList(signalGroupsNode, signalGroupNodeName);
            if (signalGroupNodes == null)
            {
                return;
            }

            foreach (XmlNode node in signalGroupNodes)
            {
                var signalGroup = fibexFactory.CreateSignalGroup();
                if (signalGroup == null)
                {
                    // A null group from the factory stops reading, and groups already added are
                    // kept.
                    return;
                }
                signalGroup.ReadObject(node, namespaceManager, fibexFactory);
                this.SignalGroups.Add(signalGroup);
            }
        }

        public override void SetRefs(FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
        {
            foreach (var signalGroup in this.SignalGroups)
            {
                signalGroup.SetRefs(elements, processingInformation, requirements);
            }
        }
    }
}
