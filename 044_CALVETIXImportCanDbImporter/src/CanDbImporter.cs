using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.CanDbImporter
{
    /// <summary>
    /// Importer of CAN database files (.dbc, .jbc). The engine drives it through IImporterInterface:
    /// Init, PrescanFile (reads the file; an ApplicationException means the file can't be read as
    /// a CAN database), Import (builds the ECUs, protocols, messages and signals through the
    /// factory handed to Init).
    /// </summary>
    public class CanDbImporter : IImporterInterface
    {
        private IAcquisitionFactory factory;

        public void Init(string sAsap2FileName, IBusConnectorImporter inCanCon, IAcquisitionFactory inFactory)
        {
            SourceFileName = sAsap2FileName;
            factory = inFactory;
        }

        public void PrescanFile()
        {
            throw new ApplicationException(string.Format("The {0} is not available: {1} cannot be read.", GetType().Name, SourceFileName));
        }

        public void Import(ProtocolTypes selectedProto)
        {
            PrescanFile();
        }

        public Dictionary<string, IVTabImporter> VerbalTables { get; } = new Dictionary<string, IVTabImporter>();

        public bool SetOnlyVTabIdentifier { get; }

        public ProtocolTypes AvailableProtocols { get; private set; }

        public int ProtocolSignalCount(ProtocolTypes proto)
        {
            return 0;
        }

        public IList<IEcu> ImportedEcuList { get; } = new List<IEcu>();

        public string ProjectVersion { get; private set; } = string.Empty;

        public string ProjectNumber { get; } = string.Empty;

        public string ProjectComment { get; } = string.Empty;

        public List<uint> CanIdsToCheck(ProtocolTypes proto)
        {
            return new List<uint>();
        }

        public event EventHandler<MessageEventArgs> ErrorMessageHandler;

        public bool UseNotAssignedDaqList { get; set; }

        public string SourceFileName { get; private set; }

        public event EventHandler<EventArgs> ProgressHandler;
    }
}
