/*
 * Service job codes with the explicit values 0x22, 0x23 and 0x2C.
 */
namespace CALVETIX.Shared.Types {
    public enum ServiceJobType {

        ReadDataByPredefinedLocalIdentifier = 0x22,

        ReadMemoryByAddress = 0x23,

        ReadDataByDynamicallyDefinedLocalIdentifier = 0x2C
    }
}
