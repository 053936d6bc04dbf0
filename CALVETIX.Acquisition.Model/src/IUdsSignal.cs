using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// This is the model associated with the Acquisition module UDS signal.
	/// </summary>
	/// <seealso cref="IArraySignal" />
	/// <seealso cref="IImportedSignal" />
	/// <seealso cref="IDiagnosticStringParameter" />
	public interface IUdsSignal : IArraySignal, IImportedSignal, IDiagnosticStringParameter
	{
		/// <summary>
		/// Gets or sets the address for read and / or write access.
		/// </summary>
		/// <value>
		/// The address.
		/// </value>
		uint Address { get; set; }

		/// <summary>
		/// Gets or sets the address extension.
		/// </summary>
		/// <value>
		/// The address extension.
		/// </value>
		int AddressExt { get; set; }

		/// <summary>
		/// Gets or sets the type of the read service.
		/// </summary>
		/// <value>
		/// The type of the read service.
		/// </value>
		ServiceJobType ReadService { get; set; }

		/// <summary>
		/// Gets or sets the type of the address.
		/// </summary>
		/// <value>
		/// The type of the address.
		/// </value>
		AddressType AddressType { get; set; }
	}
}
