/*
 * Enum of compressor modes: NONE (0) and MERGE_MINMAX_X (1).
 */
namespace CALVETIX.Shared.CompactFramework
{
    public enum CompressorType
    {
        NONE = 0,
        MERGE_MINMAX_X = 1,
    }
}
