/*
 * Data directions where INPUT_OUTPUT, 3, equals INPUT 1 plus OUTPUT 2.
 */
namespace CALVETIX.Shared.Types {

    public enum DataDirection {

        UNDEFINED = 0,
        INPUT = 1,
        OUTPUT = 2,
        INPUT_OUTPUT = 3,
    }
}
