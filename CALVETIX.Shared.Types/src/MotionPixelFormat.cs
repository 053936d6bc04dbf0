namespace CALVETIX.Shared.Types {
    /// <summary>
    /// PixelFormat for raw motion data buffers
    /// </summary>
    public enum MotionPixelFormat {
        /// <summary>
        /// None
        /// </summary>
        NONE = -1,
        /// <summary>
        /// Starts at 0 because NONE is explicitly -1.
        /// </summary>
        BGR24,
        RGB24,
        YUV420P,
        YUV422P,
        YUV444P,
        YUVJ420P,
        YUVJ422P,
        YUVJ444P,
    }
}
