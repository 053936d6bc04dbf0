/*
 * Merges imported FlexRay frames, PDUs and signals into an existing model, creating, updating,
 * deactivating or removing model objects as it goes. Frames are created or synchronized first;
 * signals sitting directly in a frame go through CreateFrameSignals, and signals inside PDUs go
 * through CreatePdus, which calls CreatePduSignals for each PDU. Both signal paths end in
 * TransferFlexRaySignalToModel, which creates a missing signal or copies properties onto an
 * existing one, and uses the shared fields supportsEventSignals, signalIndex and
 * supportsMultipleMultiplexerValuesPerSignal. The Create methods remove matched signals from the
 * state dictionaries, and CreatePduSignals marks unmatched old PDU signals false. A later
 * RemoveSignalsFromFrames or RemoveSignalsFromPdus pass on the same dictionary therefore acts only
 * on signals that no import matched, following missingSignalHandling.
 */
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace CALVETIX.Import.Handler
{
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        /// <summary>
        /// Acts on each dictionary entry according to missingSignalHandling. KeepSignals removes
        /// false entries only when removeUnselectedSignals is set. RemoveMissingSignals always
        /// removes false entries and reactivates true ones. DisableMissingSignals deactivates every
        /// entry, true or false, but does nothing when removeUnselectedSignals is set. Only the
        /// frame is modified while looping, never the dictionary, so the foreach is not
        /// invalidated.
        /// </summary>
        private void RemoveSignalsFromFrames
        (
            Dictionary<IFlexRaySignal, bool> signalStatesInMessage,
            IFlexRayFrame frame,
            bool removeUnselectedSignals
        )
        {
            foreach (KeyValuePair<IFlexRaySignal, bool> entry in signalStatesInMessage)
            {
                switch (missingSignalHandling)
                {
                    case MissingSignalHandling.KeepSignals:
                        if (removeUnselectedSignals)
                        {
                            if (!entry.Value)
                            {
                                frame.RemoveSignal(entry.Key);
                            }
                        }
                        break;
                    case MissingSignalHandling.RemoveMissingSignals:
                        if (!entry.Value)
                        {
                            frame.RemoveSignal(entry.Key);
                        }
                        else
                        {
                            // entry.Value is true on this branch, so the signal is set active.
                            entry.Key.Active = entry.Value;
                        }
                        break;
                    case MissingSignalHandling.DisableMissingSignals:
                        if (!removeUnselectedSignals)
                        {
                            // No check of entry.Value here, so signals the import still marks as
                            // present are also deactivated.
                            entry.Key.Active = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Follows the same mode rules as RemoveSignalsFromFrames, except that a removed signal is
        /// taken out of its parent PDU rather than out of the frame.
        /// </summary>
        private void RemoveSignalsFromPdus
        (
            Dictionary<IFlexRaySignal, bool> signalStatesInPdus,
            IFlexRayFrame frame,
            bool removeUnselectedSignals
        )
        {
            foreach (KeyValuePair<IFlexRaySignal, bool> entry in signalStatesInPdus)
            {
                switch (missingSignalHandling)
                {
                    case MissingSignalHandling.KeepSignals:
                        if (removeUnselectedSignals)
                        {
                            if (!entry.Value)
                            {
                                // The signal's Parent is the PDU that owns it, so the removal has
                                // to go through that PDU.
                                IPdu pdu = entry.Key.Parent as IPdu;
                                pdu.RemoveSignal(entry.Key);
                                // A PDU left with no signals is dropped from the frame, so no
                                // empty PDU remains behind. For example, removing the last of two
                                // signals after the other one was already removed drops the PDU.
                                if (pdu.GetSignalList().Count < 1)
                                {
                                    frame.RemovePdu(pdu);
                                }
                            }
                        }
                        break;
                    case MissingSignalHandling.RemoveMissingSignals:
                        if (!entry.Value)
                        {
                            IPdu pdu = entry.Key.Parent as IPdu;
                            pdu.RemoveSignal(entry.Key);
                            if (pdu.GetSignalList().Count < 1)
                            {
                                frame.RemovePdu(pdu);
                            }
                        }
                        else
                        {
                            entry.Key.Active = entry.Value;
                        }
                        break;
                    case MissingSignalHandling.DisableMissingSignals:
                        if (!removeUnselectedSignals)
                        {
                            entry.Key.Active = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Matches each imported frame-level signal to an old one, then updates or creates it. A
        /// matched signal is removed from oldSignalsInFrame so it cannot be matched twice. It is
        /// also removed from signalStatesInFrame so a later removal pass will not treat it as
        /// missing. signalsUpdated counts both created and updated signals.
        /// </summary>
        private void CreateFrameSignals
        (
            IFlexRayFrame flexrayFrame,
            List<IFlexRaySignal> oldSignalsInFrame,
            List<IFlexRaySignal> signalsInFrame,
            Dictionary<IFlexRaySignal, bool> signalStatesInFrame,
            bool removeUnselectedSignals,
            bool transferSignalCyclicFlag,
            bool sync,
            ref int signalsUpdated
        )
        {
            // foreach casts each element to ImportedFlexRaySignal and throws InvalidCastException
            // for any other implementation.
            foreach (ImportedFlexRaySignal importSignal in signalsInFrame)
            {
                // The key counts as ambiguous when two or more old signals share it. For example,
                // two old signals with the same key give Count 2 and set the flag that is passed
                // to FindSignal.
                bool skipMatchByKey = oldSignalsInFrame.FindAll(o => o.SignalKey.Equals(importSignal.SignalKey)).Count > 1;
                IFlexRaySignal matchedSignal = FindSignal(oldSignalsInFrame, importSignal, SynchronizeSignalsByName, skipMatchByKey, out bool matchedByName);
                if (matchedSignal != null)
                {
                    oldSignalsInFrame.Remove(matchedSignal);
                    signalStatesInFrame.Remove(matchedSignal);
                }

                // An inactive imported signal is never created. An existing match is removed only
                // when removeUnselectedSignals is set; otherwise the match is left untouched,
                // though it has already been taken out of the state dictionary.
                if (!importSignal.Active)
                {
                    if (removeUnselectedSignals && matchedSignal != null)
                    {
                        flexrayFrame.RemoveSignal(matchedSignal);
                    }
                    continue;
                }
                if (transferSignalCyclicFlag && matchedSignal != null)
                {
                    // The signal takes the frame's Cyclic flag, not the imported signal's own
                    // value.
                    matchedSignal.Cyclic = ((IFlexRayFrameImporter)flexrayFrame).Cyclic;
                }

                // A null matchedSignal makes TransferFlexRaySignalToModel create and add a new
                // signal.
                TransferFlexRaySignalToModel(importSignal, flexrayFrame, matchedSignal, sync);
                signalsUpdated++;
            }
        }

        /// <summary>
        /// For each imported PDU, finds the old PDU with the same PduKey, or creates one. It then
        /// syncs the PDU's parameters and hands its active signals to CreatePduSignals. Matched
        /// PDUs are removed from oldPdus, so each old PDU is consumed at most once.
        /// </summary>
        private void CreatePdus
        (
            IFlexRayFrame flexrayFrame,
            List<IImportedPdu> oldPdus,
            List<IImportedPdu> pdus,
            Dictionary<IFlexRaySignal, bool> signalStatesInPdus,
            bool removeUnselectedSignals,
            bool transferSignalCyclicFlag,
            bool sync,
            ref int signalsUpdated
        )
        {
            foreach (IImportedPdu importPdu in pdus)
            {
                // The copy is per PDU, so forcing sync for a newly created PDU does not carry over
                // to the following PDUs.
                bool pduSync = sync;
                //create/get all activ signals in PDU
                List<IFlexRaySignal> signalsInPdu = new List<IFlexRaySignal>();
                foreach (IFlexRaySignal signal in importPdu.GetActiveSignalList())
                {
                    signalsInPdu.Add(signal);
                }

                //get all PDUs with the same PDUKey
                List<IImportedPdu> oldPduList = oldPdus.FindAll(o => o.PduKey.Equals(importPdu.PduKey));
                // More than one old PDU with the same key makes a match by name ambiguous, so the
                // flag is passed to FindPdu.
                bool skipMatchByName = oldPduList.Count > 1;
                IImportedPdu matchedPdu = FindPdu(oldPduList, importPdu, skipMatchByName, out bool matchedByName);

                // A PDU with no active imported signals is never created. An existing match is
                // consumed, and it is removed from the frame only when removeUnselectedSignals is
                // set.
                if (signalsInPdu.Count < 1) //No active signals in PDU
                {
                    if (matchedPdu != null)
                    {
                        oldPdus.Remove(matchedPdu);

                        if (removeUnselectedSignals)
                        {
                            flexrayFrame.RemovePdu(matchedPdu);
                        }
                        else
                        {
                            //No update of PDU-Parameters / new signal creation
                            continue;
                        }
                    }
                    // Also reached when no match exists, so the imported PDU is skipped entirely.
                    continue; //!!! Skip PDU (not found / no defined PDU signals) !!!
                }

                if (matchedPdu != null)
                {
                    oldPdus.Remove(matchedPdu);
                }
                else
                {
                    // A null result from CreatePdu returns from the whole method, so the PDUs
                    // after this one in the list are not processed.
                    matchedPdu = CreatePdu(importPdu);
                    if (matchedPdu == null)
                    {
                        return;
                    }
                    flexrayFrame.AddPdu(matchedPdu);
                    // A new PDU has no prior state, so its parameters and all its signals are
                    // fully synchronized.
                    pduSync = true;
                }
                // Parameters are copied only when the caller requested sync or the PDU was just
                // created.
                if (pduSync)
                {
                    //synchronize PDU-Parameters
                    matchedPdu.ByteOrder = importPdu.ByteOrder;
                    matchedPdu.HeaderType = importPdu.HeaderType;
                    matchedPdu.PduID = importPdu.PduID;
                    matchedPdu.Length = importPdu.Length;
                    matchedPdu.Comment = importPdu.Comment;
                }

                //get all signals with the same PDUKey 
                List<IFlexRaySignal> currentSignalsInPdu = signalsInPdu.FindAll(
                        o => ((IImportedPdu)o.Parent).PduKey.Equals(importPdu.PduKey) && o.Active);

                // Keeps only active signals whose parent PDU has this PDU's key; signals that
                // belong to a PDU with another key are left out.
                if (currentSignalsInPdu.Count < 1) //No shared signals with same PDUKey
                {
                    continue; //!!! Skip Signal creation !!!
                }
                CreatePduSignals(flexrayFrame, matchedPdu, currentSignalsInPdu, signalStatesInPdus,
                        removeUnselectedSignals, transferSignalCyclicFlag, pduSync, ref signalsUpdated);
            }
        }

        /// <summary>
        /// Matches the imported signals against the signals already in the PDU, without using
        /// names, and updates, creates or removes them. After the loop, every old signal left
        /// unmatched is written as false into signalStatesInPdus, so RemoveSignalsFromPdus treats
        /// it as missing.
        /// </summary>
        private void CreatePduSignals
        (
            IFlexRayFrame flexrayFrame,
            IImportedPdu oldPdu,
            List<IFlexRaySignal> signalsInPdu,
            Dictionary<IFlexRaySignal, bool> signalStatesInPdus,
            bool removeUnselectedSignals,
            bool transferSignalCyclicFlag,
            bool sync,
            ref int signalsUpdated
        )
        {
            List<IFlexRaySignal> oldSignalsInstances = new List<IFlexRaySignal>();
            // Snapshot of the PDU's existing signals; matched entries are removed from this list
            // as the loop runs.
            foreach (IFlexRaySignal sig in oldPdu.GetChildListWithType(typeof(IFlexRaySignal), true))
            {
                oldSignalsInstances.Add(sig);
            }

            foreach (ImportedFlexRaySignal signal in signalsInPdu)
            {
                bool skipMatchByKey = oldSignalsInstances.FindAll(o => o.SignalKey.Equals(signal.SignalKey)).Count > 1;
                // Passing false disables matching by name for PDU signals, whatever
                // SynchronizeSignalsByName holds.
                IFlexRaySignal currentSignal = FindSignal(oldSignalsInstances, signal, false, skipMatchByKey, out bool matchedByName);
                if (currentSignal != null)
                {
                    oldSignalsInstances.Remove(currentSignal);
                    signalStatesInPdus.Remove(currentSignal);
                }

                if (!signal.Active)
                {
                    if (removeUnselectedSignals && currentSignal != null)
                    {
                        // Removes only the signal; unlike RemoveSignalsFromPdus, this does not
                        // drop the PDU if it becomes empty.
                        oldPdu.RemoveSignal(currentSignal);
                    }
                    continue;
                }
                if (transferSignalCyclicFlag && currentSignal != null)
                {
                    currentSignal.Cyclic = ((IFlexRayFrameImporter)flexrayFrame).Cyclic;
                }

                TransferFlexRaySignalToModel(signal, oldPdu, currentSignal, sync);
                signalsUpdated++;

            }
            foreach (IFlexRaySignal sig2 in oldSignalsInstances)
            {
                // The indexer adds the entry if it is absent and overwrites it otherwise, so each
                // leftover old signal ends up false.
                signalStatesInPdus[sig2] = false;
            }
        }

        /// <summary>
        /// Returns null without creating anything when the imported frame's Length is zero or
        /// negative. Otherwise the new frame is added to the protocol before it is named.
        /// </summary>
        protected IFlexRayFrame CreateFlexRayFrame
        (
            IFlexRayProtocol flexRayProto,
            IFlexRayFrame importedFrame
        )
        {
            if (importedFrame.Length < 1)
            {
                return null;
            }

            IFlexRayFrame frame = Factory.CreateFlexRayFrame();
            // The frame is added before naming, so a rejected name still leaves the frame in the
            // protocol with its default name.
            flexRayProto.AddFrame(frame);

            try
            {
                frame.Name = importedFrame.Name;
            }
            catch (Exception e)
            {
                // The warning reports the imported name, the name the frame actually keeps, and
                // the exception message.
                string warningText = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_FRAME_NAME, importedFrame.Name, frame.Name, e.Message);
                FireErrorMessage(warningText, MessageType.Warning, false);
            }
            return frame;
        }

        /// <summary>
        /// Copies the frame timing, identity and sender properties from the import. Returns true
        /// only when both frames are IFlexRayFrameImporter and their Cyclic flags differed before
        /// the copy.
        /// </summary>
        protected bool SyncFlexRayFrameProperties
        (
            IFlexRayProtocol j1939Proto,
            IFlexRayFrame frame,
            IFlexRayFrame importedFrame
        )
        {
            bool ret = false;

            frame.BaseCycle = importedFrame.BaseCycle;
            frame.ChannelRef = importedFrame.ChannelRef;
            frame.CycleRepetition = importedFrame.CycleRepetition;
            frame.FrameType = importedFrame.FrameType;
            frame.FrameID = importedFrame.FrameID;
            frame.Length = importedFrame.Length;
            frame.RefreshTime = importedFrame.RefreshTime;
            frame.Sender = importedFrame.Sender;
            frame.IsMultiCycleFrame = importedFrame.IsMultiCycleFrame;

            // If either frame is not an importer, Comment and Cyclic are left unchanged and the
            // method returns false.
            if (frame is IFlexRayFrameImporter && importedFrame is IFlexRayFrameImporter)
            {
                ((IFlexRayFrameImporter)frame).Comment = ((IFlexRayFrameImporter)importedFrame).Comment;
                // The comparison is made before the assignment. For example, a model value of
                // false and an imported value of true gives true.
                if (((IFlexRayFrameImporter)frame).Cyclic != ((IFlexRayFrameImporter)importedFrame).Cyclic)
                {
                    ret = true;
                }
                ((IFlexRayFrameImporter)frame).Cyclic = ((IFlexRayFrameImporter)importedFrame).Cyclic;
            }

            return ret;
        }

        /// <summary>
        /// Two signals are equal when their keys match ordinally and their multiplexer types match.
        /// Only MultiplexedSignal types also compare their data filters, position by position.
        /// </summary>
        public static bool CompareFlexRaySignals(IFlexRaySignal sig1, IFlexRaySignal sig2)
        {
            if (!sig1.SignalKey.Equals(sig2.SignalKey, StringComparison.Ordinal))
            {
                return false;
            }

            if (sig1.MultiplexerType != sig2.MultiplexerType)
            {
                return false;
            }

            if (sig1.MultiplexerType != MultiplexerType.MultiplexedSignal)
            {
                return true;
            }

            // A null filter list counts as zero filters, so null and empty lists compare equal.
            int count1 = sig1.DataFilters != null ? sig1.DataFilters.Count : 0;
            int count2 = sig2.DataFilters != null ? sig2.DataFilters.Count : 0;

            if (count1 != count2)
            {
                return false;
            }

            // Order matters: filters [A, B] and [B, A] compare unequal even though they hold the
            // same entries.
            for (int i = 0; i < count1; i++)
            {
                if (sig1.DataFilters[i].FilterIndex != sig2.DataFilters[i].FilterIndex)
                {
                    return false;
                }
                if (sig1.DataFilters[i].FilterMask != sig2.DataFilters[i].FilterMask)
                {
                    return false;
                }
                if (sig1.DataFilters[i].FilterValue != sig2.DataFilters[i].FilterValue)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Creates destSignal when it is null, or updates an existing one. When sync is true, this
        /// copies all signal properties, multiplexer settings, data filters and multi-cycle entries
        /// from the imported signal.
        /// </summary>
        private void TransferFlexRaySignalToModel(ImportedFlexRaySignal importedSignal, IFlexRayFrame frame, IFlexRaySignal destSignal, bool sync)
        {
            if (destSignal == null)
            {
                destSignal = Factory.CreateFlexRaySignal();

                // For a non-cyclic importer frame, the signal's Cyclic flag is set before the
                // signal is added to the frame.
                if (frame is IFlexRayFrameImporter frameImporter && !frameImporter.Cyclic && supportsEventSignals)
                {
                    destSignal.Cyclic = importedSignal.Cyclic;
                }

                frame.AddSignal(destSignal);

                // If the name is rejected, the fallback appends a number to the signal's current,
                // unchanged name. With signalIndex 5 it tries suffix 5, then 6, and so on, for at
                // most 100 attempts.
                try
                {
                    destSignal.Name = importedSignal.Name;
                }
                catch (Exception e)
                {
                    int nameIndexTemp = 0;
                    string uniqeName = destSignal.Name + (signalIndex + nameIndexTemp).ToString();
                    bool setName = true;
                    while (setName && nameIndexTemp < 100)
                    {
                        try
                        {
                            destSignal.Name = uniqeName;
                            setName = false;
                            // Only a successful fallback advances signalIndex, and always by one.
                            // A success at suffix 7 from signalIndex 5 leaves signalIndex at 6.
                            signalIndex++;
                        }
                        catch { nameIndexTemp++; uniqeName = destSignal.Name + (signalIndex + nameIndexTemp).ToString(); }
                    }
                    // The warning shows the name actually kept, which is still the default name if
                    // all 100 attempts failed.
                    string informationText = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, importedSignal.Name, destSignal.Name, e.Message);
                    FireErrorMessage(informationText, MessageType.Warning, false);
                }

                try
                {
                    destSignal.Active = true;
                }
                catch (Exception e)
                {
                    string informationText = string.Format(Properties.Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, e.Message);
                    FireErrorMessage(informationText, MessageType.Warning, false);
                }

                //Otherwise it will be overwritten by sync
                if (supportsEventSignals)
                {
                    destSignal.Cyclic = importedSignal.Cyclic;
                }

                // A new signal has no prior state, so a full property sync is forced.
                sync = true;
            }

            IFlexRayFrameImporter flexrayImporter = frame as IFlexRayFrameImporter;
            // For existing signals that are not fully synced, only the Cyclic flag is refreshed,
            // and only when the frame is an importer and event signals are supported.
            if (!sync && flexrayImporter != null && supportsEventSignals)
            {
                destSignal.Cyclic = importedSignal.Cyclic;
            }

            // A sample rate is chosen only for cyclic signals with a positive imported rate.
            if (importedSignal.SamplingRate > 0 && destSignal.Cyclic)
            {
                SetBestMatchingSampleRate(destSignal, importedSignal.SamplingRate);
            }

            if (sync)
            {
                TransferSignalPropertiesToModel(importedSignal, destSignal);

                // A null or empty display identifier falls back to the imported signal's name.
                destSignal.DisplayIdentifier = string.IsNullOrEmpty(importedSignal.DisplayIdentifier)
                                                        ? importedSignal.Name : importedSignal.DisplayIdentifier;
                destSignal.SignalKey = importedSignal.SignalKey;
                destSignal.UpdateBitPosition = importedSignal.UpdateBitPosition;
                destSignal.SendConditions = importedSignal.SendConditions;

                //Multiplexer
                destSignal.MultiplexerType = importedSignal.MultiplexerType;
                if (importedSignal.MultiplexerType == MultiplexerType.MultiplexedSignal)
                {
                    // The warning quotes the first multiplexer value, but the full list is still
                    // passed on to TransferMultiplexerValues.
                    if (!supportsMultipleMultiplexerValuesPerSignal)
                    {
                        if (importedSignal.MultiplexerValues.Count > 1)
                        {
                            string informationText = string.Format(Properties.Resources.WARNING_MULTIPLE_MULTIPLEXER, importedSignal.MultiplexerValues.Count, destSignal.Name, importedSignal.MultiplexerValues[0]);
                            FireErrorMessage(informationText, MessageType.Warning, false);
                        }
                    }
                    destSignal.MultiplexerSignalKey = importedSignal.MultiplexerSignalKey;
                    destSignal.MultiplexerBitCount = importedSignal.MultiplexerBitCount;
                    destSignal.MultiplexerStartBit = importedSignal.MultiplexerStartBit;
                    destSignal.MultiplexerByteOrder = importedSignal.MultiplexerByteOrder;
                    TransferMultiplexerValues(destSignal, importedSignal.MultiplexerValues);
                }

                if (destSignal.DataFilters != null)
                {
                    // The filters are collected first so that removing them does not modify the
                    // collection being enumerated.
                    List<IDataFilter> removeItems = new List<IDataFilter>();
                    foreach (IDataFilter dataFilter in destSignal.DataFilters)
                    {
                        removeItems.Add(dataFilter);
                    }

                    foreach (IDataFilter dataFilter in removeItems)
                    {
                        destSignal.RemoveDataFilter(dataFilter);
                    }
                }

                if (importedSignal.DataFilters != null)
                {
                    foreach (IDataFilter dataFilter in importedSignal.DataFilters)
                    {
                        // New filter objects are built from the factory, so the model does not
                        // hold the imported filter instances.
                        IDataFilter newDataFilter = Factory.CreateDataFilter();
                        newDataFilter.FilterIndex = dataFilter.FilterIndex;
                        newDataFilter.FilterMask = dataFilter.FilterMask;
                        newDataFilter.FilterValue = dataFilter.FilterValue;
                        destSignal.AddDataFilter(newDataFilter);
                    }
                }

                CopySyncCycleList(importedSignal, destSignal);
            }
        }

        /// <summary>
        /// Replaces the signal's multi-cycle entries with fresh objects that copy BaseCycle,
        /// CycleRepetition and SourceFrameName from the import. A null imported list leaves the
        /// signal with none.
        /// </summary>
        private void CopySyncCycleList(ImportedFlexRaySignal importedSignal, IFlexRaySignal destSignal)
        {
            if (destSignal.MultiCycleList != null)
            {
                // ToArray takes a snapshot so that RemoveCycle does not alter the list being
                // iterated.
                foreach (IFlexRaySignalMultiCycle currMC in destSignal.MultiCycleList.ToArray())
                {
                    destSignal.RemoveCycle(currMC);
                }
            }
            if (importedSignal.MultiCycleList != null)
            {
                foreach (IFlexRaySignalMultiCycle mc in importedSignal.MultiCycleList)
                {
                    IFlexRaySignalMultiCycle newMC = Factory.CreateFlexRaySignalMultiCycle();
                    newMC.BaseCycle = mc.BaseCycle;
                    newMC.CycleRepetition = mc.CycleRepetition;

                    newMC.SourceFrameName = mc.SourceFrameName;
                    destSignal.AddCycle(newMC);
                }
            }
        }
    }
}
