namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines Fehlercodes (DTC)
    /// </summary>
    public interface IMalDiagnosticTroubleCode
    {
    }
}
