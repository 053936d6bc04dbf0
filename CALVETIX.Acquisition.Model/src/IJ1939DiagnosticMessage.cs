namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// J1939 diagnostic message (DM1, DM2, ...).
    /// </summary>
    public interface IJ1939DiagnosticMessage : IJ1939Message
    {
    }
}
