namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// FlexRay frame element.
    /// </summary>
    public class FlexRayFrame : FibexFrame
    {
    }
}
