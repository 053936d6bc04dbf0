namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// PDU transport layer on an IPv6 address.
    /// </summary>
    public interface IPduIp6TransportLayer : IPduIpTransportLayer, IEthernetIp6TransportLayerProperties
    {
    }
}
