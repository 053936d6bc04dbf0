namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// FlexRay signal instance element.
    /// </summary>
    public class FlexRaySignalInstance : FibexSignalInstance
    {
    }
}
