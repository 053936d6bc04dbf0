using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Represents the model associated with a ControlUnit's signal transmission class
	/// in <see cref="ControlUnitView"/>.
	/// </summary>
	/// <seealso cref="ICloneableWithID" />
	/// <seealso cref="IIconIDOwner" />
	/// <seealso cref="IParamObject" />
	/// <seealso cref="INamedObject" />
	public interface ITransmissionClass : IParamObject
	{
		/// <summary>
		/// Add a signal to the list of signals in transmissions class.
		/// <note type="warning">Used by ImportFiles at the moment.</note>
		/// </summary>
		/// <param name="sig">The signal to add.</param>
		void AddSignal(ISignal sig);

		/// <summary>
		/// Gets the array of active signals which are used by the corresponding control unit in <see cref="ControlUnitView"/>.
		/// </summary>
		/// <returns>An array with active signals.</returns>
		ISignalArray GetActiveSignalList();

		/// <summary>
		/// Gets the signal list of all signals (active and inactive) which are used by the corresponding control unit in <see cref="ControlUnitView"/>.
		/// </summary>
		/// <returns>An array with all signals.</returns>
		ISignalArray GetSignalList();

		/// <summary>
		/// Remove a signals from the list of signals in transmissions class.
		/// <note type="warning">Used by ImportFiles at the moment.</note>
		/// </summary>
		/// <param name="sig">The signal to remove.</param>
		void RemoveSignal(ISignal sig);

		/// <summary>
		/// In CCP and XCP protocol a transmission rate in seconds/ for high sampling rates. E.g. a request rate of 100 signals
		/// with 1us resolution must be transmitted to MCU each 0.1 sec.
		/// </summary>
		int RequestRate { get; set; }

		/// <summary>
		/// Gets or sets the transmission category.
		/// </summary>
		/// <value>
		/// The transmission category type.
		/// </value>
		TransmissionCategory TransmissionCategory { get; }
	}
}
