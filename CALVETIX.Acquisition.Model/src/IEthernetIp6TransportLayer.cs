namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Ethernet transport layer on an IPv6 address.
    /// </summary>
    public interface IEthernetIp6TransportLayer : IEthernetTransportLayer, IEthernetIp6TransportLayerProperties
    {
    }
}
