/*
 * Lpdu channel choices A and B, with values 0 and 1.
 */
namespace CALVETIX.Shared.Types {
    public enum LpduChannelType {

        A,

        B,
    }
}
