namespace CALVETIX.IPEmotion.Acquisition.MalApi
{
    /// <summary>
    /// Interface des J1939-Diagnosesignals FMI (failure mode identifier)
    /// </summary>
    public interface IMalSignalJ1939DiagnosticFmi : IMalSignalJ1939, IMalSignal, IMalChannel, IMalNode
    {
    }
}
