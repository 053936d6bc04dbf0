/*
 * Scroll modes stored as uint: OFF is 0 and SEC_5 is 5000.
 */
namespace CALVETIX.Shared.Types {
    public enum ScrollModeType : uint {

        OFF = 0,

        SEC_5 = 5000,
    }
}
