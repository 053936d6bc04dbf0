/*
 * Gives two values to tell IP4 from IP6 addresses.
 */
namespace CALVETIX.Acquisition.Model
{
	public enum SomeIpAddressType
	{
		IP4,
		IP6
	}
}
