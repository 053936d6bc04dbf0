/*
 * Merges an imported XCP protocol into an ECU's model. It first finds the ECU's existing protocol
 * of the same transport kind, and it stops early when sync mode finds no such protocol or when no
 * imported signal is selected. Otherwise it copies the protocol settings, DAQ lists, calibration
 * pages and signals into that protocol. Existing model signals are indexed by SignalKey in two
 * dictionaries. After CollectSignalsToImport, every key left in signalsToRemove is disabled or
 * deleted according to missingSignalHandling and then dropped from the lookup that the per-signal
 * transfer calls share. Axis input quantities of curves and maps are resolved last, by searching
 * the model protocol for the referenced keys.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Handles the transfer of the xcp protocol to the model
        /// </summary>
        /// <param name="importedXcpProto">The imported xcp protocol</param>
        /// <param name="ecu">The selected ecu</param>
        /// <param name="removeUnselectedSignals">if TRUE, signals that are not selected are removed</param>
        /// <param name="configViaDaqList">if TRUE, configuration is done via DAQ lists; else via signals</param>
        /// <param name="sync">True if xcp protocol should only be synchronized with imported xcp protocol</param>
        private void TransferXcpProtocolToModel(IXcpProtocol importedXcpProto, IEcu ecu, bool removeUnselectedSignals, bool configViaDaqList, bool sync)
        {
            // Each cast yields null unless the transport layer implements that interface. More
            // than one can be non-null for a single transport, so the order of the if-chains below
            // decides which kind wins.
            var importedXcpProtoCan = importedXcpProto.TransportLayer as IXcpProtocolCan;
            var importedXcpProtoCanFd = importedXcpProto.TransportLayer as IXcpProtocolCanFd;
            var importedXcpProtoUdp = importedXcpProto.TransportLayer as IXcpProtocolUdp;
            var importedXcpProtoIxxatFlexRay = importedXcpProto.TransportLayer as IXcpProtocolIxxatFlexRay;
            // TCP is left null whenever the transport is an IxxatFlexRay one, so such a transport
            // is matched, counted and named only as TCPFX and never as plain TCP.
            var importedXcpProtoTcp = importedXcpProtoIxxatFlexRay == null ? importedXcpProto.TransportLayer as IXcpProtocolTcp : null;
            var importedXcpProtoFlexRay = importedXcpProto.TransportLayer as IXcpProtocolFlexRay;
            // Null here means the ECU holds no protocol of the matching kind yet.
            IXcpProtocol destXcpProto = FindExisitingXcpProtocol(ecu, importedXcpProtoCan, importedXcpProtoCanFd, importedXcpProtoUdp, importedXcpProtoTcp, importedXcpProtoIxxatFlexRay, importedXcpProtoFlexRay);
            // In sync mode only existing protocols are updated, so an import with no counterpart
            // in the ECU is ignored entirely.
            if (sync && destXcpProto == null)
                return;

            bool newProtocol = false;   // marks if a new protocol was created

            // Only do stuff if signals are selected
            bool importedSignalSelected = false;
            // The scan stops at the first selected signal. Every signal of an imported DAQ list is
            // cast to IImportDialogSignal to read its Selected flag.
            foreach (IXcpDaqList daqList in importedXcpProto.DaqListList)
            {
                foreach (ISignal xcpSignal in daqList.GetSignalList())
                {
                    if (((IImportDialogSignal)xcpSignal).Selected)
                    {
                        importedSignalSelected = true;
                        break;
                    }
                }
                if (importedSignalSelected)
                    break;
            }
            // Calibration pages are optional on the import side. The break here leaves only the
            // inner loop, so later pages are still scanned, but the flag never returns to false.
            if (importedXcpProto.CalibrationPages != null)
            {
                foreach (IXcpCalibrationPage calibPage in importedXcpProto.CalibrationPages)
                {
                    foreach (ISignal xcpSignal in calibPage.GetSignalList())
                    {
                        if (((IImportDialogSignal)xcpSignal).Selected)
                        {
                            importedSignalSelected = true;
                            break;
                        }
                    }
                }
            }
            if (!importedSignalSelected)  // If no imported signal is selected ...
            {
                if (destXcpProto != null)  // ... and the protocol exists in the model
                {
                    // When nothing is selected, an existing protocol is deleted from the ECU only
                    // if unselected signals are to be removed. In every case nothing is
                    // transferred.
                    if (removeUnselectedSignals)
                    {
                        ecu.RemoveProtocol(destXcpProto); // ... then remove the Xcp protocol
                    }
                }
                return;
            }
            // sync and destXcpProto are passed by reference, and newProtocol reports whether a
            // protocol was created. Everything below dereferences destXcpProto without a null
            // check.
            IXcpProtocolTransLayer transportLayer = GetTransportLayer(importedXcpProto, ecu, 
                ref sync,
                importedXcpProtoCan,
                importedXcpProtoCanFd,
                importedXcpProtoUdp,
                importedXcpProtoTcp,
                importedXcpProtoIxxatFlexRay,
                importedXcpProtoFlexRay,
                out newProtocol,
                ref destXcpProto);

            // This is true only for an existing protocol whose type-specific
            // Importer.ProtocolSignalCount is negative. A newly created protocol always gets
            // false. CAN FD is tested before CAN, as in the protocol lookup.
            bool sysVarsExported = false;
            if (importedXcpProtoCanFd != null)
            {
                sysVarsExported = (!newProtocol) ? Importer.ProtocolSignalCount(ProtocolTypes.XCPonCANFD) < 0 : false;
            }
            else if (importedXcpProtoCan != null)
            {
                sysVarsExported = (!newProtocol) ? Importer.ProtocolSignalCount(ProtocolTypes.XCPonCAN) < 0 : false;
            }
            else if (importedXcpProtoTcp != null)
            {
                sysVarsExported = (!newProtocol) ? Importer.ProtocolSignalCount(ProtocolTypes.XCPonTCP) < 0 : false;
            }
            else if (importedXcpProtoUdp != null)
            {
                sysVarsExported = (!newProtocol) ? Importer.ProtocolSignalCount(ProtocolTypes.XCPonUDP) < 0 : false;
            }
            else if (importedXcpProtoIxxatFlexRay != null)
            {
                // IxxatFlexRay maps to the XCPonTCPfx protocol type, which matches the TCPFX name
                // used for progress below.
                sysVarsExported = (!newProtocol) ? Importer.ProtocolSignalCount(ProtocolTypes.XCPonTCPfx) < 0 : false;
            }
            else if (importedXcpProtoFlexRay != null)
            {
                sysVarsExported = (!newProtocol) ? Importer.ProtocolSignalCount(ProtocolTypes.XCPonFlexRay) < 0 : false;
            }

            // Protocol settings are applied before any DAQ list is transferred.
            SetProtocolProperties(sync, transportLayer, sysVarsExported, destXcpProto, importedXcpProto,
                importedXcpProtoCan,
                importedXcpProtoCanFd,
                importedXcpProtoUdp,
                importedXcpProtoTcp,
                importedXcpProtoIxxatFlexRay,
                importedXcpProtoFlexRay);

            // transfer DAQ-lists
            foreach (IXcpDaqList importedDaq in importedXcpProto.DaqListList)
            {
                // Each imported DAQ list is merged into destXcpProto in turn, with the possibly
                // updated sync flag.
                TransferXcpDaqListToModel(importedDaq, destXcpProto, sync);
            }

            // This fallback label is used only if no transport cast succeeded, and it feeds only
            // the progress message.
            string protName = "XCP";
            if (importedXcpProtoCanFd != null)
            {
                protName = Properties.Resources.PROTOCOL_NAME_XCP_ON_CAN_FD;
            }
            else if (importedXcpProtoCan != null)
            {
                protName = Properties.Resources.PROTOCOL_NAME_XCP_ON_CAN;
            }
            else if (importedXcpProtoUdp != null)
            {
                protName = Properties.Resources.PROTOCOL_NAME_XCP_ON_UDP;
            }
            else if (importedXcpProtoTcp != null)
            {
                protName = Properties.Resources.PROTOCOL_NAME_XCP_ON_TCP;
            }
            else if (importedXcpProtoIxxatFlexRay != null)
            {
                protName = Properties.Resources.PROTOCOL_NAME_XCP_ON_TCPFX;
            }
            else if (importedXcpProtoFlexRay != null)
            {
                protName = Properties.Resources.PROTOCOL_NAME_XCP_ON_FLEXRAY;
            }
            // The progress status is reported once, before the signal work starts.
            SetProgressStatus(string.Format(Properties.Resources.MESSAGE_PROGRESS_PROTOCOL, protName));
            // Transfer signals

            Dictionary<string, List<IArraySignal>> diSignalLookup = new Dictionary<string, List<IArraySignal>>();
            // Both dictionaries map SignalKey to every existing model instance with that key
            // across all DAQ lists and calibration pages. For example, a signal sitting in two DAQ
            // lists yields a two-element list. They start with equal content but separate list
            // objects: diSignalLookup is the working index for the transfer, and signalsToRemove
            // holds removal candidates.
            Dictionary<string, List<IXcpSignal>> signalsToRemove = new Dictionary<string, List<IXcpSignal>>();
            foreach (IXcpDaqList xcpDaq in destXcpProto.DaqListList)
            {
                foreach (IXcpSignal xcpSignal in xcpDaq.GetSignalList())
                {
                    if (diSignalLookup.ContainsKey(xcpSignal.SignalKey))
                    {
                        diSignalLookup[xcpSignal.SignalKey].Add(xcpSignal);
                        signalsToRemove[xcpSignal.SignalKey].Add(xcpSignal);
                    }
                    else
                    {
                        var l = new List<IArraySignal>() { xcpSignal };
                        diSignalLookup.Add(xcpSignal.SignalKey, l);
                        signalsToRemove.Add(xcpSignal.SignalKey, new List<IXcpSignal>() { xcpSignal });
                    }
                }
            }
            // Calibration-page signals join the same per-key lists as DAQ signals, so one key may
            // hold instances from both kinds of parent.
            foreach (IXcpCalibrationPage calibPage in destXcpProto.CalibrationPages)
            {
                foreach (IXcpSignal xcpSignal in calibPage.GetSignalList())
                {
                    if (diSignalLookup.ContainsKey(xcpSignal.SignalKey))
                    {
                        diSignalLookup[xcpSignal.SignalKey].Add(xcpSignal);
                        signalsToRemove[xcpSignal.SignalKey].Add(xcpSignal);
                    }
                    else
                    {
                        var l = new List<IArraySignal>() { xcpSignal };
                        diSignalLookup.Add(xcpSignal.SignalKey, l);
                        signalsToRemove.Add(xcpSignal.SignalKey, new List<IXcpSignal>() { xcpSignal });
                    }
                }
            }

            // Both dictionaries are handed over before the missing-signal step. sortedList is the
            // ordered set that the transfer loop further down walks.
            var sortedList = CollectSignalsToImport(removeUnselectedSignals, destXcpProto, diSignalLookup, signalsToRemove);
            // Every key still present in signalsToRemove at this point is treated as a missing
            // signal.
            foreach (var element in signalsToRemove)
            {
                List<IXcpSignal> xcpSigList = element.Value;

                // With removal, only inactive instances are deleted. DisableMissingSignals acts only when not
                // removing. RemoveMissingSignals without removal deletes every instance regardless of
                // Active.
                switch (missingSignalHandling)
                {
                    case MissingSignalHandling.KeepSignals:
                        if (removeUnselectedSignals)
                        {
                            foreach (IXcpSignal xcpSig in xcpSigList)
                            {
                                if ((!xcpSig.Active))
                                {
                                    // Any parent that is not a calibration page is treated as a
                                    // DAQ list. Removal uses the parent's RemoveSignal with false
                                    // as its second argument.
                                    if (xcpSig.Parent is IXcpCalibrationPage)
                                    {
                                        (xcpSig.Parent as IXcpCalibrationPage).RemoveSignal(xcpSig, false);
                                    }
                                    else
                                    {
                                        (xcpSig.Parent as IXcpDaqList).RemoveSignal(xcpSig, false);
                                    }

                                }
                            }
                        }
                        break;
                    // This mode only marks instances inactive. With removal enabled it leaves
                    // these instances untouched, and the key is still dropped below.
                    case MissingSignalHandling.DisableMissingSignals:
                        if (!removeUnselectedSignals)
                        {
                            foreach (IXcpSignal xcpSig in xcpSigList)
                            {
                                xcpSig.Active = false;
                            }
                        }
                        break;
                    // With removal enabled, this case behaves exactly like KeepSignals with
                    // removal: only inactive instances go.
                    case MissingSignalHandling.RemoveMissingSignals:
                        if (removeUnselectedSignals)
                        {
                            foreach (IXcpSignal xcpSig in xcpSigList)
                            {
                                if ((!xcpSig.Active))
                                {
                                    if (xcpSig.Parent is IXcpCalibrationPage)
                                    {
                                        (xcpSig.Parent as IXcpCalibrationPage).RemoveSignal(xcpSig, false);
                                    }
                                    else
                                    {
                                        (xcpSig.Parent as IXcpDaqList).RemoveSignal(xcpSig, false);
                                    }

                                }
                            }
                        }
                        else
                        {
                            foreach (IXcpSignal xcpSig in xcpSigList)
                            {
                                if (xcpSig.Parent is IXcpCalibrationPage)
                                {
                                    (xcpSig.Parent as IXcpCalibrationPage).RemoveSignal(xcpSig, false);
                                }
                                else
                                {
                                    (xcpSig.Parent as IXcpDaqList).RemoveSignal(xcpSig, false);
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
                // The key is dropped from the working lookup whatever the mode did, so neither the
                // transfer nor the final sweep below sees these instances again.
                diSignalLookup.Remove(element.Key);
            }

            // Check if Xcp protocol should be synced
            // And remove DAQ-lists which are not selected
            if ((removeUnselectedSignals) && (sync) && (!newProtocol))
            {
                // Unmatched lists are gathered first and removed afterwards, so DaqListList is not
                // changed while it is being enumerated.
                List<IXcpDaqList> removeList = new List<IXcpDaqList>();

                // Only AngularSync DAQ lists with no counterpart in the import are dropped. Other
                // unmatched model lists survive the sync.
                foreach (IXcpDaqList modelDaq in destXcpProto.DaqListList)
                {
                    //Model DAQlist doesn't match import DAQlist and is an Eventlist
                    if ((FindMatchingXcpDaqList(modelDaq, importedXcpProto.DaqListList) == null) && ((modelDaq.DaqType == DaqType.AngularSync)))
                    {
                        removeList.Add(modelDaq);
                    }
                }

                foreach (IXcpDaqList daqToRemove in removeList)
                {
                    destXcpProto.RemoveDaqList(daqToRemove);
                }
            }
            // Create a sorted list of DAQ-lists
            sortedDaqLists.Clear();
            // sortedDaqLists is rebuilt after the sync removal, so deleted lists never enter it.
            // It is sorted once, after all lists are added.
            foreach (IXcpDaqList xcpDaq in destXcpProto.DaqListList)
            {
                AddDaqList(xcpDaq);
            }

            SortDaqLists();

            // Transfer calibration pages
            if (importedXcpProto.CalibrationPages != null)
            {
                foreach (IXcpCalibrationPage importedCalibPage in importedXcpProto.CalibrationPages)
                {
                    // The result stays null when the model has no pages or no page matches.
                    IXcpCalibrationPage destCalibPage = null;

                    // Seek for corresponding calibration page in model
                    if (destXcpProto.CalibrationPages != null)
                    {
                        foreach (IXcpCalibrationPage modelCalibPage in (IEnumerable)destXcpProto.CalibrationPages)
                        {
                            // A model page matches only if page number, segment number and name
                            // are all equal. For example, an imported page 1 in segment 0 does not
                            // match a model page 1 in segment 0 with a different name, so a new
                            // page is created for it.
                            if (modelCalibPage.PageNumber == importedCalibPage.PageNumber && modelCalibPage.SegmentNumber == importedCalibPage.SegmentNumber && modelCalibPage.Name == importedCalibPage.Name)
                            {
                                destCalibPage = modelCalibPage;
                                break;
                            }
                        }
                    }

                    // A page is kept only if at least one of its imported signals is Active. This
                    // test uses Active, whereas the earlier selection check used Selected.
                    bool sigInPage = false;

                    foreach (ISignal importSig in importedCalibPage.GetSignalList())
                    {
                        if (importSig.Active)
                        {
                            sigInPage = true;
                            break;
                        }
                    }

                    // An imported page with no active signal deletes its matching model page, if
                    // there is one, and is otherwise skipped.
                    if (!sigInPage)
                    {
                        if (destCalibPage != null)
                        {
                            destXcpProto.CalibrationPages.Remove(destCalibPage);
                        }
                        continue;
                    }

                    // to perfom an update a new calibration page is built in case nothing is found
                    if (destCalibPage == null)
                    {
                        // The new page is added empty. The copy below gives it the imported
                        // number, segment and name, so a later import matches it.
                        destCalibPage = Factory.CreateXcpCalibrationPage();
                        destXcpProto.AddCalibrationPage(destCalibPage);
                    }

                    // All listed page attributes are overwritten from the import, on new and
                    // matched pages alike.
                    destCalibPage.AddressExtension = importedCalibPage.AddressExtension;
                    destCalibPage.BaseAddress = importedCalibPage.BaseAddress;
                    destCalibPage.Name = importedCalibPage.Name;
                    destCalibPage.PageLength = importedCalibPage.PageLength;
                    destCalibPage.PageNumber = importedCalibPage.PageNumber;
                    destCalibPage.MemoryType = importedCalibPage.MemoryType;
                    destCalibPage.Attribute = importedCalibPage.Attribute;

                    destCalibPage.PrgType = importedCalibPage.PrgType;
                    destCalibPage.SegmentNumber = importedCalibPage.SegmentNumber;
                    destCalibPage.ReadAccess = importedCalibPage.ReadAccess;
                    destCalibPage.WriteAccess = importedCalibPage.WriteAccess;
                }
            }

            // Only ImportedXcpSignal entries are counted, because the progress steps depend on
            // this count.
            int count = 0;

            // Transfer XCP signals
            foreach (IImportDialogSignal currSignal in sortedList)
            {
                // Entries of sortedList that are not ImportedXcpSignal are neither transferred nor
                // counted.
                if (currSignal is ImportedXcpSignal importedXcpSig)
                {
                    // An ArrayIndex above 1 marks an array signal, while 0 and 1 both take the
                    // scalar path.
                    if (importedXcpSig.ArrayIndex > 1)
                    {
                        // A split array is transferred once per dimension and indices entry. An
                        // unsplit array goes through a single call with 0, an empty string and
                        // axis groupings off.
                        if (importedXcpSig.SplitArray == true)
                        {
                            Dictionary<int, string> signalArrayDimensionsAndIndices = GetSignalArrayIndicesToImport(sync, diSignalLookup, importedXcpSig);
                            bool importAxisGroupings = false;
                            // importAxisGroupings becomes true only when existing instances of
                            // this key sit in at least two different DAQ lists, compared by
                            // reference, and instances on calibration pages are ignored. For
                            // example, instances in lists A, A and B set it at the third instance,
                            // while A and A leave it false.
                            if (diSignalLookup.TryGetValue(importedXcpSig.SignalKey, out List<IArraySignal> arraySignals))
                            {
                                IXcpDaqList parentDaq = null;
                                foreach (IArraySignal existingArraySignal in arraySignals)
                                {
                                    if (existingArraySignal.Parent is IXcpDaqList signalParentDaq)
                                    {
                                        if (parentDaq == null)
                                        {
                                            parentDaq = signalParentDaq;
                                        }
                                        else
                                        {
                                            if (parentDaq != signalParentDaq)
                                            {
                                                importAxisGroupings = true;
                                                break;
                                            }
                                        }
                                    }

                                }
                            }

                            foreach (var signalArrayDimAndIndices in signalArrayDimensionsAndIndices)
                            {
                                // Each call receives the shared lookup, so it works against the
                                // same index of existing model signals.
                                TransferXcpArraySignalToModel(importedXcpSig, signalArrayDimAndIndices.Key, signalArrayDimAndIndices.Value, destXcpProto, diSignalLookup, configViaDaqList, sync, importAxisGroupings);
                            }
                        }
                        else
                            TransferXcpArraySignalToModel(importedXcpSig, 0, string.Empty, destXcpProto, diSignalLookup, configViaDaqList, sync, false);

                        // The CSV index list is cleared after the array has been transferred,
                        // whether it was split or not.
                        importedXcpSig.CsvArrayIndexList.Clear();
                    }
                    else
                    {
                        // A scalar signal is transferred with the same lookup, configuration mode
                        // and sync flag.
                        TransferXcpSignalToModel(importedXcpSig, destXcpProto, diSignalLookup, configViaDaqList, sync);
                    }
                    count++;
                    // A progress step is taken every SIGNALS_PER_PROGRESS_STEP_TRANSFER
                    // transferred signals. With a step size of 100, 250 signals give steps at 100
                    // and 200, and the last 50 give none.
                    if (count % SIGNALS_PER_PROGRESS_STEP_TRANSFER == 0)
                        PerformStep();
                }
            }
            // This runs after every signal is in the model, so an axis can reference a signal that
            // comes later in sortedList.
            AssignInputQuantities(sortedList, destXcpProto);

            // Keys still in the lookup here are existing signals that neither the missing-signal
            // step nor the transfer removed. KeepSignals is excluded because it
            // was already handled above.
            if ((removeUnselectedSignals) && (diSignalLookup.Count > 0) && (missingSignalHandling != MissingSignalHandling.KeepSignals))
            {
                // Only the dictionary is enumerated while signals are disabled or removed from
                // their parents, so the dictionary itself is not modified here.
                foreach (var keyvalpair in diSignalLookup)
                {
                    foreach (IXcpSignal xcpSig in keyvalpair.Value)
                    {
                        // KeepSignals is excluded by the guard above, so only the two remaining
                        // modes act.
                        switch (missingSignalHandling)
                        {
                            case MissingSignalHandling.DisableMissingSignals:
                                xcpSig.Active = false;
                                break;
                            case MissingSignalHandling.RemoveMissingSignals:
                                if (xcpSig.Parent is IXcpCalibrationPage)
                                {
                                    (xcpSig.Parent as IXcpCalibrationPage).RemoveSignal(xcpSig, false);
                                }
                                else
                                {
                                    (xcpSig.Parent as IXcpDaqList).RemoveSignal(xcpSig, false);
                                }
                                break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// This method sets the dependent signal of the (imported) XCP parameter.
        /// This is done after all signals have been transfered because only then, the referenced signal should be available in the model.
        /// </summary>
        /// <param name="sortedList">The list with the XCP objects</param>
        /// <param name="xcpProto">XCP model protocol used for import</param>
        private void AssignInputQuantities(List<IImportDialogSignal> sortedList, IXcpProtocol xcpProto)
        {
            foreach (IImportDialogSignal iSig in sortedList)
            {
                // Only scalar characteristics (ArrayIndex 0 or 1) of type CURVE or MAP that have a
                // characteristic description take part. Measurements and array characteristics are
                // skipped.
                if (iSig is ImportedXcpSignal xcpSignal && xcpSignal.ArrayIndex <= 1 && xcpSignal.SignalType == ImportedSignalType.Characteristic)
                {
                    if (xcpSignal.DataType == DataType.CURVE || xcpSignal.DataType == DataType.MAP)
                    {
                        if (xcpSignal.CharacteristicDescription != null)
                        {
                            IXcpSignal calibSig = null;
                            // The model counterpart is searched by SignalKey on calibration pages
                            // only, and the first match wins. If no page holds the key, the signal
                            // is skipped.
                            foreach (var calibPage in xcpProto.CalibrationPages)
                            {
                                calibSig = ((IXcpCalibrationPage)calibPage).GetSignalList().FirstOrDefault((ISignal o) => ((IXcpSignal)o).SignalKey.Equals(xcpSignal.SignalKey)) as IXcpSignal;
                                if (calibSig != null)
                                {
                                    break;
                                }
                            }
                            if (calibSig != null)
                            {
                                // A CURVE has only an X axis, while a MAP also has a Y axis,
                                // reached by casting the description to ICharacteristicMap. An
                                // axis that is null or has no input quantity is left unchanged.
                                if (xcpSignal.DataType == DataType.CURVE)
                                {
                                    if (xcpSignal.CharacteristicDescription.AxisDescriptionX?.InputQuantity != null)
                                    {
                                        AssignXAxisInputQuantity(xcpSignal, xcpProto, calibSig);
                                    }
                                }
                                else
                                {
                                    if (xcpSignal.CharacteristicDescription.AxisDescriptionX?.InputQuantity != null)
                                    {
                                        AssignXAxisInputQuantity(xcpSignal, xcpProto, calibSig);
                                    }
                                    if (((ICharacteristicMap)xcpSignal.CharacteristicDescription).AxisDescriptionY?.InputQuantity != null)
                                    {
                                        AssignYAxisInputQuantity(xcpSignal, xcpProto, calibSig);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Assigns the X axis input quantity
        /// </summary>
        /// <param name="xcpSignal">The imported XCP signal</param>
        /// <param name="xcpProto">The imported XCP protocol</param>
        /// <param name="destSig">The destination signal</param>
        private void AssignXAxisInputQuantity(ImportedXcpSignal xcpSignal, IXcpProtocol xcpProto, IXcpSignal destSig)
        {
            // The imported input quantity is identified by its SignalKey. The signal with that key
            // is looked up in xcpProto, which the caller passes as the model protocol. If the key
            // has no model signal, null is stored on the axis. The model signal's X axis is
            // dereferenced directly, so it must already exist.
            string sourceSigKey = ((IXcpSignal)xcpSignal.CharacteristicDescription.AxisDescriptionX.InputQuantity).SignalKey;
            IXcpSignal refSig = FindReferencedSignalInModel(sourceSigKey, xcpProto);

            destSig.CharacteristicDescription.AxisDescriptionX.InputQuantity = refSig;
        }

        /// <summary>
        /// Assigns the Y axis input quantity
        /// </summary>
        /// <param name="xcpSignal">The imported XCP signal</param>
        /// <param name="xcpProto">The imported XCP protocol</param>
        /// <param name="destSig">The destination signal</param>
        private void AssignYAxisInputQuantity(ImportedXcpSignal xcpSignal, IXcpProtocol xcpProto, IXcpSignal destSig)
        {
            // This works like the X-axis variant, but both the imported and the model description
            // are cast to ICharacteristicMap to reach the Y axis.
            string sourceSigKey = ((IXcpSignal)((ICharacteristicMap)xcpSignal.CharacteristicDescription).AxisDescriptionY.InputQuantity).SignalKey;
            IXcpSignal refSig = FindReferencedSignalInModel(sourceSigKey, xcpProto);

            ((ICharacteristicMap)destSig.CharacteristicDescription).AxisDescriptionY.InputQuantity = refSig;
        }

        /// <summary>
        /// Find model reference to imported signal
        /// </summary>
        /// <param name="sigKey">The signal key</param>
        /// <param name="xcpProto">The XCP protocol</param>
        /// <returns>The signal with the given key, or null if none is found</returns>
        private IXcpSignal FindReferencedSignalInModel(string sigKey, IXcpProtocol xcpProto)
        {
            IXcpSignal newXcpSig = null;
            // DAQ lists are searched before calibration pages, so when both contain the key, the
            // DAQ-list instance is returned. Within each kind, the first match in enumeration
            // order wins.
            foreach (IXcpDaqList destDaq in xcpProto.DaqListList)
            {
                newXcpSig = destDaq.GetSignalList().FirstOrDefault((ISignal o) => ((IXcpSignal)o).SignalKey.Equals(sigKey)) as IXcpSignal;
                if (newXcpSig != null)
                {
                    break;
                }
            }
            // Calibration pages are searched only when no DAQ list held the key.
            if (newXcpSig == null)
            {
                foreach (IXcpCalibrationPage calibPage in xcpProto.CalibrationPages)
                {
                    newXcpSig = calibPage.GetSignalList().FirstOrDefault((ISignal o) => ((IXcpSignal)o).SignalKey.Equals(sigKey)) as IXcpSignal;
                    if (newXcpSig != null)
                    {
                        break;
                    }
                }
            }
            // The result is null when no signal in the protocol has this key.
            return newXcpSig;
        }

        /// <summary>
        /// Find Xcp protocol in model
        /// </summary>
        /// <param name="ecu">The ecu</param>
        /// <param name="importedXcpProtoCan">The imported XCP CAN</param>
        /// <param name="importedXcpProtoCanFd">The imported XCP CAN FD</param>
        /// <param name="importedXcpProtoUdp">The imported XCP UDP</param>
        /// <param name="importedXcpProtoTcp">The imported XCP TCP</param>
        /// <param name="importedXcpProtoIxxatFlexRay">The imported XCP TCPFX</param>
        /// <param name="importedXcpProtoFlexRay">The imported XCP FlexRay</param>
        /// <returns>The matching protocol of the ecu, or null if none is found</returns>
        private IXcpProtocol FindExisitingXcpProtocol(IEcu ecu,
            IXcpProtocolCan importedXcpProtoCan,
            IXcpProtocolCanFd importedXcpProtoCanFd,
            IXcpProtocolUdp importedXcpProtoUdp,
            IXcpProtocolTcp importedXcpProtoTcp,
            IXcpProtocolIxxatFlexRay importedXcpProtoIxxatFlexRay,
            IXcpProtocolFlexRay importedXcpProtoFlexRay)
        {
            IXcpProtocol destXcpProto = null;
            // A null Protocols collection yields null, as does an ECU with no protocol of the
            // wanted kind.
            if (ecu.Protocols != null)
            {
                // The first protocol in ECU order that satisfies any branch is returned, so when
                // there are several candidates the order of ecu.Protocols decides.
                foreach (IProtocol prot in (IEnumerable)ecu.Protocols)
                {
                    if ((importedXcpProtoCanFd != null) && (prot is IXcpProtocolCanFd))
                    {
                        // CAN FD is checked first, so a CAN FD import never falls to the plain-CAN
                        // branch.
                        destXcpProto = (IXcpProtocol)prot;
                        break;
                    }
                    else if ((importedXcpProtoCan != null) && (importedXcpProtoCanFd == null) && (prot is IXcpProtocolCan) && !(prot is IXcpProtocolCanFd))
                    {
                        // A plain CAN import matches only a protocol that is CAN but not CAN FD.
                        destXcpProto = (IXcpProtocol)prot;
                        break;
                    }
                    else if ((ChangeProtocolType) && (prot is IXcpProtocolCan) && (importedXcpProtoCanFd != null))
                    {
                        // When ChangeProtocolType is set, a CAN FD import may take over a CAN
                        // protocol and a CAN import a CAN FD one. Because each protocol is tested
                        // against all branches in turn, an ECU listing a plain CAN protocol before
                        // a CAN FD one hands the CAN protocol to a CAN FD import.
                        destXcpProto = (IXcpProtocol)prot;
                        break;
                    }
                    else if ((ChangeProtocolType) && (prot is IXcpProtocolCanFd) && (importedXcpProtoCan != null))
                    {
                        destXcpProto = (IXcpProtocol)prot;
                        break;
                    }
                    else if ((importedXcpProtoUdp != null) && (prot is IXcpProtocolUdp))
                    {
                        destXcpProto = (IXcpProtocol)prot;
                        break;
                    }
                    else if ((importedXcpProtoTcp != null) && (prot is IXcpProtocolTcp) && (!(prot is IXcpProtocolIxxatFlexRay)))
                    {
                        // TCP excludes IxxatFlexRay protocols, which mirrors the import-side cast,
                        // so TCP and TCPFX never match each other.
                        destXcpProto = (IXcpProtocol)prot;
                        break;
                    }
                    else if ((importedXcpProtoIxxatFlexRay != null) && (prot is IXcpProtocolIxxatFlexRay))
                    {
                        destXcpProto = (IXcpProtocol)prot;
                        break;
                    }
                    else if ((importedXcpProtoFlexRay != null) && (prot is IXcpProtocolFlexRay))
                    {
                        destXcpProto = (IXcpProtocol)prot;
                        break;
                    }
                }
            }
            // The result is null if no branch fired for any protocol.
            return destXcpProto;
        }

    }

}
