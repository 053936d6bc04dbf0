using CALVETIX.Acquisition.Model;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        // [DESAT-2141]
        /**
         * @brief Prepare the signals from the actual xml file to be synchronized with the BusConnector.
         *
         * @param oldFileName The name of the actual file. Used to identify the ecu and the protocol.
         * @param protocols The protocol to synchronize with.
         * @param missingSignals The signals that cannot be synchronized from the file.
         * @param missingSignalsString A string listing the signal names of the signals that cannot be synchronized.
         * @param signalsMoved The signals which were not found by their name but by their name in the opposite argument.
         * @return The imported signals to synchronize.
         */
        protected List<IImportDialogSignal> PrepareSynchronizeSignalsFromFile(string oldFileName, out List<ISignal> missingSignals, out string missingSignalsString,
            Dictionary<ISignal, ISignal> signalsMoved, ProtocolTypes protocols)
        {
            // The transport layer must be known before importing; a false result means the user
            // cancelled.
            if (!DetectTransportLayerForSynchronization(oldFileName, protocols))
            {
                throw new ApplicationException(Properties.Resources.ERROR_SYNCHRONIZATION_CANCELLED_BY_USER);
            }

            // Switch to chosen protocol if possible and import it alone.
            switch (protocols)
            {
                case ProtocolTypes.Pdu:
                case ProtocolTypes.XCPonFlexRay:
                case ProtocolTypes.DltTcp:
                case ProtocolTypes.FlexRay:
                case ProtocolTypes.DltUdp:
                    Importer.Import(protocols);
                    break;
                default:
                    if (ChangeProtocolType)
                    {
                        // Only when the file offers both CCP and CCP over LIN can the import
                        // switch to the other layer type; otherwise it falls through to the normal
                        // handling below.
                        if ((protocols == ProtocolTypes.CCP || protocols == ProtocolTypes.XCPonCAN) &&
                            ((Importer.AvailableProtocols & (ProtocolTypes.CCP | ProtocolTypes.XCPonCAN)) == (ProtocolTypes.CCP | ProtocolTypes.XCPonCAN)))
                        {
                            /* Origin import might have failed, because the intended layer was not available.
                             * Synchronize with the other layer type. */
                            Importer.Import(protocols);
                            break;
                        }
                    }
                    if (protocols == ProtocolTypes.LIN)
                    {
                        AutosarImporter.AutosarImporter xcpOverLinImporter = this.Importer as AutosarImporter.AutosarImporter;
                        if (xcpOverLinImporter != null)
                        {
                            IParamObjectList linProtocolParamObjectList = BusConnector.GetChildListWithType(typeof(ILinProtocol), true);
                            ILinProtocol stupidLinProtocol = null;
                            // With a single LIN protocol it is used directly; with several, the
                            // one whose ECU file name ends the old file name is taken, and the
                            // first match wins.
                            if (linProtocolParamObjectList.Count == 1)
                            {
                                stupidLinProtocol = (ILinProtocol)linProtocolParamObjectList[0];
                            }
                            else if (linProtocolParamObjectList.Count > 1)
                            {
                                foreach (ILinProtocol linProtocol in linProtocolParamObjectList)
                                {
                                    if (oldFileName.EndsWith(((IEcu)linProtocol.Parent).A2LFile))
                                    {
                                        stupidLinProtocol = linProtocol;
                                        break;
                                    }
                                }
                            }
                            if (stupidLinProtocol != null)
                            {
                                xcpOverLinImporter.ScheduleTableToImport = stupidLinProtocol.ScheduleTableName;
                            }
                            else
                            {
                                // Without a matching LIN protocol the schedule table is cleared,
                                // so no table from an earlier run is reused.
                                xcpOverLinImporter.ScheduleTableToImport = string.Empty;
                            }
                        }
                        Importer.Import(protocols);
                    }
                    else
                    {
                        if (protocols == ProtocolTypes.XCPonCANFD)
                        {
                            // Setting this to TRUE shall trigger importing the XCP protocol when having an ASAP2.
                            // There is no other way to determine it later on, because we import the ASAP2 without
                            // this flag FALSE and afterwards we check if we want to synchronize the XCP over CAN signals.
                            // Thus the transport layer is lost already.
                            ASAP2Importer.ASAP2Importer asap2Importer = this.Importer as ASAP2Importer.ASAP2Importer;
                            if (asap2Importer != null)
                            {
                                // The flag must be set before importing, because after an ASAP2
                                // import without it the transport layer can no longer be
                                // determined.
                                asap2Importer.ImportFakeXcpProtokoll = true;
                            }
                        }

                        // Only the protocol selected for synchronization is imported; any other
                        // value imports with None.
                        if (protocols != ProtocolTypes.None && protocols == this.SelectedProtocol)
                        {
                            /* Only import the protocol we want to sync with. Browser uses the same process.*/
                            Importer.Import(protocols);
                        }
                        else
                        {
                            Importer.Import(ProtocolTypes.None);
                        }
                    }
                    break;
            }

            List<IImportDialogSignal> importedSignals = new List<IImportDialogSignal>();
            foreach (IEcu importedEcu in Importer.ImportedEcuList)
            {
                // For a .JBC file the ECU is registered under the matching .dbc name in upper case
                // with no source path, e.g. "c:\\x\\a.jbc" gives "A.dbc".
                if (oldFileName.EndsWith(".JBC", StringComparison.OrdinalIgnoreCase))
                {
                    importedEcu.A2LFile = Path.GetFileName(oldFileName.ToUpper().Replace(".JBC", ".dbc"));
                    importedEcu.SourcePath = string.Empty;
                }
                else
                {
                    importedEcu.A2LFile = Path.GetFileName(oldFileName);
                    importedEcu.SourcePath = Path.GetDirectoryName(oldFileName);
                }
            }
            SetProgressStatus(Properties.Resources.PROGRESS_TEXT_SERCHING_SIGNALS);

            switch (protocols)
            {
                case ProtocolTypes.FreeRunning:
                case ProtocolTypes.UDS:
                case ProtocolTypes.KWPonCAN:
                case ProtocolTypes.UDSonCANFD:
                case ProtocolTypes.CCP:
                case ProtocolTypes.LIN:
                case ProtocolTypes.XCPonCANFD:
                case ProtocolTypes.Pdu:
                case ProtocolTypes.XCPonTCPfx:
                case ProtocolTypes.XCPonUDP:
                case ProtocolTypes.XCPonTCP:
                case ProtocolTypes.J1939:
                case ProtocolTypes.SomeIp:
                case ProtocolTypes.UDSonEthernet:
                case ProtocolTypes.XCPonCAN:
                case ProtocolTypes.GMLan:
                case ProtocolTypes.J1939WithDiagnostic:
                case ProtocolTypes.XCPonFlexRay:
                case ProtocolTypes.FlexRay:
                case ProtocolTypes.DltTcp:
                case ProtocolTypes.DltUdp:
                    missingSignals = DetectExistingSignals(importedSignals, protocols, true, SynchronizeSignalsByName, signalsMoved);
                    break;
                default:
                    // Protocols not listed are matched as None, and no protocol type change may
                    // follow.
                    this.ChangeProtocolType = false;
                    missingSignals = DetectExistingSignals(importedSignals, ProtocolTypes.None, true, SynchronizeSignalsByName, signalsMoved);
                    break;
            }

            missingSignalsString = string.Empty;
            if (missingSignals.Count > 0)  // This is not an error!
            {
                // Missing signals with nothing imported means the file holds none of the expected
                // signals, which is an error.
                if (importedSignals.Count < 1)
                {
                    throw new ApplicationException(Properties.Resources.ERROR_NO_SIGNALS_FOUND_DURING_SYNC);
                }

                StringBuilder missingSignalsBuilder = new StringBuilder();
                for (int i = 0; i < missingSignals.Count; i++)
                {
                    missingSignalsBuilder.Append(", ");
                    missingSignalsBuilder.Append(missingSignals[i].Name);
                }
                // The builder puts ", " before every name, so removing the first two characters
                // leaves a plain list; for A and B the builder holds ", A, B" and the result is
                // "A, B". This only runs when at least one name was appended.
                missingSignalsString = missingSignalsBuilder.ToString().Remove(0, 2);

                bool hasActiveSignals = false;

                foreach (IImportDialogSignal importDialogSignal in importedSignals)
                {
                    if (importDialogSignal.Active)
                    {
                        hasActiveSignals = true;
                        break;
                    }
                }

                // If no imported signal is active, every wanted signal is missing and the
                // synchronization stops.
                if (!hasActiveSignals)
                {
                    throw new ApplicationException(string.Format(Properties.Resources.ERROR_SIGNALS_NOT_FOUND_DURING_SYNC, missingSignalsString));
                }
            }

            // At least one progress step is kept, so small imports still give a valid maximum.
            SetProgressMaximum(Math.Max(importedSignals.Count / SIGNALS_PER_PROGRESS_STEP_TRANSFER, 1));
            if (importedSignals.Count > 0 &&
                importedSignals[0].Protocol is IFreeRunningProtocol &&
                ((IFreeRunningProtocol)importedSignals[0].Protocol).IsJ1939)
            {
                // as of DESAT-1680 J1939 streams from DBC need to be masked out with 0xFF00FF.
                foreach (ImportedCanDbSignal importedSignal in importedSignals)
                {
                    ImportedCanMessage parentMessage = importedSignal.Parent as ImportedCanMessage;
                    uint maskedCanId = importedSignal.CanID;
                    // J1939 streams from a DBC are masked so the source address byte and the
                    // PDU-specific byte do not split one stream into many ids. When the mask
                    // ignores the low byte it is cleared, e.g. 0x18FEF117 becomes 0x18FEF100.
                    if ((parentMessage.CanMask & 0xFF) == 0)
                    {
                        maskedCanId = maskedCanId & 0xFFFFFF00;
                    }

                    // When the mask ignores the second byte it is forced to 0xFF, e.g. 0x18EA0017
                    // becomes 0x18EAFF17; combined with the rule above, 0x18EA0017 ends up as
                    // 0x18EAFF00.
                    if ((parentMessage.CanMask & 0xFF00) == 0)
                    {
                        maskedCanId = maskedCanId | 0x00FF00;
                    }

                    importedSignal.CanID = maskedCanId;
                    // The id is written to the signal and to its parent message, so both carry the
                    // same masked value; a message shared by several signals is rewritten once per
                    // signal with the same result.
                    parentMessage.CanID = maskedCanId;
                }
            }

            return importedSignals;
        }

        protected void SetProtocolToSynchronize(ProtocolTypes protocols)
        {
            IImporterInterfaceMultipleElements importer = this.Importer as IImporterInterfaceMultipleElements;
            if (importer != null)
            {
                // Only these XCP variants are passed to the importer; other protocols leave its
                // setting unchanged.
                switch (protocols)
                {
                    case ProtocolTypes.Pdu:
                    case ProtocolTypes.XCPonFlexRay:
                    case ProtocolTypes.DltTcp:
                        importer.ProtocolToImport = protocols;
                        break;
                }
            }
        }

        protected ProtocolTypes DetectProtocolsToSynchronize(string oldFileName, bool changeEcuVariant)
        {
            Importer.PrescanFile();

            if (Importer is IImporterInterfaceMultipleElements)
            {
                DetectEcuForSynchronization(oldFileName);
            }

            ProtocolTypes availableProtocols = Importer.AvailableProtocols;
            // Only protocols both offered by the file and supported here are kept; an empty result
            // stops the sync.
            availableProtocols = availableProtocols & this.supportedProtocols;

            if (availableProtocols == ProtocolTypes.None)
            {
                throw new ApplicationException(Properties.Resources.ERROR_NO_SUPPORTED_PROTOCOL_FOUND);
            }

            // Check detected protocol versions with protocol settings in BusConnector

            ProtocolTypes protocolVersion = ProtocolTypes.None;
            string checkName = oldFileName.EndsWith(".JBC", StringComparison.OrdinalIgnoreCase) ? Path.GetFileName(oldFileName.ToUpper().Replace(".JBC", ".dbc")) : Path.GetFileName(oldFileName);

            foreach (IEcu ecu in BusConnector.EcuList)
            {
                if (ecu.A2LFile.Equals(checkName, StringComparison.OrdinalIgnoreCase))
                {
                    foreach (IProtocol protocol in ecu.Protocols)
                    {
                        protocolVersion |= ProtocolInterface2ProtocolType(protocol);
                    }
                }
            }

            // An ECU configured for the PKW XCP Ethernet variant also accepts the KW variant from
            // the file.
            if ((protocolVersion & ProtocolTypes.SomeIp) != ProtocolTypes.None)
            {
                protocolVersion |= ProtocolTypes.UDSonEthernet;
            }

            availableProtocols = availableProtocols & protocolVersion;

            if (availableProtocols == ProtocolTypes.None)
            {
                // When the file and the configuration share no protocol, a fallback to the
                // configured protocols is allowed only for CCP or CCP over LIN and only with
                // changeEcuVariant set.
                if ((protocolVersion & (ProtocolTypes.CCP | ProtocolTypes.XCPonCAN)) == ProtocolTypes.None || !changeEcuVariant)
                {
                    throw new ApplicationException(Properties.Resources.ERROR_PROTOCOL_NOT_FOUND_DURING_SYNC);
                }
                else
                {
                    availableProtocols = protocolVersion;
                    availableProtocols = availableProtocols & this.supportedProtocols;
                    if (availableProtocols == ProtocolTypes.None)
                    {
                        throw new ApplicationException(Properties.Resources.ERROR_PROTOCOL_NOT_FOUND_DURING_SYNC);
                    }
                }
            }

            return availableProtocols;
        }

        protected List<ISignal> SynchronizeSignalsFromFileInternal(string oldFileName, string newFileName, string newTransportLayerName)
        {
            if (this.BusConnector == null)
            {
                throw new ApplicationException("INTERNAL ERROR: Connector not specified.");
            }

            if (this.Factory == null)
            {
                throw new ApplicationException("INTERNAL ERROR: AcquisitionFactory not specified.");
            }

            if (string.IsNullOrEmpty(oldFileName))
            {
                throw new ApplicationException("INTERNAL ERROR: Old FileName not specified.");
            }

            if (string.IsNullOrEmpty(newFileName))
            {
                throw new ApplicationException("INTERNAL ERROR: New FileName not specified.");
            }

            List<ISignal> missingSignals;

            // Check if file exists, if not tell caller and return.
            if (!File.Exists(newFileName))
            {
                // A missing new file is not treated as an error: an empty list is returned and
                // nothing in the connector is changed.
                missingSignals = new List<ISignal>();
                return missingSignals;
            }

            bool includeDiagJobParameterSignal = Factory.CreateDiagnosticJobParameterSignal() != null;
            this.signalList = new ImportedSignalList(this.BusConnector, includeDiagJobParameterSignal);
            Importer.Init(newFileName, BusConnector, this.signalList);
            // Handlers are attached just before the try and always detached in finally, so
            // repeated synchronizations do not stack handlers on the same importer.
            Importer.ErrorMessageHandler += ImporterErrorMessageHandler;
            Importer.ProgressHandler += ImporterProgressHandler;
            try
            {
                string missingSignalsString;
                Dictionary<ISignal, ISignal> signalsMoved = new Dictionary<ISignal, ISignal>();

                // Protocol detection must run after Init, because it prescans the file given
                // there.
                ProtocolTypes protocol = this.DetectProtocolsToSynchronize(oldFileName, false);
                IImporterInterfaceMultipleElements importer = this.Importer as IImporterInterfaceMultipleElements;

                this.SetProtocolToSynchronize(protocol);
                // For multi-element importers the matching ECU must be found in the new file,
                // otherwise no signal could be synchronized.
                if (importer != null && !this.DetectEcuForSynchronization(oldFileName))
                {
                    throw new ApplicationException(Properties.Resources.ERROR_NO_SIGNALS_FOUND_DURING_SYNC);
                }

                this.ChangeProtocolType = false;

                ASAP2Importer.ASAP2Importer asap2Importer = this.Importer as ASAP2Importer.ASAP2Importer;
                if (asap2Importer != null && !string.IsNullOrEmpty(newTransportLayerName))
                {
                    switch (protocol)
                    {
                        case ProtocolTypes.CCP:
                        case ProtocolTypes.XCPonCAN:
                        case ProtocolTypes.XCPonCANFD:
                        case ProtocolTypes.XCPonUDP:
                        case ProtocolTypes.XCPonTCP:
                        case ProtocolTypes.XCPonTCPfx:
                            this.SelectedProtocol = protocol;

                            if (protocol == ProtocolTypes.CCP || protocol == ProtocolTypes.XCPonCAN)
                            {
                                // When the file offers both CCP and CCP over LIN, layer names of
                                // both are collected in one pass so the requested layer can be
                                // found in either.
                                if ((asap2Importer.AvailableProtocols & (ProtocolTypes.CCP | ProtocolTypes.XCPonCAN)) == (ProtocolTypes.CCP | ProtocolTypes.XCPonCAN))
                                {
                                    /* Instead of having two dialog requests we query the importer to find out,
                                     * which kind of EV is available in the selected file. According to the DESAT-13321
                                     * at this point we should not care about what was imported before, but do a new import. */
                                    asap2Importer.CollectTransportLayerInstanceNames(ProtocolTypes.CCP | ProtocolTypes.XCPonCAN);
                                }
                                else
                                {
                                    asap2Importer.CollectTransportLayerInstanceNames(this.SelectedProtocol);
                                }
                            }
                            else
                            {
                                asap2Importer.CollectTransportLayerInstanceNames(this.SelectedProtocol);
                            }
                            // Previous layer choices are cleared so the new import does not reuse
                            // a selection made earlier.
                            asap2Importer.ClearSelectedLayerNames();

                            // The requested layer must exist in the new file; otherwise the
                            // synchronization stops before the model is changed.
                            if (!this.GetImportableTransportLayerNames(asap2Importer).ContainsKey(newTransportLayerName))
                            {
                                throw new ApplicationException(string.Format(Properties.Resources.ERROR_TRANSPORT_LAYER_NOT_FOUND, newFileName, newTransportLayerName));
                            }
                            this.ChangeProtocolTransportLayerName(oldFileName, newTransportLayerName);

                            // It might have changed. (DESAT-14525, DESAT-14586)
                            protocol = this.SelectedProtocol;
                            break;
                    }
                }

                List<IImportDialogSignal> connectorSignals = PrepareSynchronizeSignalsFromFile(oldFileName, out missingSignals, out missingSignalsString, signalsMoved, protocol);

                List<IDaqList> daqLists = this.CheckForMissingDaqLists(connectorSignals);
                if (daqLists.Count > 0)
                {
                    string daqNames = string.Empty;
                    foreach (IDaqList list in daqLists)
                    {
                        // Acquisition lists left without signals are marked removed; only lists
                        // that still hold signals are named in the warning.
                        if (list.GetSignalList().Count < 1)
                        {
                            list.DaqType = DaqType.NotAssigned;
                        }
                        else
                        {
                            daqNames += string.Format(", \"{0}\"", list.Name);
                        }
                    }

                    if (!string.IsNullOrEmpty(daqNames))
                    {
                        // Each name was added with a leading ", ", so two characters are cut, e.g.
                        // ", \"A\", \"B\"" becomes "\"A\", \"B\"".
                        daqNames = daqNames.Remove(0, 2);
                        string msg = string.Format(Properties.Resources.INFORMATION_DAQ_LISTS_NOT_FOUND_DURING_SYNC_KEEP, daqNames);
                        this.FireErrorMessage(msg, MessageType.Warning, true);
                    }
                }

                // Deletion of missing signals is denied during the transfer
                Dictionary<ISignal, bool> deniedSignalStates = new Dictionary<ISignal, bool>();
                // Missing signals are forced active during the transfer so the transfer does not
                // delete them; their previous states are kept here and restored afterwards. A
                // signal listed twice would make Add throw.
                foreach (ISignal missingSignal in missingSignals)
                {
                    deniedSignalStates.Add(missingSignal, missingSignal.Active);
                    missingSignal.Active = true;
                }

                // 13.12.2018: Signals might be still marked to send from their parent, so this will assure the new state of the child is used after the move.
                if (this.SynchronizeSignalsByName)
                {
                    // Moves must happen before the transfer so that the transfer uses the child's
                    // new state instead of a send flag still set on the old parent.
                    this.MoveSignalsToDestinationMessages(signalsMoved);
                }

                // Skip layer-dialog and set signals on import, when the ImportedSignalList has detected a layer, because layer only matters for connection.
                if (asap2Importer == null || string.IsNullOrEmpty(newTransportLayerName))
                {
                    this.ChangeProtocolType = false;
                }
                this.TransferSelectedSignalsToModel(false, true, true, false);

                if (missingSignals.Count > 0)
                {
                    // Deletion of missing signals is allowed again
                    foreach (ISignal missingSignal in missingSignals)
                    {
                        // Restores the state saved before the transfer, so the transfer sees
                        // missing signals as active but the caller gets them back unchanged.
                        missingSignal.Active = deniedSignalStates[missingSignal];
                    }

                    string msg = string.Format(Properties.Resources.INFORMATION_SIGNALS_NOT_FOUND_DURING_SYNC_KEEP, missingSignalsString);
                    this.FireErrorMessage(msg, MessageType.Warning, true);
                }
            }
            catch (Exception ex)
            {
                // The message is reported and the exception rethrown unchanged, so the caller
                // still sees the failure.
                this.FireErrorMessage(ex.Message, MessageType.Error, false);
                throw;
            }
            finally
            {
                Importer.ErrorMessageHandler -= ImporterErrorMessageHandler;
                Importer.ProgressHandler -= ImporterProgressHandler;
            }

            return missingSignals;
        }

        /**
         * @brief Change the Transport-Layer as instructed by the user.
         * @param oldFileName Name of the file, which contains the Transport-Layer in BusConnector.
         * @param newTransportLayerName Name of the file within the EV we want to import ASAP2-Layer from.
         */
        protected void ChangeProtocolTransportLayerName(string oldFileName, string newTransportLayerName)
        {
            ASAP2Importer.ASAP2Importer asap2Importer = this.Importer as ASAP2Importer.ASAP2Importer;
            if (asap2Importer == null) return;

            IEcu ecu = null;
            if (this.BusConnector.EcuList != null)
            {
                // Time to find the correct ECU.
                foreach (IEcu candidate in this.BusConnector.EcuList)
                {
                    // Unlike protocol detection, this match is case sensitive and does not map
                    // .JBC to .dbc, so such ECUs are not found here.
                    if (candidate.A2LFile == Path.GetFileName(oldFileName))
                    {
                        ecu = candidate;
                        break;
                    }
                }
            }

            /* ECU is necessary at this point. It should not be null, as we have checked this in front.
             * Nevertheless skip this, if it is. Otherwise it means, that we add a new Transport-Layer,
             * which is handled elsewhere .*/
            if (ecu != null)
            {
                // Find the correct XCP/CCP/CCPonLIN-Protocol.
                foreach (IProtocol protocol in ecu.Protocols)
                {
                    // Only this protocol is able to handle different type of Transport-Layer
                    if (protocol is IXcpProtocol)
                    {
                        IXcpProtocolTransLayer xcpProtocol = protocol as IXcpProtocolTransLayer;
                        if (xcpProtocol != null)
                        {
                            ProtocolTypes protType = ProtocolInterface2ProtocolType(protocol);
                            // Check if the other layer-type fits the Protocol we are working with
                            if (protType == this.SelectedProtocol)
                            {
                                IList<string> availableLayers = asap2Importer.GetImportableElements(this.SelectedProtocol);
                                // The layer is available under the current protocol, so only its
                                // name changes and the protocol stays the same.
                                if (availableLayers.Contains(newTransportLayerName))
                                {
                                    xcpProtocol.TransportLayerName = newTransportLayerName;
                                    return;
                                }

                                /* As the layer is found, change the SerlectedProtocol.
                                 * For example we have a CCP-layer in BusConnector, but only XCPonCAN is available in the EV,
                                 * so we will choose XCPonCAN instead. */
                                if (protType == ProtocolTypes.CCP || protType == ProtocolTypes.XCPonCAN)
                                {
                                    /* Check the possibility to find the layer within the CCP/XCP-counterpart */
                                    IList<string> availableCounterpartLayers = asap2Importer.GetImportableElements(
                                        (this.SelectedProtocol == ProtocolTypes.CCP ? ProtocolTypes.XCPonCAN : ProtocolTypes.CCP)
                                    );
                                    // The layer exists only in the CCP counterpart, so the
                                    // protocol type is switched and the layer is preselected for
                                    // the import.
                                    if (availableCounterpartLayers.Contains(newTransportLayerName))
                                    {
                                        this.ChangeProtocolType = true;
                                        this.SelectedProtocol = (this.SelectedProtocol == ProtocolTypes.CCP ? ProtocolTypes.XCPonCAN : ProtocolTypes.CCP);
                                        /* We already know, that the name is available with this Transport-layer */
                                        asap2Importer.SetSelectedLayerName(this.SelectedProtocol, newTransportLayerName);
                                        return;
                                    }
                                }
                                // Only the first XCP protocol of the selected type is considered.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /**
         * @brief Where the signals are in a different messages and we sync by names, we have to move them.
         * @param signalsMoved List of signals which will be transferred to the collection of missing signals afterwards.
         */
        protected void MoveSignalsToDestinationMessages(Dictionary<ISignal, ISignal> signalsMoved)
        {
            // The type of the first moved signal decides the handling for all entries, so the
            // dictionary is expected to hold one signal type.
            if (signalsMoved.Count < 1) return;

            /* Group the signals by message file (MessageID) and check if we have to move them. */
            if (signalsMoved.First().Key is ICanDBSignal)
            {
                this.MoveCanDbSignalsToDestinationMessages(signalsMoved);
            }
            else if (signalsMoved.First().Key is IJ1939Signal)
            {
                this.MoveJ1939SignalsToDestinationMessages(signalsMoved);
            }
            else if (signalsMoved.First().Key is IFlexRaySignal)
            {
                this.MoveFlexRaySignalsToDestinationFrames(signalsMoved);
            }
        }

        protected void MoveCanDbSignalsToDestinationMessages(Dictionary<ISignal, ISignal> signalsMoved)
        {
            List<ICanMessage> canMessagesToDelete = new List<ICanMessage>();

            /* Because the names of the CAN-Messages are known, we can remove instances with the same name.
             * Iterate over the first entries (signal.Key) as we want to move it from the original message
             * to a newly created CanMessage. */
            foreach (ICanDBSignal originSignal in signalsMoved.Keys)
            {
                IPdu parentPdu = originSignal.Parent as IPdu;
                ICanMessage parentMessage;
                if (parentPdu != null)
                {
                    /* Signal is inside a Pdu and inside a Message */
                    parentMessage = (ICanMessage)parentPdu.Parent;
                }
                else
                {
                    /* Signal is inside a Message, without Pdu */
                    parentMessage = (ICanMessage)originSignal.Parent;
                }

                // Origin messages are collected before any move, so they can be deleted afterwards
                // once they are left empty.
                if (!canMessagesToDelete.Contains(parentMessage))
                {
                    canMessagesToDelete.Add(parentMessage);
                }
            }

            foreach (ICanDBSignal originSignal in signalsMoved.Keys)
            {
                IPdu parentPdu = originSignal.Parent as IPdu;
                ICanMessageImporter parentImporter;
                ICanDBSignal signalMoveTo = (ICanDBSignal)signalsMoved[originSignal];
                IImportedPdu parentMoveToPdu = signalMoveTo.Parent as IImportedPdu;
                ICanMessage parentMessage;
                string pduKey;
                if (parentPdu != null && parentMoveToPdu != null)
                {
                    /* Signal was inside a PDU, now moved to an other PDU inside another message.
                     * Collect necessary data, create missing PDU, delete old message and move signal to new place. */
                    parentMessage = (ICanMessage)parentMoveToPdu.Parent;
                    pduKey = parentMoveToPdu.PduKey;
                    parentImporter = (ICanMessageImporter)parentPdu.Parent;
                }
                else if (parentPdu != null)
                {
                    /* Signal was inside a Pdu, but it is now inside a message. */
                    parentMessage = (ICanMessage)signalMoveTo.Parent;
                    pduKey = null;
                    parentImporter = (ICanMessageImporter)parentPdu.Parent;
                }
                else if (parentMoveToPdu != null)
                {
                    /* Signal was inside a Message, now it is inside a Pdu in another Message */
                    parentMessage = (ICanMessage)parentMoveToPdu.Parent;
                    pduKey = parentMoveToPdu.PduKey;
                    parentImporter = (ICanMessageImporter)originSignal.Parent;
                }
                else
                {
                    /* Signal is in a message, no Pdu is involved. */
                    parentMessage = (ICanMessage)signalMoveTo.Parent;
                    pduKey = null;
                    parentImporter = (ICanMessageImporter)originSignal.Parent;
                }

                // Needs to be transfered, as we find only what the importer finds.
                string parentMessageName = parentMessage.Name;

                /* Find the suitable CAN-Message inside BusConnector, presume that it exists. */
                ICanMessageList canMessageList = (ICanMessageList)parentImporter.Parent;
                ICanMessage destinationMessage = null;
                string msg;
                foreach (ICanMessage canMessage in canMessageList.GetChildList())
                {
                    if (canMessage.Name.Equals(parentMessageName))
                    {
                        destinationMessage = canMessage;
                        break;
                    }
                }

                if (parentMoveToPdu != null)
                {
                    /* Move signal to the new PDU.
                     *
                     * Create new Pdu with the data of the origin, create messages
                     * if they are missing. The old one have to be deleted, if
                     * there are no signals left in the PDU. */
                    Acquisition.Model.IPdu destinationMovePdu = null;
                    foreach(Shared.Model.IParamObject pdu in destinationMessage.GetChildList())
                    {
                        Acquisition.Model.IImportedPdu importedPdu = pdu as Acquisition.Model.IImportedPdu;
                        if (importedPdu != null && importedPdu.PduKey.Equals(pduKey))
                        {
                            destinationMovePdu = pdu as Acquisition.Model.IImportedPdu;
                            break;
                        }
                    }

                    // A destination PDU is created only when the message has no PDU with this key;
                    // the new one takes over byte order, header, id, length and comment.
                    if (destinationMovePdu == null)
                    {
                        destinationMovePdu = CreatePdu(parentMoveToPdu);
                        destinationMovePdu.ByteOrder = parentMoveToPdu.ByteOrder;
                        destinationMovePdu.HeaderType = parentMoveToPdu.HeaderType;
                        destinationMovePdu.PduID = parentMoveToPdu.PduID;
                        destinationMovePdu.Length = parentMoveToPdu.Length;
                        destinationMovePdu.Comment = parentMoveToPdu.Comment;
                        // This requires the destination message to exist in the connector; if none
                        // was found by name, this call fails.
                        destinationMessage.AddPdu(destinationMovePdu);
                    }
                    parentImporter.MoveSignalToPdu(originSignal, destinationMovePdu);

                    if (parentPdu != null)
                    {
                        msg = string.Format(Properties.Resources.INFORMATION_SIGNAL_MOVED_FROM_PDU_TO_PDU,
                            originSignal.Name, parentPdu.Name, destinationMovePdu.Name);
                    }
                    else
                    {
                        msg = string.Format(Properties.Resources.INFORMATION_SIGNAL_MOVED_FROM_MESSAGE_TO_PDU,
                            originSignal.Name, parentImporter.Name, destinationMovePdu.Name);
                    }
                    FireErrorMessage(msg, MessageType.Info, false);
                }
                else
                {
                    /* Create a new message if there is no suitable to found and configure it properly. */
                    if (destinationMessage == null)
                    {
                        ICanMsgBasedProtocol protocol = (ICanMsgBasedProtocol)canMessageList.Parent;
                        destinationMessage = CreateCanMessage(protocol, parentMessage);
                        SyncCanMessageProperties(protocol, destinationMessage, parentMessage);
                    }

                    parentImporter.MoveSignalToMessage(originSignal, destinationMessage);

                    if (parentPdu != null)
                    {
                        msg = string.Format(Properties.Resources.INFORMATION_SIGNAL_MOVED_FROM_PDU_TO_MESSAGE,
                            originSignal.Name, parentPdu.Name, destinationMessage.Name);
                    }
                    else
                    {
                        msg = string.Format(Properties.Resources.INFORMATION_SIGNAL_MOVED_TO_MESSAGE,
                            originSignal.Name, parentImporter.Name, destinationMessage.Name);
                    }
                    FireErrorMessage(msg, MessageType.Info, false);
                }
            }

            // Delete unused messages
            List<ICanMessage> canMessagesToBeDeleted = new List<ICanMessage>();

            foreach (ICanMessage candidate in canMessagesToDelete)
            {
                // Only messages left without children are removed; messages still holding other
                // signals stay.
                if (candidate.GetChildCount() < 1)
                {
                    canMessagesToBeDeleted.Add(candidate);
                }
            }

            // Deletion happens in a separate list so the collected list is not changed while it is
            // being checked.
            foreach (ICanMessage deleteMessage in canMessagesToBeDeleted)
            {
                ((ICanMessageList)deleteMessage.Parent).RemoveCanMsg(deleteMessage);
            }
        }
    }
}
