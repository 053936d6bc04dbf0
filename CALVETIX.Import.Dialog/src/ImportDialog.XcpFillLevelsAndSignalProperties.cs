/*
 * Builds protocol copies that carry the dialog's DAQ lists, spreads the signals of a protocol's
 * default DAQ list across the dialog's DAQ lists, and fills property-grid category rows with a
 * signal's settings. The protocol copies and CalculateFillLevels both read the shared daqLists
 * collection. CalculateFillLevels also reads and extends the shared oldSignalList dictionary, so a
 * signal object built in one run is found again by name in later runs. CalculateFillLevels empties
 * every dialog list first, then re-adds signals, and resolves each target list through the two
 * FindAssignedXcpDaqList overloads. AddSignalProperties builds the grid rows by calling the base,
 * bit operation and scaling helpers in a fixed order, so the rows appear in that order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;

using CALVETIX;
using CALVETIX.Import.Handler;
using CALVETIX.Import.CanDbImporter;
using CALVETIX.Import.LdfImporter;
using CALVETIX.Import.DiagnosticImporter;
using CALVETIX.Import.PDXImporter;
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Import.FibexImporter;
using CALVETIX.Import.ASAP2Importer;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Visual.Dialogs;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Import.Dialog
{
    /// <summary>
    /// Form for dialog import
    /// </summary>
    public partial class ImportDialog : IPEForm
    {
        /// <summary>
        /// Returns a new XCP protocol of the same transport class as xcpProto, built with that
        /// class's copy constructor. It then receives the dialog's DAQ lists and the source's
        /// calibration pages. A protocol type not listed in the switch returns null before anything
        /// is copied.
        /// </summary>
        private ImportedProtocolXcp CreateDummyXcpProtocol(ImportedProtocolXcp xcpProto)
        {
            ImportedProtocolXcp newXcpProto;
            // Each case casts xcpProto to the class that matches its ProtocolType, so an object
            // whose runtime type disagrees with its ProtocolType throws InvalidCastException here.
            switch (xcpProto.ProtocolType)
            {
                case ProtocolTypes.XCPonCAN:
                {
                    newXcpProto = new ImportedProtocolXcpOnCan((ImportedProtocolXcpOnCan) xcpProto);
                    break;
                }
                case ProtocolTypes.XCPonCANFD:
                {
                    newXcpProto = new ImportedProtocolXcpOnCanFd((ImportedProtocolXcpOnCanFd) xcpProto);
                    break;
                }
                case ProtocolTypes.XCPonFlexRay:
                {
                    newXcpProto = new ImportedProtocolXcpOnFlexRay((ImportedProtocolXcpOnFlexRay) xcpProto);
                    break;
                }
                case ProtocolTypes.XCPonTCP:
                {
                    newXcpProto = new ImportedProtocolXcpOnTcp((ImportedProtocolXcpOnTcp) xcpProto);
                    break;
                }
                case ProtocolTypes.XCPonTCPfx:
                {
                    newXcpProto = new ImportedProtocolXcpOnIxxatFlexRay((ImportedProtocolXcpOnIxxatFlexRay) xcpProto);
                    break;
                }
                case ProtocolTypes.XCPonUDP:
                {
                    newXcpProto = new ImportedProtocolXcpOnUdp((ImportedProtocolXcpOnUdp) xcpProto);
                    break;
                }
                default:
                    return null;
            }

            // The lists come from the dialog's daqLists field, not from xcpProto, so the copy
            // holds the DAQ lists as currently configured in the dialog. The explicit cast throws
            // if an entry does not implement IXcpDaqList.
            foreach (ImportedDialogDaqList daqListProto in daqLists)
            {
                var daqList = (IXcpDaqList) daqListProto;

                // skip default event list
                if (daqList.DaqType == DaqType.NotAssigned)
                    continue;

                newXcpProto.AddDaqList(daqList);
            }

            // Calibration pages are taken from the source protocol, one Add call per page, in the
            // source's order.
            foreach (ICalibrationPage calPage in xcpProto.CalibrationPages)
            {
                newXcpProto.CalibrationPages.Add(calPage);
            }

            return newXcpProto;
        }

        /// <summary>
        /// CCP counterpart of CreateDummyXcpProtocol. There is a single CCP protocol class, so no
        /// type switch is needed and the result is never null.
        /// </summary>
        private ImportedProtocolCcp CreateDummyCcpProtocol(ImportedProtocolCcp ccpProto)
        {
            var newCcpProto = new ImportedProtocolCcp(ccpProto);

            foreach (ImportedDialogDaqList daqListProto in daqLists)
            {
                // Entries of daqLists must implement ICcpDaqList on this path, otherwise the cast
                // throws InvalidCastException.
                var daqList = (ICcpDaqList) daqListProto;
                
                // skip default event list
                if (daqList.DaqType == DaqType.NotAssigned)
                    continue;

                newCcpProto.AddDaqList(daqList);
            }

            foreach (ICalibrationPage calPage in ccpProto.CalibrationPages)
            {
                newCcpProto.CalibrationPages.Add(calPage);
            }

            return newCcpProto;
        }

        /// <summary>
        /// Rebuilds the contents of every dialog DAQ list from the signals of the protocol's first
        /// DAQ list. Each signal is routed to one or more target lists, taken from its CSV element
        /// assignment or from its own DaqList. Each routed signal or array element is added as an
        /// ImportedXcpSignal, taken from oldSignalList or registered there. On the way, the
        /// signal's Selected flag and the Active flag of predefined lists are set.
        /// </summary>
        private void CalculateFillLevels(ImportedProtocolXcp xcpProto)
        {
            // dont calculate fill levels if the corresponding daq lists are not available for
            // configuration (happens if no variant coding is selected for the selected protocol or
            // the selected protocol doesn't support variant coding)

            if (!ConfigViaDaqLists)
                return;

            // inactivate all predefined daq lists
            foreach (ImportedDialogDaqList daqListProto in daqLists)
            {
                // Predefined lists start each run inactive and are switched on further down only
                // when a selected signal is routed to them.
                var predefinedDaqListProto = daqListProto as ImportedXcpPredefinedDaqList;
                if (predefinedDaqListProto != null)
                    predefinedDaqListProto.Active = false;

                // Emptying every list first keeps repeated calls from adding signals on top of
                // those from an earlier run.
                daqListProto.Clear();
            }

            // The first entry of DaqListList is the sole source of signals. If it is not an
            // ImportedXcpDaqList, the 'as' yields null and the null-forgiving calls below throw
            // NullReferenceException. An empty DaqListList throws ArgumentOutOfRangeException
            // here.
            var defaultDaqListProto = xcpProto.DaqListList[0] as ImportedXcpDaqList;

            // import only active signals if there are no predefined daq lists in the daq list container
            bool combinedMode = false;
            // combinedMode becomes true as soon as any dialog list is predefined. It decides both
            // which signals are read and how the FindAssignedXcpDaqList overloads choose a target.
            foreach (ImportedDialogDaqList daqListProto in daqLists)
            {
                if (daqListProto is ImportedXcpPredefinedDaqList)
                {
                    combinedMode = true;
                    break;
                }
            }

            // In combined mode all signals of the default list are read, inactive ones included;
            // otherwise only those the list reports as active.
            var importedSignals = combinedMode ? defaultDaqListProto!.GetSignalList() : defaultDaqListProto!.GetActiveSignalList();

            foreach (ImportedXcpSignal signal in importedSignals)
            {
                // daqListList collects every dialog list this signal goes into; a signal that
                // resolves to no list is skipped entirely.
                var daqListList = new List<ImportedDialogDaqList>();

                // A CSV assignment maps element indexes (the keys) to list names (the values); the
                // distinct names, in first-seen order, become the targets. Example: {0:"",
                // 1:"Fast", 2:"Fast"} yields the names "" and "Fast", so the signal is routed to
                // its own list and to the list named Fast.
                if (signal.CsvArrayIndexList != null && signal.CsvArrayIndexList.Count > 0)
                {
                    var daqListNames = new List<string>();
                    foreach (var key in signal.CsvArrayIndexList.Keys)
                    {
                        var daqListName = signal.CsvArrayIndexList[key];
                        if (!daqListNames.Contains(daqListName))
                        {
                            daqListNames.Add(daqListName);
                        }
                    }

                    foreach (var daqListName in daqListNames)
                    {
                        ImportedDialogDaqList importedDaqList;
                        // An empty name means the element stays with the list the signal itself
                        // belongs to, found by matching name, event number, list number and DAQ
                        // type.
                        if (string.IsNullOrEmpty(daqListName))
                        {
                            importedDaqList = FindAssignedXcpDaqList(signal, combinedMode);
                        }
                        else
                        {
                            importedDaqList = FindAssignedXcpDaqList(signal, daqListName, combinedMode);
                        }

                        // A name that matches no dialog list is dropped without notice.
                        if (importedDaqList != null)
                            daqListList.Add(importedDaqList);
                    }
                }
                else
                {
                    // Without a CSV assignment the signal's own list is the only candidate target.
                    var importedDaqList = FindAssignedXcpDaqList(signal, combinedMode);
                    if (importedDaqList != null)
                        daqListList.Add(importedDaqList);
                }

                if (daqListList.Count < 1)
                    continue;

                // A signal can land in several lists; each pass applies the selection rules for
                // that one target.
                foreach (ImportedDialogDaqList importedDaqList in daqListList)
                {
                    // destDaqListProto is null when the target does not implement IXcpDaqList, and
                    // the skip test below then counts it as not predefined. An unselected signal
                    // therefore only ever reaches predefined lists.
                    var destDaqListProto = importedDaqList as IXcpDaqList;

                    // skip default daq list if signal was not selected in the
                    // measobject parameter dialog
                    if (!signal.Selected && (destDaqListProto == null || !destDaqListProto.IsPredefined))
                        continue;

                    // With SplitArray set, ArrayIndex acts as the element count, and each element
                    // becomes its own signal named Name[i]. Example: signal Speed, ArrayIndex 3,
                    // CSV {0:"", 2:"Fast"}, targets own list L and list Fast. For L, element 0
                    // passes (empty name, L is the own list); element 1 is absent from the CSV;
                    // element 2 names Fast, so only Speed[0] is added. For Fast, element 0 fails
                    // because Fast is not the own list, and element 2 passes, giving Speed[2].
                    if (signal.SplitArray == true)
                    {
                        // import each array member signal separately
                        for (var i = 0; i < signal.ArrayIndex; i++)
                        {
                            // array members not existing in the csv file were not selected for import
                            if (signal.CsvArrayIndexList is { Count: > 0 } && !signal.CsvArrayIndexList.Keys.Contains(i))
                                continue;

                            // An element whose CSV entry names a different list is skipped, so
                            // each element is added only to the list the CSV assigns it to. An
                            // element with an empty name goes only to the signal's own list.
                            if (signal.CsvArrayIndexList is { Count: > 0 } && (string.IsNullOrEmpty(signal.CsvArrayIndexList[i]) ?
                                importedDaqList != FindAssignedXcpDaqList(signal, combinedMode) : signal.CsvArrayIndexList[i] != destDaqListProto.Name))
                                continue;

                            // This name is the key into oldSignalList, so the same element
                            // resolves to one shared object across calls and across target lists.
                            var signalName = $@"{signal.Name}[{i}]";

                            ImportedXcpSignal arrayMemberSignal;

                            // check if signal already exists in the oldSignalList
                            if (oldSignalList.ContainsKey(signalName))
                            {
                                // signal already added to daq list, reuse
                                arrayMemberSignal = oldSignalList[signalName] as ImportedXcpSignal;
                                // Selected is first reset from the parent signal, and the
                                // predefined-list rules below may then override it. Because the
                                // object is shared, it carries the value written for whichever
                                // target list is processed last.
                                arrayMemberSignal.Selected = signal.Selected;
                            }
                            else
                            {
                                // not found, add signal to daq list and to oldSignalList container
                                arrayMemberSignal = new ImportedXcpSignal(
                                    true,
                                    signal.Name,
                                    signal,
                                    i);
                                arrayMemberSignal.Selected = signal.Selected;
                                // The element signal is registered before it is added to any list,
                                // so a second target list for the same element reuses this object
                                // instead of creating another.
                                oldSignalList.Add(signalName, arrayMemberSignal);
                            }

                            if (arrayMemberSignal != null)
                            {
                                // predefined daq lists: activate predefined daq list
                                if (destDaqListProto is ImportedXcpPredefinedDaqList predefinedDaqList)
                                {
                                    // Once a predefined list is active, every element routed to it
                                    // is marked selected, even if the parent signal is not.
                                    // Because activation happens on the first selected signal,
                                    // processing order matters. Example: an unselected signal
                                    // routed to list P before any selected one stays unselected,
                                    // while one routed after a selected signal becomes selected.
                                    if (predefinedDaqList.Active)
                                    {
                                        // already active, add it to daq list
                                        arrayMemberSignal.Selected = true;
                                    }
                                    else
                                    {
                                        // not active, if signal is selected, activate daq list and add
                                        // signal to daq list.
                                        if (signal.Selected)
                                        {
                                            // Activation stays in effect for all later signals in
                                            // this run, since Active was reset only at the start
                                            // of the method.
                                            predefinedDaqList.Active = true;
                                            arrayMemberSignal.Selected = true;
                                        }
                                        else
                                        {
                                            arrayMemberSignal.Selected = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // std daq lists: add signal if it was selected
                                    arrayMemberSignal.Selected = signal.Selected;
                                }

                                importedDaqList.AddSignal(arrayMemberSignal, false);
                            }
                        }
                    }
                    else
                    {
                        // import array signal as is

                        // modified names of array signal
                        var signalName = signal.ArrayIndex >= 0 ? signal.Name + "[0]" : signal.Name;

                        // Without splitting, the signal is added whole. An array signal
                        // (ArrayIndex 0 or more) is keyed as Name[0] and built with index 0; a
                        // signal with negative ArrayIndex keeps its plain name and index -1.
                        // Example: a four-element array Speed is stored once under Speed[0]. CSV
                        // element assignments are not checked per element here, so the whole
                        // signal goes to every target found.
                        ImportedXcpSignal xcpSignal;

                        // check if signal already exists in the oldSignalList
                        if (oldSignalList.ContainsKey(signalName))
                        {
                            // signal already added to daq list, reuse
                            xcpSignal = oldSignalList[signalName] as ImportedXcpSignal;
                            xcpSignal.Selected = signal.Selected;
                        }
                        else
                        {
                            // not found, add signal to daq list and to oldSignalList container
                            xcpSignal = new ImportedXcpSignal(
                                true,
                                signal.Name,
                                signal,
                                signal.ArrayIndex >= 0 ? 0 : -1);
                            xcpSignal.Selected = signal.Selected;
                            // Registered under the same key rule as above, so a later call with
                            // this signal reuses this object.
                            oldSignalList.Add(signalName, xcpSignal);
                        }

                        if (xcpSignal != null)
                        {
                            // predefined daq lists: activate predefined daq list
                            if (destDaqListProto is ImportedXcpPredefinedDaqList predefinedDaqList)
                            {
                                // The same activation rules as for split array elements apply,
                                // including the dependence on the order in which signals are
                                // processed.
                                if (predefinedDaqList.Active)
                                {
                                    // already active, add it to daq list
                                    xcpSignal.Selected = true;
                                }
                                else
                                {
                                    // not active, if signal is selected, activate daq list and add
                                    // signal to daq list.
                                    if (signal.Selected)
                                    {
                                        predefinedDaqList.Active = true;
                                        xcpSignal.Selected = true;
                                    }
                                    else
                                    {
                                        xcpSignal.Selected = false;
                                    }
                                }
                            }
                            else
                            {
                                // std daq lists: add signal if it was selected
                                xcpSignal.Selected = signal.Selected;
                            }

                            importedDaqList.AddSignal(xcpSignal, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds the dialog list that matches the signal's own DaqList on name, event number, list
        /// number and DAQ type. Without predefined lists, the first match is returned, or null if
        /// there is none. In combined mode, all matches are collected and FindSignalDaqList chooses
        /// among them, with null when nothing matches.
        /// </summary>
        private ImportedDialogDaqList FindAssignedXcpDaqList(ImportedXcpSignal sig,
                                                             bool containsPredefinedDaqList)
        {
            ImportedDialogDaqList importedDaqList;

            // List<T>.Find returns null when no element matches, which callers treat as no target
            // for this signal.
            if (!containsPredefinedDaqList)
            {
                // just one std list: search for signals daq list
                // compare day list name and daq list number
                importedDaqList = daqLists.Find(o => o.Name.Equals(sig.DaqList.Name) &&
                                                     o.EventNumber == sig.DaqList.EventNumber &&
                                                     o.ListNumber == sig.DaqList.ListNumber &&
                                                     o.DaqType == sig.DaqList.DaqType);
            }
            else
            {
                // combined mode: more than one std daq list and one predefined: copy signals defined
                // by the predefined daq list to all std daq lists (dst and stim)
                var dstDaqLists = daqLists.FindAll(o => o.Name.Equals(sig.DaqList.Name) &&
                                                        o.EventNumber == sig.DaqList.EventNumber &&
                                                        o.ListNumber == sig.DaqList.ListNumber &&
                                                        o.DaqType == sig.DaqList.DaqType);

                // no std daqlist, we are done
                if (dstDaqLists.Count < 1)
                    return null;

                importedDaqList = FindSignalDaqList(dstDaqLists, sig);
            }

            return importedDaqList;
        }

        /// <summary>
        /// Works like the overload above but matches on list name only, as given by a CSV
        /// assignment; event number, list number and DAQ type are ignored. When several dialog
        /// lists share the name, the non-combined path takes the first in daqLists order. Name
        /// comparison uses string.Equals and is case-sensitive.
        /// </summary>
        private ImportedDialogDaqList FindAssignedXcpDaqList(ImportedXcpSignal sig, string daqListName,
                                                             bool containsPredefinedDaqList)
        {
            ImportedDialogDaqList importedDaqList;

            if (!containsPredefinedDaqList)
            {
                importedDaqList = daqLists.Find(o => o.Name.Equals(daqListName));
            }
            else
            {
                // combined mode: more than one std daq list and one predefined: copy signals defined
                // by the predefined daq list to all std daq lists (dst and stim)
                var dstDaqLists = daqLists.FindAll(o => o.Name.Equals(daqListName));

                // no std daqlist, we are done
                if (dstDaqLists.Count < 1)
                    return null;

                importedDaqList = FindSignalDaqList(dstDaqLists, sig);
            }

            return importedDaqList;
        }
        
        /// <summary>
        /// Appends byte order, data type and bit count rows to signalRow. For each row, a set Mixed
        /// flag shows an empty string instead of the signal's value.
        /// </summary>
        private static void AddSignalBaseProperties(CategoryRow signalRow, ImportedSignalBase signal)
        {
            signalRow.ChildRows.AddRange(new BaseRow[]
            {
                // byte order
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_BYTE_ORDER,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_BYTE_ORDER,
                    signal.ByteOrderMixed
                        ? string.Empty
                        : signal.ByteOrder.GetByteOrderName()),

                // data type
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_DATA_TYPE,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_DATA_TYPE,
                    signal.DataTypeMixed
                        ? string.Empty
                        : signal.DataTypeName),

                // bit count
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_BIT_COUNT,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_COUNT,
                    signal.BitCountMixed
                        ? string.Empty
                        : signal.BitCount.ToString()),
            });
        }

        /// <summary>
        /// Appends physical min and max, unit, gain and offset rows, then a compu method row only
        /// when the signal names one. Min and max are also left empty for data types that IsNumber
        /// rejects, so a non-numeric signal shows no range. Whether the compu method row appears
        /// depends on this signal's own CompuMethod; when the value is marked mixed, the row is
        /// added but left blank.
        /// </summary>
        private static void AddSignalScalingProperties(CategoryRow signalRow, ImportedSignalBase signal)
        {
            signalRow.ChildRows.AddRange(new BaseRow[]
            {
                // physical min
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_PHYSICAL_MIN,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_PHYSICAL_MIN,
                    signal.PhysMinMixed || !signal.DataType.IsNumber()
                    ? string.Empty
                    : signal.PhysMin.ToString()),

                // physical max
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_PHYSICAL_MAX,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_PHYSICAL_MAX,
                    signal.PhysMaxMixed || !signal.DataType.IsNumber()
                    ? string.Empty
                    : signal.PhysMax.ToString()),

                // unit
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_UNIT,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_UNIT,
                    signal.UnitMixed
                        ? string.Empty
                        : signal.Unit),

                // gain
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_GAIN,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_GAIN,
                    signal.GainMixed
                        ? string.Empty
                        : signal.Gain.ToString()),

                // offset
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_OFFSET,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_OFFSET,
                    signal.OffsetMixed
                        ? string.Empty
                        : signal.Offset.ToString()),
            });

            // compu method name
            if (!string.IsNullOrEmpty(signal.CompuMethod))
            {
                signalRow.ChildRows.AddRange(new BaseRow[]
                {
                    SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_COMPU_METHOD_NAME,
                            Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_COMPU_METHOD_NAME,
                            signal.CompuMethodMixed
                                ? string.Empty
                                : signal.CompuMethod)
                });
            }
        }

        /// <summary>
        /// Reads bit operation mode, shift count and sign extend from a CCP, XCP or KWP-on-CAN
        /// signal and appends three rows; any other signal type returns without adding rows. The
        /// interface checks run in that order, so a signal implementing more than one takes the
        /// first matching branch. After the interface test, the signal is cast to the matching
        /// imported class, which throws if it is a different implementation.
        /// </summary>
        private static void AddSignalBitOperationProperties(CategoryRow signalRow, ImportedSignalBase signal)
        {
            BitOperationModeUi bitOperationMode;
            bool signExtend;
            uint shiftCount;
            var bitOperationModeMixed = false;

            if (signal is ICcpSignal ccpSignal)
            {
                // The mode value is cast to BitOperationModeUi, so ToString below shows that
                // enum's member name, or the plain number if no member has that value.
                bitOperationMode = (BitOperationModeUi)ccpSignal.BitOperationMode;
                shiftCount = ccpSignal.ShiftCount;
                signExtend = ccpSignal.SignExtend;

                var importedCcpSignal = (ImportedCcpSignal) signal;
                bitOperationModeMixed = importedCcpSignal.BitOperationModeMixed;
                var shiftCountMixed = importedCcpSignal.ShiftCountMixed;
                var signExtendMixed = importedCcpSignal.SignExtendMixed;
            }
            else if (signal is IXcpSignal xcpSignal)
            {
                bitOperationMode = (BitOperationModeUi)xcpSignal.BitOperationMode;
                shiftCount = xcpSignal.ShiftCount;
                signExtend = xcpSignal.SignExtend;

                var importedXcpSignal = (ImportedXcpSignal) signal;
                bitOperationModeMixed = importedXcpSignal.BitOperationModeMixed;
                var shiftCountMixed = importedXcpSignal.ShiftCountMixed;
                var signExtendMixed = importedXcpSignal.SignExtendMixed;
            }
            else if (signal is IKwpOnCanSignal kwpSignal)
            {
                bitOperationMode = (BitOperationModeUi)kwpSignal.BitOperationMode;
                shiftCount = kwpSignal.ShiftCount;
                signExtend = kwpSignal.SignExtend;

                var importedKwpSignal = (ImportedKwpOnCanSignal) signal;
                bitOperationModeMixed = importedKwpSignal.BitOperationModeMixed;
                var shiftCountMixed = importedKwpSignal.ShiftCountMixed;
                var signExtendMixed = importedKwpSignal.SignExtendMixed;
            }
            else
            {
                return;
            }

            // All three rows take their choice between blank and value from bitOperationModeMixed.
            signalRow.ChildRows.AddRange(new BaseRow[]
            {
                // bit shift mode
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_BIT_SHIFT_MODE,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_SHIFT_MODE,
                    bitOperationModeMixed
                        ? string.Empty
                        : bitOperationMode.ToString()),

                // bit shift count
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_BIT_SHIFT_COUNT,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_SHIFT_COUNT,
                    bitOperationModeMixed
                        ?  string.Empty
                        : shiftCount),

                // sign extend
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_SIGN_EXTEND,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_SIGN_EXTEND,
                    bitOperationModeMixed
                        ?  string.Empty
                        : signExtend),
            });
        }

        /// <summary>
        /// Fills a signal's category row in a fixed order: base properties, start bit, bit mask,
        /// bit operation, scaling, an initial value row when UseInitialValue is set, and finally
        /// data direction. Reordering these calls reorders the rows in the grid.
        /// </summary>
        private static void AddSignalProperties(CategoryRow signalRow, ImportedSignalBase signal)
        {
            AddSignalBaseProperties(signalRow, signal);

            // A known bit mask gets a hex editor; a mixed one becomes a plain empty-string row
            // with no editor type.
            signalRow.ChildRows.AddRange(new BaseRow[]
            {
                // start bit
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_START_BIT,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_START_BIT,
                    signal.StartBitMixed
                        ? string.Empty
                        : signal.StartBit.ToString()),

                // bitmask
                signal.BitMaskMixed ?
                    SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_BIT_MASK,
                        Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_MASK,
                        string.Empty) :
                    SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_BIT_MASK,
                        Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_BIT_MASK,
                        signal.BitMask,
                        ProtocolSpecificGridColumn.EditorTypes.HexEdit)
            });

            //  bit operation grid rows
            AddSignalBitOperationProperties(signalRow, signal);

            //  scaling grid rows
            AddSignalScalingProperties(signalRow, signal);

            // initial value if available
            if (signal.UseInitialValue)
            {
                // Decodes the raw InitialValue bytes according to the data type: integer types go
                // into uInitialValue, float types into dInitialValue. Any other data type leaves
                // both at 0.
                ulong uInitialValue = 0;
                double dInitialValue = 0;
                switch (signal.DataType)
                {
                    // Eight-bit types take only the first byte; an empty array throws
                    // IndexOutOfRangeException.
                    case DataType.INT8:
                    case DataType.U_INT8:
                        uInitialValue = signal.InitialValue[0];
                        break;
                    case DataType.INT16:
                    case DataType.U_INT16:
                        // BitConverter reads in the machine's byte order, and signed types are
                        // read as unsigned. On a little-endian machine, INT16 bytes FE FF give
                        // 65534, shown by the hex editor rather than as -2. An array shorter than
                        // the type's size makes BitConverter throw.
                        uInitialValue = BitConverter.ToUInt16(signal.InitialValue, 0);
                        break;
                    case DataType.INT32:
                    case DataType.U_INT32:
                        uInitialValue = BitConverter.ToUInt32(signal.InitialValue, 0);
                        break;
                    case DataType.INT64:
                    case DataType.U_INT64:
                        uInitialValue = BitConverter.ToUInt64(signal.InitialValue, 0);
                        break;
                    case DataType.FLOAT32:
                        // The float is widened to double for display, so it keeps single precision
                        // rather than becoming the nearest double to its decimal form.
                        dInitialValue = BitConverter.ToSingle(signal.InitialValue, 0);
                        break;
                    case DataType.FLOAT64:
                        dInitialValue = BitConverter.ToDouble(signal.InitialValue, 0);
                        break;
                    default:
                        break;
                }

                // Float types get a plain numeric row and integer types a hex editor that defaults
                // to decimal. A mixed value gets an empty row whatever its type.
                signalRow.ChildRows.AddRange(new BaseRow[]
                {
                    // initial value
                    signal.InitialValueMixed
                        ? SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_INITIAL_VALUE,
                            Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_INITIAL_VALUE,
                            string.Empty)
                        : signal.DataType == DataType.FLOAT32 || signal.DataType == DataType.FLOAT64
                        ? SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_INITIAL_VALUE,
                            Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_INITIAL_VALUE,
                            dInitialValue)
                        : SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_INITIAL_VALUE,
                            Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_INITIAL_VALUE,
                            uInitialValue,
                            ProtocolSpecificGridColumn.EditorTypes.HexEditDecimalDefault)
                });
            }

            // data direction
            AddDataDirectionSignalProperties(signalRow, signal);
        }

        /// <summary>
        /// Adds two rows. The digits row shows the count after the decimal point when it is 0 or
        /// more, and the automatic resource text when it is negative; for example, 3 shows "3" and
        /// -1 shows the automatic text. The data direction row is a nullable bool: null when mixed,
        /// otherwise true only for OUTPUT.
        /// </summary>
        private static void AddA2LSignalProperties(CategoryRow signalRow, ImportedSignalBase signal)
        {
            signalRow.ChildRows.AddRange(new BaseRow[]
            {
                // digits after decimal point
                SetupPropertyRow(IMPORT_PROPERTY_SIGNAL_DIGITS,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_DIGITS,
                    signal.DigitsAfterDecimalPointMixed
                        ? string.Empty
                        : signal.DigitsAfterDecimalPoint >= 0 ? signal.DigitsAfterDecimalPoint.ToString() :
                        Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_DIGITS_AUTOMATIC),

                // data direction
                SetupBoolPropertyRow(IMPORT_PROPERTY_SIGNAL_DATA_DIRECTION,
                    Properties.Resources.PROPERTY_GRID_SIGNAL_PROP_DATA_DIRECTION,
                    signal.DataDirectionMixed
                        ? (bool?) null
                        : signal.DataDirection == DataDirection.OUTPUT)
            });
        }
    }
}
