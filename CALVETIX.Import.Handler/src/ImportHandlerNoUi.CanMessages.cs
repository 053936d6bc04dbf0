/*
 * Merges imported bus descriptions into the existing model. FlexRay signals are matched to model
 * signals by key and then by their frame or PDU. CAN messages are matched by name and CAN ID
 * before their signals and PDUs are transferred. TransferCanMessageToModel drives the CAN path: it
 * picks the existing message, records each existing signal's active state, creates or updates
 * message-level and PDU signals, and then applies the missingSignalHandling field to the existing
 * signals nothing claimed. On most paths a matched entry is taken out of the caller's lists and
 * dictionaries, so it cannot be paired twice.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler {
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Try to find the old signal.
        /// </summary>
        /// <param name="signal">The signal which is imported.</param>
        /// <param name="oldSignalList">The list of signals in the current database. A dictionary with the
        ///                             signal key and a list of signals.</param>
        /// <param name="syncByNameOnly">If true the signal will only searched by name, else the other
        ///                              parameters were considered.</param>
        /// <param name="duplicateName">Flag indicates if the signal we search for has a duplicated name.</param>
        /// <returns>The found model signal or null.</returns>
        protected static ISignal FindFlexRaySignalInModel(IImportDialogSignal signal,
            IDictionary<string, List<ISignal>> oldSignalList, bool syncByNameOnly, bool duplicateName)
        {
            string sigKey = signal.SignalKey;
            // A key absent from the dictionary, or one whose list is already empty, cannot match,
            // and the method returns null without searching.
            if (!oldSignalList.TryGetValue(sigKey, out List<ISignal> signalList))
                return null;

            if (signalList.Count < 1)
                return null;

            // Keeps only FlexRay signals that sit under a FlexRay protocol. A signal inside a PDU
            // sits three levels below the protocol (signal, PDU, frame), while a signal placed
            // directly in a frame sits two levels below. That is why the parent chain is walked
            // one step further when the parent is a PDU.
            List<IFlexRaySignal> flexRaySignals = new List<IFlexRaySignal>();
            foreach (ISignal sig in signalList)
            {
                IFlexRaySignal flexRayModelSignal = sig as IFlexRaySignal;
                if (flexRayModelSignal == null)
                    continue;

                IFlexRayProtocol flexRayProtocol;
                IPdu pdu = flexRayModelSignal.Parent as IPdu;
                if (pdu != null)
                    flexRayProtocol = pdu.Parent.Parent as IFlexRayProtocol;
                else
                    flexRayProtocol = flexRayModelSignal.Parent.Parent as IFlexRayProtocol;

                if (flexRayProtocol != null)
                    flexRaySignals.Add(flexRayModelSignal);
            }

            // The missing flag is ignored here, so a null result covers both an unknown key and a
            // key whose candidates were all rejected.
            ISignal modelSignal = FindSignal(flexRaySignals, signal, syncByNameOnly, duplicateName, out bool missing);

            // With full matching, the matched signal is taken out of the list so a later import
            // with the same key cannot pair with it again. With syncByNameOnly the list is left
            // intact, so the same model signal can be returned for several imports.
            if (!syncByNameOnly && modelSignal != null)
            {
                signalList.Remove(modelSignal);
            }
            // Drops the key once its list is empty, so the next lookup for it returns null
            // straight away.
            if (signalList.Count < 1)
            {
                oldSignalList.Remove(sigKey);
            }
            return modelSignal;
        }

        /// <summary>
        /// Searches a list of FlexRay signals for a specific signal.
        /// </summary>
        /// <param name="flexRaySignals">The list of FlexRay signals we are looking in.</param>
        /// <param name="signal">The signal we are looking for.</param>
        /// <param name="syncByNameOnly">If true the signal will only searched by name, else the other
        ///                              parameters were considered.</param>
        /// <param name="duplicateName">Flag indicates if the signal we search for has a duplicated name.</param>
        /// <param name="missing">Flag indicates that the signal could not be found.</param>
        /// <returns>The found model signal or null.</returns>
        public static IFlexRaySignal FindSignal(List<IFlexRaySignal> flexRaySignals, IImportedSignal signal, 
            bool syncByNameOnly, bool duplicateName, out bool missing)
        {
            IFlexRaySignal modelSignal = null;
            string sigKey = signal.SignalKey;
            // Candidates must share the signal key exactly (ordinal, case-sensitive). missing is
            // set only by this step: it is true when no candidate has the key and false otherwise,
            // even if the later frame or PDU checks reject every candidate.
            List<IFlexRaySignal> foundModelSignals = flexRaySignals.FindAll(o => o.SignalKey.Equals(sigKey, StringComparison.Ordinal));
            if (foundModelSignals.Count < 1)
            {
                missing = true;
                return modelSignal;
            }

            missing = false;
            IFlexRayFrame modelSignalFrame, foundSignalFrame;
            IPdu modelSignalPdu, foundSignalPdu;

            // With a single key match the decision rests on the parents. Each parent is read both
            // as a frame and as a PDU, so at most one of each pair is non-null, depending on where
            // that signal sits.
            if (foundModelSignals.Count == 1)
            {
                modelSignalFrame = signal.Parent as IFlexRayFrame;
                foundSignalFrame = foundModelSignals[0].Parent as IFlexRayFrame;
                modelSignalPdu = signal.Parent as IPdu;
                foundSignalPdu = foundModelSignals[0].Parent as IPdu;

                // Name-only sync accepts a unique name at once. A duplicated name must also agree
                // on the PDU name and the name of the PDU's parent frame, or on the frame name
                // when both signals sit directly in frames. Anything else yields null.
                if (syncByNameOnly)
                {
                    if (!duplicateName)
                        return foundModelSignals[0];

                    if (modelSignalPdu != null && foundSignalPdu != null)
                    {
                        if (modelSignalPdu.Name.Equals(foundSignalPdu.Name))
                        {
                            // Each PDU's parent is cast directly to a frame, so this path expects
                            // PDUs to sit in frames.
                            modelSignalFrame = (IFlexRayFrame)modelSignalPdu.Parent;
                            foundSignalFrame = (IFlexRayFrame)foundSignalPdu.Parent;
                            if (modelSignalFrame.Name.Equals(foundSignalFrame.Name))
                                return foundModelSignals[0];
                        }
                        return null;
                    }
                    if (modelSignalFrame != null && foundSignalFrame != null &&
                        modelSignalFrame.Name.Equals(foundSignalFrame.Name))
                    {
                        return foundModelSignals[0];
                    }
                    return null;
                }

                // Full sync with one candidate: PDU signals must pass ComparePdus and frame
                // signals must pass CompareFrames. A signal in a PDU on one side and directly in a
                // frame on the other reaches the frame test with one frame null, so null is
                // returned.
                if (modelSignalPdu != null && foundSignalPdu != null)
                {
                    if (ComparePdus(foundSignalPdu, modelSignalPdu))
                        return foundModelSignals[0];
                    return null;
                }

                if (modelSignalFrame != null && foundSignalFrame != null && CompareFrames(foundSignalFrame, modelSignalFrame))
                    return foundModelSignals[0];
                return null;
            }

            // Several candidates share the key, so they are narrowed by the imported signal's
            // parent type: frames are compared when it sits directly in a frame, and PDUs
            // otherwise. A parent that is neither passes null to ComparePdus, so no candidate
            // survives.
            List<IFlexRaySignal> possibleSignals;
            if (signal.Parent is IFlexRayFrame)
            {
                possibleSignals = foundModelSignals.FindAll(o =>
                    CompareFrames(o.Parent as IFlexRayFrame, signal.Parent as IFlexRayFrame));
            }
            else
            {
                possibleSignals = foundModelSignals.FindAll(o =>
                    ComparePdus(o.Parent as IPdu, signal.Parent as IPdu));
            }

            // A single survivor wins. With several, the first one that CompareFlexRaySignals
            // accepts is taken, in list order. With none, null is returned while missing stays
            // false. Example: of three candidates keyed S, two sit in frame F with ID 5; both
            // survive, and the property comparison picks between them.
            if (possibleSignals.Count == 1)
                return possibleSignals[0];

            if (possibleSignals.Count > 1)
            {
                foreach (IFlexRaySignal sig in possibleSignals)
                {
                    // The imported signal is cast to IFlexRaySignal here, so this branch expects
                    // FlexRay imports.
                    if (CompareFlexRaySignals((IFlexRaySignal)signal, sig))
                    {
                        modelSignal = sig;
                        break;
                    }
                }
            }

            return modelSignal;
        }

        /// <summary>
        /// Frames match when both exist, their names are ordinally equal and their FrameIDs are
        /// equal. Sender is compared only when both sides have one, so a frame without a sender
        /// matches any sender. Example: frame A with ID 10 and a null sender matches frame A with
        /// ID 10 sent by N.
        /// </summary>
        private static bool CompareFrames(IFlexRayFrame foundSignalFrame, IFlexRayFrame actualSignalFrame)
        {
            if (foundSignalFrame != null && actualSignalFrame != null && actualSignalFrame.Name.Equals(foundSignalFrame.Name, StringComparison.Ordinal) &&
                actualSignalFrame.FrameID == foundSignalFrame.FrameID)
            {
                if (actualSignalFrame.Sender == null || foundSignalFrame.Sender == null
                   || actualSignalFrame.Sender.Equals(foundSignalFrame.Sender, StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// PDUs match on ordinal name plus their parent frames' FrameID and sender; the frame names
        /// themselves are not compared. A PDU whose parent is not a FlexRay frame never matches.
        /// The sender rule is the same as in CompareFrames: null on either side counts as equal.
        /// </summary>
        private static bool ComparePdus(IPdu foundSignalPdu, IPdu actualSignalPdu)
        {
            if (foundSignalPdu != null && actualSignalPdu != null)
            {
                IFlexRayFrame foundPduFrame = foundSignalPdu.Parent as IFlexRayFrame;
                IFlexRayFrame modificationPduFrame = actualSignalPdu.Parent as IFlexRayFrame;
                if (actualSignalPdu.Name.Equals(foundSignalPdu.Name, StringComparison.Ordinal) &&
                    foundPduFrame != null && modificationPduFrame != null &&
                    modificationPduFrame.FrameID == foundPduFrame.FrameID)
                {
                    if (modificationPduFrame.Sender == null || foundPduFrame.Sender == null
                        || modificationPduFrame.Sender.Equals(foundPduFrame.Sender, StringComparison.Ordinal))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Merges one imported CAN message into freeRunningProto and returns how many imported
        /// signals were transferred. The result is 0 when the message has no active signal or
        /// cannot be created. sync requests copying message and signal properties and is forced on
        /// for a new message. compareCanId only matters when exactly one existing message has the
        /// name.
        /// </summary>
        private int TransferCanMessageToModel(ICanMessage importedCanMessage, 
            ICanMsgBasedProtocol freeRunningProto, bool removeUnselectedSignals,
            Dictionary<string, List<ICanMessage>> oldCanMessages, bool sync, bool compareCanId)
        {
            ICanMessage oldCanMessage = null;
            // Existing messages are keyed by name. With several under one name, the first with the
            // same CanID is chosen, or none if no ID matches. A single entry is taken unless
            // compareCanId is set and the IDs differ. Example: imported M with ID 0x100 pairs with
            // a lone existing M with ID 0x200 only when compareCanId is false.
            if (oldCanMessages.ContainsKey(importedCanMessage.Name))
            {
                List<ICanMessage> msgList = oldCanMessages[importedCanMessage.Name];
                if (msgList.Count > 1)
                {
                    foreach (ICanMessage msg in msgList)
                    {
                        if (msg.CanID == importedCanMessage.CanID)
                        {
                            oldCanMessage = msg;
                            break;
                        }
                    }
                }
                else if (!compareCanId || msgList[0].CanID == importedCanMessage.CanID)
                    oldCanMessage = msgList[0];

                // The chosen message is consumed from the lookup, and the name is removed once its
                // list empties, so later imports with the same name cannot pair with it.
                if (oldCanMessage != null)
                    msgList.Remove(oldCanMessage);
                if (msgList.Count < 1)
                    oldCanMessages.Remove(importedCanMessage.Name);
            }

            // An imported message with no active signal is never transferred; at most the existing
            // message is cleaned up below.
            bool activeSignalFound = false;
            foreach (ICanDBSignal signal in importedCanMessage.GetSignalList())
            {
                if (signal.Active)
                {
                    activeSignalFound = true;
                    break;
                }
            }
            // missingSignalHandling is instance state, read here and in both RemoveSignalsFrom
            // helpers; KeepSignals leaves both flags false.
            bool removeMissingSignals = (missingSignalHandling == MissingSignalHandling.RemoveMissingSignals);
            bool deactivateMissingSignals =
                (missingSignalHandling == MissingSignalHandling.DisableMissingSignals);

            // For an existing message with nothing selected, removeUnselectedSignals together with
            // RemoveMissingSignals deletes the whole message. Otherwise, under Remove or Disable
            // handling, each existing signal the import lacks is removed or deactivated. Under
            // KeepSignals nothing changes.
            if (oldCanMessage != null && !activeSignalFound)
            {
                if (removeUnselectedSignals && removeMissingSignals)
                {
                    freeRunningProto.CanMessageList.RemoveCanMsg(oldCanMessage);
                }
                else if (removeMissingSignals || deactivateMissingSignals)
                {
                    List<ICanDBSignal> signalsToTreat = new List<ICanDBSignal>();
                    List<ICanDBSignal> importedSignals = new List<ICanDBSignal>();
                    // Copies the imported signals into a list of the interface type so
                    // FlexRay-style matching can search them.
                    foreach (ImportedCanDbSignal signal in importedCanMessage.GetSignalList())
                    {
                        importedSignals.Add(signal);
                    }
                    foreach (ICanDBSignal signal in oldCanMessage.GetSignalList())
                    {
                        // Full comparison is used and the missing flag is ignored; only a null
                        // result marks the existing signal as absent from the import.
                        if (FindSignal(importedSignals, signal, false, false, out bool missing)
                            == null)
                        {
                            signalsToTreat.Add(signal);
                        }
                    }

                    if (removeMissingSignals)
                    {
                        foreach (ICanDBSignal signal in signalsToTreat)
                        {
                            oldCanMessage.RemoveSignal(signal);
                        }
                    }
                    else
                    {
                        foreach (ICanDBSignal signal in signalsToTreat)
                        {
                            signal.Active = false;
                        }
                    }
                }
                // Both branches return 0, because no signal is counted when nothing is selected.
                return 0;
            }
            else if (!activeSignalFound)
                return 0;

            // Records the existing message: direct signals and PDU signals are split, each with
            // its Active value at this moment. Matching later removes entries from these
            // dictionaries, so the entries left at the end are existing signals no import claimed.
            // The cleanup helpers act on those, using the recorded states.
            List<ICanDBSignal> oldSignalsInMessage = new List<ICanDBSignal>();
            Dictionary<ICanDBSignal, bool> signalStatesInMessage = new Dictionary<ICanDBSignal, bool>();

            List<IImportedPdu> oldPdus = new List<IImportedPdu>();
            Dictionary<ICanDBSignal, bool> signalStatesInPdus = new Dictionary<ICanDBSignal, bool>();

            if (oldCanMessage != null)
            {
                foreach (ICanDBSignal signal in oldCanMessage.GetSignalList())
                {
                    IImportedPdu pdu = signal.Parent as IImportedPdu;
                    if (pdu != null)
                    {
                        signalStatesInPdus.Add(signal, signal.Active);
                        // Each existing PDU is listed once, even if it holds several signals.
                        if (!oldPdus.Contains(pdu))
                            oldPdus.Add(pdu);
                    }
                    else
                    {
                        oldSignalsInMessage.Add(signal);
                        signalStatesInMessage.Add(signal, signal.Active);
                    }
                }
            }

            // With no existing message, a new one is created from the import and sync is forced,
            // so all its properties come from the import. If creation fails the message is skipped
            // with 0.
            if (oldCanMessage == null)
            {
                oldCanMessage = CreateCanMessage(freeRunningProto, importedCanMessage);
                if (oldCanMessage == null)
                    return 0;
                sync = true;
            }

            bool transferSignalCyclicFlag = false;
            // The result decides whether the message's Cyclic value is later copied onto matched
            // signals.
            if (sync)
                transferSignalCyclicFlag = SyncCanMessageProperties(freeRunningProto, oldCanMessage, importedCanMessage);
            int signalsUpdated = 0;
            // signalIndex is shared instance state, reset to 1 for each message before any signal
            // is transferred.
            signalIndex = 1;

            // Splits the imported signals the same way as the existing ones, listing each imported
            // PDU once.
            List<ICanDBSignal> signalsInMessage = new List<ICanDBSignal>();
            List<IImportedPdu> pdus = new List<IImportedPdu>();
            foreach (ImportedCanDbSignal signal in importedCanMessage.GetSignalList())
            {
                IImportedPdu pdu = signal.Parent as IImportedPdu;
                if (pdu != null)
                {
                    if (!pdus.Contains(pdu))
                        pdus.Add(pdu);
                }
                else
                    signalsInMessage.Add(signal);
            }

            // Order matters here. Both create steps remove matched signals from the state
            // dictionaries, and CreatePduSignals marks unmatched PDU signals false, before the
            // remove steps read what is left. Running the removals first would act on signals that
            // are about to be updated.
            CreateMessageSignals(freeRunningProto, oldCanMessage, importedCanMessage, oldSignalsInMessage,
                signalsInMessage, signalStatesInMessage, removeUnselectedSignals, transferSignalCyclicFlag, sync, ref signalsUpdated);
            CreatePdus(oldCanMessage, oldPdus, pdus, signalStatesInPdus, removeUnselectedSignals,
                transferSignalCyclicFlag, sync, ref signalsUpdated);
            RemoveSignalsFromMessages(signalStatesInMessage, oldCanMessage, removeUnselectedSignals);
            RemoveSignalsFromPdus(signalStatesInPdus, oldCanMessage, removeUnselectedSignals);
            return signalsUpdated;
        }

        /// <summary>
        /// Applies missingSignalHandling to the direct message signals left in
        /// signalStatesInMessage, each paired with its Active value from before the import.
        /// KeepSignals removes the previously inactive ones only when removeUnselectedSignals is
        /// set. RemoveMissingSignals removes previously inactive ones in every case and sets the
        /// active ones to true. DisableMissingSignals deactivates every leftover, but only when
        /// removeUnselectedSignals is false.
        /// </summary>
        private void RemoveSignalsFromMessages(Dictionary<ICanDBSignal, bool> signalStatesInMessage,
            ICanMessage canMessage, bool removeUnselectedSignals)
        {
            switch (missingSignalHandling)
            {
                case MissingSignalHandling.KeepSignals:
                    // remove all unselected signals
                    if (removeUnselectedSignals)
                    {
                        foreach (KeyValuePair<ICanDBSignal, bool> pair in signalStatesInMessage)
                        {
                            if (!pair.Value)
                            {
                                canMessage.RemoveSignal(pair.Key);
                            }
                        }
                    }
                    break;

                // Example: with leftovers A (was active) and B (was inactive), B is removed from
                // the message and A stays active.
                case MissingSignalHandling.RemoveMissingSignals:
                    foreach (KeyValuePair<ICanDBSignal, bool> pair in signalStatesInMessage)
                    {
                        if (!pair.Value)
                        {
                            canMessage.RemoveSignal(pair.Key);
                        }
                        else
                            pair.Key.Active = pair.Value;
                    }
                    break;

                case MissingSignalHandling.DisableMissingSignals:
                    if (!removeUnselectedSignals)
                    {
                        foreach (KeyValuePair<ICanDBSignal, bool> pair in signalStatesInMessage)
                        {
                            pair.Key.Active = false;
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Uses the same policy as RemoveSignalsFromMessages for signals inside PDUs. Each removed
        /// signal is taken out of its parent PDU, and the PDU is dropped from the message once it
        /// holds no signals. Unmatched signals of updated PDUs arrive here as false, while signals
        /// of PDUs that were not updated keep their recorded state.
        /// </summary>
        private void RemoveSignalsFromPdus(Dictionary<ICanDBSignal, bool> signalStatesInPdus,
            ICanMessage canMessage, bool removeUnselectedSignals)
        {
            switch (missingSignalHandling)
            {
                case MissingSignalHandling.KeepSignals:
                    // remove all unselected signals
                    if (removeUnselectedSignals)
                    {
                        foreach (KeyValuePair<ICanDBSignal, bool> pair in signalStatesInPdus)
                        {
                            if (!pair.Value)
                            {
                                IPdu pdu = pair.Key.Parent as IPdu;
                                pdu.RemoveSignal(pair.Key);
                                // Example: a PDU whose only signal was just removed now has an
                                // empty list, so the PDU is removed from the message too.
                                if (pdu.GetSignalList().Count < 1)
                                    canMessage.RemovePdu(pdu);
                            }
                        }
                    }
                    break;

                case MissingSignalHandling.RemoveMissingSignals:
                    foreach (KeyValuePair<ICanDBSignal, bool> pair in signalStatesInPdus)
                    {
                        if (!pair.Value)
                        {
                            IPdu pdu = pair.Key.Parent as IPdu;
                            pdu.RemoveSignal(pair.Key);
                            if (pdu.GetSignalList().Count < 1)
                                canMessage.RemovePdu(pdu);
                        }
                        else
                            pair.Key.Active = pair.Value;
                    }
                    break;

                // As with message signals, disabling only happens when unselected signals are not
                // being removed.
                case MissingSignalHandling.DisableMissingSignals:
                    if (!removeUnselectedSignals)
                    {
                        foreach (KeyValuePair<ICanDBSignal, bool> pair in signalStatesInPdus)
                        {
                            pair.Key.Active = false;
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Transfers each imported signal that sits directly in the message, matching it against
        /// the still-unclaimed existing direct signals. A match is removed from both the list and
        /// the state dictionary, so it cannot be matched again and is not treated as missing.
        /// Name-only matching follows SynchronizeSignalsByName.
        /// </summary>
        private void CreateMessageSignals(ICanMsgBasedProtocol freeRunningProto,
            ICanMessage oldCanMessage, ICanMessage importedCanMessage, List<ICanDBSignal> oldSignalsInMessage,
            List<ICanDBSignal> signalsInMessage, Dictionary<ICanDBSignal, bool> signalStatesInMessage,
            bool removeUnselectedSignals, bool transferSignalCyclicFlag, bool sync, ref int signalsUpdated)
        {
            foreach (ICanDBSignal importedSignal in signalsInMessage)
            {
                ImportedCanDbSignal signal = (ImportedCanDbSignal)importedSignal;
                // Counts only unclaimed existing signals, so a name stops counting as duplicated
                // once its twin has been matched.
                bool dupNames = oldSignalsInMessage.FindAll(o => o.SignalKey.Equals(signal.SignalKey)).Count > 1;
                ICanDBSignal oldSignal = FindSignal(oldSignalsInMessage, signal, SynchronizeSignalsByName,
                    dupNames, out bool missing);
                if (oldSignal != null)
                {
                    oldSignalsInMessage.Remove(oldSignal);
                    signalStatesInMessage.Remove(oldSignal);
                }
                // An unselected import is never transferred. Its existing counterpart is deleted
                // only with removeUnselectedSignals; otherwise it stays untouched, being already
                // out of the state dictionary.
                if (!signal.Active)
                {
                    if (removeUnselectedSignals && oldSignal != null)
                        oldCanMessage.RemoveSignal(oldSignal);
                    continue;
                }

                // For J1939 protocols the imported signal's CanID is adjusted by the message's
                // CanMask. A low byte of 0xFE or 0xFF is cleared when the mask's low byte is zero,
                // and bits 8–15 are set when those mask bits are zero. Example: CanID 0x18EA00FF
                // with mask 0x1FFF0000 becomes 0x18EA0000, then 0x18EAFF00.
                IFreeRunningProtocol freeRunningProtoModel = freeRunningProto as IFreeRunningProtocol;
                if (freeRunningProtoModel != null && freeRunningProtoModel.IsJ1939)
                {
                    if ((signal.CanID & 0xff) == 0xfe || (signal.CanID & 0xff) == 0xff)
                    {
                        if ((importedCanMessage.CanMask & 0xff) == 0)
                            signal.CanID = signal.CanID & ~((uint)(0xff));
                    }
                    if ((importedCanMessage.CanMask & 0xff00) == 0)
                        signal.CanID = signal.CanID | 0xff00;
                }

                // Copies the message's Cyclic value onto an existing signal when
                // SyncCanMessageProperties asked for it; new signals get no such copy here.
                if (transferSignalCyclicFlag && oldSignal != null)
                    oldSignal.Cyclic = ((ICanMessageImporter)oldCanMessage).Cyclic;
                // oldSignal is null when nothing matched. Each active imported signal adds one to
                // signalsUpdated.
                TransferCanDbSignalToModel(signal, oldCanMessage, oldSignal, sync);
                signalsUpdated++;
            }
        }

        /// <summary>
        /// Handles each distinct imported PDU. It finds the existing PDU with the same PduKey
        /// through FindPdu, treating the key as duplicated when more than one unclaimed old PDU
        /// shares it. It then creates or syncs that PDU and transfers its active signals. A claimed
        /// PDU leaves oldPdus, so no other import can take it.
        /// </summary>
        private void CreatePdus(ICanMessage oldCanMessage, List<IImportedPdu> oldPdus, List<IImportedPdu> pdus,
            Dictionary<ICanDBSignal, bool> signalStatesInPdus, bool removeUnselectedSignals,
            bool transferSignalCyclicFlag, bool sync, ref int signalsUpdated)
        {
            foreach (IImportedPdu pdu in pdus)
            {
                bool syncPdu = sync;
                List<ICanDBSignal> activeSignalsInPdu = new List<ICanDBSignal>();
                foreach (ICanDBSignal signal in pdu.GetActiveSignalList())
                {
                    activeSignalsInPdu.Add(signal);
                }
                List<IImportedPdu> oldPdusMatching = oldPdus.FindAll(o => o.PduKey.Equals(pdu.PduKey));
                bool dupNames = oldPdusMatching.Count > 1;
                IImportedPdu oldPdu = FindPdu(oldPdusMatching, pdu, dupNames, out bool missing);
                // An imported PDU with no active signal is not transferred. Its existing
                // counterpart is claimed and, with removeUnselectedSignals, removed from the
                // message. Its signals keep their recorded states in signalStatesInPdus.
                if (activeSignalsInPdu.Count < 1)
                {
                    if (oldPdu != null)
                    {
                        oldPdus.Remove(oldPdu);
                        if (removeUnselectedSignals)
                            oldCanMessage.RemovePdu(oldPdu);
                    }
                    continue;
                }

                if (oldPdu != null)
                    oldPdus.Remove(oldPdu);
                else
                {
                    // A new PDU is added to the message and always synced. If creation yields null
                    // the method returns, so the remaining imported PDUs of this message are not
                    // processed.
                    oldPdu = CreatePdu(pdu);
                    if (oldPdu == null)
                        return;
                    oldCanMessage.AddPdu(oldPdu);
                    syncPdu = true;
                }

                // PDU properties are copied only when syncing or for a new PDU; Name and PduKey
                // are set only at creation.
                if (syncPdu)
                {
                    oldPdu.ByteOrder = pdu.ByteOrder;
                    oldPdu.HeaderType = pdu.HeaderType;
                    oldPdu.PduID = pdu.PduID;
                    oldPdu.Length = pdu.Length;
                    oldPdu.Comment = pdu.Comment;
                }

                // Keeps the active signals whose parent PDU carries this PDU's key; a PDU left
                // with none is skipped.
                List<ICanDBSignal> signalsInPdu = activeSignalsInPdu.FindAll(o => ((IImportedPdu)o.Parent).PduKey
                    .Equals(pdu.PduKey) && o.Active);
                if (signalsInPdu.Count < 1)
                    continue;
                CreatePduSignals(oldCanMessage, oldPdu, signalsInPdu, signalStatesInPdus,
                    removeUnselectedSignals, transferSignalCyclicFlag, syncPdu, ref signalsUpdated);
            }
        }

        /// <summary>
        /// Builds a model PDU from the factory with the imported PDU's properties and stores the
        /// name as its PduKey. It returns null when the factory's PDU does not implement
        /// IImportedPdu, and CreatePdus then stops.
        /// </summary>
        private IImportedPdu CreatePdu(IImportedPdu pdu)
        {
            IPdu modelPdu = Factory.CreatePdu();
            modelPdu.Name = pdu.Name;
            modelPdu.Comment = pdu.Comment;
            modelPdu.HeaderType = pdu.HeaderType;
            modelPdu.PduID = pdu.PduID;
            modelPdu.Length = pdu.Length;
            modelPdu.ByteOrder = pdu.ByteOrder;

            IImportedPdu oldPdu = modelPdu as IImportedPdu;
            if (oldPdu != null)
                oldPdu.PduKey = pdu.Name;
            return oldPdu;
        }

        /// <summary>
        /// Transfers the signals of one PDU. Existing signals of oldPdu are matched by key with
        /// full comparison, never name-only. Each match is removed from the working list and from
        /// signalStatesInPdus. The sync flag passed in is true for newly created PDUs.
        /// </summary>
        private void CreatePduSignals(ICanMessage oldCanMessage,
            IImportedPdu oldPdu, List<ICanDBSignal> signalsInPdu,
            Dictionary<ICanDBSignal, bool> signalStatesInPdus, bool removeUnselectedSignals,
            bool transferSignalCyclicFlag, bool sync, ref int signalsUpdated)
        {
            List<ICanDBSignal> oldSignalsInPdu = new List<ICanDBSignal>();
            foreach (ICanDBSignal signal in oldPdu.GetChildListWithType(typeof(ICanDBSignal), true))
            {
                oldSignalsInPdu.Add(signal);
            }

            foreach (ImportedCanDbSignal signal in signalsInPdu)
            {
                // As for message signals, only unclaimed existing signals count toward a
                // duplicated name.
                bool dupNames = oldSignalsInPdu.FindAll(o => o.SignalKey.Equals(signal.SignalKey)).Count > 1;
                ICanDBSignal oldSignal = FindSignal(oldSignalsInPdu, signal, false, dupNames, out bool missing);
                if (oldSignal != null)
                {
                    oldSignalsInPdu.Remove(oldSignal);
                    signalStatesInPdus.Remove(oldSignal);
                }

                // An inactive imported signal deletes its existing counterpart from the PDU only
                // when removeUnselectedSignals is set.
                if (!signal.Active)
                {
                    if (removeUnselectedSignals && oldSignal != null)
                        oldPdu.RemoveSignal(oldSignal);
                    continue;
                }

                if (transferSignalCyclicFlag && oldSignal != null)
                    oldSignal.Cyclic = ((ICanMessageImporter)oldCanMessage).Cyclic;
                TransferCanDbSignalToModel(signal, oldPdu, oldSignal, sync);
                signalsUpdated++;
            }

            // Existing PDU signals that no import matched are marked false in signalStatesInPdus,
            // and the indexer adds the entry if absent. RemoveSignalsFromPdus then treats them as
            // unselected. Example: old PDU signals X and Y with only X imported leaves Y false,
            // and under RemoveMissingSignals Y is then removed.
            foreach (ICanDBSignal signal in oldSignalsInPdu)
            {
                signalStatesInPdus[signal] = false;
            }
        }
    }
}
