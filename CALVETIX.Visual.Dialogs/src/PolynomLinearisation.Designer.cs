namespace CALVETIX.Visual.Dialogs
{
    partial class PolynomLinearisation
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CALVETIX.Visual.Controls.IPEPanel polynomPlotDiagramPanel;
        private CALVETIX.Visual.Controls.IPEGrid polynomGrid;
        private CALVETIX.Visual.Controls.IPEGridView polynomGridView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCoefficientName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCoefficient;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit polynonCoefficientTextEdit;
        private System.Windows.Forms.BindingSource polynomDataBindingSource;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel polynomSensorMin;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel polynomSensorMax;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel polynomMaxY;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel polynomMinY;
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGrid;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PolynomLinearisation));
            this.polynomSensorMax = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.polynomSensorMin = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.polynomPlotDiagramPanel = new CALVETIX.Visual.Controls.IPEPanel();
            this.polynomMaxY = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.polynomMinY = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.polynomGrid = new CALVETIX.Visual.Controls.IPEGrid();
            this.polynomDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.polynomGridView = new CALVETIX.Visual.Controls.IPEGridView();
            this.gridColumnCoefficientName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCoefficient = new DevExpress.XtraGrid.Columns.GridColumn();
            this.polynonCoefficientTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemGrid = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.polynomPlotDiagramPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.polynomGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.polynomDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.polynomGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.polynonCoefficientTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // polynomSensorMax
            // 
            this.polynomSensorMax.AllowDisplayVariants = false;
            resources.ApplyResources(this.polynomSensorMax, "polynomSensorMax");
            this.polynomSensorMax.ErrorText = "";
            this.polynomSensorMax.Name = "polynomSensorMax";
            this.polynomSensorMax.Unit = "V";
            this.polynomSensorMax.UnitDisplayWidth = 58;
            this.polynomSensorMax.Value = 10D;
            // 
            // polynomSensorMin
            // 
            this.polynomSensorMin.AllowDisplayVariants = false;
            resources.ApplyResources(this.polynomSensorMin, "polynomSensorMin");
            this.polynomSensorMin.ErrorText = "";
            this.polynomSensorMin.Name = "polynomSensorMin";
            this.polynomSensorMin.Unit = "V";
            this.polynomSensorMin.UnitDisplayWidth = 58;
            this.polynomSensorMin.Value = 10D;
            // 
            // polynomPlotDiagramPanel
            // 
            this.polynomPlotDiagramPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.polynomPlotDiagramPanel, "polynomPlotDiagramPanel");
            this.polynomPlotDiagramPanel.Name = "polynomPlotDiagramPanel";
            // 
            // polynomMaxY
            // 
            this.polynomMaxY.AllowDisplayVariants = false;
            resources.ApplyResources(this.polynomMaxY, "polynomMaxY");
            this.polynomMaxY.ErrorText = "";
            this.polynomMaxY.Name = "polynomMaxY";
            this.polynomMaxY.Unit = "V";
            this.polynomMaxY.UnitDisplayWidth = 58;
            this.polynomMaxY.Value = 10D;
            this.polynomMaxY.ValueScalesWithUnit = false;
            // 
            // polynomMinY
            // 
            this.polynomMinY.AllowDisplayVariants = false;
            resources.ApplyResources(this.polynomMinY, "polynomMinY");
            this.polynomMinY.ErrorText = "";
            this.polynomMinY.Name = "polynomMinY";
            this.polynomMinY.Unit = "V";
            this.polynomMinY.UnitDisplayWidth = 58;
            this.polynomMinY.Value = 10D;
            this.polynomMinY.ValueScalesWithUnit = false;
            // 
            // polynomGrid
            // 
            resources.ApplyResources(this.polynomGrid, "polynomGrid");
            this.polynomGrid.DataSource = this.polynomDataBindingSource;
            this.polynomGrid.MainView = this.polynomGridView;
            this.polynomGrid.Name = "polynomGrid";
            this.polynomGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.polynonCoefficientTextEdit});
            this.polynomGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.polynomGridView});
            // 
            // polynomDataBindingSource
            // 
            this.polynomDataBindingSource.DataSource = typeof(PolynomData);
            // 
            // polynomGridView
            // 
            this.polynomGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnCoefficientName,
            this.gridColumnCoefficient});
            this.polynomGridView.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.polynomGridView.GridControl = this.polynomGrid;
            this.polynomGridView.Name = "polynomGridView";
            this.polynomGridView.OptionsBehavior.FocusLeaveOnTab = true;
            this.polynomGridView.OptionsCustomization.AllowColumnMoving = false;
            this.polynomGridView.OptionsCustomization.AllowFilter = false;
            this.polynomGridView.OptionsCustomization.AllowSort = false;
            this.polynomGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.polynomGridView.OptionsFilter.AllowFilterEditor = false;
            this.polynomGridView.OptionsFilter.AllowMRUFilterList = false;
            this.polynomGridView.OptionsSelection.MultiSelect = true;
            this.polynomGridView.OptionsView.ColumnAutoWidth = true;
            this.polynomGridView.OptionsView.UserCanHideRowNumbers = false;
            this.polynomGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ipeGridViewPolynomData_CellValueChanged);
            // 
            // gridColumnCoefficientName
            // 
            resources.ApplyResources(this.gridColumnCoefficientName, "gridColumnCoefficientName");
            this.gridColumnCoefficientName.FieldName = "Name";
            this.gridColumnCoefficientName.Name = "gridColumnCoefficientName";
            this.gridColumnCoefficientName.OptionsColumn.AllowEdit = false;
            this.gridColumnCoefficientName.OptionsColumn.AllowFocus = false;
            this.gridColumnCoefficientName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCoefficientName.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumnCoefficientName.OptionsColumn.AllowMove = false;
            this.gridColumnCoefficientName.OptionsColumn.AllowSize = false;
            this.gridColumnCoefficientName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCoefficientName.OptionsColumn.FixedWidth = true;
            this.gridColumnCoefficientName.OptionsColumn.ReadOnly = true;
            this.gridColumnCoefficientName.OptionsColumn.ShowCaption = false;
            this.gridColumnCoefficientName.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnCoefficientName.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnCoefficientName.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnCoefficient
            // 
            resources.ApplyResources(this.gridColumnCoefficient, "gridColumnCoefficient");
            this.gridColumnCoefficient.ColumnEdit = this.polynonCoefficientTextEdit;
            this.gridColumnCoefficient.FieldName = "Coefficient";
            this.gridColumnCoefficient.Name = "gridColumnCoefficient";
            this.gridColumnCoefficient.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCoefficient.OptionsColumn.AllowIncrementalSearch = false;
            this.gridColumnCoefficient.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCoefficient.OptionsColumn.AllowMove = false;
            this.gridColumnCoefficient.OptionsColumn.AllowSize = false;
            this.gridColumnCoefficient.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCoefficient.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnCoefficient.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnCoefficient.OptionsFilter.AllowFilter = false;
            // 
            // polynonCoefficientTextEdit
            // 
            resources.ApplyResources(this.polynonCoefficientTextEdit, "polynonCoefficientTextEdit");
            this.polynonCoefficientTextEdit.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("polynonCoefficientTextEdit.Mask.AutoComplete")));
            this.polynonCoefficientTextEdit.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("polynonCoefficientTextEdit.Mask.MaskType")));
            this.polynonCoefficientTextEdit.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("polynonCoefficientTextEdit.Mask.UseMaskAsDisplayFormat")));
            this.polynonCoefficientTextEdit.Name = "polynonCoefficientTextEdit";
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.AllowCustomization = false;
            this.ipeLayout1.Controls.Add(this.polynomMaxY);
            this.ipeLayout1.Controls.Add(this.polynomMinY);
            this.ipeLayout1.Controls.Add(this.polynomSensorMax);
            this.ipeLayout1.Controls.Add(this.polynomSensorMin);
            this.ipeLayout1.Controls.Add(this.polynomPlotDiagramPanel);
            this.ipeLayout1.Controls.Add(this.polynomGrid);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1291, 139, 622, 608);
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
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItemGrid,
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(521, 416);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.polynomPlotDiagramPanel;
            this.layoutControlItem1.FillControlToClientArea = false;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(328, 234);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItemGrid
            // 
            this.layoutControlItemGrid.Control = this.polynomGrid;
            this.layoutControlItemGrid.Location = new System.Drawing.Point(0, 234);
            this.layoutControlItemGrid.Name = "layoutControlItemGrid";
            this.layoutControlItemGrid.Size = new System.Drawing.Size(521, 182);
            this.layoutControlItemGrid.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 10, 0);
            this.layoutControlItemGrid.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemGrid.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutControlItem4});
            this.layoutControlGroup2.Location = new System.Drawing.Point(328, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(193, 75);
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem3.Control = this.polynomSensorMin;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItem3.Size = new System.Drawing.Size(187, 25);
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem4.Control = this.polynomSensorMax;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 25);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
            this.layoutControlItem4.Size = new System.Drawing.Size(187, 25);
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem5,
            this.layoutControlItem6});
            this.layoutControlGroup3.Location = new System.Drawing.Point(328, 75);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(193, 75);
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem5.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem5.Control = this.polynomMinY;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
            this.layoutControlItem5.Size = new System.Drawing.Size(187, 25);
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem6.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem6.Control = this.polynomMaxY;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 25);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
            this.layoutControlItem6.Size = new System.Drawing.Size(187, 25);
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.TextSize = new System.Drawing.Size(24, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(328, 150);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(193, 84);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // PolynomLinearisation
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeLayout1);
            this.Name = "PolynomLinearisation";
            ((System.ComponentModel.ISupportInitialize)(this.polynomPlotDiagramPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.polynomGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.polynomDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.polynomGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.polynonCoefficientTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
