namespace CALVETIX.Visual.Controls
{
  partial class IPEColorRangesEdit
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
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPEColorRangesEdit));
      this.rangeTrackBarControl = new DevExpress.XtraEditors.RangeTrackBarControl();
      this.ipeLayout1 = new IPELayout();
      this.ipeRadioGroupMode = new IPERadioGroup();
      this.ipeToolTipController1 = new IPEToolTipController(this.components);
      this.ipeGridControlRanges = new IPEGrid();
      this.ipeGridViewRanges = new IPEGridView();
      this.gridColumnRangeMin = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemTextEditRangeStart = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this.gridColumnStartColor = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemColorEditStartColor = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
      this.ipeGridColumnRangeSort = new IPEGridColumn();
      this.ipeColorRangePreview = new IPEColorRangePreviewWithAxis();
      this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      ((System.ComponentModel.ISupportInitialize)(this.rangeTrackBarControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rangeTrackBarControl.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
      this.ipeLayout1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ipeGridControlRanges)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewRanges)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditRangeStart)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEditStartColor)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      this.SuspendLayout();
      // 
      // rangeTrackBarControl
      // 
      resources.ApplyResources(this.rangeTrackBarControl, "rangeTrackBarControl");
      this.rangeTrackBarControl.Name = "rangeTrackBarControl";
      this.rangeTrackBarControl.Properties.AutoSize = false;
      this.rangeTrackBarControl.Properties.LabelAppearance.Options.UseTextOptions = true;
      this.rangeTrackBarControl.Properties.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.rangeTrackBarControl.Properties.Maximum = 1000;
      this.rangeTrackBarControl.Properties.TickStyle = System.Windows.Forms.TickStyle.None;
      this.rangeTrackBarControl.StyleController = this.ipeLayout1;
      this.rangeTrackBarControl.EditValueChanged += new System.EventHandler(this.rangeTrackBarControl_EditValueChanged);
      this.rangeTrackBarControl.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.rangeTrackBarControl_EditValueChanging);
      // 
      // ipeLayout1
      // 
      this.ipeLayout1.AllowCustomization = false;
      this.ipeLayout1.Controls.Add(this.rangeTrackBarControl);
      this.ipeLayout1.Controls.Add(this.ipeRadioGroupMode);
      this.ipeLayout1.Controls.Add(this.ipeGridControlRanges);
      this.ipeLayout1.Controls.Add(this.ipeColorRangePreview);
      resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
      this.ipeLayout1.Name = "ipeLayout1";
      this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor = ((System.Drawing.Color)(resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor")));
      this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font = ((System.Drawing.Font)(resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font")));
      this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseBackColor = true;
      this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseFont = true;
      this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseTextOptions = true;
      this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.ipeLayout1.OptionsPrint.AppearanceItemCaption.Options.UseTextOptions = true;
      this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
      this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
      this.ipeLayout1.Root = this.layoutControlGroup1;
      // 
      // ipeRadioGroupMode
      // 
      this.ipeRadioGroupMode.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "Fixed colors"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Color gradient")});
      resources.ApplyResources(this.ipeRadioGroupMode, "ipeRadioGroupMode");
      this.ipeRadioGroupMode.Name = "ipeRadioGroupMode";
      this.ipeRadioGroupMode.StyleController = this.ipeLayout1;
      this.ipeRadioGroupMode.ToolTipController = this.ipeToolTipController1;
      this.ipeRadioGroupMode.ItemToolTip += new IPERadioGroup.ItemToolTipEventHandler(this.ipeRadioGroupMode_ItemToolTip);
      this.ipeRadioGroupMode.SelectedIndexChanged += new System.EventHandler(this.ipeRadioGroupMode_SelectedIndexChanged);
      // 
      // ipeGridControlRanges
      // 
      resources.ApplyResources(this.ipeGridControlRanges, "ipeGridControlRanges");
      this.ipeGridControlRanges.MainView = this.ipeGridViewRanges;
      this.ipeGridControlRanges.Name = "ipeGridControlRanges";
      this.ipeGridControlRanges.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemColorEditStartColor,
            this.repositoryItemTextEditRangeStart});
      this.ipeGridControlRanges.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewRanges});
      // 
      // ipeGridViewRanges
      // 
      this.ipeGridViewRanges.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnRangeMin,
            this.gridColumnStartColor,
            this.ipeGridColumnRangeSort});
      this.ipeGridViewRanges.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
      this.ipeGridViewRanges.GridControl = this.ipeGridControlRanges;
      this.ipeGridViewRanges.Name = "ipeGridViewRanges";
      this.ipeGridViewRanges.OptionsCustomization.AllowColumnMoving = false;
      this.ipeGridViewRanges.OptionsCustomization.AllowFilter = false;
      this.ipeGridViewRanges.OptionsCustomization.AllowQuickHideColumns = false;
      this.ipeGridViewRanges.OptionsCustomization.AllowRowSizing = true;
      this.ipeGridViewRanges.OptionsCustomization.AllowSort = false;
      this.ipeGridViewRanges.OptionsSelection.UseIndicatorForSelection = true;
      this.ipeGridViewRanges.OptionsView.ColumnAutoWidth = true;
      this.ipeGridViewRanges.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
      this.ipeGridViewRanges.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.ipeGridViewRanges.OptionsView.ShowGroupExpandCollapseButtons = false;
      this.ipeGridViewRanges.OptionsView.ShowIndicator = true;
      this.ipeGridViewRanges.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.ipeGridColumnRangeSort, DevExpress.Data.ColumnSortOrder.Ascending)});
      this.ipeGridViewRanges.DeleteSelection += new System.EventHandler(this.ipeGridViewRanges_DeleteSelection);
      this.ipeGridViewRanges.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.ipeGridViewRanges_PopupMenuShowing);
      this.ipeGridViewRanges.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.ipeGridViewRanges_ShowingEditor);
      this.ipeGridViewRanges.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.ipeGridViewRanges_FocusedRowChanged);
      this.ipeGridViewRanges.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ipeGridViewRanges_CellValueChanged);
      this.ipeGridViewRanges.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeGridViewRanges_ValidatingEditor);
      // 
      // gridColumnRangeMin
      // 
      resources.ApplyResources(this.gridColumnRangeMin, "gridColumnRangeMin");
      this.gridColumnRangeMin.ColumnEdit = this.repositoryItemTextEditRangeStart;
      this.gridColumnRangeMin.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.gridColumnRangeMin.FieldName = "RangeStart";
      this.gridColumnRangeMin.Name = "gridColumnRangeMin";
      this.gridColumnRangeMin.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnRangeMin.OptionsColumn.AllowIncrementalSearch = false;
      this.gridColumnRangeMin.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnRangeMin.OptionsColumn.AllowMove = false;
      this.gridColumnRangeMin.OptionsColumn.AllowShowHide = false;
      this.gridColumnRangeMin.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnRangeMin.OptionsColumn.ShowInCustomizationForm = false;
      this.gridColumnRangeMin.OptionsColumn.ShowInExpressionEditor = false;
      // 
      // repositoryItemTextEditRangeStart
      // 
      this.repositoryItemTextEditRangeStart.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.repositoryItemTextEditRangeStart.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
      this.repositoryItemTextEditRangeStart.Name = "repositoryItemTextEditRangeStart";
      this.repositoryItemTextEditRangeStart.ValidateOnEnterKey = true;
      // 
      // gridColumnStartColor
      // 
      resources.ApplyResources(this.gridColumnStartColor, "gridColumnStartColor");
      this.gridColumnStartColor.ColumnEdit = this.repositoryItemColorEditStartColor;
      this.gridColumnStartColor.FieldName = "Color";
      this.gridColumnStartColor.Name = "gridColumnStartColor";
      this.gridColumnStartColor.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnStartColor.OptionsColumn.AllowIncrementalSearch = false;
      this.gridColumnStartColor.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnStartColor.OptionsColumn.AllowMove = false;
      this.gridColumnStartColor.OptionsColumn.AllowShowHide = false;
      this.gridColumnStartColor.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.gridColumnStartColor.OptionsColumn.ShowInCustomizationForm = false;
      this.gridColumnStartColor.OptionsColumn.ShowInExpressionEditor = false;
      // 
      // repositoryItemColorEditStartColor
      // 
      resources.ApplyResources(this.repositoryItemColorEditStartColor, "repositoryItemColorEditStartColor");
      this.repositoryItemColorEditStartColor.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemColorEditStartColor.Buttons"))))});
      this.repositoryItemColorEditStartColor.ColorAlignment = DevExpress.Utils.HorzAlignment.Center;
      this.repositoryItemColorEditStartColor.Name = "repositoryItemColorEditStartColor";
      // 
      // ipeGridColumnRangeSort
      // 
      this.ipeGridColumnRangeSort.FieldName = "RangeStart";
      this.ipeGridColumnRangeSort.Name = "ipeGridColumnRangeSort";
      this.ipeGridColumnRangeSort.OptionsColumn.AllowEdit = false;
      this.ipeGridColumnRangeSort.OptionsColumn.AllowFocus = false;
      this.ipeGridColumnRangeSort.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
      this.ipeGridColumnRangeSort.OptionsColumn.AllowIncrementalSearch = false;
      this.ipeGridColumnRangeSort.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
      this.ipeGridColumnRangeSort.OptionsColumn.AllowMove = false;
      this.ipeGridColumnRangeSort.OptionsColumn.AllowShowHide = false;
      this.ipeGridColumnRangeSort.OptionsColumn.AllowSize = false;
      this.ipeGridColumnRangeSort.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
      this.ipeGridColumnRangeSort.OptionsColumn.ReadOnly = true;
      this.ipeGridColumnRangeSort.OptionsColumn.ShowCaption = false;
      this.ipeGridColumnRangeSort.OptionsColumn.ShowInCustomizationForm = false;
      this.ipeGridColumnRangeSort.OptionsColumn.ShowInExpressionEditor = false;
      this.ipeGridColumnRangeSort.OptionsColumn.TabStop = false;
      this.ipeGridColumnRangeSort.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
      // 
      // ipeColorRangePreview
      // 
      resources.ApplyResources(this.ipeColorRangePreview, "ipeColorRangePreview");
      this.ipeColorRangePreview.Name = "ipeColorRangePreview";
      this.ipeColorRangePreview.Click += new System.EventHandler(this.ipeColorRangePreview_Click);
      // 
      // layoutControlGroup1
      // 
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4});
      this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup1.Name = "Root";
      this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup1.Size = new System.Drawing.Size(250, 250);
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.rangeTrackBarControl;
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlItem1.Size = new System.Drawing.Size(250, 24);
      this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem1.TextVisible = false;
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.ipeColorRangePreview;
      this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
      this.layoutControlItem2.Name = "layoutControlItem2";
      this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlItem2.Size = new System.Drawing.Size(250, 20);
      this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem2.TextVisible = false;
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.ipeGridControlRanges;
      this.layoutControlItem3.Location = new System.Drawing.Point(0, 44);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlItem3.Size = new System.Drawing.Size(250, 173);
      this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem3.TextVisible = false;
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.ipeRadioGroupMode;
      this.layoutControlItem4.Location = new System.Drawing.Point(0, 217);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlItem4.Size = new System.Drawing.Size(250, 33);
      this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem4.TextVisible = false;
      // 
      // IPEColorRangesEdit
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.ipeLayout1);
      this.Name = "IPEColorRangesEdit";
      ((System.ComponentModel.ISupportInitialize)(this.rangeTrackBarControl.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rangeTrackBarControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
      this.ipeLayout1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ipeGridControlRanges)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewRanges)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditRangeStart)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEditStartColor)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private DevExpress.XtraEditors.RangeTrackBarControl rangeTrackBarControl;
    private IPEGrid ipeGridControlRanges;
    private IPEGridView ipeGridViewRanges;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnRangeMin;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnStartColor;
    private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEditStartColor;
    private IPEColorRangePreviewWithAxis ipeColorRangePreview;
    private IPERadioGroup ipeRadioGroupMode;
    private IPEToolTipController ipeToolTipController1;
    private IPEGridColumn ipeGridColumnRangeSort;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditRangeStart;
    private IPELayout ipeLayout1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
  }
}
