namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    using CALVETIX.Shared.Types;

    /// <summary>
    /// Interface eines Kanals: sensor range, physical scaling, display and data format.
    /// </summary>
    public interface IMalChannel : IMalNode
    {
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

        /// <summary>
        /// The digits actually shown: DigitsAfterDecimalPoint, or the number worked out for the
        /// channel when that is automatic.
        /// </summary>
        int DigitsAfterDecimalPointAutomatically
        {
            get;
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

        byte[] NoValueValue
        {
            get;
            set;
        }

        TransformationMode TransformationMode
        {
            get;
            set;
        }

        int VerbalTableSize { get; }

        void GetVerbalTablePoint(int index, out double pointMin, out double pointMax, out string displayText);
    }
}
