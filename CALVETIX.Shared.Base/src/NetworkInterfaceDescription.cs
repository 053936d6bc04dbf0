using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace CALVETIX.Shared.Base
{
    /// <summary>
    /// Describes an ethernet network interface with all needed parameters.
    /// </summary>
    public class NetworkInterfaceDescription
    {
        /// <summary>
        /// Six bytes, uppercase hex and hyphen-separated: 0x001A2B3C4D5E gives "00-1A-2B-3C-4D-5E".
        /// </summary>
        private const string MacAddressStringFormat = "{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}";

        /// <summary>
        /// The D format prints plain decimal octets with no padding.
        /// </summary>
        private const string Ip4AddressStringFormat = "{0:D}.{1:D}.{2:D}.{3:D}";

        // Standard fallback: 192.168.232.250
        private const uint IpAddressFallback = (192u << 24) + (168u << 16) + (232u << 8) + 250u;

        // Standard fallback: 255.255.255.0
        private const uint NetworkMaskFallback = (255u << 24) + (255u << 16) + (255u << 8) + 0u;

        // Information (normally) of DHCP-Server
        private const uint DhcpIpAddressFallback = (255u << 24) + (255u << 16) + (255u << 8) + 255u;

        // Information in IPSERVER Model.SM7002
        private const uint DnsIp4AddressFallback = (255u << 24) + (255u << 16) + (255u << 8) + 255u;

        // Information in IPSERVER Model.SM7002
        private const uint GatewayIp4AddressFallback = (255u << 24) + (255u << 16) + (255u << 8) + 255u;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkInterfaceDescription"/> class with properties referenced
        /// from the given instance of <see cref="System.Net.NetworkInformation.NetworkInterface"/>.
        /// </summary>
        /// <param name="netInterface"></param>
        public NetworkInterfaceDescription(NetworkInterface netInterface)
        {
            // Every value is read once at construction; later adapter changes show up only in
            // IsActive, which queries the live interface.
            NetworkInterface = netInterface;
            Name = netInterface.Name;
            Description = netInterface.Description;
            MacAddress = netInterface.GetPhysicalAddress();
            // A MAC longer than six bytes contributes only its first six bytes in MacAddressToUInt64.
            ulong macValue = MacAddressToUInt64(MacAddress);
            MacAddressValue = macValue;

            var networkInterfaceProperties = netInterface.GetIPProperties();
            if (networkInterfaceProperties != null)
            {
                // Only the first IPv4 unicast address is taken; additional IPv4 addresses are
                // ignored.
                foreach (var ipAddress in networkInterfaceProperties.UnicastAddresses)
                {
                    if (ipAddress.Address.AddressFamily != AddressFamily.InterNetwork)
                    {
                        continue;
                    }
                    Ip4Address = ipAddress.Address;
                    NetworkMask = ipAddress.IPv4Mask;
                    break;
                }
                foreach (var ipAddress in networkInterfaceProperties.DhcpServerAddresses)
                {
                    if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
                    {
                        continue;
                    }
                    // No break, so the last IPv4 DHCP server in the list wins, unlike the
                    // first-wins unicast loop above.
                    DhcpServerIp4Address = ipAddress;
                }

                foreach (var ipAddress in networkInterfaceProperties.DnsAddresses)
                {
                    if (ipAddress.AddressFamily != AddressFamily.InterNetwork)
                    {
                        continue;
                    }
                    DnsIp4Address = ipAddress;
                }

                foreach (var gatewayAddress in networkInterfaceProperties.GatewayAddresses)
                {
                    if (gatewayAddress.Address.AddressFamily != AddressFamily.InterNetwork)
                    {
                        continue;
                    }
                    GatewayIp4Address = gatewayAddress.Address;
                }
            }

            // Convert the IP-Address, Netmask and DHCP-Server IP-address to a numeric value.
            Ip4AddressValue = Ip4Address != null ? IPAddressToUInt32(Ip4Address) : IpAddressFallback;
            // The fallbacks apply only to the numeric values; the matching string properties
            // return empty when the IPAddress is null.
            NetworkMaskValue = NetworkMask != null ? IPAddressToUInt32(NetworkMask) : NetworkMaskFallback;
            // An all-ones value marks a missing DHCP, DNS or gateway entry, but it cannot be told
            // apart from a real 255.255.255.255.
            DhcpServerIp4AddressValue = DhcpServerIp4Address != null
                ? IPAddressToUInt32(DhcpServerIp4Address)
                : DhcpIpAddressFallback;
            DnsIp4AddressValue = DnsIp4Address != null ? IPAddressToUInt32(DnsIp4Address) : DnsIp4AddressFallback;
            GatewayIp4AddressValue = GatewayIp4Address != null
                ? IPAddressToUInt32(GatewayIp4Address)
                : GatewayIp4AddressFallback;
        }

        /// <summary>
        /// Gets the base network interface object.
        /// </summary>
        public NetworkInterface NetworkInterface { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this object is active
        /// </summary>
        /// <value>
        /// <c>true</c> if this object is active; otherwise, <c>false</c>.
        /// </value>
        public bool IsActive
        {
            // ReSharper disable PossibleNullReferenceException
            get { return NetworkInterface.OperationalStatus == OperationalStatus.Up; }
            // ReSharper restore PossibleNullReferenceException
        }

        /// <summary>
        /// Gets the name of the network interface.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the description of the network interface.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Gets the various mac addresses of the network interface.
        /// </summary>
        public PhysicalAddress MacAddress { get; private set; }

        /// <summary>
        /// Gets the value of the mac address as UInt64 number.
        /// </summary>
        public ulong MacAddressValue { get; private set; }

        /// <summary>
        /// Gets the mac address as a string in the format: FF-FF-FF-FF-FF-FF where FF is a hex byte.
        /// </summary>
        public string MacAddressString
        {
            // The null check is on MacAddress, but the formatted text comes from the value cached
            // at construction.
            get
            {
                if (MacAddress != null)
                {
                    return MacAddressToString(MacAddressValue);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the connection ip4 address.
        /// </summary>
        public IPAddress Ip4Address { get; private set; }

        /// <summary>
        /// Gets the ip4 address value.
        /// </summary>
        public uint Ip4AddressValue { get; private set; }

        /// <summary>
        /// Gets the ip4 address string in numeric streaming format.
        /// </summary>
        public string Ip4AddressString
        {
            get
            {
                if (Ip4Address != null)
                {
                    return Ip4NumberToString(Ip4AddressValue);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the ip4 network mask of the network interface.
        /// </summary>
        public IPAddress NetworkMask { get; private set; }

        /// <summary>
        /// Gets the network mask value.
        /// </summary>
        public uint NetworkMaskValue { get; private set; }

        /// <summary>
        /// Gets the ip4 address network mask string in string format.
        /// </summary>
        public string NetworkMaskString
        {
            get
            {
                if (NetworkMask != null)
                {
                    return Ip4NumberToString(NetworkMaskValue);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the ip4 address of the last detected DHCP-Server of the network interface.
        /// </summary>
        public IPAddress DhcpServerIp4Address { get; private set; }

        /// <summary>
        /// Gets the Ip4 DHCP-Server address value.
        /// </summary>
        public uint DhcpServerIp4AddressValue { get; private set; }

        /// <summary>
        /// Gets the ip4 address of the DHCP-Server as string in streaming format.
        /// </summary>
        public string DhcpServerIp4AddressString
        {
            get
            {
                if (DhcpServerIp4Address != null)
                {
                    return Ip4NumberToString(DhcpServerIp4AddressValue);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the ip4 address of the last detected DNS of the network interface.
        /// </summary>
        public IPAddress DnsIp4Address { get; private set; }

        /// <summary>
        /// Gets the ip4 address of the detected DNS as numeric value.
        /// </summary>
        public uint DnsIp4AddressValue { get; private set; }

        /// <summary>
        /// Gets the ip4 address of the DNS as string in streaming format.
        /// </summary>
        public string DnsIp4AddressString
        {
            get
            {
                if (DnsIp4Address != null)
                {
                    return Ip4NumberToString(DnsIp4AddressValue);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the ip4 address of the last detected gateway of the network interface.
        /// </summary>
        public IPAddress GatewayIp4Address { get; private set; }

        /// <summary>
        /// Gets the ip4 address of the detected gateway as numeric value.
        /// </summary>
        public uint GatewayIp4AddressValue { get; private set; }

        /// <summary>
        /// Gets the ip4 address of the gateway as string in streaming format.
        /// </summary>
        public string GatewayIp4AddressString
        {
            get
            {
                if (GatewayIp4Address != null)
                {
                    return Ip4NumberToString(GatewayIp4AddressValue);
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Converts a 32-Bit number Ip4 address into a string in the format: 220.111.222.333
        /// </summary>
        /// <param name="number"></param>
        public static string Ip4NumberToString(uint number)
        {
            return string.Format(Ip4AddressStringFormat, new object[]
                                                             {
                                                                 number >> 24, (number >> 16) & 0xFF, (number >> 8) & 0xFF,
                                                                 number & 0xFF
                                                             });
        }

        /// <summary>
        /// Converts a MAC-Address number (48 Bit) into a string in the format: FF-FF-FF-FF-FF-FF.
        /// </summary>
        /// <param name="number"></param>
        private static string MacAddressToString(ulong number)
        {
            return string.Format(MacAddressStringFormat,
                                 new object[]
                                     {
                                         (number >> 40) & 0xFF,
                                         (number >> 32) & 0xFF,
                                         (number >> 24) & 0xFF,
                                         (number >> 16) & 0xFF,
                                         (number >> 8) & 0xFF,
                                         number & 0xFF
                                     });
        }

        /// <summary>
        /// Converts a correct Ip4-Address into an UInt32 number.
        /// </summary>
        /// <param name="address"></param>
        private static uint IPAddressToUInt32(IPAddress address)
        {
            // Bytes are reversed into little-endian order so that BitConverter on a little-endian
            // machine yields the big-endian numeric value, which matches the Ip4NumberToString
            // decoding.
            var bO = address.GetAddressBytes();
            // An input longer than 4 bytes, such as an IPv6 address, makes bytes[3 - i] negative
            // and throws.
            var bytes = new byte[4];

            for (int i = 0, ibO = bO.Length; i < ibO; i++)
            {
                bytes[3 - i] = bO[i];
            }

            return BitConverter.ToUInt32(bytes, 0);
        }

        /// <summary>
        /// Converts a <see cref="PhysicalAddress"/> and copies it into an <see cref="UInt64"/> type.
        /// </summary>
        /// <param name="address"></param>
        private static ulong MacAddressToUInt64(PhysicalAddress address)
        {
            var bO = address.GetAddressBytes();
            var bytes = new byte[8];

            for (int i = 0, ibO = Math.Min(bO.Length, 6); i < ibO; i++)
            {
                // Six MAC bytes go into the low 48 bits with the first byte highest; bytes 6 and 7
                // stay zero.
                bytes[5 - i] = bO[i];
            }

            return BitConverter.ToUInt64(bytes, 0);
        }
    }
}
