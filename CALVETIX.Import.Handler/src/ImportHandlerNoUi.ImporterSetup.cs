/*
 * Chooses, configures and prepares the importer for one import run, and picks which cluster, ECU
 * variant or transport layer it should read. GetImporter maps the file extension to an importer.
 * For .XML files it also uses the requested protocol and the first 100 lines of the file, via
 * probe methods that prescan candidates and hold back their messages in the shared prescanMessages
 * list until the probe ends. SetupImporter must run first: it sets Importer, BusConnector, Factory
 * and the signal list that every later method reads. After that, SelectElementToImport or the
 * synchronization methods fix the element to import, and ImportAndDetectExistingSignals runs the
 * import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using CALVETIX.Acquisition.Model;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Import.CanDbImporter;
using CALVETIX.Import.DiagnosticImporter;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.LdfImporter;
using CALVETIX.Import.ODXImporter;
using CALVETIX.Import.PDXImporter;
using CALVETIX.Import.UdsAcquisitionXmlImporter;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        #region Methods

        /// <summary>
        /// Matching uses the upper-cased extension, so "net.dbc" becomes ".DBC" and yields a
        /// CanDbImporter. Only ".XML" also looks at protocolToImport and at the file content.
        /// Importers for other extensions are returned uninitialized, while the CanDb XML and UDS
        /// probes return importers that have already been Init'ed and prescanned. An unknown
        /// extension throws NotSupportedException, and an .XML file that no probe accepts throws
        /// ApplicationException.
        /// </summary>
        protected IImporterInterface GetImporter(string fileName, IBusConnectorImporter connector, ProtocolTypes protocolToImport)
        {
            // The hint is raised before the extension is checked, so even an unsupported file
            // reports which file was tried.
            FireErrorMessage(string.Format(Properties.Resources.HINT_IMPORTING_FILE, fileName), MessageType.Info);

            FileInfo fileInfo = new FileInfo(fileName);
            // A file name without an extension gives an empty string here, which falls through to
            // the default branch and throws.
            string extension = fileInfo.Extension.ToUpper();

            switch (extension)
            {
                case ".A2L":
                    return CreateASAP2Importer();
                case ".DBC":
                case ".JBC":
                    return new CanDbImporter.CanDbImporter();
                case ".LDF":
                    return new LdfImporter.LdfImporter();
                case ".ARXML":
                    return new AutosarImporter.AutosarImporter();
                case ".XML":
                    IImporterInterface importer = null;

                    switch (protocolToImport)
                    {
                        // Probes run in a fixed order and the first non-null result wins. A file
                        // containing several markers is therefore claimed by the CanDb XML
                        // importer before the UDS or FIBEX importer.
                        case ProtocolTypes.None:    // The auto-select mode
                        {
                            importer = IsCanDbXmlFile(fileName, connector);
                            if (importer != null) return importer;
                            importer = IsUdsMessenFile(fileName, connector);
                            if (importer != null) return importer;
                            importer = IsFibexFile(fileName, connector);
                            if (importer != null) return importer;

                            throw new ApplicationException(string.Format(Properties.Resources.ERROR_UNABLE_TO_IMPORT_FILE, fileName));
                        }
                        // Same probe order as auto mode, but the UDS probe is skipped.
                        case ProtocolTypes.FreeRunning:
                        {
                            importer = IsCanDbXmlFile(fileName, connector);
                            if (importer != null) return importer;
                            importer = IsFibexFile(fileName, connector);
                            if (importer != null) return importer;

                            throw new ApplicationException(string.Format(Properties.Resources.ERROR_UNABLE_TO_IMPORT_FILE, fileName));
                        }
                        // Only the CanDb XML probe applies; a FIBEX file is rejected in this mode.
                        case ProtocolTypes.XCPonCANFD:
                        {
                            importer = IsCanDbXmlFile(fileName, connector);
                            if (importer != null) return importer;

                            throw new ApplicationException(string.Format(Properties.Resources.ERROR_UNABLE_TO_IMPORT_FILE, fileName));
                        }
                        // UDS and FlexRay are chosen by protocol alone, without looking at the
                        // file content.
                        case ProtocolTypes.UDS:
                        {
                            return new UdsAcquisitionXmlImporter.UdsAcquisitionXmlImporter();
                        }
                        case ProtocolTypes.FlexRay:
                        {
                            return SetupFibexImporter();
                        }
                        case ProtocolTypes.SomeIp:                 // Ethernet
                        {
                            // A SomeIp import still goes through IsFibexFile, so the connector and
                            // marker checks apply, unlike for FlexRay and LIN.
                            importer = IsFibexFile(fileName, connector);
                            if (importer != null) return importer;

                            throw new ApplicationException(string.Format(Properties.Resources.ERROR_UNABLE_TO_IMPORT_FILE, fileName));
                        }
                        // Like FlexRay, LIN gets a FIBEX importer directly, without IsFibexFile's
                        // connector or marker checks.
                        case ProtocolTypes.LIN:
                        {
                            return SetupFibexImporter();
                        }
                        default:
                        {
                            // This branch handles combined flag values by testing each protocol
                            // group with a bitwise AND. For example, FreeRunning|UDS first tries
                            // CanDb XML, then FIBEX because the FreeRunning bit is set, then UDS.
                            // When a group's bits are absent, importer stays null and the
                            // following null check just falls through.
                            if ((protocolToImport & (ProtocolTypes.FreeRunning | ProtocolTypes.XCPonUDP)) > 0) // CAN and XCP-on-IP
                            {
                                // try !!NON!! diagnostic CanDB (.xml)
                                importer = IsCanDbXmlFile(fileName, connector);
                            }
                            if (importer != null) return importer;

                            if ((protocolToImport & (ProtocolTypes.FlexRay | ProtocolTypes.LIN
                                | ProtocolTypes.FreeRunning | ProtocolTypes.SomeIp)) > 0) // CAN FlexRay Lin Ethernet
                            {
                                importer = IsFibexFile(fileName, connector);
                            }
                            if (importer != null) return importer;

                            if ((protocolToImport & ProtocolTypes.UDS) > 0) // IP Protocol
                            {
                                importer = IsUdsMessenFile(fileName, connector);
                            }
                            if (importer != null) return importer;

                            throw new ApplicationException(string.Format(Properties.Resources.ERROR_UNABLE_TO_IMPORT_FILE, fileName));
                        }
                    }
                    break;
                case ".PDX":
                {
                    // For .PDX, this acquisition path yields UdsAcquisitionPdxImporter, whereas
                    // GetDiagnosticImporter maps the same extension to PDXImporter. File
                    // validation follows the handler's TraceLogging flag.
                    return new UdsAcquisitionPdxImporter { ValidateFile = TraceLogging };
                }
                case ".ODX":
                    return new ODXImporter.ODXImporter();
                default:
                    throw new NotSupportedException($"Import of files with extension {extension} not supported");
            }
        }

        /// <summary>
        /// The method is static, so a FIBEX importer can be built without a handler instance. The
        /// maximum array signal size comes from the import dialog settings with "200" as the
        /// default value.
        /// </summary>
        public static FibexImporter.FibexImporter SetupFibexImporter()
        {
            var maxArraySignalSize = ApplicationSettings.GetEntry(GROUP_NAME_IMPORT_DIALOG_SETTINGS, NODE_NAME_MAX_ARRAY_SIGNAL_SIZE, "200");

            // A setting that does not parse as an integer, such as "abc", falls back to 200. Any
            // integer that does parse is passed on unchanged.
            if (!int.TryParse(maxArraySignalSize, out var maxArraySize))
            {
                maxArraySize = 200;
            }

            return new FibexImporter.FibexImporter { MaxImportableArraySize = maxArraySize };
        }

        /// <summary>
        /// The importer takes the handler's current EcuNameFormat and DontMapCharacteristics values
        /// at the moment it is created.
        /// </summary>
        private IImporterInterface CreateASAP2Importer()
        {
            return new ASAP2Importer.ASAP2Importer { EcuNameFormat = EcuNameFormat, DontMapCharacteristics = DontMapCharacteristics };
        }

        /// <summary>
        /// Diagnostic files are chosen by extension alone, with no protocol or content check: .IDF
        /// gives DiagnosticImporter and .PDX gives PDXImporter. Any other extension throws
        /// NotSupportedException.
        /// </summary>
        protected IImporterInterface GetDiagnosticImporter(string fileName, IBusConnectorImporter connector, ProtocolTypes protocolToImport)
        {
            FireErrorMessage(string.Format(Properties.Resources.HINT_IMPORTING_FILE, fileName), MessageType.Info);

            FileInfo fileInfo = new FileInfo(fileName);
            string extension = fileInfo.Extension.ToUpper();

            switch (extension)
            {
                case ".IDF":
                    return new DiagnosticImporter.DiagnosticImporter();
                case ".PDX":
                    {
                        return new PDXImporter.PDXImporter { ValidateFile = TraceLogging };
                    }
                default:
                    throw new NotSupportedException($"Import of diagnostic files with extension {extension} not supported");
            }
        }

        /// <summary>
        /// Returns a prescanned UDS acquisition XML importer, or null when the connector lacks
        /// UDS, the marker is absent in the first 100 lines, or prescan throws an
        /// ApplicationException.
        /// </summary>
        private IImporterInterface IsUdsMessenFile(string fileName, IBusConnectorImporter connector)
        {
            // Cheap rejections come before any disk access; a connector without the UDS bit never
            // opens the file.
            if ((connector.SupportedProtocols & ProtocolTypes.UDS) == 0) return null;

            // The marker is searched case-insensitively in at most the first 100 lines.
            if (!DetectIdentificationString(fileName, "<IPEmotionXmlFile")) return null;

            // Für Abfrage, ob es sich tatsächlich um MessenDatei handelt
            IImporterInterface newImporter = new UdsAcquisitionXmlImporter.UdsAcquisitionXmlImporter();
            // The marker alone does not decide the result; a successful Init and PrescanFile does.
            // Init gets no connector and no signal list, so only the file itself is checked. Only
            // ApplicationException means "not this type"; any other exception propagates to the
            // caller.
            try
            {
                // Keine Errorhandler, da die Infos gesammelt werden sollen, zB vollständig geladen oder Error beim Prüfen
                newImporter.ErrorMessageHandler += newImporter_ErrorMessageHandler;
                // Hooking the progress handler lets the start and stop of the prescan be reported
                // while it runs.
                newImporter.ProgressHandler += ImporterProgressHandler; // Start/Stop Prescan

                newImporter.Init(fileName, null, null);

                newImporter.PrescanFile();

                // The return value is fixed before the finally block runs. The finally block still
                // unhooks both handlers and replays the messages, so the returned importer has no
                // handlers from this probe attached.
                return newImporter;
            }
            catch (ApplicationException)
            {
                // Message fehlermeldungen enthalten
                newImporter.ErrorMessageHandler -= newImporter_ErrorMessageHandler;
                newImporter.ProgressHandler -= ImporterProgressHandler;
                // Setting the variable to null keeps the finally block from unsubscribing a second
                // time.
                newImporter = null;
            }
            finally
            {
                if (newImporter != null)
                {
                    newImporter.ErrorMessageHandler -= newImporter_ErrorMessageHandler;
                    newImporter.ProgressHandler -= ImporterProgressHandler; // Start/Stop Prescan
                }

                // gibt nun Fehlermeldungen in gewünschter Reihenfolge aus
                foreach (MessageEventArgs message in prescanMessages)
                {
                    // Buffered messages are replayed through the normal handler in their arrival
                    // order, whether the prescan succeeded or failed.
                    ImporterErrorMessageHandler(this, message);
                }

                // prescanMessages is shared by all probes. Without this clear, a later probe in
                // GetImporter would replay this probe's messages again.
                prescanMessages.Clear();
            }

            // no error message -> wrong type
            return null;
        }

        /// <summary>
        /// Follows the same probe pattern as IsUdsMessenFile, but looks for the "&lt;Network"
        /// marker and uses CanDbXmlImporter. Connectors supporting FreeRunning, XCPonCANFD or
        /// XCPonUDP pass the first check.
        /// </summary>
        private IImporterInterface IsCanDbXmlFile(string fileName, IBusConnectorImporter connector)
        {
            if ((connector.SupportedProtocols & ProtocolTypes.FreeRunning) == 0
                && (connector.SupportedProtocols & ProtocolTypes.XCPonCANFD) == 0
                && (connector.SupportedProtocols & (ProtocolTypes.XCPonCANFD)) == 0
                && (connector.SupportedProtocols & (ProtocolTypes.XCPonCANFD)) == 0
                && (connector.SupportedProtocols & ProtocolTypes.XCPonUDP) == 0) return null;

            if (!DetectIdentificationString(fileName, "<Network")) return null;

            IImporterInterface newImporter = new CanDbImporter.CanDbXmlImporter();

            try
            {
                // Keine Errorhandler, da die Infos gesammelt werden sollen, zB vollständig geladen oder Error beim Prüfen
                newImporter.ErrorMessageHandler += newImporter_ErrorMessageHandler;
                newImporter.ProgressHandler += ImporterProgressHandler; // Start/Stop Prescan

                // Unlike the UDS probe, the connector is passed to Init here, so the prescan runs
                // against it.
                newImporter.Init(fileName, connector, null);

                newImporter.PrescanFile();

                // When this succeeds, the importer is already initialized; SetupImporter later
                // calls Init on it again, this time with the signal list.
                return newImporter;
            }
            catch (ApplicationException)
            {
                // Message fehlermeldungen enthalten
                newImporter.ErrorMessageHandler -= newImporter_ErrorMessageHandler;
                newImporter.ProgressHandler -= ImporterProgressHandler;
                // Nulling the variable marks the probe as failed, so the finally block skips the
                // second unsubscribe and the method returns null.
                newImporter = null;
            }
            finally
            {
                if (newImporter != null)
                {
                    newImporter.ErrorMessageHandler -= newImporter_ErrorMessageHandler;
                    newImporter.ProgressHandler -= ImporterProgressHandler; // Start/Stop Prescan
                }

                // gibt nun Fehlermeldungen in gewünschter Reihenfolge aus
                foreach (MessageEventArgs message in prescanMessages)
                {
                    // Messages are replayed here in both the success and failure paths, after the
                    // handlers have been detached.
                    ImporterErrorMessageHandler(this, message);
                }

                prescanMessages.Clear();
            }

            // no error message -> wrong type
            return null;
        }

        /// <summary>
        /// No prescan happens here; the result depends only on connector checks and the marker. The
        /// method returns a fresh, uninitialized FibexImporter from SetupFibexImporter.
        /// </summary>
        private IImporterInterface IsFibexFile(string fileName, IBusConnectorImporter connector)
        {
            if ((connector.SupportedProtocols & (
                ProtocolTypes.FreeRunning |
                ProtocolTypes.XCPonUDP |
                ProtocolTypes.FlexRay |
                ProtocolTypes.SomeIp)) == 0) return null;

            // Beyond the general check, each connector kind must also support its own protocol. A
            // LIN connector must support XCPonUDP here.
            if (connector is IFlexRayConnectorImporter)
            {
                if ((connector.SupportedProtocols & ProtocolTypes.FlexRay) == 0) return null;
            }
            else if (connector is ILinConnector)
            {
                if ((connector.SupportedProtocols & ProtocolTypes.XCPonUDP) == 0) return null;
            }
            else if (connector is ICanConnector)
            {
                if ((connector.SupportedProtocols & ProtocolTypes.FreeRunning) == 0) return null;
            }
            else if (connector is IEthConnector)
            {
                if ((connector.SupportedProtocols & ProtocolTypes.SomeIp) == 0) return null;
            }

            // A connector that matches none of the four kinds above is judged only by the general
            // protocol check before this marker test.
            if (!DetectIdentificationString(fileName, "<fx:FIBEX")) return null;

            return SetupFibexImporter();
        }

        private bool DetectIdentificationString(string fileName, string identificationString)
        {
            StreamReader streamReader = new StreamReader(fileName);
            try
            {
                int i = 0;
                while (!streamReader.EndOfStream && i < 100)
                {
                    string line = streamReader.ReadLine();

                    if (line.IndexOf(identificationString, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return true;
                    }

                    i++;
                }
            }
            finally
            {
                // The finally block closes the reader both on the early true return and when
                // ReadLine throws.
                streamReader.Close();
            }

            return false;
        }

        /// <summary>
        /// Collects messages instead of forwarding them, so the probes can replay them in order
        /// once the prescan has finished.
        /// </summary>
        private void newImporter_ErrorMessageHandler(object sender, MessageEventArgs e)
        {
            prescanMessages.Add(e);
        }

        /// <summary>
        /// Runs the import on the current Importer, then fills a new list through
        /// DetectExistingSignals. Before the import, the protocol-specific fake-XCP flag may be set
        /// on the importer.
        /// </summary>
        private List<IImportDialogSignal> ImportAndDetectExistingSignals(ProtocolTypes protocolToImport)
        {
            // For XCPonCAN the ASAP2 importer is told to import a fake XCP protocol before Import
            // runs; other importers are not affected.
            if (protocolToImport == ProtocolTypes.XCPonCAN) SetImportFakeXcpProtocol();

            Importer.Import(protocolToImport);

            List<IImportDialogSignal> existingSignals = new List<IImportDialogSignal>();

            // ChangeProtocolType is reset to false on every import, before existing signals are
            // detected.
            ChangeProtocolType = false;
            DetectExistingSignals(existingSignals, protocolToImport, false);

            return existingSignals;
        }

        /// <summary>
        /// Has an effect only when Importer is an ASAP2Importer; for any other importer it does
        /// nothing. The flag stays set on that importer instance afterwards.
        /// </summary>
        private void SetImportFakeXcpProtocol()
        {
            if (Importer is ASAP2Importer.ASAP2Importer)
                ((ASAP2Importer.ASAP2Importer)Importer).ImportFakeXcpProtokoll = true;
        }

        /// <summary>
        /// Returns false when the importer offers no protocols at all. A requested value of None,
        /// which is auto mode, is then accepted as it is. Any other request is narrowed in place
        /// through ref to what the importer offers. For example, FreeRunning|UDS against an
        /// importer offering only UDS becomes UDS and returns true, while a request with no overlap
        /// becomes None and returns false.
        /// </summary>
        private bool CheckIfProtocolExists(ref ProtocolTypes protocolToImport)
        {
            ProtocolTypes supportedImportTypes = Importer.AvailableProtocols;

            if (supportedImportTypes == ProtocolTypes.None)
            {
                return false;
            }

            if (protocolToImport != ProtocolTypes.None)
            {
                if ((protocolToImport == ProtocolTypes.XCPonCANFD) && ((supportedImportTypes & ProtocolTypes.XCPonCANFD) > 0)
                    && ((BusConnector.SupportedProtocols & ProtocolTypes.XCPonCANFD) > 0))
                {
                    supportedImportTypes |= ProtocolTypes.XCPonCANFD;
                }

                // Check, if the selected import protocol is supported by the Importer
                protocolToImport &= supportedImportTypes;
                if (protocolToImport == ProtocolTypes.None)
                {
                    return false;
                }
            }

            return true;
        }

        private void SetupImporter(string fileName, ProtocolTypes protocolToImport, IBusConnectorImporter connector, IAcquisitionFactory destFactory)
        {
            // Diagnostic mode is decided by whether the destination factory can create a
            // diagnostic job parameter signal.
            bool importingDiagnosticSignals = destFactory.CreateDiagnosticJobParameterSignal() != null;

            signalList = new ImportedSignalList(connector, importingDiagnosticSignals);
            BusConnector = connector;
            // BusConnector and Factory must be set before GetImporter runs, because the probes and
            // all later methods read these fields.
            Factory = destFactory;

            Importer = GetImporter(fileName, connector, protocolToImport);
            // The connector's protocol flags are captured after the importer has been chosen.
            supportedProtocols = BusConnector.SupportedProtocols;
            Importer.Init(fileName, BusConnector, signalList);
            // Subscribed after Init, so from here on messages go straight to
            // ImporterErrorMessageHandler rather than into the prescan buffer.
            Importer.ErrorMessageHandler += ImporterErrorMessageHandler;
        } //SetupImporter

        /// <summary>
        /// Only importers that implement IImporterInterfaceMultipleElements are affected; for
        /// others the method returns without changes. Zero elements throws. With more than one
        /// element a variant name is required and must match, with a short-name fallback for PDX. A
        /// single element is taken unless a different, non-empty name was given.
        /// </summary>
        private void SelectElementToImport(string fileName, string variantName)
        {
            IImporterInterfaceMultipleElements importerHelper = Importer as IImporterInterfaceMultipleElements;

            if (importerHelper != null)
            {
                // Only the AUTOSAR, PDX, FIBEX and LDF importers are handled; any other
                // multi-element importer throws NotImplementedException.
                if (!(importerHelper is AutosarImporter.AutosarImporter)
                    && !(importerHelper is PDXImporter.PDXImporter)
                    && !(importerHelper is FibexImporter.FibexImporter)
                    && !(importerHelper is LdfImporter.LdfImporter))
                    throw new NotImplementedException();

                if (importerHelper.ImportableElements.Count < 1)
                {
                    if (importerHelper is AutosarImporter.AutosarImporter)
                        throw new ApplicationException(string.Format(Properties.Resources.ERROR_NO_CLUSTER_FOUND_IN_FILE, fileName));

                    if (importerHelper is PDXImporter.PDXImporter)
                        throw new ApplicationException(string.Format(Properties.Resources.ERROR_NO_ECU_VARIANT_FOUND_IN_FILE, fileName));

                    // FIBEX and LDF reuse the AUTOSAR message text, with "AUTOSAR" replaced by
                    // "FIBEX".
                    throw new ApplicationException(string.Format(Properties.Resources.
                                                    ERROR_NO_CLUSTER_FOUND_IN_FILE.Replace("AUTOSAR", "FIBEX"), fileName));
                }
                if (importerHelper.ImportableElements.Count > 1)
                {
                    // No variant defined -> assume a problem
                    if (string.IsNullOrEmpty(variantName))
                    {
                        // Builds the list for the error text, each name quoted and followed by
                        // CRLF; for example, clusters C1 and C2 give "\"C1\"\r\n\"C2\"\r\n".
                        string availableVariants = string.Empty;
                        foreach (string variant in importerHelper.ImportableElements)
                        {
                            availableVariants += "\"" + variant + "\"" + "\r\n";
                        }

                        if (importerHelper is AutosarImporter.AutosarImporter)
                            throw new ApplicationException(string.Format(Properties.Resources.ERROR_CLUSTER_NOT_SPECIFIED, fileName, availableVariants));

                        if (importerHelper is PDXImporter.PDXImporter)
                            throw new ApplicationException(string.Format(Properties.Resources.ERROR_ECU_VARIANT_NOT_SPECIFIED, fileName, availableVariants));

                        if (importerHelper is FibexImporter.FibexImporter || importerHelper is LdfImporter.LdfImporter)
                            throw new ApplicationException(
                                    string.Format(Properties.Resources.ERROR_CLUSTER_NOT_SPECIFIED.Replace("AUTOSAR", "FIBEX"),
                                                  fileName, availableVariants));
                    }

                    // try to find the given variant (Cluster or EcuVariant)
                    foreach (string element in importerHelper.ImportableElements)
                    {
                        // string.Equals compares ordinally and is case-sensitive, so "cluster1"
                        // does not select "Cluster1".
                        if (variantName.Equals(element))
                        {
                            importerHelper.ElementToImport = variantName;
                            return;
                        }
                    }

                    // PDX element names may carry extra text after " | ", so FindEcuVariantFromPdx
                    // retries the match on the short-name part only.
                    if (importerHelper is PDXImporter.PDXImporter && FindEcuVariantFromPdx(importerHelper as PDXImporter.PDXImporter, variantName))
                    {
                        return;
                    }

                    // not found -> hope and .... and assume a problem
                    if (importerHelper is AutosarImporter.AutosarImporter)
                        throw new ApplicationException(string.Format(Properties.Resources.ERROR_CLUSTER_NOT_FOUND, fileName, variantName));

                    if (importerHelper is PDXImporter.PDXImporter)
                        throw new ApplicationException(string.Format(Properties.Resources.ERROR_ECU_VARIANT_NOT_FOUND, fileName, variantName));

                    if (importerHelper is FibexImporter.FibexImporter || importerHelper is LdfImporter.LdfImporter)
                        throw new ApplicationException(string.Format(Properties.Resources.
                                                        ERROR_CLUSTER_NOT_FOUND.Replace("AUTOSAR", "FIBEX"), fileName, variantName));
                }
                else
                {
                    // Ok, only one -> lukewarm -> compare with given variant and hope that name is correct
                    if (!string.IsNullOrEmpty(variantName) && !variantName.Equals(importerHelper.ImportableElements[0]))
                    {
                        // For PDX, the short-name match is attempted before the mismatch is
                        // reported as an error.
                        if (importerHelper is PDXImporter.PDXImporter)
                            if (FindEcuVariantFromPdx(importerHelper as PDXImporter.PDXImporter, variantName))
                            {
                                return;
                            }

                        // different name, even that we have only one -> assume a problem
                        if (importerHelper is AutosarImporter.AutosarImporter)
                            throw new ApplicationException(string.Format(Properties.Resources.ERROR_CLUSTER_NOT_FOUND, fileName, variantName));
                        if (importerHelper is PDXImporter.PDXImporter)
                            throw new ApplicationException(string.Format(Properties.Resources.ERROR_CLUSTER_NOT_FOUND, fileName, variantName));
                        if (importerHelper is FibexImporter.FibexImporter)
                            throw new ApplicationException(string.Format(Properties.Resources.
                                                            ERROR_CLUSTER_NOT_FOUND.Replace("AUTOSAR", "FIBEX"), fileName, variantName));
                    }

                    // finally the one and only, so we are happy....
                    importerHelper.ElementToImport = importerHelper.ImportableElements[0];
                }
            }
        }

        /// <summary>
        /// The returned stream holds the text encoded by StreamWriter's default UTF-8 encoding. The
        /// writer is flushed but not disposed, because disposing it would also close the stream.
        /// The position is reset to 0 so the caller can read from the start, and the caller owns
        /// the stream.
        /// </summary>
        private static Stream GenerateStreamFromString(string s)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Maps each transport-layer name to a protocol display name. The display names are filled
        /// in only when the importer offers both XCPonCAN and XCPonCANFD and one of them is
        /// selected; otherwise every value is empty. When the selected protocol has no layers,
        /// CANFD borrows the CAN layers, UDP borrows TCP and TCP borrows UDP.
        /// </summary>
        protected Dictionary<string, string> GetImportableTransportLayerNames(ASAP2Importer.ASAP2Importer a2lImporter)
        {
            List<string> names = a2lImporter.GetImportableElements(SelectedProtocol);

            Dictionary<string, string> namesWithProtocolType = new Dictionary<string, string>();

            if (SelectedProtocol == ProtocolTypes.XCPonCAN || SelectedProtocol == ProtocolTypes.XCPonCANFD)
            {
                // check if we have CAN and CAN FD layers
                if ((Importer.AvailableProtocols & (ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD))
                                                == (ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonCANFD))
                {
                    string protocolName = new EProtocolToString(SelectedProtocol).ToString();

                    foreach (var transportLayer in names)
                        namesWithProtocolType.Add(transportLayer, protocolName);

                    // The other member of the CAN pair; for example, a selected XCPonCAN makes
                    // XCPonCANFD the second protocol.
                    ProtocolTypes secondProt = SelectedProtocol == ProtocolTypes.XCPonCAN ? ProtocolTypes.XCPonCANFD : ProtocolTypes.XCPonCAN;

                    List<string> secondNames = a2lImporter.GetImportableElements(secondProt);
                    protocolName = new EProtocolToString(secondProt).ToString();
                    // second list can contain names of the first list !
                    foreach (var transportLayer in secondNames)
                        if (!namesWithProtocolType.ContainsKey(transportLayer))
                            namesWithProtocolType.Add(transportLayer, protocolName);

                    return namesWithProtocolType;
                }
            }

            if ((names == null || names.Count < 1)
                && SelectedProtocol == ProtocolTypes.XCPonCANFD)
            {
                // Borrowing works in four steps: collect the other protocol's instances, copy them
                // across, clear earlier selections, then query again for the selected protocol.
                a2lImporter.CollectTransportLayerInstanceNames(ProtocolTypes.XCPonCAN);
                a2lImporter.UseXcpOnCanTransportLayerInstancesForXcpOnCanFd();

                a2lImporter.ClearSelectedLayerNames();
                names = a2lImporter.GetImportableElements(SelectedProtocol);
            }

            if ((names == null || names.Count < 1)
                && SelectedProtocol == ProtocolTypes.XCPonUDP)
            {
                a2lImporter.CollectTransportLayerInstanceNames(ProtocolTypes.XCPonTCP);
                a2lImporter.UseXcpOnTcpTransportLayerInstancesForXcpOnUdp();

                a2lImporter.ClearSelectedLayerNames();
                names = a2lImporter.GetImportableElements(SelectedProtocol);
            }

            if ((names == null || names.Count < 1)
                && SelectedProtocol == ProtocolTypes.XCPonTCP)
            {
                a2lImporter.CollectTransportLayerInstanceNames(ProtocolTypes.XCPonUDP);
                a2lImporter.UseXcpOnUdpTransportLayerInstancesForXcpOnTcp();

                a2lImporter.ClearSelectedLayerNames();
                names = a2lImporter.GetImportableElements(SelectedProtocol);
            }


            // Dictionary.Add throws ArgumentException if the importer returns the same name twice.
            if (names != null)
                foreach (var transportLayer in names)
                    namesWithProtocolType.Add(transportLayer, string.Empty);

            return namesWithProtocolType;
        }

        /// <summary>
        /// Returns true on every path that does not throw; its only effect is to preselect a
        /// transport-layer name on an ASAP2 importer. The ECU is found by comparing its A2LFile
        /// with the old file's name, without the directory, using case-sensitive equality.
        /// </summary>
        protected virtual bool DetectTransportLayerForSynchronization(string oldFileName, ProtocolTypes protocols)
        {
            // Transportlayer only for XCPonCAN, XCPonCANFD, XCPonTCP, XCPonUDP
            if (!(Importer is ASAP2Importer.ASAP2Importer)) return true;

            if ((protocols & (ProtocolTypes.XCPonCAN |
                              ProtocolTypes.XCPonCANFD |
                              ProtocolTypes.XCPonTCP |
                              ProtocolTypes.XCPonUDP)) == 0) return true;

            IEcu ecu = null;

            if (BusConnector.EcuList == null) return true;

            foreach (IEcu availableEcu in BusConnector.EcuList)
            {
                if (availableEcu.A2LFile == Path.GetFileName(oldFileName))
                {
                    ecu = availableEcu;
                    break;
                }
            }

            // remove preselected layers for the case we re-import another file
            ((ASAP2Importer.ASAP2Importer)Importer).ClearSelectedLayerNames();

            if (ecu == null) return true;

            // Only the first protocol that has an XCP transport layer is used, because of the
            // break below.
            foreach (IProtocol protocol in ecu.Protocols)
            {
                IXcpProtocolTransLayer xcpProt = protocol as IXcpProtocolTransLayer;
                if (xcpProt != null)
                {
                    ProtocolTypes prot = ProtocolInterface2ProtocolType(protocol);
                    ((ASAP2Importer.ASAP2Importer)Importer).CollectTransportLayerInstanceNames(prot);

                    // An empty layer name combined with a TransportLayerVersion below 258 aborts
                    // with an ApplicationException; a non-empty name is always taken.
                    if (string.IsNullOrEmpty(xcpProt.TransportLayerName)
                            && xcpProt.TransportLayerVersion < 258)
                    {
                        throw new ApplicationException(
                            Properties.Resources.PROGRESS_TEXT_SYNCHRONIZING_SIGNALS);
                    }

                    ((ASAP2Importer.ASAP2Importer)Importer).SetSelectedLayerName(prot, xcpProt.TransportLayerName);
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// ASAP2 importers return true at once, because their transport layers are handled by
        /// DetectTransportLayerForSynchronization. The method returns false when there are no
        /// importable elements or no ECU list. On success, ElementToImport is set to a variant that
        /// matches an ECU taken from the old file.
        /// </summary>
        protected bool DetectEcuForSynchronization(string oldFileName)
        {
            IEcu previousEcu = null;

            if (Importer is ASAP2Importer.ASAP2Importer) return true;

            IImporterInterfaceMultipleElements importerMultipleElements = Importer as IImporterInterfaceMultipleElements;

            if (importerMultipleElements == null ||
                importerMultipleElements.ImportableElements == null
                || importerMultipleElements.ImportableElements.Count < 1)
                return false;

            if (BusConnector.EcuList == null) return false;

            // Search for all ECU's that are only for one Diagnostic file (all!!!!)
            List<IEcu> possibleSynchronizedDiagnosticEcus = new List<IEcu>();
            // An ECU qualifies when its first protocol is not a diagnostic container with a unit
            // and its A2LFile equals the old file's name. Protocols[0] is read directly, so each
            // listed ECU is expected to have at least one protocol.
            foreach (IEcu ecu in BusConnector.EcuList)
            {
                IDiagnosticUnitContainer diagnosticContainer = ecu.Protocols[0] as IDiagnosticUnitContainer;
                if (diagnosticContainer == null || diagnosticContainer.DiagnosticUnit == null)
                {
                    if (ecu.A2LFile == Path.GetFileName(oldFileName))
                    {
                        possibleSynchronizedDiagnosticEcus.Add(ecu);
                    }
                }
            }

            if (possibleSynchronizedDiagnosticEcus.Count < 1) return false;

            // A FIBEX file with a single cluster is accepted when any of its ECU short names
            // equals a candidate's EcuKey.
            FibexImporter.FibexImporter fibexImporter = importerMultipleElements as FibexImporter.FibexImporter;
            if (fibexImporter != null)
            {
                if (fibexImporter.ImportableElements.Count == 1)
                {
                    bool foundEcu = false;

                    foreach (var testEcu in fibexImporter.Ecus)
                    {
                        if (possibleSynchronizedDiagnosticEcus.FindIndex(o => o.EcuKey.Equals(testEcu.ShortName)) >= 0)
                        {
                            foundEcu = true;
                            break;
                        }
                    }

                    if (foundEcu)
                    {
                        importerMultipleElements.ElementToImport = importerMultipleElements.ImportableElements[0];
                        return true;
                    }
                }
            }

            // Same single-cluster short-name test as for FIBEX, applied to AUTOSAR files.
            AutosarImporter.AutosarImporter autosarImporter = importerMultipleElements as AutosarImporter.AutosarImporter;
            if (autosarImporter != null)
            {
                if (autosarImporter.ImportableElements.Count == 1)
                {
                    bool foundEcu = false;
                    foreach (var testEcu in autosarImporter.Ecus)
                    {
                        if (possibleSynchronizedDiagnosticEcus.FindIndex(o => o.EcuKey.Equals(testEcu.ShortName)) >= 0)
                        {
                            foundEcu = true;
                            break;
                        }
                    }

                    if (foundEcu)
                    {
                        importerMultipleElements.ElementToImport = importerMultipleElements.ImportableElements[0];
                        return true;
                    }
                }
            }

            // Ok, we found only one previously opened ECU-Variant file. Let's assume that this is the one that should be synchronized.
            if (possibleSynchronizedDiagnosticEcus.Count == 1)
            {
                previousEcu = possibleSynchronizedDiagnosticEcus[0];
                // An exact key match wins first; then a PDX short-name match; then, if the new
                // file has only one variant, that variant.
                if (importerMultipleElements.ImportableElements.Contains(previousEcu.EcuKey))
                {
                    importerMultipleElements.ElementToImport = previousEcu.EcuKey;
                    return true;
                }

                if (importerMultipleElements is PDXImporter.PDXImporter &&
                    FindEcuVariantFromPdx((importerMultipleElements as PDXImporter.PDXImporter), previousEcu.EcuKey))
                    return true;

                // final check. Has the new file only one ECU-variant, so synchronize with this one.
                if (importerMultipleElements.ImportableElements.Count == 1)
                {
                    importerMultipleElements.ElementToImport = importerMultipleElements.ImportableElements[0];
                    // remind that the ECU is the new one so it can synchronize signals even when more than one files are available
                    previousEcu.EcuKey = importerMultipleElements.ElementToImport;
                    return true;
                }

                return false;
            }

            // Special PDX behaviour
            foreach (var ecu in possibleSynchronizedDiagnosticEcus)
            {
                // With several candidates, they are tried in EcuList order and the first exact or
                // PDX short-name match wins. Candidates with an empty key are skipped only for the
                // exact match.
                if (!string.IsNullOrEmpty(ecu.EcuKey)
                    && importerMultipleElements.ImportableElements.Contains(ecu.EcuKey))
                {
                    importerMultipleElements.ElementToImport = ecu.EcuKey;
                    return true;
                }
                if (importerMultipleElements is PDXImporter.PDXImporter &&
                     FindEcuVariantFromPdx(importerMultipleElements as PDXImporter.PDXImporter, ecu.EcuKey))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a map from short name to full element text and selects the full text when ecuKey
        /// matches a short name. An element that splits on " | " into exactly two parts uses the
        /// first part, so "DA1: 0x702 | 0x742" is keyed as "DA1: 0x702". Any other element is keyed
        /// by its full text.
        /// </summary>
        private bool FindEcuVariantFromPdx(PDXImporter.PDXImporter pdxImporter, string ecuKey)
        {
            Dictionary<string, string> ecuVariants = new Dictionary<string, string>();

            foreach (string element in pdxImporter.ImportableElements)
            {
                string shortName = element;
                string[] entries = element.Split(new string[] { " | " }, StringSplitOptions.RemoveEmptyEntries);
                if (entries.Length == 2) //Eg.DA1: 0x702 | 0x742
                {
                    shortName = entries[0];
                }
                // When two elements share a short name, the first one is kept, so it is the one
                // selected.
                if (!ecuVariants.ContainsKey(shortName))
                {
                    ecuVariants.Add(shortName, element);
                }
            }
            // The lookup uses the dictionary's default comparer, which is case-sensitive.
            if (ecuVariants.ContainsKey(ecuKey))
            {
                pdxImporter.ElementToImport = ecuVariants[ecuKey];
                return true;
            }

            return false;
        }

        #endregion
    }
}
