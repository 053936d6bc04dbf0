namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// FlexRay pdu instance element.
    /// </summary>
    public class FlexRayPduInstance : FibexPduInstance
    {
    }
}
