namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines ODT-Eintrags
    /// </summary>
    public interface IMalOdtEntry : IMalNode
    {
    }
}
