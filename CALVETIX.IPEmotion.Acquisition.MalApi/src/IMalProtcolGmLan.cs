namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface des 'GM LAN'-Protokolls
    /// </summary>
    public interface IMalProtcolGmLan : IMalProtocol, IMalNode
    {
        /// <summary>
        /// CAN-ID für physikalische Anfrage im 11 Bit-Modus
        /// </summary>
        uint PhysicalRequestCanId
        {
            // 11-bit CAN identifiers run from 0 to 0x7FF, so valid values fit in the low 11 bits
            // of this uint.
            get;
            set;
        }

        /// <summary>
        /// CAN-ID des funktionalen USDT-Antwort im 11 Bit-Modus
        /// </summary>
        uint UsdtResponseCanId
        {
            get;
            set;
        }

        /// <summary>
        /// CAN-ID der funktionalen UUDT-Antwort im 11 Bit-Modus
        /// </summary>
        uint UudtResponseCanId
        {
            get;
            set;
        }

        /// <summary>
        /// Wartezeit zwischen Erhalt einer Antwort und folgendem Dynamic Requests
        /// </summary>
        uint RequestDelayMs
        {
            // Milliseconds per the name; uint allows up to 4294967295 ms, about 49.7 days.
            get;
            set;
        }

        /// <summary>
        /// Wartezeit zwischen Beendigung einer Anfrage und Empfang der Antwort
        /// </summary>
        uint ResponseTimeoutMs
        {
            get;
            set;
        }

        /// <summary>
        /// Wartezeit zwischen &quot;Antwort ausstehend&quot; und Empfang der abschließenden Antwort
        /// </summary>
        uint ExtResponseTimeoutMs
        {
            get;
            set;
        }

        /// <summary>
        /// Wartezeit für störungssichere Neuinitialisierung
        /// </summary>
        uint NoMissingResponseForReInit
        {
            // No unit is given in the name or summary, unlike the Ms-suffixed timeouts above.
            get;
            set;
        }

        /// <summary>
        /// Untere Grenze des PID-Bereichs, der im Scheduler frei verwaltet wird.
        /// </summary>
        ushort FreePidRangeMin
        {
            // ushort bounds this pair to 0..65535, matching the ushort PID of IMalSignalGmLan.
            get;
            set;
        }

        /// <summary>
        /// Obere Grenze des PID-Bereichs, der im Scheduler frei verwaltet wird.
        /// </summary>
        ushort FreePidRangeMax
        {
            get;
            set;
        }

        /// <summary>
        /// Untere Grenze des DPID-Bereichs, der im Scheduler frei verwaltet wird.
        /// </summary>
        byte FreeDpidRangeMin
        {
            // byte bounds this pair to 0..255, matching the byte DPID of IMalSignalGmLan.
            get;
            set;
        }

        /// <summary>
        /// Obere Grenze des DPID-Bereichs, der im Scheduler frei verwaltet wird.
        /// </summary>
        byte FreeDpidRangeMax
        {
            get;
            set;
        }

        /// <summary>
        /// Maximale Anzahl von PIDs pro Anfrage.
        /// </summary>
        uint MaxPidInRequest
        {
            get;
            set;
        }

        /// <summary>
        /// Maximale Anzahl von DPIDs pro Anfrage.
        /// </summary>
        uint MaxDpidInRequest
        {
            get;
            set;
        }

        /// <summary>
        /// Die Anzahl der Bytes pro Adresse (Byte-Länge einer Speicheradresse in der Anfrage).
        /// </summary>
        byte MemoryAddressSizeInBytes
        {
            // For example, 4 means a 32-bit address takes four bytes of each request.
            get;
            set;
        }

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
        /// Gets or sets the mode.
        /// </summary>
        int Mode
        {
            get;
            set;
        }

        /// <summary>
        /// Version des GM LAN Protokolls.
        /// </summary>
        int Version
        {
            get;
            set;
        }

        /// <summary>
        /// Liste der im Projekt konfigurierten Variablen
        /// </summary>
        List<IMalSignalGmLan> SignalGmLanList
        {
            // Get-only: signals are added or removed on the returned list itself.
            get;
        }
    }
}
