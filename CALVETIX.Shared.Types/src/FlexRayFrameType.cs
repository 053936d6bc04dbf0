/*
 * FlexRay frame kinds whose values follow declaration order from 0 to 10, so inserting a member
 * shifts all later values.
 */
namespace CALVETIX.Shared.Types {
    public enum FlexRayFrameType {
        APPLICATION,
        BAP,
        DIAG_REQUEST,
        DIAG_RESPONSE,
        DIAG_STATE,
        NM,
        OTHER,
        SERVICE,
        TPL,
        XCP_PRE_CONFIGURED,
        XCP_RUNTIME_CONFIGURED,
    }
}
