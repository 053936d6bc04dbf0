namespace CALVETIX.Visual.Dialogs
{
    partial class DMSSettings
    {
        private CALVETIX.Visual.Controls.IPEComboBoxEdit supply;
        private CALVETIX.Visual.Controls.IPEComboBoxEdit bridgeResistor;
        private CALVETIX.Visual.Controls.IPETextEdit lateralStrainFactor;
        private CALVETIX.Visual.Controls.IPETextEdit bridgeFactor;
        private CALVETIX.Visual.Controls.IPETextEdit kFactor;
        private CALVETIX.Visual.Controls.IPELabel symetricSupply;
        private CALVETIX.Visual.Controls.IPEComboBoxEdit sensorMaterial;
        private CALVETIX.Visual.Controls.IPEPictureEdit ralvazaPictureEdit1;
        private CALVETIX.Visual.Controls.IPEComboBoxEdit bridgeType;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel sensorCurrentMax;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel measurementMax;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel accuracy;
        private CALVETIX.Visual.Controls.RALVAZAValueUnitEditPopup desiredMax;
        private Free2PointScaling free2PointScaling;
        private CALVETIX.Visual.Controls.IPEValueUnitLabel optimumRangeValue;
        private CALVETIX.Visual.Controls.IPELayout ralvazaLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemBridgeType;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemBridgeFactor;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemPoisonRatio;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemBridgeResistance;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemExcitation;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSymetricSupply;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKFactor;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMaterial;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemStrainMax;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DMSSettings));
            this.desiredMax = new CALVETIX.Visual.Controls.RALVAZAValueUnitEditPopup();
            this.bridgeType = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.ralvazaLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.accuracy = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.sensorCurrentMax = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.free2PointScaling = new Free2PointScaling();
            this.optimumRangeValue = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.measurementMax = new CALVETIX.Visual.Controls.IPEValueUnitLabel();
            this.sensorMaterial = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.symetricSupply = new CALVETIX.Visual.Controls.IPELabel();
            this.kFactor = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ralvazaPictureEdit1 = new CALVETIX.Visual.Controls.IPEPictureEdit();
            this.bridgeFactor = new CALVETIX.Visual.Controls.IPETextEdit();
            this.supply = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.lateralStrainFactor = new CALVETIX.Visual.Controls.IPETextEdit();
            this.bridgeResistor = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemBridgeType = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemExcitation = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemSymetricSupply = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemBridgeFactor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemPoisonRatio = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemBridgeResistance = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemKFactor = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemMaterial = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemStrainMax = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.bridgeType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralvazaLayout1)).BeginInit();
            this.ralvazaLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sensorMaterial.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.kFactor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bridgeFactor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.supply.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lateralStrainFactor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bridgeResistor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBridgeType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemExcitation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSymetricSupply)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBridgeFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPoisonRatio)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBridgeResistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemStrainMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            this.SuspendLayout();
            // 
            // desiredMax
            // 
            resources.ApplyResources(this.desiredMax, "desiredMax");
            this.desiredMax.Digits = 1;
            this.desiredMax.ErrorText = "";
            this.desiredMax.Name = "desiredMax";
            this.desiredMax.PhysicalDimension = CALVETIX.Shared.Types.PhysicalDimensionTypes.Strain;
            this.desiredMax.TabStop = true;
            this.desiredMax.Unit = "µm/m";
            this.desiredMax.UnitDisplayWidth = 40;
            this.desiredMax.Value = 0D;
            this.desiredMax.ValueScalesWithUnit = true;
            this.desiredMax.Validating += new System.ComponentModel.CancelEventHandler(this.desiredMax_Validating);
            this.desiredMax.EditValueChanged += new System.EventHandler(this.desiredMax_EditValueChanged);
            // 
            // bridgeType
            // 
            resources.ApplyResources(this.bridgeType, "bridgeType");
            this.bridgeType.Name = "bridgeType";
            this.bridgeType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("bridgeType.Properties.Buttons"))))});
            this.bridgeType.Properties.Items.AddRange(new object[] {
            resources.GetString("bridgeType.Properties.Items"),
            resources.GetString("bridgeType.Properties.Items1"),
            resources.GetString("bridgeType.Properties.Items2"),
            resources.GetString("bridgeType.Properties.Items3"),
            resources.GetString("bridgeType.Properties.Items4"),
            resources.GetString("bridgeType.Properties.Items5"),
            resources.GetString("bridgeType.Properties.Items6")});
            this.bridgeType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.bridgeType.StyleController = this.ralvazaLayout1;
            this.bridgeType.SelectedIndexChanged += new System.EventHandler(this.BridgeType_SelectedIndexChanged);
            // 
            // ralvazaLayout1
            // 
            this.ralvazaLayout1.Controls.Add(this.accuracy);
            this.ralvazaLayout1.Controls.Add(this.sensorCurrentMax);
            this.ralvazaLayout1.Controls.Add(this.free2PointScaling);
            this.ralvazaLayout1.Controls.Add(this.optimumRangeValue);
            this.ralvazaLayout1.Controls.Add(this.measurementMax);
            this.ralvazaLayout1.Controls.Add(this.desiredMax);
            this.ralvazaLayout1.Controls.Add(this.sensorMaterial);
            this.ralvazaLayout1.Controls.Add(this.bridgeType);
            this.ralvazaLayout1.Controls.Add(this.symetricSupply);
            this.ralvazaLayout1.Controls.Add(this.kFactor);
            this.ralvazaLayout1.Controls.Add(this.ralvazaPictureEdit1);
            this.ralvazaLayout1.Controls.Add(this.bridgeFactor);
            this.ralvazaLayout1.Controls.Add(this.supply);
            this.ralvazaLayout1.Controls.Add(this.lateralStrainFactor);
            this.ralvazaLayout1.Controls.Add(this.bridgeResistor);
            resources.ApplyResources(this.ralvazaLayout1, "ralvazaLayout1");
            this.ralvazaLayout1.Name = "ralvazaLayout1";
            this.ralvazaLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1285, 148, 579, 542);
            this.ralvazaLayout1.Root = this.layoutControlGroup1;
            // 
            // accuracy
            // 
            resources.ApplyResources(this.accuracy, "accuracy");
            this.accuracy.ErrorText = "";
            this.accuracy.Name = "accuracy";
            this.accuracy.PhysicalDimension = CALVETIX.Shared.Types.PhysicalDimensionTypes.Strain;
            this.accuracy.Unit = "µm/m";
            this.accuracy.Value = 0D;
            this.accuracy.Validating += new System.ComponentModel.CancelEventHandler(this.accuracy_Validating);
            // 
            // sensorCurrentMax
            // 
            resources.ApplyResources(this.sensorCurrentMax, "sensorCurrentMax");
            this.sensorCurrentMax.ErrorText = "";
            this.sensorCurrentMax.Name = "sensorCurrentMax";
            this.sensorCurrentMax.PhysicalDimension = CALVETIX.Shared.Types.PhysicalDimensionTypes.Current;
            this.sensorCurrentMax.Unit = "A";
            this.sensorCurrentMax.Value = 0D;
            this.sensorCurrentMax.Validating += new System.ComponentModel.CancelEventHandler(this.sensorCurrentMax_Validating);
            // 
            // free2PointScaling
            // 
            resources.ApplyResources(this.free2PointScaling, "free2PointScaling");
            this.free2PointScaling.DeviceUnit = "";
            this.free2PointScaling.Name = "free2PointScaling";
            this.free2PointScaling.ScalingFactor = 1D;
            this.free2PointScaling.ScalingOffset = 0D;
            this.free2PointScaling.ScalingChanged += new System.EventHandler(this.free2PointScaling_ScalingChanged);
            // 
            // optimumRangeValue
            // 
            resources.ApplyResources(this.optimumRangeValue, "optimumRangeValue");
            this.optimumRangeValue.DisplayFormat = "± {0:G9}";
            this.optimumRangeValue.ErrorText = "";
            this.optimumRangeValue.Name = "optimumRangeValue";
            this.optimumRangeValue.PhysicalDimension = CALVETIX.Shared.Types.PhysicalDimensionTypes.Voltage;
            this.optimumRangeValue.Unit = "V";
            this.optimumRangeValue.Value = 0D;
            // 
            // measurementMax
            // 
            resources.ApplyResources(this.measurementMax, "measurementMax");
            this.measurementMax.ErrorText = "";
            this.measurementMax.Name = "measurementMax";
            this.measurementMax.PhysicalDimension = CALVETIX.Shared.Types.PhysicalDimensionTypes.Strain;
            this.measurementMax.Unit = "µm/m";
            this.measurementMax.Value = 0D;
            this.measurementMax.Validating += new System.ComponentModel.CancelEventHandler(this.measurementMax_Validating);
            // 
            // sensorMaterial
            // 
            resources.ApplyResources(this.sensorMaterial, "sensorMaterial");
            this.sensorMaterial.Name = "sensorMaterial";
            this.sensorMaterial.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("sensorMaterial.Properties.Buttons"))))});
            this.sensorMaterial.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.sensorMaterial.StyleController = this.ralvazaLayout1;
            this.sensorMaterial.SelectedIndexChanged += new System.EventHandler(this.sensorMaterial_SelectedIndexChanged);
            // 
            // symetricSupply
            // 
            this.symetricSupply.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.symetricSupply.Appearance.Options.UseImageAlign = true;
            this.symetricSupply.Appearance.Options.UseTextOptions = true;
            this.symetricSupply.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.symetricSupply.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            resources.ApplyResources(this.symetricSupply, "symetricSupply");
            this.symetricSupply.Name = "symetricSupply";
            this.symetricSupply.StyleController = this.ralvazaLayout1;
            // 
            // kFactor
            // 
            resources.ApplyResources(this.kFactor, "kFactor");
            this.kFactor.Name = "kFactor";
            this.kFactor.Properties.Appearance.Options.UseTextOptions = true;
            this.kFactor.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.kFactor.Properties.Mask.EditMask = resources.GetString("kFactor.Properties.Mask.EditMask");
            this.kFactor.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("kFactor.Properties.Mask.MaskType")));
            this.kFactor.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("kFactor.Properties.Mask.UseMaskAsDisplayFormat")));
            this.kFactor.Properties.ValidateOnEnterKey = true;
            this.kFactor.StyleController = this.ralvazaLayout1;
            this.kFactor.Validating += new System.ComponentModel.CancelEventHandler(this.KFactor_Validating);
            this.kFactor.EditValueChanged += new System.EventHandler(this.KFactor_EditValueChanged);
            // 
            // ralvazaPictureEdit1
            // 
            this.ralvazaPictureEdit1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.ralvazaPictureEdit1, "ralvazaPictureEdit1");
            this.ralvazaPictureEdit1.Name = "ralvazaPictureEdit1";
            this.ralvazaPictureEdit1.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.ralvazaPictureEdit1.StyleController = this.ralvazaLayout1;
            // 
            // bridgeFactor
            // 
            resources.ApplyResources(this.bridgeFactor, "bridgeFactor");
            this.bridgeFactor.Name = "bridgeFactor";
            this.bridgeFactor.Properties.Appearance.Options.UseTextOptions = true;
            this.bridgeFactor.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.bridgeFactor.Properties.Mask.EditMask = resources.GetString("bridgeFactor.Properties.Mask.EditMask");
            this.bridgeFactor.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("bridgeFactor.Properties.Mask.MaskType")));
            this.bridgeFactor.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("bridgeFactor.Properties.Mask.UseMaskAsDisplayFormat")));
            this.bridgeFactor.Properties.ValidateOnEnterKey = true;
            this.bridgeFactor.StyleController = this.ralvazaLayout1;
            this.bridgeFactor.TabStop = false;
            this.bridgeFactor.Validating += new System.ComponentModel.CancelEventHandler(this.BridgeFactor_Validating);
            this.bridgeFactor.EditValueChanged += new System.EventHandler(this.BridgeFactor_EditValueChanged);
            // 
            // supply
            // 
            resources.ApplyResources(this.supply, "supply");
            this.supply.Name = "supply";
            this.supply.Properties.Appearance.Options.UseTextOptions = true;
            this.supply.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.supply.Properties.AppearanceDropDown.Options.UseTextOptions = true;
            this.supply.Properties.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.supply.Properties.AutoComplete = false;
            this.supply.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("supply.Properties.Buttons"))))});
            this.supply.Properties.CaseSensitiveSearch = true;
            this.supply.Properties.ValidateOnEnterKey = true;
            this.supply.StyleController = this.ralvazaLayout1;
            this.supply.Validating += new System.ComponentModel.CancelEventHandler(this.supply_Validating);
            this.supply.EditValueChanged += new System.EventHandler(this.supply_EditValueChanged);
            this.supply.Leave += new System.EventHandler(this.supply_Leave);
            // 
            // lateralStrainFactor
            // 
            resources.ApplyResources(this.lateralStrainFactor, "lateralStrainFactor");
            this.lateralStrainFactor.Name = "lateralStrainFactor";
            this.lateralStrainFactor.Properties.Appearance.Options.UseTextOptions = true;
            this.lateralStrainFactor.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lateralStrainFactor.Properties.Mask.EditMask = resources.GetString("lateralStrainFactor.Properties.Mask.EditMask");
            this.lateralStrainFactor.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("lateralStrainFactor.Properties.Mask.MaskType")));
            this.lateralStrainFactor.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("lateralStrainFactor.Properties.Mask.UseMaskAsDisplayFormat")));
            this.lateralStrainFactor.Properties.ValidateOnEnterKey = true;
            this.lateralStrainFactor.StyleController = this.ralvazaLayout1;
            this.lateralStrainFactor.TabStop = false;
            this.lateralStrainFactor.Validating += new System.ComponentModel.CancelEventHandler(this.LateralStrainFactor_Validating);
            this.lateralStrainFactor.EditValueChanged += new System.EventHandler(this.LateralStrainFactor_EditValueChanged);
            // 
            // bridgeResistor
            // 
            resources.ApplyResources(this.bridgeResistor, "bridgeResistor");
            this.bridgeResistor.Name = "bridgeResistor";
            this.bridgeResistor.Properties.Appearance.Options.UseTextOptions = true;
            this.bridgeResistor.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.bridgeResistor.Properties.AppearanceDropDown.Options.UseTextOptions = true;
            this.bridgeResistor.Properties.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.bridgeResistor.Properties.AutoComplete = false;
            this.bridgeResistor.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("bridgeResistor.Properties.Buttons"))))});
            this.bridgeResistor.Properties.ValidateOnEnterKey = true;
            this.bridgeResistor.StyleController = this.ralvazaLayout1;
            this.bridgeResistor.Validating += new System.ComponentModel.CancelEventHandler(this.bridgeResistor_Validating);
            this.bridgeResistor.EditValueChanged += new System.EventHandler(this.bridgeResistor_EditValueChanged);
            this.bridgeResistor.Leave += new System.EventHandler(this.bridgeResistor_Leave);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemBridgeType,
            this.layoutControlItemExcitation,
            this.layoutControlItemSymetricSupply,
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.emptySpaceItem2,
            this.layoutControlGroup5,
            this.layoutControlGroup6,
            this.layoutControlItem12});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(554, 375);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemBridgeType
            // 
            this.layoutControlItemBridgeType.Control = this.bridgeType;
            resources.ApplyResources(this.layoutControlItemBridgeType, "layoutControlItemBridgeType");
            this.layoutControlItemBridgeType.Location = new System.Drawing.Point(256, 0);
            this.layoutControlItemBridgeType.Name = "layoutControlItemBridgeType";
            this.layoutControlItemBridgeType.Size = new System.Drawing.Size(298, 24);
            this.layoutControlItemBridgeType.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemBridgeType.TextVisible = false;
            // 
            // layoutControlItemExcitation
            // 
            this.layoutControlItemExcitation.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemExcitation.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemExcitation.Control = this.supply;
            resources.ApplyResources(this.layoutControlItemExcitation, "layoutControlItemExcitation");
            this.layoutControlItemExcitation.Location = new System.Drawing.Point(256, 96);
            this.layoutControlItemExcitation.Name = "layoutControlItemExcitation";
            this.layoutControlItemExcitation.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItemExcitation.Size = new System.Drawing.Size(284, 24);
            this.layoutControlItemExcitation.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItemSymetricSupply
            // 
            this.layoutControlItemSymetricSupply.Control = this.symetricSupply;
            resources.ApplyResources(this.layoutControlItemSymetricSupply, "layoutControlItemSymetricSupply");
            this.layoutControlItemSymetricSupply.Location = new System.Drawing.Point(540, 96);
            this.layoutControlItemSymetricSupply.Name = "layoutControlItemSymetricSupply";
            this.layoutControlItemSymetricSupply.Size = new System.Drawing.Size(14, 24);
            this.layoutControlItemSymetricSupply.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSymetricSupply.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemBridgeFactor,
            this.layoutControlItemPoisonRatio,
            this.layoutControlItemBridgeResistance,
            this.emptySpaceItem1});
            this.layoutControlGroup2.Location = new System.Drawing.Point(256, 24);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(298, 72);
            this.layoutControlGroup2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItemBridgeFactor
            // 
            this.layoutControlItemBridgeFactor.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemBridgeFactor.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemBridgeFactor.Control = this.bridgeFactor;
            resources.ApplyResources(this.layoutControlItemBridgeFactor, "layoutControlItemBridgeFactor");
            this.layoutControlItemBridgeFactor.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemBridgeFactor.Name = "layoutControlItemBridgeFactor";
            this.layoutControlItemBridgeFactor.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
            this.layoutControlItemBridgeFactor.Size = new System.Drawing.Size(205, 24);
            this.layoutControlItemBridgeFactor.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItemPoisonRatio
            // 
            this.layoutControlItemPoisonRatio.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemPoisonRatio.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemPoisonRatio.Control = this.lateralStrainFactor;
            resources.ApplyResources(this.layoutControlItemPoisonRatio, "layoutControlItemPoisonRatio");
            this.layoutControlItemPoisonRatio.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemPoisonRatio.Name = "layoutControlItemPoisonRatio";
            this.layoutControlItemPoisonRatio.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
            this.layoutControlItemPoisonRatio.Size = new System.Drawing.Size(205, 24);
            this.layoutControlItemPoisonRatio.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItemBridgeResistance
            // 
            this.layoutControlItemBridgeResistance.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemBridgeResistance.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemBridgeResistance.Control = this.bridgeResistor;
            resources.ApplyResources(this.layoutControlItemBridgeResistance, "layoutControlItemBridgeResistance");
            this.layoutControlItemBridgeResistance.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItemBridgeResistance.Name = "layoutControlItemBridgeResistance";
            this.layoutControlItemBridgeResistance.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
            this.layoutControlItemBridgeResistance.Size = new System.Drawing.Size(205, 24);
            this.layoutControlItemBridgeResistance.TextSize = new System.Drawing.Size(86, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(205, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(93, 72);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup3
            // 
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemKFactor,
            this.emptySpaceItem3});
            this.layoutControlGroup3.Location = new System.Drawing.Point(256, 120);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(298, 24);
            this.layoutControlGroup3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.TextVisible = false;
            // 
            // layoutControlItemKFactor
            // 
            this.layoutControlItemKFactor.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemKFactor.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemKFactor.Control = this.kFactor;
            resources.ApplyResources(this.layoutControlItemKFactor, "layoutControlItemKFactor");
            this.layoutControlItemKFactor.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemKFactor.Name = "layoutControlItemKFactor";
            this.layoutControlItemKFactor.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip4");
            this.layoutControlItemKFactor.Size = new System.Drawing.Size(207, 24);
            this.layoutControlItemKFactor.TextSize = new System.Drawing.Size(86, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem3, "emptySpaceItem3");
            this.emptySpaceItem3.Location = new System.Drawing.Point(207, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(91, 24);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup4
            // 
            resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
            this.layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.emptySpaceItem4});
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup4.Size = new System.Drawing.Size(256, 229);
            this.layoutControlGroup4.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup4.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ralvazaPictureEdit1;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(256, 217);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem4, "emptySpaceItem4");
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 217);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(256, 12);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new System.Drawing.Point(256, 192);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(298, 37);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup5
            // 
            resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
            this.layoutControlGroup5.GroupBordersVisible = false;
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemMaterial,
            this.layoutControlItemStrainMax});
            this.layoutControlGroup5.Location = new System.Drawing.Point(256, 144);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Size = new System.Drawing.Size(298, 48);
            this.layoutControlGroup5.TextVisible = false;
            // 
            // layoutControlItemMaterial
            // 
            this.layoutControlItemMaterial.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemMaterial.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemMaterial.Control = this.sensorMaterial;
            resources.ApplyResources(this.layoutControlItemMaterial, "layoutControlItemMaterial");
            this.layoutControlItemMaterial.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemMaterial.Name = "layoutControlItemMaterial";
            this.layoutControlItemMaterial.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip5");
            this.layoutControlItemMaterial.Size = new System.Drawing.Size(298, 24);
            this.layoutControlItemMaterial.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItemStrainMax
            // 
            this.layoutControlItemStrainMax.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemStrainMax.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemStrainMax.Control = this.desiredMax;
            resources.ApplyResources(this.layoutControlItemStrainMax, "layoutControlItemStrainMax");
            this.layoutControlItemStrainMax.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemStrainMax.Name = "layoutControlItemStrainMax";
            this.layoutControlItemStrainMax.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip6");
            this.layoutControlItemStrainMax.Size = new System.Drawing.Size(298, 24);
            this.layoutControlItemStrainMax.TextSize = new System.Drawing.Size(86, 13);
            this.layoutControlItemStrainMax.TrimClientAreaToControl = false;
            // 
            // layoutControlGroup6
            // 
            resources.ApplyResources(this.layoutControlGroup6, "layoutControlGroup6");
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9,
            this.layoutControlItem11,
            this.layoutControlItem13,
            this.layoutControlItem14});
            this.layoutControlGroup6.Location = new System.Drawing.Point(0, 229);
            this.layoutControlGroup6.Name = "layoutControlGroup6";
            this.layoutControlGroup6.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 2);
            this.layoutControlGroup6.Size = new System.Drawing.Size(554, 72);
            this.layoutControlGroup6.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem9.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem9.Control = this.measurementMax;
            resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip7");
            this.layoutControlItem9.Size = new System.Drawing.Size(275, 24);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem11.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem11.Control = this.optimumRangeValue;
            resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
            this.layoutControlItem11.Location = new System.Drawing.Point(275, 0);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip8");
            this.layoutControlItem11.Size = new System.Drawing.Size(277, 24);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem13.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem13.Control = this.sensorCurrentMax;
            resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
            this.layoutControlItem13.Location = new System.Drawing.Point(275, 24);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip9");
            this.layoutControlItem13.Size = new System.Drawing.Size(277, 24);
            this.layoutControlItem13.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem14.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem14.Control = this.accuracy;
            resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip10");
            this.layoutControlItem14.Size = new System.Drawing.Size(275, 24);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(86, 13);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.free2PointScaling;
            resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 301);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem12.Size = new System.Drawing.Size(554, 74);
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // DMSSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ralvazaLayout1);
            this.Name = "DMSSettings";
            ((System.ComponentModel.ISupportInitialize)(this.bridgeType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralvazaLayout1)).EndInit();
            this.ralvazaLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sensorMaterial.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.kFactor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bridgeFactor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.supply.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lateralStrainFactor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bridgeResistor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBridgeType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemExcitation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSymetricSupply)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBridgeFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemPoisonRatio)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBridgeResistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemStrainMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
