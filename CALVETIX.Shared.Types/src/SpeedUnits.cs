/*
 * Speed units metre per second, kilometre per hour and miles per hour, with values 0 to 2.
 */
namespace CALVETIX.Shared.Types {
    public enum SpeedUnits {

        MetrePerSecond,

        KilometrePerHour,

        MilesPerHour,
    }
}
