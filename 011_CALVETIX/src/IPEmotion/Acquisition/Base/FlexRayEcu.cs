namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// FlexRay ecu element.
    /// </summary>
    public class FlexRayEcu : FibexEcu
    {
    }
}
