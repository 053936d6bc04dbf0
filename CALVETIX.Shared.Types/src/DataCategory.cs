/*
 * Data categories numbered 1 to 5; 0 matches none of them.
 */
namespace CALVETIX.Shared.Types {

    public enum DataCategory {

        INTEGER = 1,
        FLOAT = 2,
        BINARY = 3,
        STRING = 4,
        BLOCK = 5,
    }
}
