namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// XCP on CAN-FD specific properties of a XCP protocol.
	/// </summary>
	/// <seealso cref="IXcpProtocolCan" />
	/// <seealso cref="ICanFdBasedProtocol" />
	public interface IXcpProtocolCanFd : IXcpProtocolCan, ICanFdBasedProtocol
	{
		/// <summary>
		/// Baud rate of the CAN FD data phase.
		/// </summary>
		uint FdTransferBaudrate { get; set; }

		/// <summary>
		/// Gets or sets the maximum dlc size
		/// </summary>
		/// <value>
		/// The maximum dlc size.
		/// </value>
		byte FdMaxDlc { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the dlc is preset size.
		/// </summary>
		/// <value>
		///   <c>true</c> if the dlc is tcp ip based; otherwise, <c>false</c>.
		/// </value>
		bool FdMaxDlcRequired { get; set; }
	}
}
