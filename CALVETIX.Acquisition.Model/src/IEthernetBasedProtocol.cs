using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// represents an ethernet protocol
	/// </summary>
	public interface IEthernetBasedProtocol : IProtocol, ISignalList
    {
        /// <summary>
        /// Ethernet Baud Rate (e.g.: 100Mbit or 1000Mbit)
        /// </summary>
        uint Baudrate { get; set; }

        /// <summary>
        /// Maximum Transmitting unit of the Ethernet bus.
        /// (Default is 1500 Bytes for standard ethernet)
        /// </summary>
        uint MTU { get; set; }
    }
}
