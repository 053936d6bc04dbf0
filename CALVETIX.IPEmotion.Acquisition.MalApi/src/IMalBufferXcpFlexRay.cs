namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines XCP-on-FlexRay-Puffers
    /// </summary>
    public interface IMalBufferXcpFlexRay
    {
    }
}
