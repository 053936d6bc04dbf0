/*
 * Holds the imported settings for XCP on UDP with the same address, port, media and address-type
 * fields as the TCP variant. The copy constructor hands the source to the base constructor and
 * then copies each of these fields, both IPv6 addresses included. String properties start as empty
 * strings, so they read as empty rather than null until assigned.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedProtocolXcpOnUdp : ImportedProtocolXcp, IXcpProtocolUdp, IImportedProtocolXcpOnUdp
    {
        #region IXcpProtocolUdp, IXcpProtocolEthernet Members

        public string DestIpAddress { get; set; } = string.Empty;

        public string HostName { get; set; } = string.Empty;

        public string SrcIpAddress { get; set; } = string.Empty;

        public string SubNetMask { get; set; } = string.Empty;

        public string DestIPv6Address { get; set; } = string.Empty;

        public string SrcIPv6Address { get; set; } = string.Empty;

        #endregion

        public ImportedProtocolXcpOnUdp()
        {
            ProtocolType = ProtocolTypes.XCPonUDP;
        }

        public ImportedProtocolXcpOnUdp(ImportedProtocolXcpOnUdp srcProto)
            : base(srcProto)
        {
            // Assigned after the base constructor, so the copy always reports XCPonUDP.
            ProtocolType = ProtocolTypes.XCPonUDP;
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

        #region IXcpProtocolUdp Members

        public ushort DestPort { get; set; }

        public MediaType MediaType { get; set; }

        public IPAddressType IpAddressType { get; set; }

        #endregion
    }
}
