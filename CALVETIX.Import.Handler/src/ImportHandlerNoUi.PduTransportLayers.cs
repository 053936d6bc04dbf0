/*
 * Merges imported PDU transport layers, messages and signals into an existing PDU protocol model.
 * TransferPduTransportLayerToModel matches each imported layer to a model layer by port, transport
 * type, address type and address, or creates one. It then hands each imported message to
 * TransferPduMessageToModel, which matches messages by name and signals through FindSignal. At
 * both levels the existing entries are first snapshotted, each entry an import matches is struck
 * off, and the missingSignalHandling field then decides whether leftovers are removed, deactivated
 * or kept. New layers and messages are always synced; existing ones only when the caller passes
 * sync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler.Properties;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// This class serves as common protocol independent code for the import (used if caller does not want UI).
    /// </summary>
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Entry point for one imported layer. Returns early, without touching messages, when an
        /// existing layer has no imported children or when a new layer cannot be created.
        /// </summary>
        private void TransferPduTransportLayerToModel(IPduIpTransportLayer importedLayer, IPduProtocol pduProto,
            bool removeUnselectedSignals, bool sync)
        {
            // check if such a transport layer already exists
            IPduIpTransportLayer layer = FindMatchingTransportLayerInModel(pduProto, importedLayer);
            // An existing layer is only removed from the protocol when the caller asked for
            // unselected signals to be removed and the mode is RemoveMissingSignals. Otherwise it
            // is kept and updated below.
            if (layer != null)
            {
                bool removeTransportLayer = missingSignalHandling == MissingSignalHandling.RemoveMissingSignals;
                // An imported layer without children carries nothing to merge, so the method stops
                // here whether or not the model layer was removed.
                if (importedLayer.GetChildCount() < 1)
                {
                    if (removeUnselectedSignals && removeTransportLayer)
                        pduProto.RemoveTransportLayer(layer);
                    return;
                }

                if (removeUnselectedSignals && removeTransportLayer)
                {
                    // True when no imported message has even one active signal, in which case the
                    // whole model layer is taken out of the protocol.
                    var allSignalsUnselected = importedLayer.MessageList.Cast<IPduMessage>().Any(message =>
                        message.GetActiveSignalList().Count > 0) == false;
                    if (allSignalsUnselected)
                        pduProto.RemoveTransportLayer(layer);
                }
            }
            else
            {
                // Returns null when the imported layer has no messages, no active signals or the
                // factory fails, and then nothing is imported for this layer.
                layer = CreatePduTransportLayer(pduProto, importedLayer);
                if (layer == null)
                {
                    return;
                }
                // A freshly created layer has no properties yet, so syncing is forced. The forced
                // value is also passed down to each message.
                sync = true;
            }

            if (sync)
            {
                // sync existing transport layer
                SyncSignalPduTransportLayerProperties(layer, importedLayer);
            }

            // Groups the layer's current messages by name, because several messages may share one
            // name. TransferPduMessageToModel deletes each matched message from this map, so
            // afterwards it holds only messages that no imported message claimed.
            Dictionary<string, List<IPduMessage>> oldPduMessages = new Dictionary<string, List<IPduMessage>>();
            if (null != layer.MessageList)
            {
                foreach (IPduMessage oldPduMessage in layer.MessageList)
                {
                    if (oldPduMessages.ContainsKey(oldPduMessage.Name))
                    {
                        oldPduMessages[oldPduMessage.Name].Add(oldPduMessage);
                    }
                    else
                    {
                        oldPduMessages.Add(oldPduMessage.Name, new List<IPduMessage> {oldPduMessage});
                    }
                }
            }

            // Each imported message either claims one entry from oldPduMessages or creates a new
            // message on the layer.
            foreach (IPduMessage importedPduMessage in importedLayer.MessageList)
            {
                TransferPduMessageToModel(importedPduMessage, layer, removeUnselectedSignals, oldPduMessages, sync);
            }

            // Decides what happens to the leftover, unclaimed messages from oldPduMessages.
            switch (missingSignalHandling)
            {
                case MissingSignalHandling.KeepSignals:
                    // import all missing signals
                    if (removeUnselectedSignals)
                    {
                        // In KeepSignals mode, leftovers are only cleaned when unselected signals
                        // are to be removed. Inactive signals are dropped, and a message left with
                        // no active signal is removed from the layer.
                        foreach (var messagesForName in oldPduMessages)
                        {
                            foreach (var pduMessage in messagesForName.Value)
                            {
                                bool activeSignalAvailable = false;
                                foreach (IPduSignal s in pduMessage.GetSignalList())
                                {
                                    if (s.Active == false)
                                        pduMessage.RemoveSignal(s);
                                    else
                                        activeSignalAvailable = true;
                                }

                                if (activeSignalAvailable == false)
                                    layer.RemoveMessage(pduMessage);
                            }
                        }
                    }
                    break;
                case MissingSignalHandling.RemoveMissingSignals:
                    // Same cleanup as the KeepSignals branch, but it runs regardless of
                    // removeUnselectedSignals.
                    foreach (var messagesForName in oldPduMessages)
                    {
                        foreach (var pduMessage in messagesForName.Value)
                        {
                            bool activeSignalAvailable = false;
                            foreach (IPduSignal existingPduSignal in pduMessage.GetSignalList())
                            {
                                if (existingPduSignal.Active == false)
                                    pduMessage.RemoveSignal(existingPduSignal);
                                else
                                    activeSignalAvailable = true;
                            }

                            if (activeSignalAvailable == false)
                                layer.RemoveMessage(pduMessage);
                        }
                    }
                    break;
                case MissingSignalHandling.DisableMissingSignals:
                    // the old messages will stay in the end if there are no new messages that need an update
                    // for these messages we deselect missing signals
                    if (!removeUnselectedSignals)
                    {
                        // Instead of removing anything, every signal of each unclaimed message is
                        // switched inactive. This only happens when the caller did not ask for
                        // unselected signals to be removed.
                        foreach (var messagesForName in oldPduMessages)
                        {
                            foreach (var pduMessage in messagesForName.Value)
                            {
                                foreach (IPduSignal existingPduSignal in pduMessage.GetSignalList())
                                    existingPduSignal.Active = false;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Search for a matching transport layer in given list.
        /// Matching criteria are type, port number, address type and IPv4 address.
        /// </summary>
        private IPduIpTransportLayer FindMatchingTransportLayerInModel(IPduProtocol someIpProto, 
            IPduIpTransportLayer importedLayer)
        {
            // A protocol without a transport layer list can hold no match.
            if (null == someIpProto.TransportLayerList)
            {
                return null;
            }

            // Only IP transport layers take part in matching; other layer types in the list are
            // skipped by OfType.
            List<IPduIpTransportLayer> layers = someIpProto.TransportLayerList.OfType<IPduIpTransportLayer>().ToList();
            return FindMatchingTransportLayerInLayerList(layers, importedLayer);
        }

        /// <summary>
        /// Search for a matching transport layer in given list.
        /// Matching criteria are type, port number, address type and IP address.
        /// </summary>
        private IPduIpTransportLayer FindMatchingTransportLayerInLayerList(List<IPduIpTransportLayer> layers, 
            IPduIpTransportLayer importedLayer)
        {
            if (0 == layers.Count)
            {
                return null;
            }

            // The first filter uses port number, transport layer type and address type. The
            // address itself is compared only on the survivors.
            List<IPduIpTransportLayer> foundLayers = layers.FindAll(
                o =>
                    o.PortNumber == importedLayer.PortNumber &&
                    o.TransportLayerType == importedLayer.TransportLayerType &&
                    o.AddressType == importedLayer.AddressType);

            if (0 == foundLayers.Count)
            {
                return null;
            }

            // Any address type other than IP4 is handled as IP6, and both layers are cast to the
            // IP6 interface for the byte-wise comparison.
            if (importedLayer.AddressType == EthernetAddressType.IP4)
            {
                foundLayers = foundLayers.FindAll(
                    o => ((IPduIp4TransportLayer)o).Ip4Address == ((IPduIp4TransportLayer)importedLayer).Ip4Address);
            }
            else
            {
                foundLayers = foundLayers.FindAll(
                    o => CompareIp6Addresses(((IPduIp6TransportLayer)o).Ip6Address,((IPduIp6TransportLayer)importedLayer).Ip6Address) == 0);
            }

            // When several layers match, the first in list order is used.
            return foundLayers.Count > 0 ? foundLayers[0] : null;
        }

        /// <summary>
        /// Orders two IPv6 addresses byte by byte from index 0, returning the first non-zero byte
        /// comparison. For example, addresses equal up to the last byte, where one has 0x01 and the
        /// other 0x02, give -1. Two null arrays are equal, and a null array sorts after a non-null
        /// one. The loop reads exactly 16 bytes, so a shorter array throws an
        /// IndexOutOfRangeException.
        /// </summary>
        private static int CompareIp6Addresses(byte[] address1, byte[] address2)
        {
            if (address1 == null && address2 == null)
                return 0;
            if (address1 == null)
                return 1;
            if (address2 == null)
                return -1;

            for (int i = 0; i < 16; i++)
            {
                int result = address1[i].CompareTo(address2[i]);
                if (result != 0)
                    return result;
            }

            return 0;
        }

        /// <summary>
        /// Merges one imported message into the layer and uses oldPduMessages to find and claim its
        /// existing counterpart. The signals of that counterpart are then matched, updated or
        /// created, and the unmatched ones are handled by missingSignalHandling.
        /// </summary>
        private void TransferPduMessageToModel(IPduMessage importedPduMessage, IPduIpTransportLayer layer,
            bool removeUnselectedSignals, Dictionary<string, List<IPduMessage>> oldPduMessages, bool sync)
        {
            // now check if such a PDU message already exists
            IPduMessage pduMessage = null;
            if (oldPduMessages.ContainsKey(importedPduMessage.Name))
            {
                // With several same-named messages, ComparePduMessages must single out exactly
                // one. If none or more than one match, pduMessage stays null and a new message is
                // created when the import has active signals.
                if (oldPduMessages[importedPduMessage.Name].Count > 1)
                {
                    var candidates = oldPduMessages[importedPduMessage.Name].FindAll(
                        o => ComparePduMessages(o, importedPduMessage));

                    if (candidates.Count == 1)
                    {
                        pduMessage = candidates[0];
                        // Only the claimed message leaves the list, so the list keeps at least one
                        // entry.
                        oldPduMessages[importedPduMessage.Name].Remove(pduMessage);
                    }
                }
                else
                {
                    pduMessage = oldPduMessages[importedPduMessage.Name][0];
                    // With a single candidate, the whole name entry is removed, so the map never
                    // keeps an empty list.
                    oldPduMessages.Remove(importedPduMessage.Name);
                }
            }

            // Despite its name, this is true when at least one imported signal is active.
            var importedMessageWithoutActiveSignal = importedPduMessage.GetSignalList().Any(
                signal => ((IPduSignal)signal).Active);
            bool removeMessage = missingSignalHandling == MissingSignalHandling.RemoveMissingSignals;
            bool deactivateSignals = missingSignalHandling == MissingSignalHandling.DisableMissingSignals;

            // An existing message whose imported counterpart has no active signal is handled here
            // and never reaches the signal import below.
            if (importedMessageWithoutActiveSignal == false && pduMessage != null)
            {
                if (removeUnselectedSignals && removeMessage)
                    layer.RemoveMessage(pduMessage);
                else if (removeMessage || deactivateSignals)
                {
                    // In RemoveMissingSignals or DisableMissingSignals mode, existing signals with
                    // no counterpart among the imported signals are collected. They are then
                    // either removed or deactivated. In KeepSignals mode the message stays
                    // untouched.
                    var signalsToRemove = new List<IPduSignal>();
                    var importedSignals = new List<IPduSignal>();
                    // The foreach cast requires every imported signal to be an ImportedPduSignal.
                    foreach (ImportedPduSignal signal in importedPduMessage.GetSignalList())
                        importedSignals.Add(signal);
                    foreach (IPduSignal signal in pduMessage.GetSignalList())
                    {
                        // FindSignal is called here with name-based matching and duplicate-key
                        // handling both switched off.
                        var existingIpduSignal = FindSignal(importedSignals, signal, false, false, out _);
                        if (existingIpduSignal == null)
                            signalsToRemove.Add(signal);
                    }

                    if(removeMessage)
                        foreach (var signalToRemove in signalsToRemove)
                            pduMessage.RemoveSignal(signalToRemove);
                    else
                        foreach (var signalToRemove in signalsToRemove)
                        {
                            signalToRemove.Active = false;
                        }
                }
                return;
            }

            // Reached only when no existing message was found; without an active signal there is
            // nothing worth creating.
            if (!importedMessageWithoutActiveSignal)
                return;

            // populate a Dictionary of all signals in the PDU Message by adding them with
            // their old selected state to the dictionary
            // this dictionary will be used to keep track of already imported signals in the new selected messages and
            // at the end deactivate the Pdu Signals that are currently deactivated in Odx/AUTOSAR and thus not part of
            // the new PDU Message anymore
            List<IPduSignal> resetPduSignalList = new List<IPduSignal>();
            // Maps each existing signal to its Active state before the import. Matched signals are
            // removed from both this map and resetPduSignalList, so the map ends up holding only
            // signals the import no longer mentions.
            Dictionary<IPduSignal, bool> oldPduSignals = new Dictionary<IPduSignal, bool>();
            if (null != pduMessage)
            {
                foreach (IPduSignal pduSignal in pduMessage.GetSignalList())
                {
                    resetPduSignalList.Add(pduSignal);
                    oldPduSignals.Add(pduSignal, pduSignal.Active);
                }
            }

            if (null == pduMessage)
            {
                // Returns null when the imported message length is below one byte, and then the
                // message is skipped.
                pduMessage = CreatePduMessage(layer, importedPduMessage);
                if (pduMessage == null)
                {
                    return;
                }
                // A new message must receive the imported properties, so syncing is forced here
                // and passed on to every signal transfer.
                sync = true;
            }

            // Set only when syncing changed the message's Cyclic flag; matched signals then take
            // over the new flag below.
            bool sendOrReceiveChanged = false;
            if (sync)
            {
                sendOrReceiveChanged = SyncPduMessageProperties(layer, pduMessage, importedPduMessage);
            }

            // import all new signals
            pduSignalIndex = 1;

            // Copies the imported signals into a list before matching them.
            List<IPduSignal> importedPduSignals = new List<IPduSignal>();
            foreach (ImportedPduSignal signal in importedPduMessage.GetSignalList())
            {
                importedPduSignals.Add(signal);
            }
            foreach (ImportedPduSignal signal in importedPduSignals)
            {
                // check if such a PDU signal already exists
                var multipleSignalsWithKey = resetPduSignalList.FindAll(
                    o => o.SignalKey.Equals(signal.SignalKey)).Count > 1;

                // When the same key appears more than once among the still unmatched existing
                // signals, FindSignal is told so. SynchronizeSignalsByName switches it to
                // name-based matching.
                IPduSignal pduSignal = FindSignal(resetPduSignalList, signal, SynchronizeSignalsByName, 
                    multipleSignalsWithKey, out bool syncSignal);
                if (pduSignal != null)
                {
                    // A matched signal is taken out of both collections so it cannot be matched
                    // twice and is not treated as missing afterwards.
                    resetPduSignalList.Remove(pduSignal);
                    oldPduSignals.Remove(pduSignal);
                }

                // An inactive imported signal is never transferred. Its existing counterpart is
                // removed only when the caller asked for that, and otherwise it keeps its current
                // state.
                if (signal.Active == false)
                {
                    if (removeUnselectedSignals && pduSignal != null)
                        pduMessage.RemoveSignal(pduSignal);
                }
                else 
                {
                    if (sendOrReceiveChanged && pduSignal != null)
                    {
                        // The cast requires the model message to implement IPduMessageImporter.
                        pduSignal.Cyclic = ((IPduMessageImporter)pduMessage).Cyclic;
                    }

                    TransferPduSignalToModel(signal, pduMessage, pduSignal, sync);

                    // signalsHandled counts across all messages, and PerformStep is called
                    // whenever the count reaches a multiple of SIGNALS_PER_PROGRESS_STEP_TRANSFER.
                    // With a step size of 50, steps would fire at the 50th, 100th, and so on
                    // active signal.
                    signalsHandled++;
                    if (signalsHandled % SIGNALS_PER_PROGRESS_STEP_TRANSFER == 0)
                    {
                        PerformStep();
                    }
                }
            }

            // Decides what happens to existing signals that no imported signal matched, based on
            // their Active state before the import.
            switch (missingSignalHandling)
            {
                case MissingSignalHandling.KeepSignals:
                    // import all missing signals
                    if (removeUnselectedSignals)
                    {
                        // Signals that were already inactive before the import are removed;
                        // previously active ones are left as they are.
                        foreach (var signal in oldPduSignals)
                        {
                            if (!signal.Value)
                                pduMessage.RemoveSignal(signal.Key);
                        }
                    }
                    break;
                case MissingSignalHandling.RemoveMissingSignals:
                    // Previously inactive leftovers are removed, and previously active ones get
                    // their old Active value written back.
                    foreach (var signal in oldPduSignals)
                    {
                        if (!signal.Value)
                            pduMessage.RemoveSignal(signal.Key);
                        else
                            signal.Key.Active = signal.Value;
                    }
                    break;
                case MissingSignalHandling.DisableMissingSignals:
                    // the old signals will stay in the end if there are no new signals that need an update; for these signals
                    // we deactivate the missing signals
                    if (!removeUnselectedSignals)
                    {
                        // Every leftover signal is deactivated regardless of its old state, unless
                        // the caller asked for unselected signals to be removed.
                        foreach (var signal in oldPduSignals)
                            signal.Key.Active = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Create a PDU transport layer from given imported PDU transport layer.
        /// </summary>
        protected IPduIpTransportLayer CreatePduTransportLayer(IPduProtocol pduProto,
            IPduIpTransportLayer importedLayer)
        {
            // there are no messages in layer, so ...
            if (importedLayer.MessageList.Count < 1)
            {
                // A layer is only created when at least one imported message has an active signal;
                // otherwise null tells the caller to skip the layer.
                return null;
            }

            // check if there are any signals that are active
            bool activeSignalsFound = false;
            foreach (IPduMessage pduMessage in importedLayer.MessageList)
            {
                if (pduMessage.GetActiveSignalList().Count > 0)
                {
                    activeSignalsFound = true;
                }
            }
            if (!activeSignalsFound)
            {
                return null;
            }

            // The factory picks the concrete layer type from the imported address type and may
            // return null.
            IPduIpTransportLayer pduTransportLayer = Factory.CreatePduIpTransportLayer(importedLayer.AddressType);
            if (null == pduTransportLayer)
            {
                return null;
            }

            // add transport layer to model
            pduProto.AddTransportLayer(pduTransportLayer);

            // generate new, unique name
            int nextTransportLayerIndex = null != pduProto.TransportLayerList
                ? pduProto.TransportLayerList.Count
                : 1;

            // The layer is added before naming, so the count already includes it. A protocol with
            // two layers gets index 3, and the first layer in an empty protocol gets index 1.
            string transportLayerName = string.Format(Resources.SOMEIP_TRANSPORT_LAYER_NAME_FORMAT, nextTransportLayerIndex);

            if (null != pduProto.TransportLayerList)
            {
                // just to be sure it is unique
                bool nameNotUnique = true;
                // On each name collision the index is raised and the whole list is scanned again
                // until no layer carries the candidate name. If layers 3 and 4 are taken, the new
                // layer ends up with 5.
                while (nameNotUnique)
                {
                    nameNotUnique = false;
                    foreach (IPduIpTransportLayer pduLayer in pduProto.TransportLayerList)
                    {
                        if (pduLayer.Name.Equals(transportLayerName))
                        {
                            nextTransportLayerIndex++;
                            transportLayerName = string.Format(Resources.SOMEIP_TRANSPORT_LAYER_NAME_FORMAT,
                                nextTransportLayerIndex);
                            nameNotUnique = true;
                        }
                    }
                }
            }

            // If the name setter rejects the generated name, the exception is swallowed and the
            // layer keeps whatever name it had.
            try
            {
                pduTransportLayer.Name = transportLayerName;
            }
            catch
            {
                // any length too large or has additional characters not allowed!
            }

            return pduTransportLayer;
        }

        /// <summary>
        /// Overwrites all addressing, port and container settings of the model layer with the
        /// imported values.
        /// </summary>
        private void SyncSignalPduTransportLayerProperties(IPduIpTransportLayer layer, IPduIpTransportLayer importedLayer)
        {
            // just to be really sure
            layer.AddressType = importedLayer.AddressType;
            layer.AddressSource = importedLayer.AddressSource;
            layer.TransportLayerType = importedLayer.TransportLayerType;

            layer.DynamicallyAssignedPortNumber = importedLayer.DynamicallyAssignedPortNumber;
            layer.PortNumber = importedLayer.PortNumber;
            layer.ContainerPduHeaderType = importedLayer.ContainerPduHeaderType;
            // A missing container PDU id list is stored as an empty array rather than null.
            layer.ContainerPduIds = importedLayer.ContainerPduIds ?? new uint[0];

            // check for IPv4 data
            if (layer.AddressType == EthernetAddressType.IP4 &&
                importedLayer.AddressType == EthernetAddressType.IP4)
            {
                IPduIp4TransportLayer pduIp4TransportLayer = layer as IPduIp4TransportLayer;
                IPduIp4TransportLayer importedPduIp4TransportLayer = importedLayer as IPduIp4TransportLayer;
                // The IPv4 address and subnet mask are copied only when both layers are IP4.
                // AddressType was just copied, so this holds whenever the setter keeps the
                // imported value.
                pduIp4TransportLayer.Ip4Address = importedPduIp4TransportLayer.Ip4Address;
                pduIp4TransportLayer.Ip4SubNetMask = importedPduIp4TransportLayer.Ip4SubNetMask;
            }
            else
            {
                // no other supported in import, so ...
                if (layer.AddressType == EthernetAddressType.IP6 &&
                    importedLayer.AddressType == EthernetAddressType.IP6)
                {
                    IPduIp6TransportLayer pduIp6TransportLayer = layer as IPduIp6TransportLayer;
                    IPduIp6TransportLayer importedPduIp6TransportLayer = importedLayer as IPduIp6TransportLayer;
                    if (importedPduIp6TransportLayer.Ip6Address != null)
                    {
                        // Copies exactly 16 bytes into a new array, so the model layer does not
                        // share the imported array; a shorter imported array throws here.
                        pduIp6TransportLayer.Ip6Address = new byte[]
                        {
                            importedPduIp6TransportLayer.Ip6Address[0],
                            importedPduIp6TransportLayer.Ip6Address[1],
                            importedPduIp6TransportLayer.Ip6Address[2],
                            importedPduIp6TransportLayer.Ip6Address[3],
                            importedPduIp6TransportLayer.Ip6Address[4],
                            importedPduIp6TransportLayer.Ip6Address[5],
                            importedPduIp6TransportLayer.Ip6Address[6],
                            importedPduIp6TransportLayer.Ip6Address[7],
                            importedPduIp6TransportLayer.Ip6Address[8],
                            importedPduIp6TransportLayer.Ip6Address[9],
                            importedPduIp6TransportLayer.Ip6Address[10],
                            importedPduIp6TransportLayer.Ip6Address[11],
                            importedPduIp6TransportLayer.Ip6Address[12],
                            importedPduIp6TransportLayer.Ip6Address[13],
                            importedPduIp6TransportLayer.Ip6Address[14],
                            importedPduIp6TransportLayer.Ip6Address[15]
                        };
                    }
                    else
                    {
                        // A missing imported IPv6 address becomes a 16-byte array of zeros.
                        pduIp6TransportLayer.Ip6Address = new byte[16];
                    }
                    
                    pduIp6TransportLayer.Ip6PrefixLength = importedPduIp6TransportLayer.Ip6PrefixLength;
                }
            }
        }

        /// <summary>
        /// Create a PDU message from given imported PDU message.
        /// </summary>
        protected IPduMessage CreatePduMessage(IPduIpTransportLayer pduLayer,
            IPduMessage importedPduMessage)
        {
            // at least one byte?
            if (importedPduMessage.Length < 1)
            {
                // A message with a length below one byte is not created; the caller treats null as
                // "skip this message".
                return null;
            }

            IPduMessage pduMessage = Factory.CreatePduMessage();
            // The message is attached to the layer before its name is set, so it stays in the
            // layer even when naming fails.
            pduLayer.AddMessage(pduMessage);

            try
            {
                pduMessage.Name = importedPduMessage.Name;
            }
            catch (Exception e)
            {
                // A rejected name is reported as a warning, and the import continues with the
                // message's current name.
                string warnMsg = string.Format(
                    Resources.WARNING_UNABLE_TO_SET_MESSAGE_NAME,
                    importedPduMessage.Name,
                    pduMessage.Name,
                    e.Message);
                FireErrorMessage(warnMsg, MessageType.Warning, false);
            }

            return pduMessage;
        }

        /// <summary>
        /// Synchronize PDU message properties with those of the imported ones.
        /// </summary>
        protected bool SyncPduMessageProperties(IPduIpTransportLayer layer, IPduMessage pduMessage,
            IPduMessage importedPduMessage)
        {
            // Returns true only when the message's Cyclic flag differs from the imported one. The
            // caller then copies the new flag to the message's matched active signals.
            bool sendOrReceiveChanged = false;
            // sync data to imported message data
            pduMessage.MessageId = importedPduMessage.MessageId;
            pduMessage.Length = importedPduMessage.Length;

            // ImportedPduMessage/ImportedPduSignals are derived classes of PduMessageImporter/PduSignalImporter and
            // their respective PduMessgage/PduSignal, so only sync in these cases

            if (pduMessage is IPduMessageImporter && importedPduMessage is IPduMessageImporter)
            {
                (pduMessage as IPduMessageImporter).Comment = (importedPduMessage as IPduMessageImporter).Comment;

                // A cycle time of zero or less in the import keeps the existing cycle time.
                if ((importedPduMessage as IPduMessageImporter).CycleTime > 0)
                    (pduMessage as IPduMessageImporter).CycleTime = (importedPduMessage as IPduMessageImporter).CycleTime;

                // The change check must run before the assignment below overwrites the old Cyclic
                // value.
                if ((pduMessage as IPduMessageImporter).Cyclic != (importedPduMessage as IPduMessageImporter).Cyclic)
                    sendOrReceiveChanged = true;

                (pduMessage as IPduMessageImporter).Cyclic = (importedPduMessage as IPduMessageImporter).Cyclic;
                (pduMessage as IPduMessageImporter).Sender = (importedPduMessage as IPduMessageImporter).Sender;
                (pduMessage as IPduMessageImporter).ReceiverNames =
                    (importedPduMessage as IPduMessageImporter).ReceiverNames;
            }

            return sendOrReceiveChanged;
        }

        /// <summary>
        /// Compare two pdu signals
        /// </summary>
        public static bool ComparePduSignals(IPduSignal sig1, IPduSignal sig2)
        {
            // Signals are equal exactly when their SignalKey strings match ordinally, which is
            // case-sensitive; no other property is compared.
            if (!sig1.SignalKey.Equals(sig2.SignalKey, StringComparison.Ordinal))
            {
                return false;
            }

            return true;
        }
    }
}
