namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// FlexRay pdu instance element.
    /// </summary>
    public class FlexRayPduInstance : FibexPduInstance
    {
    }
}
