namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// FlexRay frame triggering element.
    /// </summary>
    public class FlexRayFrameTriggering : FibexFrameTriggering
    {
    }
}
