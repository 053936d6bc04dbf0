/*
 * Imports measurement signals from a description file, optionally guided by CSV text, and also
 * synchronizes signals or diagnostic jobs against a newer file, detects importable variants and
 * imports diagnostic files. In the CSV path the CSV is parsed first, then SetupImporter and
 * PrescanFile prepare the importer, a variant or A2L transport layer is picked, and the protocol
 * is resolved. After that, the signals in signalList are selected and given DAQ lists from
 * matching CSV rows, and TransferSelectedSignalsToModel writes them to the model. The entry points
 * share state: BusConnector, Factory, Importer and the fields supportedProtocols, signalList and
 * missingSignalHandling, all set before the internal helpers run. Each try path removes the
 * importer's event handlers in its finally block, so they are detached on success, early return
 * and exception alike.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Import.CanDbImporter;
using CALVETIX.Import.DiagnosticImporter;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.LdfImporter;
using CALVETIX.Import.ODXImporter;
using CALVETIX.Import.PDXImporter;
using CALVETIX.Import.UdsAcquisitionXmlImporter;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Set by ImportSignalsFromFile only when the resolved protocol is not None, so a None
        /// result keeps the value from an earlier import.
        /// </summary>
        public ProtocolTypes SelectedProtocol
        {
            get;
            protected set;
        }
        /// <summary>
        /// Assigned by the synchronization and diagnosis entry points before any helper runs,
        /// because those helpers read it, for example SupportedProtocols and EcuList.
        /// </summary>
        public IBusConnectorImporter BusConnector
        {
            get;
            protected set;
        }
        public IAcquisitionFactory Factory
        {
            get;
            protected set;
        }
        /// <summary>
        /// Replaced by each synchronization entry point with an importer chosen for the new file;
        /// the finally blocks unsubscribe from its events.
        /// </summary>
        public IImporterInterface Importer
        {
            get;
            protected set;
        }
        
        /// <summary>
        /// csvDefinition holds CSV text, not a path. An empty CSV name list selects every supported
        /// signal; otherwise only signals matching CSV rows are selected, with sample rates and DAQ
        /// lists taken from those rows. With clear set, the connector is emptied only if at least
        /// one signal got selected.
        /// </summary>
        public void ImportSignalsFromFile(string fileName, ProtocolTypes protocolToImport, string variantName, string csvDefinition, IBusConnectorImporter connector, IAcquisitionFactory destFactory, bool clear, bool splitArrays, bool compareNamesCaseInsensitive = false)
        {

            #region read csv signal definition => detect header in csv file
            // Each read gets its own stream built from the same text, so the header check and the
            // row read both start at the beginning of the CSV.
            bool csvHasHeaderInFile = false;
            using (Stream csvFileStream = GenerateStreamFromString(csvDefinition))
            {
                csvHasHeaderInFile = CheckForCsvHeaderInFile(csvFileStream);
                csvFileStream.Close();
            }

            //read signal names and DAQ list assignments from csv file
            StreamReader reader = new StreamReader(GenerateStreamFromString(csvDefinition));
            // ReadCsvFile collects the column names it does not recognize here; each one produces
            // a separate warning, and the import still goes on.
            List<string> UnknownColumnNames = new List<string>();
            List<CsvSelectedSignal> csvSignalDefinition = ReadCsvFile(reader, null, protocolToImport, UnknownColumnNames, csvHasHeaderInFile);
            if (UnknownColumnNames.Count > 0)
            {
                foreach (string unknownColumn in UnknownColumnNames)
                {
                    FireErrorMessage(
                        string.Format(Resources.WARNING_UNKNOWN_CSV_COLUMN_NAME, unknownColumn),
                        MessageType.Warning,
                        true);
                }
            }
            // The wrapper's SignalNames count decides below between selecting the whole file and
            // matching row by row.
            CsvSelectedSignalList csl = new CsvSelectedSignalList(csvSignalDefinition, this);
 
            #endregion

            #region prepare import and read signals from file
            // This call sits outside the try, so an exception here is not reported through
            // FireErrorMessage and skips the finally block.
            SetupImporter(fileName, protocolToImport, connector, destFactory);

            try
            {
                // The prescan comes before the variant selection, so SelectA2lTransportLayer and
                // SelectElementToImport work on an importer that has already scanned the file.
                Importer.PrescanFile();

                #region handle multi layer protocols
                // With a variant name, the six XCP transports go to the A2L layer selection and
                // every other protocol goes to SelectElementToImport. Without a variant name,
                // SelectElementToImport always runs. Both XCP case groups make the same call.
                if (!string.IsNullOrEmpty(variantName))
                {
                    switch (protocolToImport)
                    {
                        //A2L has 2 sections per protocol instance => detect available variants
                        case ProtocolTypes.XCPonCAN:
                        case ProtocolTypes.XCPonFlexRay:
                        case ProtocolTypes.XCPonTCP:
                        case ProtocolTypes.XCPonTCPfx:
                            SelectA2lTransportLayer(variantName, protocolToImport);
                            break;
                        //A2L has 2 protocols in 1 section to be distinguished => detect available variants
                        case ProtocolTypes.XCPonCANFD:
                        case ProtocolTypes.XCPonUDP:
                            SelectA2lTransportLayer(variantName, protocolToImport);
                            break;
                        default:
                            SelectElementToImport(fileName, variantName);
                            break;
                    }
                }
                else
                {
                    SelectElementToImport(fileName, variantName);
                }
                #endregion

                // The protocol is passed by ref, so the check can change it; a false result ends
                // the import with nothing transferred.
                if (!CheckIfProtocolExists(ref protocolToImport))
                {
                    return;
                }

                // A combined flag value is reduced to its lowest set bit; for example, flags at
                // bits 2 and 5 leave only the bit-2 protocol.
                List<ProtocolTypes> protocolList = ProtocolValue2List(protocolToImport);
                if (protocolList.Count > 1)
                {
                    //take first protocol am available protocol list, signal dialog may split signals from different protocols to separate daq lists
                    protocolToImport = protocolList[0];
                }

                if (protocolToImport != ProtocolTypes.None)
                {
                    SelectedProtocol = protocolToImport;
                }
                // The loop below walks signalList.AllSignals after this call.
                ImportAndDetectExistingSignals(protocolToImport);

                bool signalSelected = false;
                ProtocolTypes importedSignalsProtocol = ProtocolTypes.None;
                int maxSignalBitCount = 0;
                ICollection<DataType> supportedDataTypes = null;
                bool needUpdatedDaqLists = false;
                // The supported data types and the maximum bit count are fetched again only when
                // the protocol differs from the previous signal's. For protocols in the order A,
                // A, B, A that means three lookups.
                foreach (IImportDialogSignal signal in signalList.AllSignals)
                {
                    if (importedSignalsProtocol != signal.ProtocolType)
                    {
                        supportedDataTypes = connector.GetSupportedDataTypes(signal.ProtocolType);
                        maxSignalBitCount = GetMaxSignalBitCount(supportedDataTypes);
                        importedSignalsProtocol = signal.ProtocolType;
                    }
                    SignalRejectReason reason;
                    // Signals with an unsupported data type are never selected; the reject reason
                    // is not used here.
                    if (IsSignalDataTypeSupported(signal, maxSignalBitCount, supportedDataTypes, out reason))
                    {
                        if (csl.SignalNames.Count < 1) // when csv import is started from main menu (instead from signal dialog), no signals are selected, but csv list has to be processed completely
                        {
                            signal.Selected = true;
                            signal.SplitArray = splitArrays;
                            signalSelected = true;
                        }
                        else
                        {
                            bool signalMatchesUnique;
                            // A signal may match several CSV rows, for example one per array
                            // element, so the selection, sample rate and split flag are applied
                            // once for each match.
                            foreach (var sig in csl.FindMatchingCsvSignals(signal, compareNamesCaseInsensitive, out signalMatchesUnique))
                            {
                                signal.Selected = true;
                                // A missing or non-positive sample rate in the row keeps the
                                // signal's current rate.
                                if (sig.HasSampleRate && sig.SampleRate > 0)
                                {
                                    signal.SamplingRate = sig.SampleRate;
                                }
                                signal.SplitArray = splitArrays;

                                signalSelected = true;
                                // A unique match, or splitting arrays, assigns the whole signal to
                                // the row's DAQ list. Without these, only multidimensional arrays
                                // are mapped element by element, and other signals stay selected
                                // without a DAQ list.
                                if (signalMatchesUnique || splitArrays)
                                {
                                    needUpdatedDaqLists |= AssignSignalToDaqList(signal, sig, fileName, compareNamesCaseInsensitive);

                                }
                                else
                                {                                       
                                    IMultidimensionalArraySignal mai = signal as IMultidimensionalArraySignal;
                                    if (mai != null)
                                    {
                                        // If the CSV lists the array under its own full name, no
                                        // element-wise mapping is done.
                                        if (!csl.SignalNames.Contains(signal.SignalName))
                                        {
                                            string arrayName;
                                            int i2, i1, i0;
                                            bool flat;
                                            // The row name is split into a base name and up to
                                            // three indices, which are then linearized against the
                                            // array's dimensions.
                                            arrayName = ExtractArraySignalName(sig, out i2, out i1, out i0, out flat);
                                            int destLinearIndex = GetLinearArrayIndex(mai, i2, i1, i0);

                                            // If the base name is not the key, the key may already
                                            // include the first index. When base name plus [i2]
                                            // equals the key, only i1 and i0 address the element,
                                            // with -1 filling the third place. When it still
                                            // differs, i0 alone is used as the linear index.
                                            if (!arrayName.Equals(signal.SignalKey))
                                            {
                                                arrayName += String.Format("[{0}]", i2);
                                                if (!arrayName.Equals(signal.SignalKey))
                                                {
                                                    destLinearIndex = i0;
                                                }
                                                else
                                                {
                                                    destLinearIndex = GetLinearArrayIndex(mai, i1, i0, -1);
                                                }
                                            }
                                            // A negative linear index falls back to
                                            // assigning the whole signal.
                                            if (destLinearIndex >= 0)
                                            {
                                                signal.SplitArray = true;
                                                // Each linear element index is recorded once, mapped
                                                // to the row's DAQ list or message name, or to an
                                                // empty string when the row has none. A later row
                                                // for the same element is ignored. signal.DaqList
                                                // takes the last successful assignment, while the
                                                // per-element names stay in CsvArrayIndexList.
                                                if (!signal.CsvArrayIndexList.ContainsKey(destLinearIndex))
                                                {
                                                    needUpdatedDaqLists |= AssignSignalToDaqList(signal, sig, fileName, compareNamesCaseInsensitive);
                                                    if (sig.HasDaqListOrMessage)
                                                    {
                                                        signal.CsvArrayIndexList.Add(destLinearIndex, sig.DaqListOrMessageName);
                                                    }
                                                    else
                                                    {
                                                        signal.CsvArrayIndexList.Add(destLinearIndex, string.Empty);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                needUpdatedDaqLists |= AssignSignalToDaqList(signal, sig, fileName, compareNamesCaseInsensitive);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // With clear set and nothing selected, the method returns before clearing the
                // connector and transfers nothing, so existing data is left as it was.
                if (clear)
                {
                    if (!signalSelected)  // should clear only if relevant signals are detected
                    {
                        return;
                    }
                    connector.EditClear();
                }

                // Set right before the transfer so that missing signals are kept and the protocol
                // type is not changed by this import.
                missingSignalHandling = MissingSignalHandling.KeepSignals;
                ChangeProtocolType = false;

                // needUpdatedDaqLists is true once any single DAQ list assignment succeeded.
                TransferSelectedSignalsToModel(false, false, needUpdatedDaqLists, false);                     
            }
            catch (Exception e)
            {
                // The error is reported and then rethrown, so the caller still receives the
                // exception.
                FireErrorMessage(e.Message, MessageType.Error, false);
                throw;
            }
            finally
            {
                Importer.ErrorMessageHandler -= ImporterErrorMessageHandler;
            }
            #endregion
        }

        /// <summary>
        /// Finds the DAQ list, or GMLAN transmission class, that the CSV row names and sets it on
        /// the signal. A name, when present, takes precedence over the number. It returns true only
        /// when a list was found and assigned. A lookup that finds nothing raises a warning and
        /// returns false; a row with neither key returns false without a warning.
        /// </summary>
        private bool AssignSignalToDaqList(IImportDialogSignal signal, CsvSelectedSignal sig, string fileName, bool compareNamesCaseInsensitive)
        {
            string daqListOrMessageName = sig.DaqListOrMessageName;
            int daqListNumber = sig.DaqListNumber;
            

            // List number 0 is a valid key; only a negative number counts as absent.
            if (string.IsNullOrEmpty(daqListOrMessageName) && daqListNumber < 0)
            {
                // csv file holds only signal names, no daqlists
                return false;
            }

            ImportedDialogDaqList newDaqList = null;
            // Within one ECU, protocols are checked in order, and a non-null result ends that
            // ECU's protocol loop.
            foreach (IEcu ecu in signalList.EcuList)
            {
                foreach (IProtocol protocol in ecu.Protocols)
                {
                    // One protocol object is tried as CCP, then XCP, then GMLAN; each later block
                    // runs only if the earlier ones found nothing.
                    ICcpProtocol ccpProtocol = protocol as ICcpProtocol;
                    IXcpProtocol xcpProtocol = protocol as IXcpProtocol;
                    IGmLanProtocol gmLanProtocol = protocol as IGmLanProtocol;
                   
                    if (ccpProtocol != null)
                    {
                        foreach (ICcpDaqList ccpDaqList in ccpProtocol.DaqLists)
                        {
                            if (!string.IsNullOrEmpty(daqListOrMessageName))
                            {
                                // Name matching is ordinal, or ordinal ignoring case when
                                // compareNamesCaseInsensitive is set; the same rule applies to XCP
                                // lists and transmission classes.
                                if (ccpDaqList.Name.Equals(daqListOrMessageName, compareNamesCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                                {
                                    newDaqList = new ImportedCcpDaqList(ccpDaqList.Name,
                                                                                        ccpDaqList.EventNumber,
                                                                                        ccpDaqList.ListNumber,
                                                                                        ccpDaqList.DaqType);
                                    break;
                                }
                            }
                            else
                            {
                                if (ccpDaqList.ListNumber == daqListNumber)
                                {
                                    newDaqList = new ImportedCcpDaqList(ccpDaqList.Name,
                                                                                        ccpDaqList.EventNumber,
                                                                                        (uint)(long)ccpDaqList.ListNumber,
                                                                                        ccpDaqList.DaqType);
                                    break;
                                }
                            }
                        }
                    }

                    if (newDaqList != null)
                    {
                        break;
                    }

                    if (xcpProtocol != null)
                    {
                        foreach (IXcpDaqList xcpDaqList in xcpProtocol.DaqListList)
                        {
                            if (!string.IsNullOrEmpty(daqListOrMessageName))
                            {
                                if (xcpDaqList.Name.Equals(daqListOrMessageName, compareNamesCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                                {
                                    newDaqList = new ImportedXcpDaqList(xcpDaqList.Name,
                                                                                        xcpDaqList.EventNo,
                                                                                        xcpDaqList.ListNo,
                                                                                        xcpDaqList.DaqType,
                                                                                        xcpDaqList.DaqConsistency);
                                    break;
                                }
                            }
                            else
                            {
                                // XCP lists can be matched by number as well as by name, while
                                // transmission classes below are matched only by name, so a row
                                // that gives only a number never selects a GMLAN class.
                                if (xcpDaqList.ListNo == daqListNumber)
                                {
                                    newDaqList = new ImportedXcpDaqList(xcpDaqList.Name,
                                                                                        xcpDaqList.EventNo,
                                                                                        xcpDaqList.ListNo,
                                                                                        xcpDaqList.DaqType,
                                                                                        xcpDaqList.DaqConsistency);
                                    break;
                                }
                            }
                        }

                    }

                    if (newDaqList != null)
                    {
                        break;
                    }

                    if (gmLanProtocol != null)
                    {
                         foreach (ITransmissionClass tc in gmLanProtocol.TransmissionClassList)
                        {
                            if (!string.IsNullOrEmpty(daqListOrMessageName))
                            {
                                if (tc.Name.Equals(daqListOrMessageName,
                                                   compareNamesCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                                {
                                    // The transmission category fixes both the event number and
                                    // the list number. Polling uses 0 and the Polling DAQ
                                    // type. A category not listed here leaves the result null, yet
                                    // the class loop still stops, so a later class with the same
                                    // name is never tried.
                                    switch (tc.TransmissionCategory)
                                    {
                                        case TransmissionCategory.Slow:
                                            newDaqList = new ImportedGmLanTransmissionClass(tc.Name, 1, 1,
                                                DaqType.TimeSync);
                                            break;
                                        case TransmissionCategory.Medium:
                                            newDaqList = new ImportedGmLanTransmissionClass(tc.Name, 2, 2,
                                                DaqType.TimeSync);
                                            break;
                                        case TransmissionCategory.Fast:
                                            newDaqList = new ImportedGmLanTransmissionClass(tc.Name, 3, 3,
                                                DaqType.TimeSync);
                                            break;
                                        case TransmissionCategory.Polling:
                                            newDaqList = new ImportedGmLanTransmissionClass(tc.Name, 0, 0,
                                                DaqType.Polling);
                                            break;
                                    }
                                    break;
                                }
                            }
                        }
                    }

                    if (newDaqList != null)
                    {
                        break;
                    }
                }
            }

            // The warning names whichever key was searched: the name when given, otherwise the
            // number.
            if (newDaqList == null)
            {
                if (!string.IsNullOrEmpty(daqListOrMessageName))
                {
                    string msg = String.Format(Resources.ERROR_REQUESTED_DAQ_LIST_NOT_FOUND, daqListOrMessageName, fileName);
                    FireErrorMessage(msg, MessageType.Warning, false);
                }
                else
                {
                    string msg = String.Format(Resources.ERROR_REQUESTED_DAQ_LIST_NUMBER_NOT_FOUND, daqListNumber, fileName);
                    FireErrorMessage(msg, MessageType.Warning, false);
                }
            }
            else
            {
                signal.DaqList = newDaqList;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Acts only when Importer is the A2L importer and the protocol is one of the six XCP
        /// transports; otherwise it does nothing. Previous layer selections are cleared before the
        /// new one is set. The requested variant is used if present, else the first available
        /// instance; with no instances, the layer stays unselected after the clear.
        /// </summary>
        private void SelectA2lTransportLayer(string variantName, ProtocolTypes protocolToImport)
        {
            ASAP2Importer.ASAP2Importer a2lImporter = Importer as ASAP2Importer.ASAP2Importer;
            if (a2lImporter != null)
            {
                switch (protocolToImport)
                {
                    case ProtocolTypes.XCPonCAN:
                    case ProtocolTypes.XCPonFlexRay:
                    case ProtocolTypes.XCPonTCP:
                    case ProtocolTypes.XCPonTCPfx:
                    case ProtocolTypes.XCPonCANFD:
                    case ProtocolTypes.XCPonUDP:
                        a2lImporter.CollectTransportLayerInstanceNames(protocolToImport);
                        a2lImporter.ClearSelectedLayerNames();

                        List<string> availableLayerInstanceNames = GetImpotableElements(a2lImporter, protocolToImport);

                        if (availableLayerInstanceNames != null && availableLayerInstanceNames.Count > 0)
                        {
                            if (availableLayerInstanceNames.Contains(variantName))
                            {
                                a2lImporter.SetSelectedLayerName(protocolToImport, variantName);
                            }
                            else
                            {
                                //selected layer does not exist in available list, select first one instead
                                a2lImporter.SetSelectedLayerName(protocolToImport, availableLayerInstanceNames[0]);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Static and public, so callers can split a protocol value without an instance;
        /// ImportSignalsFromFile uses only the first entry.
        /// </summary>
        public static List<ProtocolTypes> ProtocolValue2List(ProtocolTypes protos)
        {
            List<ProtocolTypes> returnList = new List<ProtocolTypes>();
            //Iterate over all bits and create a list of protocol types
            for (int i = 0; i < 32; i++)
            {
                // Protocols are bit flags. Each of the 32 bits is masked out on its own, so a
                // combined value yields one entry per set bit in ascending bit order. For example,
                // a value with bits 1 and 3 set yields two entries, the bit-1 flag first. Zero
                // yields an empty list, because every mask equals None.
                ProtocolTypes bitMask = (ProtocolTypes)((int)protos & (1 << i));
                if (bitMask != ProtocolTypes.None)
                {
                    returnList.Add(bitMask);
                }
            }

            return returnList;
        }

        /// <summary>
        /// If the file has no instances for the requested layer, the instances of a paired layer
        /// are collected and reused: XCPonCAN for XCPonCANFD, XCPonTCP for XCPonUDP, and XCPonUDP for XCPonTCP.
        /// Each fallback runs only while the list is still empty.
        /// </summary>
        private List<string> GetImpotableElements(ASAP2Importer.ASAP2Importer a2lImporter, ProtocolTypes SelectedProtocol)
        {
            // Each branch checks a different protocol, so at most one fallback can run per call. A
            // fallback collects the paired layer's instances, copies them to the requested layer,
            // clears the selections and queries again; the result can still be empty or null.
            List<string> availableLayerInstanceNames = null;
            availableLayerInstanceNames = a2lImporter.GetImportableElements(SelectedProtocol);
            if (availableLayerInstanceNames == null || availableLayerInstanceNames.Count < 1)
            {
                if (SelectedProtocol == ProtocolTypes.XCPonCANFD) // restore behaviour of top down import, for backward compatibility reasons
                {
                    a2lImporter.CollectTransportLayerInstanceNames(ProtocolTypes.XCPonCAN);
                    a2lImporter.UseXcpOnCanTransportLayerInstancesForXcpOnCanFd();
                    a2lImporter.ClearSelectedLayerNames();
                    availableLayerInstanceNames = a2lImporter.GetImportableElements(SelectedProtocol);
                }
            }
            if (availableLayerInstanceNames == null || availableLayerInstanceNames.Count < 1)
            {
                if (SelectedProtocol == ProtocolTypes.XCPonUDP) // restore behaviour of top down import, for backward compatibility reasons
                {
                    a2lImporter.CollectTransportLayerInstanceNames(ProtocolTypes.XCPonTCP);
                    a2lImporter.UseXcpOnTcpTransportLayerInstancesForXcpOnUdp();
                    a2lImporter.ClearSelectedLayerNames();
                    availableLayerInstanceNames = a2lImporter.GetImportableElements(SelectedProtocol);
                }
            }
            if (availableLayerInstanceNames == null || availableLayerInstanceNames.Count < 1)
            {
                if (SelectedProtocol == ProtocolTypes.XCPonTCP) // same as above, but revers case
                {
                    a2lImporter.CollectTransportLayerInstanceNames(ProtocolTypes.XCPonUDP);
                    a2lImporter.UseXcpOnUdpTransportLayerInstancesForXcpOnTcp();
                    a2lImporter.ClearSelectedLayerNames();
                    availableLayerInstanceNames = a2lImporter.GetImportableElements(SelectedProtocol);
                }
            }
            return availableLayerInstanceNames;
        }

        /// <summary>
        /// A match on SignalKey wins; Name is tried only when that finds nothing. An empty list
        /// entry never counts as a match, because the result is tested with IsNullOrEmpty.
        /// </summary>
        private bool IsSignalInSignalNameList(IList<string> signalNames, IImportDialogSignal signal, bool compareNamesCaseInsensitive)
        {
            string name = signalNames.FirstOrDefault(o => String.Compare(o, signal.SignalKey, compareNamesCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0);
            if (string.IsNullOrEmpty(name))
            {
                //fallback for synchronizing signals, because reversion signalKey is not supported.
                name = signalNames.FirstOrDefault(o => String.Compare(o, signal.Name, compareNamesCaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0);
            }
            return !string.IsNullOrEmpty(name);
        }

        #region synchronize signals function       
        
        /// <summary>
        /// The importer is chosen for the new file with no protocol preset. Missing signals are
        /// kept, and the internal sync runs with an empty transport layer name, so no layer change
        /// is requested.
        /// </summary>
        public List<ISignal> SynchronizeSignalsFromFile( string oldFileName, string newFileName, IBusConnectorImporter connector,
                                                                 IAcquisitionFactory destFactory)
        {
            BusConnector = connector;
            Factory = destFactory;
            Importer = GetImporter(newFileName, BusConnector, ProtocolTypes.None);

            supportedProtocols = BusConnector.SupportedProtocols; 

            missingSignalHandling = MissingSignalHandling.KeepSignals;

            return SynchronizeSignalsFromFileInternal( oldFileName, newFileName, string.Empty );
        }

        /// <summary>
        /// Same setup as SynchronizeSignalsFromFile, except that newTransportLayerName is passed on
        /// to the internal synchronization.
        /// </summary>
        public List<ISignal> SynchronizeSignalsFromFileChangingTransportLayer(string oldFileName, string newFileName, IBusConnectorImporter connector,
                                                                 IAcquisitionFactory destFactory, string newTransportLayerName)
        {
            BusConnector = connector;
            Factory = destFactory;
            Importer = GetImporter(newFileName, BusConnector, ProtocolTypes.None);
            
            supportedProtocols = BusConnector.SupportedProtocols;
            missingSignalHandling = MissingSignalHandling.KeepSignals;

            return SynchronizeSignalsFromFileInternal( oldFileName, newFileName, newTransportLayerName);
        }
        #endregion

        #region multi layer protocols
        /// <summary>
        /// Uses a local importer and a throwaway signal list with DAQ signals marked unsupported,
        /// so Importer, Factory and signalList are not touched. The result is null when the
        /// importer cannot list several elements. Otherwise it has been initialized and prescanned,
        /// so the caller can query its elements directly.
        /// </summary>
        public IImporterInterfaceMultipleElements DetectImportableVariant(string fileName, ProtocolTypes protoToImport, IBusConnectorImporter connector)
        {
            IImporterInterface tmpImporter = GetImporter(fileName, connector, protoToImport);

            IImporterInterfaceMultipleElements multVariantImp = tmpImporter as IImporterInterfaceMultipleElements;

            if (tmpImporter is IImporterInterfaceMultipleElements)
            {
                bool isDaqSignalSupported = false;
                IAcquisitionFactory tmpSignalList = new ImportedSignalList(connector, isDaqSignalSupported);
                tmpImporter.Init(fileName, connector, tmpSignalList);
                tmpImporter.PrescanFile();
            }
            return multVariantImp;
        }

        #endregion

        /// <summary>
        /// The checks run in order and the first matching importer type wins; a null Importer or an
        /// unlisted type yields an empty string.
        /// </summary>
        public string GetImporterProgressCaption()
        {

            if (Importer is ASAP2Importer.ASAP2Importer)
            {
                return Resources.PROGRESS_IMPORTER_CAPTION_A2L;
            }
            if (Importer is CanDbImporter.CanDbImporter)
            {
                return Resources.PROGRESS_IMPORTER_CAPTION_DBC;
            }
            if (Importer is LdfImporter.LdfImporter)
            {
                return Resources.PROGRESS_IMPORTER_CAPTION_LDF;
            }
            if (Importer is UdsAcquisitionXmlImporter.UdsAcquisitionXmlImporter)
            {
                return Resources.PROGRESS_IMPORTER_CAPTION_UDS;
            }
            if (Importer is AutosarImporter.AutosarImporter)
            {
                return Resources.PROGRESS_IMPORTER_CAPTION_AUTOSAR;
            }
            if (Importer is FibexImporter.FibexImporter)
            {
                return Resources.PROGRESS_IMPORTER_CAPTION_FIBEX;
            }
            if (Importer is PDXImporter.PDXImporter)
            {
                return Resources.PROGRESS_IMPORTER_CAPTION_PDX;
            }
            if (Importer is DiagnosticImporter.DiagnosticImporter)
            {
                return Resources.PROGRESS_IMPORTER_CAPTION_IDF;
            }
            if (Importer is ODXImporter.ODXImporter)
            {
                return Resources.PROGRESS_IMPORTER_CAPTION_ODX;
            }
            return string.Empty;
        }

        #region diagnostic import
        /// <summary>
        /// Sets the connector, factory and supported protocols that the diagnosis import reads, but
        /// leaves Importer unchanged.
        /// </summary>
        public string ImportDiagnosis(string fileName, ProtocolTypes protoToImport, IBusConnectorImporter connector, IAcquisitionFactory destFactory, string oldEcuKey)
        {
            BusConnector = connector;
            Factory = destFactory;
            supportedProtocols = BusConnector.SupportedProtocols;
            return ImportDiagnosisFile(fileName, protoToImport, oldEcuKey);
        }
        #endregion

        #region IDF synchronization
        /// <summary>
        /// The null and empty checks throw ApplicationException before any state changes. PDX files
        /// take a separate path that works on the old and new ECU objects; other files go through
        /// PrepareJobSynchronization and CollectMissingJobs. The returned list holds the jobs
        /// reported missing.
        /// </summary>
        public List<IDiagnosticJob> SynchronizeJobsFromIdfFile(string oldFileName, string newFileName, IBusConnectorImporter connector,
                                                                              IAcquisitionFactory destFactory)
        {
            if (connector == null)
            {
                throw new ApplicationException("INTERNAL ERROR: Connector not specified.");
            }
            if (destFactory == null)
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
            BusConnector = connector;
            Factory = destFactory;
            Importer = GetDiagnosticImporter(newFileName, BusConnector, ProtocolTypes.None);

            supportedProtocols = BusConnector.SupportedProtocols;

            List<IDiagnosticJob> missingJobs;
            // The factory is probed by creating a job parameter signal; a non-null result means
            // DAQ signals are supported for the new list.
            bool daqSignalsAreSupported = (destFactory.CreateDiagnosticJobParameterSignal() != null);

            signalList = new ImportedSignalList(connector, daqSignalsAreSupported);
            Importer.Init(newFileName, BusConnector, signalList);
            // The handlers are attached only after Init, so messages raised during Init are not
            // forwarded.
            Importer.ErrorMessageHandler += ImporterErrorMessageHandler;
            Importer.ProgressHandler += ImporterProgressHandler;

            try
            {
                PDXImporter.PDXImporter pdxImporter = Importer as PDXImporter.PDXImporter;
                if (pdxImporter != null)
                {
                    // The return sits inside the try, so the finally block still detaches both
                    // handlers on the PDX path.
                    return SynchronizeJobsFromPdxFile(pdxImporter, oldFileName);
                }

                PrepareJobSynchronization(oldFileName, string.Empty);

                List<IDiagnosticJob> tmpSelectedJobs = new List<IDiagnosticJob>();
                missingJobs = CollectMissingJobs(tmpSelectedJobs);

                TransferImportedJobsToModel(false, true);
            }
            catch (Exception e)
            {
                FireErrorMessage(e.Message, MessageType.Error, false);
                throw;
            }
            finally
            {
                Importer.ErrorMessageHandler -= ImporterErrorMessageHandler;
                Importer.ProgressHandler -= ImporterProgressHandler;
            }

            return missingJobs;
        }

        /// <summary>
        /// Needs exactly one old ECU from a file with the same name and directory, and exactly one
        /// imported ECU. Otherwise it returns an empty list and transfers nothing. tmpSelectedJobs
        /// starts empty, and after CollectMissingJobsFromEcu its entries decide which job sequences
        /// stay active.
        /// </summary>
        private List<IDiagnosticJob> SynchronizeJobsFromPdxFile(PDXImporter.PDXImporter pdxImporter, string oldFileName)
        {
            List<IDiagnosticJob> missingJobs;
            
            IEcu oldEcu = null;
            if (BusConnector.EcuList != null)
            {
                // When the path has no directory part, an empty string is passed as the directory.
                System.IO.FileInfo fi = new System.IO.FileInfo(oldFileName);
                List<IEcu> oldEcus = FindOldEcusFromSameFile(fi.Name, fi.Directory != null ? fi.Directory.FullName : string.Empty, true);
                if (oldEcus.Count == 1)
                {
                    oldEcu = oldEcus[0];
                }
            }
            if (oldEcu == null)
            {
                // if old ecu not found, no jobs can be missing. Just re-import.
                return new List<IDiagnosticJob>();
            }

            // The old ECU's key is passed when set; otherwise its name is passed.
            PrepareJobSynchronization(oldFileName, string.IsNullOrEmpty(oldEcu.EcuKey) ? oldEcu.Name : oldEcu.EcuKey);


            if (pdxImporter.ImportedEcuList.Count != 1)
            {
                return new List<IDiagnosticJob>();                
            }

            IEcu newEcu = pdxImporter.ImportedEcuList[0];
            List<IDiagnosticJob> tmpSelectedJobs = new List<IDiagnosticJob>();
            missingJobs = CollectMissingJobsFromEcu(tmpSelectedJobs, newEcu, oldEcu);

            // Only the new ECU's first protocol supplies the diagnostic unit, taken from the UDS
            // protocol when it is one, otherwise from the KWP on CAN protocol.
            IUdsProtocolBase protocol = newEcu.Protocols[0] as IUdsProtocolBase;
            IKwpOnCanProtocol kwpProtocol = newEcu.Protocols[0] as IKwpOnCanProtocol;
            IDiagnostic diagnostic = protocol != null ? protocol.DiagnosticUnit : kwpProtocol.DiagnosticUnit;

            // The sequences are set up from the old ECU before the active flags below are computed
            // from them.
            SetupJobSequencesFromOldEcu(oldEcu, diagnostic);

            foreach (IDiagnosticJobSequence jobSeq in diagnostic.JobSequenceList)
            {
                //handle old IDF behaviour
                if (diagnostic.InitSequence == jobSeq || diagnostic.DeinitSequence == jobSeq ||
                    diagnostic.SignOfLifeSequence == jobSeq)
                {
                    jobSeq.Active = true;
                    continue;
                }
                // Any other sequence is active only if its first job's name exactly equals a
                // selected job's name, compared case-sensitively; an empty sequence is always
                // inactive.
                IDiagnosticJob found = tmpSelectedJobs.Find(o => jobSeq.JobList.Count > 0 && o.Name.Equals(jobSeq.JobList[0].Name));
                jobSeq.Active = found != null;
            }
            TransferImportedJobsToModel(true, true);

            return missingJobs;
        }
        #endregion
    }
}
