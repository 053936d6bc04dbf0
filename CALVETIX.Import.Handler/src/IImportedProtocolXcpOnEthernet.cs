/*
 * Endpoint settings for XCP on Ethernet: destination and source IPv4 addresses, the subnet mask,
 * destination port, host name, media type and IPv6 addresses. IpAddressType sits beside the
 * separate IPv4 and IPv6 strings.
 */
using System;
using CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolXcpOnEthernet : IImportedProtocolXcp
    {
        String DestIpAddress { get; }
        UInt16 DestPort { get; }
        String HostName { get; }
        MediaType MediaType { get; }
        String SrcIpAddress { get; }
        String SubNetMask { get; }
        IPAddressType IpAddressType { get; }
        string DestIPv6Address { get; }
        string SrcIPv6Address { get; }
    }
}
