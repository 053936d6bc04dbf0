/*
 * Builds the synchronization node for a SOME/IP protocol by comparing baud rate and version, then
 * pairing the transport layers of the old and new protocol. Each old transport layer is matched to
 * the first new layer that ImportHandlerNoUi.CompareSomeIpTransportLayers accepts. The match takes
 * the old layer's name, and both layers become a SynchronizingSomeIpTransportLayer child. An
 * unmatched old layer is added with null as its counterpart.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;


namespace CALVETIX.Import.Handler
{
    public class SynchronizingProtocolSomeIp : SynchronizingProtocol
    {
        private const string PROPERTY_BAUDRATE = "BaudRate";
        private const string PROPERTY_VERSION = "Version";

        protected internal SynchronizingProtocolSomeIp(SynchronizingEcu ecu, ISomeIpProtocol protocol, ISomeIpProtocol oldProtocol, MissingSignalHandling missingSignalHandling, bool syncByNameOnly)
        : base(protocol, ecu, oldProtocol as ISynchronizableImporterObject, ImporterObjectType.PROTOCOL_SOME_IP)
        {
            objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_SOME_IP;
            TestProperties(protocol, oldProtocol);

            // Only old layers drive matching, so a new layer accepted by no old one gets no child.
            // Nothing marks a new layer as used, so two old layers can pair with the same new one.
            foreach (ISomeIpTransportLayer oldTransportLayer in oldProtocol.SomeIpTransportLayerList)
            {
                var oldTLFound = false;
                foreach (ISomeIpTransportLayer transportLayer in protocol.SomeIpTransportLayerList)
                {
                    if (!ImportHandlerNoUi.CompareSomeIpTransportLayers(oldTransportLayer, transportLayer))
                    {
                        continue;
                    }
                    // Copies the old layer's name onto the matched new layer before the child is
                    // created.
                    transportLayer.Name = oldTransportLayer.Name;
                    childs.Add(new SynchronizingSomeIpTransportLayer(ecu, this, transportLayer, oldTransportLayer, missingSignalHandling, syncByNameOnly));
                    oldTLFound = true;
                    break;
                }

                if (!oldTLFound)
                {
                    childs.Add(new SynchronizingSomeIpTransportLayer(ecu, this, oldTransportLayer, null, missingSignalHandling, syncByNameOnly));
                }
            }
        }

        private static readonly string[] supportedProperties =
        {
            PROPERTY_BAUDRATE,
            PROPERTY_VERSION
        };

        protected override List<string> SupportedProperties
        {
            get
            {
                var list = new List<string>();
                foreach (string prop in supportedProperties)
                    list.Add(prop);
                return list;
            }
        }

        /// <summary>
        /// OldValue is cast to uint for baud rate and to byte for version, matching the SOME/IP
        /// property types. Other names are ignored.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            switch (prop.Property)
            {
                case PROPERTY_BAUDRATE:
                    ((ISomeIpProtocol)prop.ImporterObject).Baudrate = (uint)prop.OldValue;
                    break;
                case PROPERTY_VERSION:
                    ((ISomeIpProtocol)prop.ImporterObject).Version = (byte)prop.OldValue;
                    break;
            }
        }

        private void TestProperties(ISomeIpProtocol protocol, ISomeIpProtocol oldProtocol)
        {
            // A zero baud rate in the import is skipped, so no baud-rate difference is recorded.
            // Version is always compared.
            if (protocol.Baudrate != 0)
            {
                CompareProperty(PROPERTY_BAUDRATE, oldProtocol.Baudrate,
                    protocol.Baudrate, Resources.PROPERTY_GRID_PROTO_PROP_ETHERNET_BAUDRATE, PropertyValueDisplayFormat.BaudRate);
            }
            CompareProperty(PROPERTY_VERSION, oldProtocol.Version,
                protocol.Version, Resources.PROPERTY_GRID_PROTO_PROP_VERSION);
        }
    }
}
