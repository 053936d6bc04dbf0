namespace CALVETIX.Import.Interfaces
{
    /// <summary>
    /// Positive response of an ODX diagnostic service.
    /// </summary>
    public interface IOdxDiagnosticPositiveResponse : IOdxDiagnosticResponse
    {
    }
}
