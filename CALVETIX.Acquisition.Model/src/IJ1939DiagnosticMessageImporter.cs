/*
 * Adds an importer-side comment, a cycle time and a cyclic flag to the J1939 diagnostic message
 * contract.
 */
namespace CALVETIX.Acquisition.Model
{
    public interface IJ1939DiagnosticMessageImporter : IJ1939DiagnosticMessage
    {
        string Comment { get; set; }
        double CycleTime { get; set; }
        bool Cyclic { get; set; }
    }
}
