using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// This is the model associated with the Acquisition module UDS protocol on CAN.
	/// </summary>
	/// <seealso cref="IUdsProtocolBase"/>
	/// <seealso cref="ICanBasedProtocol"/>
	public interface IUdsProtocol : IUdsProtocolBase, ICanBasedProtocol
	{
		/// <summary>
		/// Gets or sets the tester address as hexadecimal number [0x0-0xFFFF].
		/// </summary>
		/// <value>
		/// The tester address.
		/// </value>
		uint TesterAddr { get; set; }

		/// <summary>
		/// Gets or sets the tester tx can identifier.
		/// </summary>
		/// <value>
		/// The tester tx can identifier.
		/// </value>
		uint TesterTxCanID { get; set; }

		/// <summary>
		/// UDS JOB trace format.
		/// </summary>
		UDSTraceFormat TraceFormat { get; set; }

		/// <summary>
		/// OBD Mode.
		/// </summary>
		uint TraceMode { get; }

		/// <summary>
		/// UDS block size.
		/// </summary>
		byte BlockSize { get; set; }

		/// <summary>
		/// UDS block size overriden in job call.
		/// </summary>
		ushort BlockSizeOverride { get; set; }
	}
}
