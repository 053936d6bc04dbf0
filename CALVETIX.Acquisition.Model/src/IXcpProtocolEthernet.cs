using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Model interface for an XCP ethernet transport layer based on UDP
	/// </summary>
	public interface IXcpProtocolEthernet : IXcpProtocolTransLayer
	{
		/// <summary>
		/// Gets or sets the destination IP address.
		/// </summary>
		string DestIpAddress { get; set; }

		/// <summary>
		/// Gets or sets the destination port.
		/// </summary>
		ushort DestPort { get; set; }

		/// <summary>
		/// Gets or sets the hostname optionally to a source IP-adress.
		/// </summary>
		string HostName { get; set; }

		/// <summary>
		/// Gets or sets the type of the IP media.
		/// </summary>
		MediaType MediaType { get; set; }

		/// <summary>
		/// Gets or sets the source IP-adress.
		/// </summary>
		string SrcIpAddress { get; set; }

		/// <summary>
		/// Gets or sets the subnetmask.
		/// </summary>
		string SubNetMask { get; set; }

		/// <summary>
		/// IP-adress type (IPv4 or Ipv6)
		/// </summary>
		IPAddressType IpAddressType { get; set; }

		/// <summary>
		/// IPv6 destination IP-address. Optional: if empty but hostname given, the IP protocol
		/// version is determined by lookup in the hostname specification.
		/// </summary>
		string DestIPv6Address { get; set; }

		/// <summary>
		/// IPv6 source IP-address. Optional: if empty but hostname given, the IP protocol
		/// version is determined by lookup in the hostname specification.
		/// </summary>
		string SrcIPv6Address { get; set; }
	}
}
