namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer XCP-DAQ-Liste
    /// </summary>
    public interface IMalDaqListXcp : IMalDaqList, IMalNode
    {
    }
}
