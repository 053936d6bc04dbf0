/*
 * Physical units for bridge detuning; millivolt per volt is the only member.
 */
namespace CALVETIX.Shared.Types {
    public enum BridgeDetuningUnits {

        /// <summary>
        /// mV/V
        /// </summary>
        MillivoltPerVolt,
    }
}
