using CALVETIX.Shared.Types;

namespace CALVETIX.Shared.SensorDatabase
{
    /// <summary>
    /// Data of a sensor instance read from its TEDS (IEEE 1451.4).
    /// </summary>
    public interface ISpecificTedsSensorSpec : ISpecificSensorSpec, IThermocoulpeSensorProperties
    {
        /// <summary>
        /// Id of the template that the TEDS data use; 0 when none.
        /// </summary>
        uint TemplateID { get; }
        /// <summary>
        /// Manufacturer of the template; 0 for a standard (IEEE) template.
        /// </summary>
        ushort TemplateManufacturerID { get; }
        TedsSensorExcitationType ExcitationType { get; }
        /// <summary>
        /// True when the template fixes the output range.
        /// </summary>
        bool SensorRangeFixed { get; }
        double Sensitivity { get; }
    }
}
