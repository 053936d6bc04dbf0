namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines FlexRay-Frames
    /// </summary>
    public interface IMalFrameFlexRay : IMalNode
    {
    }
}
