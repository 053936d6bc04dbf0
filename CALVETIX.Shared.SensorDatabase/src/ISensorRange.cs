using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A measuring range of a channel in one device mode: the lower limit lies between
    /// MinValueMin and MinValueMax, the upper between MaxValueMin and MaxValueMax.
    /// </summary>
    public interface ISensorRange
    {
        string Mode { get; }
        PhysicalDimensionTypes PhysicalDimension { get; }
        string Unit { get; }
        double MinValueMin { get; }
        double MinValueMax { get; }
        double MaxValueMin { get; }
        double MaxValueMax { get; }
        /// <summary>
        /// True when the range can only be symmetric around zero.
        /// </summary>
        bool BipolarFixed { get; }
        bool AccuracyAbsolute { get; }
        double Accuracy { get; }
        /// <summary>
        /// Smallest step of a range limit; 0 for none.
        /// </summary>
        double Quantization { get; }
    }
}
