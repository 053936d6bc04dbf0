/*
 * IP version passed to CreateSomeIpTransportLayer and CreatePduIpTransportLayer.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum EthernetAddressType
    {
        IP4,
        IP6
    }
}
