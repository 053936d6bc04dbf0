/*
 * CAN-based KWP settings: the tester and ECU addresses, the tester transmit and receive CAN IDs,
 * timeouts and request delay, the trace format and mode, and switches for the diagnostic session,
 * tester present and EPK use.
 */
using System;

namespace CALVETIX.Import.Handler
{
    public interface IImportedProtocolKwpOnCan : IImportedProtocolCanBased
    {
        UInt32 AddressingMode { get; }
        Byte DiagnosticMode { get; }
        UInt32 ExtResponseTimeoutMs { get; }
        UInt32 NoMissingResponseForReInit { get; }
        UInt32 RequestDelay { get; }
        UInt32 ResponseTimeoutMs { get; }
        UInt32 TesterAddr { get; }
        UInt32 TesterTxCanID { get; }
        UInt32 TesterRxCanID { get; }
        /// <summary>
        /// Written out as Shared.Types because this file imports only System.
        /// </summary>
        Shared.Types.UDSTraceFormat TraceFormat { get; }
        UInt32 TraceMode { get; }
        bool UseEpk { get; }
        bool UseMemoryTypeIdentifier { get; }
        int Version { get; }
        UInt32 EcuAddr { get; }
        bool UseStartDiagnosticSession { get; }
        bool UseTesterPresent { get; }
    }
}
