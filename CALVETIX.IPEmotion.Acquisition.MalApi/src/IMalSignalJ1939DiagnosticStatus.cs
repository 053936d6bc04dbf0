namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface des J1939-Diagnosestatus-Signals
    /// </summary>
    public interface IMalSignalJ1939DiagnosticStatus : IMalSignalJ1939, IMalSignal, IMalChannel, IMalNode
    {
    }
}
