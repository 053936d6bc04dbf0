namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// PDU transport layer on an IPv4 address.
    /// </summary>
    public interface IPduIp4TransportLayer : IPduIpTransportLayer, IEthernetIp4TransportLayerProperties
    {
    }
}
