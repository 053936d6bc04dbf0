using Shat = CALVETIX.Shared.Types;
using Shat2 = CALVETIX.Shared.Types;
using CALVETIX.Acquisition.Model;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// Klasse für einfaches Scaling (CanDB)
    /// </summary>
    public class CanDbSignalScaling : CanDbObject, IFactorOffsetScaling
    {
        /// <summary>
        /// Read-write property.
        /// Transformations Methode.
        /// (nur FOS)
        /// </summary>
        /// <remarks>
        /// Implementiert nur FactorOffset
        /// </remarks>
        public TransformationMode TransformationMode
        {
            // The mode is fixed: every read returns FactorOffset, so a caller must not expect
            // another mode back.
            get { return TransformationMode.FactorOffset; }
            // Writes are ignored without an error, unlike CompuTab and VTab, which throw on a mode
            // they do not support.
            set { }
        }

        /// <summary>
        /// Read-write property.
        /// Skalierungsfaktor.
        /// </summary>
        public double Factor { get; set; }

        /// <summary>
        /// Read-write property.
        /// Skalierungsoffset.
        /// </summary>
        public double Offset { get; set; }
    }
}
