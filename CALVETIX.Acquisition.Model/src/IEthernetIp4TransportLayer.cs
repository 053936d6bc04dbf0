namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Ethernet transport layer on an IPv4 address.
    /// </summary>
    public interface IEthernetIp4TransportLayer : IEthernetTransportLayer, IEthernetIp4TransportLayerProperties
    {
    }
}
