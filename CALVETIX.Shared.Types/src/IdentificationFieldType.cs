/*
 * Identification field kinds: absolute, or relative by byte, by word or by aligned word, values 0
 * to 3.
 */
namespace CALVETIX.Shared.Types {

    public enum IdentificationFieldType {

        Absolute = 0,

        RelativeByte = 1,

        RelativeWord = 2,

        RelativeWordAligned = 3
    }
}
