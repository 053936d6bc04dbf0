using System;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Recorded data for one Sensor Channel and the Calculated Average etc. .
    /// </summary>
    public class MeasurementDataCache
    {
        public MeasurementDataCache()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MeasurementDataCache(double[] src)
        {
            this.data = src;
        }

        public double ReferenceValue
        { get; set; }

        double[] data = null;

        /// <summary>
        /// Temporarily saved measured data
        /// </summary>
        public double[] Data
        { 
            get
            {
                return this.data;
            }

            set 
            { 
                this.data = value; 
            } 
        }

        /// <summary>
        /// Number of data
        /// </summary>
        public int DataCount
        {
            get
            {
                // Null data counts as zero readings.
                return (this.data != null ? this.data.Length : 0);
            }
        }

        /// <summary>
        /// Average
        /// </summary>
        public double Average
        {
            get
            {
                Double avg = 0;

                // Null data and an empty array both give an average of 0, so no division by zero
                // occurs.
                if (this.data != null)
                {
                    for (int i = 0; i < this.data.Length; i++)
                    {
                        // Each reading is divided by the count before summing, so the running
                        // total stays near the size of one reading instead of growing with the
                        // count. For example, readings 2, 4 and 6 add 0.667 + 1.333 + 2 = 4.
                        avg += (this.data[i] / this.data.Length);
                    }
                }

                return avg;
            }
        }
    }
}
