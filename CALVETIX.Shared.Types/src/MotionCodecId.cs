/*
 * Lists motion codec identifiers; GetMotionCodecIdName returns the member's own identifier text
 * through ToString, not a resource string.
 */
namespace CALVETIX.Shared.Types {
    /// <summary>
    /// NONE is 0, the default.
    /// </summary>
    public enum MotionCodecId {
        NONE,
        MJPEG,
        MPEG4,
        H264,
        RAWVIDEO,
    }

    public static class MotionCodecIdExtension {
        public static string GetMotionCodecIdName(this MotionCodecId codecId) {
            return codecId.ToString();
        }
    }
}
