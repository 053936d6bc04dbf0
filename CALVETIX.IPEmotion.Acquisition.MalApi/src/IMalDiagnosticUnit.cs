namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface der Diagnoseeinheit of a protocol.
    /// </summary>
    public interface IMalDiagnosticUnit : IMalNode
    {
    }
}
