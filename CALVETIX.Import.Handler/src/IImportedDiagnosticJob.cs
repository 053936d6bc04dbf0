/*
 * Describes a diagnostic job offered for import, adding its protocol, job sequence, names, ECU and
 * functional class to the acquisition model's job contracts; callers can change only Selected.
 */
using System;

using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Handler
{
    public interface IImportedDiagnosticJob : IDiagnosticJob, IOdxDiagnosticJob
    {
        IImportedProtocol Protocol { get; }

        IDiagnosticJobSequence JobSequence { get; }

        String JobName { get; }

        String JobSequenceName { get; }

        String ProtocolName { get; }

        String EcuName { get; }

        bool Selected { get; set; }

        String FunctionalClass { get; }
    }
}
