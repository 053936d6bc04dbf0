namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Positive response of a diagnostic job (psr0k4001).
    /// </summary>
    public interface IDiagnosticPositiveResponse : IDiagnosticResponse
    {
    }
}
