/*
 * Converts a raw shunt-check result into physical units once, at construction, using the given
 * Transformation for the offset and each quadrant value, and keeps the status as it is. NaN
 * readings stay null. The properties then return these stored values without any further
 * calculation.
 */
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.MalApi;

namespace CALVETIX.IPEmotion.Acquisition.Model
{

    /// <summary>
    /// Stores physical values in ShuntCheckMeasurementResult thus no calculation is needed.
    /// </summary>
    public class ShuntCheckMeasurementResult : IShuntCheckMeasurementResult
    {
        // fields

        private double? offset;
        /// <summary>
        /// Holds one entry per raw quadrant value, null wherever the raw value was NaN.
        /// </summary>
        private double?[] quadrant;
        private bool status;

        public ShuntCheckMeasurementResult(IShuntCheckRawMeasurementResult rawResult, Transformation transformation)
        {
            // With a null raw result every field keeps its default: offset and quadrant are null,
            // and status is false.
            if (rawResult != null)
            {
                if (!double.IsNaN(rawResult.Offset))
                {
                    this.offset = transformation.GetPhysicalValue(rawResult.Offset);
                }

                this.quadrant = new double?[rawResult.Quandrant.Length];

                for (int q = 0; q < rawResult.Quandrant.Length; q++)
                {
                    // Skipping NaN leaves that entry null instead of passing NaN through the
                    // transformation.
                    if (!double.IsNaN(rawResult.Quandrant[q]))
                    {
                        this.quadrant[q] = transformation.GetPhysicalValue(rawResult.Quandrant[q]);
                    }
                }
                this.status = rawResult.Status;
            }
        }

        public double? Offset
        {
            get { return this.offset; }
        }

        public double?[] Quandrant
        {
            get { return this.quadrant; }
        }

        public bool Status
        {
            get { return this.status; }
        }
    }
}
