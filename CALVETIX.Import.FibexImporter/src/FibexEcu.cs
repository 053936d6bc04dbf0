/*
 * Reads an ECU node's CONTROLLERS/CONTROLLER children into ControllerList, creating each
 * controller through the factory and letting it read its own node.
 */
namespace CALVETIX.Import.FibexImporter
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// A control unit and its controllers. Controllers hold no references, so no SetRefs override
    /// is needed.
    /// </summary>
    public class FibexEcu : FibexObject
    {
        private const string controllersNodeName = "CONTROLLERS";
        private const string controllerNodeName = "CONTROLLER";

        private IList controllerList;

        public IList ControllerList
        {
            get
            {
                return this.controllerList;
            }
        }

        public override void ReadObject(XmlNode objectNode, XmlNamespaceManager namespaceManager, IFibexFactory fibexFactory)
        {
            base.ReadObject(objectNode, namespaceManager, fibexFactory);

            // Created before the section checks, so an ECU without CONTROLLERS gets an empty,
            // non-null list, and rereading replaces the list rather than appending.
            this.controllerList = new List<FibexController>();

            var controllersNode = GetFxNode(controllersNodeName);
            if (controllersNode == null)
            {
                return;
            }

            var controllerNodes = GetFxNodeList(controllersNode, controllerNodeName);
            if (controllerNodes == null)
            {
                return;
            }

            foreach (XmlNode node in controllerNodes)
            {
                var controller = fibexFactory.CreateController();
                if (controller == null)
                {
                    // A null controller from the factory ends reading, controllers already added
                    // are kept, and later CONTROLLER nodes are skipped.
                    return;
                }
                controller.ReadObject(node, namespaceManager, fibexFactory);
                this.controllerList.Add(controller);
            }
        }
    }
}
