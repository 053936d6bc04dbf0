// A stand-in for the missing file importer assemblies (CanDB, AUTOSAR, PDX, ODX,
// diagnostic and UDS acquisition importers), written from the import handler's (033) and dialog's (032) callers: only
// the classes and members it uses. It parses nothing: every importer refuses to read a file.
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import
{
    /// <summary>
    /// An importer that is not available: Init keeps the file name, prescan and import refuse.
    /// </summary>
    public abstract class UnavailableImporter : IImporterInterface
    {
        public void Init(string fileName, IBusConnectorImporter inCanCon, IAcquisitionFactory inFactory) { SourceFileName = fileName; }
        public void PrescanFile() { throw new ApplicationException(string.Format("The {0} is not available: {1} cannot be read.", GetType().Name, SourceFileName)); }
        public void Import(ProtocolTypes selectedProto) { PrescanFile(); }
        public Dictionary<string, IVTabImporter> VerbalTables { get; } = new Dictionary<string, IVTabImporter>();
        public bool SetOnlyVTabIdentifier { get; }
        public ProtocolTypes AvailableProtocols { get; }
        public int ProtocolSignalCount(ProtocolTypes proto) { return 0; }
        public IList<IEcu> ImportedEcuList { get; } = new List<IEcu>();
        public string ProjectVersion { get; } = string.Empty;
        public string ProjectNumber { get; } = string.Empty;
        public string ProjectComment { get; } = string.Empty;
        public List<uint> CanIdsToCheck(ProtocolTypes proto) { return new List<uint>(); }
        public event EventHandler<MessageEventArgs> ErrorMessageHandler { add { } remove { } }
        public bool UseNotAssignedDaqList { get; set; }
        public string SourceFileName { get; private set; }
        public event EventHandler<EventArgs> ProgressHandler { add { } remove { } }
        // IImporterInterfaceMultipleElements, for the importers that offer several elements
        public List<string> ImportableElements { get; } = new List<string>();
        public string ElementToImport { get; set; }
        public string SelectDialogTitle { get; } = string.Empty;
        public string SelectDialogDescriptionText { get; } = string.Empty;
        public ProtocolTypes ProtocolToImport { get; set; }
    }
}

namespace CALVETIX.Import.CanDbImporter
{
    public class CanDbXmlImporter : UnavailableImporter { }
}

namespace CALVETIX.Import.AutosarImporter
{
    public class AutosarImporter : UnavailableImporter, IImporterInterfaceMultipleElements
    {
        public List<ArEcuInstance> Ecus { get; } = new List<ArEcuInstance>();
        public string ScheduleTableToImport { get; set; }
        public List<ArFlexRayCluster> FlexRayClusters { get; } = new List<ArFlexRayCluster>();
        public List<ArEcuInstance> FlexRayEcus { get; } = new List<ArEcuInstance>();
        public int SignalsPerProgressStep { get; set; }
        public void IssueCollectedWarnings() { }
        public List<string> PhysicalChannels { get; } = new List<string>();
        public string PhysicalChannelToImport { get; set; }
        public List<string> ScheduleTables { get; } = new List<string>();
        public string SelectPhysicalChannelDialogTitle { get; } = "Select physical channel";
        public string SelectPhysicalChannelDialogDescriptionText { get; } = "Select the physical channel to import.";
        public string SelectScheduleTableDialogTitle { get; } = "Select schedule table";
        public string SelectScheduleTableDialogDescriptionText { get; } = "Select the schedule table to import.";
    }

    public class ArEcuInstance
    {
        public string ShortName { get; set; }
        public List<ArFlexRayCommunicationController> FlexRayCommunicationControllers { get; } = new List<ArFlexRayCommunicationController>();
    }
}

namespace CALVETIX.Import.PDXImporter
{
    public class PDXImporter : UnavailableImporter, IImporterInterfaceMultipleElements
    {
        public bool ValidateFile { get; set; }
        public List<string> GetImportableVariants(List<string> ecuKeyFilter) { return new List<string>(); }
        public List<IDiagnosticJob> ImportableJobs { get; } = new List<IDiagnosticJob>();
    }
}

namespace CALVETIX.Import.ODXImporter
{
    public class ODXImporter : UnavailableImporter { }
}

namespace CALVETIX.Import.DiagnosticImporter
{
    public class DiagnosticImporter : UnavailableImporter { }
}

namespace CALVETIX.Import.UdsAcquisitionXmlImporter
{
    public class UdsAcquisitionXmlImporter : UnavailableImporter { }

    public class UdsAcquisitionPdxImporter : UnavailableImporter
    {
        public bool ValidateFile { get; set; }
    }
}
