namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer CCP-DAQ-Liste
    /// </summary>
    public interface IMalDaqListCcp : IMalDaqList, IMalNode
    {
    }
}
