namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// FlexRay signal element.
    /// </summary>
    public class FlexRaySignal : FibexSignal
    {
    }
}
