/*
 * Pressure units bar, pascal and psi, with values 0 to 2.
 */
namespace CALVETIX.Shared.Types {
    public enum PressureUnits {

        Bar,

        Pascal,

        Psi,
    }
}
