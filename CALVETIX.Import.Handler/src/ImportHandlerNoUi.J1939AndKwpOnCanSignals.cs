/*
 * Matches imported J1939 and KWP-on-CAN signals against signals already in the model and writes
 * the imported data into it. The J1939 helpers decide whether an imported protocol has anything to
 * transfer, find the model signal for an imported one by signal key plus message name or sender,
 * and flag which status, FMI and occurrence-count signals already exist. The KWP-on-CAN path
 * starts in TransferSignals, which indexes the protocol's signals by key, prunes entries the
 * import no longer wants, applies the missing-signal policy, then hands each selected signal to
 * the transfer methods. Matched entries are taken out of the shared old-signal dictionaries (for
 * J1939 only when not syncing by name alone), and emptied keys are dropped, so what remains counts
 * as unmatched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Import.LdfImporter;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Import.PDXImporter;
using CALVETIX.Import.CanDbImporter;
using CALVETIX.Import.UdsAcquisitionXmlImporter;
using CALVETIX.Import.DiagnosticImporter;
using CALVETIX.Import.ODXImporter;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Returns true when the imported J1939 protocol holds anything worth transferring. With
        /// checkForStatusSignals on, it first scans messages with parameter group number 65226 and
        /// then, only if nothing was found there, every other message; a selected signal in any
        /// other message also counts.
        /// </summary>
        private bool CkeckForSignalsInProtocol(IJ1939Protocol importedJ1939Proto)
        {
            bool found = false;
            // Maps each sender to the first 65226 message seen from it; the second pass uses it to
            // tell whether a sender has such a message, which gates the status-flag check there.
            var j1939ImportedMessageDictionary = new Dictionary<string, IJ1939Message>();
            if (checkForStatusSignals)
            {
                foreach (IJ1939Message message in importedJ1939Proto.J1939MessageList)
                {
                    if (message.ParameterGroupNumber == 65226)
                    {
                        // Only the first 65226 message per sender is examined; later ones from the
                        // same sender are skipped, so their signals cannot set found in this pass.
                        if (j1939ImportedMessageDictionary.ContainsKey(message.Sender))
                        {
                            continue;
                        }
                        j1939ImportedMessageDictionary.Add(message.Sender, message);
                        foreach (ImportedJ1939Signal signal in message.GetSignalList())
                        {
                            // An active signal, or one marked for status, FMI or occurrence-count
                            // creation, is enough; the inner break only leaves the signal loop,
                            // and the check after it leaves the message loop.
                            if (signal.Active)
                            {
                                found = true;
                                break;
                            }
                            if (signal.CreateStatusSignal || signal.CreateFMISignal || signal.CreateOcSignal)
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }

            // The second pass runs only when the first found nothing, so by then the sender
            // dictionary holds every sender that has a 65226 message.
            if (!found)
            {
                foreach (IJ1939Message importedJ1939Message in importedJ1939Proto.J1939MessageList)
                {
                    // The 65226 messages were already judged in the first pass, so they are
                    // skipped here; with status checking off they are treated like any other
                    // message.
                    if (checkForStatusSignals && importedJ1939Message.ParameterGroupNumber == 65226)
                    {
                        continue;
                    }

                    foreach (IImportDialogSignal signal in importedJ1939Message.GetSignalList())
                    {
                        if (signal.Selected)
                        {
                            found = true;
                            break;
                        }

                        // Status flags on an unselected signal only count when its message's
                        // sender also sends a 65226 message. Example: sender A has a 65226 message
                        // and sender B does not; an unselected signal with CreateFMISignal in a
                        // message from A yields true, the same signal in a message from B is
                        // ignored.
                        if (checkForStatusSignals == false || j1939ImportedMessageDictionary.ContainsKey(importedJ1939Message.Sender) == false)
                        {
                            continue;
                        }

                        if (!signal.CreateStatusSignal && !signal.CreateFMISignal && !signal.CreateOcSignal)
                        {
                            continue;
                        }

                        found = true;
                        break;
                    }
                    if (found)
                        break;
                }
            }
            return found;
        }

        /// <summary>
        /// Finds the model J1939 signal matching an imported one. Candidates come from
        /// oldSignalList under the imported SignalKey, narrowed to J1939 signals whose message sits
        /// directly under a J1939 protocol, and FindSignal picks among them. Returns null when the
        /// key is absent, its list is empty or nothing matches.
        /// </summary>
        private static ISignal FindJ1939SignalInModel(IImportDialogSignal signal, IDictionary<string, List<ISignal>> oldSignalList, bool syncByNameOnly, bool duplicateName)
        {
            var signalKey = signal.SignalKey;
            if (oldSignalList.TryGetValue(signalKey, out List<ISignal> modelSignalList) == false)
            {
                return null;
            }

            if (modelSignalList.Count < 1)
            {
                return null;
            }

            List<IJ1939Signal> modelJ1939SignalList = new List<IJ1939Signal>();
            foreach (var modelSignal in modelSignalList)
            {
                var modelJ1939Signal = modelSignal as IJ1939Signal;
                if (modelJ1939Signal == null)
                {
                    continue;
                }

                // Parent is the message and Parent.Parent the protocol; signals under any other
                // protocol type are ignored even when their key matches.
                if (!(modelJ1939Signal.Parent.Parent is IJ1939Protocol))
                {
                    continue;
                }

                modelJ1939SignalList.Add(modelJ1939Signal);
            }

            bool missing;
            var destSignal = FindSignal(modelJ1939SignalList, signal, syncByNameOnly, duplicateName, out missing);

            // Unless syncing by name only, the matched signal is consumed so a later imported
            // signal cannot claim it again; with name-only sync the list stays intact and several
            // imported signals may resolve to the same model signal.
            if (syncByNameOnly == false && destSignal != null)
            {
                modelSignalList.Remove(destSignal);
            }

            // Emptied keys are dropped so the dictionary ends up holding only unmatched model
            // signals.
            if (modelSignalList.Count < 1)
            {
                oldSignalList.Remove(signalKey);
            }

            return destSignal;
        }
        /// <summary>
        /// Chooses a model signal for the imported one among canDbSignals. missing is true only
        /// when no candidate has the same SignalKey under an ordinal compare; missing false with a
        /// null result means candidates exist but none passed the message-name checks.
        /// </summary>
        public static IJ1939Signal FindSignal(List<IJ1939Signal> canDbSignals, IImportedSignal signal, bool syncByNameOnly, bool duplicateName, out bool missing)
        {
            IJ1939Signal destSignal = null;
            var sigKey = signal.SignalKey;
            var res = canDbSignals.FindAll(o => o.SignalKey.Equals(sigKey, StringComparison.Ordinal));
            if (res.Count < 1)
            {
                missing = true;
                return null;
            }

            missing = false;

            // A single key match is accepted on the key alone only in name-only sync without
            // duplicate names; in every other case the parent message names must also agree.
            if (res.Count == 1)
            {
                if (syncByNameOnly)
                {
                    // if signal name is not unique, we have to check the message name also because the
                    // J1939 opc producer can produce duplicate signal names
                    if (!duplicateName)
                    {
                        destSignal = res[0];
                    }
                    else
                    {
                        // This branch requires both parents to be J1939 messages, since the
                        // explicit casts throw otherwise.
                        var importedMsg = (IJ1939Message)signal.Parent;
                        var modelMsg = (IJ1939Message)res[0].Parent;
                        if (importedMsg.Name.Equals(modelMsg.Name))
                        {
                            destSignal = res[0];
                        }
                    }
                }
                else if (signal.Parent.Name.Equals(res[0].Parent.Name, StringComparison.Ordinal))
                {
                    destSignal = res[0];
                }
            }
            else
            {
                // Try to find unique signal name first
                var secondRes = res.FindAll(o => o.Parent.Name.Equals(signal.Parent.Name, StringComparison.Ordinal));
                // Example: three candidates share the key and two sit in messages named like the
                // imported signal's message; the first of those two for which CompareJ1939Signals
                // returns true wins, and if neither does the result is null. With no candidate in
                // a same-named message, null is returned as well.
                if (secondRes.Count == 1)
                {
                    destSignal = secondRes[0];
                }
                else if (secondRes.Count > 1)
                {
                    // There may be more than one message with the same name.
                    foreach (var sig in secondRes)
                    {
                        // The cast requires the imported signal to be an ImportedJ1939Signal
                        // whenever this branch is reached.
                        if (CompareJ1939Signals((ImportedJ1939Signal)signal, sig))
                        {
                            destSignal = sig;
                            break;
                        }
                    }
                }
            }
            return destSignal;
        }

        /// <summary>
        /// For an imported signal with J1939 status available, looks for existing model status, FMI
        /// and occurrence-count signals, whose keys are built by placing the imported SignalKey
        /// into three resource format strings. Each hit sets the matching Create flag on the
        /// imported signal; nothing is returned.
        /// </summary>
        private static void FindJ1939StatusSignalInModel(IImportDialogSignal signal, IDictionary<string, List<ISignal>> oldSignalList, List<ISignal> missingSignals, bool sync, bool syncByNameOnly)
        {
            if (signal.J1939StatusAvailable == false)
            {
                return;
            }

            var signalMessage = signal.Parent as IJ1939Message;
            var j1939Signal = signal as IJ1939Signal;
            // Shared by all three lookups; the later removal loops also try signals found by
            // earlier lookups, which List.Remove simply ignores when they are not in that list.
            List<ISignal> foundSignals = new List<ISignal>();

            string signalKey = string.Format(Resources.SPN_STATUS_SIGNAL_NAME_FORMAT, signal.SignalKey);
            if (oldSignalList.TryGetValue(signalKey, out List<ISignal> modelSignalList))
            {
                foreach (IJ1939Signal modelSignal in modelSignalList)
                {
                    // A candidate qualifies when the imported signal is not an IJ1939Signal, when
                    // the SPNs agree, or whenever sync is set; it must then also come from a
                    // message with the same Sender as the imported signal's message. Only the
                    // first qualifying candidate is taken.
                    if (j1939Signal == null || modelSignal.SPN == j1939Signal.SPN || sync)
                    {
                        var sender = modelSignal.Parent as IJ1939Message;
                        if (sender.Sender.Equals(signalMessage.Sender))
                        {
                            signal.CreateStatusSignal = true;
                            foundSignals.Add(modelSignal);
                            break;
                        }
                    }
                }

                // As in FindJ1939SignalInModel, entries are consumed only outside name-only sync.
                if (syncByNameOnly == false)
                {
                    foreach (var foundSignal in foundSignals)
                    {
                        modelSignalList.Remove(foundSignal);
                    }
                }

                // missingSignals is pruned only once the key's list has run empty; a found signal
                // stays in missingSignals while other signals remain under its key.
                if (modelSignalList.Count < 1)
                {
                    oldSignalList.Remove(signalKey);
                    foreach (var s in foundSignals)
                    {
                        if (missingSignals.Contains(s))
                        {
                            missingSignals.Remove(s);
                        }
                    }
                }
            }

            // Same lookup and bookkeeping for the FMI signal.
            signalKey = string.Format(Resources.SPN_STATUS_FMI_SIGNAL_NAME_FORMAT, signal.SignalKey);
            if (oldSignalList.TryGetValue(signalKey, out modelSignalList))
            {
                foreach (IJ1939Signal modelSignal in modelSignalList)
                {
                    if (j1939Signal == null || modelSignal.SPN == j1939Signal.SPN || sync)
                    {
                        var sender = modelSignal.Parent as IJ1939Message;
                        if (sender.Sender.Equals(signalMessage.Sender))
                        {
                            signal.CreateFMISignal = true;
                            foundSignals.Add(modelSignal);
                            break;
                        }
                    }
                }

                if (syncByNameOnly == false)
                {
                    foreach (var foundSignal in foundSignals)
                    {
                        modelSignalList.Remove(foundSignal);
                    }
                }

                if (modelSignalList.Count < 1)
                {
                    oldSignalList.Remove(signalKey);
                    foreach (var s in foundSignals)
                    {
                        if (missingSignals.Contains(s))
                        {
                            missingSignals.Remove(s);
                        }
                    }
                }
            }

            // Same lookup and bookkeeping for the occurrence-count signal.
            signalKey = string.Format(Resources.SPN_STATUS_OCCURANCE_COUNT_SIGNAL_NAME_FORMAT, signal.SignalKey);
            if (oldSignalList.TryGetValue(signalKey, out modelSignalList))
            {
                foreach (IJ1939Signal modelSignal in modelSignalList)
                {
                    if (j1939Signal == null || modelSignal.SPN == j1939Signal.SPN || sync)
                    {
                        var sender = modelSignal.Parent as IJ1939Message;
                        if (sender.Sender.Equals(signalMessage.Sender))
                        {
                            signal.CreateOcSignal = true;
                            foundSignals.Add(modelSignal);
                            break;
                        }
                    }
                }

                if (syncByNameOnly == false)
                {
                    foreach (var foundSignal in foundSignals)
                    {
                        modelSignalList.Remove(foundSignal);
                    }
                }

                if (modelSignalList.Count < 1)
                {
                    oldSignalList.Remove(signalKey);
                    foreach (var s in foundSignals)
                    {
                        if (missingSignals.Contains(s))
                        {
                            missingSignals.Remove(s);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes one imported KWP-on-CAN signal, or one element of an array signal, into the
        /// model. A null destSignal means no model counterpart exists, so one is created and added
        /// to kwpProto; arrayIndex -1 marks a plain signal.
        /// </summary>
        private void TransferKwpOnCanSignalToModel(ImportedKwpOnCanSignal importedSignal, IKwpOnCanProtocol kwpProto, IKwpOnCanSignal destSignal, int arrayIndex, bool sync)
        {
            if (destSignal == null)
            {
                // create new signal
                destSignal = Factory.CreateKocSignal();
                // Cyclic is copied only when event signals are supported; otherwise the new signal
                // keeps the factory default.
                if (supportsEventSignals)
                {
                    destSignal.Cyclic = importedSignal.Cyclic;
                }

                kwpProto.AddSignal(destSignal);

                string signalName;
                // Any index of 0 or above names the signal as an array element, index 0 included.
                if (arrayIndex >= 0)
                {
                    signalName = GetArraySignalName(importedSignal, arrayIndex, SupportsMultidimensionalArrays);
                }
                else
                {
                    signalName = importedSignal.Name;
                }

                // Failures while setting the name or activating are reported through
                // FireErrorMessage and do not stop the import; the name warning shows both the
                // requested name and the name the signal ended up with.
                try
                {
                    destSignal.Name = signalName;
                }
                catch (Exception e)
                {
                    string s = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, signalName, destSignal.Name, e.Message);
                    FireErrorMessage(s, MessageType.Error, false);
                }
                try
                {
                    destSignal.Active = true;
                }
                catch (Exception e)
                {
                    string s = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, e.Message);
                    FireErrorMessage(s, MessageType.Error, false);
                }

                // A newly created signal always gets the full property transfer below, whatever
                // the caller passed.
                sync = true;
            }

            // For an existing signal with sync off, nothing is changed.
            if (sync)
            {
                TransferSignalPropertiesToModel(importedSignal, destSignal);
                SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate);
                TransferArraySignalProperties(destSignal, arrayIndex, importedSignal);

                // Element addresses step by the element size in whole bytes, rounding the bit
                // count up. Example: base address 4096 and BitCount 12 give (12+7)/8 = 2 bytes, so
                // element 3 lands at 4102; index 0 and -1 keep the base address.
                destSignal.Address = importedSignal.Address + (arrayIndex > 0 ? (uint) arrayIndex*((uint) (importedSignal.BitCount + 7)/8) : 0);
                ValidateAddressAlignment(destSignal.Address, importedSignal);
                destSignal.AddressExt = importedSignal.AddressExt;
                destSignal.SignalKey = importedSignal.SignalKey;

                destSignal.BitOperationMode = importedSignal.BitOperationMode;
                destSignal.ShiftCount = importedSignal.ShiftCount;
                destSignal.SignExtend = importedSignal.SignExtend;
            }
        }

        /// <summary>
        /// Transfers a non-array KWP-on-CAN signal. The first model entry under the key becomes the
        /// target and the whole key is removed, so any further entries under it are neither updated
        /// nor seen by the final missing-signal pass.
        /// </summary>
        private void TransferKwpOnCanSignalToModel(ImportedKwpOnCanSignal importedSignal, IKwpOnCanProtocol kwpProto, IDictionary<string, List<IArraySignal>> oldArraySignalList, bool sync)
        {
            IKwpOnCanSignal destSignal = null;
            List<IArraySignal> modelSignalList;
            if (oldArraySignalList.TryGetValue(importedSignal.SignalKey, out modelSignalList))
            {
                destSignal = modelSignalList[0] as IKwpOnCanSignal;
                oldArraySignalList.Remove(importedSignal.SignalKey);
            }

            TransferKwpOnCanSignalToModel(importedSignal, kwpProto, destSignal, -1, sync);
        }

        /// <summary>
        /// Transfers one element of an array signal, looking up the model entry for that element
        /// and consuming only that entry.
        /// </summary>
        private void TransferKwpOnCanArraySignalToModel(ImportedKwpOnCanSignal importedSignal, int arrayIndex, IKwpOnCanProtocol kwpProto, IDictionary<string, List<IArraySignal>> oldArraySignalList, bool sync)
        {
            IKwpOnCanSignal destSignal = null;
            List<IArraySignal> modelSignalList;
            if (oldArraySignalList.TryGetValue(importedSignal.SignalKey, out modelSignalList))
            {
                // Two-dimensional arrays (Y above 1, Z below 2) are matched through
                // FindArraySignal when multidimensional arrays are supported; everything else
                // matches on ArrayIndex alone.
                if (SupportsMultidimensionalArrays && importedSignal.ArrayDimensionSizeY > 1 && importedSignal.ArrayDimensionSizeZ < 2)
                {
                    destSignal = FindArraySignal(importedSignal, arrayIndex, modelSignalList) as IKwpOnCanSignal;
                }
                else
                {
                    destSignal = modelSignalList.Find(o => o.ArrayIndex == arrayIndex) as IKwpOnCanSignal;
                }
                
                if (destSignal != null)
                {
                    // This is the same list as modelSignalList; the key is dropped once its last
                    // element is matched, so the final pass in TransferSignals sees only unmatched
                    // elements.
                    oldArraySignalList[importedSignal.SignalKey].Remove(destSignal);
                }

                if (oldArraySignalList[importedSignal.SignalKey].Count < 1)
                {
                    oldArraySignalList.Remove(importedSignal.SignalKey);
                }
            }

            TransferKwpOnCanSignalToModel(importedSignal, kwpProto, destSignal, arrayIndex, sync);
        }

        /// <summary>
        /// Copies the request delay only during sync. UseMemoryTypeIdentifier is switched on when
        /// the ECU's EpkAddress does not fit in 24 bits, and is never switched off here.
        /// </summary>
        private static void TransferProtocolDiagnosisProperties(IKwpOnCanProtocol importedKwpProto, IEcu ecu, IKwpOnCanProtocol destProto, bool sync)
        {
            if (sync)
            {
                destProto.RequestDelay = importedKwpProto.RequestDelay;

                if (ecu.EpkAddress > 0xFFFFFF)
                {
                    destProto.UseMemoryTypeIdentifier = true;
                }
            }
        }

        /// <summary>
        /// Brings kwpProto's signals in line with the imported KWP-on-CAN signals in signalList. It
        /// indexes the model signals by key, prunes entries the import no longer wants, handles
        /// model keys absent from the import according to missingSignalHandling, transfers each
        /// selected signal, and finally applies the policy to model entries left unmatched.
        /// </summary>
        private void TransferSignals(IKwpOnCanProtocol kwpProto, bool removeUnselectedSignals, bool sync)
        {
            SetProgressStatus(string.Format(Resources.MESSAGE_PROGRESS_PROTOCOL, Resources.PROTOCOL_NAME_KWP_ON_CAN));
            // Both dictionaries hold the same model signals under the same keys. kwpSignalList is
            // consumed by the transfer methods as matches are made; destSignalList loses every key
            // that appears in the import, leaving only keys missing from it.
            var kwpSignalList = new Dictionary<string, List<IArraySignal>>();
            var destSignalList = new Dictionary<string, List<IKwpOnCanSignal>>();

            foreach (IKwpOnCanSignal signal in kwpProto.GetSignalList())
            {
                // The two dictionaries always gain keys together, so checking one is enough.
                if (kwpSignalList.ContainsKey(signal.SignalKey))
                {
                    kwpSignalList[signal.SignalKey].Add(signal);
                    destSignalList[signal.SignalKey].Add(signal);
                }
                else
                {
                    List<IArraySignal> list = new List<IArraySignal> { signal };
                    kwpSignalList.Add(signal.SignalKey, list);
                    destSignalList.Add(signal.SignalKey, new List<IKwpOnCanSignal> { signal });
                }
            }

            var signalsToTransfer = new List<IImportDialogSignal>();
            foreach (IImportDialogSignal signal in signalList.AllSignals)
            {
                if (signal is IKwpOnCanSignal)
                {
                    string signalKey = signal.SignalKey;
                    List<IArraySignal> foundSignalList;
                    if (kwpSignalList.TryGetValue(signalKey, out foundSignalList))
                    {
                        destSignalList.Remove(signalKey);
                        List<IKwpOnCanSignal> signalsToRemove = new List<IKwpOnCanSignal>();
                        bool? splitArray = signal.SplitArray;

                        // For an unselected import every model entry under the key is marked for
                        // removal. For a selected one, array elements are kept by SplitArray: null
                        // drops all of them, false keeps only element 0, true keeps all; entries
                        // with a negative ArrayIndex are kept.
                        foreach (IKwpOnCanSignal destSignal in foundSignalList)
                        {
                            if (!signal.Selected)
                            {
                                signalsToRemove.Add(destSignal);
                            }
                            else if (destSignal.ArrayIndex >= 0) // this is an array signal
                            {
                                if (splitArray == null)
                                {
                                    signalsToRemove.Add(destSignal);
                                }
                                else if (splitArray == false && destSignal.ArrayIndex > 0)
                                {
                                    signalsToRemove.Add(destSignal);
                                }
                            }
                        }

                        // Remove all unecessary signals from the DPL
                        foreach (IKwpOnCanSignal signalToRemove in signalsToRemove)
                        {
                            // Without removeUnselectedSignals the signals stay in the protocol but
                            // still leave the lookup list, so no transfer can match them and the
                            // final pass does not touch them.
                            if (removeUnselectedSignals)
                            {
                                kwpProto.RemoveSignal(signalToRemove);
                            }

                            foundSignalList.Remove(signalToRemove);
                        }

                        // Remove from list of old signals (array) if all signals of that list have been removed
                        if (foundSignalList.Count < 1)
                        {
                            kwpSignalList.Remove(signalKey);
                        }
                    }

                    // Only selected imports are transferred, but an unselected one still counts as
                    // present, so its model key is not treated as missing.
                    if (signal.Selected)
                    {
                        signalsToTransfer.Add(signal);
                    }
                }
            }

            // Handle missing signals
            foreach (var importedSignalList in destSignalList)
            {
                // Each entry here is a model key that no imported KWP-on-CAN signal has.
                var modelSignalList = importedSignalList.Value;
                switch (missingSignalHandling)
                {
                    case MissingSignalHandling.KeepSignals:
                        // remove only non-selected signals
                        if (removeUnselectedSignals)
                        {
                            foreach (var model in modelSignalList)
                            {
                                if (!model.Active)
                                {
                                    ((IKwpOnCanProtocol)model.Parent).RemoveSignal(model);
                                }
                            }
                        } // else do nothing
                        break;
                    case MissingSignalHandling.DisableMissingSignals:
                        // With removeUnselectedSignals set, DisableMissingSignals leaves the signals alone
                        // at this point.
                        if (!removeUnselectedSignals)
                        {
                            foreach (var model in modelSignalList)
                            {
                                model.Active = false;
                            }
                        } // else do nothing
                        break;
                    case MissingSignalHandling.RemoveMissingSignals:
                        // With removeUnselectedSignals set, RemoveMissingSignals acts like
                        // KeepSignals and removes only inactive signals; otherwise every missing
                        // signal is removed.
                        if (removeUnselectedSignals)
                        {
                            foreach (var model in modelSignalList)
                            {
                                if (!model.Active)
                                {
                                    ((IKwpOnCanProtocol)model.Parent).RemoveSignal(model);
                                }
                            }
                        }
                        else
                        {
                            foreach (var model in modelSignalList)
                            {
                                ((IKwpOnCanProtocol)model.Parent).RemoveSignal(model);
                            }
                        }
                        break;
                }

                // Dropping the key keeps the final pass from applying the policy to these signals
                // a second time.
                kwpSignalList.Remove(importedSignalList.Key);
            }

            var protoType = ProtocolInterface2ProtocolType(kwpProto);
            // Without configured sample rates a single range from 0.000001 to 1000000000 is used
            // for this protocol; otherwise the entry for its protocol type.
            supportedProtocolSampleRates = supportedSampleRates.Count <= 0 ? new List<DoubleValueRange> { new DoubleValueRange(0.000001, 1000000000) } : supportedSampleRates[protoType];

            int count = 0;
            foreach (var signal in signalsToTransfer)
            {
                if (signal.Selected)
                {
                    ImportedKwpOnCanSignal importedKwpSignal = signal as ImportedKwpOnCanSignal;
                    if (importedKwpSignal != null)
                    {
                        // Imported signals whose ArrayIndex is above 1 take the array path; with
                        // SplitArray true each index from GetSignalArrayIndicesToImport gets its
                        // own model signal, otherwise the array is written as element 0 only.
                        if (importedKwpSignal.ArrayIndex > 1)
                        {
                            if (importedKwpSignal.SplitArray == true)
                            {
                                var signalIndices = GetSignalArrayIndicesToImport(sync, kwpSignalList, importedKwpSignal);
                                foreach (var arrayIndex in signalIndices)
                                {
                                    TransferKwpOnCanArraySignalToModel(importedKwpSignal, arrayIndex.Key, kwpProto, kwpSignalList, sync);
                                }
                            }
                            else
                            {
                                TransferKwpOnCanArraySignalToModel(importedKwpSignal, 0, kwpProto, kwpSignalList, sync);
                            }
                            importedKwpSignal.CsvArrayIndexList.Clear();
                        }
                        else
                        {
                            TransferKwpOnCanSignalToModel(importedKwpSignal, kwpProto, kwpSignalList, sync);
                        }

                        // count advances only for ImportedKwpOnCanSignal entries, and progress
                        // moves one step per SIGNALS_PER_PROGRESS_STEP_TRANSFER of them.
                        ++count;
                        if ((count % SIGNALS_PER_PROGRESS_STEP_TRANSFER) == 0)
                        {
                            PerformStep();
                        }
                    }
                }
            }

            // Handle missing signals
            if (removeUnselectedSignals && kwpSignalList.Count > 0)
            {
                // What is left in kwpSignalList are model entries whose key exists in the import
                // but that no transfer consumed, such as surplus array elements; they are disabled
                // or removed only when removeUnselectedSignals is set, and KeepSignals leaves them
                // alone.
                if (missingSignalHandling != MissingSignalHandling.KeepSignals)
                {
                    foreach (var importedSignals in kwpSignalList)
                    {
                        foreach (IKwpOnCanSignal modelSignal in importedSignals.Value)
                        {
                            switch (missingSignalHandling)
                            {
                                case MissingSignalHandling.DisableMissingSignals:
                                    modelSignal.Active = false;
                                    break;
                                case MissingSignalHandling.RemoveMissingSignals:
                                    ((IKwpOnCanProtocol)modelSignal.Parent).RemoveSignal(modelSignal);
                                    break;
                            }
                        }
                    }
                }
            }
        }


    }
}
