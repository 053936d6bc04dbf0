/*
 * Moves one imported XCP signal, or one element of an imported array signal, into the
 * configuration model. It either creates a new model signal or reuses and relocates an existing
 * one. The two outer overloads look up an existing signal by its signal key in a caller-supplied
 * map of old array signals, take it out of that map, and hand it to the core overload. The core
 * overload does four things in order: it picks a calibration page for characteristics or a DAQ
 * list for measurements, replaces a signal whose kind changed, creates or moves the signal, and,
 * when sync is set or the signal is new, copies the imported properties and address onto it.
 * Problems are reported through FireErrorMessage as errors, warnings or info messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Import.Handler.Properties;

namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Handler that reads an importable file and allows to transfer the data into the overall configuration tree.
    /// </summary>
    public partial class ImportHandlerNoUi : IImporterProgress
    {
        #region Private members

        /// <summary>
        /// Core transfer. arrayIndex is -1 for a scalar signal and the element index for an array
        /// element. destSignal is the existing model signal to reuse, or null to create one. If no
        /// DAQ list is found, a missing destSignal gives an error message and a return without
        /// changes, while an existing destSignal raises an ApplicationException. A newly created
        /// signal always gets its properties transferred, whatever sync says.
        /// </summary>
        private void TransferXcpSignalToModel(ImportedXcpSignal importedSignal, IXcpProtocol xcpProto,
            IXcpSignal destSignal, int arrayIndex, string arrayDaqListName, bool configViaDaqList, bool sync,
            bool arraySignalUsesDifferentDaqLists)
        {
            // Candidate DAQ lists for a measurement; it stays null for characteristics, which use
            // destCalPage instead.
            IList<IDaqList> daqLists = null;
            // The DAQ list finally chosen for a measurement; it remains null for characteristics.
            IXcpDaqList destDaqList = null;
            IXcpCalibrationPage destCalPage = null;
            // Characteristics need only a calibration page, so the whole DAQ-list search below is
            // skipped for them.
            if (importedSignal.SignalType == ImportedSignalType.Characteristic)
            {
                destCalPage = FindCalibrationPage(xcpProto, importedSignal);
            }
            else
            {
                // An array element can be directed to a named DAQ list. The name lookup runs only
                // when that name differs from the imported signal's own list name; otherwise the
                // normal search below applies.
                if (!string.IsNullOrEmpty(arrayDaqListName) && !importedSignal.DaqList.Name.Equals(arrayDaqListName))
                    daqLists = FindDaqListsByName(arrayDaqListName);
                if (daqLists == null || daqLists.Count < 1)
                {
                    // Configuration by DAQ list is used only when the imported list carries a key.
                    // The search then narrows from name, event and list number down to name and
                    // event alone.
                    if (configViaDaqList && !string.IsNullOrEmpty(importedSignal.DaqList.ListKey))
                    {
                        daqLists = FindDaqListsByNameAndEventNumberAndListNumber(importedSignal.DaqList);
                        if (daqLists == null || daqLists.Count < 1)
                        {
                            daqLists = FindDaqListsByNameAndEventNumber(importedSignal.DaqList);

                        }
                        // With no match, a new signal cannot be placed, so it is reported as an
                        // error and skipped. An existing signal reaching this point is treated as
                        // an internal error instead.
                        if (daqLists == null || daqLists.Count < 1)
                        {
                            if (destSignal == null)
                            {
                                string msg = string.Format(Resources.ERROR_UNABLE_TO_CREATE_SIGNAL_MISSING_DAQ_LIST, importedSignal.Name, importedSignal.DaqList.Name);
                                FireErrorMessage(msg, MessageType.Error, false);
                                return;
                            }
                            else
                            {
                                throw new ApplicationException("Internal error in FindDaqListsByNameAndEventNumber.");
                            }
                        }
                    }
                    else
                    {
                        // A list type other than TimeSync and Polling is first looked up by its key,
                        // but only kept when its interval equals the imported rate. Otherwise the
                        // search falls back to sample rate.
                        if (importedSignal.DaqList != null && importedSignal.DaqList.DaqType != DaqType.TimeSync && importedSignal.DaqList.DaqType != DaqType.Polling)
                        {
                            daqLists = FindDaqListsByNameAndEventNumberAndListNumber(importedSignal.DaqList);
                            if (daqLists != null)
                            {
                                if (daqLists.Count > 0)
                                {
                                    // Turns the rate into an interval as 1000 / rate; for example,
                                    // SamplingRate 100 gives 10.0, and a zero or negative rate
                                    // gives 0.0. Only the first found list is compared, and a
                                    // mismatch discards the whole result.
                                    double samplingRate = importedSignal.SamplingRate > 0.0
                                        ? 1000.0 / importedSignal.SamplingRate
                                        : 0.0;
                                    if (daqLists[0].SampleInterval != samplingRate)
                                        daqLists = null;
                                }
                                else
                                {
                                    daqLists = null;
                                }
                            }
                        }
                        // Fallback search: BLOCK data goes to the protocol's polling lists, and
                        // every other data type goes to lists matching the sample rate.
                        if (daqLists == null)
                        {
                            daqLists = (importedSignal.DataType != DataType.BLOCK)
                                ? FindDaqListsBySampleRate(importedSignal.SamplingRate, xcpProto.DaqListList)
                                : FindPollingDaqLists(xcpProto.DaqListList);
                        }
                        // Same rule as in the DAQ-list branch: error and skip for a new signal,
                        // exception for an existing one.
                        if (daqLists.Count < 1)
                        {
                            if (destSignal == null)
                            {
                                string msg = string.Format(Resources.ERROR_UNABLE_TO_CREATE_SIGNAL_MISSING_DAQ_LIST, importedSignal.Name, importedSignal.DaqList.Name);
                                FireErrorMessage(msg, MessageType.Error, false);
                                return;
                            }
                            else
                            {
                                throw new ApplicationException("Internal error in FindDaqListsBySampleRate.");
                            }
                        }
                    }
                }

                // A predefined list is chosen when one of its ODT entries already has the imported
                // address and address extension. The nested breaks stop at the first such entry.
                foreach (IXcpDaqList daqList in daqLists)
                {
                    if (daqList.IsPredefined)
                    {
                        IXcpPredefinedDaqList predefinedDaqList = daqList as IXcpPredefinedDaqList;
                        foreach (IOdt odt in predefinedDaqList.OdtList)
                        {
                            foreach (IOdtEntry odtEntry in odt.OdtEntries)
                            {
                                if (odtEntry.Address == importedSignal.Address &&
                                    odtEntry.AddressExt == importedSignal.AddressExt)
                                {
                                    destDaqList = predefinedDaqList;
                                    break;
                                }
                            }
                            if (destDaqList != null)
                                break;
                        }
                    }

                    if (destDaqList != null)
                        break;
                }

                // Without a predefined match, the signal goes to a non-predefined candidate list.
                if (destDaqList == null)
                {
                    if (!configViaDaqList)
                    {
                        foreach (IXcpDaqList daqList in daqLists)
                        {
                            if (!daqList.IsPredefined)
                            {
                                destDaqList = daqList;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Prefers the non-predefined list whose ListNo equals the imported list
                        // number. Otherwise it falls back to the first non-predefined list seen.
                        IXcpDaqList daqListWithoutListNumber = null;
                        foreach (IXcpDaqList daqList in daqLists)
                        {
                            if (!daqList.IsPredefined)
                            {
                                if (daqList.ListNo == importedSignal.DaqList.ListNumber)
                                {
                                    destDaqList = daqList;
                                    break;
                                }
                                else if (daqListWithoutListNumber == null)
                                {
                                    daqListWithoutListNumber = daqList;
                                }

                            }
                        }

                        if (destDaqList == null)
                        {
                            destDaqList = daqListWithoutListNumber;
                        }

                    }
                    // Only predefined lists were found and none holds this address, so the signal
                    // is skipped without any message.
                    if (destDaqList == null)
                        return;
                }
            }

            // An existing signal whose kind changed between characteristic and measurement is
            // removed from its parent and recreated below rather than moved.
            if (destSignal != null && ((importedSignal.SignalType == ImportedSignalType.Characteristic) != (destSignal.SignalType == ImportedSignalType.Characteristic)))
            {
                if (destSignal.SignalType == ImportedSignalType.Characteristic)
                {
                    ((IXcpCalibrationPage)destSignal.Parent).RemoveSignal(destSignal, true);
                }
                else
                {
                    ((IXcpDaqList)destSignal.Parent).RemoveSignal(destSignal, false);
                }

                destSignal = null;
            }

            if (destSignal == null)
            {
                string newSignalName;
                destSignal = CreateXcpSignal(importedSignal, xcpProto, arrayIndex, out newSignalName);
                // On an AngularSync importer list with event signal support, the new signal starts
                // out non-cyclic.
                if (destDaqList is IXcpDaqListImporter && destDaqList.DaqType == DaqType.AngularSync && supportsEventSignals)
                {
                    destSignal.Cyclic = false;
                }

                // Measurements are added to the chosen DAQ list and characteristics to the
                // calibration page.
                if (importedSignal.SignalType == ImportedSignalType.Measurement)
                {
                    destDaqList.AddSignal(destSignal, false);
                }
                else
                {
                    // Only curves and maps receive the characteristic description.
                    DataType dataType = destSignal.DataType;
                    if (dataType == DataType.CURVE || dataType == DataType.MAP)
                    {
                        destSignal.CharacteristicDescription = importedSignal.CharacteristicDescription;
                    }

                    destCalPage.AddSignal(destSignal, false);
                }

                // The name is set after the signal is added to its parent. A rejected name only
                // produces a warning, and the signal keeps whatever name it already has.
                try
                {
                    destSignal.Name = newSignalName;
                }
                catch (Exception ex)
                {
                    string msg = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, newSignalName, destSignal.Name, ex.Message);
                    FireErrorMessage(msg, MessageType.Warning, false);
                }

                // A failure to activate the signal is likewise only a warning, so the import
                // continues.
                try
                {
                    destSignal.Active = true;
                }
                catch (Exception ex)
                {
                    string msg = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, ex.Message);
                    FireErrorMessage(msg, MessageType.Warning, false);
                }

                // A new signal carries only the basic fields from CreateXcpSignal, so the full
                // property transfer below is forced.
                sync = true;
            }
            else if (destSignal.SignalType == ImportedSignalType.Characteristic)
            {
                IXcpCalibrationPage sourceCalPage = (IXcpCalibrationPage)destSignal.Parent;
                // An existing characteristic is moved only when its page number differs from the
                // target page.
                if (sourceCalPage.PageNumber != destCalPage.PageNumber)
                {
                    sourceCalPage.RemoveSignal(destSignal, true);
                    destCalPage.AddSignal(destSignal, true);
                }
            }
            else
            {
                IXcpSignal fxBlockSignal = null;
                // When FlexRay names are split and the existing signal is not an IXcpFxSignal, it
                // is kept as fxBlockSignal so that a replacement can be created in its place.
                if (xcpProto is IXcpProtocolIxxatFlexRay && SplitFlexRaySignalNames && !(destSignal is IXcpFxSignal))
                {
                    fxBlockSignal = destSignal;
                }

                IXcpDaqList sourceDaqList = (IXcpDaqList)destSignal.Parent;
                bool sameDaqList = true;
                if (!configViaDaqList)
                {
                    // Here the interval is rounded to a whole number; for example, SamplingRate 3
                    // gives 1000.0 / 3 = 333.33, stored as 333. If the current list already has
                    // that interval, a candidate with the same name, event and interval becomes
                    // the destination, so the signal can stay where it is.
                    uint samplingRate = (uint)(importedSignal.SamplingRate > 0.0
                        ? Math.Round(1000.0 / importedSignal.SamplingRate)
                        : 0);
                    if (sourceDaqList.SampleInterval == samplingRate)
                    {
                        foreach (IXcpDaqList daqList in daqLists)
                        {
                            if (daqList.Name.Equals(sourceDaqList.Name)
                                && daqList.EventNo == sourceDaqList.EventNo
                                && daqList.SampleInterval == sourceDaqList.SampleInterval)
                            {
                                destDaqList = daqList;
                                break;
                            }
                        }
                    }
                }

                // sameDaqList becomes false when the interval differs or, under DAQ-list
                // configuration, when the event number or list name differs. For arrays spread
                // over several lists it stays true, so elements are not moved here.
                if (sourceDaqList.SampleInterval !=
                    destDaqList.SampleInterval
                    || (configViaDaqList &&
                        (sourceDaqList.EventNo != destDaqList.EventNo || !destSignal.Parent.Name.Equals(destDaqList.Name))))
                {
                    if (!arraySignalUsesDifferentDaqLists)
                        sameDaqList = false;
                }

                if (fxBlockSignal != null)
                {
                    string newSignalName;
                    destSignal = CreateXcpSignal(importedSignal, xcpProto, arrayIndex, out newSignalName);
                    // The old signal is replaced only when the factory returns an IXcpFxSignal.
                    // The replacement inherits the old Cyclic state and, below, the old Active
                    // state.
                    if (destSignal is IXcpFxSignal)
                    {
                        destSignal.Cyclic = fxBlockSignal.Cyclic;
                        // AngularSync lists take non-cyclic signals and all other types take cyclic
                        // ones. Polling lists leave Cyclic as it is.
                        bool requestedCyclic = destDaqList.DaqType != DaqType.AngularSync;
                        if (destSignal.Cyclic != requestedCyclic && destDaqList.DaqType != DaqType.Polling)
                        {
                            destSignal.Cyclic = requestedCyclic;
                            string signalGroupingInformation = requestedCyclic
                                ? string.Format(Resources.INFORMATION_SIGNAL_MOVED_TO_CYCLIC_DAQ_LIST,
                                    destSignal.Name,
                                    destDaqList.Name)
                                : string.Format(Resources.INFORMATION_SIGNAL_MOVED_TO_ANGULAR_SYNCHRON_DAQ_LIST,
                                    destSignal.Name,
                                    destDaqList.Name);

                            FireErrorMessage(signalGroupingInformation, MessageType.Info, false);
                        }

                        // The old signal is removed before its replacement is added. The
                        // replacement goes to the current list when sameDaqList holds, and to the
                        // chosen destination otherwise.
                        sourceDaqList.RemoveSignal(fxBlockSignal, false);
                        AddSignalToDaqList(destSignal, newSignalName, sameDaqList ? sourceDaqList : destDaqList,
                            fxBlockSignal.Active);
                    }
                    else
                    {
                        // Otherwise the old signal is kept and is moved only when the list
                        // changes.
                        destSignal = fxBlockSignal;
                        if (!sameDaqList)
                        {
                            bool requestedCyclic = destDaqList.DaqType != DaqType.AngularSync;
                            if (destSignal.Cyclic != requestedCyclic && destDaqList.DaqType != DaqType.Polling)
                            {
                                destSignal.Cyclic = requestedCyclic;
                                string signalGroupingInformation = requestedCyclic
                                    ? string.Format(Resources.INFORMATION_SIGNAL_MOVED_TO_CYCLIC_DAQ_LIST,
                                        destSignal.Name,
                                        destDaqList.Name)
                                    : string.Format(Resources.INFORMATION_SIGNAL_MOVED_TO_ANGULAR_SYNCHRON_DAQ_LIST,
                                        destSignal.Name,
                                        destDaqList.Name);

                                FireErrorMessage(signalGroupingInformation, MessageType.Info, false);
                            }

                            sourceDaqList.RemoveSignal(destSignal, true);
                            destDaqList.AddSignal(destSignal, true);
                        }
                    }
                }
                else if (!sameDaqList)
                {
                    // Before moving the signal between lists, Cyclic is aligned with the target
                    // list type, and the change is reported as info.
                    bool requestedCyclic = destDaqList.DaqType != DaqType.AngularSync;
                    if (destSignal.Cyclic != requestedCyclic && destDaqList.DaqType != DaqType.Polling)
                    {
                        destSignal.Cyclic = requestedCyclic;
                        string signalGroupingInformation = requestedCyclic
                            ? string.Format(Resources.INFORMATION_SIGNAL_MOVED_TO_CYCLIC_DAQ_LIST, destSignal.Name,
                                destDaqList.Name)
                            : string.Format(Resources.INFORMATION_SIGNAL_MOVED_TO_ANGULAR_SYNCHRON_DAQ_LIST,
                                destSignal.Name,
                                destDaqList.Name);
                        FireErrorMessage(signalGroupingInformation, MessageType.Info, false);
                    }

                    sourceDaqList.RemoveSignal(destSignal, true);
                    destDaqList.AddSignal(destSignal, true);
                }
            }

            // Runs for new signals and for existing ones when sync is requested.
            if (sync)
            {
                TransferSignalPropertiesToModel(importedSignal, destSignal);
                TransferArraySignalProperties(destSignal, arrayIndex, importedSignal);
                // Array elements are spaced by whole bytes. For example, BitCount 12 gives (12 +
                // 7) / 8 = 2 bytes, so element 3 sits at Address + 6. Index 0 and scalars (-1) use
                // the base address.
                destSignal.Address =
                    importedSignal.Address +
                    (arrayIndex > 0 ? (uint)(arrayIndex * ((importedSignal.BitCount + 7) / 8)) : 0);

                // Alignment is checked on the final element address, after the offset has been
                // added.
                ValidateAddressAlignment(destSignal.Address, importedSignal);
                destSignal.AddressExt = importedSignal.AddressExt;
                destSignal.SignalKey = importedSignal.SignalKey;
                destSignal.BitOperationMode = importedSignal.BitOperationMode;
                destSignal.ShiftCount = importedSignal.ShiftCount;
                destSignal.SignExtend = importedSignal.SignExtend;
                destSignal.EventNumberFixed = importedSignal.EventNumberFixed;
                destSignal.PreferedEventNumber = importedSignal.PreferedEventNumber;
                destSignal.AssignableEventNumbers = importedSignal.AssignableEventNumbers;
            }
        }

        /// <summary>
        /// Creates a detached signal carrying the basic imported fields, plus the name to apply
        /// later. The name is returned rather than set because the callers here assign it only
        /// after adding the signal to a list or page.
        /// </summary>
        private IXcpSignal CreateXcpSignal(ImportedXcpSignal importedSignal, IXcpProtocol xcpProto, int arrayIndex,
            out string newSignalName)
        {
            IXcpSignal destSignal;
            // With split FlexRay names, every new signal comes from CreateXcpFxSignal, regardless
            // of its signal type.
            if (xcpProto is IXcpProtocolIxxatFlexRay && SplitFlexRaySignalNames)
            {
                destSignal = Factory.CreateXcpFxSignal();
            }
            else
            {
                destSignal = Factory.CreateXcpSignal(importedSignal.SignalType);
            }

            // Array elements (index 0 and up) get a generated element name; scalars use the
            // imported name.
            if (arrayIndex >= 0)
                newSignalName = GetArraySignalName(importedSignal, arrayIndex, SupportsMultidimensionalArrays);
            else
                newSignalName = importedSignal.Name;
            // Uses the same byte-based element offset as the sync step in the core transfer.
            destSignal.Address =
                importedSignal.Address + (arrayIndex > 0 ? (uint)(arrayIndex * ((importedSignal.BitCount + 7) / 8)) : 0);
            destSignal.AddressExt = importedSignal.AddressExt;
            destSignal.BitCount = importedSignal.BitCount;
            destSignal.DataType = importedSignal.DataType;
            destSignal.EventNumberFixed = importedSignal.EventNumberFixed;
            destSignal.PreferedEventNumber = importedSignal.PreferedEventNumber;
            destSignal.AssignableEventNumbers = importedSignal.AssignableEventNumbers;
            return destSignal;
        }

        /// <summary>
        /// Attaches a signal to a DAQ list first, then applies its name and active state. A failure
        /// in either setter is reported as a warning and does not stop the import.
        /// </summary>
        private void AddSignalToDaqList(IXcpSignal destSignal, string newSignalName, IXcpDaqList destDaqList,
            bool activate)
        {
            destDaqList.AddSignal(destSignal, false);
            try
            {
                destSignal.Name = newSignalName;
            }
            catch (Exception ex)
            {
                string msg = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_NAME, newSignalName, destSignal.Name, ex.Message);

                FireErrorMessage(msg, MessageType.Warning, false);
            }

            try
            {
                destSignal.Active = activate;
            }
            catch (Exception ex)
            {
                string msg = string.Format(Resources.WARNING_UNABLE_TO_SET_SIGNAL_ACTIVE, destSignal.Name, ex.Message);

                FireErrorMessage(msg, MessageType.Warning, false);
            }
        }

        /// <summary>
        /// Scalar entry point: reuses the first element stored under the signal key, if any. It
        /// passes -1 as the array index and an empty array list name, so no list override applies.
        /// </summary>
        private void TransferXcpSignalToModel(ImportedXcpSignal importedSignal, IXcpProtocol xcpProto,
            IDictionary<string, List<IArraySignal>> oldArraySignalList, bool configViaDaqList, bool sync)
        {
            IXcpSignal destSignal = null;
            if (oldArraySignalList.ContainsKey(importedSignal.SignalKey))
            {
                List<IArraySignal> arraySignalElements = oldArraySignalList[importedSignal.SignalKey];
                destSignal = (arraySignalElements[0] as IXcpSignal);
                // The whole key is removed, so a later lookup for the same key finds nothing and
                // leads to a new signal.
                oldArraySignalList.Remove(importedSignal.SignalKey);
            }

            TransferXcpSignalToModel(importedSignal, xcpProto, destSignal, -1, string.Empty, configViaDaqList, sync,
                false);
        }

        /// <summary>
        /// Array-element entry point: takes the matching old element out of the list stored under
        /// the key, and drops the key once no elements remain.
        /// </summary>
        private void TransferXcpArraySignalToModel(ImportedXcpSignal importedSignal, int arrayIndex,
            string arrayDaqListName,
            IXcpProtocol xcpProto, IDictionary<string, List<IArraySignal>> oldArraySignalList, bool configViaDaqList,
            bool sync, bool arraySignalUsesDifferentDaqLists)
        {
            IXcpSignal destSignal = null;
            if (oldArraySignalList.ContainsKey(importedSignal.SignalKey))
            {
                List<IArraySignal> arraySignalElements = oldArraySignalList[importedSignal.SignalKey];
                // Multidimensional elements are searched with FindArraySignal, one-dimensional
                // ones by ArrayIndex. Because && binds before ||, a Z size above 1 selects
                // FindArraySignal even when SupportsMultidimensionalArrays is false.
                if ((SupportsMultidimensionalArrays && (importedSignal.ArrayDimensionSizeY > 1)) || (importedSignal.ArrayDimensionSizeZ > 1))
                {
                    destSignal = (FindArraySignal(importedSignal, arrayIndex, arraySignalElements) as IXcpSignal);
                }
                else
                {
                    destSignal =
                        arraySignalElements.Find(o => o.ArrayIndex == arrayIndex) as
                            IXcpSignal;
                }

                // Removing the matched element keeps it from being reused for another index of the
                // same key.
                if (destSignal != null)
                    oldArraySignalList[importedSignal.SignalKey].Remove(destSignal);
                if (oldArraySignalList[importedSignal.SignalKey].Count < 1)
                {
                    oldArraySignalList.Remove(importedSignal.SignalKey);
                }
            }

            TransferXcpSignalToModel(importedSignal, xcpProto, destSignal, arrayIndex, arrayDaqListName,
                configViaDaqList, sync, arraySignalUsesDifferentDaqLists);
        }

        /// <summary>
        /// Returns a CAN DAQ transport layer when the protocol's transport layer is CAN, and null
        /// for every other transport.
        /// </summary>
        private IXcpDaqTransLayer CreateXcpDaqTransLayer(IXcpProtocol xcpProto)
        {
            IXcpDaqTransLayer daqLayer = null;
            if (xcpProto.TransportLayer is IXcpProtocolCan)
            {
                daqLayer = Factory.CreateXcpDaqCan();
            }

            return daqLayer;
        }
        #endregion//Private members
    }//class ImportHandlerNoUi
}//namespace CALVETIX.Import.Handler
