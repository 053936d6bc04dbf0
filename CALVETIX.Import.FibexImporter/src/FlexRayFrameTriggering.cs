namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// FlexRay frame triggering element.
    /// </summary>
    public class FlexRayFrameTriggering : FibexFrameTriggering
    {
    }
}
