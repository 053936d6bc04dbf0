/*
 * Choice of standard identifiers only, extended identifiers only, or any identifiers, values 0 to
 * 2.
 */
namespace CALVETIX.Shared.Types {
    public enum ExtendedIdMode {

        StandardIdsOnly,

        ExtendedIdsOnly,

        AnyIds,
    }
}
