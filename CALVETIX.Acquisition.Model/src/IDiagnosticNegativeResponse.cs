namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Negative response of a diagnostic job (nsr0k4001).
    /// </summary>
    public interface IDiagnosticNegativeResponse : IDiagnosticResponse
    {
    }
}
