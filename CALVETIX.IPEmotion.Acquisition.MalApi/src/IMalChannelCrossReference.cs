namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Cross reference information of a channel, handed to a configuration extension.
    /// </summary>
    public interface IMalChannelCrossReference
    {
    }
}
