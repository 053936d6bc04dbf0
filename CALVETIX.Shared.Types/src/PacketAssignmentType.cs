/*
 * Packet assignment kinds from NOT_ALLOWED at 0 to VARIABLE at 3, in declaration order.
 */
namespace CALVETIX.Shared.Types {
    public enum PacketAssignmentType {

        NOT_ALLOWED,

        FIXED,

        VARIABLE_INITIALISED,

        VARIABLE,
    }
}
