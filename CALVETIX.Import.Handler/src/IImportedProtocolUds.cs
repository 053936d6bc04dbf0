/*
 * CAN-based UDS settings: ECU and tester addressing, the tester transmit and receive CAN IDs,
 * timeouts and request delay, trace format and mode, EPK and memory-type switches, and whether a
 * diagnostic session is started and tester present is used.
 */
using System;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolUds : IImportedProtocolCanBased
    {
        UInt32 EcuAddr { get; }
        bool UseStartDiagnosticSession { get; }
        bool UseTesterPresent { get; }
        UInt32 TesterRxCanID { get; }
        UInt32 AddressingMode { get; }
        Byte DiagnosticMode { get; }
        UInt32 ExtResponseTimeoutMs { get; }
        /// <summary>
        /// This value and the next two bound the dynamically definable local IDs: the first ID, how
        /// many IDs there are and the largest signal count per ID.
        /// </summary>
        UInt32 FirstDynamicallyDefinableLocalId { get; }
        UInt32 MaxDynamicallyDefinableLocalIds { get; }
        UInt32 MaxSignalCountInLocalId { get; }
        UInt32 NoMissingResponseForReInit { get; }
        /// <summary>
        /// Reports whether reading memory by address is available.
        /// </summary>
        Boolean ReadMemoryByAddressSupported { get; }
        UInt32 RequestDelay { get; }
        UInt32 ResponseTimeoutMs { get; }
        UInt32 TesterAddr { get; }
        UInt32 TesterTxCanID { get; }
        /// <summary>
        /// Written out as Shared.Types because this file imports only System.
        /// </summary>
        Shared.Types.UDSTraceFormat TraceFormat { get; }
        UInt32 TraceMode { get; }
        Boolean UseEpk { get; }
        Boolean UseMemoryTypeIdentifier { get; }
        int Version { get; }
    }
}
