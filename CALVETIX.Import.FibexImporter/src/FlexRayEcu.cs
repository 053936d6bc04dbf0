namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// FlexRay ecu element.
    /// </summary>
    public class FlexRayEcu : FibexEcu
    {
    }
}
