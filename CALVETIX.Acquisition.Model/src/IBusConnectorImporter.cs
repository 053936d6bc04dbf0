using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using System.Collections.Generic;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Used to release busses (CAN, LIN, XCP) during import.
    /// </summary>
    public interface IBusConnectorImporter : IBusConnector
    {
        /// <summary>
        /// Get list of supported protocols for the concrete control unit.
        /// For example the conditioner ECU supports all defined busses and XETK.
        /// </summary>
        bool IsProtocolCombinationAllowed(ProtocolTypes proto);
        
        /// <summary>
        /// Returns the supported sample rates for the given protocol.
        /// </summary>
        /// <param name="proto">the protocol</param>
        /// <returns>the sample rates</returns>
        IList<DoubleValueRange> GetSupportedSampleRates(ProtocolTypes proto);

        /// <summary>
        /// Returns the supported data types for the given protocol.
        /// </summary>
        /// <param name="proto">the protocol</param>
        /// <returns>the data types</returns>
        ICollection<DataType> GetSupportedDataTypes(ProtocolTypes proto);

        /// <summary>
        /// Returns the maximal ecu count for the given protocol.
        /// </summary>
        /// <param name="proto">the protocol</param>
        /// <returns>the count</returns>
        int GetMaxEcuCountByProtocol(ProtocolTypes proto);

        /// <summary>
        /// Returns the max channel count of the connector.
        /// </summary>
        int MaxChannelCountOnConnector { get; }

        /// <summary>
        /// Returns the max channel count of the device.
        /// </summary>
        int MaxChannelCountOnDevice { get; }

        /// <summary>
        /// Gets the max ecu count of this connector
        /// </summary>
        int MaxEcuCount { get; }

        /// <summary>
        /// Read-only; capabilities for one protocol are queried through the methods that take a
        /// ProtocolTypes argument.
        /// </summary>
        ProtocolTypes SupportedProtocols { get; }

        /// <summary>
        /// Default rate for one protocol and index. GetSupportedSampleRates returns the allowed
        /// ranges to compare it with.
        /// </summary>
        double GetDefaultSampleRate(ProtocolTypes proto, int index);

        /// <summary>
        /// Count for the given protocol, returned as an int on each call.
        /// </summary>
        int NumberOfPollingDaqLists(ProtocolTypes proto);

        void EditClear();

        /// <summary>
        /// Checks all ecu sets into <see cref="IExternalConnectors"/> object for conflicts.
        /// May be called after <see cref="ICanDBSignal.MaskedId"/> has been set to 2048, 
        /// so more than one <see cref="IEcu"/> is possible.
        /// </summary>
        /// <param name="ecuToCheck">The ecu will be compared with all ecu defined in this <see cref="IBusConnector"/></param>
        /// <param name="canIdsToCheck">List of CAN-Ids to check</param>
        IEcu CheckForConflicts(IEcu ecuToCheck, List<uint> canIdsToCheck);

        /// <summary>
        /// Batch counterpart of SignalNameExists; it takes and returns name lists so many names are
        /// checked in one call.
        /// </summary>
        IList<string> CheckForExistingSignalNames(IList<string> sigNames);

        bool SignalNameExists(string sigName);
        
        /// <summary>
        /// Gets bool value whether single value output signals are supported.
        /// </summary>
        /// <param name="proto">return whether output signals are supported for this protocol.</param>
        /// <param name="signalType">the signal type</param>
        /// <returns>true, if supported</returns>
        bool SupportsOutputSignals(ProtocolTypes proto, ImportedSignalType signalType);

        /// <summary>
        /// Gets value whether asap2 characteristic values are supported.
        /// </summary>
        /// <param name="proto">return whether asap2 characteristic values are supported for this protocol.</param>
        /// <returns>true, if supported</returns>
        CharacteristicSupport SupportsCharacteristics(ProtocolTypes proto);

        /// <summary>
        /// Gets bool value whether CAN FD is supported.
        /// </summary>
        /// <param name="proto">return whether CAN FD is supported for this protocol.</param>
        /// <returns>true, if supported</returns>
        bool SupportsCanFD(ProtocolTypes proto);

        /// <summary>
        /// Gets bool value whether event triggered signals are supported.
        /// </summary>
        /// <param name="proto">return whether event triggered sginals are supported for this protocol.</param>
        /// <returns>true, if supported</returns>
        bool SupportsEventTriggeredSignals(ProtocolTypes proto);

        /// <summary>
        /// Gets bool value whether packed DAQ lists are supported.
        /// </summary>
        /// <param name="proto">return whether packed DAQ lists are supported for this protocol.</param>
        /// <returns>true, if supported</returns>
        bool SupportsPackedDaqLists(ProtocolTypes proto);

        /// <summary>
        /// Gets bool value whether dynamic PDUs are supported.
        /// </summary>
        /// <param name="proto">return whether dynamic PDUs are supported for this protocol.</param>
        /// <returns>true, if supported</returns>
        bool SupportsDynamicPdus(ProtocolTypes proto);

        /// <summary>
        /// Gets the boolean indicating whether to use the short name or the long name as identifier for displayed names
        /// </summary>
        bool UseShortNameAsDisplayIdentifier { get; }

        /// <summary>
        /// Gets bool value whether multi-cycle multiplexed signals are supported which contain
        /// signals names of multi-cyle and non multi-cycle signals in one name.
        /// </summary>
        bool SupportsCombinedMultiCycleSignals { get; }

        /// <summary>
        /// Gets the bool indicating whether AUTOSAR use system signal names
        /// </summary>
        bool AutosarUseSystemSignalName { get; }

        /// <summary>
        /// Gets the bool indicating whether PDX import expand structure member names
        /// </summary>
        bool PdxExpandStructureMemberNames { get; }

        /// <summary>
        /// Gets bool value whether multiple multiplexer values per signal are supported.
        /// </summary>
        /// <param name="proto">return whether multiple multiplexer values per signal are supported for this protocol.</param>
        /// <returns>true, if supported</returns>
        bool SupportsMultipleMultiplexerValuesPerSignal(ProtocolTypes proto);
        
        /// <summary>
        /// Gets the boolean indicating whether to use the short label
        /// or the verbal table text for signal names
        /// </summary>
        bool UseShortLabelInsteadOfVerbalTableText { get; }

        /// <summary>
        /// Gets bool value whether J1939 scan is supported
        /// </summary>
        bool SupportsScanJ1939 { get; }

        /// <summary>
        /// Both out parameters must be assigned before a normal return, so callers can read them
        /// even when the result is false. SupportsScanJ1939 reports whether scanning is supported.
        /// </summary>
        bool ScanJ1939(uint baudRate, out List<uint> pgnList, out string resultMessage);

        /// <summary>
        /// Gets bool value whether sending messages is supported.
        /// </summary>
        /// <param name="proto">return whether sending messages is supported for this protocol.</param>
        /// <returns>true, if supported</returns>
        bool SupportsSendingMessages(ProtocolTypes proto);

        /// <summary>
        /// Gets bool value whether Ethernet/IP is V6 supported.
        /// </summary>
        /// <param name="proto">return whether Ethernet/IP is V6 supported for this protocol.</param>
        /// <returns>true, if supported</returns>
        bool SupportsEthernetIpV6(ProtocolTypes proto);

        /// <summary>
        /// Gets bool whether PDUs without sender (Receive only PDUs, RX PDU) are supported
        /// </summary>
        /// <param name="proto">return whether PDUs without sender are supported for this protocol.</param>
        /// <returns>true, if supported</returns>
        bool SupportsPdusWithoutSender(ProtocolTypes proto);
        
        /// <summary>
        /// Gets bool whether container PDUs with header are supported
        /// </summary>
        /// <param name="proto">return whether PDUs without sender are supported for this protocol.</param>
        /// <returns>true, if supported</returns>
        bool SupportsContainerPdusWithHeader(ProtocolTypes proto);

        /// <summary>
        /// Checks, if Protocol supports diagnostic service requests and responses.
        /// </summary>
        /// <param name="proto">the protocol</param>
        /// <returns>true, if supported</returns>
        bool ProtocolSupportsDiagnostic(ProtocolTypes proto);
    }

    /// <summary>
    /// Busconnector parameter members
    /// </summary>
    public interface IBusConnectorParameter
    {
        /// <summary>
        /// Gets/sets baudrate
        /// </summary>
        uint Baudrate { get; set; }
    }
}
