namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Describes the properties of a Ipv6 ethernet channel.
	/// </summary>
	public interface IEthernetIp6TransportLayerProperties : IEthernetTransportLayerProperties
    {
        /// <summary>
        /// IP6-Address
        /// </summary>
        byte[] Ip6Address { get; set; }

        /// <summary>
        /// the ipv6 prefixlength
        /// </summary>
        int Ip6PrefixLength { get; set; }
    }
}
