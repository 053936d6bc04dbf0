namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface der Fehlercode-Beschreibung (DTC DOP) of a diagnostic job.
    /// </summary>
    public interface IMalDiagnosticTroubleCodeDop
    {
    }
}
