using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// This is the model associated with the Acquisition module UDS protocol for CAN FD.
	/// </summary>
	/// <seealso cref="IUdsProtocol"/>
	/// <seealso cref="ICanFdBasedProtocol"/>
	public interface IUdsProtocolCanFd : IUdsProtocol, ICanFdBasedProtocol
	{
		/// <summary>
		/// Gets or sets the dynamic DLC.
		/// </summary>
		/// <value>
		/// The dynamic DLC.
		/// </value>
		byte FdMaxDlc { get; set; }
	}
}
