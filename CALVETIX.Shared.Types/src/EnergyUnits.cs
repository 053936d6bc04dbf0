/*
 * Energy units Joul and WattHour, with implicit values 0 and 1.
 */
namespace CALVETIX.Shared.Types {
    public enum EnergyUnits {

        Joul,

        WattHour,
    }
}
