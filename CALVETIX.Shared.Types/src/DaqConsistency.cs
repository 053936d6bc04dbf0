/*
 * Consistency levels ODT, DAQ and EVENT numbered 1 to 3; 0 has no name.
 */
namespace CALVETIX.Shared.Types {

    public enum DaqConsistency {

        ODT = 1,
        DAQ = 2,
        EVENT = 3
    }
}
