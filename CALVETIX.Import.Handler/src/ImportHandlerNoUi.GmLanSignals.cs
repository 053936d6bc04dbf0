/*
 * Transfers an import selection into the acquisition model. GmLAN signals are matched to existing
 * model signals by key and PID and placed into fast, medium, slow or polling transmission classes,
 * and FlexRay frames are matched by name and frame ID. TransferSignals indexes the protocol's
 * existing signals by key, takes out matches while walking the dialog's signal list, applies
 * missingSignalHandling to the leftovers, caches the four transmission classes in fields, then
 * hands each selected signal to the array or scalar transfer methods. Those methods take their
 * reusable destination out of oldArraySignalList, so whatever remains at the end was never reused
 * and is disabled or removed. The class lookups read the cached fields, so they rely on
 * TransferSignals having set them first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// All signals of the selected DAQ-Lists are stored in transmission classes of the GmLAN protocol
        /// and are set active. Signals that are not selected are removed or set inactive.
        /// </summary>
        /// <param name="gmLanProto"></param>
        private void TransferSignals(IGmLanProtocol gmLanProto, Boolean removeUnselectedSignals, Boolean configViaDaqList,
            Boolean sync)
        {
            SetProgressStatus(string.Format(Resources.MESSAGE_PROGRESS_PROTOCOL,
                Resources.PROTOCOL_NAME_GMLAN));

            // Convenient data structures for quick access
            Dictionary<string, List<IArraySignal>> oldArraySignalList = new Dictionary<string, List<IArraySignal>>();
            // Despite its name, newSignalList starts as a copy of the model's signals grouped by
            // key. Matched entries are taken out below, so it ends up holding only model signals
            // that have no import counterpart.
            Dictionary<string, List<IGmLanSignal>> newSignalList = new Dictionary<string, List<IGmLanSignal>>();
            foreach (ITransmissionClass tc in gmLanProto.TransmissionClassList)
            {
                foreach (IGmLanSignal sig in tc.GetSignalList())
                {
                    // Signals sharing a SignalKey, such as the elements of one array, go into the
                    // same list in both dictionaries, so both lists for a key start with identical
                    // contents.
                    if (oldArraySignalList.ContainsKey(sig.SignalKey))
                    {
                        oldArraySignalList[sig.SignalKey].Add(sig);
                        newSignalList[sig.SignalKey].Add(sig);
                    }
                    else
                    {
                        List<IArraySignal> l = new List<IArraySignal> { sig };
                        oldArraySignalList.Add(sig.SignalKey, l);
                        newSignalList.Add(sig.SignalKey, new List<IGmLanSignal> { sig });
                    }
                }
            }

            
            // Find items both in signal selection list and the model
            List<IImportDialogSignal> selectedSignals = new List<IImportDialogSignal>();
            foreach (IImportDialogSignal signal in signalList.AllSignals)
            {
                // Only GmLAN entries are matched here, and only they can reach selectedSignals.
                if (!(signal is IGmLanSignal))
                {
                    continue;
                }
                string key = signal.SignalKey;
                List<IArraySignal> oldArraySignals;
                // A key with no model signals skips matching; if selected, such an entry gets a
                // newly created signal later.
                if (oldArraySignalList.TryGetValue(key, out oldArraySignals))
                {
                    List<IGmLanSignal> oldGmLanSignals = new List<IGmLanSignal>();
                    Boolean? splitArray = signal.SplitArray;

                    // Obtain delete list, declare signal for further processing if has to stay
                    IGmLanSignal oldMatchingSignal = null;
                    // Every old signal with the same PID is examined, for example each element of
                    // a split array, and each one leaves the unmatched map.
                    foreach (IGmLanExSignal oldSignal in oldArraySignals)
                    {
                        // GmLAN dialog entries must also implement IGmLanExSignal, or this cast
                        // throws.
                        if (oldSignal.PID == ((IGmLanExSignal)signal).PID)
                        {
                            // Unselected entries mark every PID match for deletion. Selected
                            // entries keep scalar model signals (ArrayIndex below 0). For array
                            // elements, SplitArray null deletes them all, false keeps only element
                            // 0, and true keeps every element. Example: selected, SplitArray
                            // false, old elements 0, 1, 2 gives deletions 1 and 2, and element 0
                            // stays for reuse.
                            if (!signal.Selected)
                            {
                                oldGmLanSignals.Add(oldSignal);
                            }
                            else if (oldSignal.ArrayIndex >= 0)
                            {
                                if (!splitArray.HasValue)
                                {
                                    oldGmLanSignals.Add(oldSignal);
                                }
                                else if (splitArray.Value == false && oldSignal.ArrayIndex > 0)
                                {
                                    oldGmLanSignals.Add(oldSignal);
                                }
                            }
                            oldMatchingSignal = oldSignal;
                            newSignalList[key].Remove(oldSignal);
                        }
                    }
                    // Remove declared signals from further processing
                    if (oldMatchingSignal != null)
                    {
                        // The loop already removed this signal, so what matters here is dropping
                        // the key once its list is empty, so the missing-signal pass below does
                        // not see it.
                        newSignalList[key].Remove(oldMatchingSignal);
                        if (newSignalList[key].Count < 1)
                        {
                            newSignalList.Remove(key);
                        }
                    }

                    // Handle only those not declared, due to removal
                    foreach (IGmLanSignal oldGmLanSignal in oldGmLanSignals)
                    {
                        // Without removeUnselectedSignals the signal stays in its class unchanged.
                        // Either way it leaves the candidate list, so it is neither reused as a
                        // destination nor touched by the final cleanup.
                        if (removeUnselectedSignals)
                        {
                            ((ITransmissionClass)oldGmLanSignal.Parent).RemoveSignal(oldGmLanSignal);
                        }
                        oldArraySignals.Remove(oldGmLanSignal);
                    }

                    // Empty keys are dropped so the transfer methods' TryGetValue treats the key
                    // as absent and creates a new signal.
                    if (oldArraySignals.Count < 1)
                    {
                        oldArraySignalList.Remove(key);
                    }
                }
                // Selection does not depend on whether a model match was found.
                if (signal.Selected)
                {
                    selectedSignals.Add(signal);
                }
            }

            // Handle signals that are not in signal selection list
            foreach (KeyValuePair<string, List<IGmLanSignal>> incomingSignal in newSignalList)
            {
                // These are model signals whose key had no import entry, or whose PID matched none
                // of the entries with that key.
                List<IGmLanSignal> gmLanSignals = incomingSignal.Value;
                // Handling of model signals with no matching import entry. KeepSignals
                // and the removing branch of RemoveMissingSignals only delete signals that are
                // already inactive. DisableMissingSignals only acts when removal is off.
                switch (missingSignalHandling)
                {
                    case MissingSignalHandling.KeepSignals:
                        if (removeUnselectedSignals)
                        {
                            foreach (IGmLanSignal gmLanSignal in gmLanSignals)
                            {
                                if (!gmLanSignal.Active)
                                {
                                    ((ITransmissionClass)gmLanSignal.Parent).RemoveSignal(gmLanSignal);
                                }
                            }
                        }
                        break;
                    case MissingSignalHandling.DisableMissingSignals:
                        if (!removeUnselectedSignals)
                        {
                            foreach (IGmLanSignal gmLanSignal in gmLanSignals)
                            {
                                gmLanSignal.Active = false;
                            }
                        }
                        break;
                    case MissingSignalHandling.RemoveMissingSignals:
                        if (removeUnselectedSignals)
                        {
                            foreach (IGmLanSignal gmLanSignal in gmLanSignals)
                            {
                                if (!gmLanSignal.Active)
                                {
                                    ((ITransmissionClass)gmLanSignal.Parent).RemoveSignal(gmLanSignal);
                                }
                            }
                        }
                        else
                        {
                            // Without removeUnselectedSignals, RemoveMissingSignals deletes every
                            // unmatched signal, active or not, unlike the branch above.
                            foreach (IGmLanSignal gmLanSignal in gmLanSignals)
                            {
                                ((ITransmissionClass)gmLanSignal.Parent).RemoveSignal(gmLanSignal);
                            }

                        }
                        break;
                }
                // Drops the whole key from oldArraySignalList, so no signal under it is offered as
                // a destination later or handled by the final cleanup.
                oldArraySignalList.Remove(incomingSignal.Key);
            }

            // The fields are cleared so classes from an earlier call are not used. A category
            // missing from the protocol leaves its field null, and when several classes share a
            // category the last one in the list wins.
            fastTransmissionClass = null;
            mediumTransmissionClass = null;
            slowTransmissionClass = null;
            pollingTransmissionClass = null;
            foreach (ITransmissionClass tc in gmLanProto.TransmissionClassList)
            {
                switch (tc.TransmissionCategory)
                {
                    case TransmissionCategory.Fast:
                        fastTransmissionClass = tc;
                        break;
                    case TransmissionCategory.Medium:
                        mediumTransmissionClass = tc;
                        break;
                    case TransmissionCategory.Slow:
                        slowTransmissionClass = tc;
                        break;
                    case TransmissionCategory.Polling:
                        pollingTransmissionClass = tc;
                        break;
                }
            }

            // Add signals to transmission class
            int progressStepBase = 0;
            foreach (IImportDialogSignal signal in selectedSignals)
            {
                // The selection flag is checked again here, at transfer time.
                if (!signal.Selected)
                {
                    continue;
                }
                // Only ImportedGmLanSignal entries are transferred and counted for progress; other
                // selected entries are passed over.
                if (signal is ImportedGmLanSignal)
                {
                    ImportedGmLanSignal importedSignal = (ImportedGmLanSignal)signal;

                    // An ArrayIndex above 1 takes the array path. A value of 0 or 1 takes the
                    // scalar path, which uses index -1.
                    if (importedSignal.ArrayIndex > 1)
                    {
                        // A split array gets one model signal per pair returned by
                        // GetSignalArrayIndicesToImport, using each pair's Key as the element
                        // index. Otherwise the whole array maps to a single signal at index 0.
                        if (importedSignal.SplitArray == true)                        
                        {
                            foreach (var emptyCsvArrayIndex in GetSignalArrayIndicesToImport(sync, oldArraySignalList, importedSignal))
                            {
                                TransferGmLanArraySignalToModel(importedSignal, emptyCsvArrayIndex.Key, gmLanProto, oldArraySignalList, configViaDaqList, sync);
                            }
                        }
                        else
                        { 
                            TransferGmLanArraySignalToModel(importedSignal, 0, gmLanProto, oldArraySignalList, configViaDaqList, sync);
                        }
                        importedSignal.CsvArrayIndexList.Clear();
                    }
                    else
                    {
                        TransferGmLanSignalToModel(importedSignal, gmLanProto, oldArraySignalList, configViaDaqList,
                        sync);
                    }
                    progressStepBase++;
                    // One progress step is reported per full block of
                    // SIGNALS_PER_PROGRESS_STEP_TRANSFER transferred entries. With N per step,
                    // 2N+5 entries give two steps, and the remaining five give none.
                    if (progressStepBase % SIGNALS_PER_PROGRESS_STEP_TRANSFER == 0)
                    {
                        PerformStep();
                    }
                }
            }
            // Whatever is still in oldArraySignalList was neither matched nor reused as a
            // destination. KeepSignals is excluded because it never touches active
            // signals.
            if (removeUnselectedSignals && oldArraySignalList.Count > 0 &&
                missingSignalHandling != MissingSignalHandling.KeepSignals)
            {
                // The switch needs no KeepSignals case because the condition above already
                // excludes it.
                foreach (KeyValuePair<string, List<IArraySignal>> signals in oldArraySignalList)
                {
                    foreach (IGmLanSignal signal in signals.Value)
                    {
                        switch (missingSignalHandling)
                        {
                            case MissingSignalHandling.DisableMissingSignals:
                                signal.Active = false;
                                break;
                            case MissingSignalHandling.RemoveMissingSignals:
                                ((ITransmissionClass)signal.Parent).RemoveSignal(signal);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Transfers the data to a signal. The found transmission class must be set active.
        /// Signals that are not found in the protocol definition file are created.
        /// This method is for array signals only.
        /// </summary>
        /// <param name="importedSignal"></param>
        /// <param name="arrayIndex">The index in the array for the signal. -1 for a scalar signal</param>
        /// <param name="gmLanProto"></param>
        /// <param name="configViaDaqList"></param>
        /// <param name="sync"></param>
        private void TransferGmLanArraySignalToModel(ImportedGmLanSignal importedSignal, int arrayIndex,
             IGmLanProtocol gmLanProto, IDictionary<string, List<IArraySignal>> oldArraySignalList, Boolean configViaDaqList,
             Boolean sync)
        {
            IGmLanExSignal destSignal = null;
            List<IArraySignal> l;
            // The model signal whose ArrayIndex equals the requested index is reused. Taking it
            // out of the list stops a second import from claiming the same element and keeps it
            // out of the final cleanup.
            if (oldArraySignalList.TryGetValue(importedSignal.SignalKey, out l))
            {
                foreach (var item in l)
                {
                    if (item.ArrayIndex == arrayIndex)
                    {
                        // If the item is not an IGmLanExSignal, destSignal stays null and a new
                        // signal is created, although the item still leaves the list.
                        destSignal = item as IGmLanExSignal;
                        oldArraySignalList[importedSignal.SignalKey].Remove(item);
                        break;
                    }
                }

                // Empty lists are dropped so later lookups treat the key as absent.
                if (oldArraySignalList[importedSignal.SignalKey].Count < 1)
                {
                    oldArraySignalList.Remove(importedSignal.SignalKey);
                }
            }
            // A null destSignal tells the core method to create the signal.
            TransferGmLanSignalToModel(importedSignal, gmLanProto, destSignal, arrayIndex, configViaDaqList, sync);
        }
        /// <summary>
        /// Transfers the data to a signal. The found transmission class must be set active.
        /// Signals that are not found in the protocol definition file are created.
        /// </summary>
        /// <param name="importedSignal"></param>
        /// <param name="gmLanProto"></param>
        /// <param name="arrayIndex">The index in the array for the signal. -1 for a scalar signal</param>
        /// <param name="configViaDaqList"></param>
        /// <param name="sync"></param>
        private void TransferGmLanSignalToModel(ImportedGmLanSignal importedSignal, IGmLanProtocol gmLanProto,
            IGmLanExSignal destSignal, int arrayIndex, Boolean configViaDaqList, Boolean sync)
        {
            // Find transmission Class based on configuration provided
            IList<ITransmissionClass> tcList;
            // The class comes either from the DAQ-list name or from the sampling rate.
            if (configViaDaqList)
            {
                tcList = FindTransmissionClassByName(importedSignal.DaqList.Name);
            }
            else
            {
                tcList = FindTransmissionClassBySampleRate(importedSignal.SamplingRate);
            }
            if (tcList.Count < 1)
            {
                throw new ApplicationException("Internal error in FindTransmissionClassBySampleRate.");
            }
            // Only the first candidate is used. The extra classes that the rate lookup appends do
            // not affect placement.
            ITransmissionClass tc = tcList[0];

            if (destSignal == null)
            {
                // Create signal from new data
                destSignal = Factory.CreateGmLanSignal();
                // The new signal joins the class before naming and activation, so it stays in the
                // class even if either setter throws, which only raises a warning.
                tc.AddSignal(destSignal);
                // Example: Name "Rpm" with arrayIndex 2 gives "Rpm[2]"; with -1 it gives "Rpm".
                var sigName = arrayIndex >= 0 ? importedSignal.Name + "[" + arrayIndex + "]" : importedSignal.Name;
                try
                {
                    destSignal.Name = sigName;
                    // Unless the display identifier is to be used as the name, the plain imported
                    // name overwrites the indexed one of a signal that is not split into elements.
                    if (importedSignal.SplitArray != true && !importedSignal.UseDisplayIdentifierAsName && !String.IsNullOrEmpty(importedSignal.Name))
                    {
                        destSignal.Name = importedSignal.Name;
                    }
                }
                catch (Exception ex)
                {
                    // The warning shows the attempted name and the name the signal holds now; the
                    // import goes on.
                    string message = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, sigName, destSignal.Name,
                        ex.Message);
                    FireErrorMessage(message, MessageType.Warning, false);
                }
                try
                {
                    destSignal.Active = true;
                }
                catch (Exception ex)
                {
                    string message = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name,
                        ex.Message);
                    FireErrorMessage(message, MessageType.Warning, false);
                }
                // Forcing sync makes a freshly created signal receive every property below, even
                // when the caller passed sync false.
                sync = true;

            }
            else
            {
                // With sync off an existing signal only changes class. Under DAQ-list
                // configuration it moves when the category differs, and always when the category
                // is NotAssigned. Under rate configuration it moves when the request rate differs.
                if (!sync)
                {
                    ITransmissionClass oldTc = (ITransmissionClass)destSignal.Parent;
                    Boolean changeTc;
                    if (configViaDaqList)
                    {
                        changeTc = oldTc.TransmissionCategory != tc.TransmissionCategory ||
                                   tc.TransmissionCategory == TransmissionCategory.NotAssigned;
                    }
                    else
                    {
                        changeTc = oldTc.RequestRate != tc.RequestRate;
                    }
                    // The signal is removed from its old class before being added to the new one,
                    // so it never sits in both.
                    if (changeTc)
                    {
                        oldTc.RemoveSignal(destSignal);
                        tc.AddSignal(destSignal);
                    }
                }
            }

            // With sync on, an existing signal stays in its current class and only its properties
            // are refreshed. The polling check uses the chosen class tc.
            if (sync)
            {
                TransferSignalPropertiesToModel(importedSignal, destSignal);
                if (tc.TransmissionCategory == TransmissionCategory.Polling)
                {
                    SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate);
                }

                TransferArraySignalProperties(destSignal, arrayIndex, importedSignal);
                // The byte size rounds BitCount up to whole bytes. Example: BitCount 12 gives
                // (12+7)/8 = 2 bytes, so arrayIndex 3 adds 6 to the base address. Indices 0 and -1
                // add nothing.
                destSignal.Address = importedSignal.Address + (uint)(arrayIndex > 0 ? arrayIndex * ((importedSignal.BitCount + 7) / 8) : 0);
                ValidateAddressAlignment(destSignal.Address, importedSignal);
                destSignal.AddressExt = importedSignal.AddressExt;
                // Copying SignalKey and PID lets later imports find this signal again by key and
                // PID.
                destSignal.SignalKey = importedSignal.SignalKey;
                destSignal.JobMode = importedSignal.JobMode;
                destSignal.DPID = importedSignal.DPID;
                destSignal.PID = importedSignal.PID;
                destSignal.DPIDStartByte = importedSignal.DPIDStartByte;
            }
        }
        /// <summary>
        /// Returns candidate classes with the chosen one first, comparing the rate derived from the
        /// sampling rate against each class's RequestRate. Slow and polling are tried first, then
        /// medium, then the fast fallback.
        /// </summary>
        private IList<ITransmissionClass> FindTransmissionClassBySampleRate(double sampleRate)
        {
            var tcList = new List<ITransmissionClass>();
            // Example: sampleRate 20 gives 50, and 3 gives 333. A non-positive rate gives 0, which
            // only reaches classes whose RequestRate is 0, so otherwise it falls through to the
            // fast list.
            var rate = (uint)(sampleRate > 0 ? Math.Round(1000 / sampleRate) : 0);
            if (slowTransmissionClass != null)
            {
                if (pollingTransmissionClass != null)
                {
                    // The two-class results below apply only when slow and polling have different
                    // request rates.
                    if (slowTransmissionClass.RequestRate != pollingTransmissionClass.RequestRate)
                    {
                        // Example: slow 1000, polling 500. Rate 2000 returns slow then polling;
                        // rate 700 returns polling alone.
                        if (slowTransmissionClass.RequestRate > pollingTransmissionClass.RequestRate &&
                            rate >= slowTransmissionClass.RequestRate)
                        {
                            tcList.Add(slowTransmissionClass);
                            // add polling class as well since sampling rate is not a multiple of
                            // the slow class sampling rate
                            tcList.Add(pollingTransmissionClass);
                            return tcList;
                        }
                        if (rate >= pollingTransmissionClass.RequestRate)
                        {
                            tcList.Add(pollingTransmissionClass);
                            // add slow class as well since sampling rate is not a multiple of
                            // the polling class sampling rate
                            if (rate >= slowTransmissionClass.RequestRate)
                            {
                                tcList.Add(slowTransmissionClass);
                            }
                            return tcList;
                        }
                    }
                    // Reached when slow and polling share a request rate, or when the rate is
                    // below polling's.
                    if (rate >= pollingTransmissionClass.RequestRate)
                    {
                        tcList.Add(pollingTransmissionClass);
                        return tcList;
                    }
                }
                if (rate >= slowTransmissionClass.RequestRate)
                {
                    tcList.Add(slowTransmissionClass);
                    return tcList;
                }
            }
            else if (pollingTransmissionClass != null)
            {
                if (rate >= pollingTransmissionClass.RequestRate)
                {
                    tcList.Add(pollingTransmissionClass);
                    return tcList;
                }
            }
            // Medium is tried only after slow and polling did not match; it leads the list and the
            // slower classes that exist follow it.
            if (mediumTransmissionClass != null)
            {
                if (rate >= mediumTransmissionClass.RequestRate)
                {
                    tcList.Add(mediumTransmissionClass);
                    if (slowTransmissionClass != null)
                    {
                        tcList.Add(slowTransmissionClass);
                    }
                    if (pollingTransmissionClass != null)
                    {
                        tcList.Add(pollingTransmissionClass);
                    }
                    return tcList;
                }
            }
            // Fallback: fast leads the list and the other existing classes follow in order, so the
            // list is never empty here.
            tcList.Add(fastTransmissionClass);
            if (mediumTransmissionClass != null)
            {
                tcList.Add(mediumTransmissionClass);
            }
            if (slowTransmissionClass != null)
            {
                tcList.Add(slowTransmissionClass);
            }
            if (pollingTransmissionClass != null)
            {
                tcList.Add(pollingTransmissionClass);
            }
            return tcList;
        }

        /// <summary>
        /// Always returns exactly one class. The name is compared case-sensitively with the fast,
        /// medium and slow class names in that order.
        /// </summary>
        private IList<ITransmissionClass> FindTransmissionClassByName(String name)
        {
            var tcList = new List<ITransmissionClass>();
            ITransmissionClass tc = null;
            if (!String.IsNullOrEmpty(name))
            {
                if (fastTransmissionClass.Name.Equals(name))
                {
                    tc = fastTransmissionClass;
                }
                else if (mediumTransmissionClass.Name.Equals(name))
                {
                    tc = mediumTransmissionClass;
                }
                else if (slowTransmissionClass.Name.Equals(name))
                {
                    tc = slowTransmissionClass;
                }
                else
                {
                    // A name that matches none of the three maps to the polling class.
                    tc = pollingTransmissionClass;
                }
            }
            // A null or empty name also ends up in the polling class.
            if (tc == null)
            {
                // Use polling class in any other case
                tc = pollingTransmissionClass;
            }

            tcList.Add(tc);
            return tcList;
        }

        /// <summary>
        /// Scalar path: reuses the first model signal under the key whose PID equals the import's
        /// PID.
        /// </summary>
        private void TransferGmLanSignalToModel(ImportedGmLanSignal importedSignal, IGmLanProtocol gmLanProto,
            IDictionary<string, List<IArraySignal>> oldArraySignalList, Boolean configViaDaqList, Boolean sync)
        {
            IGmLanExSignal destSignal = null;
            List<IArraySignal> l;
            if (oldArraySignalList.TryGetValue(importedSignal.SignalKey, out l))
            {
                // Each candidate must be an IGmLanExSignal, or the foreach cast throws.
                foreach (IGmLanExSignal item in l)
                {
                    if (item.PID == importedSignal.PID)
                    {
                        destSignal = item;
                        break;
                    }
                }

                if (destSignal != null)
                {
                    // The reused signal leaves the candidates so it is neither claimed twice nor
                    // cleaned up at the end.
                    oldArraySignalList[importedSignal.SignalKey].Remove(destSignal);
                    if (oldArraySignalList[importedSignal.SignalKey].Count < 1)
                    {
                        oldArraySignalList.Remove(importedSignal.SignalKey);
                    }
                }
            }
            // -1 marks a scalar, so the signal gets no index suffix and no address offset.
            TransferGmLanSignalToModel(importedSignal, gmLanProto, destSignal, -1, configViaDaqList, sync);
        }

        /// <summary>
        /// Returns the model signal for a dialog entry, or null. Only signals inside a transmission
        /// class of a GmLAN protocol with the same PID count.
        /// </summary>
        private static ISignal FindGmLanSignalInModel(IImportDialogSignal signal, IDictionary<string, List<ISignal>> oldSignalList)
        {
            string key = signal.SignalKey;
            List<ISignal> l;
            if (!oldSignalList.TryGetValue(key, out l))
            {
                return null;
            }

            List<ISignal> coincidingSignals = new List<ISignal>();
            ISignal sig = null;
            foreach (ISignal oldSignal in l)
            {
                IGmLanExSignal oldGmLanSignal = oldSignal as IGmLanExSignal;
                if (oldGmLanSignal != null)
                {
                    ITransmissionClass tc = oldGmLanSignal.Parent as ITransmissionClass;
                    if (tc != null && tc.Parent is IGmLanProtocol && oldGmLanSignal.PID == ((IGmLanExSignal)signal).PID)
                    {
                        coincidingSignals.Add(oldSignal);
                        sig = oldSignal;
                        // The break leaves at most one entry in coincidingSignals.
                        break;
                    }
                }
            }

            // Removing the found signal hides it from later lookups, and an emptied key is dropped
            // from the map.
            foreach (ISignal signal1 in coincidingSignals)
            {
                l.Remove(signal1);
            }
            if (l.Count < 1)
            {
                oldSignalList.Remove(key);
            }

            return sig;
        }

        /// <summary>
        /// Matches an imported FlexRay frame to an old frame, handles frames without active
        /// signals, and otherwise creates or syncs the frame and its signals. It returns the change
        /// count gathered by the helpers.
        /// </summary>
        private int TransferFlexRayFrameToModel(IFlexRayFrame importedFrame, IFlexRayProtocol flexRayProto,
            Boolean removeUnselectedSignals, Dictionary<string, List<IFlexRayFrame>> oldFrames, bool sync, bool compareFrameId)
        {
            IFlexRayFrame oldFrame = null;
            if (oldFrames.ContainsKey(importedFrame.Name))
            {
                List<IFlexRayFrame> framesWithSameName = oldFrames[importedFrame.Name];
                // With several frames of the same name, the FrameID must match whatever
                // compareFrameId says. A single frame matches by name alone unless compareFrameId
                // is set.
                if (framesWithSameName.Count > 1)
                {
                    foreach (IFlexRayFrame frame in framesWithSameName)
                    {
                        if (frame.FrameID == importedFrame.FrameID)
                        {
                            oldFrame = frame;
                            break;
                        }
                    }
                }
                else if (!compareFrameId || framesWithSameName[0].FrameID == importedFrame.FrameID)
                {
                    oldFrame = framesWithSameName[0];
                }
                if (oldFrame != null)
                {
                    // The matched frame leaves oldFrames so a later import cannot claim it again.
                    framesWithSameName.Remove(oldFrame);
                }
                if (framesWithSameName.Count < 1)
                {
                    oldFrames.Remove(importedFrame.Name);
                }
            }

            // The imported frame counts as selected when any of its signals is Active.
            var isSignalSelected = false;
            foreach (IFlexRaySignal sig in importedFrame.GetSignalList())
            {
                if (sig.Active)
                {
                    isSignalSelected = true;
                    break;
                }
            }

            var removeMissingSignals = missingSignalHandling == MissingSignalHandling.RemoveMissingSignals;
            var deactivateMissingSignals = missingSignalHandling == MissingSignalHandling.DisableMissingSignals;

            if (oldFrame != null && !isSignalSelected)
            {
                // With both flags set, the whole old frame is removed.
                if (removeUnselectedSignals && removeMissingSignals)
                {
                    flexRayProto.RemoveFrame(oldFrame);
                }
                else if (removeMissingSignals || deactivateMissingSignals)
                {
                    // Otherwise, old signals without a counterpart per CompareFlexRaySignals are
                    // removed or deactivated. Under KeepSignals the frame is left as it is.
                    List<IFlexRaySignal> missingSignals = new List<IFlexRaySignal>();
                    foreach (IFlexRaySignal oldSignal in oldFrame.GetSignalList())
                    {
                        Boolean found = false;
                        foreach (ImportedFlexRaySignal importedSignal in importedFrame.GetSignalList())
                        {
                            if (CompareFlexRaySignals(importedSignal, oldSignal))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            missingSignals.Add(oldSignal);
                        }
                    }

                    if (removeMissingSignals)
                    {
                        foreach (IFlexRaySignal missingSignal in missingSignals)
                        {
                            oldFrame.RemoveSignal(missingSignal);
                        }
                    }
                    else
                    {
                        foreach (IFlexRaySignal missingSignal in missingSignals)
                        {
                            missingSignal.Active = false;
                        }
                    }
                }
                // Frames handled here add no signal changes.
                return 0;
            }

            // A frame with no active signals and no old match is never created.
            if (!isSignalSelected)
                return 0;

            // Convenient data structures for quick access
            List<IFlexRaySignal> oldFrameSignals = new List<IFlexRaySignal>();
            Dictionary<IFlexRaySignal, Boolean> signalsToDelete = new Dictionary<IFlexRaySignal, Boolean>();
            List<IImportedPdu> oldPduList = new List<IImportedPdu>();
            Dictionary<IFlexRaySignal, bool> pduSignalsToDelete = new Dictionary<IFlexRaySignal, Boolean>();
            // Old signals are split into PDU signals and direct frame signals. Each dictionary
            // records a signal's Active state for the create and remove helpers, and oldPduList
            // holds each parent PDU once.
            if (oldFrame != null)
            {
                foreach (IFlexRaySignal sig in oldFrame.GetSignalList())
                {
                    IImportedPdu parentPdu = sig.Parent as IImportedPdu;
                    if (parentPdu != null)
                    {
                        pduSignalsToDelete.Add(sig, sig.Active);
                        if (!oldPduList.Contains(parentPdu))
                        {
                            oldPduList.Add(parentPdu);
                        }
                    }
                    else
                    {
                        oldFrameSignals.Add(sig);
                        signalsToDelete.Add(sig, sig.Active);
                    }
                }
            }

            if (oldFrame == null)
            {
                // If creation fails, nothing is transferred. A new frame forces sync so it gets
                // all its properties.
                oldFrame = CreateFlexRayFrame(flexRayProto, importedFrame);
                if (oldFrame == null)
                {
                    return 0;
                }
                sync = true;
            }

            // Without sync, the helpers see the frame properties as unchanged.
            var framePropertyDataChanged = false;
            if (sync)
            {
                // Synchronize frame properties
                framePropertyDataChanged = SyncFlexRayFrameProperties(flexRayProto, oldFrame, importedFrame);
            }

            var nSignalChanges = 0;
            // The shared signalIndex field is reset to 1 for each frame before the helpers run.
            signalIndex = 1;

            var frameSignals = new List<IFlexRaySignal>();
            var pduList = new List<IImportedPdu>();

            // Imported signals are split the same way as the old ones: direct frame signals and
            // distinct parent PDUs.
            foreach (ImportedFlexRaySignal sig in importedFrame.GetSignalList())
            {
                IImportedPdu parentPdu = sig.Parent as IImportedPdu;
                if (parentPdu != null)
                {
                    if (!pduList.Contains(parentPdu))
                    {
                        pduList.Add(parentPdu);
                    }
                }
                else
                {
                    frameSignals.Add(sig);
                }
            }

            // Both helpers add to nSignalChanges through the ref parameter.
            CreateFrameSignals(oldFrame, oldFrameSignals, frameSignals, signalsToDelete, removeUnselectedSignals, framePropertyDataChanged, sync, ref nSignalChanges);

            CreatePdus(oldFrame, oldPduList, pduList, pduSignalsToDelete, removeUnselectedSignals, framePropertyDataChanged, sync, ref nSignalChanges);

            // Remove old signals only when all signals are created successfully.
            RemoveSignalsFromFrames(signalsToDelete, oldFrame, removeUnselectedSignals);
            RemoveSignalsFromPdus(pduSignalsToDelete, oldFrame, removeUnselectedSignals);

            // The count covers direct frame signals and PDU signals together.
            return nSignalChanges;
        }
    }
}
