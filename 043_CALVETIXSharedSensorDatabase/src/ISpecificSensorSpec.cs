using System;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Data of one sensor instance, e.g. read from its TEDS.
    /// </summary>
    public interface ISpecificSensorSpec : ISensorSpec
    {
        string SensorSerialNumber { get; }
        /// <summary>
        /// Id of the TEDS chip; 0 for a sensor without TEDS.
        /// </summary>
        ulong TedsId { get; }
        DateTime CalibrationDate { get; }
        DateTime CalibrationExpirationDate { get; }
    }
}
