namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// FlexRay frame element.
    /// </summary>
    public class FlexRayFrame : FibexFrame
    {
    }
}
