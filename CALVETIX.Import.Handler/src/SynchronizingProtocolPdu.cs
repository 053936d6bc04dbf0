/*
 * Builds the synchronization node for a PDU protocol over IP by pairing the transport layers of
 * the old and new protocol. After comparing the baud rate, the constructor walks the old transport
 * layers. For each one it looks for a new layer with the same address type that
 * ImportHandlerNoUi.ComparePduIpTransportLayers accepts. A match becomes an IPv4 or IPv6
 * transport-layer child holding both layers; otherwise the old layer is added alone.
 * missingSignalHandling and syncByNameOnly are passed unchanged to every transport-layer child.
 */
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;


namespace CALVETIX.Import.Handler
{
    public class SynchronizingProtocolPdu : SynchronizingProtocol
    {
        private const string PROPERTY_BAUDRATE = "BaudRate";
        private const string PROPERTY_VERSION = "Version";

        protected internal SynchronizingProtocolPdu(SynchronizingEcu ecu, IPduProtocol protocol, IPduProtocol oldProtocol, MissingSignalHandling missingSignalHandling, bool syncByNameOnly)
            : base(protocol, ecu, oldProtocol as ISynchronizableImporterObject, ImporterObjectType.PROTOCOL_SIGNAL_PDU)
        {
            objectTypeName = Resources.PROPERTY_GRID_CAPTION_PROTOCOL_SIGNAL_PDU;
            TestProperties(protocol, oldProtocol);

            // Only old layers drive the loop, so a new layer matching no old one gets no child
            // here. Nothing marks a new layer as used, so several old layers can pair with the
            // same new one.
            foreach (IPduIpTransportLayer oldTransportLayer in oldProtocol.TransportLayerList)
            {
                var oldTLFound = false;
                foreach (IPduIpTransportLayer transportLayer in protocol.TransportLayerList)
                {
                    if (transportLayer.AddressType != oldTransportLayer.AddressType)
                    {
                        continue;
                    }

                    // Any address type other than IP4 is handled as IPv6, so the casts below
                    // assume only those two exist.
                    switch (transportLayer.AddressType)
                    {
                        case EthernetAddressType.IP4:
                        {
                            // Inside the switch, continue moves on to the next new layer, while
                            // break only leaves the switch. The oldTLFound check after the switch
                            // is what ends the inner loop after a match.
                            if (!ImportHandlerNoUi.ComparePduIpTransportLayers(oldTransportLayer, transportLayer))
                            {
                                continue;
                            }
                            // The matched new layer is renamed to the old layer's name before its
                            // child is built.
                            transportLayer.Name = oldTransportLayer.Name;
                            childs.Add(new SynchronizingPduIp4TransportLayer(ecu, this, (IPduIp4TransportLayer)transportLayer, (IPduIp4TransportLayer)oldTransportLayer, missingSignalHandling, syncByNameOnly));
                            oldTLFound = true;
                            break;
                        }   
                        default:
                        {
                            if (!ImportHandlerNoUi.ComparePduIpTransportLayers(oldTransportLayer, transportLayer))
                            {
                                continue;
                            }
                            transportLayer.Name = oldTransportLayer.Name;
                            childs.Add(new SynchronizingPduIp6TransportLayer(ecu, this, (IPduIp6TransportLayer)transportLayer, (IPduIp6TransportLayer)oldTransportLayer, missingSignalHandling, syncByNameOnly));
                            oldTLFound = true;
                            break;
                        }
                    }

                    if (oldTLFound)
                    {
                        break;
                    }
                }
                if (oldTLFound)
                {
                    continue;
                }

                // When no match is found, the old layer is wrapped with null as its counterpart.
                // The IPv4 or IPv6 child type is chosen by the old layer's own address type.
                switch (oldTransportLayer.AddressType)
                {
                    case EthernetAddressType.IP4:
                    {
                        childs.Add(new SynchronizingPduIp4TransportLayer(ecu, this, (IPduIp4TransportLayer)oldTransportLayer, null, missingSignalHandling, syncByNameOnly));
                        break;
                    }
                    default:
                    {
                        childs.Add(new SynchronizingPduIp6TransportLayer(ecu, this, (IPduIp6TransportLayer)oldTransportLayer, null, missingSignalHandling, syncByNameOnly));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Lists baud rate and version; SupportedProperties hands out a fresh copy on each read.
        /// </summary>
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
        /// Restores the baud rate, with OldValue cast to uint.
        /// </summary>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            if(prop.Property == PROPERTY_BAUDRATE)
            {
                ((IPduProtocol)prop.ImporterObject).Baudrate = (uint)prop.OldValue;
            }
        }

        private void TestProperties(IPduProtocol protocol, IPduProtocol oldProtocol)
        {
            // The baud rate is compared only when the import carries a nonzero value, so a zero
            // records no difference.
            if (protocol.Baudrate != 0)
            {
                CompareProperty(PROPERTY_BAUDRATE, oldProtocol.Baudrate,
                                protocol.Baudrate, Resources.PROPERTY_GRID_PROTO_PROP_ETHERNET_BAUDRATE, PropertyValueDisplayFormat.BaudRate);
            }
        }
    }
}
