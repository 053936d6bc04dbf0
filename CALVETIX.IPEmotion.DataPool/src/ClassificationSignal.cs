using System.Drawing;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Spezifische Datenstruktur zum Speichern von Daten, welche mit einem Klassierungsverfahren erstellt werden
    /// </summary>
    public class ClassificationSignal : Signal
    {
        #region defintion des konstruktors
        /// <summary>
        /// Default-Konstruktor für ein klassiertes Signal
        /// </summary>
        /// <param name="implicitStart">Startwert X des Signals</param>
        /// <param name="implicitIncrement">Inkrement für X-Wert</param>
        /// <param name="count">Anzahl der Elemente im Signal</param>
        /// <param name="dataFormatTypeY">Datentyp des Y-Signals</param>
        /// <param name="dataStreamY">DataStream, in welchem das Y-Signal eingelesen werden soll</param>
        /// <param name="elementSizeY">Elementgröße für einzelnen Datenpunkt im Signal</param>
        /// <param name="offsetFirstElementY">Offsetadresse, an welchem der erste Datenpunkt im Y-Signal liegt</param>
        /// <param name="offsetDeltaNextElementY">Addressdifferenz für einzelnen Datenpunktzur vorhergehenden in Byte</param>
        /// <param name="maskY">entsprechende Y-Bitmaske</param>
        /// <param name="shiftY">Shift-Wert für das Y-Signal</param>
        /// <param name="classificationType">Klassierungsmethode</param>
        public ClassificationSignal(double implicitStart, double implicitIncrement, int count, DataType dataFormatTypeY, System.IO.Stream dataStreamY, ushort elementSizeY, long offsetFirstElementY, long offsetDeltaNextElementY, ulong maskY, int shiftY, ClassificationType classificationType)
            : base(implicitStart, implicitIncrement, count, dataFormatTypeY, dataStreamY, elementSizeY, offsetFirstElementY, offsetDeltaNextElementY, maskY, shiftY, true)
        {
            // The classification type is readonly and selects the default Symbol below.
            this.classificationType = classificationType;
        }

        /// <summary>
        /// Konstruktor für ein Signal, welches schon mit einem NumericVector initialisiert werden kann
        /// </summary>
        /// <param name="vectorX">NumericVector des Signals für X-Werte</param>
        /// <param name="vectorY">NumericVector des Signals für Y-Werte</param>
        /// <param name="classificationType">Klassierungsmethode</param>
        public ClassificationSignal(NumericVector vectorX, NumericVector vectorY, ClassificationType classificationType)
            : base(vectorX, vectorY)
        {
            this.classificationType = classificationType;
        }
        #endregion

        /// <summary>
        /// Bitmap, welche für die Darstellung im GUI verwendet werden soll
        /// </summary>
        public override Image Symbol
        {
            get
            {
                // An explicitly set symbol wins over the per-type default bitmap.
                if (symbol != null)
                    return symbol;

                // Without an explicit symbol, the image follows ClassificationType; any other type
                // falls back to DefaultSymbol.
                switch (ClassificationType)
                {
                    case ClassificationType.RandomSample:
                        return CachedBitmapResources.ClassificationSampleCount;

                    case ClassificationType.TimeAtLevel:
                        return CachedBitmapResources.ClassificationTimeAtLevel;

                    case ClassificationType.LevelCrossing:
                        return CachedBitmapResources.ClassificationLevelCrossing;

                    default:
                        return DefaultSymbol;
                }
            }
            set
            {
                // Also stored in the base class so base code sees the same image; the local field
                // is what this getter checks.
                base.Symbol = value;
                symbol = value;
            }
        }

        /// <summary>
        /// Klassierungsmethode
        /// </summary>
        public ClassificationType ClassificationType
        {
            get
            {
                return this.classificationType;
            }
        }

        #region Attribute
        private readonly ClassificationType classificationType;
        private Image symbol;
        #endregion
    }
}
