namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Supplied by a channel whose device runs an offset adjustment; the configuration extension
    /// gets these channels before and after the adjustment.
    /// </summary>
    public interface IMalChannelOffsetAdjustExtension
    {
    }
}
