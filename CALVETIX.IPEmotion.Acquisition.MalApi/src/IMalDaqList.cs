namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer DAQ-Liste
    /// </summary>
    public interface IMalDaqList : IMalNode
    {
    }
}
