namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// SOME/IP transport layer on an IPv4 address.
    /// </summary>
    public interface ISomeIpV4TransportLayer : ISomeIpTransportLayer, IEthernetIp4TransportLayerProperties
    {
    }
}
