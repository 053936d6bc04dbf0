/*
 * Parameter attributes, values 0 to 5; without Flags each value holds one attribute, not a
 * combination.
 */
namespace CALVETIX.Shared.Types {
    public enum ParameterType {

        optional,

        notEmpty,

        noEdit,

        auto,

        invisible,

        secret,
    }
}
