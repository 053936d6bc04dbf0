namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface einer Diagnosejob-Sequenz
    /// </summary>
    public interface IMalDiagnosticJobSequence : IMalNode
    {
    }
}
