using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Describes basic behaviour of the protocol, if it is TCP or UDP
	/// based and how the ip address will be assigned, dynamically or static.
	/// </summary>
	public interface IEthernetTransportLayerProperties
    {
        /// <summary>
        /// Transport Layer type of Ethernet Channel (Default: UDP)
        /// </summary>
        EthernetTransportLayerType TransportLayerType { get; set; }

        /// <summary>
        /// Ethernet Address Source (static or dynamic)
        /// </summary>
        EthernetAddressSource AddressSource { get; set; }

        /// <summary>
        /// Ethernet Address Typ of IP (Default: Ipv4)
        /// </summary>
        EthernetAddressType AddressType { get; set; }

        /// <summary>
        /// Local virtual port number of the corresponding socket. (1025...65535)
        /// </summary>
        ushort PortNumber { get; set; }

        /// <summary>
        /// Indicator if the port number will be dynamically assigned while establishing the connection. (not supported by configuration software)
        /// </summary>
        bool DynamicallyAssignedPortNumber { get; set; }
    }
}
