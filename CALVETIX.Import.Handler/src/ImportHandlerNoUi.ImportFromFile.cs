using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using CALVETIX.Acquisition.Model;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Import.LdfImporter;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

using Resources = CALVETIX.Import.Handler.Properties.Resources;


namespace CALVETIX.Import.Handler
{

    /// <summary> 
    /// This class is used to import signals directly without any user intervention from
    /// various protocol definition files like ODX, PDX, A2L, etc.
    /// </summary> 
    public partial class ImportHandlerNoUi : IImporterProgress
    {

        /// <summary>
        /// Import all signals and raster information in the file for a specific protocol type. 
        /// Protocol type XCPonFlexray is not supported. Use XCPonCAN instead.
        /// </summary>
        /// <param name="fileName"> file to import from. ASAM ODX (*.odx), ASAM PDX (*.pdx), 
        /// ASAM A2L (*.a2l), ASAP3 Psc 2.51 (*.psc), ASAP3 Psc XML (*.xml) or 
        /// ASAP3 Hyp (*.hyp) file </param>
        /// <param name="protocolToImport"> the protocol type to import; must be supported
        /// by the file </param>
        /// <param name="connector"> the target for the selected signals </param>
        /// <param name="destFactory"></param>
        /// <param name="clear"> if TRUE, existing protocols and ECUs in the connector are removed before
        /// the importImportedSignalList takes place; if FALSE, the new protocols, signals, and raster
        /// information are imported in addition to the existing parts </param>
        public void ImportCompleteProtocolsFromFile(string fileName, ProtocolTypes protocolToImport, IBusConnectorImporter connector,
            IAcquisitionFactory destFactory, bool clear)
        {
            // Must run before the try block because the finally block dereferences Importer.
            SetupImporter(fileName, protocolToImport, connector, destFactory);

            try
            {
                // Analyze the file to determine which protocol type should be imported
                //-----
                // do not use the return value to import protocol types not supported by the file

                // Import ODX signals
                //-----
                Importer.PrescanFile();

                // A FIBEX file with exactly one FlexRay cluster has that cluster chosen
                // automatically; with several clusters nothing is chosen here.
                var fibex = Importer as FibexImporter.FibexImporter;
                if (fibex != null)
                {
                    if (fibex.FlexRayClusters.Count == 1)
                    {
                        fibex.ElementToImport = fibex.FlexRayClusters[0].Name;
                    }
                }

                // Likewise an AUTOSAR file with exactly one importable element imports that
                // element without a choice.
                var autosar = Importer as AutosarImporter.AutosarImporter;
                if (autosar != null)
                {
                    var elements = autosar.ImportableElements;
                    if (elements.Count == 1)
                    {
                        autosar.ElementToImport = elements[0];
                    }
                }

                // Check if protocol type exists in file
                if (!CheckIfProtocolExists(ref protocolToImport))
                {
                    return;
                }

                // Import the signals into a signal list
                //-----

                Importer.Import(protocolToImport);

                // An empty import leaves the connector untouched, and with clear set it is not
                // cleared either.
                if (signalList.AllSignals.Count < 1)
                {
                    // no signals to overtake into connector
                    return;
                }

                // Supported data types are fetched from the connector only when the protocol type
                // changes from one signal to the next, so a list grouped by protocol needs one
                // lookup per group; starting at None forces the lookup for the first signal.
                var currentProtocolType = ProtocolTypes.None;
                var connSignalMaxBit = 0;
                ICollection<DataType> connSupportedBitWidths = null;

                // A signal is only marked selected when the connector supports its data type and
                // bit width; rejected signals stay unselected and are not transferred, and the
                // reject reason is not used.
                foreach (IImportDialogSignal signal in signalList.AllSignals)
                {
                    if (currentProtocolType != signal.ProtocolType)
                    {
                        connSupportedBitWidths = connector.GetSupportedDataTypes(signal.ProtocolType);
                        connSignalMaxBit = GetMaxSignalBitCount(connSupportedBitWidths);
                        currentProtocolType = signal.ProtocolType;
                    }

                    SignalRejectReason rejectReason;

                    if (IsSignalDataTypeSupported(signal, connSignalMaxBit, connSupportedBitWidths, out rejectReason))
                    {
                        // A set signal is a signal that holds the state "selected" 
                        signal.Selected = true;
                    }
                }

                // Clearing happens only after the file was scanned and signals were chosen, so a
                // failure during prescan or import leaves the existing connector content
                // untouched.
                if (clear)
                {
                    // Remove old protocol and signal information from target destination
                    //-----
                    connector.EditClear();
                }

                // Transfer ODX signals into target destination
                //-----
                missingSignalHandling = MissingSignalHandling.KeepSignals;
                ChangeProtocolType = false;

                // Only signals with Selected set are handed to the model; missing signals are
                // created in a DAQ list and the protocol type of existing ECUs is not changed.
                TransferSelectedSignalsToModel(false, false,
                    false, false);
            }
            catch (Exception ex)
            {
                // The error is reported through the message handler and then rethrown, so callers
                // still see the original exception.
                FireErrorMessage(ex.Message, MessageType.Error, false);
                throw;
            }
            finally
            {
                // SetupImporter registers this handler; it is removed on every exit path,
                // including the early returns, so a reused importer does not call back into this
                // instance.
                Importer.ErrorMessageHandler -= ImporterErrorMessageHandler;
            }
        }

        /// <summary>
        /// Import the selected signals under the given protocol type from a file. 
        /// Protocol type XCPonFlexray is not supported. Use XCPonCAN instead.
        /// If protocol type is Xcp, it is also possible to specify the transport layer.
        /// </summary>
        /// <param name="fileName"> file to import from. ASAM ODX (*.odx), ASAM PDX (*.pdx), 
        /// ASAM A2L (*.a2l), ASAP3 Psc 2.51 (*.psc), ASAP3 Psc XML (*.xml) or 
        /// ASAP3 Hyp (*.hyp) file </param>
        /// <param name="protocolToImport"> the protocol type of the signal to import; must be supported
        /// by the file </param>
        /// <param name="variantName">Set the variant name for A2L files. Leave empty
        /// if file is no A2L file.</param>
        /// <param name="signalNames"> list of names of the signals to import </param>
        /// <param name="sampleRate"> Sampling rate in millisecs </param>
        /// <param name="connector"> the target for the selected signals </param>
        /// <param name="destFactory"></param>
        /// <param name="clear"> if TRUE, existing protocols and ECUs in the connector are removed before
        /// the importImportedSignalList takes place; if FALSE, the new protocols, signals, and raster
        /// information are imported in addition to the existing parts </param>
        /// <param name="splitArrays"></param>
        /// <exception cref="ParameterValueInvalidException"></exception>
        public void ImportSignalsFromFile(string fileName, CALVETIX.Shared.Types.ProtocolTypes protocolToImport, string variantName, IList<string> signalNames, double sampleRate, 
            IBusConnectorImporter connector, IAcquisitionFactory destFactory, bool clear, bool splitArrays, bool compareNamesCaseInsensitive = false)
        {
            SetupImporter(fileName, protocolToImport, connector, destFactory);

            try
            {
                // Analyze the file to determine which protocol type should be imported
                //-----
                // do not use the return value to import protocol types not supported by the file
                Importer.PrescanFile();

                // For FlexRay protocol types the FIBEX cluster selection is reset to empty instead
                // of being chosen by name.
                if (protocolToImport == ProtocolTypes.FlexRay
                    || protocolToImport == ProtocolTypes.FlexRay)
                {
                    var fibex = Importer as FibexImporter.FibexImporter;
                    if (fibex != null)
                    {
                        fibex.ElementToImport = string.Empty;
                    }
                }
                else
                {
                    var asap2Importer = Importer as ASAP2Importer.ASAP2Importer;
                    if (asap2Importer != null)
                    {
                        switch (protocolToImport)
                        {
                            case ProtocolTypes.XCPonCAN:
                            case ProtocolTypes.XCPonCANFD:
                            case ProtocolTypes.XCPonFlexRay:
                            case ProtocolTypes.XCPonTCP:
                            case ProtocolTypes.XCPonTCPfx:
                            case ProtocolTypes.XCPonUDP:
                                // Without a variant name the transport layer is taken from the ECU
                                // whose A2L file name matches this file; with one, the layer is
                                // set only if the file offers that name, otherwise no layer is
                                // selected and no error is raised.
                                if (string.IsNullOrEmpty(variantName))
                                {
                                    DetectSelectedTransportLayer(fileName, asap2Importer);
                                }
                                else
                                {
                                    asap2Importer.CollectTransportLayerInstanceNames(protocolToImport);
                                    asap2Importer.ClearSelectedLayerNames();

                                    var importableElements = asap2Importer.GetImportableElements(protocolToImport);
                                    if (importableElements != null && importableElements.Count > 0)
                                    {
                                        if (importableElements.Contains(variantName))
                                        {
                                            asap2Importer.SetSelectedLayerName(protocolToImport, variantName);
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        // For other importers variantName is passed on as the element to select.
                        SelectElementToImport(fileName, variantName);
                    }
                }

                // Check if protocol type exists in file
                if (!CheckIfProtocolExists(ref protocolToImport))
                {
                    return;
                }

                // Remember the protocol type if it is a single protocol type
                var protocolValue = (long)protocolToImport;
                // A value is a single protocol type only when it is a non-zero power of two no
                // larger than DltUdp, the highest type; x & (x - 1) clears the lowest set bit, so e.g. 8 & 7 = 0
                // passes while a combined value like 12 & 11 = 8 fails and leaves SelectedProtocol
                // unchanged.
                if (protocolValue > 0
                    && protocolValue <= (long)ProtocolTypes.DltUdp
                    && (protocolValue & (protocolValue - 1)) == 0)
                {
                    SelectedProtocol = protocolToImport;
                }

                ImportAndDetectExistingSignals(protocolToImport);

                var importedNewSignals = false;

                var currentProtocolType = ProtocolTypes.None;
                var connSignalMaxBit = 0;
                ICollection<DataType> connSupportedBitWidths = null;

                foreach (IImportDialogSignal signal in signalList.AllSignals)
                {
                    if (currentProtocolType != signal.ProtocolType)
                    {
                        connSupportedBitWidths = connector.GetSupportedDataTypes(signal.ProtocolType);
                        connSignalMaxBit = GetMaxSignalBitCount(connSupportedBitWidths);
                        currentProtocolType = signal.ProtocolType;
                    }

                    SignalRejectReason rejectReason;

                    if (IsSignalDataTypeSupported(signal, connSignalMaxBit, connSupportedBitWidths, out rejectReason))
                    {
                        // An empty name list selects every supported signal; otherwise only listed
                        // names are selected, compared case-insensitively when requested.
                        if (signalNames.Count == 0 || IsSignalInSignalNameList(signalNames, signal, compareNamesCaseInsensitive))
                        {
                            // A set signal is a signal that holds the state "selected" 
                            signal.Selected = true;

                            // A rate of zero or below keeps the sampling rate read from the file.
                            if (sampleRate > 0.0)
                            {
                                signal.SamplingRate = sampleRate;
                            }

                            signal.SplitArray = splitArrays;

                            importedNewSignals = true;
                        }
                    }
                }

                // With clear set but no signal selected, the method returns before clearing, so an
                // import that matches nothing never empties the connector.
                if (clear)
                {
                    // Remove old protocol and signal information in connector
                    //-----
                    if (!importedNewSignals)
                    {
                        return;
                    }

                    connector.EditClear();
                }

                // Transfer signals into connector
                //-----
                missingSignalHandling = MissingSignalHandling.KeepSignals;

                ChangeProtocolType = false;

                TransferSelectedSignalsToModel(false, false,
                    false, false);
            }
            catch (Exception ex)
            {
                FireErrorMessage(ex.Message, MessageType.Error, false);
                throw;
            }
            finally
            {
                //unregister handler
                Importer.ErrorMessageHandler -= ImporterErrorMessageHandler;
            }
        }

        /// <summary>
        /// Imports LIN signals; for AUTOSAR files clusterName selects the element and
        /// scheduleTableName the schedule table, for LDF files scheduleTableName is the element to
        /// select. Other importers get no element selection.
        /// </summary>
        public void ImportLinSignalsFromFile(string fileName, string clusterName, string scheduleTableName,
            IList<string> signalNames, double sampleRate, IBusConnectorImporter connector, IAcquisitionFactory destFactory,
            bool clear, bool splitArrays, bool compareNamesCaseInsensitive = false)
        {
            var protocolToImport = ProtocolTypes.LIN;

            SetupImporter(fileName, protocolToImport, connector, destFactory);

            try
            {
                // Analyze the file to determine which protocol type should be imported
                //-----
                // do not use the return value to import protocol types not supported by the file
                Importer.PrescanFile();

                var autosarImporter = Importer as AutosarImporter.AutosarImporter;
                var ldfImporter = Importer as LdfImporter.LdfImporter;
                if (autosarImporter != null)
                {
                    SelectElementToImport(fileName, clusterName);
                    autosarImporter.ScheduleTableToImport = scheduleTableName;
                }
                else if (ldfImporter != null)
                {
                    SelectElementToImport(fileName, scheduleTableName);
                }

                // Check if protocol type exists in file
                if (!CheckIfProtocolExists(ref protocolToImport))
                {
                    return;
                }

                // LIN is always a single protocol type, so it is stored without the power-of-two
                // check.
                SelectedProtocol = protocolToImport;

                ImportAndDetectExistingSignals(protocolToImport);

                var importedNewSignals = false;

                var currentProtocolType = ProtocolTypes.None;
                var connSignalMaxBit = 0;
                ICollection<DataType> connSupportedBitWidths = null;

                foreach (IImportDialogSignal signal in signalList.AllSignals)
                {
                    if (currentProtocolType != signal.ProtocolType)
                    {
                        connSupportedBitWidths = connector.GetSupportedDataTypes(signal.ProtocolType);
                        connSignalMaxBit = GetMaxSignalBitCount(connSupportedBitWidths);
                        currentProtocolType = signal.ProtocolType;
                    }

                    SignalRejectReason rejectReason;

                    if (IsSignalDataTypeSupported(signal, connSignalMaxBit, connSupportedBitWidths, out rejectReason))
                    {
                        if (signalNames.Count == 0 || IsSignalInSignalNameList(signalNames, signal, compareNamesCaseInsensitive))
                        {
                            // A set signal is a signal that holds the state "selected" 
                            signal.Selected = true;

                            if (sampleRate > 0.0)
                            {
                                signal.SamplingRate = sampleRate;
                            }

                            signal.SplitArray = splitArrays;

                            importedNewSignals = true;
                        }
                    }
                }

                if (clear)
                {
                    // Remove old protocol and signal information in connector
                    //-----
                    if (!importedNewSignals)
                    {
                        return;
                    }

                    connector.EditClear();
                }

                // Transfer signals into connector
                //-----
                missingSignalHandling = MissingSignalHandling.KeepSignals;

                ChangeProtocolType = false;

                TransferSelectedSignalsToModel(false, false,
                    false, false);
            }
            catch (Exception ex)
            {
                FireErrorMessage(ex.Message, MessageType.Error, false);
                throw;
            }
            finally
            {
                //unregister handler
                Importer.ErrorMessageHandler -= ImporterErrorMessageHandler;
            }
        }

        /// <summary>
        /// Try to select in the a2l importer the transport layer name of the ECU that uses the a2l file.
        /// Return false if there is no protocol that we support as transport layer.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="a2lImporter"></param>
        /// <returns></returns>
        protected bool DetectSelectedTransportLayer(string fileName, ASAP2Importer.ASAP2Importer a2lImporter)
        {
            // Returns false when the connector has no ECU list or no ECU references this file by
            // name, leaving the importer's layer selection as it was.
            IEcu selectedEcu = null;

            if (BusConnector.EcuList == null)
            {
                return false;
            }
            

            var fileInfo = new FileInfo(fileName);
            foreach (IEcu ecu in BusConnector.EcuList)
            {
                // Only the file name without directory is compared, using ordinal case-sensitive
                // Equals; A2LFile must not be null.
                if (ecu.A2LFile.Equals(fileInfo.Name))
                {
                    selectedEcu = ecu;
                    break;
                }
            }
            if (selectedEcu == null)
            {
                return false;
            }

            string transportLayerName = string.Empty;
            foreach (IProtocol protocol in selectedEcu.Protocols)
            {
                // The cast chosen depends on SelectedProtocol, not on protocolToImport, so it
                // relies on SelectedProtocol having been set earlier.
                switch (SelectedProtocol)
                {
                    case ProtocolTypes.XCPonCAN:
                        {
                            var episode6 = protocol as IXcpProtocolCan;
                            if (episode6 != null)
                            {
                                transportLayerName = episode6.TransportLayerName;
                            }
                        }
                        break;

                    case ProtocolTypes.XCPonCANFD:
                        {
                            var episode5 = protocol as IXcpProtocolCanFd;
                            if (episode5 != null)
                            {
                                transportLayerName = episode5.TransportLayerName;
                            }
                        }
                        break;

                    case ProtocolTypes.XCPonFlexRay:
                        {
                            var episode7 = protocol as IXcpProtocolFlexRay;
                            if (episode7 != null)
                            {
                                transportLayerName = episode7.TransportLayerName;
                            }
                        }
                        break;

                    case ProtocolTypes.XCPonTCP:
                        {
                            var episode2 = protocol as IXcpProtocolTcp;
                            if (episode2 != null)
                            {
                                transportLayerName = episode2.TransportLayerName;
                            }
                        }
                        break;

                    case ProtocolTypes.XCPonTCPfx:
                        {
                            var episode8 = protocol as IXcpProtocolIxxatFlexRay;
                            if (episode8 != null)
                            {
                                transportLayerName = episode8.TransportLayerName;
                            }
                        }
                        break;

                    case ProtocolTypes.XCPonUDP:
                        {
                            var episode = protocol as IXcpProtocolUdp;
                            if (episode != null)
                            {
                                transportLayerName = episode.TransportLayerName;
                            }
                        }
                        break;
                }

                // The first protocol of the ECU that yields a non-empty layer name wins.
                if (!string.IsNullOrEmpty(transportLayerName))
                {
                    a2lImporter.SetSelectedLayerName(this.SelectedProtocol, transportLayerName);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Import the selected signals under the given protocol type from a file. 
        /// Protocol type XCPonFlexray is not supported. Use XCPonCAN instead.
        /// If protocol type is Ccp, it is also possible to specify the daqlist where the signal\nis required to be in.
        /// If protocol type is Xcp, it is also possible to specify the transport layer.
        /// </summary>
        /// <param name="fileName"> file to import from. ASAM ODX (*.odx), ASAM PDX (*.pdx), 
        /// ASAM A2L (*.a2l), ASAP3 Psc 2.51 (*.psc), ASAP3 Psc XML (*.xml) or 
        /// ASAP3 Hyp (*.hyp) file </param>
        /// <param name="protocolToImport"> the protocol type of the signal to import; must be supported
        /// by the file </param>
        /// <param name="layerName">Set the transport layer name for A2L files. Leave empty
        /// if file is no A2L file or if the file has no transport layer definitions</param>
        /// <param name="signalNames"> list of names of the signals to import </param>
        /// <param name="daqListName"> name of the daq list the signals are put in </param>
        /// <param name="connector"> the target for the selected signals </param>
        /// <param name="destFactory"></param>
        /// <param name="clear"> if TRUE, existing protocols and ECUs in the connector are removed before
        /// the importImportedSignalList takes place; if FALSE, the new protocols, signals, and raster
        /// information are imported in addition to the existing parts </param>
        /// <param name="splitArrays"></param>
        /// <exception cref="ParameterValueInvalidException"></exception>
        /// <exception cref="System.ApplicationException"></exception>
        public void ImportSignalsFromFile(string fileName, ProtocolTypes protocolToImport, string layerName, IList<string> signalNames, 
            string daqListName, IBusConnectorImporter connector, IAcquisitionFactory destFactory,
            bool clear, bool splitArrays, bool compareNamesCaseInsensitive = false)
        {
            // Only XCP variants and CCP are accepted because only they carry DAQ lists; other
            // types throw before the importer is set up, so no handler has to be removed.
            if ((protocolToImport != ProtocolTypes.XCPonCAN)
                && (protocolToImport != ProtocolTypes.XCPonCANFD)
                && (protocolToImport != ProtocolTypes.XCPonFlexRay)
                && (protocolToImport != ProtocolTypes.XCPonTCP)
                && (protocolToImport != ProtocolTypes.XCPonTCPfx)
                && (protocolToImport != ProtocolTypes.XCPonUDP)
                && (protocolToImport != ProtocolTypes.CCP))
            {
                throw new ParameterValueInvalidException(Resources.ERROR_PROTOCOL_DOES_NOT_USE_DAQ_LISTS);
            }

            SetupImporter(fileName, protocolToImport, connector, destFactory);

            try
            {
                Importer.PrescanFile();

                // Check if protocol type exists in file
                if (!CheckIfProtocolExists(ref protocolToImport))
                {
                    return;
                }

                if (!string.IsNullOrEmpty(layerName))
                {
                    // configure in a2l importer to import from the asked layer
                    ASAP2Importer.ASAP2Importer asap2 = Importer as ASAP2Importer.ASAP2Importer;

                    if (asap2 != null)
                    {
                        // configure to import from the asked layer
                        asap2.CollectTransportLayerInstanceNames(protocolToImport);

                        var layers = asap2.GetImportableElements(protocolToImport);
                        // A requested layer that the file does not define aborts the import with
                        // an exception; a non-A2L importer ignores layerName.
                        if (layers.Count < 1 || !layers.Contains(layerName))
                        {
                            throw new System.ApplicationException(string.Format(Resources.ERROR_TRANSPORT_LAYER_NOT_FOUND, fileName, layerName));
                        }

                        asap2.SetSelectedLayerName(protocolToImport, layerName);
                    }
                }

                ImportAndDetectExistingSignals(protocolToImport);

                // The search stops at the first matching DAQ list or transmission class over all
                // ECUs and protocols; a requested name that is not found throws.
                var daqList = default(ImportedDialogDaqList);
                if (!string.IsNullOrEmpty(daqListName))
                {
                    // give fatal error message if not found
                    foreach (IEcu ecu in signalList.EcuList)
                    {
                        foreach (IProtocol protocol in ecu.Protocols)
                        {
                            ICcpProtocol ccpProtocol = protocol as ICcpProtocol;
                            IXcpProtocol xcpProtocol = protocol as IXcpProtocol;
                            IGmLanProtocol gmLanProtocol = protocol as IGmLanProtocol;
                            if (ccpProtocol != null)
                            {
                                foreach (ICcpDaqList ccpDaqList in ccpProtocol.DaqLists)
                                {
                                    if (ccpDaqList.Name.Equals(daqListName, compareNamesCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                                    {
                                        daqList = new ImportedCcpDaqList(ccpDaqList.Name, ccpDaqList.EventNumber, ccpDaqList.ListNumber, ccpDaqList.DaqType);
                                        break;
                                    }
                                }
                            }
                            if (daqList != null)
                            {
                                break;
                            }

                            if (xcpProtocol != null)
                            {
                                foreach (IXcpDaqList xcpDaqList in xcpProtocol.DaqListList)
                                {
                                    if (xcpDaqList.Name.Equals(daqListName, compareNamesCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                                    {
                                        daqList = new ImportedXcpDaqList(xcpDaqList.Name, xcpDaqList.EventNo, xcpDaqList.ListNo, xcpDaqList.DaqType, xcpDaqList.DaqConsistency);
                                        break;
                                    }
                                }
                            }
                            if (daqList != null)
                            {
                                break;
                            }

                            if (gmLanProtocol != null)
                            {
                                // transmissionclasses are handled by gm transmit offsets
                                foreach (ITransmissionClass transmissionClass in gmLanProtocol.TransmissionClassList)
                                {
                                    if (transmissionClass.Name.Equals(daqListName, compareNamesCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                                    {
                                        // GM LAN transmission categories map to fixed event and
                                        // list numbers: Slow to 1, Medium to 2, Fast to 3
                                        // and Polling to 0 with Polling; other categories leave
                                        // daqList null, which ends the inner loop and keeps
                                        // searching.
                                        switch (transmissionClass.TransmissionCategory)
                                        {
                                            case TransmissionCategory.Slow:
                                                daqList = new ImportedGmLanTransmissionClass(transmissionClass.Name, 1, 1, DaqType.TimeSync);
                                                break;
                                            case TransmissionCategory.Medium:
                                                daqList = new ImportedGmLanTransmissionClass(transmissionClass.Name, 2, 2, DaqType.TimeSync);
                                                break;
                                            case TransmissionCategory.Fast:
                                                daqList = new ImportedGmLanTransmissionClass(transmissionClass.Name, 3, 3, DaqType.TimeSync);
                                                break;
                                            case TransmissionCategory.Polling:
                                                daqList = new ImportedGmLanTransmissionClass(transmissionClass.Name, 0, 0, DaqType.Polling);
                                                break;
                                        }
                                        break;
                                    }
                                }
                            }
                            if (daqList != null)
                            {
                                break;
                            }
                        }
                    }
                    if (daqList == null)
                    {
                        throw new ParameterValueInvalidException(
                            string.Format(Resources.ERROR_REQUESTED_DAQ_LIST_NOT_FOUND, daqListName, fileName)  
                            );
                    }
                }

                // Import the signal(s)
                //-----
                var importedNewSignals = false;

                var currentProtocolType = ProtocolTypes.None;
                var connSignalMaxBit = 0;
                ICollection<DataType> connSupportedBitWidths = null;

                foreach (IImportDialogSignal signal in signalList.AllSignals)
                {
                    if (currentProtocolType != signal.ProtocolType)
                    {
                        connSupportedBitWidths = connector.GetSupportedDataTypes(signal.ProtocolType);
                        connSignalMaxBit = GetMaxSignalBitCount(connSupportedBitWidths);
                        currentProtocolType = signal.ProtocolType;
                    }

                    SignalRejectReason rejectReason;

                    if (IsSignalDataTypeSupported(signal, connSignalMaxBit, connSupportedBitWidths, out rejectReason))
                    {
                        if (signalNames.Count == 0 || IsSignalInSignalNameList(signalNames, signal, compareNamesCaseInsensitive))
                        {
                            // Without a DAQ list name only locally optimized signals are selected;
                            // with one every matching signal is selected and assigned to the found
                            // list.
                            if (string.IsNullOrEmpty(daqListName))
                            {
                                if (signal.SignalType == ImportedSignalType.Measurement)
                                {
                                    signal.Selected = true;
                                    signal.SplitArray = splitArrays;
                                    importedNewSignals = true;
                                }
                            }
                            else
                            {
                                // A set signal is a signal that holds the state "selected" 
                                signal.Selected = true;
                                signal.DaqList = daqList;
                                signal.SplitArray = splitArrays;
                                importedNewSignals = true;
                            }
                        }
                    }
                }

                if (clear)
                {
                    // Remove old protocol and signal information in connector
                    //-----
                    if (!importedNewSignals)
                    {
                        return;
                    }

                    connector.EditClear();
                }

                // Transfer signals into connector
                //-----
                missingSignalHandling = MissingSignalHandling.KeepSignals;

                ChangeProtocolType = false;

                // The third argument is true only in this overload, which differs from the other
                // imports that pass all false.
                TransferSelectedSignalsToModel(false, false,
                    true, false);
            }
            catch (Exception ex)
            {
                FireErrorMessage(ex.Message, MessageType.Error, false);
                throw;
            }
            finally
            {
                //unregister handler
                Importer.ErrorMessageHandler -= ImporterErrorMessageHandler;
            }
        }
    }
}
