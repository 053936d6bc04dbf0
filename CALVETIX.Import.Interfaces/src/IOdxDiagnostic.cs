/*
 * An ODX diagnostic unit that holds a list of services, changed through the add and remove
 * methods.
 */
using System.Collections.Generic;


namespace CALVETIX.Import.Interfaces
{
    /// <summary>
    /// Interface for ODX diagnostic units
    /// </summary>
    public interface IOdxDiagnostic
    {
        List<IOdxDiagnosticService> ServiceList { get; }

        void AddDiagnosticService(IOdxDiagnosticService service);
        void RemoveDiagnosticService(IOdxDiagnosticService service);
    }
}
