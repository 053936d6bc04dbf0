namespace CALVETIX.Import.Interfaces
{
    /// <summary>
    /// A diagnostic parameter that also records a position in the request's bytes.
    /// </summary>
    public interface IOdxDiagnosticMatchingRequestParam : IOdxDiagnosticParam
    {
        // Position of the corresponding request bytes
        int RequestBytePosition { get; set; }
    }
}
