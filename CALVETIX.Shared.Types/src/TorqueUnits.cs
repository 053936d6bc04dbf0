/*
 * Torque units; newton metre is the only member, with value 0.
 */
namespace CALVETIX.Shared.Types {
    public enum TorqueUnits {

        NewtonMetre,
    }
}
