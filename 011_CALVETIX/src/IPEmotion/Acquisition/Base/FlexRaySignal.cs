namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// FlexRay signal element.
    /// </summary>
    public class FlexRaySignal : FibexSignal
    {
    }
}
