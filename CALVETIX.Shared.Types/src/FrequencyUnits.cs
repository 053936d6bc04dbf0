/*
 * Frequency units hertz, per minute and per hour, with values 0 to 2.
 */
namespace CALVETIX.Shared.Types {
    public enum FrequencyUnits {

        Hertz,

        PerMinute,

        PerHour,
    }
}
