/*
 * Builds and refreshes the XCP DAQ-list section of the dialog's signal property grid.
 * SetupXcpDaqListProperties rebuilds the category at row index 4 from scratch: optional usage rows
 * for DAQ memory fill level and CPU load, then one sub-category per assigned DAQ list holding its
 * properties, fill-level info and packed-mode rows, and finally the red header state.
 * UpdateXcpDaqListProperties adds no rows and only rewrites values and colours in rows a prior
 * Setup call created. It depends on Setup's order: usage rows first, then list categories in
 * daqLists order with unassigned lists skipped. Both methods call CalculateFillLevels first and
 * read usage totals from the dummyProto field. The passed protocol decides whether usage is
 * computed and whether the bus-load check applies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;

using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Shared;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Import.Dialog
{
    /// <summary>
    /// Dialog for import supported by several XML formats
    /// </summary>
    public partial class ImportDialog
    {
        /// <summary>
        /// Rebuilds the DAQ list category for the given XCP protocol. It clears the category's
        /// children, adds usage rows when a memory or CPU limit is configured, then adds a
        /// sub-category for each assigned list and sets the header highlight. It stores xcpProto as
        /// the displayed protocol last.
        /// </summary>
        private void SetupXcpDaqListProperties(ImportedProtocolXcp xcpProto)
        {
            // Row index 4 of the grid is cast to the DAQ list category. Clearing its children lets
            // the method run again for another protocol without leaving duplicate rows behind.
            CategoryRow xcpDaqListsCategoryRow = (CategoryRow)ipeVGridSignalProps.Rows[4];
            xcpDaqListsCategoryRow.Properties.Caption = CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_CAPTION_DAQ_LISTS;
            xcpDaqListsCategoryRow.ChildRows.Clear();
            xcpDaqListsCategoryRow.Visible = true;

            // The category at index 5 is hidden so it does not appear alongside the DAQ lists.
            CategoryRow sdbCategoryRow = (CategoryRow)ipeVGridSignalProps.Rows[5];
            sdbCategoryRow.Visible = false;

            // Fill levels are calculated before any row is built or any usage value is read.
            this.CalculateFillLevels(xcpProto);

            ///  bool to indicate if DAQ lists will be displayed in invalid state
            ///  it's possible that properties are validated positive against all available DAQ lists
            ///  but that an additional activated predefined list with entries makes the config invalid, so display as invalid even though individual properties
            ///  are all valid at the moment
            bool List_is_invalid = false;

            /// init protocol limits incl DAQ list properties
            ImportedProtocolXcp protocolXcp = (ImportedProtocolXcp)this.dummyProto;

            ///DAQ memory usage
            if (xcpProto.DaqMemoryConsumptionDaqMemoryLimit > 0 || xcpProto.CpuLoadMaxTotal > 0)
            {
                // Usage rows are only built when the dialog configures via DAQ lists. Otherwise
                // List_is_invalid stays false, and only the per-list fit check and the bus-load
                // check can colour the header.
                if (ConfigViaDaqLists)
                {
                    /// calculate usage values
                    XcpProtocolEcuDaqListLimitInfo daqListLimits = XcpProtocolEcuDaqListLimits.XcpDaqListMemoryUsage(protocolXcp);

                    // This test reads the memory limit from the dummy protocol, while the
                    // enclosing test read it from xcpProto.
                    if (protocolXcp.DaqMemoryConsumptionDaqMemoryLimit > 0)
                    {
                        /// compute DAQ memory usage
                        double memoryUsage = daqListLimits.MemoryUsage;

                        // The value is a percentage string with two decimals; a usage of 87.456
                        // becomes "87.46%". Because it is added first, this row sits at child
                        // index 0, and UpdateXcpDaqListProperties looks for it there by name.
                        BaseRow DaqMemoryFillLevelRow = SetupPropertyRow(IMPORT_PROPERTY_DAQ_MEMORY_FILL_LEVEL, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_MEMORY_FILL_LEVEL, string.Format("{0:F2}%", memoryUsage));

                        /// add notification if DAQ memory fill level exceeds total usable memory for list config
                        bool exceedsListConfig = memoryUsage > 100;
                        // The background colour is always assigned, but UseBackColor switches it
                        // on only above 100 percent. A usage of exactly 100 keeps the normal
                        // background.
                        DaqMemoryFillLevelRow.Appearance.BackColor = InvalidDaqListCellBackgroundColor;
                        DaqMemoryFillLevelRow.Appearance.Options.UseBackColor = exceedsListConfig;

                        xcpDaqListsCategoryRow.ChildRows.Add(DaqMemoryFillLevelRow);
                    }

                    // At most one CPU load row is added, however many lists there are.
                    if (protocolXcp.CpuLoadMaxTotal > 0)
                    {
                        // The loop looks for the first list that implements IXcpDaqListImporter
                        // and has a CPU load value for its direction, adds the row, then breaks.
                        // If no list qualifies, no CPU row appears even though CpuLoadMaxTotal is
                        // positive.
                        foreach (var daqList in protocolXcp.DaqListList)
                        {
                            if (!(daqList is IXcpDaqListImporter daqListImporter))
                            {
                                continue;
                            }

                            // A DAQ list qualifies only with CpuLoadDaq set. STIM and DAQ_STIM
                            // lists qualify with either CpuLoadStim or CpuLoadDaq set. Any other
                            // list type is skipped.
                            switch (daqList.ListType)
                            {
                                case XcpDaqListType.DAQ:
                                    if (daqListImporter.CpuLoadDaq == null)
                                    {
                                        continue;
                                    }
                                    break;
                                case XcpDaqListType.STIM:
                                case XcpDaqListType.DAQ_STIM:
                                    if (daqListImporter.CpuLoadStim == null && daqListImporter.CpuLoadDaq == null)
                                    {
                                        continue;
                                    }
                                    break;
                                default:
                                    continue;
                            }

                            /// compute DAQ CPU load
                            double cpuLoad = daqListLimits.CpuLoad;

                            // The value is the total CPU load from daqListLimits, not a load of
                            // this list; the list only decides that the row appears. The row lands
                            // at index 1 when the memory row exists and at index 0 otherwise, and
                            // the update method relies on that position.
                            BaseRow CpuLoadRow = SetupPropertyRow(IMPORT_PROPERTY_DAQ_CPU_LOAD, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_CPU_LOAD, string.Format("{0:F2}%", cpuLoad));

                            /// add notification if CPU load exceeds
                            bool exceedsCpuLoad = cpuLoad > 100;
                            CpuLoadRow.Appearance.BackColor = InvalidDaqListCellBackgroundColor;
                            CpuLoadRow.Appearance.Options.UseBackColor = exceedsCpuLoad;

                            xcpDaqListsCategoryRow.ChildRows.Add(CpuLoadRow);

                            break;
                        }
                    }

                    // Computed from the totals regardless of which usage rows were added. An
                    // over-limit value still marks the category invalid when its row is not shown.
                    List_is_invalid = daqListLimits.MemoryUsage > 100 || daqListLimits.CpuLoad > 100;
                }
            }

            // addedDaqLists collects every assigned list except STIM ones. memoryUsageHasError
            // becomes true as soon as one list's data does not fit in its DTOs.
            List<IDaqList> addedDaqLists = new List<IDaqList>();
            bool memoryUsageHasError = false;

            ///DAQ lists
            foreach (ImportedXcpDaqList daqList in this.daqLists)
            {
                // Lists with DaqType NotAssigned get no rows. UpdateXcpDaqListProperties skips
                // them the same way, so its running index stays in step with the categories built
                // here.
                if (daqList.DaqType != DaqType.NotAssigned)
                {
                    string eventListString = string.Empty;
                    // The list type is shown as text; for any other ListType the string stays
                    // empty.
                    switch (daqList.ListType)
                    {
                        case XcpDaqListType.DAQ:
                            eventListString = "DAQ";
                            break;
                        case XcpDaqListType.STIM:
                            eventListString = "STIM";
                            break;
                        case XcpDaqListType.DAQ_STIM:
                            eventListString = "DAQ_STIM";
                            break;
                        default:
                            break;
                    }

                    BaseRow[] daqListRows;
                    // STIM lists get only a type row and a sample row. The sample value is 1000.0
                    // divided by SampleInterval, shown as a frequency; a SampleInterval of 10
                    // gives 100. A zero interval gives infinity through double division, not an
                    // exception.
                    if (daqList.DaqType == DaqType.STIM)
                    {
                        daqListRows = new BaseRow[]
                        {
                            SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_TYPE, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_TYPE, daqList.DaqType),
                            SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_SAMPLE_PERIOD, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_SAMPLE_PERIOD, new ValueWithUnit(1000.0 / daqList.SampleInterval, PhysicalDimensionTypes.Frequency))
                        };
                    }
                    else if (daqList.DaqType == DaqType.TimeSync)
                    {
                        // TimeSync lists get 11 rows: the same set as the default branch minus the
                        // sample row. From index 6 on, every row sits one index lower than in the
                        // default branch.
                        addedDaqLists.Add(daqList);

                        daqListRows = new BaseRow[11];
                        daqListRows[0] = SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_NUMBER, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_LIST_NUMBER, daqList.ListNo);
                        daqListRows[1] = SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_TYPE, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_TYPE, daqList.DaqType);
                        daqListRows[2] = SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_DYNAMIC, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_DYNAMIC, daqList.IsDynamic);
                        daqListRows[3] = SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_EVENT_NUMBER, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_NUMBER, daqList.EventNo);
                        daqListRows[4] = SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_EVENT_PRIORITY, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_PRIORITY, daqList.EventPriority);
                        daqListRows[5] = SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_FIRST_PID, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_FIRST_PID, daqList.FirstPid);
                        daqListRows[6] = SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_EVENT_LIST_TYPE, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_LIST_TYPE, eventListString);

                        /// if the properties are editable (not exceeding limits or manually overwritten in file) and the list is not predefined
                        /// show them, otherwise mark the value as ignored and make it read-only
                        daqListRows[7] = (DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEditable && !daqList.IsPredefined) ?
                            SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_MAX_ODT, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_MAX_ODT, daqList.MaxOdt) :
                            SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_MAX_ODT, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_MAX_ODT, $"{daqList.MaxOdt} (ignored)");
                        // ReadOnly uses the same condition as the choice above. A read-only cell
                        // therefore always holds the "(ignored)" text, and an editable cell holds
                        // the raw number. For example, MaxOdt 8 on a predefined list shows "8
                        // (ignored)" and cannot be edited.
                        daqListRows[7].Properties.ReadOnly = !(DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEditable && !daqList.IsPredefined);

                        /// if the properties are editable (not exceeding limits or manually overwritten in file) and the list is not predefined
                        /// show them, otherwise mark the value as ignored and make it read-only
                        daqListRows[8] = (DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEntriesEditable && !daqList.IsPredefined) ?
                            SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_MAX_ODT_ENTRIES, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_MAX_ODT_ENTRIES, daqList.MaxOdtEntries) :
                            SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_MAX_ODT_ENTRIES, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_MAX_ODT_ENTRIES, $"{daqList.MaxOdtEntries} (ignored)");
                        // The same rule applies to MaxOdtEntries: editable and numeric only when
                        // the fill-level info allows it and the list is not predefined.
                        daqListRows[8].Properties.ReadOnly = !(DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEntriesEditable && !daqList.IsPredefined);
                        daqListRows[9] = SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_NO_VALUE_TIMEOUT, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_NO_VALUE_TIMEOUT, daqList.NoValueTimeout);
                        daqListRows[10] = SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_PRESCALER, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_PRESCALER, daqList.Prescaler);
                    }
                    else
                    {
                        addedDaqLists.Add(daqList);

                        // Every other assigned type, AngularSync included, gets 12 rows, with the
                        // sample row at index 6 between the first PID and the list type.
                        daqListRows = new BaseRow[12];
                        daqListRows[0] = SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_NUMBER, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_LIST_NUMBER, daqList.ListNo);
                        daqListRows[1] = SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_TYPE, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_DAQ_TYPE, daqList.DaqType);
                        daqListRows[2] = SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_DYNAMIC, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_DYNAMIC, daqList.IsDynamic);
                        daqListRows[3] = SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_EVENT_NUMBER, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_NUMBER, daqList.EventNo);
                        daqListRows[4] = SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_EVENT_PRIORITY, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_PRIORITY, daqList.EventPriority);
                        daqListRows[5] = SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_FIRST_PID, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_FIRST_PID, daqList.FirstPid);
                        daqListRows[6] = SetupPropertyRow(IMPORT_PROPERTY_DAQ_LIST_SAMPLE_PERIOD, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_SAMPLE_PERIOD, new ValueWithUnit(1000.0 / daqList.SampleInterval, PhysicalDimensionTypes.Frequency));
                        daqListRows[7] = SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_EVENT_LIST_TYPE, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_LIST_TYPE, eventListString);

                        /// if the properties are editable (not exceeding limits or manually overwritten in file) and the list is not predefined
                        /// show them, otherwise mark the value as ignored and make it read-only
                        daqListRows[8] = (DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEditable && !daqList.IsPredefined) ?
                            SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_MAX_ODT, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_MAX_ODT, daqList.MaxOdt) :
                            SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_MAX_ODT, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_MAX_ODT, $"{daqList.MaxOdt} (ignored)");
                        daqListRows[8].Properties.ReadOnly = !(DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEditable && !daqList.IsPredefined);

                        /// if the properties are editable (not exceeding limits or manually overwritten in file) and the list is not predefined
                        /// show them, otherwise mark the value as ignored and make it read-only
                        daqListRows[9] = (DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEntriesEditable && !daqList.IsPredefined) ?
                            SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_MAX_ODT_ENTRIES, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_MAX_ODT_ENTRIES, daqList.MaxOdtEntries) :
                            SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_MAX_ODT_ENTRIES, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_MAX_ODT_ENTRIES, $"{daqList.MaxOdtEntries} (ignored)");
                        daqListRows[9].Properties.ReadOnly = !(DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEntriesEditable && !daqList.IsPredefined);
                        daqListRows[10] = SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_NO_VALUE_TIMEOUT, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_NO_VALUE_TIMEOUT, daqList.NoValueTimeout);
                        daqListRows[11] = SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_PRESCALER, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_PRESCALER, daqList.Prescaler);
                    }

                    /// create row category
                    CategoryRow[] daqListCategoryRow = new CategoryRow[1]
                    {
                        new IpeCategoryRow()
                    };
                    // Each list's rows are grouped under one category captioned with the list's
                    // name. The one-element array lets AddRange append the category to the parent
                    // further down.
                    daqListCategoryRow[0].Properties.Caption = daqList.Name;
                    daqListCategoryRow[0].Tag = daqList; // the list whose MaxOdt rows the property grid edits
                    daqListCategoryRow[0].ChildRows.AddRange(daqListRows);

                    // CAN-based lists get a CAN ID row unless they are STIM lists. The mask
                    // 0x9FFFFFFF clears bits 29 and 30 and keeps the others, so 0x60000123 is
                    // shown as 0x00000123 in the CAN ID editor.
                    if (daqList is IXcpDaqCan xcpDaqListCan)
                    {
                        if (daqList.DaqType != DaqType.STIM)
                        {
                            daqListRows = new BaseRow[1]
                            {
                                SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_CAN_ID, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_CAN_ID, xcpDaqListCan.CanID & 0x9FFFFFFFu, ProtocolSpecificGridColumn.EditorTypes.CanIdEdit)
                            };
                            daqListCategoryRow[0].ChildRows.AddRange(daqListRows);
                            // The FD row tests the unmasked CanID against CanFdFlag. Its value is
                            // always true; when the bit is clear, no FD row is added at all.
                            if ((xcpDaqListCan.CanID & RALVAZARepositoryItemCanIdEdit.CanFdFlag) != 0)
                            {
                                daqListRows = new BaseRow[1]
                                {
                                    SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_CAN_ID_USES_FD, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_CAN_ID_USES_FD, true)
                                };
                                daqListCategoryRow[0].ChildRows.AddRange(daqListRows);
                            }
                        }
                    }

                    // Only TimeSync and AngularSync lists show the consistency, written as the
                    // enum's text.
                    if (daqList.DaqType == DaqType.TimeSync || daqList.DaqType == DaqType.AngularSync)
                    {
                        daqListRows = new BaseRow[1]
                        {
                            SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_CONSISTENCY, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_EVENT_CONSISTENCY, daqList.DaqConsistency.ToString())
                        };
                        daqListCategoryRow[0].ChildRows.AddRange(daqListRows);
                    }

                    /// add fill level info
                    bool dataFitsInDto = this.AddDaqListFillLevelInfo((CategoryRow)daqListCategoryRow[0], daqList);

                    /// add to DAQ list row
                    xcpDaqListsCategoryRow.ChildRows.AddRange(daqListCategoryRow);

                    // Packed-mode rows are appended after the fill-level rows and after the
                    // category joined the parent. They still show under it, because the same
                    // category object is extended.
                    if (daqList.DaqType == DaqType.TimeSync || daqList.DaqType == DaqType.AngularSync)
                    {
                        BaseRow[] packedModeRows;
                        // With packed mode supported, five rows appear. The last one joins the
                        // sample count values with ", ", so {1, 2, 4} becomes "1, 2, 4"; a null
                        // collection shows an empty string.
                        if (daqList.DaqPackedModeSupported)
                        {
                            packedModeRows = new BaseRow[5]
                            {
                                SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_PACKED_MODE, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_PACKED_MODE_USED, daqList.DaqPackedModeSupported),
                                SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_PACKED_MODE_GROUPED_BY, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_PACKED_MODE_GROUPED_BY, daqList.DaqPackedModeGroupedBy),
                                SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_PACKED_MODE_TIME_STAMP, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_PACKED_MODE_TIME_STAMP, daqList.DaqPackedModeTimeStampType),
                                SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_PACKED_MODE_SAMPLE_COUNT, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_PACKED_MODE_SAMPLE_COUNT, daqList.DaqPackedModeSampleCount),
                                SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_PACKED_MODE_SAMPLE_COUNTS, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_PACKED_MODE_SAMPLE_COUNTS, (daqList.DaqPackedModeSampleCountValues is null) ? string.Empty : string.Join(", ", daqList.DaqPackedModeSampleCountValues.Select(i => i.ToString())))
                            };
                        }
                        else
                        {
                            // Without packed-mode support, only the flag row is shown, holding
                            // false.
                            packedModeRows = new BaseRow[1]
                            {
                                SetupPropertyRow(IMPORT_PROPERTY_XCP_DAQ_LIST_PACKED_MODE, CALVETIX.Import.Dialog.Properties.Resources.PROPERTY_GRID_DAQ_LIST_PROP_PACKED_MODE_USED, daqList.DaqPackedModeSupported),
                            };
                        }

                        /// add to DAQ list row
                        daqListCategoryRow[0].ChildRows.AddRange(packedModeRows);
                    }

                    // A single list whose data does not fit is enough to mark the whole DAQ list
                    // header invalid below.
                    if (!dataFitsInDto)
                    {
                        memoryUsageHasError = true;
                    }
                }
            }

            /// highlight DAQ list header if one or more lists exceed memory or cpu load limits
            ipeGridColumnDaqListName.AppearanceHeader.ForeColor = InvalidDaqListTextColor;
            // The red colour is assigned unconditionally. Only the UseForeColor flags below decide
            // whether it shows, so a later call can switch the highlight off again.
            xcpDaqListsCategoryRow.Appearance.ForeColor = InvalidDaqListTextColor;

            // Any list that does not fit its DTOs, or a total memory or CPU usage above 100
            // percent, colours both the column header and the category text.
            if (memoryUsageHasError || List_is_invalid)
            {
                ipeGridColumnDaqListName.AppearanceHeader.Options.UseForeColor = true;
                xcpDaqListsCategoryRow.Appearance.Options.UseForeColor = true;
            }
            else
            {
                /// highlight DAQ list header if bus load is exceeded
                bool busLoadError = xcpProto is IXcpProtocolCan can ? BusLoadInfo.BusLoad(protocolXcp) > can.MaxBusLoad : false;

                // Otherwise only the column header can turn red. This happens when the protocol
                // implements IXcpProtocolCan and the bus load computed from the dummy protocol
                // exceeds its MaxBusLoad; non-CAN protocols never get this highlight. The category
                // text always returns to its default colour here.
                ipeGridColumnDaqListName.AppearanceHeader.Options.UseForeColor = busLoadError;
                xcpDaqListsCategoryRow.Appearance.Options.UseForeColor = false;
            }

            // Stored only after every row and colour is in place.
            this.displayedProtocol = xcpProto;
        }

        /// <summary>
        /// Refreshes the values and colours of the rows built by SetupXcpDaqListProperties without
        /// adding or removing any. It returns at once when the dialog does not configure via DAQ
        /// lists, so nothing changes in that case.
        /// </summary>
        private void UpdateXcpDaqListProperties(ImportedProtocolXcp xcpProto)
        {
            if (!ConfigViaDaqLists)
            {
                return;
            }

            // Fill levels are recalculated first, as in Setup, before any row value is rewritten.
            this.CalculateFillLevels(xcpProto);

            /// we assume that the DAQ lists with dialog properties are the first rows in the category and there are no other 
            /// elements added between them
            int daqListDisplayedIndex = 0;
            // Works on the same category at index 4 whose children Setup created.
            CategoryRow xcpDaqListsCategoryRow = (CategoryRow)ipeVGridSignalProps.Rows[4];

            // Becomes true when any refreshed list reports that its data does not fit in its DTOs.
            bool memoryUsageHasError = false;
            /// DAQ Lists
            foreach (ImportedDialogDaqList daqList in this.daqLists)
            {
                // The index counts only assigned lists, STIM lists included. This matches the
                // order in which Setup appended one category per assigned list.
                if (daqList.DaqType != DaqType.NotAssigned)
                {
                    // UpdateXcpDaqListFillLevel gets the parent category, the running index and
                    // the list. It returns whether the list's data fits in its DTOs.
                    bool dataFitsInDto = this.UpdateXcpDaqListFillLevel(xcpDaqListsCategoryRow, daqListDisplayedIndex, daqList, xcpProto);
                    daqListDisplayedIndex++;
                    if (!dataFitsInDto)
                    {
                        memoryUsageHasError = true;
                    }
                }
            }

            /// init protocol limits incl DAQ list properties
            ImportedProtocolXcp protocolXcp = (ImportedProtocolXcp)this.dummyProto;

            // The usage block below needs no ConfigViaDaqLists check, since the method already
            // returned when it is false. Which usage rows get new values depends only on the row
            // names found at the front of the category.
            bool List_is_invalid = false;

            ///CPU/DAQ Memory usage
            if (xcpProto.DaqMemoryConsumptionDaqMemoryLimit > 0 || xcpProto.CpuLoadMaxTotal > 0)
            {
                /// calculate usage values
                XcpProtocolEcuDaqListLimitInfo daqListLimits = XcpProtocolEcuDaqListLimits.XcpDaqListMemoryUsage(protocolXcp);

                // The variable debug is 1 when the first child is the memory fill-level row and 0
                // otherwise. It is then reused as the index where the CPU load row must sit,
                // matching Setup's order. With both rows present, memory is at 0 and CPU at 1;
                // with only the CPU row, CPU is at 0.
                int debug = xcpDaqListsCategoryRow.ChildRows[0].Name.Equals(IMPORT_PROPERTY_DAQ_MEMORY_FILL_LEVEL) ? 1 : 0;
                if (debug > 0)
                {
                    /// compute DAQ memory usage
                    double memoryUsage = daqListLimits.MemoryUsage;

                    BaseRow DaqMemoryFillLevelRow = xcpDaqListsCategoryRow.ChildRows[0];

                    // Only the value text and the background flag change; caption and position
                    // stay as Setup left them.
                    DaqMemoryFillLevelRow.Properties.Value = string.Format("{0:F2}%", memoryUsage);

                    /// add notification if DAQ memory fill level exceeds total usable memory for list config
                    bool exceedsListConfig = memoryUsage > 100;
                    DaqMemoryFillLevelRow.Appearance.BackColor = InvalidDaqListCellBackgroundColor;
                    DaqMemoryFillLevelRow.Appearance.Options.UseBackColor = exceedsListConfig;
                }

                // The CPU row is recognised only by its name at the index worked out above. Any
                // other row found there is left untouched.
                if (xcpDaqListsCategoryRow.ChildRows[debug].Name.Equals(IMPORT_PROPERTY_DAQ_CPU_LOAD))
                {
                    /// compute DAQ CPU load
                    BaseRow CpuLoadRow = xcpDaqListsCategoryRow.ChildRows[debug];

                    // As in Setup, the value is the total CPU load from daqListLimits, not a value
                    // of a single list.
                    double cpuLoad = daqListLimits.CpuLoad;

                    CpuLoadRow.Properties.Value = string.Format("{0:F2}%", cpuLoad);

                    bool exceedsCpuLoad = cpuLoad > 100;
                    CpuLoadRow.Appearance.BackColor = InvalidDaqListCellBackgroundColor;
                    CpuLoadRow.Appearance.Options.UseBackColor = exceedsCpuLoad;
                }

                // The totals decide invalidity, even when a usage row is not shown in the grid.
                List_is_invalid = daqListLimits.MemoryUsage > 100 || daqListLimits.CpuLoad > 100;
            }

            /// highlight DAQ list header if one or more lists exceed memory or cpu load limits
            ipeGridColumnDaqListName.AppearanceHeader.ForeColor = InvalidDaqListTextColor;
            xcpDaqListsCategoryRow.Appearance.ForeColor = InvalidDaqListTextColor;

            // Header colouring follows the same rules as at the end of Setup, so a refresh can
            // switch the highlight on or off.
            if (memoryUsageHasError || List_is_invalid)
            {
                ipeGridColumnDaqListName.AppearanceHeader.Options.UseForeColor = true;
                xcpDaqListsCategoryRow.Appearance.Options.UseForeColor = true;
            }
            else
            {
                /// highlight DAQ list header if bus load is exceeded
                bool busLoadError = xcpProto is IXcpProtocolCan can ? BusLoadInfo.BusLoad(protocolXcp) > can.MaxBusLoad : false;

                // Here too, only a CAN protocol whose bus load exceeds MaxBusLoad turns the column
                // header red, and the category text is reset.
                ipeGridColumnDaqListName.AppearanceHeader.Options.UseForeColor = busLoadError;
                xcpDaqListsCategoryRow.Appearance.Options.UseForeColor = false;
            }
        }
    }
}
