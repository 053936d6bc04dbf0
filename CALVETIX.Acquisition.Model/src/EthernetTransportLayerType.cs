/*
 * Transport protocol values that match the IP protocol numbers for TCP and UDP.
 */
namespace CALVETIX.Acquisition.Model
{
    public enum EthernetTransportLayerType
    {
        TCP = 6,
        UDP = 17
    }
}
