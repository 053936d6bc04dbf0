namespace CALVETIX.Visual.Dialogs
{
    partial class VerbalTableIntPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerbalTableIntPanel));
            this.sensorRangeMax = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.sensorRangeMin = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.sensorPhysMax = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.sensorPhysMin = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.sensorOffset = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.OutputPhysMaxSimple = new CALVETIX.Visual.Controls.IPETextEdit();
            this.OutputPhysMinSimple = new CALVETIX.Visual.Controls.IPETextEdit();
            this.sensorFaktor = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeTextEditDefaultText = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeCheckEditUseDefaultText = new CALVETIX.Visual.Controls.IPECheckEdit();
            this.ipeGridVerbalTable = new CALVETIX.Visual.Controls.IPEGrid();
            this.verbalTableBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ipeGridViewVerbalTable = new CALVETIX.Visual.Controls.IPEGridView();
            this.ipeGridColumnRangeLowerLimit = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.repositoryItemTextEditValue = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.ipeGridColumnRangeText = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.repositoryItemTextEditText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.sensorOffset.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMaxSimple.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMinSimple.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensorFaktor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditDefaultText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridVerbalTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.verbalTableBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewVerbalTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // sensorRangeMax
            // 
            this.sensorRangeMax.AllowDisplayVariants = false;
            resources.ApplyResources(this.sensorRangeMax, "sensorRangeMax");
            this.sensorRangeMax.DisplayFormat = "{0:G6}";
            this.sensorRangeMax.ErrorText = "";
            this.sensorRangeMax.Name = "sensorRangeMax";
            this.sensorRangeMax.Unit = "V";
            this.sensorRangeMax.UnitDisplayWidth = 58;
            this.sensorRangeMax.Value = 1D;
            // 
            // sensorRangeMin
            // 
            this.sensorRangeMin.AllowDisplayVariants = false;
            resources.ApplyResources(this.sensorRangeMin, "sensorRangeMin");
            this.sensorRangeMin.DisplayFormat = "{0:G6}";
            this.sensorRangeMin.ErrorText = "";
            this.sensorRangeMin.Name = "sensorRangeMin";
            this.sensorRangeMin.Unit = "V";
            this.sensorRangeMin.UnitDisplayWidth = 58;
            this.sensorRangeMin.Value = 1D;
            // 
            // sensorPhysMax
            // 
            resources.ApplyResources(this.sensorPhysMax, "sensorPhysMax");
            this.sensorPhysMax.DisplayFormat = "{0:G6}";
            this.sensorPhysMax.ErrorText = "";
            this.sensorPhysMax.Name = "sensorPhysMax";
            this.sensorPhysMax.Unit = "V";
            this.sensorPhysMax.UnitDisplayWidth = 58;
            this.sensorPhysMax.Value = 1D;
            // 
            // sensorPhysMin
            // 
            resources.ApplyResources(this.sensorPhysMin, "sensorPhysMin");
            this.sensorPhysMin.DisplayFormat = "{0:G6}";
            this.sensorPhysMin.ErrorText = "";
            this.sensorPhysMin.Name = "sensorPhysMin";
            this.sensorPhysMin.Unit = "V";
            this.sensorPhysMin.UnitDisplayWidth = 58;
            this.sensorPhysMin.Value = 1D;
            // 
            // sensorOffset
            // 
            resources.ApplyResources(this.sensorOffset, "sensorOffset");
            this.sensorOffset.Name = "sensorOffset";
            this.sensorOffset.Properties.Appearance.Options.UseTextOptions = true;
            this.sensorOffset.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.sensorOffset.Properties.ReadOnly = true;
            this.sensorOffset.StyleController = this.ipeLayout1;
            this.sensorOffset.TabStop = false;
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.Controls.Add(this.OutputPhysMaxSimple);
            this.ipeLayout1.Controls.Add(this.OutputPhysMinSimple);
            this.ipeLayout1.Controls.Add(this.sensorOffset);
            this.ipeLayout1.Controls.Add(this.sensorFaktor);
            this.ipeLayout1.Controls.Add(this.sensorPhysMax);
            this.ipeLayout1.Controls.Add(this.sensorPhysMin);
            this.ipeLayout1.Controls.Add(this.sensorRangeMax);
            this.ipeLayout1.Controls.Add(this.sensorRangeMin);
            this.ipeLayout1.Controls.Add(this.ipeTextEditDefaultText);
            this.ipeLayout1.Controls.Add(this.ipeCheckEditUseDefaultText);
            this.ipeLayout1.Controls.Add(this.ipeGridVerbalTable);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1155, 155, 586, 560);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // OutputPhysMaxSimple
            // 
            resources.ApplyResources(this.OutputPhysMaxSimple, "OutputPhysMaxSimple");
            this.OutputPhysMaxSimple.Name = "OutputPhysMaxSimple";
            this.OutputPhysMaxSimple.Properties.Appearance.Options.UseTextOptions = true;
            this.OutputPhysMaxSimple.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.OutputPhysMaxSimple.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.OutputPhysMaxSimple.Properties.ValidateOnEnterKey = true;
            this.OutputPhysMaxSimple.StyleController = this.ipeLayout1;
            this.OutputPhysMaxSimple.Validating += new System.ComponentModel.CancelEventHandler(this.OutputPhysMaxSimple_Validating);
            this.OutputPhysMaxSimple.EditValueChanged += new System.EventHandler(this.OutputPhysMaxSimple_EditValueChanged);
            // 
            // OutputPhysMinSimple
            // 
            resources.ApplyResources(this.OutputPhysMinSimple, "OutputPhysMinSimple");
            this.OutputPhysMinSimple.Name = "OutputPhysMinSimple";
            this.OutputPhysMinSimple.Properties.Appearance.Options.UseTextOptions = true;
            this.OutputPhysMinSimple.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.OutputPhysMinSimple.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.OutputPhysMinSimple.Properties.ValidateOnEnterKey = true;
            this.OutputPhysMinSimple.StyleController = this.ipeLayout1;
            this.OutputPhysMinSimple.Validating += new System.ComponentModel.CancelEventHandler(this.OutputPhysMinSimple_Validating);
            this.OutputPhysMinSimple.EditValueChanged += new System.EventHandler(this.OutputPhysMinSimple_EditValueChanged);
            // 
            // sensorFaktor
            // 
            resources.ApplyResources(this.sensorFaktor, "sensorFaktor");
            this.sensorFaktor.Name = "sensorFaktor";
            this.sensorFaktor.Properties.Appearance.Options.UseTextOptions = true;
            this.sensorFaktor.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.sensorFaktor.Properties.ReadOnly = true;
            this.sensorFaktor.StyleController = this.ipeLayout1;
            this.sensorFaktor.TabStop = false;
            // 
            // ipeTextEditDefaultText
            // 
            resources.ApplyResources(this.ipeTextEditDefaultText, "ipeTextEditDefaultText");
            this.ipeTextEditDefaultText.Name = "ipeTextEditDefaultText";
            this.ipeTextEditDefaultText.StyleController = this.ipeLayout1;
            // 
            // ipeCheckEditUseDefaultText
            // 
            resources.ApplyResources(this.ipeCheckEditUseDefaultText, "ipeCheckEditUseDefaultText");
            this.ipeCheckEditUseDefaultText.Name = "ipeCheckEditUseDefaultText";
            this.ipeCheckEditUseDefaultText.StyleController = this.ipeLayout1;
            this.ipeCheckEditUseDefaultText.CheckedChanged += new System.EventHandler(this.ipeCheckEditUseDefaultText_CheckedChanged);
            // 
            // ipeGridVerbalTable
            // 
            this.ipeGridVerbalTable.DataSource = this.verbalTableBindingSource;
            resources.ApplyResources(this.ipeGridVerbalTable, "ipeGridVerbalTable");
            this.ipeGridVerbalTable.MainView = this.ipeGridViewVerbalTable;
            this.ipeGridVerbalTable.Name = "ipeGridVerbalTable";
            this.ipeGridVerbalTable.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEditText,
            this.repositoryItemTextEditValue});
            this.ipeGridVerbalTable.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewVerbalTable});
            this.ipeGridVerbalTable.Leave += new System.EventHandler(this.ipeGridVerbalTable_Leave);
            // 
            // verbalTableBindingSource
            // 
            this.verbalTableBindingSource.DataSource = typeof(VTabRangeEntry);
            // 
            // ipeGridViewVerbalTable
            // 
            this.ipeGridViewVerbalTable.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ipeGridColumnRangeLowerLimit,
            this.ipeGridColumnRangeText});
            this.ipeGridViewVerbalTable.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridViewVerbalTable.GridControl = this.ipeGridVerbalTable;
            this.ipeGridViewVerbalTable.Name = "ipeGridViewVerbalTable";
            resources.ApplyResources(this.ipeGridViewVerbalTable, "ipeGridViewVerbalTable");
            this.ipeGridViewVerbalTable.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.ipeGridViewVerbalTable.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.ipeGridViewVerbalTable.OptionsCustomization.AllowColumnMoving = false;
            this.ipeGridViewVerbalTable.OptionsCustomization.AllowFilter = false;
            this.ipeGridViewVerbalTable.OptionsCustomization.AllowSort = false;
            this.ipeGridViewVerbalTable.OptionsSelection.UseIndicatorForSelection = true;
            this.ipeGridViewVerbalTable.OptionsView.ColumnAutoWidth = true;
            this.ipeGridViewVerbalTable.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.ipeGridViewVerbalTable.OptionsView.RowAutoHeight = true;
            this.ipeGridViewVerbalTable.OptionsView.ShowIndicator = true;
            this.ipeGridViewVerbalTable.DeleteSelection += new System.EventHandler(this.ipeGridViewVerbalTable_DeleteSelection);
            this.ipeGridViewVerbalTable.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.ipeGridViewVerbalTable_PopupMenuShowing);
            this.ipeGridViewVerbalTable.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.ipeGridViewVerbalTable_FocusedRowChanged);
            this.ipeGridViewVerbalTable.BeforeLeaveRow += new DevExpress.XtraGrid.Views.Base.RowAllowEventHandler(this.ipeGridViewVerbalTable_BeforeLeaveRow);
            this.ipeGridViewVerbalTable.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeGridViewVerbalTable_ValidatingEditor);
            // 
            // ipeGridColumnRangeLowerLimit
            // 
            resources.ApplyResources(this.ipeGridColumnRangeLowerLimit, "ipeGridColumnRangeLowerLimit");
            this.ipeGridColumnRangeLowerLimit.ColumnEdit = this.repositoryItemTextEditValue;
            this.ipeGridColumnRangeLowerLimit.FieldName = "SensorMin";
            this.ipeGridColumnRangeLowerLimit.Name = "ipeGridColumnRangeLowerLimit";
            this.ipeGridColumnRangeLowerLimit.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // repositoryItemTextEditValue
            // 
            resources.ApplyResources(this.repositoryItemTextEditValue, "repositoryItemTextEditValue");
            this.repositoryItemTextEditValue.Name = "repositoryItemTextEditValue";
            this.repositoryItemTextEditValue.ValidateOnEnterKey = true;
            // 
            // ipeGridColumnRangeText
            // 
            resources.ApplyResources(this.ipeGridColumnRangeText, "ipeGridColumnRangeText");
            this.ipeGridColumnRangeText.ColumnEdit = this.repositoryItemTextEditText;
            this.ipeGridColumnRangeText.FieldName = "DisplayText";
            this.ipeGridColumnRangeText.Name = "ipeGridColumnRangeText";
            // 
            // repositoryItemTextEditText
            // 
            resources.ApplyResources(this.repositoryItemTextEditText, "repositoryItemTextEditText");
            this.repositoryItemTextEditText.Name = "repositoryItemTextEditText";
            this.repositoryItemTextEditText.ValidateOnEnterKey = true;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.layoutControlGroup5,
            this.emptySpaceItem1,
            this.layoutControlGroup6});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(521, 400);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.layoutControlGroup2.Location = new System.Drawing.Point(363, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(158, 72);
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem4.Control = this.sensorRangeMin;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItem4.Size = new System.Drawing.Size(152, 24);
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem5.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem5.Control = this.sensorRangeMax;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
            this.layoutControlItem5.Size = new System.Drawing.Size(152, 24);
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem7});
            this.layoutControlGroup3.Location = new System.Drawing.Point(363, 72);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(158, 72);
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem6.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem6.Control = this.sensorPhysMin;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
            this.layoutControlItem6.Size = new System.Drawing.Size(152, 24);
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem7.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem7.Control = this.sensorPhysMax;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
            this.layoutControlItem7.Size = new System.Drawing.Size(152, 24);
            resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
            this.layoutControlItem7.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem8,
            this.layoutControlItem9});
            this.layoutControlGroup4.Location = new System.Drawing.Point(363, 144);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup4.Size = new System.Drawing.Size(158, 72);
            resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem8.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem8.Control = this.sensorFaktor;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip4");
            this.layoutControlItem8.Size = new System.Drawing.Size(152, 24);
            resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
            this.layoutControlItem8.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem9.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem9.Control = this.sensorOffset;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip5");
            this.layoutControlItem9.Size = new System.Drawing.Size(152, 24);
            resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
            this.layoutControlItem9.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem10,
            this.layoutControlItem11});
            this.layoutControlGroup5.Location = new System.Drawing.Point(363, 328);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup5.Size = new System.Drawing.Size(158, 72);
            resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem10.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem10.Control = this.OutputPhysMinSimple;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip6");
            this.layoutControlItem10.Size = new System.Drawing.Size(152, 24);
            resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
            this.layoutControlItem10.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem11.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem11.Control = this.OutputPhysMaxSimple;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip7");
            this.layoutControlItem11.Size = new System.Drawing.Size(152, 24);
            resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
            this.layoutControlItem11.TextSize = new System.Drawing.Size(35, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(363, 216);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(158, 112);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.GroupBordersVisible = false;
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3});
            this.layoutControlGroup6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup6.Name = "layoutControlGroup6";
            this.layoutControlGroup6.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup6.Size = new System.Drawing.Size(363, 400);
            this.layoutControlGroup6.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ipeGridVerbalTable;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(363, 376);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeCheckEditUseDefaultText;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 376);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(130, 24);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.ipeTextEditDefaultText;
            this.layoutControlItem3.Location = new System.Drawing.Point(130, 376);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(233, 24);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // VerbalTableIntPanel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeLayout1);
            this.Name = "VerbalTableIntPanel";
            this.Validating += new System.ComponentModel.CancelEventHandler(this.VerbalTablePanel_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.sensorOffset.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMaxSimple.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMinSimple.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensorFaktor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditDefaultText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridVerbalTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.verbalTableBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewVerbalTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private CALVETIX.Visual.Controls.IPEValueUnitLabel sensorRangeMin;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel sensorPhysMax;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel sensorPhysMin;
        private CALVETIX.Visual.Controls.IPETextEdit sensorOffset;
        private CALVETIX.Visual.Controls.IPETextEdit sensorFaktor;
        private CALVETIX.Visual.Controls.IPETextEdit OutputPhysMaxSimple;
        private CALVETIX.Visual.Controls.IPETextEdit OutputPhysMinSimple;
        private CALVETIX.Visual.Controls.IPEGrid ipeGridVerbalTable;
        private CALVETIX.Visual.Controls.IPEGridView ipeGridViewVerbalTable;
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnRangeLowerLimit;
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnRangeText;
        private System.Windows.Forms.BindingSource verbalTableBindingSource;
        private CALVETIX.Visual.Controls.IPETextEdit ipeTextEditDefaultText;
        private CALVETIX.Visual.Controls.IPECheckEdit ipeCheckEditUseDefaultText;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditText;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditValue;
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    }
}
