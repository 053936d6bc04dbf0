namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface des 'KWP2000 on CAN'-Protokolls
    /// </summary>
    public interface IMalProtcolKwpOnCan : IMalProtocol, IMalNode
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
            // One byte, so the selectable mode values span 0x00 to 0xFF.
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
            // Milliseconds; the uint upper bound of 4294967295 ms is about 49.7 days.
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
            // Rx and Tx are named from the ECU side, so they describe opposite directions;
            // swapping them swaps request and reply.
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
        /// Liste der im Projekt konfigurierten Variablen
        /// </summary>
        List<IMalSignalKwpOnCan> SignalKwpOnCanList
        {
            // Get-only: signals are added or removed on the returned list itself.
            get;
        }

        /// <summary>
        /// Get-only; the diagnostic unit cannot be replaced through this interface.
        /// </summary>
        IMalDiagnosticUnit Diagnostic { get;  }
    }
}
