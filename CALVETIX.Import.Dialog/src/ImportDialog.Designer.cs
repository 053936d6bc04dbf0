#pragma warning disable 1591

namespace CALVETIX.Import.Dialog
{
    partial class ImportDialog
    {
        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportDialog));
            this.ipeSplitContainer6 = new CALVETIX.Visual.Controls.IPESplitContainer();
            this.ipeSplitContainerFunctionalGroups = new CALVETIX.Visual.Controls.IPESplitContainer();
            this.ipeTreeListFunctionalGroups = new CALVETIX.Visual.Controls.IPETreeList();
            this.ipeTreeListColumn1 = new CALVETIX.Visual.Controls.IPETreeListColumn();
            this.ipeGridSignals = new CALVETIX.Visual.Controls.IPEGrid();
            this.ipeGridViewSignals = new CALVETIX.Visual.Controls.IPEGridView();
            this.ipeGridColumnProtocol = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSignalName = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSelected = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.repositoryItemCheckEditSelected = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ipeGridColumnDaqListName = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSampleRate = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnPhysicalRange = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnPhysicalUnit = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnComment = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnDisplayIdentifier = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnDataType = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSplitArray = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.repositoryItemCheckEditSplitArray = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ipeGridColumnUseDisplayIdentifier = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.repositoryItemCheckEditUseDisplayIdentifier = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ipeVGridSignalProps = new CALVETIX.Visual.Controls.IPEVGrid();
            this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeLayout = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeButtonDaqFillLevels = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonOK = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonSelectAll = new CALVETIX.Visual.Controls.IPEButton();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.ipeCheckButtonSelectByScan = new CALVETIX.Visual.Controls.IPECheckButton();
            this.ipeCheckButtonSelectByCsv = new CALVETIX.Visual.Controls.IPECheckButton();
            this.ipeHelpEdit = new CALVETIX.Visual.Controls.IPEHelpEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemSelectAll = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemSelectByCsv = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemDaqFillLevel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemSelectByBusScan = new DevExpress.XtraLayout.LayoutControlItem();
            this.ipeButtonSaveAsCsv = new CALVETIX.Visual.Controls.IPEButton();
            this.layoutControlItemSaveAsCsv = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainer6)).BeginInit();
            this.ipeSplitContainer6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainerFunctionalGroups)).BeginInit();
            this.ipeSplitContainerFunctionalGroups.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTreeListFunctionalGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridSignals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewSignals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelected)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSplitArray)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditUseDisplayIdentifier)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeVGridSignalProps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout)).BeginInit();
            this.ipeLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectByCsv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDaqFillLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectByBusScan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSaveAsCsv)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeSplitContainer6
            // 
            resources.ApplyResources(this.ipeSplitContainer6, "ipeSplitContainer6");
            this.ipeSplitContainer6.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
            this.ipeSplitContainer6.Name = "ipeSplitContainer6";
            // 
            // ipeSplitContainer6.Panel1
            // 
            this.ipeSplitContainer6.Panel1.Controls.Add(this.ipeSplitContainerFunctionalGroups);
            resources.ApplyResources(this.ipeSplitContainer6.Panel1, "ipeSplitContainer6.Panel1");
            // 
            // ipeSplitContainer6.Panel2
            // 
            this.ipeSplitContainer6.Panel2.Controls.Add(this.ipeVGridSignalProps);
            resources.ApplyResources(this.ipeSplitContainer6.Panel2, "ipeSplitContainer6.Panel2");
            this.ipeSplitContainer6.SplitterPosition = 573;
            // 
            // ipeSplitContainerFunctionalGroups
            // 
            this.ipeSplitContainerFunctionalGroups.Collapsed = true;
            this.ipeSplitContainerFunctionalGroups.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel1;
            resources.ApplyResources(this.ipeSplitContainerFunctionalGroups, "ipeSplitContainerFunctionalGroups");
            this.ipeSplitContainerFunctionalGroups.Name = "ipeSplitContainerFunctionalGroups";
            // 
            // ipeSplitContainerFunctionalGroups.Panel1
            // 
            this.ipeSplitContainerFunctionalGroups.Panel1.Controls.Add(this.ipeTreeListFunctionalGroups);
            resources.ApplyResources(this.ipeSplitContainerFunctionalGroups.Panel1, "ipeSplitContainerFunctionalGroups.Panel1");
            // 
            // ipeSplitContainerFunctionalGroups.Panel2
            // 
            this.ipeSplitContainerFunctionalGroups.Panel2.Controls.Add(this.ipeGridSignals);
            resources.ApplyResources(this.ipeSplitContainerFunctionalGroups.Panel2, "ipeSplitContainerFunctionalGroups.Panel2");
            this.ipeSplitContainerFunctionalGroups.SplitterPosition = 124;
            this.ipeSplitContainerFunctionalGroups.SplitGroupPanelCollapsing += new DevExpress.XtraEditors.SplitGroupPanelCollapsingEventHandler(this.ipeSplitContainerFunctionalGroups_SplitGroupPanelCollapsing);
            // 
            // ipeTreeListFunctionalGroups
            // 
            this.ipeTreeListFunctionalGroups.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.ipeTreeListColumn1});
            this.ipeTreeListFunctionalGroups.DataSource = null;
            resources.ApplyResources(this.ipeTreeListFunctionalGroups, "ipeTreeListFunctionalGroups");
            this.ipeTreeListFunctionalGroups.Name = "ipeTreeListFunctionalGroups";
            this.ipeTreeListFunctionalGroups.OptionsBehavior.Editable = false;
            this.ipeTreeListFunctionalGroups.OptionsView.ShowAutoFilterRow = true;
            this.ipeTreeListFunctionalGroups.OptionsView.ShowColumns = true;
            this.ipeTreeListFunctionalGroups.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.ipeTreeListFunctionalGroups_FocusedNodeChanged);
            this.ipeTreeListFunctionalGroups.PopupMenuShowing += new DevExpress.XtraTreeList.PopupMenuShowingEventHandler(this.ipeTreeListFunctionalGroups_PopupMenuShowing);
            // 
            // ipeTreeListColumn1
            // 
            resources.ApplyResources(this.ipeTreeListColumn1, "ipeTreeListColumn1");
            this.ipeTreeListColumn1.FieldName = "Name";
            this.ipeTreeListColumn1.Name = "ipeTreeListColumn1";
            this.ipeTreeListColumn1.OptionsColumn.AllowMove = false;
            // 
            // ipeGridSignals
            // 
            resources.ApplyResources(this.ipeGridSignals, "ipeGridSignals");
            this.ipeGridSignals.MainView = this.ipeGridViewSignals;
            this.ipeGridSignals.Name = "ipeGridSignals";
            this.ipeGridSignals.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditSplitArray,
            this.repositoryItemCheckEditSelected,
            this.repositoryItemCheckEditUseDisplayIdentifier});
            this.ipeGridSignals.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewSignals});
            this.ipeGridSignals.Enter += new System.EventHandler(this.ipeGridSignals_Enter);
            // 
            // ipeGridViewSignals
            // 
            this.ipeGridViewSignals.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ipeGridColumnProtocol,
            this.ipeGridColumnSignalName,
            this.ipeGridColumnSelected,
            this.ipeGridColumnDaqListName,
            this.ipeGridColumnSampleRate,
            this.ipeGridColumnPhysicalRange,
            this.ipeGridColumnPhysicalUnit,
            this.ipeGridColumnComment,
            this.ipeGridColumnDisplayIdentifier,
            this.ipeGridColumnDataType,
            this.ipeGridColumnSplitArray,
            this.ipeGridColumnUseDisplayIdentifier});
            this.ipeGridViewSignals.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridViewSignals.GridControl = this.ipeGridSignals;
            this.ipeGridViewSignals.GroupCount = 1;
            this.ipeGridViewSignals.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("ipeGridViewSignals.GroupSummary"))), resources.GetString("ipeGridViewSignals.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("ipeGridViewSignals.GroupSummary2"))), resources.GetString("ipeGridViewSignals.GroupSummary3"))});
            this.ipeGridViewSignals.Name = "ipeGridViewSignals";
            this.ipeGridViewSignals.OptionsBehavior.SortValuesRecognizingNumbers = true;
            this.ipeGridViewSignals.OptionsCustomization.AllowGroup = true;
            this.ipeGridViewSignals.OptionsFilter.SupportCSVFileFilter = true;
            this.ipeGridViewSignals.OptionsSelection.MultiSelect = true;
            this.ipeGridViewSignals.OptionsSelection.UseIndicatorForSelection = true;
            this.ipeGridViewSignals.OptionsView.ShowAutoFilterRow = true;
            this.ipeGridViewSignals.OptionsView.ShowGroupedColumns = true;
            this.ipeGridViewSignals.OptionsView.ShowGroupPanel = true;
            this.ipeGridViewSignals.OptionsView.ShowIndicator = true;
            this.ipeGridViewSignals.OptionsView.UserCanHideFilterRow = true;
            this.ipeGridViewSignals.OptionsView.UserCanHideGroupPanel = true;
            this.ipeGridViewSignals.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.ipeGridColumnProtocol, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.ipeGridViewSignals.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.ipeGridViewSignals_CustomDrawCell);
            this.ipeGridViewSignals.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ipeGridViewSignals_CustomRowCellEdit);
            this.ipeGridViewSignals.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.ipeGridView1_SelectionChanged);
            this.ipeGridViewSignals.ColumnPositionChanged += new System.EventHandler(this.ipeGridViewSignals_ColumnPositionChanged);
            this.ipeGridViewSignals.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ipeGridViewSignals_CellValueChanged);
            this.ipeGridViewSignals.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.ipeGridViewSignals_BeforeLeaveRow);
            this.ipeGridViewSignals.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeGridViewSignals_ValidatingEditor);
            // 
            // ipeGridColumnProtocol
            // 
            resources.ApplyResources(this.ipeGridColumnProtocol, "ipeGridColumnProtocol");
            this.ipeGridColumnProtocol.FieldName = "ProtocolTypeString";
            this.ipeGridColumnProtocol.MinWidth = 40;
            this.ipeGridColumnProtocol.Name = "ipeGridColumnProtocol";
            this.ipeGridColumnProtocol.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnProtocol.OptionsColumn.AllowFocus = false;
            // 
            // ipeGridColumnSignalName
            // 
            resources.ApplyResources(this.ipeGridColumnSignalName, "ipeGridColumnSignalName");
            this.ipeGridColumnSignalName.FieldName = COLUMN_FIELD_NAME_SIGNAL_KEY;
            this.ipeGridColumnSignalName.MinWidth = 100;
            this.ipeGridColumnSignalName.Name = "ipeGridColumnSignalName";
            this.ipeGridColumnSignalName.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnSignalName.OptionsColumn.AllowFocus = false;
            this.ipeGridColumnSignalName.OptionsColumn.AllowShowHide = false;
            this.ipeGridColumnSignalName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.ipeGridColumnSignalName.SupportCSVFileFilter = true;
            // 
            // ipeGridColumnSelected
            // 
            resources.ApplyResources(this.ipeGridColumnSelected, "ipeGridColumnSelected");
            this.ipeGridColumnSelected.ColumnEdit = this.repositoryItemCheckEditSelected;
            this.ipeGridColumnSelected.FieldName = "Selected";
            this.ipeGridColumnSelected.MinWidth = 40;
            this.ipeGridColumnSelected.Name = "ipeGridColumnSelected";
            this.ipeGridColumnSelected.OptionsColumn.AllowShowHide = false;
            // 
            // repositoryItemCheckEditSelected
            // 
            resources.ApplyResources(this.repositoryItemCheckEditSelected, "repositoryItemCheckEditSelected");
            this.repositoryItemCheckEditSelected.Name = "repositoryItemCheckEditSelected";
            this.repositoryItemCheckEditSelected.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.repositoryItemCheckEdit_MouseWheel);
            // 
            // ipeGridColumnDaqListName
            // 
            resources.ApplyResources(this.ipeGridColumnDaqListName, "ipeGridColumnDaqListName");
            this.ipeGridColumnDaqListName.FieldName = "DaqList";
            this.ipeGridColumnDaqListName.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.ipeGridColumnDaqListName.Name = "ipeGridColumnDaqListName";
            this.ipeGridColumnDaqListName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.ipeGridColumnDaqListName.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            // 
            // ipeGridColumnSampleRate
            // 
            resources.ApplyResources(this.ipeGridColumnSampleRate, "ipeGridColumnSampleRate");
            this.ipeGridColumnSampleRate.FieldName = "SamplingRateString";
            this.ipeGridColumnSampleRate.MinWidth = 60;
            this.ipeGridColumnSampleRate.Name = "ipeGridColumnSampleRate";
            this.ipeGridColumnSampleRate.OptionsColumn.SortValuesByPhysicalUnit = true;
            this.ipeGridColumnSampleRate.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnPhysicalRange
            // 
            resources.ApplyResources(this.ipeGridColumnPhysicalRange, "ipeGridColumnPhysicalRange");
            this.ipeGridColumnPhysicalRange.FieldName = "PhysicalRange";
            this.ipeGridColumnPhysicalRange.Name = "ipeGridColumnPhysicalRange";
            this.ipeGridColumnPhysicalRange.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnPhysicalRange.OptionsColumn.AllowFocus = false;
            this.ipeGridColumnPhysicalRange.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnPhysicalUnit
            // 
            resources.ApplyResources(this.ipeGridColumnPhysicalUnit, "ipeGridColumnPhysicalUnit");
            this.ipeGridColumnPhysicalUnit.FieldName = "Unit";
            this.ipeGridColumnPhysicalUnit.Name = "ipeGridColumnPhysicalUnit";
            this.ipeGridColumnPhysicalUnit.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnPhysicalUnit.OptionsColumn.AllowFocus = false;
            // 
            // ipeGridColumnComment
            // 
            resources.ApplyResources(this.ipeGridColumnComment, "ipeGridColumnComment");
            this.ipeGridColumnComment.FieldName = "Comment";
            this.ipeGridColumnComment.Name = "ipeGridColumnComment";
            this.ipeGridColumnComment.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnComment.OptionsColumn.AllowFocus = false;
            this.ipeGridColumnComment.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnDisplayIdentifier
            // 
            resources.ApplyResources(this.ipeGridColumnDisplayIdentifier, "ipeGridColumnDisplayIdentifier");
            this.ipeGridColumnDisplayIdentifier.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ipeGridColumnDisplayIdentifier.FieldName = "DisplayIdentifier";
            this.ipeGridColumnDisplayIdentifier.Name = "ipeGridColumnDisplayIdentifier";
            this.ipeGridColumnDisplayIdentifier.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnDisplayIdentifier.OptionsColumn.AllowFocus = false;
            this.ipeGridColumnDisplayIdentifier.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnDataType
            // 
            resources.ApplyResources(this.ipeGridColumnDataType, "ipeGridColumnDataType");
            this.ipeGridColumnDataType.FieldName = "DataTypeName";
            this.ipeGridColumnDataType.Name = "ipeGridColumnDataType";
            this.ipeGridColumnDataType.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnDataType.OptionsColumn.AllowFocus = false;
            this.ipeGridColumnDataType.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnSplitArray
            // 
            resources.ApplyResources(this.ipeGridColumnSplitArray, "ipeGridColumnSplitArray");
            this.ipeGridColumnSplitArray.ColumnEdit = this.repositoryItemCheckEditSplitArray;
            this.ipeGridColumnSplitArray.FieldName = "SplitArray";
            this.ipeGridColumnSplitArray.MinWidth = 40;
            this.ipeGridColumnSplitArray.Name = "ipeGridColumnSplitArray";
            // 
            // repositoryItemCheckEditSplitArray
            // 
            resources.ApplyResources(this.repositoryItemCheckEditSplitArray, "repositoryItemCheckEditSplitArray");
            this.repositoryItemCheckEditSplitArray.Name = "repositoryItemCheckEditSplitArray";
            this.repositoryItemCheckEditSplitArray.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Inactive;
            this.repositoryItemCheckEditSplitArray.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.repositoryItemCheckEdit_MouseWheel);
            // 
            // ipeGridColumnUseDisplayIdentifier
            // 
            resources.ApplyResources(this.ipeGridColumnUseDisplayIdentifier, "ipeGridColumnUseDisplayIdentifier");
            this.ipeGridColumnUseDisplayIdentifier.ColumnEdit = this.repositoryItemCheckEditUseDisplayIdentifier;
            this.ipeGridColumnUseDisplayIdentifier.FieldName = "UseDisplayIdentifierAsName";
            this.ipeGridColumnUseDisplayIdentifier.Name = "ipeGridColumnUseDisplayIdentifier";
            // 
            // repositoryItemCheckEditUseDisplayIdentifier
            // 
            resources.ApplyResources(this.repositoryItemCheckEditUseDisplayIdentifier, "repositoryItemCheckEditUseDisplayIdentifier");
            this.repositoryItemCheckEditUseDisplayIdentifier.Name = "repositoryItemCheckEditUseDisplayIdentifier";
            this.repositoryItemCheckEditUseDisplayIdentifier.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.repositoryItemCheckEdit_MouseWheel);
            // 
            // ipeVGridSignalProps
            // 
            this.ipeVGridSignalProps.Appearance.HideSelectionRow.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeVGridSignalProps.Appearance.HideSelectionRow.ForeColor")));
            this.ipeVGridSignalProps.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.ipeVGridSignalProps.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            resources.ApplyResources(this.ipeVGridSignalProps, "ipeVGridSignalProps");
            this.ipeVGridSignalProps.Name = "ipeVGridSignalProps";
            this.ipeVGridSignalProps.OptionsMenu.EnableContextMenu = false;
            this.ipeVGridSignalProps.TabStop = false;
            this.ipeVGridSignalProps.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.ipeVGridSignalProps_FocusedRowChanged);
            this.ipeVGridSignalProps.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.ipeVGridSignalProps_CellValueChanged);
            this.ipeVGridSignalProps.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeVGridSignalProps_Validating);
            this.ipeVGridSignalProps.Enter += new System.EventHandler(this.ipeVGridSignalProps_Enter);
            // 
            // ipeButtonCancel
            // 
            resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
            this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ipeButtonCancel.Name = "ipeButtonCancel";
            this.ipeButtonCancel.StyleController = this.ipeLayout;
            // 
            // ipeLayout
            // 
            this.ipeLayout.Controls.Add(this.ipeButtonSaveAsCsv);
            this.ipeLayout.Controls.Add(this.ipeButtonDaqFillLevels);
            this.ipeLayout.Controls.Add(this.ipeButtonCancel);
            this.ipeLayout.Controls.Add(this.ipeButtonOK);
            this.ipeLayout.Controls.Add(this.ipeButtonSelectAll);
            this.ipeLayout.Controls.Add(this.memoEdit1);
            this.ipeLayout.Controls.Add(this.ipeCheckButtonSelectByScan);
            this.ipeLayout.Controls.Add(this.ipeCheckButtonSelectByCsv);
            this.ipeLayout.Controls.Add(this.ipeHelpEdit);
            this.ipeLayout.Controls.Add(this.ipeSplitContainer6);
            resources.ApplyResources(this.ipeLayout, "ipeLayout");
            this.ipeLayout.Name = "ipeLayout";
            this.ipeLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(747, 156, 825, 400);
            this.ipeLayout.Root = this.layoutControlGroup1;
            // 
            // ipeButtonDaqFillLevels
            // 
            resources.ApplyResources(this.ipeButtonDaqFillLevels, "ipeButtonDaqFillLevels");
            this.ipeButtonDaqFillLevels.Name = "ipeButtonDaqFillLevels";
            this.ipeButtonDaqFillLevels.StyleController = this.ipeLayout;
            this.ipeButtonDaqFillLevels.Click += new System.EventHandler(this.ipeButtonDaqFillLevels_Click);
            // 
            // ipeButtonOK
            // 
            resources.ApplyResources(this.ipeButtonOK, "ipeButtonOK");
            this.ipeButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ipeButtonOK.Name = "ipeButtonOK";
            this.ipeButtonOK.StyleController = this.ipeLayout;
            this.ipeButtonOK.Click += new System.EventHandler(this.ipeButtonOK_Click);
            // 
            // ipeButtonSelectAll
            // 
            resources.ApplyResources(this.ipeButtonSelectAll, "ipeButtonSelectAll");
            this.ipeButtonSelectAll.Name = "ipeButtonSelectAll";
            this.ipeButtonSelectAll.StyleController = this.ipeLayout;
            this.ipeButtonSelectAll.Click += new System.EventHandler(this.ipeButtonSelectAll_Click);
            // 
            // memoEdit1
            // 
            resources.ApplyResources(this.memoEdit1, "memoEdit1");
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.memoEdit1.Properties.ReadOnly = true;
            this.memoEdit1.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.memoEdit1.Properties.UseReadOnlyAppearance = false;
            this.memoEdit1.StyleController = this.ipeLayout;
            // 
            // ipeCheckButtonSelectByScan
            // 
            resources.ApplyResources(this.ipeCheckButtonSelectByScan, "ipeCheckButtonSelectByScan");
            this.ipeCheckButtonSelectByScan.Name = "ipeCheckButtonSelectByScan";
            this.ipeCheckButtonSelectByScan.StyleController = this.ipeLayout;
            this.ipeCheckButtonSelectByScan.CheckedChanged += new System.EventHandler(this.ipeCheckButtonSelectByScan_CheckedChanged);
            // 
            // ipeCheckButtonSelectByCsv
            // 
            resources.ApplyResources(this.ipeCheckButtonSelectByCsv, "ipeCheckButtonSelectByCsv");
            this.ipeCheckButtonSelectByCsv.Name = "ipeCheckButtonSelectByCsv";
            this.ipeCheckButtonSelectByCsv.StyleController = this.ipeLayout;
            this.ipeCheckButtonSelectByCsv.CheckedChanged += new System.EventHandler(this.ipeCheckButtonSelectByCsv_CheckedChanged);
            // 
            // ipeHelpEdit
            // 
            this.ipeHelpEdit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            resources.ApplyResources(this.ipeHelpEdit, "ipeHelpEdit");
            this.ipeHelpEdit.Name = "ipeHelpEdit";
            this.ipeHelpEdit.ShowCaption = false;
            this.ipeHelpEdit.VerticalScrollbarVisibility = true;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItemSelectAll,
            this.layoutControlItemSelectByCsv,
            this.layoutControlItem3,
            this.layoutControlItemDaqFillLevel,
            this.layoutControlItemOk,
            this.layoutControlItemCancel,
            this.layoutControlItemSelectByBusScan,
            this.layoutControlItemSaveAsCsv});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(811, 460);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ipeSplitContainer6;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(811, 363);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeHelpEdit;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 363);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(811, 71);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItemSelectAll
            // 
            this.layoutControlItemSelectAll.Control = this.ipeButtonSelectAll;
            this.layoutControlItemSelectAll.Location = new System.Drawing.Point(0, 434);
            this.layoutControlItemSelectAll.Name = "layoutControlItemSelectAll";
            this.layoutControlItemSelectAll.Size = new System.Drawing.Size(85, 26);
            this.layoutControlItemSelectAll.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 0, 0);
            this.layoutControlItemSelectAll.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSelectAll.TextVisible = false;
            // 
            // layoutControlItemSelectByCsv
            // 
            this.layoutControlItemSelectByCsv.Control = this.ipeCheckButtonSelectByCsv;
            this.layoutControlItemSelectByCsv.Location = new System.Drawing.Point(85, 434);
            this.layoutControlItemSelectByCsv.Name = "layoutControlItemSelectByCsv";
            this.layoutControlItemSelectByCsv.Size = new System.Drawing.Size(107, 26);
            this.layoutControlItemSelectByCsv.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 3, 0, 0);
            this.layoutControlItemSelectByCsv.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSelectByCsv.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.memoEdit1;
            this.layoutControlItem3.Location = new System.Drawing.Point(385, 434);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(162, 26);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItemDaqFillLevel
            // 
            this.layoutControlItemDaqFillLevel.Control = this.ipeButtonDaqFillLevels;
            this.layoutControlItemDaqFillLevel.Location = new System.Drawing.Point(547, 434);
            this.layoutControlItemDaqFillLevel.Name = "layoutControlItemDaqFillLevel";
            this.layoutControlItemDaqFillLevel.Size = new System.Drawing.Size(91, 26);
            this.layoutControlItemDaqFillLevel.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 6, 0, 0);
            this.layoutControlItemDaqFillLevel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDaqFillLevel.TextVisible = false;
            // 
            // layoutControlItemOk
            // 
            this.layoutControlItemOk.Control = this.ipeButtonOK;
            this.layoutControlItemOk.Location = new System.Drawing.Point(638, 434);
            this.layoutControlItemOk.Name = "layoutControlItemOk";
            this.layoutControlItemOk.Size = new System.Drawing.Size(88, 26);
            this.layoutControlItemOk.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 3, 0, 0);
            this.layoutControlItemOk.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemOk.TextVisible = false;
            // 
            // layoutControlItemCancel
            // 
            this.layoutControlItemCancel.Control = this.ipeButtonCancel;
            this.layoutControlItemCancel.Location = new System.Drawing.Point(726, 434);
            this.layoutControlItemCancel.Name = "layoutControlItemCancel";
            this.layoutControlItemCancel.Size = new System.Drawing.Size(85, 26);
            this.layoutControlItemCancel.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 0, 0);
            this.layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCancel.TextVisible = false;
            // 
            // layoutControlItemSelectByBusScan
            // 
            this.layoutControlItemSelectByBusScan.Control = this.ipeCheckButtonSelectByScan;
            this.layoutControlItemSelectByBusScan.Location = new System.Drawing.Point(192, 434);
            this.layoutControlItemSelectByBusScan.Name = "layoutControlItemSelectByBusScan";
            this.layoutControlItemSelectByBusScan.Size = new System.Drawing.Size(108, 26);
            this.layoutControlItemSelectByBusScan.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 3, 0, 0);
            this.layoutControlItemSelectByBusScan.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSelectByBusScan.TextVisible = false;
            // 
            // ipeButtonSaveAsCsv
            // 
            resources.ApplyResources(this.ipeButtonSaveAsCsv, "ipeButtonSaveAsCsv");
            this.ipeButtonSaveAsCsv.Name = "ipeButtonSaveAsCsv";
            this.ipeButtonSaveAsCsv.StyleController = this.ipeLayout;
            this.ipeButtonSaveAsCsv.Click += new System.EventHandler(this.ipeButtonSaveAsCsv_Click);
            // 
            // layoutControlItemSaveAsCsv
            // 
            this.layoutControlItemSaveAsCsv.Control = this.ipeButtonSaveAsCsv;
            this.layoutControlItemSaveAsCsv.Location = new System.Drawing.Point(300, 434);
            this.layoutControlItemSaveAsCsv.Name = "layoutControlItemSaveAsCsv";
            this.layoutControlItemSaveAsCsv.Size = new System.Drawing.Size(85, 26);
            this.layoutControlItemSaveAsCsv.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 0, 0);
            this.layoutControlItemSaveAsCsv.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSaveAsCsv.TextVisible = false;
            this.layoutControlItemSaveAsCsv.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // ImportDialog
            // 
            this.AcceptButton = this.ipeButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonCancel;
            this.Controls.Add(this.ipeLayout);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportDialog";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ImportDialog_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportDialog_FormClosing);
            this.Load += new System.EventHandler(this.ImportDialog_Load);
            this.Shown += new System.EventHandler(this.ImportDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainer6)).EndInit();
            this.ipeSplitContainer6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainerFunctionalGroups)).EndInit();
            this.ipeSplitContainerFunctionalGroups.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeTreeListFunctionalGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridSignals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewSignals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSelected)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditSplitArray)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditUseDisplayIdentifier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeVGridSignalProps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout)).EndInit();
            this.ipeLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectByCsv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDaqFillLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectByBusScan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSaveAsCsv)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
