using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Represents the DLT connectivity between ECU and measurement unit
    /// </summary>
	public interface IDltProtocolEthernet : IDltProtocol
    {
        /// <summary>
        /// This value describes the IP4 address of the DLT Server on the ECU side
        /// </summary>
        uint Ip4Address { get; set; }

        /// <summary>
        /// This value describes the IP Port Number of the DLT Server on the ECU side.
        /// </summary>
        ushort PortNumber { get; set; }
    }
}
