namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer CAN-Botschaft
    /// </summary>
    public interface IMalMessageCanDb : IMalNode
    {
    }
}
