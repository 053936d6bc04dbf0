using System;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Data of one sensor instance, e.g. read from its TEDS.
    /// </summary>
    public interface ISpecificSensorSpec : ISensorSpec
    {
        string SensorSerialNumber { get; set; }
        /// <summary>
        /// Id of the TEDS chip; 0 for a sensor without TEDS.
        /// </summary>
        ulong TedsId { get; }
        DateTime CalibrationDate { get; set; }
        DateTime CalibrationExpirationDate { get; set; }
        string CalibrationInitials { get; set; }
    }
}
