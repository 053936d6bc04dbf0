/*
 * Time units second, minute, hour and day, with values 0 to 3.
 */
namespace CALVETIX.Shared.Types {
    public enum TimeUnits {

        Second,

        Minute,

        Hour,

        Day,
    }
}
