namespace CALVETIX.Visual.Dialogs
{
	partial class ScalingChannelProperties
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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScalingChannelProperties));
			this.ralvazaLayout1 = new CALVETIX.Visual.Controls.IPELayout();
			this.sensorDeviceModes = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
			this.RALVAZA_sensorRanges = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
			this.sensorRangeMax = new CALVETIX.Visual.Controls.IPEValueUnitEdit();
			this.scalingPhysicalUnitList = new CALVETIX.Visual.Controls.IPEUnitComboBox();
			this.ralvazaButtonUnitConvert = new CALVETIX.Visual.Controls.IPEButton();
			this.sensorRangeMin = new CALVETIX.Visual.Controls.IPEValueUnitEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.ralvazaLayout1)).BeginInit();
			this.ralvazaLayout1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sensorDeviceModes.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RALVAZA_sensorRanges.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.scalingPhysicalUnitList.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// ralvazaLayout1
			// 
			this.ralvazaLayout1.AllowCustomization = false;
			this.ralvazaLayout1.Controls.Add(this.sensorDeviceModes);
			this.ralvazaLayout1.Controls.Add(this.RALVAZA_sensorRanges);
			this.ralvazaLayout1.Controls.Add(this.sensorRangeMax);
			this.ralvazaLayout1.Controls.Add(this.scalingPhysicalUnitList);
			this.ralvazaLayout1.Controls.Add(this.ralvazaButtonUnitConvert);
			this.ralvazaLayout1.Controls.Add(this.sensorRangeMin);
			resources.ApplyResources(this.ralvazaLayout1, "ralvazaLayout1");
			this.ralvazaLayout1.Name = "ralvazaLayout1";
			this.ralvazaLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1443, 169, 633, 576);
			this.ralvazaLayout1.Root = this.layoutControlGroup1;
			// 
			// sensorDeviceModes
			// 
			resources.ApplyResources(this.sensorDeviceModes, "sensorDeviceModes");
			this.sensorDeviceModes.Name = "sensorDeviceModes";
			this.sensorDeviceModes.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("sensorDeviceModes.Properties.Buttons"))))});
			this.sensorDeviceModes.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.sensorDeviceModes.StyleController = this.ralvazaLayout1;
			this.sensorDeviceModes.SelectedIndexChanged += new System.EventHandler(this.deviceMode_SelectedIndexChanged);
			// 
			// RALVAZA_sensorRanges
			// 
			resources.ApplyResources(this.RALVAZA_sensorRanges, "RALVAZA_sensorRanges");
			this.RALVAZA_sensorRanges.Name = "RALVAZA_sensorRanges";
			this.RALVAZA_sensorRanges.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("RALVAZA_sensorRanges.Properties.Buttons"))))});
			this.RALVAZA_sensorRanges.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
			this.RALVAZA_sensorRanges.StyleController = this.ralvazaLayout1;
			this.RALVAZA_sensorRanges.SelectedIndexChanged += new System.EventHandler(this.sensorRanges_SelectedIndexChanged);
			// 
			// sensorRangeMax
			// 
			resources.ApplyResources(this.sensorRangeMax, "sensorRangeMax");
			this.sensorRangeMax.Digits = -1;
			this.sensorRangeMax.ErrorText = "";
			this.sensorRangeMax.Name = "sensorRangeMax";
			this.sensorRangeMax.PhysicalDimension = CALVETIX.Shared.Types.PhysicalDimensionTypes.Voltage;
			this.sensorRangeMax.TabStop = true;
			this.sensorRangeMax.Unit = "V";
			this.sensorRangeMax.UnitDisplayWidth = 38;
			this.sensorRangeMax.Value = 0D;
			this.sensorRangeMax.Validating += new System.ComponentModel.CancelEventHandler(this.sensorRangeMax_Validating);
			this.sensorRangeMax.Validated += new System.EventHandler(this.sensorRangeMax_Validated);
			// 
			// scalingPhysicalUnitList
			// 
			resources.ApplyResources(this.scalingPhysicalUnitList, "scalingPhysicalUnitList");
			this.scalingPhysicalUnitList.Name = "scalingPhysicalUnitList";
			this.scalingPhysicalUnitList.Properties.Appearance.Options.UseTextOptions = true;
			this.scalingPhysicalUnitList.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.scalingPhysicalUnitList.Properties.AppearanceDropDown.Options.UseTextOptions = true;
			this.scalingPhysicalUnitList.Properties.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.scalingPhysicalUnitList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("scalingPhysicalUnitList.Properties.Buttons"))))});
			this.scalingPhysicalUnitList.Properties.CaseSensitiveSearch = true;
			this.scalingPhysicalUnitList.ShowDisplayVariants = true;
			this.scalingPhysicalUnitList.StyleController = this.ralvazaLayout1;
			this.scalingPhysicalUnitList.EditValueChanged += new System.EventHandler(this.physicalUnit_EditValueChanged);
			this.scalingPhysicalUnitList.Validating += new System.ComponentModel.CancelEventHandler(this.scalingPhysicalUnitList_Validating);
			// 
			// ralvazaButtonUnitConvert
			// 
			this.ralvazaButtonUnitConvert.Image = global::CALVETIX.Visual.Dialogs.Properties.Resources.HardwareSynchronize16;
			this.ralvazaButtonUnitConvert.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
			resources.ApplyResources(this.ralvazaButtonUnitConvert, "ralvazaButtonUnitConvert");
			this.ralvazaButtonUnitConvert.Name = "ralvazaButtonUnitConvert";
			this.ralvazaButtonUnitConvert.StyleController = this.ralvazaLayout1;
			this.ralvazaButtonUnitConvert.Click += new System.EventHandler(this.ralvazaButtonUnitConvert_Click);
			// 
			// sensorRangeMin
			// 
			resources.ApplyResources(this.sensorRangeMin, "sensorRangeMin");
			this.sensorRangeMin.Digits = -1;
			this.sensorRangeMin.ErrorText = "";
			this.sensorRangeMin.Name = "sensorRangeMin";
			this.sensorRangeMin.PhysicalDimension = CALVETIX.Shared.Types.PhysicalDimensionTypes.Voltage;
			this.sensorRangeMin.TabStop = true;
			this.sensorRangeMin.Unit = "V";
			this.sensorRangeMin.UnitDisplayWidth = 38;
			this.sensorRangeMin.Value = 0D;
			this.sensorRangeMin.Validating += new System.ComponentModel.CancelEventHandler(this.sensorRangeMin_Validating);
			this.sensorRangeMin.Validated += new System.EventHandler(this.sensorRangeMin_Validated);
			// 
			// layoutControlGroup1
			// 
			resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem1,
			this.layoutControlItem2,
			this.layoutControlItem3,
			this.layoutControlItem4,
			this.layoutControlItem5,
			this.layoutControlItem6,
			this.emptySpaceItem1});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(248, 143);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem1.Control = this.sensorDeviceModes;
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
			this.layoutControlItem1.Size = new System.Drawing.Size(246, 24);
			this.layoutControlItem1.TextSize = new System.Drawing.Size(68, 13);
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem2.Control = this.RALVAZA_sensorRanges;
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
			this.layoutControlItem2.Size = new System.Drawing.Size(246, 24);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(68, 13);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem3.Control = this.sensorRangeMin;
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 48);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
			this.layoutControlItem3.Size = new System.Drawing.Size(246, 24);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(68, 13);
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem4.Control = this.sensorRangeMax;
			resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
			this.layoutControlItem4.Location = new System.Drawing.Point(0, 72);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
			this.layoutControlItem4.Size = new System.Drawing.Size(246, 24);
			this.layoutControlItem4.TextSize = new System.Drawing.Size(68, 13);
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem5.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem5.Control = this.scalingPhysicalUnitList;
			resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 96);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip4");
			this.layoutControlItem5.Size = new System.Drawing.Size(208, 26);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(68, 13);
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.ralvazaButtonUnitConvert;
			this.layoutControlItem6.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
			resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
			this.layoutControlItem6.Location = new System.Drawing.Point(218, 96);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 2, 2, 2);
			this.layoutControlItem6.Size = new System.Drawing.Size(28, 26);
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
			this.emptySpaceItem1.Location = new System.Drawing.Point(208, 96);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 1, 1);
			this.emptySpaceItem1.Size = new System.Drawing.Size(10, 26);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// ScalingChannelProperties
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ralvazaLayout1);
			this.Name = "ScalingChannelProperties";
			((System.ComponentModel.ISupportInitialize)(this.ralvazaLayout1)).EndInit();
			this.ralvazaLayout1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sensorDeviceModes.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RALVAZA_sensorRanges.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.scalingPhysicalUnitList.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private CALVETIX.Visual.Controls.IPEComboBoxEdit sensorDeviceModes;
		private CALVETIX.Visual.Controls.IPEComboBoxEdit RALVAZA_sensorRanges;
		private CALVETIX.Visual.Controls.IPEValueUnitEdit sensorRangeMax;
		private CALVETIX.Visual.Controls.IPEValueUnitEdit sensorRangeMin;
		private CALVETIX.Visual.Controls.IPEUnitComboBox scalingPhysicalUnitList;
		private CALVETIX.Visual.Controls.IPEButton ralvazaButtonUnitConvert;
		private CALVETIX.Visual.Controls.IPELayout ralvazaLayout1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
	}
}
