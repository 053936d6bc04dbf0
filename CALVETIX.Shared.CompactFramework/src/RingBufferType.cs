namespace CALVETIX.Shared.CompactFramework
{
    /// <summary>
    /// Selects the ring buffer mode; TRACKING_X_AXIS goes with the tracking X range set on
    /// IHistoryBuffer.
    /// </summary>
    public enum RingBufferType
    {
        NONE = 0,
        TRACKING_X_AXIS = 1,
    }
}
