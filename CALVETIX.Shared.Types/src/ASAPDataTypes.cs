/*
 * ASAP data type codes: each unsigned size takes an odd code and its signed partner the next even
 * code.
 */
namespace CALVETIX.Shared.Types {

    public enum ASAPDataTypes {

        DT_SBYTE = 2,
        DT_UBYTE = 1,
        DT_UWORD = 3,
        DT_SWORD = 4,
        /// <summary>
        /// DT_SINT and DT_SLONG share 6, and DT_UINT and DT_ULONG share 5, so each pair is one
        /// value.
        /// </summary>
        DT_SINT = 6,
        DT_UINT = 5,
        DT_SLONG = 6,
        DT_ULONG = 5,
        DT_SLONG64 = 8,
        DT_ULONG64 = 7,
        DT_FLOAT32_IEEE = 9,
        DT_FLOAT64_IEEE = 10,
        DT_STRING = 11,
        DT_BINARY = 12,
        DT_UINT24 = 13,
    }
}
