using CALVETIX.Import.Dialog;
namespace CALVETIX.Import.Dialog
{
  partial class RALVAZAAcceptanceFilterDialog
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RALVAZAAcceptanceFilterDialog));
      this.ralvazaLayout1 = new CALVETIX.Visual.Controls.IPELayout();
      this.ralvazaButtonLoadXml = new CALVETIX.Visual.Controls.IPEButton();
      this.ralvazaButtonSaveXml = new CALVETIX.Visual.Controls.IPEButton();
      this.ralvazaGridFilter = new CALVETIX.Visual.Controls.IPEGrid();
      this.ralvazaGridViewFilter = new CALVETIX.Visual.Controls.IPEGridView();
      this.ralvazaGridColumnFilterConnector = new CALVETIX.Visual.Controls.IPEGridColumn();
      this.ralvazaGridColumnFilterType = new CALVETIX.Visual.Controls.IPEGridColumn();
      this.ralvazaGridColumnEfficiency = new CALVETIX.Visual.Controls.IPEGridColumn();
      this.ralvazaGridColumnFilterRatio = new CALVETIX.Visual.Controls.IPEGridColumn();
      this.ralvazaGridCanIdRanges = new CALVETIX.Visual.Controls.IPEGrid();
      this.ralvazaGridViewCanIdRanges = new CALVETIX.Visual.Controls.IPEGridView();
      this.ralvazaGridColumnConnectorIndex = new CALVETIX.Visual.Controls.IPEGridColumn();
      this.ralvazaGridColumnRangeLow = new CALVETIX.Visual.Controls.IPEGridColumn();
      this.ralvazaGridColumnRangeHigh = new CALVETIX.Visual.Controls.IPEGridColumn();
      this.ralvazaGridColumnMessageName = new CALVETIX.Visual.Controls.IPEGridColumn();
      this.ralvazaGridColumnFileName = new CALVETIX.Visual.Controls.IPEGridColumn();
      this.ralvazaGridColumnAccept = new CALVETIX.Visual.Controls.IPEGridColumn();
      this.ralvazaButtonOK = new CALVETIX.Visual.Controls.IPEButton();
      this.ralvazaButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
      this.ralvazaButtonSelectByDbc = new CALVETIX.Visual.Controls.IPEButton();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItemCanIdRanges = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItemButtonSelectCanDb = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItemButtonOK = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItemButtonCancel = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItemFilterList = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItemLoadXml = new DevExpress.XtraLayout.LayoutControlItem();
      this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.layoutControlItemSaveXml = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.ralvazaLayout1)).BeginInit();
      this.ralvazaLayout1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ralvazaGridFilter)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ralvazaGridViewFilter)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ralvazaGridCanIdRanges)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ralvazaGridViewCanIdRanges)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCanIdRanges)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonSelectCanDb)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonOK)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonCancel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFilterList)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLoadXml)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSaveXml)).BeginInit();
      this.SuspendLayout();
      // 
      // ralvazaLayout1
      // 
      this.ralvazaLayout1.Controls.Add(this.ralvazaButtonLoadXml);
      this.ralvazaLayout1.Controls.Add(this.ralvazaButtonSaveXml);
      this.ralvazaLayout1.Controls.Add(this.ralvazaGridFilter);
      this.ralvazaLayout1.Controls.Add(this.ralvazaGridCanIdRanges);
      this.ralvazaLayout1.Controls.Add(this.ralvazaButtonOK);
      this.ralvazaLayout1.Controls.Add(this.ralvazaButtonCancel);
      this.ralvazaLayout1.Controls.Add(this.ralvazaButtonSelectByDbc);
      resources.ApplyResources(this.ralvazaLayout1, "ralvazaLayout1");
      this.ralvazaLayout1.Name = "ralvazaLayout1";
      this.ralvazaLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1032, 144, 403, 556);
      this.ralvazaLayout1.Root = this.layoutControlGroup1;
      // 
      // ralvazaButtonLoadXml
      // 
      resources.ApplyResources(this.ralvazaButtonLoadXml, "ralvazaButtonLoadXml");
      this.ralvazaButtonLoadXml.Name = "ralvazaButtonLoadXml";
      this.ralvazaButtonLoadXml.StyleController = this.ralvazaLayout1;
      this.ralvazaButtonLoadXml.Click += new System.EventHandler(this.ralvazaButtonLoadXml_Click);
      // 
      // ralvazaButtonSaveXml
      // 
      resources.ApplyResources(this.ralvazaButtonSaveXml, "ralvazaButtonSaveXml");
      this.ralvazaButtonSaveXml.Name = "ralvazaButtonSaveXml";
      this.ralvazaButtonSaveXml.StyleController = this.ralvazaLayout1;
      this.ralvazaButtonSaveXml.Click += new System.EventHandler(this.ralvazaButtonSaveXml_Click);
      // 
      // ralvazaGridFilter
      // 
      resources.ApplyResources(this.ralvazaGridFilter, "ralvazaGridFilter");
      this.ralvazaGridFilter.MainView = this.ralvazaGridViewFilter;
      this.ralvazaGridFilter.Name = "ralvazaGridFilter";
      this.ralvazaGridFilter.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ralvazaGridViewFilter});
      // 
      // ralvazaGridViewFilter
      // 
      this.ralvazaGridViewFilter.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ralvazaGridColumnFilterConnector,
            this.ralvazaGridColumnFilterType,
            this.ralvazaGridColumnEfficiency,
            this.ralvazaGridColumnFilterRatio});
      this.ralvazaGridViewFilter.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
      this.ralvazaGridViewFilter.GridControl = this.ralvazaGridFilter;
      this.ralvazaGridViewFilter.Name = "ralvazaGridViewFilter";
      this.ralvazaGridViewFilter.OptionsBehavior.Editable = false;
      this.ralvazaGridViewFilter.OptionsCustomization.AllowColumnMoving = false;
      this.ralvazaGridViewFilter.OptionsCustomization.AllowFilter = false;
      this.ralvazaGridViewFilter.OptionsCustomization.AllowQuickHideColumns = false;
      this.ralvazaGridViewFilter.OptionsCustomization.AllowSort = false;
      this.ralvazaGridViewFilter.OptionsView.ColumnAutoWidth = true;
      // 
      // ralvazaGridColumnFilterConnector
      // 
      resources.ApplyResources(this.ralvazaGridColumnFilterConnector, "ralvazaGridColumnFilterConnector");
      this.ralvazaGridColumnFilterConnector.FieldName = "ConnectorIndexString";
      this.ralvazaGridColumnFilterConnector.Name = "ralvazaGridColumnFilterConnector";
      this.ralvazaGridColumnFilterConnector.OptionsColumn.AllowEdit = false;
      this.ralvazaGridColumnFilterConnector.OptionsColumn.AllowMove = false;
      this.ralvazaGridColumnFilterConnector.OptionsColumn.AllowShowHide = false;
      this.ralvazaGridColumnFilterConnector.OptionsColumn.AllowSize = false;
      // 
      // ralvazaGridColumnFilterType
      // 
      this.ralvazaGridColumnFilterType.AppearanceCell.Options.UseTextOptions = true;
      this.ralvazaGridColumnFilterType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      resources.ApplyResources(this.ralvazaGridColumnFilterType, "ralvazaGridColumnFilterType");
      this.ralvazaGridColumnFilterType.FieldName = "FilterTypeName";
      this.ralvazaGridColumnFilterType.Name = "ralvazaGridColumnFilterType";
      this.ralvazaGridColumnFilterType.OptionsColumn.AllowEdit = false;
      this.ralvazaGridColumnFilterType.OptionsColumn.AllowMove = false;
      this.ralvazaGridColumnFilterType.OptionsColumn.AllowShowHide = false;
      this.ralvazaGridColumnFilterType.OptionsColumn.AllowSize = false;
      // 
      // ralvazaGridColumnEfficiency
      // 
      resources.ApplyResources(this.ralvazaGridColumnEfficiency, "ralvazaGridColumnEfficiency");
      this.ralvazaGridColumnEfficiency.DisplayFormat.FormatString = "P3";
      this.ralvazaGridColumnEfficiency.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.ralvazaGridColumnEfficiency.FieldName = "Efficiency";
      this.ralvazaGridColumnEfficiency.Name = "ralvazaGridColumnEfficiency";
      this.ralvazaGridColumnEfficiency.OptionsColumn.AllowEdit = false;
      this.ralvazaGridColumnEfficiency.OptionsColumn.AllowMove = false;
      this.ralvazaGridColumnEfficiency.OptionsColumn.AllowShowHide = false;
      // 
      // ralvazaGridColumnFilterRatio
      // 
      resources.ApplyResources(this.ralvazaGridColumnFilterRatio, "ralvazaGridColumnFilterRatio");
      this.ralvazaGridColumnFilterRatio.DisplayFormat.FormatString = "P2";
      this.ralvazaGridColumnFilterRatio.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.ralvazaGridColumnFilterRatio.FieldName = "Ratio";
      this.ralvazaGridColumnFilterRatio.Name = "ralvazaGridColumnFilterRatio";
      this.ralvazaGridColumnFilterRatio.OptionsColumn.AllowEdit = false;
      this.ralvazaGridColumnFilterRatio.OptionsColumn.AllowMove = false;
      this.ralvazaGridColumnFilterRatio.OptionsColumn.AllowShowHide = false;
      // 
      // ralvazaGridCanIdRanges
      // 
      resources.ApplyResources(this.ralvazaGridCanIdRanges, "ralvazaGridCanIdRanges");
      this.ralvazaGridCanIdRanges.MainView = this.ralvazaGridViewCanIdRanges;
      this.ralvazaGridCanIdRanges.Name = "ralvazaGridCanIdRanges";
      this.ralvazaGridCanIdRanges.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ralvazaGridViewCanIdRanges});
      // 
      // ralvazaGridViewCanIdRanges
      // 
      this.ralvazaGridViewCanIdRanges.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ralvazaGridColumnConnectorIndex,
            this.ralvazaGridColumnRangeLow,
            this.ralvazaGridColumnRangeHigh,
            this.ralvazaGridColumnMessageName,
            this.ralvazaGridColumnFileName,
            this.ralvazaGridColumnAccept});
      this.ralvazaGridViewCanIdRanges.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
      this.ralvazaGridViewCanIdRanges.GridControl = this.ralvazaGridCanIdRanges;
      this.ralvazaGridViewCanIdRanges.Name = "ralvazaGridViewCanIdRanges";
      this.ralvazaGridViewCanIdRanges.OptionsCustomization.AllowColumnMoving = false;
      this.ralvazaGridViewCanIdRanges.OptionsCustomization.AllowFilter = false;
      this.ralvazaGridViewCanIdRanges.OptionsCustomization.AllowQuickHideColumns = false;
      this.ralvazaGridViewCanIdRanges.OptionsSelection.MultiSelect = true;
      this.ralvazaGridViewCanIdRanges.OptionsSelection.UseIndicatorForSelection = true;
      this.ralvazaGridViewCanIdRanges.OptionsView.ColumnAutoWidth = true;
      this.ralvazaGridViewCanIdRanges.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.ralvazaGridViewCanIdRanges.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
      this.ralvazaGridViewCanIdRanges.OptionsView.ShowIndicator = true;
      this.ralvazaGridViewCanIdRanges.OptionsView.UserCanHideRowNumbers = false;
      this.ralvazaGridViewCanIdRanges.DeleteSelection += new System.EventHandler(this.ralvazaGridViewCanIdRanges_DeleteSelection);
      this.ralvazaGridViewCanIdRanges.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ralvazaGridViewCanIdRanges_CustomRowCellEdit);
      this.ralvazaGridViewCanIdRanges.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.ralvazaGridViewCanIdRanges_PopupMenuShowing);
      this.ralvazaGridViewCanIdRanges.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.ralvazaGridViewCanIdRanges_FocusedRowChanged);
      this.ralvazaGridViewCanIdRanges.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ralvazaGridViewCanIdRanges_CellValueChanged);
      this.ralvazaGridViewCanIdRanges.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.ralvazaGridViewCanIdRanges_BeforeLeaveRow);
      this.ralvazaGridViewCanIdRanges.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ralvazaGridViewCanIdRanges_ValidatingEditor);
      // 
      // ralvazaGridColumnConnectorIndex
      // 
      resources.ApplyResources(this.ralvazaGridColumnConnectorIndex, "ralvazaGridColumnConnectorIndex");
      this.ralvazaGridColumnConnectorIndex.FieldName = "ConnectorIndexString";
      this.ralvazaGridColumnConnectorIndex.Name = "ralvazaGridColumnConnectorIndex";
      // 
      // ralvazaGridColumnRangeLow
      // 
      resources.ApplyResources(this.ralvazaGridColumnRangeLow, "ralvazaGridColumnRangeLow");
      this.ralvazaGridColumnRangeLow.FieldName = "StartCanId";
      this.ralvazaGridColumnRangeLow.Name = "ralvazaGridColumnRangeLow";
      this.ralvazaGridColumnRangeLow.OptionsColumn.AllowMove = false;
      this.ralvazaGridColumnRangeLow.OptionsColumn.AllowShowHide = false;
      this.ralvazaGridColumnRangeLow.OptionsColumn.AllowSize = false;
      // 
      // ralvazaGridColumnRangeHigh
      // 
      resources.ApplyResources(this.ralvazaGridColumnRangeHigh, "ralvazaGridColumnRangeHigh");
      this.ralvazaGridColumnRangeHigh.FieldName = "EndCanId";
      this.ralvazaGridColumnRangeHigh.Name = "ralvazaGridColumnRangeHigh";
      this.ralvazaGridColumnRangeHigh.OptionsColumn.AllowMove = false;
      this.ralvazaGridColumnRangeHigh.OptionsColumn.AllowShowHide = false;
      this.ralvazaGridColumnRangeHigh.OptionsColumn.AllowSize = false;
      // 
      // ralvazaGridColumnMessageName
      // 
      resources.ApplyResources(this.ralvazaGridColumnMessageName, "ralvazaGridColumnMessageName");
      this.ralvazaGridColumnMessageName.FieldName = "MessageName";
      this.ralvazaGridColumnMessageName.Name = "ralvazaGridColumnMessageName";
      this.ralvazaGridColumnMessageName.OptionsColumn.AllowEdit = false;
      this.ralvazaGridColumnMessageName.OptionsColumn.AllowFocus = false;
      this.ralvazaGridColumnMessageName.OptionsColumn.AllowMove = false;
      this.ralvazaGridColumnMessageName.OptionsColumn.AllowShowHide = false;
      // 
      // ralvazaGridColumnFileName
      // 
      this.ralvazaGridColumnFileName.AppearanceCell.Options.UseTextOptions = true;
      this.ralvazaGridColumnFileName.AppearanceCell.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
      resources.ApplyResources(this.ralvazaGridColumnFileName, "ralvazaGridColumnFileName");
      this.ralvazaGridColumnFileName.FieldName = "FileName";
      this.ralvazaGridColumnFileName.Name = "ralvazaGridColumnFileName";
      this.ralvazaGridColumnFileName.OptionsColumn.AllowMove = false;
      this.ralvazaGridColumnFileName.OptionsColumn.AllowShowHide = false;
      // 
      // ralvazaGridColumnAccept
      // 
      resources.ApplyResources(this.ralvazaGridColumnAccept, "ralvazaGridColumnAccept");
      this.ralvazaGridColumnAccept.FieldName = "Accept";
      this.ralvazaGridColumnAccept.Name = "ralvazaGridColumnAccept";
      this.ralvazaGridColumnAccept.OptionsColumn.AllowMove = false;
      this.ralvazaGridColumnAccept.OptionsColumn.AllowShowHide = false;
      this.ralvazaGridColumnAccept.OptionsColumn.AllowSize = false;
      // 
      // ralvazaButtonOK
      // 
      this.ralvazaButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      resources.ApplyResources(this.ralvazaButtonOK, "ralvazaButtonOK");
      this.ralvazaButtonOK.Name = "ralvazaButtonOK";
      this.ralvazaButtonOK.StyleController = this.ralvazaLayout1;
      // 
      // ralvazaButtonCancel
      // 
      this.ralvazaButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.ralvazaButtonCancel, "ralvazaButtonCancel");
      this.ralvazaButtonCancel.Name = "ralvazaButtonCancel";
      this.ralvazaButtonCancel.StyleController = this.ralvazaLayout1;
      // 
      // ralvazaButtonSelectByDbc
      // 
      resources.ApplyResources(this.ralvazaButtonSelectByDbc, "ralvazaButtonSelectByDbc");
      this.ralvazaButtonSelectByDbc.Name = "ralvazaButtonSelectByDbc";
      this.ralvazaButtonSelectByDbc.StyleController = this.ralvazaLayout1;
      this.ralvazaButtonSelectByDbc.Click += new System.EventHandler(this.ralvazaButtonSelectByDbc_Click);
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemCanIdRanges,
            this.layoutControlItemButtonSelectCanDb,
            this.layoutControlItemButtonOK,
            this.layoutControlItemButtonCancel,
            this.layoutControlItemFilterList,
            this.layoutControlItemLoadXml,
            this.emptySpaceItem2,
            this.layoutControlItemSaveXml});
      this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup1.Name = "Root";
      this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup1.Size = new System.Drawing.Size(529, 156);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlItemCanIdRanges
      // 
      this.layoutControlItemCanIdRanges.AppearanceItemCaption.Options.UseTextOptions = true;
      this.layoutControlItemCanIdRanges.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.layoutControlItemCanIdRanges.Control = this.ralvazaGridCanIdRanges;
      this.layoutControlItemCanIdRanges.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItemCanIdRanges.Name = "layoutControlItemCanIdRanges";
      this.layoutControlItemCanIdRanges.Size = new System.Drawing.Size(529, 62);
      resources.ApplyResources(this.layoutControlItemCanIdRanges, "layoutControlItemCanIdRanges");
      this.layoutControlItemCanIdRanges.TextLocation = DevExpress.Utils.Locations.Top;
      this.layoutControlItemCanIdRanges.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItemCanIdRanges.TextVisible = false;
      // 
      // layoutControlItemButtonSelectCanDb
      // 
      this.layoutControlItemButtonSelectCanDb.Control = this.ralvazaButtonSelectByDbc;
      this.layoutControlItemButtonSelectCanDb.Location = new System.Drawing.Point(0, 120);
      this.layoutControlItemButtonSelectCanDb.Name = "layoutControlItemButtonSelectCanDb";
      this.layoutControlItemButtonSelectCanDb.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 6, 8);
      this.layoutControlItemButtonSelectCanDb.Size = new System.Drawing.Size(104, 36);
      this.layoutControlItemButtonSelectCanDb.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItemButtonSelectCanDb.TextVisible = false;
      // 
      // layoutControlItemButtonOK
      // 
      this.layoutControlItemButtonOK.Control = this.ralvazaButtonOK;
      this.layoutControlItemButtonOK.Location = new System.Drawing.Point(353, 120);
      this.layoutControlItemButtonOK.Name = "layoutControlItemButtonOK";
      this.layoutControlItemButtonOK.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 6, 8);
      this.layoutControlItemButtonOK.Size = new System.Drawing.Size(88, 36);
      this.layoutControlItemButtonOK.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItemButtonOK.TextVisible = false;
      // 
      // layoutControlItemButtonCancel
      // 
      this.layoutControlItemButtonCancel.Control = this.ralvazaButtonCancel;
      this.layoutControlItemButtonCancel.Location = new System.Drawing.Point(441, 120);
      this.layoutControlItemButtonCancel.Name = "layoutControlItemButtonCancel";
      this.layoutControlItemButtonCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 6, 8);
      this.layoutControlItemButtonCancel.Size = new System.Drawing.Size(88, 36);
      this.layoutControlItemButtonCancel.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItemButtonCancel.TextVisible = false;
      // 
      // layoutControlItemFilterList
      // 
      this.layoutControlItemFilterList.Control = this.ralvazaGridFilter;
      this.layoutControlItemFilterList.Location = new System.Drawing.Point(0, 62);
      this.layoutControlItemFilterList.Name = "layoutControlItemFilterList";
      this.layoutControlItemFilterList.Size = new System.Drawing.Size(529, 58);
      resources.ApplyResources(this.layoutControlItemFilterList, "layoutControlItemFilterList");
      this.layoutControlItemFilterList.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItemFilterList.TextVisible = false;
      // 
      // layoutControlItemLoadXml
      // 
      this.layoutControlItemLoadXml.Control = this.ralvazaButtonLoadXml;
      this.layoutControlItemLoadXml.Location = new System.Drawing.Point(104, 120);
      this.layoutControlItemLoadXml.Name = "layoutControlItemLoadXml";
      this.layoutControlItemLoadXml.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 6, 8);
      this.layoutControlItemLoadXml.Size = new System.Drawing.Size(120, 36);
      this.layoutControlItemLoadXml.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItemLoadXml.TextVisible = false;
      // 
      // emptySpaceItem2
      // 
      this.emptySpaceItem2.AllowHotTrack = false;
      this.emptySpaceItem2.Location = new System.Drawing.Point(333, 120);
      this.emptySpaceItem2.Name = "emptySpaceItem2";
      this.emptySpaceItem2.Size = new System.Drawing.Size(20, 36);
      this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
      // 
      // layoutControlItemSaveXml
      // 
      this.layoutControlItemSaveXml.Control = this.ralvazaButtonSaveXml;
      this.layoutControlItemSaveXml.Location = new System.Drawing.Point(224, 120);
      this.layoutControlItemSaveXml.Name = "layoutControlItemSaveXml";
      this.layoutControlItemSaveXml.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 6, 8);
      this.layoutControlItemSaveXml.Size = new System.Drawing.Size(109, 36);
      this.layoutControlItemSaveXml.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItemSaveXml.TextVisible = false;
      // 
      // RALVAZAAcceptanceFilterDialog
      // 
      this.AcceptButton = this.ralvazaButtonOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.ralvazaButtonCancel;
      this.Controls.Add(this.ralvazaLayout1);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "RALVAZAAcceptanceFilterDialog";
      this.ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)(this.ralvazaLayout1)).EndInit();
      this.ralvazaLayout1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ralvazaGridFilter)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ralvazaGridViewFilter)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ralvazaGridCanIdRanges)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ralvazaGridViewCanIdRanges)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCanIdRanges)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonSelectCanDb)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonOK)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonCancel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFilterList)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLoadXml)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSaveXml)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion

    private Visual.Controls.IPEButton ralvazaButtonSelectByDbc;
    private Visual.Controls.IPEButton ralvazaButtonOK;
    private Visual.Controls.IPEButton ralvazaButtonCancel;
    private Visual.Controls.IPELayout ralvazaLayout1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonSelectCanDb;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonCancel;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonOK;
    private Visual.Controls.IPEGrid ralvazaGridCanIdRanges;
    private Visual.Controls.IPEGridView ralvazaGridViewCanIdRanges;
    private Visual.Controls.IPEGridColumn ralvazaGridColumnRangeLow;
    private Visual.Controls.IPEGridColumn ralvazaGridColumnRangeHigh;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCanIdRanges;
    private Visual.Controls.IPEGridColumn ralvazaGridColumnMessageName;
    private Visual.Controls.IPEGridColumn ralvazaGridColumnAccept;
    private Visual.Controls.IPEGridColumn ralvazaGridColumnFileName;
    private Visual.Controls.IPEGrid ralvazaGridFilter;
    private Visual.Controls.IPEGridView ralvazaGridViewFilter;
    private Visual.Controls.IPEGridColumn ralvazaGridColumnFilterType;
    private Visual.Controls.IPEGridColumn ralvazaGridColumnEfficiency;
    private Visual.Controls.IPEGridColumn ralvazaGridColumnFilterRatio;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFilterList;
    private Visual.Controls.IPEButton ralvazaButtonLoadXml;
    private Visual.Controls.IPEButton ralvazaButtonSaveXml;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLoadXml;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSaveXml;
    private Visual.Controls.IPEGridColumn ralvazaGridColumnConnectorIndex;
    private Visual.Controls.IPEGridColumn ralvazaGridColumnFilterConnector;
  }
}
