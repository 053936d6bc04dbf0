using CALVETIX.Shared.Base;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Enumerator-Typ zur Bestimmung der Berechnungsart beim Clipping einer Messdatei.
    /// </summary>
    public enum MissingSignalHandling
    {
        /// <summary>
        /// Keine Berechnung
        /// </summary>
        KeepSignals,
        /// <summary>
        /// Berechnung / fehlende Daten werden durch NaN-Werte ersetzt.
        /// </summary>
        DisableMissingSignals,
        /// <summary>
        /// Berechnung / fehlende Daten werden auf angegebenen Zeitbereich reduziert.
        /// </summary>
        RemoveMissingSignals
    }
}
