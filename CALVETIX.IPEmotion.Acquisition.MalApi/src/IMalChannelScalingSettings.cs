namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Scaling settings of a channel.
    /// </summary>
    public interface IMalChannelScalingSettings
    {
    }
}
