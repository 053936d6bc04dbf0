namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// FlexRay pdu element.
    /// </summary>
    public class FlexRayPdu : FibexPdu
    {
    }
}
