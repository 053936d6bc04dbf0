/*
 * Ratio units percent, permille and parts per million, with values 0 to 2.
 */
namespace CALVETIX.Shared.Types {
    public enum PercentUnits {

        Percent,

        Permille,

        PartsPerMillion,
    }
}
