namespace CALVETIX.Import.FibexImporter
{
    /// <summary>
    /// FlexRay pdu element.
    /// </summary>
    public class FlexRayPdu : FibexPdu
    {
    }
}
