namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines Diagnosejob-Parameters
    /// </summary>
    public interface IMalDiagnosticJobParameter : IMalNode
    {
    }
}
