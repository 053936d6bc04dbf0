using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using System.Security.Cryptography;
using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        private void TransferSignals(IUdsProtocolBase udsProto, bool removeUnselectedSignals, bool sync)
        {
            SetProgressStatus(string.Format(Resources.MESSAGE_PROGRESS_PROTOCOL, Resources.PROTOCOL_NAME_UDS));

            Dictionary<string, List<IArraySignal>> arraySignalsDict = new Dictionary<string, List<IArraySignal>>();
            Dictionary<string, List<IUdsSignal>> udsSignalsDict = new Dictionary<string, List<IUdsSignal>>();
            // Both dictionaries group the protocol's existing signals by SignalKey.
            // arraySignalsDict holds the model signals still free to be reused by a transfer.
            // udsSignalsDict holds those that no imported signal matches by key and address, and
            // these are treated as missing.
            foreach (IUdsSignal signal in udsProto.GetSignalList().Cast<IUdsSignal>())
            {
                if (arraySignalsDict.ContainsKey(signal.SignalKey))
                {
                    arraySignalsDict[signal.SignalKey].Add(signal);
                    udsSignalsDict[signal.SignalKey].Add(signal);
                }
                else
                {
                    var signalList = new List<IArraySignal> { signal };
                    arraySignalsDict.Add(signal.SignalKey, signalList);
                    udsSignalsDict.Add(signal.SignalKey, new List<IUdsSignal> { signal });
                }
            }

            List<IImportDialogSignal> selectedModelSignals = new List<IImportDialogSignal>();

            foreach (IImportDialogSignal signal in signalList.AllSignals.Cast<IImportDialogSignal>())
            {
                if (signal is IUdsSignal)
                {
                    // check whether the arraysignalsdict contains the signal which should be transferred
                    string signalKey = signal.SignalKey;
                    List<IArraySignal> arraySignals;
                    if (arraySignalsDict.TryGetValue(signalKey, out arraySignals))
                    {
                        if (udsSignalsDict.ContainsKey(signalKey))
                        {
                            // Within one key, an existing signal counts as present only if an
                            // imported signal has the same Address; an array element, at the
                            // Address the transfer below gives its index. Signals with the key but
                            // other addresses stay in udsSignalsDict as missing.
                            Predicate<IUdsSignal> present = o => o.Address == signal.Address + ((o.ArrayIndex > 0) ? (uint)(o.ArrayIndex * ((signal.BitCount + 7) / 8)) : 0);
                            IUdsSignal udsSignal = udsSignalsDict[signalKey].Find(present);
                            if (udsSignal != null)
                            {
                                udsSignalsDict[signalKey].RemoveAll(present);
                            }
                            else
                            {
                                // nothing to do
                            }

                            // Empty keys are dropped, so the missing-signal loop below only sees
                            // keys that still have unmatched signals.
                            if (udsSignalsDict[signalKey].Count == 0)
                            {
                                udsSignalsDict.Remove(signalKey);
                            }
                            else
                            {
                                // nothing to do
                            }
                        }
                        else
                        {
                            // nothing to do
                        }

                        // search for duplicates and remove them from the model, if they are not the last remaining signal
                        List<IUdsSignal> duplicates = new List<IUdsSignal>();
                        bool? splitArr = signal.SplitArray;
                        foreach (IUdsSignal duplicate in arraySignals)
                        {
                            // If the imported signal is not selected, every model signal with its
                            // key is marked as a duplicate, including elements with a negative
                            // ArrayIndex.
                            if (!signal.Selected)
                            {
                                duplicates.Add(duplicate);
                            }
                            else if (duplicate.ArrayIndex >= 0)
                            {
                                // With SplitArray null, every indexed element is dropped and none
                                // is kept for reuse.
                                if (splitArr == null)
                                {
                                    duplicates.Add(duplicate);
                                }
                                else
                                {
                                    bool? curValue = splitArr;
                                    bool bValue = false;
                                    // SplitArray explicitly false keeps only index 0, which stands
                                    // for the whole array, and drops indices above 0. With
                                    // SplitArray true nothing is dropped here, so each element can
                                    // be matched again later.
                                    if (curValue.GetValueOrDefault() == bValue & curValue.HasValue && duplicate.ArrayIndex > 0)
                                    {
                                        duplicates.Add(duplicate);
                                    }
                                    else
                                    {
                                        // nothing to do
                                    }
                                }
                            }
                            else
                            {
                                // nothing to do
                            }
                        }

                        foreach (IUdsSignal curSignal in duplicates)
                        {
                            if (removeUnselectedSignals)
                            {
                                udsProto.RemoveSignal(curSignal);
                            }
                            else
                            {
                                // nothing to do
                            }
                            // Duplicates leave the reuse list even when they stay in the protocol.
                            // This stops a later transfer from writing into them.
                            arraySignals.Remove(curSignal);
                        }

                        if (arraySignals.Count < 1)
                        {
                            arraySignalsDict.Remove(signalKey);
                        }
                        else
                        {
                            // nothing to do
                        }
                    }

                    if (signal.Selected)
                    {
                        selectedModelSignals.Add(signal);
                    }
                    else
                    {
                        // nothing to do
                    }
                }
                else
                {
                    // no uds-signal; do nothing
                }
            }

            // handle missing signals
            foreach (KeyValuePair<string, List<IUdsSignal>> d in udsSignalsDict)
            {
                List<IUdsSignal> signalsToHandle = d.Value;
                // The rules depend on removeUnselectedSignals. With KeepSignals, inactive missing signals
                // are removed only when removeUnselectedSignals is true. DisableMissingSignals deactivates
                // them only when it is false. RemoveMissingSignals removes only the
                // inactive ones when it is true and removes all of them when it is false.
                switch (missingSignalHandling)
                {
                    case MissingSignalHandling.KeepSignals:
                        if (removeUnselectedSignals)
                        {
                            foreach (IUdsSignal missingSignal in signalsToHandle)
                            {
                                if (!missingSignal.Active)
                                {
                                    ((IUdsProtocolBase)missingSignal.Parent).RemoveSignal(missingSignal);
                                }
                            }
                        }
                        else
                        {
                            // nothing to do
                        }
                        break;
                    case MissingSignalHandling.DisableMissingSignals:
                        if (!removeUnselectedSignals)
                        {
                            foreach (IUdsSignal missingSignal in signalsToHandle)
                            {
                                missingSignal.Active = false;
                            }
                        }
                        else
                        {
                            // nothing to do
                        }
                        break;
                    case MissingSignalHandling.RemoveMissingSignals:
                        if (removeUnselectedSignals)
                        {
                            foreach (IUdsSignal missingSignal in signalsToHandle)
                            {
                                if (!missingSignal.Active)
                                {
                                    ((IUdsProtocolBase)missingSignal.Parent).RemoveSignal(missingSignal);
                                }
                            }
                        }
                        else
                        {
                            // remove all
                            foreach (IUdsSignal missingSignal in signalsToHandle)
                            {
                                ((IUdsProtocolBase)missingSignal.Parent).RemoveSignal(missingSignal);
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Signals already handled as missing are taken out of arraySignalsDict, so the pass
                // after the transfer does not apply the rule to them a second time.
                List<IArraySignal> remainingSignals;
                if (arraySignalsDict.TryGetValue(d.Key, out remainingSignals))
                {
                    remainingSignals.RemoveAll(o => signalsToHandle.Contains(o as IUdsSignal));
                    if (remainingSignals.Count < 1)
                    {
                        arraySignalsDict.Remove(d.Key);
                    }
                }
            }

            var protocolType = ProtocolInterface2ProtocolType(udsProto);
            // With no sample-rate table, any rate from 0.000001 to 1000000000 is accepted.
            // Otherwise the entry for this protocol type is used.
            supportedProtocolSampleRates = (supportedSampleRates.Count > 0) ? supportedSampleRates[protocolType] : new List<DoubleValueRange> {new DoubleValueRange(0.000001, 1000000000)};

            int signalCnt = 0;
            foreach (IImportDialogSignal signal in selectedModelSignals)
            {
                if (signal.Selected)
                {
                    ImportedUdsSignal importedSignal = signal as ImportedUdsSignal;
                    // is the signal with Selected true contained in the ProtocolSignalList
                    if (importedSignal != null)
                    {
                        // if the array list of the selected importedSignal contains more than index 1, the model has 
                        // to be updated maybe more than once -> it depends on the SplitArray flag, if the arraysignal 
                        // should be seperated into their items or, if the array should be transferred as one item
                        // WARNING! in contrast to asap2 the index for uds signals begins with 0 not with 1
                        if (importedSignal.ArrayIndex > 1)
                        {
                            bool? curValue1 = importedSignal.SplitArray;
                            bool bValue1 = true;
                            if (curValue1.GetValueOrDefault() == bValue1 & curValue1.HasValue)
                            {
                                // When splitting, each index returned is transferred as its own
                                // signal. Each call takes its match out of arraySignalsDict.
                                foreach (KeyValuePair<int, string> sigArrayInfo in GetSignalArrayIndicesToImport(sync, arraySignalsDict, importedSignal))
                                {
                                    TransferUdsArraySignalToModel(importedSignal, sigArrayInfo.Key, udsProto, arraySignalsDict, sync);
                                }
                            }
                            else
                            {
                                // transfer all indices as one signal
                                TransferUdsArraySignalToModel(importedSignal, 0, udsProto, arraySignalsDict, sync);
                            }
                            // The index list is cleared once the array has been transferred.
                            importedSignal.CsvArrayIndexList.Clear();
                        }
                        else
                        {
                            TransferUdsSignalToModel(importedSignal, udsProto, arraySignalsDict, sync);
                        }
                        signalCnt++;
                        // every n signals a progress step is taken
                        if (signalCnt % SIGNALS_PER_PROGRESS_STEP_TRANSFER == 0)
                        {
                            PerformStep();
                        }
                    }
                    else
                    {
                        // no uds-signal; do nothing
                    }
                }
            }

            // now the protocol signals are imported but the missing signals have to be handeled
            if (removeUnselectedSignals && (arraySignalsDict.Count > 0) && (missingSignalHandling != MissingSignalHandling.KeepSignals))
            {
                foreach (var t in arraySignalsDict)
                {
                    foreach (IUdsSignal curSignal in t.Value)
                    {
                        switch (missingSignalHandling)
                        {
                            case MissingSignalHandling.DisableMissingSignals:
                                curSignal.Active = false;
                                break;
                            case MissingSignalHandling.RemoveMissingSignals:
                                ((IUdsProtocolBase)curSignal.Parent).RemoveSignal(curSignal);
                                break;
                        }
                    }
                }
            }
            else
            {
                // nothing to do -> no signal has to be removed
            }
        }

        /// <summary>
        /// Transfers a single signal that contains array information
        /// </summary>
        /// <param name="udsProto">The protocol the signal belongs to</param>
        private void TransferUdsArraySignalToModel(ImportedUdsSignal importedSignal, int arrayIndex, IUdsProtocolBase udsProto, 
            IDictionary<string, List<IArraySignal>> oldArraySignalList, bool sync)
        {
            IUdsSignal destSignal = null;
            List<IArraySignal> arraySignalList;
            // The first element whose ArrayIndex equals the requested index is reused and taken
            // out of the list, so no later call can claim it. The key is dropped once its list is
            // empty.
            if (oldArraySignalList.TryGetValue(importedSignal.SignalKey, out arraySignalList))
            {
                // try to find the specific arrayIndex in the arraysignal-list
                foreach (IArraySignal sig in arraySignalList)
                {
                    if (sig.ArrayIndex == arrayIndex)
                    {
                        destSignal = sig as IUdsSignal;
                        oldArraySignalList[importedSignal.SignalKey].Remove(sig);
                        break;
                    }
                }
                
                if (oldArraySignalList[importedSignal.SignalKey].Count < 1)
                {
                    oldArraySignalList.Remove(importedSignal.SignalKey);
                }
                else
                {
                    // nothing to do
                }
            }
            else
            {
                // no arraySignals with this signalkey in the oldSignalList
                // nothing to do
            }
            // If no element matched, destSignal stays null and a new signal is created.
            TransferUdsSignalToModel(importedSignal, udsProto, destSignal, arrayIndex, sync);
        }

        /// <summary>
        /// Transfers an array element to the model
        /// </summary>
        private void TransferUdsSignalToModel(ImportedUdsSignal importedSignal, IUdsProtocolBase udsProto, IUdsSignal destSignal, int arrayIndex, bool sync)
        {
            // A null destSignal means nothing in the model matched, so a new signal is created and
            // added to udsProto.
            if (destSignal == null)
            {
                // create dest signal
                destSignal = Factory.CreateUdsSignal();
                // If the factory returns null, nothing is added and the method returns without
                // syncing.
                if (destSignal != null)
                {
                    if (supportsEventSignals)
                    {
                        destSignal.Cyclic = importedSignal.Cyclic;
                    }
                    else
                    {
                        // nothing to do
                    }
                    // The signal is added before its name is set. If setting the name or Active
                    // fails, it stays in the protocol, and only a warning is sent.
                    udsProto.AddSignal(destSignal);
                    // With arrayIndex 3 and Name "Temp" this gives "Temp[3]". The single-signal
                    // path passes -1, so no suffix is added.
                    string signalName = ((arrayIndex >= 0) ? (importedSignal.Name + "[" + arrayIndex + "]") : importedSignal.Name);
                    try
                    {
                        destSignal.Name = signalName;
                        // For a signal that is not split into elements, unless UseDisplayIdentifierAsName
                        // is set or Name is empty, the name is set again to the plain imported Name.
                        if (importedSignal.SplitArray != true && !importedSignal.UseDisplayIdentifierAsName && !string.IsNullOrEmpty(importedSignal.Name))
                        {
                            destSignal.Name = importedSignal.Name;
                        }
                        else
                        {
                            // Nothing to do here
                        }
                    }
                    catch (Exception e)
                    {
                        // The message shows both the intended name and the name the signal
                        // actually kept.
                        string errorMsg = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, signalName, destSignal.Name, e.Message);
                        FireErrorMessage(errorMsg, MessageType.Warning, false);
                    }

                    try
                    {
                        destSignal.Active = true;
                    }
                    catch (Exception e)
                    {
                        string errorMsg = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, e.Message);
                        FireErrorMessage(errorMsg, MessageType.Warning, false);
                    }

                    // in case the signal has to be created it has to be synced in any case
                    sync = true;
                }
                else
                {
                    // Error while creating signal
                    return;
                }
            }
            
            // update the signal in the model
            if (sync)
            {
                // Properties are copied first, and the string fields below are copied only if the
                // signal's DataType is then a string type.
                TransferSignalPropertiesToModel(importedSignal, destSignal);
                SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate);
                TransferArraySignalProperties(destSignal, arrayIndex, importedSignal);
                // Elements are laid out one after another in whole bytes. For example, with
                // BitCount 12 each element takes (12 + 7) / 8 = 2 bytes, so index 3 sits at
                // Address + 6. Index 0 and -1 use the base Address.
                destSignal.Address = importedSignal.Address + ((arrayIndex > 0) ?
                   (uint)(arrayIndex * ((importedSignal.BitCount + 7) / 8)) : 0);
                // Alignment is checked on the final address, after the element offset has been
                // added.
                ValidateAddressAlignment(destSignal.Address, importedSignal);
                destSignal.AddressExt = importedSignal.AddressExt;
                destSignal.SignalKey = importedSignal.SignalKey;
                destSignal.ReadService = importedSignal.ReadService;
                if ((destSignal.DataType == DataType.TEXT) || (destSignal.DataType == DataType.TEXT_FIXED))
                {
                    // When DataType is String, import the string-specific data as well
                    destSignal.StringEncoding = importedSignal.StringEncoding;
                    destSignal.StringLengthInfo = importedSignal.StringLengthInfo;
                    destSignal.StringTermination = importedSignal.StringTermination;
                    destSignal.StringMinLength = importedSignal.StringMinLength;
                    destSignal.StringMaxLength = importedSignal.StringMaxLength;
                }
            }
            else
            {
                // nothing to do
            }
        }

        /// <summary>
        /// Transfers a signal to the model
        /// </summary>
        /// <param name="oldArraySignalList">protocol-list that includes the uds signals</param>
        private void TransferUdsSignalToModel(ImportedUdsSignal importedSignal, IUdsProtocolBase udsProto, IDictionary<string, List<IArraySignal>> oldArraySignalList, bool sync)
        {
            IUdsSignal destSignal = null;
            List<IArraySignal> arraySignalList;
            // A plain signal matches an existing one by key and exact Address. The match is taken
            // out of the reuse list so it is not handed out twice.
            if (oldArraySignalList.TryGetValue(importedSignal.SignalKey, out arraySignalList))
            {
                destSignal = (IUdsSignal)arraySignalList.Find(o => ((IUdsSignal) o).Address == importedSignal.Address);
                if (destSignal != null)
                {
                    arraySignalList.Remove(destSignal);
                }
            }

            // -1 marks a signal that is not an array element. It gets no name suffix and no
            // address offset.
            TransferUdsSignalToModel(importedSignal, udsProto, destSignal, -1, sync);
        }

        /// <summary>
        /// Returns the first UDS signal in the list with the same key whose parent is a UDS
        /// protocol. When syncByNameOnly is false, the address must match as well. Returns null if
        /// the key is unknown or nothing matches.
        /// </summary>
        private static ISignal FindUdsSignalInModel(IImportDialogSignal signal, IDictionary<string, List<ISignal>> oldSignalList, bool syncByNameOnly)
        {            
            // it is possible, that there are different signals with the same arrayname and different addresses.
            // the importedSignals differ with their addresses in that case.
            // the signals has to be found in the model anyhow
            // -> use different Dictionary
            string signalKey = signal.SignalKey;
            List<ISignal> curSignalList;
            if (!oldSignalList.TryGetValue(signalKey, out curSignalList))
            {
                return null;
            }

            List<ISignal> delSignalList = new List<ISignal>();
            ISignal retSignal = null;
            foreach (ISignal curSig in curSignalList)
            {
                if ((curSig is IUdsSignal) && (((IUdsSignal)curSig).Parent is IUdsProtocolBase) &&
                     ((syncByNameOnly) || (signal.Address == ((IUdsSignal)curSig).Address)))
                {
                    // Every match is taken out of the list, not just the one returned. Later
                    // lookups with the same key therefore cannot find any of them.
                    delSignalList.Add(curSig);
                    if (retSignal == null)
                    {
                        retSignal = curSig;
                    }
                    else
                    {
                        // Nothing to do
                    }
                }
                else
                {
                    // Nothing to do
                }
            }

            foreach (ISignal delSignal in delSignalList)
            {
                curSignalList.Remove(delSignal);
            }
            // The key is dropped once all of its signals have been claimed.
            if (curSignalList.Count < 1)
            {
                oldSignalList.Remove(signalKey);
            }
            else
            {
                // nothing to do
            }
            return retSignal;
        }
    }
}
