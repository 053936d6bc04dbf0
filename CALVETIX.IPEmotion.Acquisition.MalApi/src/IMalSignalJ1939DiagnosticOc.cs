namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface des J1939-Diagnosesignals OC (occurrence count)
    /// </summary>
    public interface IMalSignalJ1939DiagnosticOc : IMalSignalJ1939, IMalSignal, IMalChannel, IMalNode
    {
    }
}
