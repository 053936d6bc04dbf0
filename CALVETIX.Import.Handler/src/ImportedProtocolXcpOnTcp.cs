/*
 * Holds the imported settings for XCP on TCP: IPv4 and IPv6 addresses, host name, subnet mask,
 * destination port, media type and address type. The copy constructor passes the source to the
 * base constructor first. It then copies every property declared here, including both IPv6
 * addresses and the address type. String properties start as empty strings rather than null.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedProtocolXcpOnTcp : ImportedProtocolXcp, IXcpProtocolTcp, IImportedProtocolXcpOnTcp
    {
        #region IXcpProtocolTcp, IXcpProtocolEthernet Members

        public string DestIpAddress { get; set; } = string.Empty;

        public string HostName { get; set; } = string.Empty;

        public string SrcIpAddress { get; set; } = string.Empty;

        public string SubNetMask { get; set; } = string.Empty;

        public string DestIPv6Address { get; set; } = string.Empty;

        public string SrcIPv6Address { get; set; } = string.Empty;

        #endregion

        public ImportedProtocolXcpOnTcp()
        {
            ProtocolType = ProtocolTypes.XCPonTCP;
        }

        public ImportedProtocolXcpOnTcp(ImportedProtocolXcpOnTcp srcProto)
            : base(srcProto)
        {
            ProtocolType = ProtocolTypes.XCPonTCP;
            DestIpAddress = srcProto.DestIpAddress;
            DestPort = srcProto.DestPort;
            HostName = srcProto.HostName;
            MediaType = srcProto.MediaType;
            SrcIpAddress = srcProto.SrcIpAddress;
            SubNetMask = srcProto.SubNetMask;
            IpAddressType = srcProto.IpAddressType;
            DestIPv6Address = srcProto.DestIPv6Address;
            SrcIPv6Address = srcProto.SrcIPv6Address;
        }

        #region IXcpProtocolTcp Members

        /// <summary>
        /// Stored as a ushort, so ports range from 0 to 65535.
        /// </summary>
        public ushort DestPort { get; set; }

        public MediaType MediaType { get; set; }

        public IPAddressType IpAddressType { get; set; }

        #endregion
    }
}
