namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// FlexRay pdu triggering element.
    /// </summary>
    public class FlexRayPduTriggering : FibexPduTriggering
    {
    }
}
