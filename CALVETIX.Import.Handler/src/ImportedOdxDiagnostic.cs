/*
 * Holds the diagnostic services of an ODX import in one list. ServiceList hands out that same
 * list, so changes made through it or through add and remove are seen by both.
 */
namespace CALVETIX.Import.Handler
{
    using System.Collections.Generic;

    using CALVETIX.Import.Interfaces;


    public class ImportedOdxDiagnostic : IOdxDiagnostic
    {
        public List<IOdxDiagnosticService> ServiceList => services;

        public void AddDiagnosticService(IOdxDiagnosticService service)
        {
            services.Add(service);
        }

        public void RemoveDiagnosticService(IOdxDiagnosticService service)
        {
            services.Remove(service);
        }

        private readonly List<IOdxDiagnosticService> services = new List<IOdxDiagnosticService>();
    }
}
