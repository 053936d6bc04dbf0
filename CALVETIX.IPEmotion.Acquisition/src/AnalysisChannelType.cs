using CALVETIX.IPEmotion.Model;

namespace CALVETIX.IPEmotion.Acquisition
{
    /// <summary>
    /// Describes the type of the physical unit.
    /// </summary>
    public enum AnalysisChannelType
    {
        /// <summary>
        /// Represents physical unit of type signal, which is of type double.
        /// </summary>
        Signal,

        /// <summary>
        /// Represents physical unit of type vector, which is of type double[]
        /// </summary>
        Vector,

        /// <summary>
        /// Represents physical unit of type value, which is of type double.
        /// </summary>
        Value,

        /// <summary>
        /// Represents physical unit of type, which is of type double[][]
        /// </summary>
        Matrix
    }
}
