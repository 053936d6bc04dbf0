namespace CALVETIX.Visual.Dialogs
{
    partial class ActiveSensorSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveSensorSettings));
            this.desiredMinUnit = new CALVETIX.Visual.Controls.IPELabel();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.sensitivityPhysicalValue = new CALVETIX.Visual.Controls.IPETextEdit();
            this.accuracy = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.measurementMin = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.offsetVoltage = new CALVETIX.Visual.Controls.IPETextEdit();
            this.offsetVoltageUnitLabel = new CALVETIX.Visual.Controls.IPELabel();
            this.measurementMax = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.optimumRangeMin = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.sensorPhysicalUnitList = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.desiredMaxUnit = new CALVETIX.Visual.Controls.IPELabel();
            this.optimumRangeMax = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.ipeLabelDevider = new CALVETIX.Visual.Controls.IPELabel();
            this.SensitivityUnit = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.sensitivity = new CALVETIX.Visual.Controls.IPETextEdit();
            this.desiredMinValue = new CALVETIX.Visual.Controls.IPETextEdit();
            this.desiredMaxValue = new CALVETIX.Visual.Controls.IPETextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sensitivityPhysicalValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.offsetVoltage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensorPhysicalUnitList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SensitivityUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensitivity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desiredMinValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.desiredMaxValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            this.SuspendLayout();
            // 
            // desiredMinUnit
            // 
            this.desiredMinUnit.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.desiredMinUnit.Appearance.Options.UseImageAlign = true;
            resources.ApplyResources(this.desiredMinUnit, "desiredMinUnit");
            this.desiredMinUnit.Name = "desiredMinUnit";
            this.desiredMinUnit.StyleController = this.ipeLayout1;
            // 
            // ipeLayout1
            // 
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Controls.Add(this.sensitivityPhysicalValue);
            this.ipeLayout1.Controls.Add(this.accuracy);
            this.ipeLayout1.Controls.Add(this.measurementMin);
            this.ipeLayout1.Controls.Add(this.offsetVoltage);
            this.ipeLayout1.Controls.Add(this.offsetVoltageUnitLabel);
            this.ipeLayout1.Controls.Add(this.measurementMax);
            this.ipeLayout1.Controls.Add(this.optimumRangeMin);
            this.ipeLayout1.Controls.Add(this.sensorPhysicalUnitList);
            this.ipeLayout1.Controls.Add(this.desiredMaxUnit);
            this.ipeLayout1.Controls.Add(this.optimumRangeMax);
            this.ipeLayout1.Controls.Add(this.desiredMinUnit);
            this.ipeLayout1.Controls.Add(this.ipeLabelDevider);
            this.ipeLayout1.Controls.Add(this.SensitivityUnit);
            this.ipeLayout1.Controls.Add(this.sensitivity);
            this.ipeLayout1.Controls.Add(this.desiredMinValue);
            this.ipeLayout1.Controls.Add(this.desiredMaxValue);
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1222, 128, 535, 564);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // sensitivityPhysicalValue
            // 
            resources.ApplyResources(this.sensitivityPhysicalValue, "sensitivityPhysicalValue");
            this.sensitivityPhysicalValue.Name = "sensitivityPhysicalValue";
            this.sensitivityPhysicalValue.Properties.Appearance.Options.UseTextOptions = true;
            this.sensitivityPhysicalValue.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.sensitivityPhysicalValue.Properties.ValidateOnEnterKey = true;
            this.sensitivityPhysicalValue.StyleController = this.ipeLayout1;
            this.sensitivityPhysicalValue.Validated += new System.EventHandler(this.sensitivityPhysicalValue_Validated);
            this.sensitivityPhysicalValue.Validating += new System.ComponentModel.CancelEventHandler(this.sensitivityPhysicalValue_Validating);
            // 
            // accuracy
            // 
            this.accuracy.AllowDisplayVariants = false;
            resources.ApplyResources(this.accuracy, "accuracy");
            this.accuracy.ErrorText = "";
            this.accuracy.Name = "accuracy";
            this.accuracy.Unit = "N";
            this.accuracy.UnitDisplayWidth = 60;
            this.accuracy.Value = 0D;
            this.accuracy.Validating += new System.ComponentModel.CancelEventHandler(this.accuracy_Validating);
            // 
            // measurementMin
            // 
            this.measurementMin.AllowDisplayVariants = false;
            resources.ApplyResources(this.measurementMin, "measurementMin");
            this.measurementMin.ErrorText = "";
            this.measurementMin.Name = "measurementMin";
            this.measurementMin.Unit = "N";
            this.measurementMin.UnitDisplayWidth = 60;
            this.measurementMin.Value = 0D;
            this.measurementMin.Validating += new System.ComponentModel.CancelEventHandler(this.measurementMin_Validating);
            // 
            // offsetVoltage
            // 
            resources.ApplyResources(this.offsetVoltage, "offsetVoltage");
            this.offsetVoltage.Name = "offsetVoltage";
            this.offsetVoltage.Properties.Appearance.Options.UseTextOptions = true;
            this.offsetVoltage.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.offsetVoltage.Properties.ValidateOnEnterKey = true;
            this.offsetVoltage.StyleController = this.ipeLayout1;
            this.offsetVoltage.Validating += new System.ComponentModel.CancelEventHandler(this.offsetVoltage_Validating);
            this.offsetVoltage.EditValueChanged += new System.EventHandler(this.offsetVoltage_EditValueChanged);
            // 
            // offsetVoltageUnitLabel
            // 
            this.offsetVoltageUnitLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.offsetVoltageUnitLabel.Appearance.Options.UseImageAlign = true;
            resources.ApplyResources(this.offsetVoltageUnitLabel, "offsetVoltageUnitLabel");
            this.offsetVoltageUnitLabel.Name = "offsetVoltageUnitLabel";
            this.offsetVoltageUnitLabel.StyleController = this.ipeLayout1;
            // 
            // measurementMax
            // 
            this.measurementMax.AllowDisplayVariants = false;
            resources.ApplyResources(this.measurementMax, "measurementMax");
            this.measurementMax.ErrorText = "";
            this.measurementMax.Name = "measurementMax";
            this.measurementMax.Unit = "N";
            this.measurementMax.UnitDisplayWidth = 60;
            this.measurementMax.Value = 0D;
            this.measurementMax.Validating += new System.ComponentModel.CancelEventHandler(this.measurementMax_Validating);
            // 
            // optimumRangeMin
            // 
            this.optimumRangeMin.AllowDisplayVariants = false;
            resources.ApplyResources(this.optimumRangeMin, "optimumRangeMin");
            this.optimumRangeMin.ErrorText = "";
            this.optimumRangeMin.Name = "optimumRangeMin";
            this.optimumRangeMin.PhysicalDimension = CALVETIX.Shared.Types.PhysicalDimensionTypes.Voltage;
            this.optimumRangeMin.Unit = "V";
            this.optimumRangeMin.UnitDisplayWidth = 60;
            this.optimumRangeMin.Value = 0D;
            // 
            // sensorPhysicalUnitList
            // 
            resources.ApplyResources(this.sensorPhysicalUnitList, "sensorPhysicalUnitList");
            this.sensorPhysicalUnitList.Name = "sensorPhysicalUnitList";
            this.sensorPhysicalUnitList.Properties.Appearance.Options.UseTextOptions = true;
            this.sensorPhysicalUnitList.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.sensorPhysicalUnitList.Properties.AppearanceDropDown.Options.UseTextOptions = true;
            this.sensorPhysicalUnitList.Properties.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.sensorPhysicalUnitList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("sensorPhysicalUnitList.Properties.Buttons"))))});
            this.sensorPhysicalUnitList.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.sensorPhysicalUnitList.StyleController = this.ipeLayout1;
            this.sensorPhysicalUnitList.SelectedIndexChanged += new System.EventHandler(this.sensorPhysicalUnitList_SelectedIndexChanged);
            // 
            // desiredMaxUnit
            // 
            this.desiredMaxUnit.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.desiredMaxUnit.Appearance.Options.UseImageAlign = true;
            resources.ApplyResources(this.desiredMaxUnit, "desiredMaxUnit");
            this.desiredMaxUnit.Name = "desiredMaxUnit";
            this.desiredMaxUnit.StyleController = this.ipeLayout1;
            // 
            // optimumRangeMax
            // 
            this.optimumRangeMax.AllowDisplayVariants = false;
            resources.ApplyResources(this.optimumRangeMax, "optimumRangeMax");
            this.optimumRangeMax.ErrorText = "";
            this.optimumRangeMax.Name = "optimumRangeMax";
            this.optimumRangeMax.PhysicalDimension = CALVETIX.Shared.Types.PhysicalDimensionTypes.Voltage;
            this.optimumRangeMax.Unit = "V";
            this.optimumRangeMax.UnitDisplayWidth = 60;
            this.optimumRangeMax.Value = 0D;
            // 
            // ipeLabelDevider
            // 
            this.ipeLabelDevider.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ipeLabelDevider.Appearance.Options.UseImageAlign = true;
            resources.ApplyResources(this.ipeLabelDevider, "ipeLabelDevider");
            this.ipeLabelDevider.Name = "ipeLabelDevider";
            this.ipeLabelDevider.StyleController = this.ipeLayout1;
            // 
            // SensitivityUnit
            // 
            resources.ApplyResources(this.SensitivityUnit, "SensitivityUnit");
            this.SensitivityUnit.Name = "SensitivityUnit";
            this.SensitivityUnit.Properties.Appearance.Options.UseTextOptions = true;
            this.SensitivityUnit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.SensitivityUnit.Properties.AppearanceDropDown.Options.UseTextOptions = true;
            this.SensitivityUnit.Properties.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.SensitivityUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("SensitivityUnit.Properties.Buttons"))))});
            this.SensitivityUnit.Properties.Items.AddRange(new object[] {
            resources.GetString("SensitivityUnit.Properties.Items"),
            resources.GetString("SensitivityUnit.Properties.Items1")});
            this.SensitivityUnit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.SensitivityUnit.StyleController = this.ipeLayout1;
            this.SensitivityUnit.SelectedIndexChanged += new System.EventHandler(this.SensitivityUnit_SelectedIndexChanged);
            // 
            // sensitivity
            // 
            resources.ApplyResources(this.sensitivity, "sensitivity");
            this.sensitivity.Name = "sensitivity";
            this.sensitivity.Properties.Appearance.Options.UseTextOptions = true;
            this.sensitivity.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.sensitivity.Properties.ValidateOnEnterKey = true;
            this.sensitivity.StyleController = this.ipeLayout1;
            this.sensitivity.Validating += new System.ComponentModel.CancelEventHandler(this.sensitivity_Validating);
            this.sensitivity.EditValueChanged += new System.EventHandler(this.sensitivity_EditValueChanged);
            // 
            // desiredMinValue
            // 
            resources.ApplyResources(this.desiredMinValue, "desiredMinValue");
            this.desiredMinValue.Name = "desiredMinValue";
            this.desiredMinValue.Properties.Appearance.Options.UseTextOptions = true;
            this.desiredMinValue.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.desiredMinValue.Properties.ValidateOnEnterKey = true;
            this.desiredMinValue.StyleController = this.ipeLayout1;
            this.desiredMinValue.Validated += new System.EventHandler(this.desiredMin_Validated);
            this.desiredMinValue.Validating += new System.ComponentModel.CancelEventHandler(this.desiredMin_Validating);
            // 
            // desiredMaxValue
            // 
            resources.ApplyResources(this.desiredMaxValue, "desiredMaxValue");
            this.desiredMaxValue.Name = "desiredMaxValue";
            this.desiredMaxValue.Properties.Appearance.Options.UseTextOptions = true;
            this.desiredMaxValue.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.desiredMaxValue.Properties.ValidateOnEnterKey = true;
            this.desiredMaxValue.StyleController = this.ipeLayout1;
            this.desiredMaxValue.Validated += new System.EventHandler(this.desiredMax_Validated);
            this.desiredMaxValue.Validating += new System.ComponentModel.CancelEventHandler(this.desiredMax_Validating);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.emptySpaceItem1,
            this.layoutControlGroup2,
            this.emptySpaceItem3,
            this.layoutControlItem16});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(507, 283);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem1.Control = this.sensitivity;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItem1.Size = new System.Drawing.Size(327, 24);
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.TextSize = new System.Drawing.Size(109, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem2.Control = this.desiredMinValue;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
            this.layoutControlItem2.Size = new System.Drawing.Size(327, 24);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextSize = new System.Drawing.Size(109, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem3.Control = this.desiredMaxValue;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
            this.layoutControlItem3.Size = new System.Drawing.Size(327, 24);
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(109, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem4.Control = this.offsetVoltage;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
            this.layoutControlItem4.Size = new System.Drawing.Size(327, 24);
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.TextSize = new System.Drawing.Size(109, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.SensitivityUnit;
            this.layoutControlItem5.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutControlItem5.Location = new System.Drawing.Point(327, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(54, 24);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.ipeLabelDevider;
            this.layoutControlItem6.Location = new System.Drawing.Point(381, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(8, 24);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.sensorPhysicalUnitList;
            this.layoutControlItem7.Location = new System.Drawing.Point(443, 0);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(54, 24);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.desiredMinUnit;
            this.layoutControlItem8.Location = new System.Drawing.Point(327, 24);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(180, 24);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.desiredMaxUnit;
            this.layoutControlItem9.Location = new System.Drawing.Point(327, 48);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(180, 24);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.offsetVoltageUnitLabel;
            this.layoutControlItem10.Location = new System.Drawing.Point(327, 72);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(180, 24);
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 96);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.emptySpaceItem1.Size = new System.Drawing.Size(507, 101);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11,
            this.layoutControlItem13,
            this.layoutControlItem12,
            this.layoutControlItem14,
            this.emptySpaceItem2,
            this.layoutControlItem15});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 197);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(507, 86);
            this.layoutControlGroup2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem11.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem11.Control = this.optimumRangeMax;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip4");
            this.layoutControlItem11.Size = new System.Drawing.Size(254, 22);
            resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
            this.layoutControlItem11.TextSize = new System.Drawing.Size(109, 13);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem13.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem13.Control = this.measurementMax;
            this.layoutControlItem13.Location = new System.Drawing.Point(254, 0);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip5");
            this.layoutControlItem13.Size = new System.Drawing.Size(251, 22);
            resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
            this.layoutControlItem13.TextSize = new System.Drawing.Size(109, 13);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem12.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem12.Control = this.optimumRangeMin;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 22);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip6");
            this.layoutControlItem12.Size = new System.Drawing.Size(254, 22);
            resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
            this.layoutControlItem12.TextSize = new System.Drawing.Size(109, 13);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem14.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem14.Control = this.measurementMin;
            this.layoutControlItem14.Location = new System.Drawing.Point(254, 22);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip7");
            this.layoutControlItem14.Size = new System.Drawing.Size(251, 22);
            resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
            this.layoutControlItem14.TextSize = new System.Drawing.Size(109, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 44);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(254, 22);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem15.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem15.Control = this.accuracy;
            this.layoutControlItem15.Location = new System.Drawing.Point(254, 44);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip8");
            this.layoutControlItem15.Size = new System.Drawing.Size(251, 22);
            resources.ApplyResources(this.layoutControlItem15, "layoutControlItem15");
            this.layoutControlItem15.TextSize = new System.Drawing.Size(109, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(497, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(10, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.sensitivityPhysicalValue;
            this.layoutControlItem16.Location = new System.Drawing.Point(389, 0);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(54, 24);
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // ActiveSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeLayout1);
            this.Name = "ActiveSensorSettings";
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sensitivityPhysicalValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.offsetVoltage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensorPhysicalUnitList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SensitivityUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensitivity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desiredMinValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.desiredMaxValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            this.ResumeLayout(false);

        }

        private CALVETIX.Visual.Controls.IPETextEdit sensitivity;
        private CALVETIX.Visual.Controls.IPELabel ipeLabelDevider;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel accuracy;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel measurementMax;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel optimumRangeMax;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel optimumRangeMin;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel measurementMin;
        private CALVETIX.Visual.Controls.IPEComboBoxEdit SensitivityUnit;
        private CALVETIX.Visual.Controls.IPEComboBoxEdit sensorPhysicalUnitList;
        private CALVETIX.Visual.Controls.IPETextEdit desiredMaxValue;
        private CALVETIX.Visual.Controls.IPELabel desiredMaxUnit;
        private CALVETIX.Visual.Controls.IPETextEdit desiredMinValue;
        private CALVETIX.Visual.Controls.IPELabel desiredMinUnit;
        private CALVETIX.Visual.Controls.IPETextEdit offsetVoltage;
        private CALVETIX.Visual.Controls.IPELabel offsetVoltageUnitLabel;
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private CALVETIX.Visual.Controls.IPETextEdit sensitivityPhysicalValue;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
    }
}
