namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface des XCP auf EtherCAT-Protokolls
    /// </summary>
    public interface IMalProtocolXcpTcpFx : IMalProtocolXcpTcp, IMalProtocolXcpEthernet,
                                        IMalProtocolXcp, IMalProtocol, IMalNode
    {
        /// <summary>
        /// Gets or sets the Version of the Converter.
        /// </summary>
        uint ConverterVersion
        {
            // Inherits both the TCP and the Ethernet XCP interfaces; this interface adds only
            // versions and a firmware path.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Version of the XCP Module.
        /// </summary>
        uint XcpModuleVersion
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets ethercat master firmware file path.
        /// </summary>
        string FirmwareFilePath
        {
            get;
            set;
        }
    }
}
