namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer Kanalverknüpfung: a node that links a channel.
    /// </summary>
    public interface IMalChannelLink : IMalNode
    {
    }
}
