/*
 * Adds Ethernet transport settings to the XCP protocol: source and destination addresses,
 * destination port, host name and media type.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface des XCP on Ethernet-Protokolls
    /// </summary>
    public interface IMalProtocolXcpEthernet : IMalProtocolXcp,
                                        IMalProtocol, IMalNode
    {
        /// <summary>
        /// IP addresses are stored as 32-bit uint values, not strings. DestPort is a ushort,
        /// matching the 0–65535 range of a port number.
        /// </summary>
        uint DestinationIpAddress
        {
            get;
            set;
        }

        ushort DestPort
        {
            get;
            set;
        }

        string HostName
        {
            get;
            set;
        }

        MediaType MediaType
        {
            get;
            set;
        }

        uint SourceIpAddress
        {
            get;
            set;
        }
    }
}
