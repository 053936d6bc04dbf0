/*
 * Timestamp sizes where each nonzero value is the byte count: byte 1, word 2, dword 4.
 */
namespace CALVETIX.Shared.Types {
    public enum TimestampSupported {

        NoTimeStamp = 0,
        SizeByte = 1,
        SizeWord = 2,
        SizeDword = 4,
    }
}
