namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines Containers von Kanalverknüpfungen
    /// </summary>
    public interface IMalChannelLinkContainer : IMalNode
    {
    }
}
