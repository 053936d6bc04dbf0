/*
 * Lists five values for where an address comes from.
 */
namespace CALVETIX.Acquisition.Model
{
	public enum SomeIpAddressSource
	{
		AUTO_IP,
		DOIP,
		DHCP,
		FIXED,
		ROUTER_ADVERTISEMENT
	}
}
