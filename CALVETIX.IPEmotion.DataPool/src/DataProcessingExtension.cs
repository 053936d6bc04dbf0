/*
 * Holds shared defaults and helpers for processing settings: the default parameter text, the
 * storage-rate threshold, and the sample rates offered for selection (1, 10, 100 and 1000 Hz).
 * GetProcessingName maps a processing type to its display text, and IsStorageRateValid checks a
 * rate against the threshold.
 */
using CALVETIX.Shared.Base;
using System.Collections.Generic;
using CALVETIX.IPEmotion.DataPool.Properties;
using CALVETIX.Shared.Types;

namespace CALVETIX.IPEmotion.DataPool
{
    public static class DataProcessingExtension
    {
        #region Fields..

        public static string PARAMETER_STANDARD_STRING = Resources.FROM_CHANNEL;
        /// <summary>
        /// This value is the exclusive lower bound used by IsStorageRateValid, and because the
        /// field is public and not readonly, changing it changes which rates count as valid
        /// everywhere.
        /// </summary>
        public static double STANDARD_STORAGE_RATE = 0.0;
        public static readonly List<ValueWithUnit> SampleRatesList = new List<ValueWithUnit>()
                                                                {
                                                                    new ValueWithUnit(1,PhysicalDimensionTypes.Frequency),
                                                                    new ValueWithUnit(10,PhysicalDimensionTypes.Frequency),
                                                                    new ValueWithUnit(100,PhysicalDimensionTypes.Frequency),
                                                                    new ValueWithUnit(1000,PhysicalDimensionTypes.Frequency)
                                                                };

        #endregion


        /////////////////////////////////////////////////////////////////////
        #region Methods..

        public static string GetProcessingName(ProcessingType type)
        {
            switch (type)
            {
                case ProcessingType.Maximum: return Resources.Maximum;
                case ProcessingType.Minimum: return Resources.Minimum;
                case ProcessingType.Mean: return Resources.MEAN;
                // Any type not listed here falls back to the sample text.
                default: return Resources.SAMPLE;
            }
        }


        public static bool IsStorageRateValid(this double storageRate)
        {
            if (double.IsNaN(storageRate))
            {
                return false;
            }

            // The comparison is strict, so with the default threshold of 0.0 a rate of 0 is
            // invalid and 0.5 is valid.
            return storageRate > STANDARD_STORAGE_RATE;
        }

        #endregion
    }
}
