namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Parameter of a diagnostic response (resp_para0k4001).
    /// </summary>
    public interface IDiagnosticResponseParameter : IImportedSignal
    {
    }
}
