/*
 * Physical units for energy flux density; watt per square metre is the only member.
 */
namespace CALVETIX.Shared.Types {
    public enum EnergyFluxDensityUnits {

        /// <summary>
        /// W/m2
        /// </summary>
        WattPerSquareMetre,
    }
}
