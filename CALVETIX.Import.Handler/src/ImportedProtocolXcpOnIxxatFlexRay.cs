/*
 * Holds the imported settings for an XCP connection whose protocol type is XCPonTCPfx. It combines
 * the Ethernet address fields with converter version, firmware file path and XCP module version.
 * It implements IImportedProtocolXcpOnTcpFx and also IImportedProtocolXcpOnTcp, so code that
 * expects the plain TCP import type accepts it as well. Every string property starts as an empty
 * string rather than null.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public class ImportedProtocolXcpOnIxxatFlexRay : ImportedProtocolXcp, IXcpProtocolIxxatFlexRay, IImportedProtocolXcpOnTcpFx, IImportedProtocolXcpOnTcp
    {
        #region IXcpProtocolTcp, IXcpProtocolEthernet Members

        public string DestIpAddress { get; set; } = string.Empty;

        public string HostName { get; set; } = string.Empty;

        public string SrcIpAddress { get; set; } = string.Empty;

        public string SubNetMask { get; set; } = string.Empty;

        public string DestIPv6Address { get; set; } = string.Empty;

        public string SrcIPv6Address { get; set; } = string.Empty;

        #endregion

        public ImportedProtocolXcpOnIxxatFlexRay()
        {
            // This constructor leaves IpAddressType unassigned, so it holds the enum's default
            // value until set.
            ProtocolType = ProtocolTypes.XCPonTCPfx;
        }

        public ImportedProtocolXcpOnIxxatFlexRay(ImportedProtocolXcpOnIxxatFlexRay srcProto)
            : base(srcProto) 
        {
            // Assigned after base(srcProto) has run, so the copy always reports XCPonTCPfx.
            ProtocolType = ProtocolTypes.XCPonTCPfx;
            DestIpAddress = srcProto.DestIpAddress;
            DestPort = srcProto.DestPort;
            HostName = srcProto.HostName;
            MediaType = srcProto.MediaType;
            SrcIpAddress = srcProto.SrcIpAddress;
            SubNetMask = srcProto.SubNetMask;
            ConverterVersion = srcProto.ConverterVersion;
            FirmwareFilePath = srcProto.FirmwareFilePath;
            XcpModuleVersion = srcProto.XcpModuleVersion;
            // Unlike the TCP and UDP copies, the address type is forced to IPv4 and the IPv6
            // addresses are cleared instead of copied from the source.
            IpAddressType = IPAddressType.IPv4;
            DestIPv6Address = string.Empty;
            SrcIPv6Address = string.Empty;
        }

        #region IXcpProtocolTcp Members

        public ushort DestPort { get; set; }

        public MediaType MediaType { get; set; }

        public IPAddressType IpAddressType { get; set; }

        public uint ConverterVersion { get; set; }

        public string FirmwareFilePath { get; set; } = string.Empty;

        public uint XcpModuleVersion { get; set; }

        #endregion
    }
}
