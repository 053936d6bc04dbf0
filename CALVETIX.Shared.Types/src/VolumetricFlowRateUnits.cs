/*
 * Volumetric flow rate units CubicmetrePerSecond, CubicmetrePerHour, LiterPerMinute and
 * LiterPerHour, values 0 to 3.
 */
namespace CALVETIX.Shared.Types {
    public enum VolumetricFlowRateUnits {

        CubicmetrePerSecond,

        CubicmetrePerHour,

        LiterPerMinute,

        LiterPerHour,
    }
}
