/*
 * No-value settings: deactivated, zero, minus full scale or plus full scale, values 0 to 3.
 */
namespace CALVETIX.Shared.Types {
    public enum NoValueSetting {

        deactivated,
        zero,
        minusFullscale,
        plusFullscale,
    }
}
