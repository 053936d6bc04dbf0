namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface der CAN-Botschaftsliste
    /// </summary>
    public interface IMalMessageListCanDb : IMalNode
    {
    }
}
