/*
 * Reset intervals per configuration change, measurement, day or week, with fixed values 0 to 3.
 */
namespace CALVETIX.Shared.Types {
    public enum ResetBehaviour {

        PerConfigChange = 0,

        PerMeasurement = 1,

        PerDay = 2,

        PerWeek = 3,
    }
}
