/*
 * Holds the settings shared by the UDS import protocols: the ECU address, session and
 * tester-present switches, timeouts, local-id limits and signal handling. Signals are kept in the
 * list inherited from ImportedProtocol and reached through GetSignalList. SignalList hands back
 * the protocol object itself, not a separate list.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public abstract class ImportedProtocolUdsBase : ImportedProtocol, IUdsProtocolBase 
    {
        public IDiagnostic DiagnosticUnit { get; set; }
        public uint EcuAddr { get; set; }

        public bool UseStartDiagnosticSession { get; set; }
        public bool UseTesterPresent { get; set; }

        public uint TesterRxCanID { get; set; }
        public uint AddressingMode { get; set; }
        public byte DiagnosticMode { get; set; }
        public uint ExtResponseTimeoutMs { get; set; }
        public uint FirstDynamicallyDefinableLocalId { get; set; }
        public uint MaxDynamicallyDefinableLocalIds { get; set; }
        public uint MaxSignalCountInLocalId { get; set; }
        public uint NoMissingResponseForReInit { get; set; }
        public bool ReadMemoryByAddressSupported { get; set; }
        public uint RequestDelay { get; set; }
        public uint ResponseTimeoutMs { get; set; }
        /// <summary>
        /// Returning this compiles only because the inherited ImportedProtocol type converts to
        /// ISignalList, so callers get this protocol as its own signal list.
        /// </summary>
        public CALVETIX.Acquisition.Model.ISignalList SignalList { get { return this; } }
        public bool UseEpk { get; set; }
        public bool UseMemoryTypeIdentifier { get; set; }

        public int Version { get; set; }

        public uint NegativeResponseBusyRepeatWaitTimeMs { get; set; }
        public bool MaxDlcRequired { get; set; }

        /// <summary>
        /// Parent is set before the add so that the signal points back at this protocol.
        /// </summary>
        public void AddSignal(IUdsSignal sig)
        {
            sig.Parent = this;
            GetSignalList().Add(sig);
        }

        /// <summary>
        /// Only removes the signal from the list; its Parent still refers to this protocol
        /// afterwards.
        /// </summary>
        public void RemoveSignal(IUdsSignal sig)
        {
            GetSignalList().Remove(sig);
        }
    }
}
