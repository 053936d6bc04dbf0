namespace CALVETIX.Shared.Types {
    /// <summary>
    /// NONE is 0, the default.
    /// </summary>
    public enum MotionCodecId {
        NONE,
        MJPEG,
        MPEG4,
        H264,
    }
}
