namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// SOME/IP transport layer on an IPv6 address.
    /// </summary>
    public interface ISomeIpV6TransportLayer : ISomeIpTransportLayer, IEthernetIp6TransportLayerProperties
    {
    }
}
