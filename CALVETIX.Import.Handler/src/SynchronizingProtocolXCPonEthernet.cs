using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using System.Collections.Generic;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Defines a synchronizing  protocol for protocol XCP On Ethernet.
    /// </summary>
    abstract class SynchronizingProtocolXCPonEthernet : SynchronizingProtocolXcp
    {
        /// <summary>
        /// Property name destination IP address.
        /// </summary>
        private const string PROPERTY_DEST_IP_ADDRESS = "DestinationIpAddress";
        /// <summary>
        /// Property name destination port.
        /// </summary>
        private const string PROPERTY_DEST_PORT = "DestinationPort";
        /// <summary>
        /// Property name host name.
        /// </summary>
        private const string PROPERTY_HOST_NAME = "HostName";
        /// <summary>
        /// Property name media type.
        /// </summary>
        private const string PROPERTY_MEDIA_TYPE = "MediaType";
        /// <summary>
        /// Property name source ip address.
        /// </summary>
        private const string PROPERTY_SRC_IP_ADDRESS = "SourceIpAddress";
        /// <summary>
        /// Property name IP address type.
        /// </summary>
        private const string PROPERTY_IP_ADDRESS_TYPE = "IPAddressType";
        /// <summary>
        /// Property name Destination IP V6 address.
        /// </summary>
        private const string PROPERTY_DESTINATION_IP_V6_ADDRESS = "DestinationIPv6Address";        
        /// <summary>
        /// Property name Source IP v6 address.
        /// </summary>
        private const string PROPERTY_SOURCE_IP_V6_ADDRESS = "SourceIPv6Address";
        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizingProtocolXCPonEthernet"/> class.
        /// </summary>
        /// <param name="ecu">The related ECU.</param>
        /// <param name="protocol">The XCP protocol to import.</param>
        /// <param name="oldProtocol">The existing XCP protocol.</param>
        /// <param name="objType">Specifies the importer object type.</param>
        /// <param name="missingSignalHandling">The handling of missing signals.</param>
        protected SynchronizingProtocolXCPonEthernet(SynchronizingEcu ecu, IXcpProtocol protocol, IXcpProtocol oldProtocol, ImporterObjectType objType, Shared.Types.MissingSignalHandling missingSignalHandling)
            : base(ecu, protocol, oldProtocol, objType, missingSignalHandling)
        {
        }

        /// <summary>
        /// Gets the list of supported properties.
        /// </summary>
        /// <value>
        /// The list of supported properties.
        /// </value>
        protected override List<string> SupportedProperties
        {
            get
            {
                // A new list is built on every read, so a caller that changes the result never
                // affects the base class or the static name array.
                List<string> properties = new List<string>();
                foreach (string s in base.SupportedProperties)
                {
                    properties.Add(s);
                }
                // The Ethernet names are added after the base XCP names.
                foreach (string s in supportedProperties)
                {
                    properties.Add(s);
                }

                return properties;
            }
        }

        /// <summary>
        /// Resets the specified importer property to its original value.
        /// </summary>
        /// <param name="prop">The property to be reset.</param>
        public override void ResetProperty(SynchronizingProperty prop)
        {
            // Each case must match a name compared in TestTransportLayerProperties, and the
            // unboxing cast must match the compared type. Any other name goes to the base class.
            switch (prop.Property)
            {
                // The cast to IXcpProtocolEthernet throws if the importer object's transport layer
                // is some other kind. Entries with this name are created only after the Ethernet
                // as-cast below succeeded.
                case PROPERTY_DEST_IP_ADDRESS:
                    ((IXcpProtocolEthernet)((IXcpProtocol)prop.ImporterObject).TransportLayer).DestIpAddress = (string)prop.OldValue;
                    break;
                // DestPort is unboxed as ushort. A port boxed as int would throw
                // InvalidCastException on reset.
                case PROPERTY_DEST_PORT:
                    ((IXcpProtocolEthernet)((IXcpProtocol)prop.ImporterObject).TransportLayer).DestPort = (ushort)prop.OldValue;
                    break;
                case PROPERTY_HOST_NAME:
                    ((IXcpProtocolEthernet)((IXcpProtocol)prop.ImporterObject).TransportLayer).HostName = (string)prop.OldValue;
                    break;
                // Enum values are unboxed to the same enum type that was compared. Unboxing to the
                // enum's underlying integer type is also allowed by the runtime.
                case PROPERTY_MEDIA_TYPE:
                    ((IXcpProtocolEthernet)((IXcpProtocol)prop.ImporterObject).TransportLayer).MediaType = (Shared.Types.MediaType)prop.OldValue;
                    break;
                case PROPERTY_SRC_IP_ADDRESS:
                    ((IXcpProtocolEthernet)((IXcpProtocol)prop.ImporterObject).TransportLayer).SrcIpAddress = (string)prop.OldValue;
                    break;
                // The IP address type is restored on its own, separately from the IPv4 and IPv6
                // addresses, so one reset changes only this value.
                case PROPERTY_IP_ADDRESS_TYPE:
                    ((IXcpProtocolEthernet)((IXcpProtocol)prop.ImporterObject).TransportLayer).IpAddressType = (Shared.Types.IPAddressType)prop.OldValue;
                    break;
                case PROPERTY_DESTINATION_IP_V6_ADDRESS:
                    ((IXcpProtocolEthernet)((IXcpProtocol)prop.ImporterObject).TransportLayer).DestIPv6Address = (string)prop.OldValue;
                    break;
                case PROPERTY_SOURCE_IP_V6_ADDRESS:
                    ((IXcpProtocolEthernet)((IXcpProtocol)prop.ImporterObject).TransportLayer).SrcIPv6Address = (string)prop.OldValue;
                    break;
                default:
                    base.ResetProperty(prop);
                    break;
            }
        }

        /// <summary>
        /// Tests the transport layer properties.
        /// </summary>
        /// <param name="protocol">The XCP protocol to import.</param>
        /// <param name="oldProtocol">The existing XCP protocol.</param>
        protected override void TestTransportLayerProperties(IXcpProtocol protocol, IXcpProtocol oldProtocol)
        {
            // When the transport layer is not Ethernet, the as-cast gives null and no Ethernet
            // property is compared.
            IXcpProtocolEthernet protocolEthernet = protocol.TransportLayer as IXcpProtocolEthernet;
            if (protocolEthernet != null)
            {
                IXcpProtocolEthernet oldProtocolEthernet = oldProtocol as IXcpProtocolEthernet;
                // This calls the private typed overload below, not this method again.
                TestTransportLayerProperties(protocolEthernet, oldProtocolEthernet);
            }
        }

        /// <summary>
        /// Tests the transport layer properties.
        /// </summary>
        /// <param name="protocol">The XCP protocol to import.</param>
        /// <param name="oldProtocol">The existing XCP protocol.</param>
        private void TestTransportLayerProperties(IXcpProtocolEthernet protocol, IXcpProtocolEthernet oldProtocol)
        {
            // The IPv4 addresses, the host name, the IPv6 addresses and the address type are each
            // compared as separate entries, so each can be reset on its own.
            CompareProperty(PROPERTY_DEST_IP_ADDRESS, oldProtocol.DestIpAddress, protocol.DestIpAddress, Resources.PROPERTY_GRID_PROTO_PROP_DESTINATION_IP_ADDRESS);
            CompareProperty(PROPERTY_DEST_PORT, oldProtocol.DestPort, protocol.DestPort, Resources.PROPERTY_GRID_PROTO_PROP_DESTINATION_PORT);
            CompareProperty(PROPERTY_HOST_NAME, oldProtocol.HostName, protocol.HostName, Resources.PROPERTY_GRID_PROTO_PROP_HOST_NAME);
            CompareProperty(PROPERTY_MEDIA_TYPE, oldProtocol.MediaType, protocol.MediaType, Resources.PROPERTY_GRID_PROTO_PROP_MEDIA_TYPE);
            CompareProperty(PROPERTY_SRC_IP_ADDRESS, oldProtocol.SrcIpAddress, protocol.SrcIpAddress, Resources.PROPERTY_GRID_PROTO_PROP_SOURCE_IP_ADDRESS);
            // The transport layer version is compared here but has no case in ResetProperty, so a
            // reset of it goes to the base class.
            CompareProperty(PROPERTY_TRANSPORT_LAYER_VERSION, oldProtocol.TransportLayerVersion, protocol.TransportLayerVersion, Resources.PROPERTY_GRID_PROTO_PROP_TRANSPORT_LAYER_VERSION);
            CompareProperty(PROPERTY_IP_ADDRESS_TYPE, oldProtocol.IpAddressType, protocol.IpAddressType, Resources.PROPERTY_GRID_PROTO_PROP_IP_ADDRESS_TYPE);
            CompareProperty(PROPERTY_DESTINATION_IP_V6_ADDRESS, oldProtocol.DestIPv6Address, protocol.DestIPv6Address, Resources.PROPERTY_GRID_PROTO_PROP_DESTINATION_IP_V6_ADDRESS);
            CompareProperty(PROPERTY_SOURCE_IP_V6_ADDRESS, oldProtocol.SrcIPv6Address, protocol.SrcIPv6Address, Resources.PROPERTY_GRID_PROTO_PROP_SOURCE_IP_V6_ADDRESS);
        }

        /// <summary>
        /// List of supported properties.
        /// </summary>
        private static readonly string[] supportedProperties = new string[]{
            SynchronizingProtocolXCPonEthernet.PROPERTY_DEST_IP_ADDRESS,
            SynchronizingProtocolXCPonEthernet.PROPERTY_DEST_PORT,
            SynchronizingProtocolXCPonEthernet.PROPERTY_HOST_NAME,
            SynchronizingProtocolXCPonEthernet.PROPERTY_MEDIA_TYPE,
            SynchronizingProtocolXCPonEthernet.PROPERTY_SRC_IP_ADDRESS,
            SynchronizingProtocolXCPonEthernet.PROPERTY_IP_ADDRESS_TYPE,
            SynchronizingProtocolXCPonEthernet.PROPERTY_DESTINATION_IP_V6_ADDRESS,
            SynchronizingProtocolXCPonEthernet.PROPERTY_SOURCE_IP_V6_ADDRESS};
    }
}
