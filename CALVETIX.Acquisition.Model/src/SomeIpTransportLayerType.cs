/*
 * Transport choices whose values match the IP protocol numbers 6 and 17.
 */
namespace CALVETIX.Acquisition.Model
{
	public enum SomeIpTransportLayerType
	{
		TCP = 6,
		UDP = 0x11
	}
}
