namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface des 'UDS on CAN'-Protokolls
    /// </summary>
    public interface IMalProtocolUds : IMalProtocol, IMalNode
    {
        /// <summary>
        /// 2bit Adressierungsmodus.
        /// </summary>
        uint AddressingMode
        {
            // Two bits give the values 0 to 3.
            get;
            set;
        }

        /// <summary>
        /// Der Wert des Bytes, um den Diagnostic Mode auszuwählen (Felder DefaultMode und ExtendedMode im DiagnosticMode block in der KWP2000-on-CAN Schnittstellenbeschreibung).
        /// </summary>
        byte DiagnosticMode
        {
            get;
            set;
        }

        /// <summary>
        /// Die Adresse des Ziel-EUCs.
        /// </summary>
        uint EcuAddr
        {
            get;
            set;
        }

        /// <summary>
        /// Wartezeit in ms zwischen &quot;Antwort ausstehend&quot; und Empfang der abschließenden Antwort.
        /// </summary>
        uint ExtResponseTimeoutMs
        {
            // Milliseconds; uint allows up to 4294967295 ms, about 49.7 days.
            get;
            set;
        }

        /// <summary>
        /// Wartezeit in ms zwischen zwei aufeinanderfolgenden Anfragen.
        /// </summary>
        uint RequestDelay
        {
            get;
            set;
        }

        /// <summary>
        /// Wartezeit in ms zwischen Erhalt einer Antwort und folgender Anfrage.
        /// </summary>
        uint ResponseTimeoutMs
        {
            get;
            set;
        }

        /// <summary>
        /// Wartezeit in ms bis Neueintaktung.
        /// </summary>
        uint RepeatRequestTimeMs
        {
            get;
            set;
        }

        /// <summary>
        /// Die Adresse des Testers.
        /// </summary>
        uint TesterAddr
        {
            get;
            set;
        }

        /// <summary>
        /// CAN-ID der Nachricht, in der der EUC Daten vom Tester empfängt.
        /// </summary>
        uint TesterRxCanID
        {
            // Rx and Tx are named from the ECU side, so they describe opposite directions of one
            // exchange.
            get;
            set;
        }

        /// <summary>
        /// CAN-ID der Nachricht, in der der EUC Daten an den Tester sendet.
        /// </summary>
        uint TesterTxCanID
        {
            get;
            set;
        }

        /// <summary>
        /// Switch/Wert für EuRoc-Option.
        /// </summary>
        bool UseEpk
        {
            get;
            set;
        }

        /// <summary>
        /// Switch/Wert für EuRoc-Option.
        /// </summary>
        bool UseMemoryTypeIdentifier
        {
            get;
            set;
        }

        /// <summary>
        /// Switch/Wert für EuRoc-Option.
        /// </summary>
        bool UseStartDiagnosticSession
        {
            get;
            set;
        }

        /// <summary>
        /// Switch/Wert für EuRoc-Option.
        /// </summary>
        bool UseTesterPresent
        {
            get;
            set;
        }

        /// <summary>
        /// Version.
        /// </summary>
        int Version
        {
            get;
            set;
        }

        /// <summary>
        /// UDS Oberes Byte des DIDs, bei dem ein dynamisch definierter lokaler DID beginnen kann
        /// </summary>
        uint FirstDynamicallyDefinableLocalId
        {
            // Only one byte is meaningful: an upper byte of 0xF2 means the dynamic DIDs start at
            // 0xF200.
            get;
            set;
        }

        /// <summary>
        /// Max Anzahl dynamisch definierbarer lokaler DIDs
        /// </summary>
        uint MaxDynamicallyDefinableLocalIds
        {
            // Together with MaxSignalCountInLocalId this caps dynamic reads, e.g. 4 DIDs of 10
            // signals allow at most 40 signals.
            get;
            set;
        }

        /// <summary>
        /// Max. Anzahl von Variablen in einem dynamisch definierten lokalen DID
        /// </summary>
        uint MaxSignalCountInLocalId
        {
            get;
            set;
        }

        /// <summary>
        /// KWP-ReadMemoryByAddress unterstützte
        /// </summary>
        bool ReadMemoryByAddressSupported
        {
            get;
            set;
        }

        /// <summary>
        /// Liste der im Projekt konfigurierten Variablen
        /// </summary>
        List<IMalSignalKwpOnCan> SignalKwpOnCanList
        {
            // Kept apart from SignalUdsList; both lists are get-only and change in place.
            get;
        }

        /// <summary>
        /// Liste der im Projekt konfigurierten Variablen
        /// </summary>
        List<IMalSignalUds> SignalUdsList
        {
            get;
        }

        /// <summary>
        /// Get-only; the diagnostic unit cannot be replaced through this interface.
        /// </summary>
        IMalDiagnosticUnit Diagnostic { get; }
    }
}
