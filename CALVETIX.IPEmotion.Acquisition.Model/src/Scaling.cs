/*
 * Holds a linear factor/offset conversion that starts as the identity, with factor 1 and offset 0.
 * The mode is fixed: reading it always gives FactorOffset, and setting any other mode throws
 * ApplicationException. Signal creates these objects to carry a signal's factor and offset through
 * an import.
 */
using System;
using CALVETIX.Shared.Model;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
    /// <summary>
    /// Implements the Scaling Interfaces
    /// </summary>
    public class Scaling : IFactorOffsetScaling
    {
        public Scaling()
        {
            Factor = 1.0;
            Offset = 0.0;
        }

        #region IScaling Members
        /// <summary>
        /// IScaling.TransformationModeString
        /// </summary>
        public TransformationMode TransformationMode
        {
            get { return TransformationMode.FactorOffset; }
            set
            {
                // Assigning FactorOffset changes nothing. It is still accepted so callers can set
                // the mode on any new scaling object, as BeginImport does.
                if (value != TransformationMode.FactorOffset)
                    throw new ApplicationException(@"Unsupported transformation mode for FactorOffsetScaling");
            }
        }       
        #endregion
        #region IFactorOffsetScaling Members
        /// <summary>
        /// IFactorOffsetScaling.Factor
        /// </summary>
        public double Factor { get; set; }
        /// <summary>
        /// IFactorOffsetScaling.Offset
        /// </summary>
        public double Offset { get; set; }
        #endregion
    }
}
