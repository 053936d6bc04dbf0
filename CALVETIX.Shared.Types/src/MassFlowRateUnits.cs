/*
 * Mass flow rate units; kilogram per second is the only member, with value 0.
 */
namespace CALVETIX.Shared.Types {
    public enum MassFlowRateUnits {
        /// <summary>
        /// kg/s
        /// </summary>
        KilogramPerSecond,
    }
}
