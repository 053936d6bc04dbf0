using System.Collections.Generic;
using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// A channel whose scaling the scaling calculator edits, with what it supports.
    /// </summary>
    public interface IScalableChannel : IScalableChannelSettings, IGeneralChannelSettings
    {
        string ChannelName { get; }
        string ChannelReference { get; }
        /// <summary>
        /// Dimension of the channel's input ranges.
        /// </summary>
        PhysicalDimensionTypes PhysicalUnits { get; }
        List<ISensorRange> MeasurementRanges { get; }
        bool SupportsPolynomCoefficients { get; }
        bool SupportsMultipointLinearization { get; }
        bool SupportsVerbalTable { get; }
        bool SupportsIntegerVerbalTable { get; }
        /// <summary>
        /// True when the channel can measure sample values.
        /// </summary>
        bool CanAcquireData { get; }
        /// <summary>
        /// Samples per second of AcquireValues.
        /// </summary>
        double SampleRate { get; }
        /// <summary>
        /// Measures dataCount values in the device mode and sensor range; null when that fails.
        /// </summary>
        double[] AcquireValues(int dataCount, string deviceMode, double sensorRangeMin, double sensorRangeMax);
    }
}
