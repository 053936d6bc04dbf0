using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        private void HandleMissingMessages(Dictionary<string, List<ICanMessage>> oldCanMessages, bool removeUnselectedSignals, ICanMessageList canMessageList)
        {
            switch (missingSignalHandling)
            {
                case MissingSignalHandling.KeepSignals:
                    if (!removeUnselectedSignals)
                        break;
                    // With KeepSignals, removal of unselected signals still removes
                    // inactive signals, so this falls through to the RemoveMissingSignals branch.
                    goto case MissingSignalHandling.RemoveMissingSignals;
                case MissingSignalHandling.RemoveMissingSignals:
                    foreach (var kvPair in oldCanMessages)
                    {
                        foreach (var message in kvPair.Value)
                        {
                            var anySignalActive = false;
                            foreach (var oldSignal in message.GetSignalList())
                            {
                                var oldCanDbSignal = (ICanDBSignal)oldSignal;
                                // Inactive signals are removed while the signal list is
                                // enumerated; this relies on GetSignalList returning a list that
                                // RemoveSignal does not change during the loop.
                                if (!oldSignal.Active)
                                    message.RemoveSignal(oldCanDbSignal);
                                else
                                    anySignalActive = true;
                            }
                            //If all signals where removed we will do the same with the message
                            if (anySignalActive == false)
                                canMessageList.RemoveCanMsg(message);
                        }
                    }
                    break;
                case MissingSignalHandling.DisableMissingSignals:
                    // DisableMissingSignals only applies when unselected signals are not to be removed;
                    // otherwise old messages stay unchanged.
                    if (!removeUnselectedSignals)
                    {
                        foreach (var kvPair in oldCanMessages)
                        {
                            foreach (var message in kvPair.Value)
                            {
                                foreach (var oldSignal in message.GetSignalList())
                                {
                                    var oldCanDbSignal = (ICanDBSignal)oldSignal;
                                    oldCanDbSignal.Active = false;
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Search for a ImportDialogSignal, if found return the IFreeRunningSignal.
        /// </summary>
        /// <param name="signal">The signal to search for</param>
        /// <param name="oldSignalList">List with all already imported signals</param>
        /// <param name="syncByNameOnly">If signal names are enough for sync</param>
        /// <param name="duplicateName">If this signalname exists more than once in the measurement</param>
        /// <returns>Found Signal or null</returns>
        private static ISignal FindFreeRunningSignalInModel(IImportDialogSignal signal, IDictionary<String, List<ISignal>> oldSignalList, bool syncByNameOnly, bool duplicateName)
        {
            var signalKey = signal.SignalKey;

            if (!oldSignalList.TryGetValue(signalKey, out var signals))
                return null;
            if (signals.Count < 1)
                return null;

            // Only candidates whose protocol, three levels above the message (or above the PDU's
            // message), is a free running protocol are matched.
            var canDbSignals = new List<ICanDBSignal>();
            foreach (var freeSig in signals)
            {
                var canDbSig = freeSig as ICanDBSignal;
                if (canDbSig != null)
                {
                    IFreeRunningProtocol proto;
                    var tempPdu = canDbSig.Parent as IPdu;

                    if (tempPdu != null)
                        proto = tempPdu.Parent.Parent.Parent as IFreeRunningProtocol;
                    else
                        proto = canDbSig.Parent.Parent.Parent as IFreeRunningProtocol;

                    if (proto != null)
                        canDbSignals.Add(canDbSig);
                }
            }

            var foundSignal = FindSignal(canDbSignals, signal, syncByNameOnly, duplicateName, out _);

            if (foundSignal != null)
                RemoveFoundSignalFromList(signals, foundSignal, signal, syncByNameOnly);

            if (signals.Count < 1)
                oldSignalList.Remove(signalKey);

            return foundSignal;
        }

        /// <summary>
        /// Remove a signal from a list of signals 
        /// </summary>
        /// <param name="signals">List were the signal will be removed</param>
        /// <param name="foundSignal">Signal to be removed</param>
        /// <param name="signal">Signal to search for</param>
        /// <param name="syncByNameOnly">If signal names are enough for sync</param>
        private static void RemoveFoundSignalFromList(List<ISignal> signals, ICanDBSignal foundSignal, IImportDialogSignal signal, bool syncByNameOnly)
        {
            // Without name-only sync the found signal is always removed; with it, removal also
            // needs the same message name, CAN ID and equal data filters, compared entry by entry
            // in order.
            if (!syncByNameOnly)
            {
                signals.Remove(foundSignal);
                return;
            }

            var signalMessage = (ICanMessage)(signal.Parent is IPdu ? signal.Parent.Parent : signal.Parent);
            var searchedSignalMessage = (ICanMessage)(foundSignal.Parent is IPdu ? foundSignal.Parent.Parent : foundSignal.Parent);
            if (signalMessage != null 
                && searchedSignalMessage != null 
                && signalMessage.Name.Equals(searchedSignalMessage.Name) 
                && signalMessage.CanID == searchedSignalMessage.CanID)
            {
                var searchedCanDbSignal = signal as ICanDBSignal;
                // Both signals without data filters count as equal; if only one side has filters,
                // nothing is removed.
                if (searchedCanDbSignal?.DataFilters == null && foundSignal.DataFilters == null)
                {
                    signals.Remove(foundSignal);
                    return;
                }

                var canDbSignal = foundSignal;
                if (searchedCanDbSignal?.DataFilters != null && canDbSignal?.DataFilters != null && searchedCanDbSignal.DataFilters.Count == canDbSignal.DataFilters.Count)
                {
                    var areEqual = true;
                    for (var i = 0; i < searchedCanDbSignal.DataFilters.Count; i++)
                    {
                        if (searchedCanDbSignal.DataFilters[i].FilterIndex != canDbSignal.DataFilters[i].FilterIndex
                            || searchedCanDbSignal.DataFilters[i].FilterMask != canDbSignal.DataFilters[i].FilterMask
                            || searchedCanDbSignal.DataFilters[i].FilterValue != canDbSignal.DataFilters[i].FilterValue)
                        {
                            areEqual = false;
                            break;
                        }
                    }

                    if (areEqual)
                        signals.Remove(canDbSignal);
                }
            }
        }

        public static ICanDBSignal FindSignal(List<ICanDBSignal> canDbSignals, IImportedSignal signal, bool syncByNameOnly, bool duplicateName, out bool missing)
        {
            ICanDBSignal foundSignal = null;
            var sigKey = signal.SignalKey;

            var found = canDbSignals.FindAll(o => o.SignalKey.Equals(sigKey, StringComparison.Ordinal));

            if(found.Count < 1)
            {
                missing = true;
                return null;
            }
            else
            {
                missing = false;

                //Only one with this key, so take it.
                if (found.Count == 1)
                {
                    if (syncByNameOnly)
                    {
                        // A single candidate is taken by key alone unless the name is duplicated,
                        // in which case the parent names must also match.
                        if (!duplicateName || signal.Parent.Name.Equals(found[0].Parent.Name, StringComparison.Ordinal))
                            foundSignal = found[0];
                    }
                    else
                    {
                        // Without name-only sync a single candidate must also sit in a message
                        // with the same name, CAN ID and FD flag, looked up through a PDU when the
                        // parent is one.
                        var signalMessage = (ICanMessage)(signal.Parent is IPdu ? signal.Parent.Parent : signal.Parent);
                        var searchedSignalMessage = (ICanMessage)(found[0].Parent is IPdu ? found[0].Parent.Parent : found[0].Parent);
                        if (signalMessage.Name.Equals(searchedSignalMessage.Name, StringComparison.Ordinal) && signalMessage.CanID == searchedSignalMessage.CanID && signalMessage.IsFd == searchedSignalMessage.IsFd)
                        {
                            foundSignal = found[0];
                        }
                    }
                }
                else //Threre are several with same key, try to match it with a Message Name and CanID
                {
                    // Several candidates are narrowed by parent name first, then by CAN ID and FD
                    // flag, then by data filters.
                    var foundByMessageName = found.FindAll(o => o.Parent.Name.Equals(signal.Parent.Name, StringComparison.Ordinal));

                    if (foundByMessageName.Count == 1)
                        foundSignal = foundByMessageName[0];
                    else if(foundByMessageName.Count > 1)
                    {
                        var signalMessage = (ICanMessage)(signal.Parent is IPdu ? signal.Parent.Parent : signal.Parent);
                        var canIdToMatch = signalMessage.CanID;
                        var isFd = signalMessage.IsFd;
                        var foundByMessageId = foundByMessageName.FindAll(o => o.Parent is IPdu ? ((ICanMessage)o.Parent.Parent).CanID == canIdToMatch && ((ICanMessage)o.Parent.Parent).IsFd == isFd : ((ICanMessage)o.Parent).CanID == canIdToMatch && ((ICanMessage)o.Parent).IsFd == isFd);

                        if (foundByMessageId.Count == 1)
                            return foundByMessageId[0];
                        // When the CAN ID narrows to several, only those go on to the data filter
                        // step; when it matches none, all name matches are used.
                        if(foundByMessageId.Count > 1)
                            foundByMessageName = foundByMessageId;

                        var noDataFilterSignals = new List<ICanDBSignal>();
                        var hasDataFilterSignals = new List<ICanDBSignal>();
                        foreach (var sig in foundByMessageName)
                        {
                            if (sig.DataFilters == null)
                                noDataFilterSignals.Add(sig);
                            else
                                hasDataFilterSignals.Add(sig);
                        }

                        if (((ICanDBSignal)signal).DataFilters == null)
                        {
                            // A searched signal without filters takes the first candidate without
                            // filters.
                            if (noDataFilterSignals.Count > 0)
                                foundSignal = noDataFilterSignals[0];
                        }
                        else
                        {
                            foreach (var sig in hasDataFilterSignals)
                            {
                                if (CompareCanDbSignals((ICanDBSignal)signal, sig))
                                {
                                    // A filter match that is not unique returns null so no signal
                                    // is picked at random.
                                    if (foundSignal != null) // found multiple
                                        return null;
                                    foundSignal = sig;
                                }
                            }
                        }
                    }
                }
            }

            return foundSignal;
        }

        public static IImportedPdu FindPdu(List<IImportedPdu> oldPdus, IImportedPdu pdu, bool duplicateName, out bool missing)
        {
            IImportedPdu foundPdu = null;
            var pduKey = pdu.PduKey;

            var found = oldPdus.FindAll(o => o.PduKey.Equals(pduKey, StringComparison.Ordinal));

            if (found.Count < 1)
            {
                missing = true;
                return null;
            }
            else
            {
                missing = false;

                //Only one with this key, so take it.
                if (found.Count == 1)
                {
                    // A PDU with a unique key still needs the same parent message name to match.
                    if (pdu.Parent.Name.Equals(found[0].Parent.Name, StringComparison.Ordinal))
                        foundPdu = found[0];
                }
                else //Threre are several with same key, try to match it with a Message Name
                {
                    var foundByMessageName = found.FindAll(o => o.Parent.Name.Equals(pdu.Parent.Name, StringComparison.Ordinal));

                    if (foundByMessageName.Count == 1)
                        foundPdu = foundByMessageName[0];
                    else if(foundByMessageName.Count > 1)//Threre are several with same key and message name, try to match it with a CanID
                    {
                        var restResult = foundByMessageName.FindAll(o => ((ICanMessage)o.Parent).CanID == ((ICanMessage)pdu.Parent).CanID);

                        if(restResult.Count == 1)
                            return restResult[0];
                        // Several PDUs with the same key, message name and CAN ID cannot be told
                        // apart, so the first one is taken.
                        if(restResult.Count > 1)
                            foundPdu = restResult[0];

                        //else: We can't do anything about that
                    }
                }
            }

            return foundPdu;
        }

        private int TransferJ1939MessageToModel(IJ1939Message importedJ1939Message, IJ1939Protocol j1939Proto, bool removeUnselectedSignals, Dictionary<string, IJ1939Message> oldJ1939Messages, IJ1939Protocol importedJ1939Proto, bool sync)
        {
            //we do only import Request PGN messages if we can send messages i.e. not in offline mode
            if (SupportsSendingMessages == false && importedJ1939Message.OnRequestOnly)
                return 0;

            IJ1939Message oldJ1939Message = null;

            if (oldJ1939Messages.ContainsKey(importedJ1939Message.Name))
            {
                oldJ1939Message = oldJ1939Messages[importedJ1939Message.Name];
                oldJ1939Messages.Remove(importedJ1939Message.Name); //Remove it, the ones left in the list will be handled later.
            }

            //Check if any signal is ACTIVE to create a message
            var messageIsActive = false;
            // PGN 65226 marks the diagnostic message only while checkForStatusSignals is set; the
            // same test in CreateJ1939Message decides whether a diagnostic message type is
            // created, so both must stay in step.
            var createStatusSignalsForAllProtocolMessages = (checkForStatusSignals && importedJ1939Message.ParameterGroupNumber == 65226);
            foreach (ImportedJ1939Signal signal in importedJ1939Message.GetSignalList())
            {
                if (signal.Active)
                {
                    messageIsActive = true;
                    break;
                }
                if (createStatusSignalsForAllProtocolMessages && (signal.CreateStatusSignal || signal.CreateFMISignal || signal.CreateOcSignal))//Check this for Dm1 messages
                {
                    messageIsActive = true;
                    break;
                }
            }

            // A diagnostic message with no active signal of its own is still kept when any other
            // message of the same sender asks for a status, FMI or OC signal, because those
            // signals are created inside the diagnostic message.
            if (!messageIsActive && createStatusSignalsForAllProtocolMessages)
            {
                //Diagnostic message can also contain spn status signals for all other protocol messages.
                //If there are no other status signals active, check if there are any status signals active in other protocol messages by the same sender.
                foreach (IJ1939Message messageOfProtocol in importedJ1939Proto.J1939MessageList)
                {
                    if (messageOfProtocol.ParameterGroupNumber != 65226 && messageOfProtocol.Sender.Equals(importedJ1939Message.Sender))
                    {
                        foreach (ImportedJ1939Signal signalOfMessage in messageOfProtocol.GetSignalList())
                        {
                            if (signalOfMessage.CreateStatusSignal || signalOfMessage.CreateFMISignal || signalOfMessage.CreateOcSignal) //Check this for Dm1 messages
                            {
                                messageIsActive = true;
                                break;
                            }
                        }
                        if (messageIsActive)
                            break;
                    }
                }
            }

            var removeMissingSignals = missingSignalHandling == MissingSignalHandling.RemoveMissingSignals;
            var disableMissingSignals = missingSignalHandling == MissingSignalHandling.DisableMissingSignals;

            // An existing message with nothing active keeps its manually added signals; only old
            // signals with no counterpart in the imported message are removed or deselected,
            // unless removal of unselected signals together with RemoveMissingSignals drops the whole message.
            if (oldJ1939Message != null && !messageIsActive)//Exists but isn't active
            {
                if (removeUnselectedSignals && removeMissingSignals)
                    j1939Proto.RemoveJ1939Message(oldJ1939Message);
                else
                {
                    if (removeMissingSignals || disableMissingSignals)
                    {
                        //Remove signals who are not in the new message sig list (so manually added signals won't be removed).
                        List<IJ1939Signal> oldSignalsToRemoveOrDeselect = new List<IJ1939Signal>();
                        List<IJ1939Signal> newSignalList = new List<IJ1939Signal>();

                        foreach (ImportedJ1939Signal importedJ1939Signal in importedJ1939Message.GetSignalList())
                        {
                            newSignalList.Add(importedJ1939Signal);
                        }

                        foreach (IJ1939Signal signal in oldJ1939Message.GetSignalList())
                        {
                            bool missingSignal;
                            // FindSignal is called here with the old signal as the searched one
                            // and the imported signals as candidates, matching by key, message
                            // name, CAN ID and FD flag.
                            var old = FindSignal(newSignalList, signal, false, false, out missingSignal);
                            if (old == null)
                                oldSignalsToRemoveOrDeselect.Add(signal);
                        }

                        if (removeMissingSignals)
                        {
                            foreach (IJ1939Signal signal in oldSignalsToRemoveOrDeselect)
                            {
                                oldJ1939Message.RemoveSignal(signal);
                            }
                        }
                        else
                        {
                            foreach (IJ1939Signal signal in oldSignalsToRemoveOrDeselect)
                            {
                                signal.Active = false;
                            }
                        }
                    }
                }
                return 0;
            }
            if (!messageIsActive)//Doesn't exist and isn't active
                return 0;

            var oldSignals = new List<IJ1939Signal>();
            // The Active state is copied before any transfer, because the transfer can change
            // Active on matched signals and the later cleanup must act on the state before the
            // import.
            var copyOldSignalActive = new Dictionary<IJ1939Signal, bool>();

            if (oldJ1939Message != null)
            {
                foreach (IJ1939Signal signal in oldJ1939Message.GetSignalList())
                {
                    oldSignals.Add(signal);
                    copyOldSignalActive.Add(signal, signal.Active);
                }
            }

            if (oldJ1939Message == null)
            {
                oldJ1939Message = CreateJ1939Message(j1939Proto, importedJ1939Message);

                if (oldJ1939Message == null)
                    return 0;

                // A new message has no properties yet, so it is always synced regardless of the
                // caller's flag.
                sync = true;
            }

            var messagePropertiesChange = false;

            if (sync)
            {
                messagePropertiesChange = SyncJ1939MessageProperties(j1939Proto, oldJ1939Message, importedJ1939Message);
            }

            var signalsTransfered = 0;
            // signalIndex is a field shared with the signal transfer methods and restarts at 1 for
            // every message.
            signalIndex = 1;

            var importedSignals = new List<IJ1939Signal>();
            foreach (ImportedJ1939Signal importedSignal in importedJ1939Message.GetSignalList())
            {
                importedSignals.Add(importedSignal);
            }

            foreach (ImportedJ1939Signal signal in importedSignals)
            {
                // The duplicate flag makes FindSignal compare parent names even when only one
                // candidate has this key, so a signal is not matched to a namesake from another
                // message.
                bool foundMultipleSignals = oldSignals.FindAll(o => o.SignalKey.Equals(signal.SignalKey)).Count > 1;
                bool missingSignal;
                var oldSignal = FindSignal(oldSignals, signal, SynchronizeSignalsByName, foundMultipleSignals, out missingSignal);

                if (oldSignal != null)
                {
                    // Matched old signals leave both collections, so what remains in
                    // copyOldSignalActive afterwards is exactly the old signals the import no
                    // longer contains.
                    oldSignals.Remove(oldSignal);
                    copyOldSignalActive.Remove(oldSignal);
                }

                //handle existing signal
                if (!signal.Active)
                {
                    if (removeUnselectedSignals)
                    {
                        if (oldSignal != null)
                            oldJ1939Message.RemoveSignal(oldSignal);
                    }
                    continue;
                }

                // When message properties changed during sync, the old signal takes over the
                // message's cyclic time so status signals stay on the same cycle.
                if (messagePropertiesChange && oldSignal != null) //Refresh cyclic time of the (Status) Signals
                {
                    oldSignal.Cyclic = ((IJ1939MessageImporter)oldJ1939Message).Cyclic;
                }

                var signalAsSpnStatus = signal as ImportedJ1939SpnStatusSignal;
                if (signalAsSpnStatus != null)
                {
                    TransferJ1939SpnStatusSignalToModel(signalAsSpnStatus, oldJ1939Message, oldSignal, SpnSignalType.Dm1StatusSignal, sync);
                }
                else
                {
                    TransferJ1939SignalToModel(signal, oldJ1939Message, oldSignal, sync);
                }
                signalsTransfered++;
            }

            //Add "missing" status signals
            if (createStatusSignalsForAllProtocolMessages)
            {
                //Diagnostic message can also contain spn status signals for all other protocol messages.
                //Therefore we need to check all signals in the protocol to create the needed status signals.
                //First the needed status signals of the diagnostic message.
                foreach (ImportedJ1939Signal signalOfMessage in importedJ1939Message.GetSignalList())
                {
                    // Status signals are counted in the return value in addition to the
                    // transferred signals; the diagnostic message's own signals come first, then
                    // those of other messages of the same sender.
                    signalsTransfered += CreateStatusSignals(signalOfMessage, oldJ1939Message, oldSignals, removeUnselectedSignals, sync);
                }
                //Second the needed status signals by the other protocol messages.
                foreach (IJ1939Message messageOfProtocol in importedJ1939Proto.J1939MessageList)
                {
                    if (messageOfProtocol.ParameterGroupNumber != 65226 && messageOfProtocol.Sender.Equals(importedJ1939Message.Sender))
                    {
                        foreach (ImportedJ1939Signal signalOfMessage in messageOfProtocol.GetSignalList())
                        {
                            signalsTransfered += CreateStatusSignals(signalOfMessage, oldJ1939Message, oldSignals, removeUnselectedSignals, sync);
                        }
                    }
                }
            }

            //Remove "old" signals which weren't found in the new import
            switch (missingSignalHandling)
            {
                case MissingSignalHandling.KeepSignals:
                    if (!removeUnselectedSignals)
                        break;
                    // Only old signals that were inactive before the import are removed; active
                    // leftovers stay, because no missing signal handling was chosen.
                    foreach (var signal in copyOldSignalActive)
                    {
                        if (signal.Value == false)//this signal is in our list, because it wasn't found and it's not active
                            oldJ1939Message.RemoveSignal(signal.Key);
                    }
                    break;

                case MissingSignalHandling.RemoveMissingSignals:
                    foreach (var signal in copyOldSignalActive)
                    {
                        if (signal.Value == false)//this signal is in our list, because it wasn't found and it's not active
                            oldJ1939Message.RemoveSignal(signal.Key);
                        else
                            signal.Key.Active = signal.Value;
                    }
                    break;

                case MissingSignalHandling.DisableMissingSignals:
                    if (!removeUnselectedSignals)
                    {
                        foreach (var signal in copyOldSignalActive)
                        {
                            // Disabling is skipped when removeUnselectedSignals is set, so in that
                            // case leftover old signals keep their state.
                            signal.Key.Active = false;
                        }
                    }
                    break;
            }

            return signalsTransfered;
        }

        protected IJ1939Message CreateJ1939Message(IJ1939Protocol j1939Proto, IJ1939Message importedJ1939Message)
        {
            // Messages with a length below 1 are never created, and the caller then transfers
            // nothing.
            if(importedJ1939Message.Length < 1)
                return null;
            
            IJ1939Message oldJ1939Message;
            if ((checkForStatusSignals && importedJ1939Message.ParameterGroupNumber == 65226))
            {
                //create diagnostic message
                oldJ1939Message = Factory.CreateJ1939DiagnosticMessage();
            }
            else
            {
                oldJ1939Message = Factory.CreateJ1939Message();
            }
            // The message is added to the protocol before its name is set, so a failing name
            // assignment only leads to a warning and the message stays with its default name.
            j1939Proto.AddJ1939Message(oldJ1939Message);
            try
            {
                oldJ1939Message.Name = importedJ1939Message.Name;
            }
            catch (Exception ex)
            {
                var msg = string.Format(Resources.WARNING_UNABLE_TO_SET_MESSAGE_NAME, importedJ1939Message.Name, oldJ1939Message.Name, ex.Message);
                FireErrorMessage(msg, MessageType.Warning, false);
            }

            return oldJ1939Message;
        }
    }

}
