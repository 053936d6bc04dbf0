/*
 * Builds and refreshes the DAQ list and bus load sections of the signal property grid for CCP and
 * XCP imports, and opens the DAQ list fill dialog from a grid button. UpdateDaqListFillLevels and
 * UpdateBusLoad look only at the first signal in Project.SignalList and then either set up rows or
 * update the rows already shown. For CCP, setup rebuilds the DAQ list category in grid row 4, and
 * update rewrites only the fill-level rows, at positions that depend on the layout setup built.
 * CalculateFillLevels empties the shared daqLists and fills them again with the selected signals,
 * reusing per-signal objects cached in oldSignalList so that repeated recalculation does not
 * create duplicates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using DevExpress.LookAndFeel;
using CALVETIX.Import.Dialog.Properties;
using DevExpress.XtraTreeList;
using System.IO.Compression;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using System.Collections;
using DevExpress.XtraTreeList.Nodes;
using System.Linq;
using CALVETIX.Visual.Dialogs;
using DevExpress.XtraTreeList.Columns;
using CALVETIX.Import.ASAP2Importer;
using Mod = CALVETIX.Import.Handler;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;
using CALVETIX.Visual.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.Data;
using CALVETIX.Shared;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.Import.Dialog {
    public partial class ImportDialog : IPEForm {

        /// <summary>
        /// The button Tag holds either a list of DAQ lists or a single DAQ list. A list is accepted
        /// if at least one member is TimeSync or AngularSync. A single list must itself be one of
        /// those two types, and any other case throws. The export directory is kept in lastCsvDir
        /// between openings.
        /// </summary>
        private void buttonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
            // When Tag holds a single DAQ list, this cast gives null and the else branch is taken.
            // If Tag is neither type, the cast to IDaqList there throws InvalidCastException.
            IList<IDaqList> l = e.Button.Tag as IList<IDaqList>;

            DaqListFillForm form;

            if (l != null) {
                bool containsDAQ = false;

                foreach (IDaqList dl in l) {
                    if (dl.DaqType == DaqType.TimeSync || dl.DaqType == DaqType.AngularSync) {
                        containsDAQ = true;
                        break;
                    }
                }
                if (!containsDAQ) {
                    throw new Exception("DaqListFillForm can not be used without a cyclic or a angular synchronous DAQ list.");
                }
                form = new DaqListFillForm(l);
            }
            else {
                IDaqList dl = (IDaqList)e.Button.Tag;
                if (dl.DaqType != DaqType.TimeSync && dl.DaqType != DaqType.AngularSync) {
                    throw new Exception("DaqListFillForm: Only cyclic or a angular synchronous DAQ list are supported.");
                }
                form = new DaqListFillForm(dl);
            }

            // On first use, the dialog starts in the directory of the project's source file.
            if (string.IsNullOrEmpty(lastCsvDir)) {
                FileInfo fi = new FileInfo(Project.SourceFilename);
                lastCsvDir = fi.DirectoryName;
            }

            form.ExportPath = lastCsvDir;
            form.DisplaySignalSizes = true;

            form.AdaptToSkin(DevExpress.Skins.CommonSkins.GetSkin(LookAndFeel));
            form.Icon = Icon;
            form.ShowDialog(this);

            // An empty ExportPath after the dialog closes leaves the previous directory in place
            // for the next opening.
            if (!string.IsNullOrEmpty(form.ExportPath)) {
                lastCsvDir = form.ExportPath;
            }
        }

        /// <summary>
        /// Writes five consecutive rows from startIndex: the overall fill level, then the free 64,
        /// 32, 16 and 8-bit signal counts. Each row's back colour is switched on when that budget
        /// is exceeded. The pairings below map FreeSignals index 3 to 64-bit, 2 to 32-bit, 1 to
        /// 16-bit and 0 to 8-bit. Nothing happens unless ConfigViaDaqLists is set.
        /// </summary>
        private void UpdateDaqListFillLevelInfo(VGridRows propertyRows, ImportedDialogDaqList importerDaqList, int startIndex) {
            if (ConfigViaDaqLists && importerDaqList != null) {
                FillLevelInfo fillLevelInfo = DaqListFillLevelInfo.FillLevelInfo(importerDaqList);

                // All five rows must exist. With startIndex 6, rows 6 to 10 are written, so Count
                // must be at least 11, and any smaller grid leaves the rows untouched.
                if (startIndex + 4 >= propertyRows.Count) {
                    return;
                }

                propertyRows[startIndex].Properties.Value = fillLevelInfo.FillLevel;
                // For STIM lists the fill-level row is flagged when the 8-bit free count goes
                // negative. Every other type is flagged when bytes must be removed.
                if (importerDaqList.DaqType == DaqType.STIM) {
                    propertyRows[startIndex].Appearance.Options.UseBackColor = fillLevelInfo.FreeSignals[0] < 0;
                }
                else {
                    propertyRows[startIndex].Appearance.Options.UseBackColor = fillLevelInfo.BytesToRemove > 0;
                }
                startIndex++;

                propertyRows[startIndex].Properties.Value = fillLevelInfo.Free64BitSignalCount;
                propertyRows[startIndex].Appearance.Options.UseBackColor = fillLevelInfo.FreeSignals[3] < 0;
                startIndex++;

                propertyRows[startIndex].Properties.Value = fillLevelInfo.Free32BitSignalCount;
                propertyRows[startIndex].Appearance.Options.UseBackColor = fillLevelInfo.FreeSignals[2] < 0;
                startIndex++;

                propertyRows[startIndex].Properties.Value = fillLevelInfo.Free16BitSignalCount;
                propertyRows[startIndex].Appearance.Options.UseBackColor = fillLevelInfo.FreeSignals[1] < 0;
                startIndex++;

                propertyRows[startIndex].Properties.Value = fillLevelInfo.Free8BitSignalCount;
                propertyRows[startIndex].Appearance.Options.UseBackColor = fillLevelInfo.FreeSignals[0] < 0;
            }
        }

        /// <summary>
        /// Project.SignalList must hold at least one signal. Only the protocol of the first signal
        /// decides between the CCP and XCP paths, and a signal of another type changes nothing.
        /// </summary>
        private void UpdateDaqListFillLevels(bool setup) {
            IImportDialogSignal signal = Project.SignalList[0];


            // Begin and end of the data update bracket the row changes. Because the end is in
            // finally, the grid resumes drawing even when setup or update throws. The scroller is
            // then updated so the scroll range fits the new row count.
            ipeVGridSignalProps.BeginDataUpdate();

            try {
                ImportedCcpSignal ccpSig = signal as ImportedCcpSignal;
                ImportedXcpSignal xcpSig = signal as ImportedXcpSignal;

                if (ccpSig != null) {
                    ImportedProtocolCcp ccpProto = ccpSig.Protocol as ImportedProtocolCcp;
                    if (setup) {
                        SetupCcpDaqListProperties(ccpProto);
                    }
                    else {
                        UpdateCcpDaqListProperties(ccpProto);
                    }
                }
                else if (xcpSig != null) {
                    ImportedProtocolXcp xcpProto = xcpSig.Protocol as ImportedProtocolXcp;
                    if (setup) {
                        SetupXcpDaqListProperties(xcpProto);
                    }
                    else {
                        UpdateXcpDaqListProperties(xcpProto);
                    }
                }
            }
            finally {
                ipeVGridSignalProps.EndDataUpdate();
                ipeVGridSignalProps.ViewInfo.Scroller.Update();
            }
        }

        /// <summary>
        /// Finds the property category of the index-th assigned DAQ list and refreshes its
        /// fill-level rows. An optional fill-level display row at child position 0 shifts every
        /// list by one. Returns the list's validity so the caller can flag the whole category.
        /// </summary>
        private bool UpdateCcpDaqListFillLevel(CategoryRow daqListRow, int index, ImportedDialogDaqList importerDaqList) {
            bool includeFillLevelInfo = daqListRow.ChildRows[0].Name.Equals(IMPORT_PROPERTY_DAQ_LISTS_FILL_LEVEL_DISPLAY);

            CategoryRow propertyRow = (CategoryRow)daqListRow.ChildRows[index + (includeFillLevelInfo ? 1 : 0)];

            int startIndex;
            // These start indices equal the number of property rows SetupCcpDaqListProperties
            // creates for each type before the fill-level rows: 2 for STIM, 6 for TimeSync, and 7
            // otherwise. A row added to or removed from those arrays must be reflected here.
            switch (importerDaqList.DaqType) {
                case DaqType.TimeSync:
                    startIndex = 6;
                    break;
                case DaqType.STIM:
                    startIndex = 2;
                    break;
                default:
                    startIndex = 7;
                    break;
            }
            UpdateDaqListFillLevelInfo(propertyRow.ChildRows, importerDaqList, startIndex);

            // Invalid lists show their caption in the foreground colour set on the row. Valid
            // lists fall back to the default colour.
            propertyRow.Appearance.Options.UseForeColor = !importerDaqList.IsValid;

            return importerDaqList.IsValid;
        }

        /// <summary>
        /// XCP variant of the CCP fill-level refresh. Up to three optional leading rows are checked
        /// in a fixed order: memory fill level, CPU load, then fill-level display. For example, if
        /// row 0 is CPU load and row 1 is the display row, the offset becomes 0, then 1, then 2.
        /// List number index + offset is then the list's category.
        /// </summary>
        private bool UpdateXcpDaqListFillLevel(CategoryRow daqListRow, int index, ImportedDialogDaqList importerDaqList, ImportedProtocolXcp xcpProto) {
            int offset = daqListRow.ChildRows[0].Name.Equals(IMPORT_PROPERTY_DAQ_MEMORY_FILL_LEVEL) ? 1 : 0;
            offset += daqListRow.ChildRows[offset].Name.Equals(IMPORT_PROPERTY_DAQ_CPU_LOAD) ? 1 : 0;
            offset += daqListRow.ChildRows[offset].Name.Equals(IMPORT_PROPERTY_DAQ_LISTS_FILL_LEVEL_DISPLAY) ? 1 : 0;

            CategoryRow propertyRow = (CategoryRow)daqListRow.ChildRows[index + offset];

            IXcpDaqCan xcpCanDaq = importerDaqList as IXcpDaqCan;
            int startIndex;
            switch (importerDaqList.DaqType) {
                case DaqType.TimeSync:
                    // CAN DAQ lists carry one extra property row. An optional consistency row
                    // moves the start one further, so a TimeSync list on CAN with a consistency
                    // row starts at 13.
                    startIndex = xcpCanDaq != null ? 12 : 11;
                    if (propertyRow.ChildRows[startIndex].Name.StartsWith(IMPORT_PROPERTY_XCP_DAQ_LIST_CONSISTENCY)) {
                        startIndex++;
                    }
                    break;
                case DaqType.STIM:
                    startIndex = 2;
                    break;
                default:
                    startIndex = xcpCanDaq != null ? 13 : 12;
                    if (propertyRow.ChildRows[startIndex].Name.StartsWith(IMPORT_PROPERTY_XCP_DAQ_LIST_CONSISTENCY)) {
                        startIndex++;
                    }
                    break;
            }
            UpdateDaqListFillLevelInfo(propertyRow.ChildRows, importerDaqList, startIndex);

            propertyRow.Appearance.Options.UseForeColor = !importerDaqList.IsValid;
            // An invalid list here also colours the DAQ list name column header and the parent
            // category in InvalidDaqListTextColor.
            if (!importerDaqList.IsValid) {
                ipeGridColumnDaqListName.AppearanceHeader.ForeColor = InvalidDaqListTextColor;
                ipeGridColumnDaqListName.AppearanceHeader.Options.UseForeColor = true;
                daqListRow.Appearance.ForeColor = InvalidDaqListTextColor;
                daqListRow.Appearance.Options.UseForeColor = true;
            }

            return importerDaqList.IsValid;
        }

        /// <summary>
        /// Bus load rows exist only for XCP on CAN and for CCP. Any other first signal or protocol
        /// returns before the grid is touched. As in UpdateDaqListFillLevels, setup builds the rows
        /// and update only refreshes them.
        /// </summary>
        private void UpdateBusLoad(bool setup) {
            IImportDialogSignal signal = Project.SignalList[0];
            ImportedXcpSignal xcpSig = signal as ImportedXcpSignal;
            ImportedCcpSignal ccpSig = signal as ImportedCcpSignal;
            if (xcpSig == null && ccpSig == null) {
                return;
            }

            ImportedProtocolXcpOnCan xcpProto = xcpSig != null ? xcpSig.Protocol as ImportedProtocolXcpOnCan : null;
            ImportedProtocolCcp ccpProto = ccpSig != null ? ccpSig.Protocol as ImportedProtocolCcp : null;
            if (xcpProto == null && ccpProto == null) {
                return;
            }

            ipeVGridSignalProps.BeginDataUpdate();
            try {
                if (xcpProto != null) {
                    if (setup) {
                        SetupXcpProtocolProperties(xcpProto);
                    }
                    else {
                        UpdateXcpOnCanProtocolProperties(xcpProto);
                    }
                }
                else if (ccpProto != null) {
                    if (setup) {
                        SetupCcpProtocolProperties(ccpProto);
                    }
                    else {
                        UpdateCcpProtocolProperties(ccpProto);
                    }
                }
            }
            finally {
                ipeVGridSignalProps.EndDataUpdate();
                ipeVGridSignalProps.ViewInfo.Scroller.Update();
            }
        }

        /// <summary>
        /// Rebuilds grid row 4 as the DAQ list category and hides row 5. CalculateFillLevels runs
        /// first so each list already holds its signals when its fill-level info is added. Lists of
        /// type NotAssigned get no category. The order of categories follows daqLists, which the
        /// update path relies on.
        /// </summary>
        private void SetupCcpDaqListProperties(ImportedProtocolCcp ccpProto) {
            CategoryRow category = (CategoryRow)ipeVGridSignalProps.Rows[4];
            category.Properties.Caption = Resources.PROPERTY_GRID_CAPTION_DAQ_LISTS;
            category.ChildRows.Clear();
            category.Visible = true;
            ((CategoryRow)ipeVGridSignalProps.Rows[5]).Visible = false;
            CalculateFillLevels(ccpProto);
            List<IDaqList> needsFillLevelFix = new List<IDaqList>();
            bool invalidDaqLists = false;
            // The foreach casts every element of daqLists to ImportedCcpDaqList, so a list of
            // another type throws InvalidCastException.
            foreach (ImportedCcpDaqList daqList in daqLists) {
                if (daqList.DaqType != DaqType.NotAssigned) {
                    BaseRow[] propRows;

                    // The sample period is 1000.0 / SampleInterval. An interval of 100 gives 10.0,
                    // and an interval of 0 gives infinity because the division is in double.
                    switch (daqList.DaqType) {
                        case DaqType.STIM:
                            propRows = new BaseRow[] {
                                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_TYPE, Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_TYPE, daqList.DaqType),
                                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_SAMPLE_PERIOD, Resources.PROPERTY_GRID_DAQ_LIST_PROP_SAMPLE_PERIOD, new ValueWithUnit(1000.0 / daqList.SampleInterval, PhysicalDimensionTypes.Time))
                            };
                            break;
                        case DaqType.TimeSync:
                            needsFillLevelFix.Add(daqList);
                            propRows = new BaseRow[] {
                                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_NUMBER, Resources.PROPERTY_GRID_DAQ_LIST_PROP_LIST_NUMBER, daqList.ListNumber),
                                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_TYPE, Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_TYPE, daqList.DaqType),
                                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_EVENT_NUMBER, Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_NUMBER, daqList.EventNumber),
                                SetupPropertyRow(IMPORT_PROPERTY_CCP_DAQ_LIST_LENGTH, Resources.PROPERTY_GRID_DAQ_LIST_PROP_LIST_LENGTH, daqList.ListLength),
                                SetupPropertyRow(IMPORT_PROPERTY_CCP_DAQ_LIST_CAN_ID, Resources.PROPERTY_GRID_DAQ_LIST_PROP_CAN_ID, daqList.CanId, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit),
                                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_FIRST_PID, Resources.PROPERTY_GRID_DAQ_LIST_PROP_FIRST_PID, daqList.FirstPid)
                            };
                            break;
                        default:
                            needsFillLevelFix.Add(daqList);
                            propRows = new BaseRow[] {
                                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_NUMBER, Resources.PROPERTY_GRID_DAQ_LIST_PROP_LIST_NUMBER, daqList.ListNumber),
                                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_TYPE, Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_TYPE, daqList.DaqType),
                                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_EVENT_NUMBER, Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_NUMBER, daqList.EventNumber),
                                SetupPropertyRow(IMPORT_PROPERTY_CCP_DAQ_LIST_LENGTH, Resources.PROPERTY_GRID_DAQ_LIST_PROP_LIST_LENGTH, daqList.ListLength),
                                SetupPropertyRow(IMPORT_PROPERTY_CCP_DAQ_LIST_CAN_ID, Resources.PROPERTY_GRID_DAQ_LIST_PROP_CAN_ID, daqList.CanId, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit),
                                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_FIRST_PID, Resources.PROPERTY_GRID_DAQ_LIST_PROP_FIRST_PID, daqList.FirstPid),
                                SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_SAMPLE_PERIOD, Resources.PROPERTY_GRID_DAQ_LIST_PROP_SAMPLE_PERIOD, new ValueWithUnit(1000.0 / daqList.SampleInterval, PhysicalDimensionTypes.Time))
                            };
                            break;
                    }
                    // Each DAQ list becomes its own category, captioned with the list name, that
                    // holds its property rows. AddDaqListFillLevelInfo reports whether the list is
                    // valid.
                    BaseRow[] propItemGroups = { new IpeCategoryRow() };
                    propItemGroups[0].Properties.Caption = daqList.Name;
                    propItemGroups[0].ChildRows.AddRange(propRows);
                    bool isValid = AddDaqListFillLevelInfo((CategoryRow)propItemGroups[0], daqList);

                    category.ChildRows.AddRange(propItemGroups);

                    if (!isValid) {
                        invalidDaqLists = true;
                    }
                }
            }

            // The colour is always assigned. Only the Use flags decide whether it shows, so a
            // rebuild with all lists valid turns the highlight off.
            ipeGridColumnDaqListName.AppearanceHeader.ForeColor = InvalidDaqListTextColor;
            ipeGridColumnDaqListName.AppearanceHeader.Options.UseForeColor = invalidDaqLists;
            category.Appearance.ForeColor = InvalidDaqListTextColor;
            category.Appearance.Options.UseForeColor = invalidDaqLists;
            // Records which protocol the grid currently shows.
            displayedProtocol = ccpProto;
        }

        /// <summary>
        /// Refreshes fill levels without rebuilding rows. The index counts only assigned lists, in
        /// daqLists order, which matches the order in which setup added categories. Removing or
        /// reordering lists without a new setup would make the indices point at the wrong rows.
        /// </summary>
        private void UpdateCcpDaqListProperties(ImportedProtocolCcp ccpProto) {
            if (!ConfigViaDaqLists) {
                return;
            }

            CalculateFillLevels(ccpProto);
            int index = 0;
            CategoryRow daqListRow = (CategoryRow)ipeVGridSignalProps.Rows[4];
            bool invalidDaqLists = false;
            foreach (ImportedDialogDaqList daqList in daqLists) {
                if (daqList.DaqType != DaqType.NotAssigned) {
                    bool isValid = UpdateCcpDaqListFillLevel(daqListRow, index, daqList);
                    index++;
                    if (!isValid) {
                        invalidDaqLists = true;
                    }
                }
            }

            // Sets only the Use flags, because setup already assigned the colour.
            ipeGridColumnDaqListName.AppearanceHeader.Options.UseForeColor = invalidDaqLists;
            daqListRow.Appearance.Options.UseForeColor = invalidDaqLists;
        }

        /// <summary>
        /// Empties every dialog DAQ list, then walks the active signals of the protocol's first DAQ
        /// list and adds each selected signal to the lists it is assigned to. This is skipped
        /// entirely unless ConfigViaDaqLists is set.
        /// </summary>
        private void CalculateFillLevels(ImportedProtocolCcp ccpProto) {
            if (!ConfigViaDaqLists) {
                return;
            }

            foreach (ImportedDialogDaqList daqList in daqLists) {
                daqList.Clear();
            }

            foreach (ImportedCcpSignal sig in (ccpProto.DaqLists[0] as ImportedCcpDaqList).GetActiveSignalList()) {
                if (sig.Selected) {
                    List<ImportedDialogDaqList> daqList = new List<ImportedDialogDaqList>();

                    // CsvArrayIndexList maps array element indices to DAQ list names. An empty
                    // name stands for the signal's own DAQ list, which is found through the
                    // four-field match.
                    if (sig.CsvArrayIndexList != null && sig.CsvArrayIndexList.Count > 0) {
                        List<string> assignedDaqListNames = new List<string>();

                        // Names are collected without duplicates, so each target list is processed
                        // once per signal even when several elements map to it.
                        foreach (int key in sig.CsvArrayIndexList.Keys) {
                            string daqListName = sig.CsvArrayIndexList[key];
                            if (!assignedDaqListNames.Contains(daqListName)) {
                                assignedDaqListNames.Add(daqListName);
                            }
                        }
                        foreach (string daqListName in assignedDaqListNames) {
                            ImportedDialogDaqList assignedDaqList;

                            if (string.IsNullOrEmpty(daqListName)) {
                                assignedDaqList = FindAssignedCcpDaqList(sig);
                            }
                            else {
                                assignedDaqList = FindAssignedCcpDaqList(sig, daqListName);
                            }

                            if (assignedDaqList != null) {
                                daqList.Add(assignedDaqList);
                            }
                        }
                    }
                    else {
                        // Without a CSV mapping, the signal goes only to the dialog list that
                        // matches its own DAQ list, if one exists.
                        ImportedDialogDaqList assignedDaqList = FindAssignedCcpDaqList(sig);

                        if (assignedDaqList != null) {
                            daqList.Add(assignedDaqList);
                        }
                    }

                    if (daqList.Count >= 1) {
                        foreach (ImportedDialogDaqList actualDaqList in daqList) {
                            ICcpDaqList ccpDaqList = actualDaqList as ICcpDaqList;
                            // A split array adds each element from 0 to ArrayIndex - 1 as its own
                            // signal. Without a CSV mapping, every element goes to every target
                            // list.
                            if (sig.SplitArray == true) {
                                for (int arrayIndex = 0; arrayIndex < sig.ArrayIndex; arrayIndex++) {
                                    // With a mapping, elements absent from the map are skipped.
                                    if (sig.CsvArrayIndexList != null && sig.CsvArrayIndexList.Count > 0 && !sig.CsvArrayIndexList.Keys.Contains(arrayIndex)) {
                                        continue;
                                    }
                                    // An element is added only to the list its mapped name
                                    // selects. For ArrayIndex 3 and the map {0:"A", 2:""}, list A
                                    // receives element 0, and element 2 only if the signal's own
                                    // list is A. Element 1 is never added.
                                    if (sig.CsvArrayIndexList != null && sig.CsvArrayIndexList.Count > 0 && (string.IsNullOrEmpty(sig.CsvArrayIndexList[arrayIndex]) ? actualDaqList != FindAssignedCcpDaqList(sig) : sig.CsvArrayIndexList[arrayIndex] != ccpDaqList.Name)) {
                                        continue;
                                    }
                                    // Element signals are cached under "name[index]". A later
                                    // recalculation therefore adds the same object again instead
                                    // of a new one.
                                    string sigName = sig.Name + '[' + arrayIndex + ']';
                                    ImportedCcpSignal importedSig;
                                    if (oldSignalList.ContainsKey(sigName)) {
                                        importedSig = oldSignalList[sigName] as ImportedCcpSignal;
                                    }
                                    else {
                                        importedSig = new ImportedCcpSignal(true, sig.Name, sig, arrayIndex);
                                        oldSignalList.Add(sigName, importedSig);
                                    }
                                    // A cached entry that is not an ImportedCcpSignal gives null
                                    // through the `as` cast and is not added.
                                    if (importedSig != null) {
                                        actualDaqList.AddSignal(importedSig, false);
                                    }
                                }
                            }
                            else {
                                // Whole signals are cached under their plain name and built with
                                // array index -1.
                                ImportedCcpSignal importedSig;
                                if (oldSignalList.ContainsKey(sig.Name)) {
                                    importedSig = oldSignalList[sig.Name] as ImportedCcpSignal;
                                }
                                else {
                                    importedSig = new ImportedCcpSignal(true, sig.Name, sig, -1);
                                    oldSignalList.Add(sig.Name, importedSig);
                                }
                                if (importedSig != null) {
                                    actualDaqList.AddSignal(importedSig, false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Find the assigned ImportedCcpDaqList.
        /// </summary>
        private ImportedDialogDaqList FindAssignedCcpDaqList(ImportedCcpSignal sig) {
            // A list matches only if name, event number, list number and DAQ type all agree with
            // the signal's own DAQ list. The first match in daqLists order wins, and null is
            // returned when none match.
            List<ImportedDialogDaqList> result = daqLists.FindAll(o => o.Name.Equals(sig.DaqList.Name)
                                                                       && o.EventNumber == sig.DaqList.EventNumber
                                                                       && o.ListNumber == sig.DaqList.ListNumber
                                                                       && o.DaqType == sig.DaqList.DaqType);
            if (result.Count < 1) {
                return null;
            }

            return result[0];
        }

        /// <summary>
        /// Find the assigned ImportedCcpDaqList.
        /// </summary>
        private ImportedDialogDaqList FindAssignedCcpDaqList(ImportedCcpSignal sig, string daqListName) {
            // Only the name is compared, using case-sensitive string equality. The first list with
            // that name in daqLists order is returned, or null if there is none.
            List<ImportedDialogDaqList> result = daqLists.FindAll(o => o.Name.Equals(daqListName));
            if (result.Count < 1) {
                return null;
            }

            return result[0];
        }
    }
}
