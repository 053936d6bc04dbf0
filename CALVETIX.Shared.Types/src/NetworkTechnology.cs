/*
 * Mobile network technology choices auto, gprs and umts, with values 0 to 2.
 */
namespace CALVETIX.Shared.Types {
    public enum NetworkTechnology {

        auto,

        gprs,

        umts,
    }
}
