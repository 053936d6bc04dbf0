namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// FlexRay signal instance element.
    /// </summary>
    public class FlexRaySignalInstance : FibexSignalInstance
    {
    }
}
