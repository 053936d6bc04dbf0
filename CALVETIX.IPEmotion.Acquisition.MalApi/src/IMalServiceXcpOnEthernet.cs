/*
 * Service node holding a uint IP address and a ushort port, with three export operations that each
 * take a target file name.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface des XCP auf Ethernet Service-Protokolls
    /// </summary>
    public interface IMalServiceXcpOnEthernet : IMalNode
    {
        uint IpAddress
        {
            get;
            set;
        }

        ushort IpPort
        {
            get;
            set;
        }

        void ExportServiceConfiguration(string fileName);

        /// <summary>
        /// Both ExportAppConfiguration overloads return a string; the second also takes a
        /// MalAppExportParameter.
        /// </summary>
        string ExportAppConfiguration(string fileName);

        string ExportAppConfiguration(string fileName, MalAppExportParameter appExportParameter);
    }
}
