namespace CALVETIX.Import.Dialog
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Import.Handler;
    using CALVETIX.Import.Interfaces;
    using CALVETIX.Shared.Base;
    using CALVETIX.Shared.Model;
    using CALVETIX.Shared.Types;
    using CALVETIX.Visual.Controls;

    /// <summary>
    /// Semi generic helper to extract can id's and message names from candb files
    /// </summary>
    public class CanIdImporterHelper
    {
        // use factory from dummy handler

        #region Members

        /// <summary>
        /// The connector
        /// </summary>
        private readonly IBusConnectorImporter connector;

        /// <summary>
        /// All imported can id filter from DB file
        /// </summary>
        private readonly List<CanIdFilterEntry> canIdsFromDbc = new List<CanIdFilterEntry>();

        /// <summary>
        /// Selected protocol type
        /// </summary>
        private ProtocolTypes importedProtocol;

        /// <summary>
        /// Dummy Connector
        /// </summary>
        private readonly DummyBusConnector dummyConnector;

        /// <summary>
        /// File name of imported file
        /// </summary>
        private string candbFileName = string.Empty;

        /// <summary>
        /// Variant of imported file
        /// </summary>
        private string variantName = string.Empty;

        /// <summary>
        /// Factory used to create the model objects
        /// </summary>
        private readonly DummyFactory factory = new DummyFactory();

        /// <summary>
        /// The import handler
        /// </summary>
        private readonly ImportHandler handler = new ImportHandler();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CanIdImporterHelper"/> class.
        /// </summary>
        /// <param name="conn">The connection.</param>
        public CanIdImporterHelper(IBusConnectorImporter conn)
        {
            this.connector = conn;
            // The helper works only on this wrapper model, so imports and SetupModel never write
            // into the real connector's ECU list.
            this.dummyConnector = new DummyBusConnector(this.connector);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the can ids extracted from DBC.
        /// </summary>
        /// <value>
        /// The can ids from DBC.
        /// </value>
        public List<CanIdFilterEntry> CanIdsFromDbc
        {
            get { return this.canIdsFromDbc; }
        }

        /// <summary>
        /// Gets the supported protocols.
        /// </summary>
        /// <value>
        /// The supported protocols.
        /// </value>
        public ProtocolTypes SupportedProtocols
        {
            get { return this.connector.SupportedProtocols; }
        }


        /// <summary>
        /// Setup a model with the given entries.
        /// </summary>
        /// <param name="entries">The entries.</param>
        public void SetupModel(List<CanIdFilterEntry> entries)
        {
            // remove old EcuList
            if (this.dummyConnector.EcuList != null)
            {
                // Any previous model is dropped first, so an empty entry list leaves the helper
                // with no ECU list at all.
                this.dummyConnector.RemoveEcuList(this.dummyConnector.EcuList);
            }

            // With no entries there is nothing to rebuild; the model stays empty and no protocol
            // is chosen.
            if (entries.Count < 1)
            {
                return;
            }

            this.dummyConnector.AddEcuList(this.factory.CreateEcuList());
            // The ECU, file and variant come from the first entry only; all entries are expected
            // to share one file, variant and protocol.
            IEcu ecu = this.factory.CreateEcu(entries[0].ProtocolType);
            // The full path is split into file name and directory, the same two parts
            // ImportViaDialog joins again with a backslash to spot a repeated import.
            ecu.A2LFile = Path.GetFileName(entries[0].FileName);
            ecu.SourcePath = Path.GetDirectoryName(entries[0].FileName);
            ecu.Name = entries[0].VariantName;
            ecu.EcuKey = entries[0].VariantName;
            dummyConnector.EcuList.AddEcu(ecu);

            ICanMsgBasedProtocol canLinProtocol;
            ICanMessageList canMessageList;

            // Set protocol
            switch (entries[0].ProtocolType)
            {
                case ProtocolTypes.FreeRunning:
                    // The field is typed as the derived factory, so this cast always succeeds; it
                    // reaches the overload that takes an ECU rather than the one that takes a
                    // protocol to clone.
                    canLinProtocol = ((DummyCanProtocolsFactory)this.factory).CreateFreeRunningProtocol(ecu);
                    ecu.AddProtocol(canLinProtocol);

                    canMessageList = this.factory.CreateCanMessageList();
                    canLinProtocol.AddCanMsgList(canMessageList);

                    break;
                case ProtocolTypes.LIN:
                    canLinProtocol = this.factory.CreateLinProtocol(ecu);
                    ecu.AddProtocol(canLinProtocol);

                    canMessageList = this.factory.CreateCanMessageList();
                    canLinProtocol.AddCanMsgList(canMessageList);

                    break;
                default:
                    // Only free-running CAN and LIN can be rebuilt; any other protocol in the
                    // saved entries throws here.
                    throw new NotImplementedException();
            }

            // Each entry becomes one message; its ID is taken from StartCanId, and every saved
            // signal name is restored as active.
            foreach (var entry in entries)
            {
                var can = this.factory.CreateCanMessage();
                can.Name = entry.MessageName;
                can.CanID = entry.StartCanId;
                canMessageList.AddCanMsg(can);

                foreach (var signalName in entry.SignalNames)
                {
                    ICanDBSignal sig = this.factory.CreateCanDBSignal();
                    sig.Active = true;
                    sig.Name = signalName;
                    // The signal name doubles as its key, so duplicate names within one message
                    // give duplicate keys.
                    sig.SignalKey = signalName;

                    // Set sampling rate to 1 Hz, rather than zero, to avoid weird errors while instantiating iplots.dll
                    sig.SamplingRate = 1.0;
                    can.AddSignal(sig);
                }
            }
        }

        /// <summary>
        /// Imports the signals from file.
        /// </summary>
        /// <param name="fileToImport">The file to import.</param>
        /// <param name="protocolsToImport">The protocol's to import.</param>
        /// <param name="variant">The variant.</param>
        /// <param name="signalNames">The signal names.</param>
        public void ImportSignalsFromFile(string fileToImport, ProtocolTypes protocolsToImport, string variant, IList<string> signalNames)
        {
            // The sampling rate of 1.0 matches the one SetupModel assigns, keeping imported and
            // rebuilt signals alike.
            this.handler.ImportSignalsFromFile(
                fileToImport, 
                protocolsToImport, 
                variant, 
                signalNames, 
                1.0, 
                this.dummyConnector, 
                this.factory, 
                false, 
                false,
                false);

            // cast to multielements import for DBC
            IImporterInterfaceMultipleElements multiElementsImporter = this.handler.Importer as IImporterInterfaceMultipleElements;
            // A PDX import leaves the helper state untouched, so the previous entries, file and
            // variant stay in place.
            if (multiElementsImporter is PDXImporter.PDXImporter)
            {
                // deprecated import of PDX without dummy connector
                return;
            }

            // No ECU list after the import means nothing was read; all previous results are
            // discarded rather than kept.
            if (this.dummyConnector.EcuList == null)
            {
                this.RemoveAllImportedEntries();
                return;
            }

            this.candbFileName = fileToImport;
            // Only multi-element importers carry a variant; other importers record an empty
            // variant name.
            this.variantName = multiElementsImporter != null ? multiElementsImporter.ElementToImport : string.Empty;
            this.importedProtocol = this.handler.SelectedProtocol;

            // File, variant and protocol must be stored before collecting, because each new entry
            // copies them.
            this.CollectImportedMessageIds();
        }

        /// <summary>
        /// Imports the via dialog.
        /// </summary>
        /// <param name="mainForm">The main form.</param>
        /// <param name="lookAndFeel">The look and feel.</param>
        /// <param name="fileToImport">The file to import.</param>
        /// <param name="error">The error.</param>
        public void ImportViaDialog(Form mainForm, RALVAZADefaultLookAndFeel lookAndFeel, string fileToImport, out string error)
        {
            DialogResult res;
            // Rebuilds the path of the file the importer last read, as directory plus backslash
            // plus file name, to compare with the requested file.
            string processingFile = this.handler.Importer != null && this.handler.Importer.ImportedEcuList.Count > 0 ?
                this.handler.Importer.ImportedEcuList[0].SourcePath + "\\" + this.handler.Importer.ImportedEcuList[0].A2LFile : string.Empty;

            // already processed the same file
            if (this.dummyConnector.EcuList != null && this.dummyConnector.EcuList.GetChildCount() > 0 &&
                fileToImport.Equals(processingFile))
            {
                // Same file already loaded with content: the existing import dialog is reopened
                // instead of parsing the file again.
                res = this.handler.ReOpenImportDialog(mainForm, fileToImport, false, out error);
            }
            else
            {
                res = this.handler.ImportViaDialog(
                     mainForm,
                     lookAndFeel,
                     fileToImport,
                     this.importedProtocol,
                     string.Empty,
                     string.Empty,
                     this.dummyConnector,
                     this.factory,
                     true,
                     out error
                    );
            }

            // cast to multielements import for DBC
            IImporterInterfaceMultipleElements importer = this.handler.Importer as IImporterInterfaceMultipleElements;
            // The PDX check comes before the result switch, so a PDX import returns without
            // setting an error text even on cancel.
            if (importer is PDXImporter.PDXImporter)
            {
                // deprecated import of PDX without dummy connector
                return;
            }

            switch (res)
            {
                case DialogResult.Cancel:
                    error = "User canceled";
                    return;
                case DialogResult.Abort:
                    // An abort keeps any error text the handler already supplied and only fills in
                    // a default when it gave none.
                    if (string.IsNullOrEmpty(error))
                    {
                        error = "Aborted";
                    }

                    return;
                case DialogResult.OK:

                    // no file imported
                    if (this.dummyConnector.EcuList == null)
                    {
                        this.RemoveAllImportedEntries();
                        return;
                    }

                    this.candbFileName = fileToImport;
                    this.variantName = importer != null ? importer.ElementToImport : string.Empty;
                    this.importedProtocol = this.handler.SelectedProtocol;

                    this.CollectImportedMessageIds();

                    break;
                // Any other dialog result leaves the previous entries and file data unchanged.
                default:
                    // simply override GUI
                    return;
            }
        }

        #endregion

        /// <summary>
        /// Removes all imported variables and extracted data of previous import
        /// </summary>
        private void RemoveAllImportedEntries()
        {
            // Resets every piece of import state together, including the wrapper connector, so no
            // stale file or variant survives.
            this.canIdsFromDbc.Clear();
            this.candbFileName = string.Empty;
            this.variantName = string.Empty;
            this.importedProtocol = ProtocolTypes.None;
            this.dummyConnector.Clear();
        }

        /// <summary>
        /// Collects the imported messaging ids.
        /// </summary>
        private void CollectImportedMessageIds()
        {
            // The list is rebuilt from scratch on every collection; callers holding CanIdsFromDbc
            // see it change in place.
            this.canIdsFromDbc.Clear();

            if (this.dummyConnector.EcuList == null)
            {
                return;
            }

            foreach (IEcu ecu in this.dummyConnector.EcuList)
            {
                if (ecu.Protocols == null)
                {
                    continue;
                }

                foreach (IImportedProtocol protocol in ecu.Protocols)
                {
                    // Protocols that are not message based, and those without a message list, are
                    // skipped silently.
                    ICanMsgBasedProtocol canProt = protocol as ICanMsgBasedProtocol;
                    if (canProt == null)
                    {
                        continue;
                    }

                    ICanMessageList msgList = canProt.CanMessageList;
                    if (msgList == null)
                    {
                        continue;
                    }

                    foreach (ICanMessage canMsg in msgList.GetChildList())
                    {
                        // Each entry gets -1 as its first argument and copies the stored file,
                        // variant and the protocol's own type.
                        CanIdFilterEntry entry = new CanIdFilterEntry(-1, canMsg.CanID, canMsg.Name, this.candbFileName, this.variantName, protocol.ProtocolType);

                        foreach (ISignal signal in canMsg.GetSignalList())
                        {
                            // Inactive signals are left out, so a message whose signals are all
                            // inactive yields no entry.
                            if (!signal.Active)
                            {
                                continue;
                            }

                            entry.AddSignalName(signal.Name);
                        }

                        // discard without active signal entries
                        if (entry.SignalNames.Any())
                        {
                            this.canIdsFromDbc.Add(entry);
                        }
                    }
                }
            }
        }
    }
}
