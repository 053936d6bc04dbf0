using System.Collections.Generic;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Model interface of an XCP signal
	/// </summary>
	/// <seealso cref="IArraySignal" />
	public interface IXcpSignal : IMultidimensionalArraySignal, IImportedSignal
	{
		/// <summary>
		/// Gets or sets the address.
		/// </summary>
		/// <value>The memory address.</value>
		uint Address { get; set; }

		/// <summary>
		/// Gets or sets the MTA extension number &lt;&lt; 24, mask 0xFF000000.
		/// </summary>
		/// <value>
		/// The address extension.
		/// </value>
		int AddressExt { get; set; }

		/// <summary>
		/// Gets or sets the transmission rate.
		/// <para>takes either time in seconds, Event_Number or Odt_Entry _Number as units depending on DaqConfigType
		/// in IXcpProtocol </para>
		/// In CCP and XCP protocol a transmission rate in seconds/ for high sampling rates. E.g. a request rate of 100 signals
		/// with 1us resolution must be transmitted to MCU each 0.1 sec.
		/// </summary>
		/// <value>The transmission rate.</value>
		double TransmissionRate { get; set; }

		/// <summary>
		/// See <see cref="BitOperationMode"/>.
		/// </summary>
		BitOperationMode BitOperationMode { get; set; }

		/// <summary>
		/// Gets or sets the shift count if a bitoperationmode is used.
		/// </summary>
		/// <value>
		/// The shift count.
		/// </value>
		uint ShiftCount { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [sign extend].
		/// </summary>
		/// <value>
		///   <c>true</c> if [sign extend]; otherwise, <c>false</c>.
		/// </value>
		bool SignExtend { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [event number is fixed and does not allow the optimizer to change it].
		/// </summary>
		/// <value>
		///   <c>true</c> if [event number fixed]; otherwise, <c>false</c>.
		/// </value>
		bool EventNumberFixed { get; set; }

		/// <summary>
		/// Gets or sets the prefered event number of the signal. Allowed values &lt; 1024.
		/// </summary>
		/// <value>
		/// The prefered event number.
		/// </value>
		uint PreferedEventNumber { get; set; }

		/// <summary>
		/// The optimizer will select an event number to be used for transmitting this signal based on
		/// the substitution table defined here. It simply gets one of 
		/// the values given here if the preferred event number is very busy because of various
		/// other signals already assigned to it.
		/// </summary>
		IList<uint> AssignableEventNumbers { get; set; }

		/// <summary>
		/// Gets or sets the characteristic description.
		/// </summary>
		/// <value>The characteristic description.</value>
		ICharacteristicDescription CharacteristicDescription { get; set; }
	}
}
