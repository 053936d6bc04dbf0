/*
 * Merges an imported FlexRay protocol description into an ECU model.
 * TransferFlexRayProtocolToModel finds or creates the ECU's FlexRay protocol and, when syncing,
 * copies the connector timing parameters. It then picks the sample-rate ranges for the protocol
 * type and hands each imported frame to the frame transfer, together with a by-name index of the
 * frames already in the model. Entries still left in that index afterwards go to
 * HandleMissingFrames, whose behaviour depends on missingSignalHandling.
 * TransferFlexRaySignalToModel creates or updates a single signal; its sync flag, forced true
 * whenever something is newly created, decides whether the full property set is overwritten.
 * Failures when setting a signal name, the active state or the baudrate become warnings through
 * FireErrorMessage instead of aborting the import.
 */
using System;
using System.Collections.Generic;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Import.LdfImporter;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Import.CanDbImporter;
using CALVETIX.Import.ODXImporter;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Part of the ImportHandler that does not require a UI framework.
    /// </summary>
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Creates the model signal when destSignal is null, then copies imported data into it. A
        /// null destSignal forces sync to true, so a fresh signal always receives the full property
        /// set. For an existing signal with sync false, only the cyclic flag and the sample rate
        /// are refreshed. sync is a by-value parameter, so forcing it here does not change the
        /// caller's value.
        /// </summary>
        private void TransferFlexRaySignalToModel(ImportedFlexRaySignal importedSignal, IPdu pdu, IFlexRaySignal destSignal, bool sync)
        {
            if (destSignal == null)
            {
                // The new signal is added to the PDU before it is named; any exception from the
                // Name setter is handled in the catch below by trying numbered alternatives.
                destSignal = Factory.CreateFlexRayDynamicPDUSignal();
                pdu.AddSignal(destSignal);
                try
                {
                    destSignal.Name = importedSignal.Name;
                }
                catch (Exception ex)
                {
                    // Fallback names append a number to the name the signal still has after the
                    // rejected assignment. With signalIndex 7 the attempts are that name plus "7",
                    // then "8", and so on, for at most 100 tries. Only a successful attempt
                    // advances signalIndex, so the next collision starts from a higher number.
                    int n = 0;
                    string newName = destSignal.Name + (this.signalIndex + n).ToString();
                    bool retry = true;
                    while (retry && n < 100)
                    {
                        try
                        {
                            destSignal.Name = newName;
                            retry = false;
                            ++this.signalIndex;
                        }
                        catch
                        {
                            n++;
                            newName = destSignal.Name + (this.signalIndex + n).ToString();
                        }
                    }
                    // The warning is raised once after the loop, whether or not a numbered name
                    // was accepted. It reports the imported name, the name the signal ended up
                    // with and the text of the first exception.
                    string warningMessage = String.Format(Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, importedSignal.Name, destSignal.Name, ex.Message);
                    FireErrorMessage(warningMessage, MessageType.Warning, false);
                }
                try
                {
                    // A failure to activate is only reported as a warning, and the signal is still
                    // filled in below.
                    destSignal.Active = true;
                }
                catch (Exception ex)
                {
                    string warningMessage = String.Format(Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, ex.Message);
                    FireErrorMessage(warningMessage, MessageType.Warning, false);
                }
                // Cyclic is copied only when the target supports event signals; otherwise the
                // signal keeps whatever value the factory gave it.
                if (this.supportsEventSignals)
                {
                    destSignal.Cyclic = importedSignal.Cyclic;
                }
                sync = true;
            }
            IImportedPdu importedPdu = pdu as IImportedPdu;
            // An existing signal outside a full sync still has its cyclic flag refreshed, but only
            // when the PDU also implements IImportedPdu and event signals are supported.
            if (!sync && importedPdu != null)
            {
                if (this.supportsEventSignals)
                {
                    destSignal.Cyclic = importedSignal.Cyclic;
                }
            }
            // A sample rate is matched only for cyclic signals with a positive imported rate. A
            // rate of zero or less leaves the signal's current rate unchanged.
            if (importedSignal.SamplingRate > 0 && destSignal.Cyclic)
            {
                SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate);
            }
            if (sync)
            {
                TransferSignalPropertiesToModel(importedSignal, destSignal);
                // A null or empty display identifier falls back to the imported name. For example,
                // a signal named EngSpd with no display identifier gets the display identifier
                // EngSpd.
                destSignal.DisplayIdentifier = String.IsNullOrEmpty(importedSignal.DisplayIdentifier) ? importedSignal.Name : importedSignal.DisplayIdentifier;
                destSignal.SignalKey = importedSignal.SignalKey;

                // Multiplexer information
                if (importedSignal.MultiplexerType == MultiplexerType.MultiplexedSignal)
                {
                    // When the target accepts only one multiplexer value per signal, a signal with
                    // more than one value raises a warning with the count and the first value. All
                    // values are still handed to TransferMultiplexerValues afterwards.
                    if (!this.supportsMultipleMultiplexerValuesPerSignal && importedSignal.MultiplexerValues.Count > 1)
                    {
                        string warningMessage = String.Format(Properties.Resources.WARNING_MULTIPLE_MULTIPLEXER, importedSignal.MultiplexerValues.Count, destSignal.Name, importedSignal.MultiplexerValues[0]);
                        FireErrorMessage(warningMessage, MessageType.Warning, false);
                    }
                    destSignal.MultiplexerSignalKey = importedSignal.MultiplexerSignalKey;
                    destSignal.MultiplexerBitCount = importedSignal.MultiplexerBitCount;
                    destSignal.MultiplexerStartBit = importedSignal.MultiplexerStartBit;
                    destSignal.MultiplexerByteOrder = importedSignal.MultiplexerByteOrder;
                    TransferMultiplexerValues(destSignal, importedSignal.MultiplexerValues);
                }

                if (destSignal.DataFilters != null)
                {
                    // Existing filters are first collected into a separate list so that removing
                    // them does not alter the collection being enumerated. After both loops the
                    // signal holds exactly the imported filters, or none if the imported signal
                    // has no filter collection.
                    List<IDataFilter> toRemove = new List<IDataFilter>();
                    foreach (IDataFilter dataFilter in destSignal.DataFilters)
                    {
                        toRemove.Add(dataFilter);
                    }
                    foreach (IDataFilter dataFilter in toRemove)
                    {
                        destSignal.RemoveDataFilter(dataFilter);
                    }
                }
                if (importedSignal.DataFilters != null)
                {
                    foreach (IDataFilter dataFilter in importedSignal.DataFilters)
                    {
                        // Each imported filter is rebuilt as a new factory object with the same
                        // index, mask and value, instead of adding the imported instance itself.
                        IDataFilter newDataFilter = Factory.CreateDataFilter();
                        newDataFilter.FilterIndex = dataFilter.FilterIndex;
                        newDataFilter.FilterMask = dataFilter.FilterMask;
                        newDataFilter.FilterValue = dataFilter.FilterValue;
                        destSignal.AddDataFilter(newDataFilter);
                    }
                }

                // MultiplexerType is written for every synced signal, including non-multiplexed
                // ones. The multiplexer key, bit fields and values above are written only for
                // multiplexed signals.
                destSignal.MultiplexerType = importedSignal.MultiplexerType;

                destSignal.UpdateBitPosition = importedSignal.UpdateBitPosition;
                CopySyncCycleList(importedSignal, destSignal);
            }
        }


        /// <summary>
        /// Merges one imported FlexRay protocol into the ECU, using only the first IFlexRayProtocol
        /// found in ecu.Protocols as the target. sync is forced true when the protocol has to be
        /// created, so a new connector always receives the imported connector parameters.
        /// </summary>
        protected void TransferFlexRayProtocolToModel(IFlexRayProtocol importedFlexRayProto, IEcu ecu, bool removeUnselectedSignals, bool sync)
        {
            IFlexRayProtocol flexRayProto = null;
            if (ecu.Protocols != null)
            {
                foreach (IProtocol protocol in ecu.Protocols)
                {
                    if (protocol is IFlexRayProtocol)
                    {
                        flexRayProto = (IFlexRayProtocol)protocol;
                        break;
                    }
                }
            }
            // if the new database contains Frames and there were no frames selected this is the same 
            // as removing the complete protocol.
            bool add = false;
            // Every signal examined must implement IImportDialogSignal for this cast to succeed.
            // Both loops stop at the first selected signal.
            foreach (IFlexRayFrame importedFrame in importedFlexRayProto.FrameList)
            {
                foreach (ISignal importedSignal in importedFrame.GetSignalList())
                {
                    if (((IImportDialogSignal)importedSignal).Selected)
                    {
                        add = true;
                        break;
                    }
                }
                if (add)
                {
                    break;
                }
            }
            if (!add)
            {
                if (flexRayProto != null)
                {
                    // With nothing selected, an existing protocol is removed only when unselected
                    // signals are to be removed; otherwise the ECU is left unchanged. Either way
                    // the method returns before any frame is touched.
                    if (removeUnselectedSignals)
                    {
                        ecu.RemoveProtocol(flexRayProto);
                    }
                }
                return;
            }

            if (flexRayProto == null)
            {
                flexRayProto = Factory.CreateFlexRayProtocol(ecu);
                if (flexRayProto == null)
                {
                    // A null from the factory aborts the import with an ApplicationException that
                    // names the FlexRay protocol.
                    throw new ApplicationException(String.Format(Properties.Resources.ERROR_PROTOCOL_CREATION_FAILED, Properties.Resources.PROTOCOL_NAME_FLEXRAY));
                }
                // we need to set the name of the protocol=connector to an unique name within the database.
                SetProtocolName(flexRayProto, ecu.A2LFile);

                ecu.AddProtocol(flexRayProto);
                sync = true;
            }

            if (sync)
            {
                TrasferFlexRayConnectorProperties(importedFlexRayProto, flexRayProto);
            }

            ProtocolTypes type = ProtocolInterface2ProtocolType(flexRayProto);
            // Sets the ranges that later sample-rate matching for this protocol type works
            // against. When no ranges are registered at all, one range from 0.000001 (1/1000000)
            // to 1000000000 is used, so any rate within that span is accepted.
            this.supportedProtocolSampleRates = this.supportedSampleRates.Count > 0 ? this.supportedSampleRates[type] : new List<DoubleValueRange>()
            {
                new DoubleValueRange(1/1000000d, 1000000000d)
            };

            SetProgressStatus(String.Format(Properties.Resources.MESSAGE_PROGRESS_PROTOCOL, Properties.Resources.PROTOCOL_NAME_FLEXRAY));

            // Indexes the existing frames by name, keeping one list per name so frames that share
            // a name are all kept. For example, two old frames called Status end up as one entry
            // with two elements. The dictionary is passed to every frame transfer, and whatever
            // remains in it after the loop is handled as missing frames.
            Dictionary<string, List<IFlexRayFrame>> oldFrames = new Dictionary<string, List<IFlexRayFrame>>();
            foreach (IFlexRayFrame tempFrame in flexRayProto.FrameList)
            {
                if (oldFrames.ContainsKey(tempFrame.Name))
                {
                    oldFrames[tempFrame.Name].Add(tempFrame);
                }
                else
                {
                    oldFrames.Add(tempFrame.Name, new List<IFlexRayFrame>()
                    {
                        tempFrame
                    });
                }
            }

            foreach (IFlexRayFrame importedFrame in importedFlexRayProto.FrameList)
            {
                // Looks for another imported frame with the same name, using reference inequality
                // to skip the frame itself. Every pair is compared, so n imported frames cost n×n
                // comparisons. The flag is passed on to TransferFlexRayFrameToModel.
                bool duplicateName = false;
                foreach (IFlexRayFrame innerFrame in importedFlexRayProto.FrameList)
                {
                    if (importedFrame != innerFrame && importedFrame.Name.Equals(innerFrame.Name))
                    {
                        duplicateName = true;
                        break;
                    }
                }

                TransferFlexRayFrameToModel(importedFrame, flexRayProto, removeUnselectedSignals, oldFrames, sync, duplicateName);
                // Progress advances once per imported frame, whether or not the frame has selected
                // signals.
                PerformStep();
            }

            if (oldFrames.Count > 0)
            {
                HandleMissingFrames(oldFrames, removeUnselectedSignals, flexRayProto);
            }
        }

        /// <summary>
        /// Frames left in oldFrames were not matched by any imported frame. With RemoveMissingSignals, only an
        /// import that also removes unselected signals drops their inactive signals, and then drops
        /// the frame once none of its signals is still active. With DisableMissingSignals, only an import that
        /// keeps unselected signals switches all their signals off. KeepSignals removes inactive
        /// signals and empty frames whatever removeUnselectedSignals is.
        /// </summary>
        private void HandleMissingFrames(Dictionary<string, List<IFlexRayFrame>> oldFrames, bool removeUnselectedSignals, IFlexRayProtocol flexRayProto)
        {
            foreach (KeyValuePair<string, List<IFlexRayFrame>> kvp in oldFrames)
            {
                // A missingSignalHandling value that none of these cases matches leaves the frames
                // untouched. Every frame in a same-name list is handled on its own.
                switch (this.missingSignalHandling)
                {
                    case MissingSignalHandling.RemoveMissingSignals:
                        if (removeUnselectedSignals)
                        {
                            foreach (IFlexRayFrame frameWithoutImportedSignal in kvp.Value)
                            {
                                // Example: a frame with active signal A and inactive signal B
                                // loses B and is kept. A frame whose signals are all inactive, or
                                // that has no signals at all, is removed as well, because
                                // foundActive stays false.
                                bool foundActive = false;
                                foreach (IFlexRaySignal flexRaySignal in frameWithoutImportedSignal.GetSignalList())
                                {
                                    if (!flexRaySignal.Active)
                                    {
                                        frameWithoutImportedSignal.RemoveSignal(flexRaySignal);
                                        continue;
                                    }
                                    else
                                    {
                                        foundActive = true;
                                    }
                                }
                                if (!foundActive)
                                {
                                    flexRayProto.RemoveFrame(frameWithoutImportedSignal);
                                }
                            }
                        }
                        break;
                    case MissingSignalHandling.DisableMissingSignals:
                        if (!removeUnselectedSignals)
                        {
                            foreach (IFlexRayFrame frameWithoutImportedSignal in kvp.Value)
                            {
                                // Signals are only switched off here; both the frames and their
                                // signals remain in the model.
                                foreach (IFlexRaySignal flexRaySignal in frameWithoutImportedSignal.GetSignalList())
                                {
                                    flexRaySignal.Active = false;
                                }
                            }
                        }
                        break;
                    case MissingSignalHandling.KeepSignals:
                        // Applies the same pruning as RemoveMissingSignals, but without checking
                        // removeUnselectedSignals.
                        foreach (IFlexRayFrame frameWithoutImportedSignal in kvp.Value)
                        {
                            bool foundActive = false;
                            foreach (IFlexRaySignal flexRaySignal in frameWithoutImportedSignal.GetSignalList())
                            {
                                if (!flexRaySignal.Active)
                                {
                                    frameWithoutImportedSignal.RemoveSignal(flexRaySignal);
                                    continue;
                                }
                                else
                                {
                                    foundActive = true;
                                }
                            }
                            if (!foundActive)
                            {
                                flexRayProto.RemoveFrame(frameWithoutImportedSignal);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the imported connector's cluster and node timing parameters onto the model
        /// connector, one property at a time, in a fixed order. Only Baudrate is guarded. It is
        /// copied only when the imported value is positive, so zero keeps the existing rate. A
        /// rejected value produces a warning instead of an exception, and the remaining parameters
        /// are still copied.
        /// </summary>
        private void TrasferFlexRayConnectorProperties(IFlexRayProtocol importedFlexRayProto, IFlexRayProtocol flexRayProto)
        {
            flexRayProto.AcceptedStartupRange = importedFlexRayProto.AcceptedStartupRange;
            flexRayProto.ActionPointOffset = importedFlexRayProto.ActionPointOffset;
            flexRayProto.AllowHaltDueToClock = importedFlexRayProto.AllowHaltDueToClock;
            flexRayProto.AllowPassiveToActive = importedFlexRayProto.AllowPassiveToActive;
            if (importedFlexRayProto.Baudrate > 0)
            {
                try
                {
                    flexRayProto.Baudrate = importedFlexRayProto.Baudrate;
                }
                catch
                {
                    string warningMessage = String.Format(Properties.Resources.WARNING_CONNECTOR_UNSUPPORTED_BAUDRATE, flexRayProto.Baudrate);
                    FireErrorMessage(warningMessage, MessageType.Warning, false);
                }
            }
            flexRayProto.CasRxLowMax = importedFlexRayProto.CasRxLowMax;
            flexRayProto.ChannelRef = importedFlexRayProto.ChannelRef;
            flexRayProto.ClusterDriftDamping = importedFlexRayProto.ClusterDriftDamping;
            flexRayProto.ColdStartAttempts = importedFlexRayProto.ColdStartAttempts;
            flexRayProto.Cycle = importedFlexRayProto.Cycle;
            flexRayProto.DecodingCorrection = importedFlexRayProto.DecodingCorrection;
            flexRayProto.DelayCompensationA = importedFlexRayProto.DelayCompensationA;
            flexRayProto.DelayCompensationB = importedFlexRayProto.DelayCompensationB;
            flexRayProto.DynamicSlotIdlePhase = importedFlexRayProto.DynamicSlotIdlePhase;
            flexRayProto.ExternOffsetCorrection = importedFlexRayProto.ExternOffsetCorrection;
            flexRayProto.ExternRateCorrection = importedFlexRayProto.ExternRateCorrection;
            flexRayProto.KeySlotId = importedFlexRayProto.KeySlotId;
            flexRayProto.KeySlotUsage = importedFlexRayProto.KeySlotUsage;
            flexRayProto.KeySlotUsedForStartup = importedFlexRayProto.KeySlotUsedForStartup;
            flexRayProto.KeySlotUsedForSync = importedFlexRayProto.KeySlotUsedForSync;
            flexRayProto.LatestTx = importedFlexRayProto.LatestTx;
            flexRayProto.ListenNoise = importedFlexRayProto.ListenNoise;
            flexRayProto.ListenTimeout = importedFlexRayProto.ListenTimeout;
            flexRayProto.MacroInitialOffsetA = importedFlexRayProto.MacroInitialOffsetA;
            flexRayProto.MacroInitialOffsetB = importedFlexRayProto.MacroInitialOffsetB;
            flexRayProto.MacroPerCycle = importedFlexRayProto.MacroPerCycle;
            flexRayProto.Macrotick = importedFlexRayProto.Macrotick;
            flexRayProto.MaxDrift = importedFlexRayProto.MaxDrift;
            flexRayProto.MaxInitializationError = importedFlexRayProto.MaxInitializationError;
            flexRayProto.MaxPayloadLengthDynamic = importedFlexRayProto.MaxPayloadLengthDynamic;
            flexRayProto.MaxWithoutClockCorrectionFatal = importedFlexRayProto.MaxWithoutClockCorrectionFatal;
            flexRayProto.MaxWithoutClockCorrectionPassive = importedFlexRayProto.MaxWithoutClockCorrectionPassive;
            flexRayProto.MicroInitialOffsetA = importedFlexRayProto.MicroInitialOffsetA;
            flexRayProto.MicroInitialOffsetB = importedFlexRayProto.MicroInitialOffsetB;
            flexRayProto.MicroPerCycle = importedFlexRayProto.MicroPerCycle;
            flexRayProto.MicroPerMacroNom = importedFlexRayProto.MicroPerMacroNom;
            flexRayProto.Microtick = importedFlexRayProto.Microtick;
            flexRayProto.Minislot = importedFlexRayProto.Minislot;
            flexRayProto.MinislotActionPointOffset = importedFlexRayProto.MinislotActionPointOffset;
            flexRayProto.NetworkManagementVectorLength = importedFlexRayProto.NetworkManagementVectorLength;
            flexRayProto.Nit = importedFlexRayProto.Nit;
            flexRayProto.NumberOfMinislots = importedFlexRayProto.NumberOfMinislots;
            flexRayProto.NumberOfStaticSlots = importedFlexRayProto.NumberOfStaticSlots;
            flexRayProto.OffsetCorrectionOut = importedFlexRayProto.OffsetCorrectionOut;
            flexRayProto.OffsetCorrectionStart = importedFlexRayProto.OffsetCorrectionStart;
            flexRayProto.PayloadLengthStatic = importedFlexRayProto.PayloadLengthStatic;
            flexRayProto.RateCorrectionOut = importedFlexRayProto.RateCorrectionOut;
            flexRayProto.SampleClockPeriod = importedFlexRayProto.SampleClockPeriod;
            flexRayProto.SamplesPerMicrotick = importedFlexRayProto.SamplesPerMicrotick;
            flexRayProto.SingleSlotEnabled = importedFlexRayProto.SingleSlotEnabled;
            flexRayProto.StaticSlot = importedFlexRayProto.StaticSlot;
            flexRayProto.SymbolWindow = importedFlexRayProto.SymbolWindow;
            flexRayProto.SyncNodeMax = importedFlexRayProto.SyncNodeMax;
            flexRayProto.TssTransmitter = importedFlexRayProto.TssTransmitter;
            flexRayProto.WakeUpChannel = importedFlexRayProto.WakeUpChannel;
            flexRayProto.WakeupPattern = importedFlexRayProto.WakeupPattern;
            flexRayProto.WakeupSymbolRxIdle = importedFlexRayProto.WakeupSymbolRxIdle;
            flexRayProto.WakeupSymbolRxLow = importedFlexRayProto.WakeupSymbolRxLow;
            flexRayProto.WakeupSymbolRxWindow = importedFlexRayProto.WakeupSymbolRxWindow;
            flexRayProto.WakeupSymbolTxIdle = importedFlexRayProto.WakeupSymbolTxIdle;
            flexRayProto.WakeupSymbolTxLow = importedFlexRayProto.WakeupSymbolTxLow;
        }
    }
}
