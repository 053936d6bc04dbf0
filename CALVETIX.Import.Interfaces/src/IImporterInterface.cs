/*
 * Contract for a file importer. Init receives the file name, the bus connector and the acquisition
 * factory, while PrescanFile and Import, given a protocol, process the file. The properties report
 * the available protocols, signal counts per protocol, the ECUs, the verbal tables and project
 * data. Errors and progress are reported through the two events.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;


namespace CALVETIX.Import.Interfaces
{
    public interface IImporterInterface
    {
        void Init(string fileName, IBusConnectorImporter inCanCon, IAcquisitionFactory inFactory);
        void PrescanFile();
        void Import(ProtocolTypes selectedProto);

        Dictionary<string, IVTabImporter> VerbalTables { get; }

        bool SetOnlyVTabIdentifier { get; }
        ProtocolTypes AvailableProtocols { get; }
        int ProtocolSignalCount(ProtocolTypes proto);
        IList<IEcu> ImportedEcuList { get; }
        string ProjectVersion { get; }
        string ProjectNumber { get; }
        string ProjectComment { get; }

        List<uint> CanIdsToCheck(ProtocolTypes proto);
        event EventHandler<MessageEventArgs> ErrorMessageHandler;

        bool UseNotAssignedDaqList { get; set; }

        String SourceFileName { get; }

        event EventHandler<EventArgs> ProgressHandler;
    }
}
