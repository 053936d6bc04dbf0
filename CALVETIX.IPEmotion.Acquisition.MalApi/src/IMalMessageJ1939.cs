namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer J1939-Botschaft
    /// </summary>
    public interface IMalMessageJ1939 : IMalNode
    {
    }
}
