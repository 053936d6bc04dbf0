using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Stellt ein ISO-TP / KWP2000-Protokoll dar.
    /// </summary>
    [SuppressMessage("ReSharper", "RedundantExplicitArrayCreation")]
    public class ImportedProtocolKwpOnCan : ImportedProtocolCanBased, IKwpOnCanProtocol, IImportedProtocolKwpOnCan
    {
        /// <summary>
        /// Exposed only through the read-only TraceMode, so it stays 1 for the life of the object.
        /// </summary>
        private uint traceMode = 1;

        /// <summary>
        /// Stellt ein ISO-TP / KWP2000-Protokoll dar.
        /// </summary>
        public ImportedProtocolKwpOnCan()
        {
            // The protocol type is fixed here so every instance identifies as KWP on CAN;
            // TraceFormat starts as decoded values until an importer overrides it.
            ProtocolType = ProtocolTypes.KWPonCAN;
            TraceFormat = UDSTraceFormat.standard;
        }

        #region IDiagnosticUnitContainer-Interface

        /// <summary>
        /// Gibt das General-Objekt der Diagnose zurück oder setzt es.
        /// </summary>
        /// <value>Das General-Objekt der Diagnose.</value>
        public IDiagnostic DiagnosticUnit { get; set; }

        #endregion

        #region IKwPOnCanProtocol-Interface

        /// <summary>
        /// Gibt die Kommunikations-Adresse des Gateways (<see cref="IDiagnosticChannel"/>.Issuer) oder setzt sie.
        /// </summary>
        /// <value>Die Kommunikations-Adresse des Gateways.</value>
        public uint EcuAddr { get; set; }

        /// <summary>
        /// Gibt an ob eine Diagnosesession zu starten ist oder setzt an/aus.
        /// </summary>
        /// <value>Flag ob Diagnosesession zu starten ist.</value>
        public bool UseStartDiagnosticSession { get; set; }

        /// <summary>
        /// Gibt an ob TesterPresent gesendet wird oder setzt an/aus.
        /// </summary>
        /// <value>Flag ob TesterPresent gesendet wird.</value>
        public bool UseTesterPresent { get; set; }

        /// <summary>
        /// Gibt die Adressierungs-Art oder setzt sie.
        /// </summary>
        /// <value>Die Adressierungs-Art.</value>
        public uint AddressingMode { get; set; }

        /// <summary>
        /// Fügt ein neues Signal der Signal-Liste hinzu.
        /// </summary>
        /// <param name="sig">Signal das hinzugefügt werden soll.</param>
        public void AddSignal(IKwpOnCanSignal sig)
        {
            sig.Parent = this;
            GetSignalList().Add(sig);
        }

        /// <summary>
        /// Gibt den Diagnosemodus (KWP 2000 oder fahrzeugspezifisch) oder setzt ihn.
        /// </summary>
        /// <value>Der Diagnosemodus (KWP 2000 oder fahrzeugspezifisch).</value>
        public byte DiagnosticMode { get; set; }

        /// <summary>
        /// Gibt den erweiterten Timeout zum Versenden eines Requests in Millisekunden oder setzt ihn.
        /// </summary>
        /// <value>Der erweiterte Timeout zum Versenden eines Requests.</value>
        public uint ExtResponseTimeoutMs { get; set; }

        /// <summary>
        /// Gibt wie oft eine fehlende Antwort zugelassen wird, bevor wieder die Kommunikation neu aufgebaut wird oder setzt es.
        /// </summary>
        /// <value>Wie oft eine fehlende Antwort zugelassen wird, bevor wieder die Kommunikation neu aufgebaut wird.</value>
        public uint NoMissingResponseForReInit { get; set; }

        /// <summary>
        /// Entfernt ein Signal aus der Signal-Liste.
        /// </summary>
        /// <param name="sig">Signal das entfernt werden soll.</param>
        public void RemoveSignal(IKwpOnCanSignal sig)
        {
            GetSignalList().Remove(sig);
        }

        /// <summary>
        /// Gibt den Zeitraum zwischen dem Antwortende und vor dem Senden des nächsten Requests in Millisekunden oder setzt ihn.
        /// </summary>
        /// <value>Der Zeitraum zwischen dem Antwortende und vor dem Senden des nächsten Requests.</value>
        public uint RequestDelay { get; set; }

        /// <summary>
        /// Gibt den Timeout bis zur Anwort in Millisekunden oder setzt ihn.
        /// </summary>
        /// <value>Der Timeout bis zur Anwort.</value>
        public uint ResponseTimeoutMs { get; set; }

        /// <summary>
        /// Gibt die Signal-Liste des Protokolls zurück.
        /// </summary>
        /// <value>Die Signal-Liste des Protokolls.</value>
        public ISignalList SignalList
        {
            get { return this; }
        }

        /// <summary>
        /// Gibt die Kommunikations-Adresse des Testers (<see cref="IDiagnosticChannel"/>.Requester) oder setzt sie.
        /// </summary>
        /// <value>Die Kommunikations-Adresse des Testers.</value>
        public uint TesterAddr { get; set; }

        /// <summary>
        /// Gibt das Trace-Format der CAN-Daten oder setzt es.
        /// </summary>
        /// <value>Das Trace-Format der CAN-Daten.</value>
        public UDSTraceFormat TraceFormat { get; set; }

        /// <summary>
        /// Gibt das Trace-Modus zurück.
        /// </summary>
        /// <value>Das Trace-Modus.</value>
        public uint TraceMode
        {
            get { return traceMode; }
        }

        /// <summary>
        /// Gibt an ob Steuergeräte-Identitätsmerkmal (EPK) zu verwenden ist oder setzt an/aus.
        /// </summary>
        /// <value>Flag ob Steuergeräte-Identitätsmerkmal (EPK) zu verwenden ist.</value>
        public bool UseEpk { get; set; }

        /// <summary>
        /// Gibt an ob Memory-Type-Identifier (MTI) und Memory-State zu verwenden ist oder setzt an/aus.
        /// </summary>
        /// <value>Flag ob Memory-Type-Identifier (MTI) zu verwenden ist.</value>
        public bool UseMemoryTypeIdentifier { get; set; }

        /// <summary>
        /// Gibt die CAN-ID für UDS/KWP-over-CAN ans Steuergerät oder setzt sie.
        /// </summary>
        /// <value>Die CAN-ID für UDS/KWP-over-CAN ans Steuergerät.</value>
        public uint TesterRxCanID { get; set; }

        /// <summary>
        /// Gibt die CAN-ID für UDS/KWP-over-CAN vom Steuergerät oder setzt sie.
        /// </summary>
        /// <value>Die CAN-ID für UDS/KWP-over-CAN vom Steuergerät.</value>
        public uint TesterTxCanID { get; set; }
        #endregion

        #region IParamObject-Interface

        /// <summary>
        /// Gibt die Protokoll Version oder setzt sie.
        /// </summary>
        /// <value>Die Protokoll Version.</value>
        public int Version { get; set; }

        public uint NegativeResponseBusyRepeatWaitTimeMs { get; set; }

        #endregion
    }
}
