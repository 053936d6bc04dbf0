/*
 * Finds which existing ECUs and signals in the bus model come from the same description file as a
 * new import, so the import can be matched against them. GetEcuCountsByProtocols walks every ECU
 * in BusConnector.EcuList, counts protocols by type and picks the ECU that matches the file and
 * selection. DetectExistingSignals gathers the signals of the old non-diagnostic ECUs through
 * CollectExistingSignals and looks up each imported signal in them. Matched import signals get
 * their selection, sampling rate, cyclic flag and DAQ list copied from the model, and the model
 * signals left unmatched are returned. CollectExistingSignals refills the shared oldSignalList
 * field on each call and also sets the progress maximum that DetectExistingSignals then advances.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.IO;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// IsProtocolSupported tests protocol values against this bit mask. A protocol passes when
        /// its integer value shares at least one set bit with the mask.
        /// </summary>
        private const int SupportedProtocolsMask = 0x1FFFFF;

        /// <summary>
        /// Gets the ECU count belonging to each protocol
        /// </summary>
        protected int GetEcuCountsByProtocols(string fileName, string selectedEcuName, bool diagnosticProtocol, out Dictionary<ProtocolTypes, int> ecuCountByProtocol, out IEcu oldEcu)
        {
            // The out value starts as null and stays null unless an ECU matches the file, the
            // selected name and the diagnostic flag. The return value counts ECUs across the whole
            // list, not only those matching the file.
            oldEcu = null;

            // Every key is seeded with zero so the increments below never meet a missing key. When
            // the method returns early, callers still get this fully zeroed dictionary.
            ecuCountByProtocol = new Dictionary<ProtocolTypes, int> {
                { ProtocolTypes.CCP, 0 },
                { ProtocolTypes.KWPonCAN, 0 },
                { ProtocolTypes.FreeRunning, 0 },
                { ProtocolTypes.GMLan, 0 },
                { ProtocolTypes.LIN, 0 },
                { ProtocolTypes.UDS, 0 },
                { ProtocolTypes.UDSonCANFD, 0 },
                { ProtocolTypes.UDSonEthernet, 0 },
                { ProtocolTypes.XCPonCAN, 0 },
                { ProtocolTypes.XCPonCANFD, 0 },
                { ProtocolTypes.XCPonUDP, 0 },
                { ProtocolTypes.XCPonTCP, 0 },
                { ProtocolTypes.XCPonTCPfx, 0 },
                { ProtocolTypes.XCPonFlexRay, 0 },
                { ProtocolTypes.FlexRay, 0 },
                { ProtocolTypes.J1939, 0 },
                { ProtocolTypes.J1939WithDiagnostic, 0 },
                { ProtocolTypes.SomeIp, 0 },
                { ProtocolTypes.Pdu, 0 },
                { ProtocolTypes.DltTcp, 0 },
                { ProtocolTypes.DltUdp, 0 }
            };

            // With no ECU list the result is 0, oldEcu stays null and every protocol count stays
            // 0.
            if (BusConnector.EcuList == null) return 0;

            // The result is walked as IEcu below, so it is expected to hold only ECU objects.
            IParamObjectList paramList = BusConnector.EcuList.GetChildListWithType(typeof(IEcu), true);

            // FileInfo.Name drops the directory part, so only the bare file name is compared with
            // the A2LFile stored on each ECU.
            FileInfo fi = new FileInfo(fileName);

            int ecuCount = 0;

            foreach (IEcu ecu in paramList)
            {
                // A match is either an exact name match or a .JBC import paired with a .DBC ECU of
                // the same base name. For example, "Truck.jbc" matches "Truck.DBC": the extensions
                // are compared without regard to case, and removing the last four characters
                // leaves "Truck" on both sides. That base-name comparison is case-sensitive.
                if (ecu.A2LFile == fi.Name || (fi.Name.EndsWith(".JBC", StringComparison.OrdinalIgnoreCase) && ecu.A2LFile.EndsWith(".DBC", StringComparison.OrdinalIgnoreCase)
                    && fi.Name.Remove(fi.Name.Length - 4).Equals(ecu.A2LFile.Remove(ecu.A2LFile.Length - 4))))
                {
                    // An empty selectedEcuName accepts any matching ECU. The loop does not break,
                    // so when several ECUs qualify, the last one in list order becomes oldEcu.
                    if ((string.IsNullOrEmpty(selectedEcuName) || ecu.EcuKey.Equals(selectedEcuName))
                       && EcuContainsDiagnosticProtocol(ecu) == diagnosticProtocol)
                    {
                        oldEcu = ecu;
                    }
                }

                // This flag decides whether the ECU adds to the returned count. The per-protocol
                // dictionary counts are raised even when it stays false.
                bool hasProtocol = false;

                // The first type test that succeeds wins. The order therefore decides which
                // counter a protocol lands in when it implements more than one of these
                // interfaces, for example the CAN FD variants, which are tested before their plain
                // counterparts.
                foreach (IProtocol protocol in ecu.Protocols)
                {
                    if (protocol is ICcpProtocol)
                    {
                        ecuCountByProtocol[ProtocolTypes.CCP]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IKwpOnCanProtocol)
                    {
                        ecuCountByProtocol[ProtocolTypes.KWPonCAN]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IXcpProtocolCanFd)
                    {
                        ecuCountByProtocol[ProtocolTypes.XCPonCANFD]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IXcpProtocolCan)
                    {
                        ecuCountByProtocol[ProtocolTypes.XCPonCAN]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IXcpProtocolUdp)
                    {
                        ecuCountByProtocol[ProtocolTypes.XCPonUDP]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IXcpProtocolTcp && !(protocol is IXcpProtocolIxxatFlexRay))
                    {
                        // The FlexRay-via-TCP XCP type also passes the IXcpProtocolTcp test, so it
                        // is excluded here. Without that exclusion it would be counted as XCPonTCP
                        // and the XCPonTCPfx branch below would never run.
                        ecuCountByProtocol[ProtocolTypes.XCPonTCP]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IXcpProtocolIxxatFlexRay)
                    {
                        ecuCountByProtocol[ProtocolTypes.XCPonTCPfx]++;
                        hasProtocol = true;
                    }
                    else if (protocol is ILinProtocol)
                    {
                        // LIN, FreeRunning and J1939 raise their counters but leave hasProtocol
                        // false. An ECU with only these protocols therefore adds nothing to the
                        // returned ECU count.
                        ecuCountByProtocol[ProtocolTypes.LIN]++;
                    }
                    else if (protocol is IFreeRunningProtocol)
                    {
                        ecuCountByProtocol[ProtocolTypes.FreeRunning]++;
                    }
                    else if (protocol is IJ1939Protocol)
                    {
                        ecuCountByProtocol[ProtocolTypes.J1939]++;
                        // A J1939 protocol also counts toward J1939WithDiagnostic, because status
                        // signals are handled under that protocol type.
                        ecuCountByProtocol[ProtocolTypes.J1939WithDiagnostic]++; // Status Signals
                    }
                    else if (protocol is IGmLanProtocol)
                    {
                        ecuCountByProtocol[ProtocolTypes.GMLan]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IUdsProtocolCanFd)
                    {
                        // This is tested before IUdsProtocol, so a UDS-on-CAN-FD protocol that
                        // also satisfies IUdsProtocol is counted only under UDSonCANFD.
                        ecuCountByProtocol[ProtocolTypes.UDSonCANFD]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IUdsProtocol)
                    {
                        ecuCountByProtocol[ProtocolTypes.UDS]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IUdsProtocolEth)
                    {
                        ecuCountByProtocol[ProtocolTypes.UDSonEthernet]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IXcpProtocolFlexRay)
                    {
                        ecuCountByProtocol[ProtocolTypes.XCPonFlexRay]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IFlexRayProtocol)
                    {
                        ecuCountByProtocol[ProtocolTypes.FlexRay]++;
                        hasProtocol = true;
                    }
                    else if (protocol is ISomeIpProtocol)
                    {
                        ecuCountByProtocol[ProtocolTypes.SomeIp]++;
                        hasProtocol = true;
                    }
                    else if (protocol is IPduProtocol)
                    {
                        ecuCountByProtocol[ProtocolTypes.Pdu]++;
                        hasProtocol = true;
                    }
                }
                // Each ECU adds at most one to the result, however many of its protocols matched.
                if (hasProtocol)
                    ecuCount++;
            }

            return ecuCount;
        }

        /// <summary>
        /// Uses a bitwise AND with SupportedProtocolsMask. A value whose set bits all lie outside
        /// the mask gives 0 and returns false.
        /// </summary>
        public static bool IsProtocolSupported(ProtocolTypes proto)
        {
            // ProtocolTypes.None is tested separately by callers, so this check is not relied on
            // to reject it.
            return ((int)proto & SupportedProtocolsMask) != 0;
        }

        /// <summary>
        /// Convenience overload without name-only sync. The moves dictionary is created here and
        /// dropped afterwards, and with syncByNameOnly false nothing is recorded in it anyway.
        /// </summary>
        protected List<ISignal> DetectExistingSignals(ICollection<IImportDialogSignal> importedSignalList, ProtocolTypes selectedProto, bool sync)
        {
            Dictionary<ISignal, ISignal> signalsMoved = new Dictionary<ISignal, ISignal>();
            return DetectExistingSignals(importedSignalList, selectedProto, sync, false, signalsMoved);
        }

        /// <summary>
        /// Matches each signal in signalList.AllSignals against the signals of old ECUs built from
        /// the same file. Signals accepted by protocol are appended to importedSignalList, and the
        /// model signals that no import signal claimed are returned. When sync and syncByNameOnly
        /// are both true, signalsMoved receives old-to-new pairs for signals whose parent name
        /// changed.
        /// </summary>
        protected List<ISignal> DetectExistingSignals(ICollection<IImportDialogSignal> importedSignalList, ProtocolTypes selectedProto, bool sync, bool syncByNameOnly, Dictionary<ISignal, ISignal> signalsMoved)
        {
            // Only the first imported ECU is used below to find the source file, so an empty list
            // ends the call early. In that case importedSignalList is left untouched and no
            // existing signals are reported.
            if (Importer.ImportedEcuList.Count < 1)
            {
                return new List<ISignal>();
            }

            // get ECU:erna som finns länkade till konverteringsfilen
            List<IEcu> oldEcus = FindOldEcusFromSameFile(Importer.ImportedEcuList[0].A2LFile, Importer.ImportedEcuList[0].SourcePath, false);

            // CollectExistingSignals appends the protocols of each scanned ECU to modelProtocols.
            // FindSignalInModel later searches these protocols.
            List<IProtocol> modelProtocols = new List<IProtocol>();
            Dictionary<string, List<ISignal>> signalsToSyncWith = new Dictionary<string, List<ISignal>>();

            foreach (IEcu oldEcu in oldEcus)
            {
                // ECUs that carry a diagnostic protocol are skipped entirely, so their signals can
                // never be matched or reported as missing.
                if (!EcuContainsDiagnosticProtocol(oldEcu))
                {
                    Dictionary<string, List<ISignal>> signalDic = CollectExistingSignals(oldEcu, modelProtocols);
                    foreach (string key in signalDic.Keys)
                    {
                        // When several old ECUs share a signal key, their lists are concatenated
                        // under that one key instead of replacing each other.
                        if (signalsToSyncWith.ContainsKey(key))
                            signalsToSyncWith[key].AddRange(signalDic[key]);
                        else
                            signalsToSyncWith.Add(key, signalDic[key]);
                    }
                }
            }

            // Counts matched signals for progress reporting only.
            int step = 0;

            // True for the XCP, CCP and GMLan selections. It is reused further down to decide
            // whether DAQ list or transmission class information is copied from the model.
            bool nonArrayProtocol = selectedProto == ProtocolTypes.XCPonCAN ||
                selectedProto == ProtocolTypes.XCPonCANFD ||
                selectedProto == ProtocolTypes.XCPonFlexRay ||
                selectedProto == ProtocolTypes.XCPonTCP ||
                selectedProto == ProtocolTypes.XCPonTCPfx ||
                selectedProto == ProtocolTypes.XCPonUDP ||
                selectedProto == ProtocolTypes.CCP ||
                selectedProto == ProtocolTypes.GMLan;

            // checkForStatusSignals is a class field, so its value persists after this call. It
            // may also be reassigned per signal inside the loop below.
            checkForStatusSignals = (selectedProto == ProtocolTypes.J1939WithDiagnostic);
            // Every existing signal starts out here, and each match removes one or more of them.
            // Whatever remains at the end is returned as the set of model signals absent from the
            // import.
            List<ISignal> signalsNotFoundInImport = new List<ISignal>();

            foreach (List<ISignal> signals in signalsToSyncWith.Values)
            {
                foreach (ISignal signal in signals)
                {
                    signalsNotFoundInImport.Add(signal);
                }
            }


            // Cache for the data-type check. The supported types and their maximum bit count are
            // only refetched from BusConnector when the protocol changes from one checked signal
            // to the next.
            int sigBitCount = 0;
            ICollection<DataType> supportedDataTypes = null;
            ProtocolTypes protoOfSupportedDataTypes = ProtocolTypes.None;

            // Gå igenom alla signaler i konverteringsfilen
            foreach (IImportDialogSignal signal in signalList.AllSignals)
            {
                // When status signals are the selected target, plain J1939 signals are treated as
                // J1939WithDiagnostic. Without this they would fail the protocol-equality test
                // below.
                ProtocolTypes sigProtocol = signal.ProtocolType;
                // Sync J1939 to Status Signals
                if (sigProtocol == ProtocolTypes.J1939 && selectedProto == ProtocolTypes.J1939WithDiagnostic)
                {
                    sigProtocol = ProtocolTypes.J1939WithDiagnostic;
                }
                // workaround to identify Status Signals in Import dialog
                if (sync && selectedProto == ProtocolTypes.None)
                {
                    // With no protocol selected during sync, the status-signal check is recomputed
                    // for each signal from that signal's own protocol.
                    checkForStatusSignals = sigProtocol == ProtocolTypes.J1939WithDiagnostic ||
                                            sigProtocol == ProtocolTypes.J1939;
                }

                // Signals failing this test are neither matched nor added to importedSignalList.
                if (IsProtocolSupported(sigProtocol) && sigProtocol != ProtocolTypes.None)
                {
                    if (selectedProto == ProtocolTypes.None || sigProtocol == selectedProto) // Om rätt ProtocolType
                    {
                        // When no old signals exist, as on a first import, matching is skipped and
                        // the signal goes straight to importedSignalList.
                        if (signalsToSyncWith.Count > 0)
                        {
                            // Signals with keys unknown to the model still enter this block during
                            // a status-signal check, so that their status flags are reset and
                            // looked up.
                            if (signalsToSyncWith.ContainsKey(signal.SignalKey) || checkForStatusSignals)
                            {
                                // Name search including Array Signals
                                bool splitArray = signalList.AllSignals.FindAll(o => o.Name.Equals(signal.Name)).Count > 1;
                                bool splitArrayOld;
                                // Returns the model counterpart, or null when there is none. It
                                // also reports through splitArrayOld whether the model signal is
                                // one element of a split array.
                                ISignal signalInModel = FindSignalInModel(modelProtocols, signal, signalsToSyncWith, out splitArrayOld, syncByNameOnly, splitArray);
                                if (signalInModel != null)
                                {
                                    // For a split array, the import signal records the indices of
                                    // older model elements in its CSV index list, and those
                                    // elements are no longer counted as missing.
                                    if (splitArrayOld)
                                    {
                                        string sigKey = ((IImportedSignal)signalInModel).SignalKey;

                                        IProtocol parentProtocol = signalInModel.GetAncestorWithType(typeof(IProtocol)) as IProtocol;
                                        int newArrayIndex = ((IArraySignal)signal).ArrayIndex;

                                        // gather all old array signals
                                        List<ISignal> oldArraySignals = signalsNotFoundInImport.FindAll(o =>
                                        {
                                            // An old element is collected only when it has a
                                            // non-negative index, the same key, the same parent
                                            // protocol as the matched model signal, and an index
                                            // below the new one. For example, with new index 3,
                                            // model elements 0, 1 and 2 are collected, while 3 and
                                            // above are not.
                                            return ((IArraySignal)o).ArrayIndex >= 0 &&
                                                ((IImportedSignal)o).SignalKey.Equals(sigKey) &&
                                                parentProtocol.Equals(o.GetAncestorWithType(typeof(IProtocol))) &&
                                                ((IArraySignal)o).ArrayIndex < newArrayIndex;
                                        });

                                        // setup CSV array index list
                                        signal.CsvArrayIndexList.Clear();
                                        foreach (IArraySignal arraySignal in oldArraySignals)
                                        {
                                            // An element whose parent is not a DAQ list is
                                            // recorded with an empty DAQ list name.
                                            IDaqList arraySignalDaqList = arraySignal.Parent as IDaqList;
                                            string daqListName = (arraySignalDaqList != null) ? arraySignalDaqList.Name : string.Empty;
                                            signal.CsvArrayIndexList.Add(arraySignal.ArrayIndex, daqListName);

                                            // #12747: remove old array signals for single signal sync
                                            signalsNotFoundInImport.Remove(arraySignal);
                                        }
                                    }
                                    else
                                    {
                                        // The single model signal that was matched is no longer
                                        // missing.
                                        signalsNotFoundInImport.Remove(signalInModel);
                                    }

                                    // update CSV setup
                                    if (sync)
                                    {
                                        // Refreshes the data-type cache declared before the loop
                                        // when this signal's protocol differs from the cached one.
                                        if (protoOfSupportedDataTypes != signal.ProtocolType)
                                        {
                                            supportedDataTypes = BusConnector.GetSupportedDataTypes(sigProtocol);
                                            sigBitCount = GetMaxSignalBitCount(supportedDataTypes);
                                            protoOfSupportedDataTypes = sigProtocol;
                                        }

                                        SignalRejectReason reason;
                                        // A signal whose data type is rejected is passed to
                                        // HandleInvalidSignal. The continue then skips selection,
                                        // the flag resets below and the append to
                                        // importedSignalList.
                                        if (!IsSignalDataTypeSupported(signal, sigBitCount, supportedDataTypes, out reason))
                                        {
                                            HandleInvalidSignal(signalsToSyncWith, signal, signalInModel, reason);
                                            continue;
                                        }

                                        // let signal know if it's moving in the tree
                                        if (syncByNameOnly)
                                        {
                                            // Each signal type is checked on its own, and a pair
                                            // is recorded only when the parent names differ under
                                            // ordinal comparison.
                                            ICanDBSignal fromCanDBSignal = signalInModel as ICanDBSignal;
                                            if (fromCanDBSignal != null)
                                            {
                                                if (!signal.Parent.Name.Equals(fromCanDBSignal.Parent.Name, StringComparison.Ordinal))
                                                {
                                                    // Dictionary.Add throws on a key that is already
                                                    // present, so each model signal can be recorded as
                                                    // moved at most once per call.
                                                    signalsMoved.Add(fromCanDBSignal, signal);
                                                }
                                            }

                                            IFlexRaySignal fromFlxSignal = signalInModel as IFlexRaySignal;
                                            if (fromFlxSignal != null)
                                            {
                                                if (!signal.Parent.Name.Equals(fromFlxSignal.Parent.Name, StringComparison.Ordinal))
                                                {
                                                    signalsMoved.Add(fromFlxSignal, signal);
                                                }
                                            }

                                            IJ1939Signal fromJ1939Signal = signalInModel as IJ1939Signal;
                                            if (fromJ1939Signal != null)
                                            {
                                                if (!signal.Parent.Name.Equals(fromJ1939Signal.Parent.Name, StringComparison.Ordinal))
                                                {
                                                    signalsMoved.Add(fromJ1939Signal, signal);
                                                }
                                            }

                                            IDltSignal fromDltSignal = signalInModel as IDltSignal;
                                            if (fromDltSignal != null)
                                            {
                                                if (!signal.Parent.Name.Equals(fromDltSignal.Parent.Name, StringComparison.Ordinal))
                                                {
                                                    signalsMoved.Add(fromDltSignal, signal);
                                                }
                                            }
                                        }
                                    }

                                    // Update signals from the SignalList with information from the ECU's signal
                                    signal.Selected = true;
                                    // The import signal inherits the split-array state of its
                                    // model counterpart, not the splitArray value computed from
                                    // the import list.
                                    signal.SplitArray = splitArrayOld;

                                    if (!sync)
                                    {
                                        // The model's sampling rate is taken only when the model
                                        // signal is cyclic. Signal types without a Cyclic property
                                        // keep the default of true and always take it.
                                        bool setSampleRate = true;
                                        ICanDBSignal fromCanDBSignal = signalInModel as ICanDBSignal;
                                        if (fromCanDBSignal != null)
                                        {
                                            setSampleRate = fromCanDBSignal.Cyclic;
                                            signal.Cyclic = setSampleRate;
                                        }
                                        else if (signalInModel is IFlexRaySignal)
                                        {
                                            setSampleRate = ((IFlexRaySignal)signalInModel).Cyclic;
                                            signal.Cyclic = setSampleRate;
                                        }
                                        else if (signalInModel is IJ1939Signal)
                                        {
                                            setSampleRate = ((IJ1939Signal)signalInModel).Cyclic;
                                            signal.Cyclic = setSampleRate;
                                        }

                                        if (setSampleRate)
                                        {
                                            signal.SamplingRate = signalInModel.SamplingRate;
                                        }
                                    }
                                    else
                                    // For all protocol there is only one sampling rate available
                                    // Because of that it seems to be impossible that the ECU has multi daqLists
                                    // therefore we don't have to set the daqList information, because it is already
                                    // included
                                    if (sigProtocol != ProtocolTypes.LIN &&
                                        sigProtocol != ProtocolTypes.FreeRunning &&
                                        sigProtocol != ProtocolTypes.J1939WithDiagnostic &&
                                        sigProtocol != ProtocolTypes.J1939
                                    )
                                    {
                                        signal.SamplingRate = signalInModel.SamplingRate;
                                    }

                                    // && binds tighter than ||, so this is nonArrayProtocol OR (no
                                    // protocol selected AND the signal's own protocol is one of
                                    // these XCP, CCP or GMLan types).
                                    if (nonArrayProtocol ||
                                        selectedProto == ProtocolTypes.None &&
                                        (
                                            sigProtocol == ProtocolTypes.XCPonCANFD ||
                                            sigProtocol == ProtocolTypes.XCPonFlexRay ||
                                            sigProtocol == ProtocolTypes.XCPonTCPfx ||
                                            sigProtocol == ProtocolTypes.XCPonUDP ||
                                            sigProtocol == ProtocolTypes.XCPonTCP ||
                                            sigProtocol == ProtocolTypes.GMLan ||
                                            sigProtocol == ProtocolTypes.CCP ||
                                            sigProtocol == ProtocolTypes.XCPonCAN
                                        )
                                    )
                                    {
                                        bool isXcpEvent = false;
                                        ICcpSignal ccpSig = signalInModel as ICcpSignal;
                                        // A CCP model signal of measurement type is skipped here,
                                        // so no DAQ list is copied for it.
                                        if (ccpSig != null && ccpSig.SignalType == ImportedSignalType.Measurement)
                                        {
                                            isXcpEvent = true;
                                        }

                                        if (!isXcpEvent)
                                        {
                                            // The parent is tested as a CCP DAQ list first, then
                                            // as an XCP DAQ list, then as a transmission class.
                                            // Any other parent leaves signal.DaqList unchanged.
                                            ICcpDaqList ccpDaqList = signalInModel.Parent as ICcpDaqList;
                                            IXcpDaqList xcpDaqList = signalInModel.Parent as IXcpDaqList;
                                            ITransmissionClass transmissionClass = signalInModel.Parent as ITransmissionClass;
                                            if (ccpDaqList != null)
                                            {
                                                signal.DaqList = new ImportedCcpDaqList(ccpDaqList);
                                            }
                                            else if (xcpDaqList != null)
                                            {
                                                // The XCP wrapper also receives the DAQ list's
                                                // parent cast to IXcpProtocol, so that parent must
                                                // be an XCP protocol.
                                                signal.DaqList = new ImportedXcpDaqList(xcpDaqList, (IXcpProtocol)xcpDaqList.Parent);
                                            }
                                            else if (transmissionClass != null)
                                            {
                                                signal.DaqList = new ImportedGmLanTransmissionClass(transmissionClass);
                                            }
                                        }
                                    }

                                    // Only matched signals advance the counter, in line with the
                                    // progress maximum that CollectExistingSignals sets from the
                                    // number of existing signals.
                                    step++;

                                    // The step size may need to be increased since SignalList can be large
                                    if (step % SIGNALS_PER_PROGRESS_STEP_TRANSFER == 0)
                                    {
                                        // One progress step is made per
                                        // SIGNALS_PER_PROGRESS_STEP_TRANSFER matches.
                                        PerformStep();
                                    }
                                }

                                //  #25012
                                signal.CreateFMISignal = false;
                                // These flags are cleared for every signal reaching this point,
                                // whether or not a model signal was found, so values from an
                                // earlier pass never carry over.
                                signal.CreateOcSignal = false;

                                // #22041: always reset CreateStatusSignal - protocol specific:
                                signal.CreateStatusSignal = false;
                                if (checkForStatusSignals)
                                {
                                    // The J1939 status-signal lookup runs after the reset, so only
                                    // a status signal found in the model sets the flag again. It
                                    // may also remove entries from signalsNotFoundInImport.
                                    FindJ1939StatusSignalInModel(signal, signalsToSyncWith, signalsNotFoundInImport, sync, syncByNameOnly);
                                }
                            }

                        }

                        // Accepted signals are appended whether or not they were matched. Only the
                        // data-type rejection path above skips this.
                        importedSignalList.Add(signal);

                    }
                }
            }

            // Model signals that no import signal claimed.
            return signalsNotFoundInImport;
        }

        #region IHaveEcu helpers

        /// <summary>
        /// Collects the existing signals of one ECU, keyed by string, into new lists. As a side
        /// effect it adds that ECU's protocols to modelProtocols and updates the progress bar. A
        /// null ECU yields an empty dictionary.
        /// </summary>
        private Dictionary<string, List<ISignal>> CollectExistingSignals(IEcu oldEcu, List<IProtocol> modelProtocols)
        {
            // oldSignalList is a shared field that is reset on every call, so it only ever holds
            // the signals of the latest ECU.
            oldSignalList.Clear();
            if (oldEcu != null)
            {
                GetAllExistingSignals(oldEcu, oldSignalList, modelProtocols);
                if (oldSignalList.Count > 0)
                {
                    // Integer division sets the progress maximum. For example, 250 signals with a
                    // step size of 100 gives 2. Because this runs once per old ECU, each ECU that
                    // has signals overwrites the previous maximum.
                    SetProgressMaximum(oldSignalList.Count / SIGNALS_PER_PROGRESS_STEP_TRANSFER);
                    SetProgressStatus(Resources.PROGRESS_TEXT_SERCHING_SIGNALS);
                }
            }

            //kopiera till ny lista för att slippa loopa i lista som modifieras
            Dictionary<string, List<ISignal>> sigs = new Dictionary<string, List<ISignal>>();
            // The returned dictionary and lists are new objects, so later AddRange merges in
            // DetectExistingSignals change only these copies and not the lists held in
            // oldSignalList.
            foreach (string key in oldSignalList.Keys)
            {
                List<ISignal> list = new List<ISignal>();
                foreach (ISignal i in oldSignalList[key])
                {
                    list.Add(i);
                }
                sigs.Add(key, list);
            }

            return sigs;
        }
        #endregion //IHaveEcu helpers

    }
}
