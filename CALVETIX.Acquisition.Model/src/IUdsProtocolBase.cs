using System;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
	/// <summary>
	/// Model interface for the UDS Protocol.
	/// </summary>
	public interface IUdsProtocolBase : IDiagnosticUnitContainer, IProtocol
	{
		/// <summary>
		/// Gets or sets the addressing mode.
		/// </summary>
		/// <value>
		/// The addressing mode.
		/// </value>
		uint AddressingMode { get; set; }

		/// <summary>
		/// Gets or sets the diagnostic mode.
		/// </summary>
		/// <value>
		/// The diagnostic mode.
		/// </value>
		byte DiagnosticMode { get; set; }

		/// <summary>
		/// Gets or sets the ext response timeout ms.
		/// </summary>
		/// <value>
		/// The ext response timeout ms.
		/// </value>
		uint ExtResponseTimeoutMs { get; set; }

		/// <summary>
		/// Gets or sets the no missing response for re initialize.
		/// </summary>
		/// <value>
		/// The no missing response for re initialize.
		/// </value>
		uint NoMissingResponseForReInit { get; set; }

		/// <summary>
		/// Gets or sets the request delay.
		/// </summary>
		/// <value>
		/// The request delay.
		/// </value>
		uint RequestDelay { get; set; }

		/// <summary>
		/// Gets or sets the response timeout ms.
		/// </summary>
		/// <value>
		/// The response timeout ms.
		/// </value>
		uint ResponseTimeoutMs { get; set; }

		/// <summary>
		/// Gets the list of defined signals.
		/// </summary>
		/// <value>
		/// The signal list.
		/// </value>
		ISignalList SignalList { get; }

		/// <summary>
		/// Gets or sets a value indicating whether [use epk].
		/// </summary>
		/// <value>
		/// <c>true</c> if [use epk]; otherwise, <c>false</c>.
		/// </value>
		bool UseEpk { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [use memory type identifier].
		/// </summary>
		/// <value>
		/// <c>true</c> if [use memory type identifier]; otherwise, <c>false</c>.
		/// </value>
		bool UseMemoryTypeIdentifier { get; set; }

		/// <summary>
		/// Gets or sets the version.
		/// </summary>
		/// <value>
		/// The version.
		/// </value>
		int Version { get; set; }

		/// <summary>
		/// Gets of sets a value indicating whether the signals for this protocol use the "Read data by address service" or not.
		/// </summary>
		/// <value>
		///	<c>true</c> if the "Read data by address service" is available in UDS, or <c>false</c> otherwise.
		/// </value>
		bool ReadMemoryByAddressSupported { get; set; }

		/// <summary>
		/// Gets or sets the first dynamically definable local identifier.
		/// <para>Values from 0xF200 to 0xF2FF are not allowed.</para>
		/// </summary>
		/// <value>
		/// The first dynamically definable local identifier.
		/// </value>
		uint FirstDynamicallyDefinableLocalId { get; set; }

		/// <summary>
		/// Gets or sets the maximum dynamically definable local identifiers.
		/// </summary>
		/// <value>
		/// The maximum dynamically definable local identifiers.
		/// </value>
		uint MaxDynamicallyDefinableLocalIds { get; set; }

		/// <summary>
		/// Gets or sets the maximum signal count in local identifier.
		/// </summary>
		/// <value>
		/// The maximum signal count in local identifier.
		/// </value>
		uint MaxSignalCountInLocalId { get; set; }

		/// <summary>
		/// Adds the signal.
		/// </summary>
		/// <param name="signal">The signal.</param>
		void AddSignal(IUdsSignal signal);

		/// <summary>
		/// Removes the signal.
		/// </summary>
		/// <param name="signal">The signal.</param>
		void RemoveSignal(IUdsSignal signal);

		/// <summary>
		/// Gets or sets the negative response busy repeat wait timeout in ms.
		/// </summary>
		/// <value>
		/// The negative response busy repeat wait timeout in ms.
		/// </value>
		uint NegativeResponseBusyRepeatWaitTimeMs { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [maximum DLC is used in CAN frames].
		/// </summary>
		/// <value>
		/// <c>true</c> if [maximum DLC is used in CAN frames]; otherwise, <c>false</c>.
		/// </value>
		bool MaxDlcRequired { get; set; }
	}
}
