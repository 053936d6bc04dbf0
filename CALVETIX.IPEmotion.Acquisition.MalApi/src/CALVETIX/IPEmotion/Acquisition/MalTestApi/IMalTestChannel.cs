/*
 * Declares the settable view of one measurement channel in the test API, grouping sensor range,
 * physical range, display format, data type and direction, a no-value placeholder, and two lookup
 * tables. ScalingFactor, ScalingOffset, DataSize, BinaryMin and BinaryMax have only getters, so
 * this interface gives no way to set them directly. The interpolation and verbal tables are not
 * exposed as collections. Each is read as a size plus an accessor that returns one entry by index
 * through out parameters, so callers loop from zero up to the size.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalTestApi
{
    using CALVETIX.IPEmotion.Acquisition.MalApi;
    using CALVETIX.Shared.Types;

    public interface IMalTestChannel : IMalTestNode
    {
        SensorMode SensorMode
        {
            get;
            set;
        }

        double SensorMin
        {
            get;
            set;
        }

        double SensorMax
        {
            get;
            set;
        }

        string SensorUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Sets mode, range and unit together in one call instead of through the four separate
        /// sensor setters above; read the sensor properties back afterwards rather than assuming
        /// the arguments were stored unchanged.
        /// </summary>
        void SetBestMatchingSensorRange(SensorMode sensorMode,
                                        double min,
                                        double max,
                                        string unit);

        double PhysicalMin
        {
            get;
            set;
        }

        double PhysicalMax
        {
            get;
            set;
        }

        string PhysicalUnit
        {
            get;
            set;
        }

        double DisplayMin
        {
            get;
            set;
        }

        double DisplayMax
        {
            get;
            set;
        }

        int DigitsAfterDecimalPoint
        {
            get;
            set;
        }

        string DisplayIdentifier
        {
            get;
            set;
        }

        double ScalingFactor
        {
            get;
        }

        double ScalingOffset
        {
            get;
        }

        DataType DataType
        {
            get;
            set;
        }

        int DataSize
        {
            get;
        }

        double BinaryMin
        {
            get;
        }

        double BinaryMax
        {
            get;
        }

        DataDirection DataDirection
        {
            get;
            set;
        }

        bool UseNoValueValueAsDefaultValue
        {
            get;
            set;
        }

        /// <summary>
        /// Held as a raw byte array, not as a double like the range and limit properties, and
        /// settable together with the flag above.
        /// </summary>
        byte[] NoValueValue
        {
            get;
            set;
        }

        bool Cyclic
        {
            get;
            set;
        }

        TransformationMode TransformationMode
        {
            get;
            set;
        }

        SpecialTask SpecialTask
        {
            get;
            set;
        }

        /// <summary>
        /// Count for GetInterpolationTablePoint: each index from 0 to this size minus one yields
        /// one X/Y pair through the out parameters.
        /// </summary>
        int InterpolationTableSize { get; }

        void GetInterpolationTablePoint(int index, out double pointX, out double pointY);

        int VerbalTableSize { get; }

        /// <summary>
        /// Each verbal entry returns a min/max range plus its display text through out parameters;
        /// VerbalTableDefaultText below is separate from the indexed entries.
        /// </summary>
        void GetVerbalTablePoint(int index, out double pointMin, out double pointMax, out string displayText);

        string VerbalTableDefaultText { get; }
    }
}
