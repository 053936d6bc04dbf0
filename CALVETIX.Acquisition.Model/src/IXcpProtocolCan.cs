using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// XCP on CAN specific properties of a XCP protocol.
    /// </summary>
    /// <seealso cref="IXcpProtocolTransLayer" />
    /// <seealso cref="ICanBasedProtocol" />
    public interface IXcpProtocolCan : IXcpProtocolTransLayer, ICanBasedProtocol
    {
        /// <summary>
        /// CAN identifier for master-to-slave command frames.
        /// </summary>
        uint CanIDMaster { get; set; }
        
        /// <summary>
        /// CAN identifier for slave-to-master response and DAQ frames. It differs from CanIDMaster.
        /// </summary>
        uint CanIDSlave { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [maximum DLC is used in CAN frames].
		/// </summary>
		/// <value>
		/// <c>true</c> if [maximum DLC is used in CAN frames]; otherwise, <c>false</c>.
		/// </value>
		bool MaxDlcRequired { get; set; }

		/// <summary>Gets or sets the max bus load in percent.</summary>
		/// <value>The max bus load.</value>
		double MaxBusLoad { get; set; }
	}
}
