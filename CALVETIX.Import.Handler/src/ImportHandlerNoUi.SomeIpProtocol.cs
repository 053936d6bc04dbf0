/*
 * Merges an imported SOME/IP definition into an ECU model level by level: protocol, transport
 * layers, messages and signals. At each level, an existing entry is reused or a new one is created
 * from the Factory, and properties are copied when sync is true. Entries end up kept, deactivated
 * or removed depending on what the user selected, removeUnselectedSignals and the
 * missingSignalHandling field. Signal transfer shares handler state with message transfer:
 * someIpSignalIndex is reset per message and feeds name suffixes, signalsHandled counts
 * transferred signals, and supportsEventSignals decides whether the Cyclic flag is copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Import.Interfaces;
using CALVETIX.Import.CanDbImporter;
using CALVETIX.Import.DiagnosticImporter;
using CALVETIX.Import.ODXImporter;
using CALVETIX.Import.PDXImporter;
using CALVETIX.Import.UdsAcquisitionXmlImporter;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Import.AutosarImporter;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        #region Static Members

        /// <summary>
        /// Two signals count as equal when their SignalKey strings match under an ordinal,
        /// case-sensitive comparison; no other property is compared.
        /// </summary>
        public static bool CompareSomeIpSignals(ISomeIpSignal sig1, ISomeIpSignal sig2)
        {
            if (!sig1.SignalKey.Equals(sig2.SignalKey, StringComparison.Ordinal))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Class Members

        #region use named someIp messages

        /// <summary>
        /// Merges one imported message into the given layer. oldSomeIpMessages maps names to the
        /// model messages still unclaimed, and a matched entry is taken out of it so a later import
        /// cannot claim it again.
        /// </summary>
        void TransferSomeIpMessageToModel(ISomeIpMessage importedSomeIpMessage, ISomeIpTransportLayer layer,
            bool removeUnselectedSignals,
            Dictionary<string, List<ISomeIpMessage>> oldSomeIpMessages,
            bool sync)
        {
            ISomeIpMessage someIpMessage = null;
            if (oldSomeIpMessages.ContainsKey(importedSomeIpMessage.Name))
            {
                // When several old messages share this name, one is reused only if
                // CompareSomeIpMessages leaves exactly one candidate; with zero or several
                // candidates the import is treated as a new message and the list stays unchanged.
                if (oldSomeIpMessages[importedSomeIpMessage.Name].Count > 1)
                {
                    List<ISomeIpMessage> uniqueOldSomeIpMessages =
                        oldSomeIpMessages[importedSomeIpMessage.Name].FindAll(
                            o => CompareSomeIpMessages(o, importedSomeIpMessage));
                    if (uniqueOldSomeIpMessages.Count == 1)
                    {
                        someIpMessage = uniqueOldSomeIpMessages[0];
                        oldSomeIpMessages[importedSomeIpMessage.Name].Remove(someIpMessage);
                    }
                }
                else
                {
                    // A single old message under this name is adopted, and the whole key is
                    // dropped.
                    someIpMessage = oldSomeIpMessages[importedSomeIpMessage.Name][0];
                    oldSomeIpMessages.Remove(importedSomeIpMessage.Name);
                }
            }

            // The message counts as selected when at least one imported signal is Active.
            bool msgSelected = false;
            foreach (ISomeIpSignal signal in importedSomeIpMessage.GetSignalList())
            {
                if (signal.Active)
                {
                    msgSelected = true;
                    break;
                }
            }
            bool removeMissingSignals = missingSignalHandling == MissingSignalHandling.RemoveMissingSignals;
            bool disableMissingSignals = missingSignalHandling == MissingSignalHandling.DisableMissingSignals;

            // An existing message whose imported signals are all inactive is never synced; it is
            // only pruned according to missingSignalHandling, and KeepSignals leaves it untouched.
            if (someIpMessage != null && !msgSelected)
            {
                // With both removal options on, the whole message goes from the layer rather than
                // signal by signal.
                if (removeUnselectedSignals && removeMissingSignals)
                {
                    layer.RemoveSomeIpMsg(someIpMessage);
                    return;
                }
                if (removeMissingSignals || disableMissingSignals)
                {
                    var missingSomeIpSingles = new List<ISomeIpSignal>();
                    var importedSomeIpSignals = new List<ISomeIpSignal>();
                    foreach (ImportedSomeIpSignal someIpSignal in importedSomeIpMessage.GetSignalList())
                    {
                        importedSomeIpSignals.Add(someIpSignal);
                    }
                    foreach (ISomeIpSignal someIpSignal in someIpMessage.GetSignalList())
                    {
                        bool isNameUnique;
                        // An old signal is missing when FindSignal finds no counterpart among the
                        // imported signals. In this pass, name matching and the duplicate-key flag
                        // are both off.
                        if (FindSignal(importedSomeIpSignals, someIpSignal, false, false, out isNameUnique) == null)
                        {
                            missingSomeIpSingles.Add(someIpSignal);
                        }
                    }
                    if (removeMissingSignals)
                    {
                        foreach (ISomeIpSignal someIpSignal in missingSomeIpSingles)
                        {
                            someIpMessage.RemoveSignal(someIpSignal);
                        }
                    }
                    else
                    {
                        foreach (ISomeIpSignal someIpSignal in missingSomeIpSingles)
                        {
                            someIpSignal.Active = false;
                        }
                    }
                }
                return;
            }

            // An unselected import with no existing counterpart adds nothing to the model.
            if (!msgSelected)
            {
                return;
            }
            // Snapshot of the old signals with their Active state taken before any sync. The final
            // switch decides on these original states, not on values changed during transfer.
            var oldSignalsList = new List<ISomeIpSignal>();
            var oldSignalsDic = new Dictionary<ISomeIpSignal, bool>();
            if (someIpMessage != null)
            {
                foreach (ISomeIpSignal someIpSignal in someIpMessage.GetSignalList())
                {
                    oldSignalsList.Add(someIpSignal);
                    oldSignalsDic.Add(someIpSignal, someIpSignal.Active);
                }
            }
            if (someIpMessage == null)
            {
                someIpMessage = CreateSomeIpMessage(layer, importedSomeIpMessage);
                if (someIpMessage == null)
                {
                    return;
                }
                // A freshly created message has no properties yet, so sync is forced on for it and
                // its signals.
                sync = true;
            }
            bool cyclicChanged = false;
            if (sync)
            {
                cyclicChanged = SyncSomeIpMessageProperties(layer, someIpMessage, importedSomeIpMessage);
            }

            // Restarts the suffix counter that TransferSomeIpSignalToModel uses when a new
            // signal's name is rejected.
            someIpSignalIndex = 1;
            // Copy of the imported signals in the order GetSignalList returns them; nothing here
            // reorders them.
            var sortedList = new List<ISomeIpSignal>();
            foreach (ImportedSomeIpSignal someIpSignal in importedSomeIpMessage.GetSignalList())
            {
                sortedList.Add(someIpSignal);
            }
            foreach (ImportedSomeIpSignal signal in sortedList)
            {
                // Tells FindSignal whether more than one still-unmatched old signal carries this
                // SignalKey, so a key alone may not identify the match.
                bool multipleSignalKey = oldSignalsList.FindAll(o => o.SignalKey.Equals(signal.SignalKey)).Count > 1;

                bool nameIsUnique;
                ISomeIpSignal matchingSigFromOldList = FindSignal(oldSignalsList, signal,
                    SynchronizeSignalsByName, multipleSignalKey, out nameIsUnique);
                if (matchingSigFromOldList != null)
                {
                    // A matched old signal is taken out of both collections, so no other import
                    // can match it and the final switch does not treat it as missing.
                    oldSignalsList.Remove(matchingSigFromOldList);
                    oldSignalsDic.Remove(matchingSigFromOldList);
                }

                if (!signal.Active)
                {
                    // An inactive imported signal never creates anything; with
                    // removeUnselectedSignals its matched model signal is deleted.
                    if (removeUnselectedSignals)
                    {
                        if (matchingSigFromOldList != null)
                        {
                            someIpMessage.RemoveSignal(matchingSigFromOldList);
                        }
                    }
                }
                else
                {
                    if (cyclicChanged && matchingSigFromOldList != null)
                    {
                        // When the message's Cyclic flag flipped during sync, the matched signal
                        // takes the message's new value before transfer.
                        matchingSigFromOldList.Cyclic = ((ISomeIpMessageImporter)someIpMessage).Cyclic;
                    }
                    TransferSomeIpSignalToModel(signal, someIpMessage,
                        matchingSigFromOldList,
                        sync);

                    signalsHandled++;
                }
            }

            // Progress advances once per selected message, regardless of how many signals it
            // holds.
            PerformStep();

            // From here oldSignalsDic holds only old signals that no imported signal matched,
            // paired with their original Active state.
            switch (missingSignalHandling)
            {
                case MissingSignalHandling.KeepSignals:
                    // KeepSignals keeps every unmatched signal unless removeUnselectedSignals is
                    // set; then only the ones that were already inactive are deleted.
                    if (removeUnselectedSignals)
                    {
                        foreach (KeyValuePair<ISomeIpSignal, bool> oldSignal in oldSignalsDic)
                        {
                            if (!oldSignal.Value)
                            {
                                someIpMessage.RemoveSignal(oldSignal.Key);
                            }
                        }
                    }
                    break;
                // RemoveMissingSignals deletes unmatched signals that were inactive and restores
                // the original Active value (true) on the rest.
                case MissingSignalHandling.RemoveMissingSignals:
                    foreach (KeyValuePair<ISomeIpSignal, bool> oldSignal in oldSignalsDic)
                    {
                        if (!oldSignal.Value)
                        {
                            someIpMessage.RemoveSignal(oldSignal.Key);
                        }
                        else
                        {
                            oldSignal.Key.Active = oldSignal.Value;
                        }
                    }
                    break;
                case MissingSignalHandling.DisableMissingSignals:
                    // DisableMissingSignals deactivates every unmatched signal, but only when
                    // removeUnselectedSignals is off; otherwise they stay as they are.
                    if (!removeUnselectedSignals)
                    {
                        foreach (KeyValuePair<ISomeIpSignal, bool> oldSignal in oldSignalsDic)
                        {
                            oldSignal.Key.Active = false;
                        }
                    }
                    break;
            }
        }
        #endregion

        #region Private

        /// <summary>
        /// Returns null, adding nothing, when the imported layer has no messages or none of its
        /// messages has an active signal.
        /// </summary>
        protected ISomeIpTransportLayer CreateSomeIpTransportLayer(ISomeIpProtocol someIpProto, ISomeIpTransportLayer importedLayer)
        {
            if (importedLayer.SomeIpMessageList.Count < 1)
                return null;

            bool anyActiveSignalInLayer = false;
            foreach (object o in importedLayer.SomeIpMessageList)
            {
                if (((ISomeIpMessage)o).GetActiveSignalList().Count > 0)
                {
                    anyActiveSignalInLayer = true;
                    break;
                }
            }

            if (!anyActiveSignalInLayer)
                return null;

            // create the new layer
            ISomeIpTransportLayer layer = Factory.CreateSomeIpTransportLayer(importedLayer.AddressType);
            if (layer == null)
                return null;
            // The layer joins the protocol before naming, so the list count below already includes
            // it.
            someIpProto.AddSomeIpTransportLayer(layer);

            // generate name for new layer
            int defaultNameIndex = (someIpProto.SomeIpTransportLayerList != null) ? someIpProto.SomeIpTransportLayerList.Count : 1;
            string name = string.Format(Properties.Resources.SOMEIP_TRANSPORT_LAYER_NAME_FORMAT, defaultNameIndex);
            if (someIpProto.SomeIpTransportLayerList != null)
            {
                bool dummy = true;
                // Each time a candidate name is found in use, the index goes up and the whole list
                // is scanned again, until one full pass finds no clash.
                while (dummy)
                {
                    dummy = false;
                    foreach (ISomeIpTransportLayer entry in someIpProto.SomeIpTransportLayerList)
                    {
                        if (entry.Name.Equals(name))
                        {
                            defaultNameIndex++;
                            name = string.Format(Properties.Resources.SOMEIP_TRANSPORT_LAYER_NAME_FORMAT, defaultNameIndex);
                            dummy = true;
                        }
                    }
                }
            }

            // If the model rejects the name, the exception is swallowed and the layer is returned
            // under whatever name it has.
            try
            {
                layer.Name = name;
            }
            catch { }

            return layer;
        }

        /// <summary>
        /// Copies the address type first and then the port and transport settings. Address fields
        /// are copied only when both layers implement the interface for the imported AddressType.
        /// </summary>
        private void SyncSomeIpTransportLayerProperties(ISomeIpTransportLayer layer, ISomeIpTransportLayer importedLayer)
        {
            layer.AddressType = importedLayer.AddressType;
            layer.AddressSource = importedLayer.AddressSource;
            layer.TransportLayerType = importedLayer.TransportLayerType;
            layer.DynamicallyAssignedPortNumber = importedLayer.DynamicallyAssignedPortNumber;
            layer.PortNumber = importedLayer.PortNumber;

            var layerIpv4 = layer as ISomeIpV4TransportLayer;
            var importedLayerIpv4 = importedLayer as ISomeIpV4TransportLayer;
            var layerIpv6 = layer as ISomeIpV6TransportLayer;
            var importedLayerIpv6 = importedLayer as ISomeIpV6TransportLayer;
            if (layerIpv4 != null && importedLayerIpv4 != null && importedLayer.AddressType == EthernetAddressType.IP4)
            {
                layerIpv4.Ip4Address = importedLayerIpv4.Ip4Address;
                layerIpv4.Ip4SubNetMask = importedLayerIpv4.Ip4SubNetMask;
            }
            else if (layerIpv6 != null && importedLayerIpv6 != null && importedLayer.AddressType == EthernetAddressType.IP6)
            {
                // Builds a new 16-byte array element by element, so the model never holds the
                // importer's array. The imported array therefore needs at least 16 entries, and a
                // null address becomes a fresh 16-byte array.
                layerIpv6.Ip6Address = (importedLayerIpv6.Ip6Address != null)
                    ? new byte[] {
                        importedLayerIpv6.Ip6Address[0], importedLayerIpv6.Ip6Address[1],
                        importedLayerIpv6.Ip6Address[2], importedLayerIpv6.Ip6Address[3],
                        importedLayerIpv6.Ip6Address[4], importedLayerIpv6.Ip6Address[5],
                        importedLayerIpv6.Ip6Address[6], importedLayerIpv6.Ip6Address[7],
                        importedLayerIpv6.Ip6Address[8], importedLayerIpv6.Ip6Address[9],
                        importedLayerIpv6.Ip6Address[10], importedLayerIpv6.Ip6Address[11],
                        importedLayerIpv6.Ip6Address[12], importedLayerIpv6.Ip6Address[13],
                        importedLayerIpv6.Ip6Address[14], importedLayerIpv6.Ip6Address[15]
                    }
                    : new byte[16];
                layerIpv6.Ip6PrefixLength = importedLayerIpv6.Ip6PrefixLength;
            }
        }

        /// <summary>
        /// Imports with Length below 1 produce null and add nothing. Otherwise the message joins
        /// the layer before it is named.
        /// </summary>
        protected ISomeIpMessage CreateSomeIpMessage(ISomeIpTransportLayer someIpLayer, ISomeIpMessage importedSomeIpMessage)
        {
            if (importedSomeIpMessage.Length < 1)
                return null;

            ISomeIpMessage msg = Factory.CreateSomeIpMessage();
            someIpLayer.AddSomeIpMsg(msg);

            try
            {
                msg.Name = importedSomeIpMessage.Name;
            }
            catch (Exception e)
            {
                string warning = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_MESSAGE_NAME, importedSomeIpMessage.Name,
                    msg.Name, e.Message);
                FireErrorMessage(warning, MessageType.Warning, false);
            }

            return msg;
        }

        /// <summary>
        /// Copies the imported header fields and returns true only when the Cyclic flag of the
        /// model message changed value.
        /// </summary>
        protected bool SyncSomeIpMessageProperties(ISomeIpTransportLayer layer, ISomeIpMessage someIpMessage, ISomeIpMessage importedSomeIpMessage)
        {
            bool cyclicChanged = false;
            someIpMessage.MessageId = importedSomeIpMessage.MessageId;
            someIpMessage.Length = importedSomeIpMessage.Length;

            // Comment, cycle time, cyclic flag, sender and receivers are copied only when both
            // messages implement ISomeIpMessageImporter.
            if (someIpMessage is ISomeIpMessageImporter &&
                importedSomeIpMessage is ISomeIpMessageImporter)
            {
                var messageImporter = (ISomeIpMessageImporter)someIpMessage;
                var importedMessageImporter = (ISomeIpMessageImporter)importedSomeIpMessage;
                messageImporter.Comment = importedMessageImporter.Comment;

                // A zero or negative imported cycle time keeps the existing one.
                if (importedMessageImporter.CycleTime > 0)
                {
                    messageImporter.CycleTime = importedMessageImporter.CycleTime;
                }
                if (messageImporter.Cyclic != importedMessageImporter.Cyclic)
                {
                    cyclicChanged = true;
                }
                messageImporter.Cyclic = importedMessageImporter.Cyclic;
                messageImporter.Sender = importedMessageImporter.Sender;
                messageImporter.ReceiverNames = importedMessageImporter.ReceiverNames;
            }
            someIpMessage.MessageType = importedSomeIpMessage.MessageType;
            someIpMessage.InterfaceVersion = importedSomeIpMessage.InterfaceVersion;
            someIpMessage.ProtocolVersion = importedSomeIpMessage.ProtocolVersion;
            someIpMessage.RequestId = importedSomeIpMessage.RequestId;
            someIpMessage.ReturnCode = importedSomeIpMessage.ReturnCode;
            return cyclicChanged;
        }

        /// <summary>
        /// With destSignal null, a new signal is created, added, activated and forced to sync.
        /// Otherwise the given model signal is updated in place.
        /// </summary>
        private void TransferSomeIpSignalToModel(ImportedSomeIpSignal importedSignal, ISomeIpMessage someIpMessage, ISomeIpSignal destSignal, bool sync)
        {
            if (destSignal == null)
            {
                destSignal = Factory.CreateSomeIpSignal();
                someIpMessage.AddSignal(destSignal);

                try
                {
                    destSignal.Name = importedSignal.Name;
                }
                catch (Exception e)
                {
                    // Retries with numeric suffixes on the name the signal currently holds. With
                    // someIpSignalIndex at 3, attempts append 3, then 4, and so on, for at most
                    // 100 tries. A success moves the counter up so the next clash in this message
                    // starts higher. After 100 failures the name stays unchanged, and the warning
                    // is raised either way.
                    int index = 0;
                    var newName = destSignal.Name + (someIpSignalIndex + index).ToString();
                    var loop = true;
                    while (loop && index < 100)
                    {
                        try
                        {
                            destSignal.Name = newName;
                            loop = false;
                            someIpSignalIndex++;
                        }
                        catch
                        {
                            index++;
                            newName = destSignal.Name + (someIpSignalIndex + index).ToString();
                        }
                    }

                    string warning = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME,
                        importedSignal.SignalKey, destSignal.Name, e.Message);
                    FireErrorMessage(warning, MessageType.Warning, false);
                }

                // A failure to activate is reported as a warning, and the signal stays in the
                // message.
                try
                {
                    destSignal.Active = true;
                }
                catch (Exception e)
                {
                    string warning = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, e.Message);
                    FireErrorMessage(warning, MessageType.Warning, false);
                }

                if (supportsEventSignals)
                {
                    destSignal.Cyclic = importedSignal.Cyclic;
                }
                sync = true;
            }

            var importerSignal = someIpMessage as ISomeIpMessageImporter;
            // Without sync, an existing signal still takes the imported Cyclic flag when the
            // message is importer-capable and event signals are supported.
            if (!sync && importerSignal != null)
            {
                if (supportsEventSignals)
                {
                    destSignal.Cyclic = importedSignal.Cyclic;
                }
            }
            // A sample rate is applied only to cyclic signals and only when the import gives a
            // positive rate.
            if (importedSignal.SamplingRate > 0 && destSignal.Cyclic)
            {
                SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate);
            }
            if (sync)
            {
                TransferSignalPropertiesToModel(importedSignal, destSignal);
                destSignal.MessageID = importedSignal.MessageId;
                // An empty imported display identifier falls back to the imported name.
                destSignal.DisplayIdentifier = string.IsNullOrEmpty(importedSignal.DisplayIdentifier) ?
                    importedSignal.Name : importedSignal.DisplayIdentifier;
                destSignal.SignalKey = importedSignal.SignalKey;
            }
        }

        /// <summary>
        /// Reuses the first SOME/IP protocol found on the ECU, creating one when needed, and passes
        /// each imported transport layer on. Nothing is created unless at least one imported signal
        /// is marked Selected.
        /// </summary>
        protected void TransferSomeIpProtocolToModel(ISomeIpProtocol importedSomeIpProto, IEcu ecu, bool removeUnselectedSignals, bool sync)
        {
            // get map entry for SomeIp protocol (or create a new one)
            ISomeIpProtocol protocolEntry = null;
            if (ecu.Protocols != null)
            {
                foreach (IProtocol n in ecu.Protocols)
                {
                    if (n is ISomeIpProtocol)
                    {
                        protocolEntry = (ISomeIpProtocol)n;
                        break;
                    }
                }
            }

            bool msgSelected = false;
            // The breaks leave only the signal and message loops, so later layers are still
            // visited but cannot change the result once it is true.
            foreach (object o in importedSomeIpProto.SomeIpTransportLayerList)
            {
                foreach (object o2 in ((ISomeIpTransportLayer)o).SomeIpMessageList)
                {
                    foreach (ISignal signal in ((ISomeIpMessage)o2).GetSignalList())
                    {
                        if (((IImportDialogSignal)signal).Selected)
                        {
                            msgSelected = true;
                            break;
                        }
                    }
                    if (msgSelected)
                    {
                        break;
                    }
                }
            }
            if (!msgSelected)
            {
                // With nothing selected, an existing protocol is removed only when
                // removeUnselectedSignals is set; either way nothing is imported.
                if (protocolEntry != null)
                {
                    if (removeUnselectedSignals)
                    {
                        ecu.RemoveProtocol(protocolEntry);
                    }
                }
                return;
            }

            if (protocolEntry == null)
            {
                protocolEntry = Factory.CreateSomeIpProtocol(ecu);
                if (protocolEntry == null)
                {
                    var errorMessage = string.Format(Properties.Resources.ERROR_PROTOCOL_CREATION_FAILED, Properties.Resources.PROTOCOL_NAME_SOME_IP);
                    // A protocol that cannot be created aborts the whole import with an exception
                    // instead of a warning.
                    throw new ApplicationException(errorMessage);
                }
                SetProtocolName(protocolEntry, ecu.A2LFile);
                ecu.AddProtocol(protocolEntry);
                // A new protocol gets the imported settings, so sync is forced on.
                sync = true;
            }

            if (sync)
            {
                // A baud rate of zero or below leaves the current value, and one the model rejects
                // becomes a warning.
                if (importedSomeIpProto.Baudrate > 0)
                {
                    try
                    {
                        protocolEntry.Baudrate = importedSomeIpProto.Baudrate;
                    }
                    catch
                    {
                        var msg = string.Format(Properties.Resources.WARNING_CONNECTOR_UNSUPPORTED_BAUDRATE,
                            importedSomeIpProto.Baudrate);
                        FireErrorMessage(msg, MessageType.Warning, false);
                    }
                }
                protocolEntry.Version = importedSomeIpProto.Version;
            }

            ProtocolTypes type = ProtocolInterface2ProtocolType(protocolEntry);
            // With no sample-rate table, the protocol accepts any rate from 0.000001 to
            // 1000000000. Otherwise the ranges registered for this protocol type are used.
            supportedProtocolSampleRates =
                 supportedSampleRates.Count <= 0 ?
                    new List<DoubleValueRange>() { new DoubleValueRange(0.000001, 1000000000) } :
                    supportedSampleRates[type];

            SetProgressStatus(string.Format(Properties.Resources.MESSAGE_PROGRESS_PROTOCOL, Properties.Resources.PROTOCOL_NAME_SOME_IP));

            // Before the merge, each existing layer that FindMatchingTransportLayerInLayerList
            // pairs with an imported layer is passed to RemoveDiabledSignals when
            // removeUnselectedSignals is set.
            if (sync && protocolEntry.SomeIpTransportLayerList != null)
            {
                var importedDataset = importedSomeIpProto.SomeIpTransportLayerList.OfType<ISomeIpTransportLayer>().ToList();
                foreach (ISomeIpTransportLayer someIpLayer in protocolEntry.SomeIpTransportLayerList)
                {
                    var importedDataSet = FindMatchingTransportLayerInLayerList(importedDataset, someIpLayer);

                    if (importedDataSet != null && removeUnselectedSignals) RemoveDiabledSignals(protocolEntry, someIpLayer);
                }
            }
            foreach (ISomeIpTransportLayer someIpLayer in importedSomeIpProto.SomeIpTransportLayerList)
            {
                // Every imported layer is handed on with the same flags, and sync may have been
                // forced on above.
                TransferSomeIpTransportLayerToModel(someIpLayer, protocolEntry, removeUnselectedSignals, sync);
            }

            // remove unused protocol layer
            if (protocolEntry.SomeIpTransportLayerList == null ||
                protocolEntry.SomeIpTransportLayerList.Count < 1)
            {
                // A protocol left with no layers is dropped, even one created during this call.
                ecu.RemoveProtocol(protocolEntry);
            }
        }

        #endregion
        #endregion
    }
}
