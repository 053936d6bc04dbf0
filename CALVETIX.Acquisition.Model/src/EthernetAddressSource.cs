/*
 * Ethernet address source choices; AUTO_IP, value 0, is the default.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum EthernetAddressSource
    {
        AUTO_IP,
        DOIP,
        DHCP,
        FIXED,
        ROUTER_ADVERTISEMENT
    }
}
