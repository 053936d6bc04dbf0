namespace CALVETIX.Import.Interfaces
{
    /// <summary>
    /// Negative response of an ODX diagnostic service.
    /// </summary>
    public interface IOdxDiagnosticNegativeResponse : IOdxDiagnosticResponse
    {
    }
}
