/*
 * Holds a linear scaling as a factor and an offset, starting at factor 1 and offset 0, with its
 * transformation mode fixed to FactorOffset.
 */
using System;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    internal class FactorOffsetScaling : IFactorOffsetScaling
    {
        public FactorOffsetScaling()
        {
            // A new instance starts as the neutral scaling (factor 1, offset 0) until the importer
            // sets other values.
            Factor = 1.0;
            Offset = 0.0;
        }

        #region Implementation of IScaling

        public TransformationMode TransformationMode
        {
            get => TransformationMode.FactorOffset;
            // Only FactorOffset is accepted. Any other mode throws instead of being ignored.
            set
            {
                if (value != TransformationMode.FactorOffset)
                {
                    throw new ApplicationException(Resources.ERROR_UNSUPPORTED_FACTOR_OFFSET_SCALING_MODE);
                }
            }
        }

        #endregion

        #region Implementation of IFactorOffsetScaling

        public double Factor { get; set; }

        public double Offset { get; set; }

        #endregion
    }
}
