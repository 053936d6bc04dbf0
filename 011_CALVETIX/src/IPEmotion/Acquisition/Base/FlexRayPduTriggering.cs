namespace CALVETIX.IPEmotion.Acquisition.Base
{
    /// <summary>
    /// FlexRay pdu triggering element.
    /// </summary>
    public class FlexRayPduTriggering : FibexPduTriggering
    {
    }
}
