/*
 * Reads a PDU node's SIGNAL-INSTANCES/SIGNAL-INSTANCE children into a list, creating each instance
 * through the factory and letting it read its own node. In the second pass, SetRefs hands the
 * shared objects to each instance. ReadObject must run before SetRefs, because the list is only
 * created there and SetRefs iterates it without a null check.
 */
namespace CALVETIX.Import.FibexImporter
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// A PDU and its signal instances. SignalInstanceList is always non-null after ReadObject.
    /// </summary>
    public class FibexPdu : FibexObject
    {
        private const string signalInstancesNodeName = "SIGNAL-INSTANCES";
        private const string signalInstanceNodeName = "SIGNAL-INSTANCE";

        private IList signalInstanceList;

        public IList SignalInstanceList
        {
            get
            {
                return this.signalInstanceList;
            }
        }

        public override void ReadObject(XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            base.ReadObject(objectNode, namespaceManager, fibexFactory);

            // Created before the section checks, so a missing SIGNAL-INSTANCES section still gives
            // an empty list. Rereading replaces the list rather than appending to it.
            this.signalInstanceList = new List<FibexSignalInstance>();

            var signalInstancesNode = GetFxNode(signalInstancesNodeName);
            if (signalInstancesNode == null)
            {
                return;
            }

            var signalInstanceNodes = GetFxNodeList(signalInstancesNode, signalInstanceNodeName);
            if (signalInstanceNodes == null)
            {
                return;
            }

            foreach (XmlNode node in signalInstanceNodes)
            {
                var signalInstance = fibexFactory.CreateSignalInstance();
                // A null instance from the factory ends reading. Instances already added stay in
                // the list, and later nodes are skipped.
                if (signalInstance == null)
                {
                    return;
                }
                signalInstance.ReadObject(node, namespaceManager, fibexFactory);
                this.signalInstanceList.Add(signalInstance);
            }
        }

        public override void SetRefs(FibexElements elements, FibexProcessingInformation processingInformation, FibexRequirements requirements)
        {
            // Each signal instance resolves its own references against the shared lists.
            foreach (FibexSignalInstance si in this.signalInstanceList)
            {
                si.SetRefs(elements, processingInformation, requirements);
            }
        }
    }
}
