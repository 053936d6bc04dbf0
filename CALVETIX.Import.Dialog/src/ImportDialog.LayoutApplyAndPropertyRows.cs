/*
 * Restores a saved layout onto the dialog's signal grid and property grid, and fills the read-only
 * property grid with project and ECU details. The layout properties return live control values
 * when read, but a write only stores the value in a backing field and does not resize or move
 * anything. SetupGridForLayout first hides the optional columns.
 * ApplyColumnWidth_SortOrder_AndGroupIndex and ApplyColumnPosition then copy settings from a
 * deserialized grid view, matching columns by name through FindColumnByName, and
 * ApplyPropertyGridExpandStates copies row expansion. SetupEcuProperties rebuilds the project and
 * ECU category rows inside one data-update batch, using the SetupPropertyRow helpers.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Import.Dialog.Properties;
using CALVETIX.Visual.Controls;
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Serializing;

namespace CALVETIX.Import.Dialog
{
    public partial class ImportDialog : IPEForm
    {
        #region properties
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XtraSerializableProperty]
        public int FormWidth
        {
            // The getter reports the form's current width for serialization, while the setter only
            // records the value in formWidth and leaves the form's size unchanged.
            get { return this.Width; }
            set { formWidth = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XtraSerializableProperty]
        public int FormHeight
        {
            // Same split as FormWidth: the current height is read, and an assigned value goes to
            // formHeight only.
            get { return this.Height; }
            set { formHeight = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XtraSerializableProperty]
        public bool PanelCollapsed
        {
            // Reads the collapse state straight from ipeSplitContainer6; assigning stores into
            // panelCollapsed without collapsing or expanding the panel.
            get { return this.ipeSplitContainer6.Collapsed; }
            set { panelCollapsed = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [XtraSerializableProperty]
        public int SpliterPosition
        {
            // Reports the live splitter position of ipeSplitContainer6; the setter only keeps the
            // value in spliterPosition.
            get { return this.ipeSplitContainer6.SplitterPosition; }
            set { spliterPosition = value; }
        }

        /// <summary>
        /// Read-only view of daqListConfig.
        /// </summary>
        public bool ConfigViaDaqLists => daqListConfig;
        #endregion

        #region default layout settings

        /// <summary>
        /// Resets the grid to a minimal state before a saved layout is applied: the group panel,
        /// row numbers and every optional column, including all protocol-specific and
        /// ixvivan-specific ones, are hidden. Columns placed later by ApplyColumnPosition get a
        /// non-negative VisibleIndex, which shows them again in a DevExpress grid.
        /// </summary>
        private void SetupGridForLayout()
        {
            ipeGridViewSignals.OptionsView.ShowGroupPanel = false;
            ipeGridViewSignals.OptionsView.ShowRowNumbersInIndicatorColumn = false;
            ipeGridColumnComment.Visible = false;
            ipeGridColumnDataType.Visible = false;
            ipeGridColumnDisplayIdentifier.Visible = false;
            ipeGridColumnPhysicalRange.Visible = false;
            ipeGridColumnProtocol.Visible = false;
            ipeGridColumnSampleRate.Visible = false;
            ipeGridColumnSplitArray.Visible = false;
            ipeGridColumnPhysicalUnit.Visible = false;
            foreach (ProtocolSpecificGridColumn column in protoSpecificColumns)
            {
                column.Column.Visible = false;
            }

            foreach (ProtocolSpecificGridColumn column in ixvivanSpecificColumns)
            {
                column.Column.Visible = false;
            }

            ipeGridColumnUseDisplayIdentifier.Visible = false;
        }

        /// <summary>
        /// Copies width, sort order and group index from each column of the deserialized view onto
        /// the dialog column with the same name; columns with no counterpart are skipped. Any
        /// copied column with GroupIndex &gt;= 0 turns the group panel back on. Nothing here turns
        /// it off again.
        /// </summary>
        private void ApplyColumnWidth_SortOrder_AndGroupIndex(IPEGridView dummyGridView)
        {
            foreach (GridColumn column in dummyGridView.Columns)
            {
                GridColumn dialogColumn = FindColumnByName(column.Name);
                if (dialogColumn != null)
                {
                    dialogColumn.Width = column.Width;
                    dialogColumn.SortOrder = column.SortOrder;
                    dialogColumn.GroupIndex = column.GroupIndex;
                    if(dialogColumn.GroupIndex >= 0)
                    {
                        ipeGridViewSignals.OptionsView.ShowGroupPanel = true;
                    }
                }   
            }
        }

        private int ApplyColumnPosition(IPEGridView dummyGridView)
        {
            // The SortedDictionary is keyed by VisibleIndex, so columns are placed in ascending
            // visible order. Add throws ArgumentException if two visible columns report the same
            // index.
            System.Collections.Generic.SortedDictionary<int, GridColumn> columns = new System.Collections.Generic.SortedDictionary<int, GridColumn>();
            foreach (GridColumn column in dummyGridView.Columns)
            {
                if (column.Visible)
                {
                    columns.Add(column.VisibleIndex, column);
                }
            }

            foreach (int index in columns.Keys)
            {
                GridColumn dummyColumn = columns[index];
                GridColumn dialogColumn = FindColumnByName(dummyColumn.Name);
                if (dialogColumn != null)
                {
                    bool handled = false;
                    // Protocol-specific columns take their saved index directly, and the handled
                    // flag keeps them out of the special cases below.
                    foreach (ProtocolSpecificGridColumn uiCol in protoSpecificColumns)
                    {
                        if (uiCol.Column.Name.Equals(dummyColumn.Name))
                        {
                            dialogColumn.VisibleIndex = dummyColumn.VisibleIndex;
                            handled = true;
                            break;
                        }
                    }

                    if (!handled)
                    {
                        // Same direct placement for ixvivan-specific columns when the column was
                        // not protocol-specific.
                        foreach (ProtocolSpecificGridColumn uiCol in ixvivanSpecificColumns)
                        {
                            if (uiCol.Column.Name.Equals(dummyColumn.Name))
                            {
                                dialogColumn.VisibleIndex = dummyColumn.VisibleIndex;
                                handled = true;
                                break;
                            }
                        }

                        if (!handled)
                        {
                            // The DAQ list name and sample rate columns exclude each other:
                            // placing one hides the other. For example, a layout with the DAQ list
                            // name at index 3 puts that column at 3 and hides the sample rate.
                            if (dialogColumn.Name.Equals(nameof(ipeGridColumnDaqListName)))
                            {
                                ipeGridColumnSampleRate.Visible = false;
                                ipeGridColumnDaqListName.VisibleIndex = dummyColumn.VisibleIndex;
                            }
                            else if (dialogColumn.Name.Equals(nameof(ipeGridColumnSampleRate)))
                            {
                                ipeGridColumnDaqListName.Visible = false;
                                ipeGridColumnSampleRate.VisibleIndex = dummyColumn.VisibleIndex;
                            }
                            else if (dialogColumn.Name.Equals(nameof(ipeGridColumnUseDisplayIdentifier)))
                            {
                                // Placed like any other column here, but its final index is
                                // decided after the loop.
                                ipeGridColumnUseDisplayIdentifier.VisibleIndex = dummyColumn.VisibleIndex;
                            }
                            else
                            {
                                dialogColumn.VisibleIndex = dummyColumn.VisibleIndex;
                            }
                        }
                    }
                }
            }

            // The display-identifier column is offered in the customization form and kept at its
            // saved position only when handler.UseDisplayIdentifierAsName is set. Otherwise its
            // index becomes -1, which hides it whatever the layout said. The chosen index is also
            // kept in useDisplayIdentifierColumnIndex.
            ipeGridColumnUseDisplayIdentifier.OptionsColumn.ShowInCustomizationForm = handler.UseDisplayIdentifierAsName;
            useDisplayIdentifierColumnIndex = handler.UseDisplayIdentifierAsName ? ipeGridColumnUseDisplayIdentifier.VisibleIndex : -1;
            ipeGridColumnUseDisplayIdentifier.VisibleIndex = useDisplayIdentifierColumnIndex;

            // Returns the number of visible columns in the saved layout, which counts columns that
            // had no dialog counterpart.
            return columns.Count;
        }

        /// <summary>
        /// Copies expanded or collapsed state from the saved property grid. An empty saved grid
        /// changes nothing, and rows with no match keep their current state.
        /// </summary>
        private void ApplyPropertyGridExpandStates(IPEVGrid dummyVGridSignalProps)
        {
            if (dummyVGridSignalProps.Rows.Count > 0)
            {
                // Detects how the saved rows are named. If the first row's name equals "category"
                // plus its caption with spaces turned into underscores (caption "Project Info"
                // gives "categoryProject_Info"), rows are matched by caption; otherwise they are
                // matched by row name.
                string categoryRowName = "category" + dummyVGridSignalProps.Rows[0].Properties.Caption.Replace(' ', '_');
                if (dummyVGridSignalProps.Rows[0].Name.Equals(categoryRowName))
                {
                    foreach (BaseRow row in ipeVGridSignalProps.Rows)
                    {
                        foreach (BaseRow dummyRow in dummyVGridSignalProps.Rows)
                        {
                            if (row.Properties.Caption.Equals(dummyRow.Properties.Caption))
                            {
                                row.Expanded = dummyRow.Expanded;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    foreach (BaseRow row in ipeVGridSignalProps.Rows)
                    {
                        foreach (BaseRow dummyRow in dummyVGridSignalProps.Rows)
                        {
                            if (row.Name.Equals(dummyRow.Name))
                            {
                                row.Expanded = dummyRow.Expanded;
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Linear, case-sensitive search over the signal view's columns by Name; returns null when
        /// no column matches.
        /// </summary>
        protected GridColumn FindColumnByName(string columnName)
        {
            foreach (GridColumn column in ipeGridViewSignals.Columns)
            {
                if (column.Name.Equals(columnName))
                {
                    return column;
                }
            }

            return null;
        }

        #endregion

        #region byteToString

        /// <summary>
        /// Joins the bytes as decimal numbers separated by ", ", so {1, 255} becomes "1, 255". An
        /// empty array gives an empty string. Every byte's text is non-empty, so the separator goes
        /// before every element except the first.
        /// </summary>
        protected static string ByteArrayToString(byte[] array)
        {
            string arrayString = string.Empty;
            for (int i = 0; i < array.Length; i++)
            {
                if (!string.IsNullOrEmpty(arrayString)) 
                {
                    arrayString += ", ";
                }

                arrayString += array[i].ToString();
            }

            return arrayString;
        }
        /// <summary>
        /// Writes two lowercase hex digits per byte with no separator, so {1, 255} becomes "01ff".
        /// </summary>
        protected static string ByteArrayToHexString(byte[] array)
        {
            string arrayString = string.Empty;
            for (int i = 0; i < array.Length; i++)
            {
                arrayString += string.Format("{0:x2}", array[i]);
            }

            return arrayString;
        }

        #endregion

        #region Project properties

        #region Private SetupPropertyRow

        /// <summary>
        /// Builds the common read-only editor row, with its value right-aligned. The row name is
        /// what ApplyPropertyGridExpandStates matches on when the layout uses name matching.
        /// </summary>
        private static BaseRow SetupPropertyRow(string rowName, string caption, object value)
        {
            EditorRow row = new EditorRow();
            row.Name = rowName;
            row.Properties.Caption = caption;
            row.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            row.Appearance.Options.UseTextOptions = true;
            row.Properties.Value = value;
            row.Properties.ReadOnly = true;
            return row;
        }

        private static BaseRow SetupBoolPropertyRow(string rowName, string caption, object value)
        {
            BaseRow row = SetupPropertyRow(rowName, caption, value);
            // Shows the value as a read-only check box instead of text.
            row.Properties.RowEdit = new RepositoryItemCheckEdit { ReadOnly = true };

            return row;
        }

        private static BaseRow SetupPropertyRow(string rowName, string caption, object value, ProtocolSpecificGridColumn.EditorTypes editorType)
        {
            BaseRow row = SetupPropertyRow(rowName, caption, value);

            // Picks a read-only numeric editor by editorType. Any other enum value keeps the
            // default editor from the base overload.
            switch (editorType)
            {
                case ProtocolSpecificGridColumn.EditorTypes.HexEdit:
                {
                    IPERepositoryItemBinDecHexOctEdit editor = new IPERepositoryItemBinDecHexOctEdit { ReadOnly = true, Enabled = false, NumericBase = 16, SupportsBinary = false, SupportsOctal = false, SupportsHex = true };
                    row.Properties.RowEdit = editor;
                }
                break;
                case ProtocolSpecificGridColumn.EditorTypes.HexEditDecimalDefault:
                {
                    // Same hex-capable editor, but it opens in base 10.
                    IPERepositoryItemBinDecHexOctEdit editor = new IPERepositoryItemBinDecHexOctEdit { ReadOnly = true, Enabled = false, NumericBase = 10, SupportsBinary = false, SupportsOctal = false, SupportsHex = true };
                    row.Properties.RowEdit = editor;
                }
                break;
                case ProtocolSpecificGridColumn.EditorTypes.CanIdEdit:
                {
                    // CAN ID values use RALVAZARepositoryItemCanIdEdit, shown in base 16 with only
                    // hex allowed besides decimal.
                    RALVAZARepositoryItemCanIdEdit editor = new RALVAZARepositoryItemCanIdEdit { ReadOnly = true, Enabled = false, NumericBase = 16, SupportsBinary = false, SupportsOctal = false, SupportsHex = true };
                    row.Properties.RowEdit = editor;
                }
                break;
            }

            return row;
        }

        #endregion

        private void SetupProjectProperties(bool ecuAvailable)
        {
            // Assumes the first top-level row is the project CategoryRow; the cast throws
            // otherwise. Clearing its children first keeps repeated calls from adding duplicate
            // rows.
            CategoryRow projectRow = (CategoryRow)ipeVGridSignalProps.Rows[0];
            projectRow.ChildRows.Clear();

            // The project name row is added only when a name exists. Number and version rows are
            // always added, and ECU count and module name only when an ECU is available.
            if (!string.IsNullOrEmpty(Project.ProjectName))
            {
                var BaseRow = SetupPropertyRow(IMPORT_PROPERTY_PROJECT_NAME, Resources.PROPERTY_GRID_PROJECT_PROP_PROJECT_NAME, Project.ProjectName);
                projectRow.ChildRows.Add(BaseRow);
            }

            projectRow.ChildRows.AddRange(new[] {
                SetupPropertyRow(IMPORT_PROPERTY_PROJECT_NUMBER, Resources.PROPERTY_GRID_PROJECT_PROP_PROJECT_NUMBER, Project.ProjectNumber),
                SetupPropertyRow(IMPORT_PROPERTY_PROJECT_VERSION, Resources.PROPERTY_GRID_PROJECT_PROP_PROJECT_VERSION, Project.ProjectVersion)
        });

            if (ecuAvailable)
            {
                projectRow.ChildRows.AddRange(new[] {
                    SetupPropertyRow(IMPORT_PROPERTY_ECU_COUNT, Resources.PROPERTY_GRID_PROJECT_PROP_ECU_COUNT, Project.EcuCount),
                    SetupPropertyRow(IMPORT_PROPERTY_MODULE_NAME, Resources.PROPERTY_GRID_PROJECT_PROP_MODULE_NAME, Project.ModuleName),
                });
            }
        }

        private void SetupEcuProperties(bool ecuAvailable)
        {
            // Batches all row changes into one data update, so the grid refreshes once after both
            // categories are rebuilt.
            ipeVGridSignalProps.BeginDataUpdate();
            try
            {
                SetupProjectProperties(ecuAvailable);

                // The second top-level row is taken as the ECU category. It is hidden when no ECU
                // is available, and in that case its old child rows are not cleared, only hidden.
                CategoryRow ecuRow = (CategoryRow)ipeVGridSignalProps.Rows[1];
                ecuRow.Visible = ecuAvailable;

                if (!ecuAvailable)
                {
                    return;
                }

                ecuRow.ChildRows.Clear();

                // Rebuilds the ECU rows from Project. The EPK address uses the hex editor, and the
                // other values use the plain read-only row.
                ecuRow.ChildRows.AddRange(new[] {
                    SetupPropertyRow(IMPORT_PROPERTY_ECU_NAME, Resources.PROPERTY_GRID_PROJECT_PROP_ECU_NAME, Project.EcuName),
                    SetupPropertyRow(IMPORT_PROPERTY_ECU_EPK, Resources.PROPERTY_GRID_PROJECT_PROP_ECU_EPK, Project.Epk),
                    SetupPropertyRow(IMPORT_PROPERTY_ECU_EPK_ADDRESS, Resources.PROPERTY_GRID_PROJECT_PROP_ECU_EPK_ADDRESS, Project.EpkAddress, ProtocolSpecificGridColumn.EditorTypes.HexEdit),
                    SetupPropertyRow(IMPORT_PROPERTY_ECU_VERSION, Resources.PROPERTY_GRID_PROJECT_PROP_ECU_VERSION, Project.Version)
                });
            }
            finally
            {
                // Runs on the early return and on exceptions as well, so the update batch is
                // always closed and the scroller is recalculated for the changed rows.
                ipeVGridSignalProps.EndDataUpdate();
                ipeVGridSignalProps.ViewInfo.Scroller.Update();
            }
        }

        #endregion
    }
}
