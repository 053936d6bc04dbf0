/*
 * Temperature units Celsius, Fahrenheit and Kelvin, with values 0 to 2.
 */
namespace CALVETIX.Shared.Types {
    public enum TemperatureUnits {

        Celsius,

        Fahrenheit,

        Kelvin,
    }
}
