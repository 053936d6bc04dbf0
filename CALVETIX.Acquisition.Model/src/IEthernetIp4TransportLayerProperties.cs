namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Describes the properties of a Ipv4 ethernet channel.
	/// </summary>
	public interface IEthernetIp4TransportLayerProperties : IEthernetTransportLayerProperties
    {

        /// <summary>
        /// IP4-Address in host byte order.
        /// </summary>
        uint Ip4Address { get; set; }

        /// <summary>
        /// the ipv4 subnetmask
        /// </summary>
        uint Ip4SubNetMask { get; set; }
    }
}
