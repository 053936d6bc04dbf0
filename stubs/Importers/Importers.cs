// A stand-in for the missing file importer assemblies (ASAP2, CanDB, LDF, AUTOSAR, FIBEX, PDX, ODX,
// diagnostic and UDS acquisition importers), written from the import handler's (033) callers: only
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
        public void Init(string sAsap2FileName, IBusConnectorImporter inCanCon, IAcquisitionFactory inFactory) { SourceFileName = sAsap2FileName; }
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

namespace CALVETIX.Import.ASAP2Importer
{
    public class ASAP2Importer : UnavailableImporter
    {
        public EcuNameFormatType EcuNameFormat { get; set; }
        public bool DontMapCharacteristics { get; set; }
        public bool ImportFakeXcpProtokoll { get; set; }
        public List<string> GetImportableElements(ProtocolTypes proto) { return new List<string>(); }
        public void CollectTransportLayerInstanceNames(ProtocolTypes proto) { }
        public void ClearSelectedLayerNames() { }
        public void SetSelectedLayerName(ProtocolTypes proto, string layerName) { }
        public void UseXcpOnCanTransportLayerInstancesForXcpOnCanFd() { }
        public void UseXcpOnTcpTransportLayerInstancesForXcpOnUdp() { }
        public void UseXcpOnUdpTransportLayerInstancesForXcpOnTcp() { }
    }
}

namespace CALVETIX.Import.CanDbImporter
{
    public class CanDbImporter : UnavailableImporter { }

    public class CanDbXmlImporter : UnavailableImporter { }
}

namespace CALVETIX.Import.LdfImporter
{
    public class LdfImporter : UnavailableImporter, IImporterInterfaceMultipleElements { }
}

namespace CALVETIX.Import.AutosarImporter
{
    public class AutosarImporter : UnavailableImporter, IImporterInterfaceMultipleElements
    {
        public List<ArEcuInstance> Ecus { get; } = new List<ArEcuInstance>();
        public string ScheduleTableToImport { get; set; }
    }

    public class ArEcuInstance
    {
        public string ShortName { get; set; }
    }
}

namespace CALVETIX.Import.FibexImporter
{
    public class FibexImporter : UnavailableImporter, IImporterInterfaceMultipleElements
    {
        public int MaxImportableArraySize { get; set; }
        public List<FlexRayCluster> FlexRayClusters { get; } = new List<FlexRayCluster>();
        public List<FibexObject> Ecus { get; } = new List<FibexObject>();
    }

    public class FibexObject
    {
        public string ShortName { get; set; }
    }
}

namespace CALVETIX.Import.PDXImporter
{
    public class PDXImporter : UnavailableImporter, IImporterInterfaceMultipleElements
    {
        public bool ValidateFile { get; set; }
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
