/*
 * Languages EN and DE, with values 0 and 1.
 */
namespace CALVETIX.Shared.Types {
    public enum Language {

        EN,

        DE,
    }
}
