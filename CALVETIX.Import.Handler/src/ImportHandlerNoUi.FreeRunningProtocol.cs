/*
 * Copies an imported free-running CAN protocol into an ECU's model: protocol settings, CAN
 * messages and their CAN database signals, including multiplexer values and data filters.
 * TransferFreeRunningProtocolToModel is the entry point. It finds or creates the ECU's
 * free-running protocol and copies bus timing and CAN FD settings when syncing. It then hands each
 * imported message to TransferCanMessageToModel and finally calls HandleMissingMessages. Helpers
 * that create model objects through Factory attach them to their parent before naming them, and
 * setter failures are reported as warnings through FireErrorMessage instead of stopping the
 * import. They share instance fields such as signalIndex and supportsEventSignals, and the entry
 * point assigns supportedProtocolSampleRates before any message is transferred.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;

using CALVETIX.Import.Handler.Properties;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress 
    {
        /// <summary>
        /// Creates an empty model message for an imported one and appends it to the protocol's
        /// message list, creating that list if the protocol has none yet. Only the name is copied
        /// here; ID, mask, length and the other properties are copied by SyncCanMessageProperties.
        /// Returns null when the imported length is below 1, so callers must handle a null result.
        /// </summary>
        protected ICanMessage CreateCanMessage(ICanMsgBasedProtocol freeRunningProto, ICanMessage importedCanMessage)
        {
            // CAN 0 is not supported
            if (importedCanMessage.Length < 1)
            {
                // Nothing has been added to the protocol at this point, so a rejected message
                // leaves no trace in the model.
                return null;
            }

            ICanMessage canMessage = Factory.CreateCanMessage();
            if (freeRunningProto.CanMessageList == null)
            {
                freeRunningProto.AddCanMsgList(Factory.CreateCanMessageList());
            }
            // The message is attached before its name is set, so if the name setter throws below,
            // the message stays in the list under whatever default name the factory gave it.
            freeRunningProto.CanMessageList.AddCanMsg(canMessage);

            try
            {
                canMessage.Name = importedCanMessage.Name;
            }
            catch (Exception ex)
            {
                // The warning reports both the requested name and the name the message actually
                // kept, and the import continues.
                string sMessage = String.Format(Resources.WARNING_UNABLE_TO_SET_MESSAGE_NAME, importedCanMessage.Name, canMessage.Name, ex.Message);
                FireErrorMessage(sMessage, MessageType.Warning, false);
            }    

            return canMessage;
        }

        /// <summary>
        /// Copies ID, mask, length, sender and FD flag from the imported message to the model
        /// message. For pairs that both implement ICanMessageImporter it also copies comment, cycle
        /// time and cyclic flag. For J1939 protocols it first rewrites the imported message's CanID
        /// in place, so the caller's imported object changes too. Returns true only when the two
        /// cyclic flags differed before the copy.
        /// </summary>
        protected bool SyncCanMessageProperties(ICanMsgBasedProtocol freeRunningProto, ICanMessage canMessage, ICanMessage importedCanMessage)
        {
            bool updateOnReceptionPeriodValue = false;

            // J1939 protocol
            IFreeRunningProtocol fr = freeRunningProto as IFreeRunningProtocol;
            // The J1939 adjustments apply only when the target protocol is a free-running protocol
            // flagged as J1939; other CAN-message protocols take the ID unchanged.
            if (fr != null && fr.IsJ1939)
            {
                // if PGN is not included in CAN ID --> enable wildcard bit for source address
                if ((importedCanMessage.CanID & 0xFF) == 0xFE ||
                    (importedCanMessage.CanID & 0xFF) == 0xFF)
                {
                    if ((importedCanMessage.CanMask & 0xFF) == 0x00)
                    {
                        // Clears the low byte only when the mask also ignores it. For example,
                        // CanID 0x18FEF1FE with a mask low byte of 0x00 becomes 0x18FEF100, while
                        // a nonzero mask low byte keeps the ID as it is.
                        importedCanMessage.CanID &= 0xFFFFFF00;
                    }
                }

                // enable wildcard bit for destination address as default, except for proprietary PTP Messages
                if ((importedCanMessage.CanMask & 0xFF00) == 0x00)
                {
                    // Sets bits 8 to 15 whenever the mask ignores all of them. Continuing the
                    // example, 0x18FEF100 becomes 0x18FEFF00; a mask with any of those bits set
                    // leaves that byte alone.
                    importedCanMessage.CanID |= 0x0000FF00;
                }
            }

            // These five properties are copied unconditionally, overwriting whatever the model
            // message held.
            canMessage.CanID = importedCanMessage.CanID;
            canMessage.CanMask = importedCanMessage.CanMask;
            canMessage.Length = importedCanMessage.Length;
            canMessage.Sender = importedCanMessage.Sender;
            canMessage.IsFd = importedCanMessage.IsFd;

            if (canMessage is ICanMessageImporter && importedCanMessage is ICanMessageImporter)
            {
                var cm = canMessage as ICanMessageImporter;
                var cmi = importedCanMessage as ICanMessageImporter;
                cm.Comment = cmi.Comment;
                // A cycle time of zero or less counts as not given and keeps the model message's
                // existing value.
                if (cmi.CycleTime > 0)
                {
                    cm.CycleTime = cmi.CycleTime;
                }
                // Compared before the assignment below, because after it the two flags are always
                // equal.
                if (cm.Cyclic != cmi.Cyclic)
                {
                    updateOnReceptionPeriodValue = true;
                }
                cm.Cyclic = cmi.Cyclic;
            }

            return updateOnReceptionPeriodValue;
        }

        /// <summary>
        /// Treats two signals as the same when their SignalKey matches exactly (ordinal,
        /// case-sensitive) and their multiplexer type matches. Multiplexed signals must also carry
        /// identical data filters. A null filter list counts as empty, so a signal with null
        /// filters equals one with zero filters. sig1, sig2 and sig1.SignalKey must be non-null.
        /// </summary>
        public static bool CompareCanDbSignals(ICanDBSignal sig1, ICanDBSignal sig2)
        {
            if (!sig1.SignalKey.Equals(sig2.SignalKey, StringComparison.Ordinal))
            {
                return false;
            }

            if (sig1.MultiplexerType != sig2.MultiplexerType)
            {
                return false;
            }

            // Signals that are not MultiplexedSignal are decided by key and type alone; filters
            // are compared only for multiplexed signals.
            if (sig1.MultiplexerType != MultiplexerType.MultiplexedSignal)
            {
                return true;
            }

            int df1c = sig1.DataFilters != null ? sig1.DataFilters.Count : 0;
            int df2c = sig2.DataFilters != null ? sig2.DataFilters.Count : 0;

            if (df1c != df2c)
            {
                return false;
            }

            // Filters are compared by position, not as sets: [A, B] against [B, A] is unequal even
            // though the entries are the same.
            for (int dfx = 0; dfx < df1c; dfx++)
            {
                if (sig1.DataFilters[dfx].FilterIndex != sig2.DataFilters[dfx].FilterIndex)
                {
                    return false;
                }
                if (sig1.DataFilters[dfx].FilterMask != sig2.DataFilters[dfx].FilterMask)
                {
                    return false;
                }
                if (sig1.DataFilters[dfx].FilterValue != sig2.DataFilters[dfx].FilterValue)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates or updates a signal under a CAN message. When destSignal is null, a new signal
        /// is created, added to the message, named, activated and given its cyclic flag and sample
        /// rate, and sync is forced to true so that all properties are copied. When sync is true,
        /// the full property set is replaced from the imported signal, including multiplexer data
        /// and data filters. When it is false, at most the cyclic flag and sample rate are
        /// refreshed.
        /// </summary>
        private void TransferCanDbSignalToModel(ImportedCanDbSignal importedSignal, ICanMessage canMessage, ICanDBSignal destSignal, bool sync)
        {
            if (destSignal == null)
            {
                destSignal = Factory.CreateCanDBSignal();
                // Added before naming, so a signal whose name cannot be set still belongs to the
                // message.
                canMessage.AddSignal(destSignal);

                try
                {
                    destSignal.Name = importedSignal.Name;
                }
                catch (Exception ex)
                {
                    // Fallback naming appends a number to the signal's current name. It starts at
                    // signalIndex and counts up until the setter accepts a name or 100 attempts
                    // fail. For example, with signalIndex 7 it tries name+"7", then name+"8". On
                    // success signalIndex grows by one, so later fallbacks start from a new
                    // number. If all 100 attempts throw, the signal keeps its previous name.
                    int i = 0;
                    string n = destSignal.Name + (signalIndex + i).ToString();
                    bool x = true;
                    while (x && i < 100)
                    {
                        try
                        {
                            destSignal.Name = n;
                            x = false;
                            signalIndex++;
                        }
                        catch
                        {
                            i++;
                            n = destSignal.Name + (signalIndex + i).ToString();
                        }
                    }
                    // The warning shows the imported name and whichever name the signal ended up
                    // with.
                    string message = String.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, importedSignal.Name, destSignal.Name, ex.Message);
                    FireErrorMessage(message, MessageType.Warning, false);
                }
                try
                {
                    destSignal.Active = true;
                }
                catch (Exception ex)
                {
                    string message = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, ex.Message);
                    FireErrorMessage(message, MessageType.Warning, false);
                }
                // The cyclic flag is copied only where the target supports event signals;
                // otherwise the new signal keeps its factory default.
                if (supportsEventSignals)
                {
                    destSignal.Cyclic = importedSignal.Cyclic;
                }

               // Only a positive imported rate is applied; zero or below leaves the new signal's
               // default rate in place.
               if (importedSignal.SamplingRate > 0)
               {
                    SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate);
               }

                // sync is a by-value parameter, so forcing it affects only this call: a freshly
                // created signal always receives the full property copy below.
                sync = true;
            }

            var cm = canMessage as ICanMessageImporter;
            // Without a full sync, the cyclic flag is refreshed only when the message is an
            // ICanMessageImporter and event signals are supported.
            if (!sync && cm != null && supportsEventSignals)
            {
                destSignal.Cyclic = importedSignal.Cyclic;
            }

            // The sample rate applies only to cyclic signals; an event-driven signal with a
            // positive imported rate is not changed here.
            if (importedSignal.SamplingRate > 0 && destSignal.Cyclic)
            {
                SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate);
            }

            if (sync)
            {
                TransferSignalPropertiesToModel(importedSignal, destSignal);
                destSignal.CanID = importedSignal.CanID;
                // Falls back to the signal name when the imported display identifier is null or
                // empty.
                destSignal.DisplayIdentifier = string.IsNullOrEmpty(importedSignal.DisplayIdentifier) ? importedSignal.Name : importedSignal.DisplayIdentifier;
                destSignal.SignalKey = importedSignal.SignalKey;
                if (importedSignal.MultiplexerType == MultiplexerType.MultiplexedSignal)
                {
                    // The warning cites the count and the first value, but all values are still
                    // transferred below.
                    if (!supportsMultipleMultiplexerValuesPerSignal && importedSignal.MultiplexerValues.Count > 1)
                    {
						string message = String.Format(Resources.WARNING_MULTIPLE_MULTIPLEXER, importedSignal.MultiplexerValues.Count, destSignal.Name, importedSignal.MultiplexerValues[0]);
                        FireErrorMessage(message, MessageType.Warning, false);
                    }
                    destSignal.MultiplexerSignalKey = importedSignal.MultiplexerSignalKey;
                    destSignal.MultiplexerBitCount = importedSignal.MultiplexerBitCount;
                    destSignal.MultiplexerStartBit = importedSignal.MultiplexerStartBit;
                    destSignal.MultiplexerByteOrder = importedSignal.MultiplexerByteOrder;

                    // Replaces the signal's multiplexer values with the imported list rather than
                    // merging them.
                    TransferMultiplexerValues(destSignal, importedSignal.MultiplexerValues);
                }

                // transfer filters
                if (destSignal.DataFilters != null)
                {
                    // Existing filters are first copied into a separate list so that removal does
                    // not change the collection being enumerated. The model's filters are then
                    // rebuilt from the imported ones, replacing rather than merging.
                    var filters = new List<IDataFilter>();
                    foreach (IDataFilter existingFilter in destSignal.DataFilters)
                    {
                        filters.Add(existingFilter);
                    }

                    foreach (IDataFilter deleteFilter in filters)
                    {
                        destSignal.RemoveDataFilter(deleteFilter);
                    }
                }
                // New filter objects come from Factory; only index, mask and value are copied from
                // each imported filter.
                if (importedSignal.DataFilters != null)
                {
                    foreach (var newFilter in importedSignal.DataFilters)
                    {
                        var addFilter = Factory.CreateDataFilter();
                        addFilter.FilterIndex = newFilter.FilterIndex;
                        addFilter.FilterMask = newFilter.FilterMask;
                        addFilter.FilterValue = newFilter.FilterValue;
                        destSignal.AddDataFilter(addFilter);
                    }
                }

                // Multiplexer key, bit count, start bit and byte order are written only for
                // multiplexed signals, but the type itself is written for every signal.
                destSignal.MultiplexerType = importedSignal.MultiplexerType;
                destSignal.UpdateBitPosition = importedSignal.UpdateBitPosition;
                destSignal.SendConditions = importedSignal.SendConditions;
            }
        }

        /// <summary>
        /// Clears all existing multiplexer values and then adds each new value in list order; an
        /// empty newValues list leaves the signal with none.
        /// </summary>
        private void TransferMultiplexerValues(IImportedMultiplexedSignal destSignal, IList<uint> newValues)
        {
            // The loop removes entries from MultiplexerValues, so it enumerates a copy of it.
            foreach (uint existingValue in new List<uint>(destSignal.MultiplexerValues))
            {
                destSignal.RemoveMultiplexerValue(existingValue);
            }

            // Values are added one by one in the imported order; duplicates in newValues are
            // passed on as they are.
            foreach (uint newValue in newValues)
            {
                destSignal.AddMultiplexerValue(newValue);
            }
        }

        /// <summary>
        /// Same transfer as the CAN-message overload, but for a signal inside a PDU: new signals
        /// come from CreateCanDBDynamicPDUSignal and are added to the PDU. In this overload, a new
        /// signal's sample rate is set only by the shared cyclic check below. The cyclic refresh
        /// without sync depends on the PDU being an IImportedPdu, and SendConditions is not copied.
        /// </summary>
        private void TransferCanDbSignalToModel(ImportedCanDbSignal importedSignal, IPdu pdu, ICanDBSignal destSignal, bool sync)
        {
            if (destSignal == null)
            {
                destSignal = Factory.CreateCanDBDynamicPDUSignal();
                pdu.AddSignal(destSignal);

                try
                {
                    destSignal.Name = importedSignal.Name;
                }
                catch (Exception ex)
                {
                    // Same numbered fallback as in the message overload, so both overloads draw
                    // suffix numbers from the one signalIndex counter.
                    int i = 0;
                    string n = destSignal.Name + (signalIndex + i).ToString();
                    bool x = true;
                    while (x && i < 100)
                    {
                        try
                        {
                            destSignal.Name = n;
                            x = false;
                            signalIndex++;
                        }
                        catch
                        {
                            i++;
                            n = destSignal.Name + (signalIndex + i).ToString();
                        }
                    }
                    string message = String.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, importedSignal.Name, destSignal.Name, ex.Message);
                    FireErrorMessage(message, MessageType.Warning, false);
                }
                try
                {
                    destSignal.Active = true;
                }
                catch (Exception ex)
                {
                    string message = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, ex.Message);
                    FireErrorMessage(message, MessageType.Warning, false);
                }
                if (supportsEventSignals)
                {
                    destSignal.Cyclic = importedSignal.Cyclic;
                }

                // As in the other overload, forcing sync gives the new PDU signal the full
                // property copy in the block below.
                sync = true;
            }

            var cm = pdu as IImportedPdu;
            if (!sync && cm != null && supportsEventSignals)
            {
                destSignal.Cyclic = importedSignal.Cyclic;
            }

            if (importedSignal.SamplingRate > 0 && destSignal.Cyclic)
            {
                SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate);
            }

            if (sync)
            {
                TransferSignalPropertiesToModel(importedSignal, destSignal);
                destSignal.CanID = importedSignal.CanID;
                destSignal.DisplayIdentifier = string.IsNullOrEmpty(importedSignal.DisplayIdentifier) ? importedSignal.Name : importedSignal.DisplayIdentifier;
                destSignal.SignalKey = importedSignal.SignalKey;
                if (importedSignal.MultiplexerType == MultiplexerType.MultiplexedSignal)
                {
                    if (!supportsMultipleMultiplexerValuesPerSignal && importedSignal.MultiplexerValues.Count > 1)
                    {
                        string message = String.Format(Resources.WARNING_MULTIPLE_MULTIPLEXER, importedSignal.MultiplexerValues.Count, destSignal.Name, importedSignal.MultiplexerValues[0]);
                        FireErrorMessage(message, MessageType.Warning, false);
                    }
                    destSignal.MultiplexerSignalKey = importedSignal.MultiplexerSignalKey;
                    destSignal.MultiplexerBitCount = importedSignal.MultiplexerBitCount;
                    destSignal.MultiplexerStartBit = importedSignal.MultiplexerStartBit;
                    destSignal.MultiplexerByteOrder = importedSignal.MultiplexerByteOrder;

                    TransferMultiplexerValues(destSignal, importedSignal.MultiplexerValues);
                }

                // transfer filters
                if (destSignal.DataFilters != null)
                {
                    var filters = new List<IDataFilter>();
                    foreach (IDataFilter existingFilter in destSignal.DataFilters)
                    {
                        filters.Add(existingFilter);
                    }

                    foreach (IDataFilter deleteFilter in filters)
                    {
                        destSignal.RemoveDataFilter(deleteFilter);
                    }
                }
                if (importedSignal.DataFilters != null)
                {
                    foreach (var newFilter in importedSignal.DataFilters)
                    {
                        var addFilter = Factory.CreateDataFilter();
                        addFilter.FilterIndex = newFilter.FilterIndex;
                        addFilter.FilterMask = newFilter.FilterMask;
                        addFilter.FilterValue = newFilter.FilterValue;
                        destSignal.AddDataFilter(addFilter);
                    }
                }

                destSignal.MultiplexerType = importedSignal.MultiplexerType;
                destSignal.UpdateBitPosition = importedSignal.UpdateBitPosition;
            }
        }

        /// <summary>
        /// Entry point for one ECU. It finds the ECU's first free-running protocol. If no imported
        /// signal is selected, it may remove that protocol and stops. Otherwise it creates the
        /// protocol when missing (forcing sync), copies bus settings when syncing, sets the
        /// sample-rate ranges, groups existing messages by name and passes each imported message to
        /// TransferCanMessageToModel. The imported protocol must be an ICanMsgBasedProtocol and
        /// every imported signal an IImportDialogSignal, or the casts throw.
        /// </summary>
        protected void TransferFreeRunningProtocolToModel(IFreeRunningProtocol importedFreeRunningProto, IEcu ecu, bool removeUnselectedSignals, bool sync)
        {
            IFreeRunningProtocol freeRunningProto = null;

            // Only the first protocol implementing IFreeRunningProtocol is used; any further ones
            // on the ECU are ignored.
            if (ecu.Protocols != null)
            {
                foreach (IProtocol p in ecu.Protocols)
                {
                    if (p is IFreeRunningProtocol)
                    {
                        freeRunningProto = (IFreeRunningProtocol)p;
                        break;
                    }
                    }
                }

            // search for at least one selected signal
            bool isAtLeastOneSignalSelected = false;
            // Both loops break at the first selected signal, so the scan ends as soon as one is
            // found.
            foreach (ICanMessage message in ((ICanMsgBasedProtocol)importedFreeRunningProto).CanMessageList)
            {
                foreach (ISignal signal in message.GetSignalList())
                {
                    if (((IImportDialogSignal)signal).Selected)
                    {
                        isAtLeastOneSignalSelected = true;
                        break;
                    }
                }

                if (isAtLeastOneSignalSelected)
                {
                    break;
                }
            }

            // if no signal was selected --> remove protocol
            if (!isAtLeastOneSignalSelected)
            {
                // With nothing selected, an existing protocol is removed only when
                // removeUnselectedSignals is set; either way nothing else is transferred.
                if (freeRunningProto != null)
                {
                    if (removeUnselectedSignals)
                    {
                        ecu.RemoveProtocol(freeRunningProto);
                    }
                }

                return;
            }

            // if protocol is not available create a protocol and the related message list
            if (freeRunningProto == null)
            {
                // A newly created protocol gets an empty message list and is passed to
                // SetProtocolName with the ECU's A2LFile before it is added to the ECU.
                freeRunningProto = Factory.CreateFreeRunningProtocol(ecu);
                if (freeRunningProto == null)
                {
                    // A null result from the factory aborts the whole import with an
                    // ApplicationException rather than a warning.
                    throw new ApplicationException(String.Format(Resources.ERROR_PROTOCOL_CREATION_FAILED, Resources.PROTOCOL_NAME_FREERUNNING));
                }
                freeRunningProto.AddCanMsgList(Factory.CreateCanMessageList());
                SetProtocolName(freeRunningProto, ecu.A2LFile);
                ecu.AddProtocol(freeRunningProto);
                // A new protocol has no settings yet, so it always receives the full settings copy
                // below, whatever sync flag the caller passed.
                sync = true;
            }

            if (sync)
            {
                SetProtocolBaudrate(importedFreeRunningProto, freeRunningProto);
                // Sample point, BTL cycles and SJW follow the same rule: zero or negative imported
                // values count as not given and keep the protocol's current values. IsJ1939 below
                // is always copied.
                if (importedFreeRunningProto.SamplePoint > 0)
                {
                    freeRunningProto.SamplePoint = importedFreeRunningProto.SamplePoint;
                }
                if (importedFreeRunningProto.BtlCycles > 0)
                {
                    freeRunningProto.BtlCycles = importedFreeRunningProto.BtlCycles;
                }
                if (importedFreeRunningProto.Sjw > 0)
                {
                    freeRunningProto.Sjw = importedFreeRunningProto.Sjw;
                }
                freeRunningProto.IsJ1939 = importedFreeRunningProto.IsJ1939;

                // All CAN FD settings, including the data rate, are touched only when the bus
                // connector reports CAN FD support for free-running protocols.
                if (BusConnector.SupportsCanFD(ProtocolTypes.FreeRunning))
                {
                    if (importedFreeRunningProto.UseFd)
                    {
                        // Even when the imported protocol asks for FD, FD is enabled only if at
                        // least one imported message is an FD message; otherwise UseFd is set to
                        // false.
                        bool enableFd = false;
                        // enable FD if at least one message is defined to use FD
                        foreach (ICanMessage msg in importedFreeRunningProto.CanMessageList)
                        {
                            if (msg.IsFd)
                            {
                                enableFd = true;
                                break;
                            }
                        }

                        try
                        {
                            freeRunningProto.UseFd = enableFd;
                        }
                        catch (Exception)
                        {
                            // If setting FD fails and the protocol holds no messages, it is
                            // removed from the ECU before the exception propagates, so no empty
                            // protocol is left behind. A protocol that already holds messages
                            // stays.
                            if (freeRunningProto.CanMessageList.GetChildCount() < 1)
                            {
                                ecu.RemoveProtocol(freeRunningProto);
                            }
                            throw;
                        }
                    }
                    else
                    {
                        // disable FD
                        freeRunningProto.UseFd = false;
                    }

                    // dataratevalue from freerunning protocol
                    freeRunningProto.Datarate = importedFreeRunningProto.Datarate > 0 ? importedFreeRunningProto.Datarate : importedFreeRunningProto.Baudrate;
                    // The data rate just above falls back to the baud rate when the imported data
                    // rate is zero or less: Datarate 0 with Baudrate 500000 gives 500000. The
                    // fast-phase values below are copied only when positive.
                    if (importedFreeRunningProto.SamplePointFast > 0)
                    {
                        freeRunningProto.SamplePointFast = importedFreeRunningProto.SamplePointFast;
                    }

                    if (importedFreeRunningProto.FdSjw > 0)
                    {
                        freeRunningProto.FdSjw = importedFreeRunningProto.FdSjw;
                    }
                    if (importedFreeRunningProto.FdBtlCycles > 0)
                    {
                        freeRunningProto.FdBtlCycles = importedFreeRunningProto.FdBtlCycles;
                    }
                    if (importedFreeRunningProto.FdSyncEdge > 0)
                    {
                        freeRunningProto.FdSyncEdge = importedFreeRunningProto.FdSyncEdge;
                    }
                    if (importedFreeRunningProto.FdReceiverSamplePoint > 0)
                    {
                        freeRunningProto.FdReceiverSamplePoint = importedFreeRunningProto.FdReceiverSamplePoint;
                    }
                    if (importedFreeRunningProto.FdSenderSamplePoint > 0)
                    {
                        freeRunningProto.FdSenderSamplePoint = importedFreeRunningProto.FdSenderSamplePoint;
                    }

                    // Copied unconditionally, unlike the preceding FD values.
                    freeRunningProto.FdTransceiverDelayCompensation = importedFreeRunningProto.FdTransceiverDelayCompensation;
                }
            }

            ProtocolTypes protocolType = ProtocolInterface2ProtocolType(freeRunningProto);
            // When no per-type sample-rate table was loaded, a single range from 0.000001 to
            // 1000000000 is used; otherwise the table entry for this protocol's type is taken.
            supportedProtocolSampleRates = (supportedSampleRates.Count > 0 ? supportedSampleRates[protocolType] : (new List<DoubleValueRange>{new DoubleValueRange(0.000001, 1000000000)}));

            // Progress text is set once for the protocol, and PerformStep below advances progress
            // once per imported message.
            SetProgressStatus(String.Format(Resources.MESSAGE_PROGRESS_PROTOCOL, Resources.PROTOCOL_NAME_FREERUNNING));
            // Existing model messages are grouped by name, with a list per name so that several
            // messages sharing a name are all kept. This map is handed to each
            // TransferCanMessageToModel call and then to HandleMissingMessages.
            var currentProtocolCanMessages = new Dictionary<string, List<ICanMessage>>();
            foreach (ICanMessage message in freeRunningProto.CanMessageList)
            {
                if (currentProtocolCanMessages.ContainsKey(message.Name))
                {
                    currentProtocolCanMessages[message.Name].Add(message);
                }
                else
                {
                    currentProtocolCanMessages.Add(message.Name, new List<ICanMessage> { message });
                }
            }

            foreach (ICanMessage importedCanMessage in importedFreeRunningProto.CanMessageList)
            {
                bool hasDuplicateMessageName = false;
                // Checks the whole imported list for another message with the same name, using
                // ordinal string equality, so the work grows with the square of the number of
                // imported messages.
                foreach (ICanMessage cm in importedFreeRunningProto.CanMessageList)
                {
                    if (cm != importedCanMessage && cm.Name.Equals(importedCanMessage.Name))
                    {
                        hasDuplicateMessageName = true;
                        break;
                    }
                }
                TransferCanMessageToModel(importedCanMessage, freeRunningProto, removeUnselectedSignals, currentProtocolCanMessages, sync, hasDuplicateMessageName);
                PerformStep();
            }

            // remove handled signals and remove the CanMessage, if all signals of this message were removed.
            if (currentProtocolCanMessages.Count > 0)
            {
                HandleMissingMessages(currentProtocolCanMessages, removeUnselectedSignals, freeRunningProto.CanMessageList);
            }
        }

        /// <summary>
        /// Copies the baud rate only when the imported value is positive. If the setter rejects the
        /// value, the exception is caught, a warning naming that baud rate is raised, and the
        /// import continues.
        /// </summary>
        private void SetProtocolBaudrate(IFreeRunningProtocol importedFreeRunningProto, IFreeRunningProtocol freeRunningProto)
        {
            if (importedFreeRunningProto.Baudrate > 0)
            {
                try
                {
                    freeRunningProto.Baudrate = importedFreeRunningProto.Baudrate;
                }
                catch
                {
                    string message = String.Format(Resources.WARNING_CONNECTOR_UNSUPPORTED_BAUDRATE, importedFreeRunningProto.Baudrate);
                    FireErrorMessage(message, MessageType.Warning, false);
                }
            }
        }
    }
}
