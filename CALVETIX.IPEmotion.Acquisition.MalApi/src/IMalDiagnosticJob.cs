namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface eines Diagnosejobs
    /// </summary>
    public interface IMalDiagnosticJob : IMalNode
    {
    }
}
