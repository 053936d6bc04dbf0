/*
 * Merges imported KWP-on-CAN, LIN and SOME/IP data into an ECU model. Each transfer method finds
 * the matching existing protocol or transport layer, uses the imported selection to decide whether
 * to drop it, create it or update it, and copies properties only when sync is set. Creating a new
 * object forces sync to true. Old signals and messages are indexed in dictionaries by key or name,
 * and the finders remove matched entries from them. Whatever is left afterwards is treated as
 * missing and handled according to missingSignalHandling and removeUnselectedSignals.
 */
namespace CALVETIX.Import.Handler
{
    using Acquisition.Model;
    using Properties;
    using Shared.Base;
    using Shared.Base.ErrorHandling;
    using Shared.Model;
    using Shared.Types;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// This class handles the import results without UI
    /// </summary>
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Tranfers the kwp on can protocol to model.
        /// </summary>
        /// <param name="importedKwpProto">The imported kwp proto.</param>
        /// <param name="ecu">The ecu.</param>
        /// <param name="removeUnselectedSignals">if set to <c>true</c> [remove unselected signals].</param>
        /// <param name="sync">if set to <c>true</c> [synchronize].</param>
        private void TransferKwpOnCanProtocolToModel(IKwpOnCanProtocol importedKwpProto, IEcu ecu, bool removeUnselectedSignals, bool sync)
        {
            // Only the first KWP-on-CAN protocol of the ECU is used. A null Protocols collection
            // leaves this null, so a new protocol is created further down when there is something
            // to import.
            IKwpOnCanProtocol existingProtocol = null;
            if (ecu.Protocols != null)
            {
                foreach (IProtocol protocol in ecu.Protocols)
                {
                    if (protocol is IKwpOnCanProtocol)
                    {
                        existingProtocol = (IKwpOnCanProtocol)protocol;
                        break;
                    }
                }
            }

            bool selected = false;
            // addDiagnosis first means that a diagnostic unit exists, and is narrowed below to
            // mean that the unit also holds at least one job sequence.
            bool addDiagnosis = importedKwpProto.DiagnosticUnit != null;
            //Get selected signals
            foreach (ISignal signal in importedKwpProto.GetSignalList())
            {
                // The cast requires every imported signal to implement IImportDialogSignal,
                // otherwise an InvalidCastException is thrown. The loop stops at the first
                // selected signal.
                if (((IImportDialogSignal)signal).Selected)
                {
                    selected = true;
                    break;
                }
            }

            if (addDiagnosis)
            {
                addDiagnosis = importedKwpProto.DiagnosticUnit.JobSequenceList.Count > 0;
            }

            // Nothing to import: an existing protocol is removed only when removeUnselectedSignals
            // is true, otherwise it is left untouched. No new protocol is created in this case.
            if (!selected && !addDiagnosis)
            {
                if (existingProtocol != null)
                {
                    if (removeUnselectedSignals)
                    {
                        ecu.RemoveProtocol(existingProtocol);
                    }
                }
                return;
            }

            // An import without job sequences drops the model's diagnostic unit, so the model no
            // longer carries diagnosis for this protocol.
            if (!addDiagnosis && existingProtocol != null && existingProtocol.DiagnosticUnit != null)
            {
                existingProtocol.DiagnosticUnit = null;
            }

            //Create protocol if it does not exist
            if (existingProtocol == null)
            {
                // A newly created protocol is named and added to the ECU, and sync is forced to
                // true so that every property in the block below is copied into it.
                existingProtocol = Factory.CreateKocProtocol(ecu);
                if (existingProtocol == null)
                {
                    throw new ApplicationException(String.Format(Resources.ERROR_PROTOCOL_CREATION_FAILED, Resources.PROTOCOL_NAME_KWP_ON_CAN));
                }
                //set Protocol name and add to ecu
                SetProtocolName(existingProtocol, ecu.A2LFile);
                ecu.AddProtocol(existingProtocol);
                sync = true;
            }

            if (addDiagnosis && existingProtocol.DiagnosticUnit == null)
            {
                // A diagnostic unit is created only when the import brings job sequences and the
                // protocol has none yet.
                existingProtocol.DiagnosticUnit = Factory.CreateDiagnostic();
            }

            if (sync)
            {
                ////set protocol properties
                existingProtocol.AddressingMode = importedKwpProto.AddressingMode;
                // Baudrate and SamplePoint are copied only when positive, so an unset value of 0
                // keeps the model's value. The remaining fields are copied unconditionally, zero
                // included.
                if (importedKwpProto.Baudrate > 0)
                {
                    existingProtocol.Baudrate = importedKwpProto.Baudrate;
                }
                if (importedKwpProto.SamplePoint > 0.0)
                {
                    existingProtocol.SamplePoint = importedKwpProto.SamplePoint;
                }
                existingProtocol.EcuAddr = importedKwpProto.EcuAddr;
                existingProtocol.ExtResponseTimeoutMs = importedKwpProto.ExtResponseTimeoutMs;
                existingProtocol.ResponseTimeoutMs = importedKwpProto.ResponseTimeoutMs;
                existingProtocol.TesterAddr = importedKwpProto.TesterAddr;
                existingProtocol.TesterRxCanID = importedKwpProto.TesterRxCanID;
                existingProtocol.TesterTxCanID = importedKwpProto.TesterTxCanID;
                existingProtocol.Version = importedKwpProto.Version;
                existingProtocol.NegativeResponseBusyRepeatWaitTimeMs = importedKwpProto.NegativeResponseBusyRepeatWaitTimeMs;
            }
            
            // With diagnosis, the diagnosis properties and job sequences are transferred and
            // RequestDelay is not touched. Without diagnosis, RequestDelay is copied only when
            // sync is set.
            if (existingProtocol.DiagnosticUnit != null && addDiagnosis)
            {
                TransferProtocolDiagnosisProperties(importedKwpProto, ecu, existingProtocol, sync);
                SetProgressStatus(String.Format(Resources.MESSAGE_PROGRESS_PROTOCOL, Resources.PROTOCOL_NAME_KWP_ON_CAN_DIAGNOSIS));
                TransferJobSequencesToModel(importedKwpProto.DiagnosticUnit, existingProtocol, true, sync);
            }
            else if(sync)
            {
                existingProtocol.RequestDelay = importedKwpProto.RequestDelay;
                // 16777215 is 0xFFFFFF, the largest 24-bit value. An EPK address of 0x1000000 or
                // more sets UseMemoryTypeIdentifier, and this code never resets it to false.
                if (ecu.EpkAddress > 16777215)
                {
                    existingProtocol.UseMemoryTypeIdentifier = true;
                }
            }

            // Signals are transferred on every path that did not return early, whether or not sync
            // is set.
            TransferSignals(existingProtocol, removeUnselectedSignals, sync);
        }

        /// <summary>
        /// Finds the kwp on can signal in model.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="oldSignalList">The old signal list.</param>
        /// <param name="isArraySignal">if set to <c>true</c> [is array signal].</param>
        /// <returns></returns>
        private static ISignal FindKwpOnCanSignalInModel(IImportDialogSignal signal, IDictionary<string, List<ISignal>> oldSignalList, out bool isArraySignal)
        {
            // isArraySignal stays false when the key is unknown or none of the matching signals
            // has an array index above zero.
            isArraySignal = false;
            string key = signal.SignalKey;
            if (!oldSignalList.TryGetValue(key, out List<ISignal> signals))
            {
                //Signal is new
                return null;
            }
            //Get all signals with matching key
            List<ISignal> kwpSignals = new List<ISignal>();
            ISignal foundSignal = null;
            // Example: the key list [kwpA index 0, kwpB index 2, canC] returns kwpA, sets
            // isArraySignal to true, and leaves [canC] under the key. Every KWP-on-CAN signal is
            // consumed, not just the one returned.
            foreach (ISignal modelSignal in signals)
            {
                IKwpOnCanSignal kwpSignal = modelSignal as IKwpOnCanSignal;
                if (kwpSignal != null)
                {
                    kwpSignals.Add(kwpSignal);
                    if (foundSignal == null)
                    {
                        foundSignal = modelSignal;
                    }
                    //Check, if at least one array index is greater than zero
                    if (kwpSignal.ArrayIndex > 0)
                    {
                        isArraySignal = true;
                    }
                }
            }
            // Removal happens in a separate loop because removing from signals inside the foreach
            // above would invalidate its enumerator.
            foreach (ISignal foundSig in kwpSignals)
            {
                signals.Remove(foundSig);
            }
            //remove from dictionary if empty
            if (signals.Count < 1)
            {
                // Dropping empty keys lets callers treat any key still present as holding
                // unmatched old signals.
                oldSignalList.Remove(key);
            }
            return foundSignal;
        }

        /// <summary>
        /// Sets the version of the LIN protocol
        /// </summary>
        /// <param name="proto">The proto.</param>
        /// <param name="version">The version.</param>
        private void SetLinProtocolVersion(ILinProtocol proto, double version)
        {
            // A version of 0 or less is ignored. Any exception from the setter becomes a non-fatal
            // warning and leaves the previous version in place. The version is formatted with the
            // invariant culture, so the message always uses a decimal point.
            if (version > 0.0)
            {
                try
                {
                    proto.Version = version;
                }
                catch
                {
                    string msg = string.Format(Resources.WARNING_UNSUPPORTED_LIN_PROTOCOL_VERSION, version.ToString(CultureInfo.InvariantCulture));
                    FireErrorMessage(msg, MessageType.Warning, false);
                }
            }
        }

        /// <summary>
        /// The ECU's LIN protocol, or null.
        /// </summary>
        private static ILinProtocol GetExistingLinProtocol(IEcu ecu)
        {
            foreach (IProtocol proto in ecu.Protocols)
            {
                // Returns the first LIN protocol found in the ECU's protocol list.
                if (proto is ILinProtocol linProtocol) return linProtocol;
            }

            return null;
        }

        /// <summary>
        /// Transfers the lin protocol to model.
        /// </summary>
        /// <param name="importedLinProto">The imported lin proto.</param>
        /// <param name="ecu">The ecu.</param>
        /// <param name="removeUnselectedSignals">if set to <c>true</c> [remove unselected signals].</param>
        /// <param name="sync">if set to <c>true</c> [synchronize].</param>
        protected void TransferLinProtocolToModel(ILinProtocol importedLinProto, IEcu ecu, bool removeUnselectedSignals, bool sync)
        {
            ILinProtocol existingProtocol = GetExistingLinProtocol(ecu);

            //Check if at least on signal has been selected
            bool hasSelectedSignal = false;
            // The break on the outer loop stops the search across all messages as soon as one
            // selected signal is found.
            foreach (ICanMessage message in importedLinProto.CanMessageList)
            {
                foreach (ISignal signal in message.GetSignalList())
                {
                    if (((IImportDialogSignal)signal).Selected)
                    {
                        hasSelectedSignal = true;
                        break;
                    }
                }
                if (hasSelectedSignal)
                {
                    break;
                }
            }
            // Same rule as for KWP-on-CAN: with no selected signal, an existing LIN protocol is
            // removed only when removeUnselectedSignals is true, and the method returns.
            if (!hasSelectedSignal)
            {
                if (existingProtocol != null)
                {
                    if (removeUnselectedSignals)
                    {
                        ecu.RemoveProtocol(existingProtocol);
                    }
                }
                return;
            }

            if (existingProtocol == null)
            {
                // The new protocol gets an empty CAN message list, a name, a version and a
                // schedule table before it is added to the ECU. sync is then forced to true, so
                // the block below also applies the baudrate.
                existingProtocol = Factory.CreateLinProtocol(ecu);
                if (existingProtocol == null)
                {
                    throw new ApplicationException(String.Format(Resources.ERROR_PROTOCOL_CREATION_FAILED, Resources.PROTOCOL_NAME_LIN));
                }

                existingProtocol.AddCanMsgList(Factory.CreateCanMessageList());
                SetProtocolName(existingProtocol, ecu.A2LFile);

                SetLinProtocolVersion(existingProtocol, importedLinProto.Version);

                existingProtocol.ScheduleTableName = importedLinProto.ScheduleTableName;
                ecu.AddProtocol(existingProtocol);
                sync = true;
            }


            if (sync)
            {
                if (importedLinProto.Baudrate > 0)
                {
                    // A baudrate the protocol rejects throws from the setter. That becomes a
                    // warning and the existing baudrate is kept.
                    try
                    {
                        existingProtocol.Baudrate = importedLinProto.Baudrate;
                    }
                    catch
                    {
                        string msg = string.Format(Resources.WARNING_CONNECTOR_UNSUPPORTED_BAUDRATE, importedLinProto.Baudrate);
                        FireErrorMessage(msg, MessageType.Warning, false);
                    }
                }

                SetLinProtocolVersion(existingProtocol, importedLinProto.Version);

                existingProtocol.ScheduleTableName = importedLinProto.ScheduleTableName;
            }

            ProtocolTypes protocolType = ProtocolInterface2ProtocolType(existingProtocol);
            // When supportedSampleRates holds entries, the rates for this protocol type are used.
            // Otherwise a single range from 1e-6 to 1e9 applies. The field is set before the
            // message loop runs.
            supportedProtocolSampleRates = supportedSampleRates.Count > 0 ? supportedSampleRates[protocolType] : new List<DoubleValueRange> {new DoubleValueRange(1e-6, 1e9)};
            SetProgressStatus(String.Format(Resources.MESSAGE_PROGRESS_PROTOCOL, Resources.PROTOCOL_NAME_LIN));

            //Prepare array for message lengths with a maximum size of 64 bytes.
            existingProtocol.MessageLengths = new byte[64];

            // Old messages are grouped by name because several messages can share a name. The
            // per-message transfer receives this dictionary.
            Dictionary<string, List<ICanMessage>> oldMessages = new Dictionary<string, List<ICanMessage>>();
            foreach (ICanMessage oldMessage in existingProtocol.CanMessageList)
            {
                if (oldMessages.ContainsKey(oldMessage.Name))
                {
                    oldMessages[oldMessage.Name].Add(oldMessage);
                }
                else
                {
                    oldMessages.Add(oldMessage.Name, new List<ICanMessage> {oldMessage});
                }
            }

            // Every imported message is compared by reference and then by name against all the
            // others, which is quadratic in the message count. duplicateName is true when another
            // imported message has the same name.
            foreach (ICanMessage importedMessage in importedLinProto.CanMessageList)
            {
                bool duplicateName = false;
                foreach (ICanMessage newMsg in importedLinProto.CanMessageList)
                {
                    if (newMsg != importedMessage)
                    {
                        if (newMsg.Name.Equals(importedMessage.Name))
                        {
                            duplicateName = true;
                            break;
                        }
                    }
                }
                TransferCanMessageToModel(importedMessage, existingProtocol, removeUnselectedSignals, oldMessages, sync, duplicateName);

                // Only IDs 0 through 62 are written into the fresh 64-byte array. For example,
                // CanID 5 with Length 8 sets MessageLengths[5] to 8. Because the array is replaced
                // on every call, lengths from earlier imports are cleared.
                int id = (int) importedMessage.CanID;
                if (id >= 0 && id < 63)
                {
                    existingProtocol.MessageLengths[id] = (byte) importedMessage.Length;
                }

                // The progress advances one step per imported message.
                PerformStep();
            }

            // Entries still in oldMessages after the loop are handed to HandleMissingMessages
            // together with the protocol's current message list.
            if (oldMessages.Count > 0)
            {
                HandleMissingMessages(oldMessages, removeUnselectedSignals, existingProtocol.CanMessageList);
            }
        }


        /// <summary>
        /// Finds the lin signal in model.
        /// </summary>
        /// <param name="signal">The signal.</param>
        /// <param name="oldSignalList">The old signal list.</param>
        /// <param name="syncByNameOnly">if set to <c>true</c> [synchronize by name only].</param>
        /// <param name="duplicateName"></param>
        /// <returns></returns>
        private static ISignal FindLinSignalInModel(IImportDialogSignal signal, IDictionary<string, List<ISignal>> oldSignalList, bool syncByNameOnly, bool duplicateName)
        {
            string key = signal.SignalKey;
            if (!oldSignalList.TryGetValue(key, out List<ISignal> signals))
            {
                //Signal is new
                return null;
            }
            // An empty list returns null and keeps the key. Such a key is removed only by a later
            // call that reaches the removal at the end.
            if (signals.Count < 1)
            {
                return null;
            }

            //Get all signals with matching key
            List<ICanDBSignal> lincanSignals = new List<ICanDBSignal>();
            foreach (ISignal modelSignal in signals)
            {
                // Candidates are CAN database signals whose parent's parent's parent is a LIN
                // protocol. The whole Parent chain must therefore be non-null.
                if (modelSignal is ICanDBSignal canSignal && canSignal.Parent.Parent.Parent is ILinProtocol)
                {
                    lincanSignals.Add(canSignal);
                }
            }

            // FindSignal picks the match among the candidates. Its out value is not used here.
            ISignal foundSignal = FindSignal(lincanSignals, signal, syncByNameOnly, duplicateName, out _);

            // With syncByNameOnly the match stays in the list and can be matched again by another
            // imported signal. Otherwise it is consumed so that only unmatched signals remain.
            if (!syncByNameOnly && foundSignal != null)
            {
                signals.Remove(foundSignal);
            }
            //remove from dictionary if empty
            if (signals.Count < 1)
            {
                oldSignalList.Remove(key);
            }
            return foundSignal;
        }

        /// <summary>
        /// Transfers the some ip transport layer to model.
        /// </summary>
        /// <param name="importedLayer">The imported layer.</param>
        /// <param name="someIpProto">The some ip proto.</param>
        /// <param name="removeUnselectedSignals">if set to <c>true</c> [remove unselected signals].</param>
        /// <param name="sync">if set to <c>true</c> [synchronize].</param>
        private void TransferSomeIpTransportLayerToModel(ISomeIpTransportLayer importedLayer, ISomeIpProtocol someIpProto, bool removeUnselectedSignals, bool sync)
        {
            ISomeIpTransportLayer targetLayer = FindMatchingTransportLayerInModel(someIpProto, importedLayer);
            // Layers and messages are removed only when missingSignalHandling is
            // RemoveMissingSignals and removeUnselectedSignals is true.
            bool removeLayerIfEmpty = missingSignalHandling == MissingSignalHandling.RemoveMissingSignals;
            if (targetLayer != null)
            {
                // An imported layer without children is never transferred. The existing layer is
                // removed under the removal rule above, and the method returns either way.
                if (importedLayer.GetChildCount() < 1)
                {
                    if (removeUnselectedSignals && removeLayerIfEmpty)
                    {
                        //empty PDU Layers should be removed by default
                        someIpProto.RemoveSomeIpTransportLayer(targetLayer);
                    }
                    return;
                }
                if (removeUnselectedSignals && removeLayerIfEmpty)
                {
                    bool removeLayer = true;
                    // The layer counts as empty when no imported message has an active signal.
                    foreach (ISomeIpMessage falMessage in importedLayer.SomeIpMessageList)
                    {
                        if (falMessage.GetActiveSignalList().Count > 0)
                        {
                            removeLayer = false;
                            break;
                        }
                    }
                    if (removeLayer)
                    {
                        //empty PDU Layers should be removed by default
                        someIpProto.RemoveSomeIpTransportLayer(targetLayer);
                    }
                }
            }
            else
            {
                //Layer not existing in model
                targetLayer = CreateSomeIpTransportLayer(someIpProto, importedLayer);
                // When the layer cannot be created, the import of this layer is skipped silently.
                if (targetLayer == null)
                {
                    return;
                }
                // A new layer forces sync so that all of its properties are synchronized from the
                // import.
                sync = true;
            }

            //synchronize properties
            if (sync)
            {
                SyncSomeIpTransportLayerProperties(targetLayer, importedLayer);
            }

            // Existing messages are grouped by name. The message transfer receives this
            // dictionary, and entries left in it after the loop are treated as missing.
            Dictionary<string, List<ISomeIpMessage>> oldMessages = new Dictionary<string, List<ISomeIpMessage>>();
            if (targetLayer.SomeIpMessageList != null)
            {
                foreach (ISomeIpMessage oldMessage in targetLayer.SomeIpMessageList)
                {
                    if (oldMessages.ContainsKey(oldMessage.Name))
                    {
                        oldMessages[oldMessage.Name].Add(oldMessage);
                    }
                    else
                    {
                        oldMessages.Add(oldMessage.Name, new List<ISomeIpMessage> {oldMessage});
                    }
                }
            }

            foreach (ISomeIpMessage importedMessage in importedLayer.SomeIpMessageList)
            {
                TransferSomeIpMessageToModel(importedMessage, targetLayer, removeUnselectedSignals, oldMessages, sync);
            }

            // Handle remaining messages from oldMessages according to the missing signal handling.
            foreach (KeyValuePair<string, List<ISomeIpMessage>> missingMessage in oldMessages)
            {
                // Each group of same-named leftover messages is processed according to the
                // configured handling.
                switch (missingSignalHandling)
                {
                    case MissingSignalHandling.RemoveMissingSignals:
                        //There is no indicator whether a UDP or TCP message is given. Therefor, we need to iterate the signals
                        foreach (ISomeIpMessage oldMessage in missingMessage.Value)
                        {
                            bool keepLayer = false;
                            // In the removal mode, inactive signals are removed and active ones
                            // are kept. A message that ends up with no active signal is removed
                            // from the layer.
                            foreach (ISomeIpSignal oldSignal in oldMessage.GetSignalList())
                            {
                                if (oldSignal.Active)
                                {
                                    keepLayer = true;
                                }
                                else
                                {
                                    oldMessage.RemoveSignal(oldSignal);
                                }
                            }

                            if (keepLayer == false)
                            {
                                //empty PDU Layers should be removed by default
                                targetLayer.RemoveSomeIpMsg(oldMessage);
                            }
                        }

                        break;

                    case MissingSignalHandling.DisableMissingSignals:
                        // Missing messages are deactivated signal by signal only when
                        // removeUnselectedSignals is false. When it is true, this mode leaves them
                        // unchanged. The messages themselves always stay.
                        if (!removeUnselectedSignals)
                        {
                            foreach (ISomeIpMessage oldMessage in missingMessage.Value)
                            {
                                foreach (ISomeIpSignal oldSignal in oldMessage.GetSignalList())
                                {
                                    oldSignal.Active = false;
                                }
                            }
                        }
                        break;

                    case MissingSignalHandling.KeepSignals:
                        // KeepSignals leaves missing messages untouched unless removal is requested; then
                        // it trims them the same way as RemoveMissingSignals.
                        if (removeUnselectedSignals)
                        {
                            // Same trimming as the removal mode: inactive signals are dropped, and
                            // a message without any active signal is removed from the layer.
                            foreach (ISomeIpMessage oldMessage in missingMessage.Value)
                            {
                                bool keepLayer = false;
                                foreach (ISomeIpSignal oldSignal in oldMessage.GetSignalList())
                                {
                                    if (oldSignal.Active)
                                    {
                                        keepLayer = true;
                                    }
                                    else
                                    {
                                        oldMessage.RemoveSignal(oldSignal);
                                    }
                                }
                                if (keepLayer == false)
                                {
                                    //empty PDU Layers should be removed by default
                                    targetLayer.RemoveSomeIpMsg(oldMessage);
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Finds the matching transport layer in model.
        /// </summary>
        /// <param name="someIpProto">The some ip proto.</param>
        /// <param name="importedLayer">The imported layer.</param>
        /// <returns></returns>
        private ISomeIpTransportLayer FindMatchingTransportLayerInModel(ISomeIpProtocol someIpProto, ISomeIpTransportLayer importedLayer)
        {
            // A null layer list means the protocol has no layers yet, so the caller creates a new
            // one.
            if (someIpProto.SomeIpTransportLayerList == null)
            {
                //there are no layers existing
                return null;
            }

            // OfType skips entries of the list that are not transport layers before the list is
            // searched.
            List<ISomeIpTransportLayer> layers = (from layer in someIpProto.SomeIpTransportLayerList.OfType<ISomeIpTransportLayer>() select layer).ToList();

            return FindMatchingTransportLayerInLayerList(layers, importedLayer);
        }

        /// <summary>
        /// Finds the matching transport layer in a list of already known ISomeIpTransportLayers
        /// </summary>
        /// <param name="layers">List of ISomeIpTransportLayers which are to be checked for matches against importedLayer</param>
        /// <param name="importedLayer">The imported ISomeIpTransportLayer</param>
        /// <returns></returns>
        private ISomeIpTransportLayer FindMatchingTransportLayerInLayerList(List<ISomeIpTransportLayer> layers, ISomeIpTransportLayer importedLayer)
        {
            if (layers.Count < 1)
            {
                return null;
            }

            // Candidates must match on port number, transport layer type and address type all at
            // once.
            List<ISomeIpTransportLayer> matches = layers.FindAll(o => o.PortNumber == importedLayer.PortNumber && o.TransportLayerType == importedLayer.TransportLayerType && o.AddressType == importedLayer.AddressType);
            if (matches.Count < 1)
            {
                return null;
            }

            List<ISomeIpTransportLayer> addrMatch;
            // Any address type other than IP4 is treated as IPv6, and both layers are cast to the
            // V6 interface for the comparison.
            if (importedLayer.AddressType == EthernetAddressType.IP4)
            {
                addrMatch = matches.FindAll(o => ((ISomeIpV4TransportLayer)o).Ip4Address == ((ISomeIpV4TransportLayer)importedLayer).Ip4Address);
            }
            else
            {
                addrMatch = matches.FindAll(o => ((ISomeIpV6TransportLayer)o).Ip6Address == ((ISomeIpV6TransportLayer)importedLayer).Ip6Address);
            }

            // When several layers share port, type and address, the first one in list order is
            // returned.
            return addrMatch.Count > 0 ? addrMatch[0] : null;
        }
    }
}
