using System;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Model interface for a DAQ list associated with the corresponding XCP protocol.
    /// </summary>
    public interface IXcpDaqList : IDaqList
    {
        /// <summary>
        /// Adds an XCP signal to this DAQ list. The flag tells the list whether the signal is
        /// already known elsewhere in the model, as opposed to being newly created.
        /// </summary>
        void AddSignal(IXcpSignal signal, bool signalAlreadyExists);

		/// <summary>
		/// Gets or sets the event no.
		/// </summary>
		/// <value>
		/// The event no.
		/// </value>
		ushort EventNo { get; set; }

        /// <summary>
        /// Gets or sets the event priority.
        /// </summary>
        /// <value>
        /// The event priority.
        /// </value>
        byte EventPriority { get; set; }

        /// <summary>
        /// Gets or sets the first pid.
        /// </summary>
        /// <value>
        /// The first pid.
        /// </value>
        byte FirstPid { get; set; }

        /// <summary>
        /// Gets or sets the list no.
        /// </summary>
        /// <value>
        /// The list no.
        /// </value>
        ushort ListNo { get; set; }

        /// <summary>
        /// Gets or sets the type of the list.
        /// </summary>
        /// <value>
        /// The type of the list.
        /// </value>
        byte ListType { get; set; }

        /// <summary>
        /// Gets or sets the maximum odt.
        /// </summary>
        /// <value>
        /// The maximum odt.
        /// </value>
        byte MaxOdt { get; set; }

        /// <summary>
        /// Gets or sets the maximum odt entries.
        /// </summary>
        /// <value>
        /// The maximum odt entries.
        /// </value>
        byte MaxOdtEntries { get; set; }

        /// <summary>
        /// Gets or sets the no value timeout.
        /// </summary>
        /// <value>
        /// The no value timeout.
        /// </value>
        uint NoValueTimeout { get; set; }

        /// <summary>
        /// Gets or sets the prescaler.
        /// </summary>
        /// <value>
        /// The prescaler.
        /// </value>
        byte Prescaler { get; set; }

        /// <summary>
        /// Removes an XCP signal from this DAQ list. Set the flag when the same signal object will
        /// be added again somewhere else, so it is detached rather than discarded.
        /// </summary>
        void RemoveSignal(IXcpSignal sig, bool signalWillBeReused);

        /// <summary>
        /// Gets the list of defined XCP signals.
        /// </summary>
        /// <value>
        /// The signal list.
        /// </value>
        ISignalList SignalList { get; }

		/// <summary>
		/// Gets or sets the transport layer of the daq list.
		/// </summary>
		/// <value>
		/// The transport layer.
		/// </value>
		IXcpDaqTransLayer TransportLayer { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is predefined.
		/// A predefined list among other things does not need a GET_DAQ_LIST_INFO command at startup.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is predefined; otherwise, <c>false</c>.
		/// </value>
		bool IsPredefined { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [event number defined itself].
        /// True, if event number is fix for this DAQ list (ECU Driver use only)
        /// </summary>
        /// <value>
        ///   <c>true</c> if [event number defined itself]; otherwise, <c>false</c>.
        /// </value>
        bool IsFixedEventNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is a dynamic daq list.
        /// Valid for ECU Manager only, not for ECU driver!
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is dynamic; otherwise, <c>false</c>.
        /// </value>
        bool IsDynamic { get; set; }

		/// <summary>
		/// Specifies what data types need to be consistent by checksum
		/// </summary>
		DaqConsistency DaqConsistency { get; set; }

		/// <summary>
		/// optional for Protocol Version 1.2
		/// Indicates wether Slave supports Packed Mode  TRUE -> supported or FALSE -> not supported
		/// </summary>
		bool DaqPackedModeSupported { get; set; }

		/// <summary>
		/// Indicates whether the DAQ packed mode is mandatory.
		/// </summary>
		bool DaqPackedModeMandatory { get; set; }

		/// <summary>
		/// optional for Protocol Version 1.2 and Mandatory if Slave supports Packed Mode
		/// Description of how signals are packed together
		/// </summary>
		DaqPackedModeGroupedBy DaqPackedModeGroupedBy { get; set; }

		/// <summary>
		/// optional for Protocol Version 1.2 and Mandatory if Slave Supports DAQ Packed Mode
		/// Slave specific time stamp description
		/// </summary>
		DaqPackedModeTimeStampType DaqPackedModeTimeStampType { get; set; }

		/// <summary>
		/// optional for Protocol Version 2.0, not supported for Protocol Version 1.2
		/// Defines the sample count for equi DAQ packed mode.
		/// </summary>
		ushort DaqPackedModeSampleCount { get; set; }

		/// <summary>
		/// optional for Protocol Version 2.0, not supported for Protocol Version 1.2
		/// An array of supported sample counts for adaptive DAQ packed mode.
		/// </summary>
		ushort[] DaqPackedModeSampleCountValues { get; set; }
	}
}
