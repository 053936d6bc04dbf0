namespace CALVETIX.Visual.Dialogs
{
    partial class IpAddressRangeDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IpAddressRangeDialog));
            this.comboBoxEditNetworkInterface = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeLabelIpAddressSystem = new CALVETIX.Visual.Controls.IPELabel();
            this.ipeLabelIpAddressServer = new CALVETIX.Visual.Controls.IPELabel();
            this.ipeipNumberEditIpAddressServer = new CALVETIX.Visual.Controls.IPEIPNumberEdit();
            this.ipeipNumberEditIpAddressSystem = new CALVETIX.Visual.Controls.IPEIPNumberEdit();
            this.comboBoxEditIpAddressAssignmentMethod = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonOK = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeLabelOwnIpAddress = new CALVETIX.Visual.Controls.IPELabel();
            this.ipeLabelMacAddress = new CALVETIX.Visual.Controls.IPELabel();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemOK = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemNetworkInterface = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemMacAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemOwnIp = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemIpAssignmentMethod = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemIpAddressSystem = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemIpAddressServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemIpRangeEndServer = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemIpRangeEndSystem = new DevExpress.XtraLayout.LayoutControlItem();
            this.ipeToolTipControllerNetworkComboBox = new CALVETIX.Visual.Controls.IPEToolTipController(this.components);
            this.checkEditUseNetworkMask = new DevExpress.XtraEditors.CheckEdit();
            this.ipeComboBoxEditSystemMask = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.layoutControlItemSystemMask = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemUseNetworkMask = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditNetworkInterface.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditIpAddressAssignmentMethod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemNetworkInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMacAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOwnIp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpAssignmentMethod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpAddressSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpAddressServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpRangeEndServer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpRangeEndSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseNetworkMask.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditSystemMask.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSystemMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUseNetworkMask)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxEditNetworkInterface
            // 
            resources.ApplyResources(this.comboBoxEditNetworkInterface, "comboBoxEditNetworkInterface");
            this.comboBoxEditNetworkInterface.Name = "comboBoxEditNetworkInterface";
            this.comboBoxEditNetworkInterface.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.comboBoxEditNetworkInterface.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditNetworkInterface.Properties.Buttons"))))});
            this.comboBoxEditNetworkInterface.Properties.CaseSensitiveSearch = true;
            this.comboBoxEditNetworkInterface.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditNetworkInterface.Properties.ValidateOnEnterKey = true;
            this.comboBoxEditNetworkInterface.StyleController = this.ipeLayout1;
            this.comboBoxEditNetworkInterface.ToolTipController = this.ipeToolTipControllerNetworkComboBox;
            this.comboBoxEditNetworkInterface.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditNetworkInterface_SelectedIndexChanged);
            this.comboBoxEditNetworkInterface.ItemToolTip += new CALVETIX.Visual.Controls.IPEComboBoxEdit.ItemToolTipEventHandler(this.comboBoxEditNetworkInterface_ItemToolTip);
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.AllowCustomization = false;
            this.ipeLayout1.Controls.Add(this.ipeLabelIpAddressSystem);
            this.ipeLayout1.Controls.Add(this.ipeLabelIpAddressServer);
            this.ipeLayout1.Controls.Add(this.ipeipNumberEditIpAddressServer);
            this.ipeLayout1.Controls.Add(this.ipeipNumberEditIpAddressSystem);
            this.ipeLayout1.Controls.Add(this.comboBoxEditIpAddressAssignmentMethod);
            this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
            this.ipeLayout1.Controls.Add(this.ipeButtonOK);
            this.ipeLayout1.Controls.Add(this.ipeLabelOwnIpAddress);
            this.ipeLayout1.Controls.Add(this.ipeLabelMacAddress);
            this.ipeLayout1.Controls.Add(this.comboBoxEditNetworkInterface);
            this.ipeLayout1.Controls.Add(this.checkEditUseNetworkMask);
            this.ipeLayout1.Controls.Add(this.ipeComboBoxEditSystemMask);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1251, 169, 566, 753);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeLabelIpAddressSystem
            // 
            this.ipeLabelIpAddressSystem.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ipeLabelIpAddressSystem.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.ipeLabelIpAddressSystem, "ipeLabelIpAddressSystem");
            this.ipeLabelIpAddressSystem.Name = "ipeLabelIpAddressSystem";
            this.ipeLabelIpAddressSystem.StyleController = this.ipeLayout1;
            // 
            // ipeLabelIpAddressServer
            // 
            this.ipeLabelIpAddressServer.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ipeLabelIpAddressServer.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.ipeLabelIpAddressServer, "ipeLabelIpAddressServer");
            this.ipeLabelIpAddressServer.Name = "ipeLabelIpAddressServer";
            this.ipeLabelIpAddressServer.StyleController = this.ipeLayout1;
            // 
            // ipeipNumberEditIpAddressServer
            // 
            resources.ApplyResources(this.ipeipNumberEditIpAddressServer, "ipeipNumberEditIpAddressServer");
            this.ipeipNumberEditIpAddressServer.IP4Number = 3232299774L;
            this.ipeipNumberEditIpAddressServer.Name = "ipeipNumberEditIpAddressServer";
            this.ipeipNumberEditIpAddressServer.StyleController = this.ipeLayout1;
            this.ipeipNumberEditIpAddressServer.Validating += new System.ComponentModel.CancelEventHandler(this.ipeipNumberEditIpAddressServer_Validating);
            // 
            // ipeipNumberEditIpAddressSystem
            // 
            resources.ApplyResources(this.ipeipNumberEditIpAddressSystem, "ipeipNumberEditIpAddressSystem");
            this.ipeipNumberEditIpAddressSystem.IP4Number = 3232299773L;
            this.ipeipNumberEditIpAddressSystem.Name = "ipeipNumberEditIpAddressSystem";
            this.ipeipNumberEditIpAddressSystem.StyleController = this.ipeLayout1;
            this.ipeipNumberEditIpAddressSystem.Validating += new System.ComponentModel.CancelEventHandler(this.ipeipNumberEditIpAddressSystem_Validating);
            // 
            // comboBoxEditIpAddressAssignmentMethod
            // 
            resources.ApplyResources(this.comboBoxEditIpAddressAssignmentMethod, "comboBoxEditIpAddressAssignmentMethod");
            this.comboBoxEditIpAddressAssignmentMethod.Name = "comboBoxEditIpAddressAssignmentMethod";
            this.comboBoxEditIpAddressAssignmentMethod.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.comboBoxEditIpAddressAssignmentMethod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditIpAddressAssignmentMethod.Properties.Buttons"))))});
            this.comboBoxEditIpAddressAssignmentMethod.Properties.CaseSensitiveSearch = true;
            this.comboBoxEditIpAddressAssignmentMethod.Properties.Items.AddRange(new object[] {
            resources.GetString("comboBoxEditIpAddressAssignmentMethod.Properties.Items"),
            resources.GetString("comboBoxEditIpAddressAssignmentMethod.Properties.Items1"),
            resources.GetString("comboBoxEditIpAddressAssignmentMethod.Properties.Items2")});
            this.comboBoxEditIpAddressAssignmentMethod.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditIpAddressAssignmentMethod.Properties.ValidateOnEnterKey = true;
            this.comboBoxEditIpAddressAssignmentMethod.StyleController = this.ipeLayout1;
            this.comboBoxEditIpAddressAssignmentMethod.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditIpAddressAssignmentMethod_SelectedIndexChanged);
            // 
            // ipeButtonCancel
            // 
            resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
            this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ipeButtonCancel.Name = "ipeButtonCancel";
            this.ipeButtonCancel.StyleController = this.ipeLayout1;
            // 
            // ipeButtonOK
            // 
            resources.ApplyResources(this.ipeButtonOK, "ipeButtonOK");
            this.ipeButtonOK.Name = "ipeButtonOK";
            this.ipeButtonOK.StyleController = this.ipeLayout1;
            this.ipeButtonOK.Click += new System.EventHandler(this.ipeButtonOK_Click);
            // 
            // ipeLabelOwnIpAddress
            // 
            this.ipeLabelOwnIpAddress.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ipeLabelOwnIpAddress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.ipeLabelOwnIpAddress, "ipeLabelOwnIpAddress");
            this.ipeLabelOwnIpAddress.Name = "ipeLabelOwnIpAddress";
            this.ipeLabelOwnIpAddress.StyleController = this.ipeLayout1;
            // 
            // ipeLabelMacAddress
            // 
            this.ipeLabelMacAddress.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ipeLabelMacAddress.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.ipeLabelMacAddress, "ipeLabelMacAddress");
            this.ipeLabelMacAddress.Name = "ipeLabelMacAddress";
            this.ipeLabelMacAddress.StyleController = this.ipeLayout1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemOK,
            this.layoutControlItemCancel,
            this.emptySpaceItem1,
            this.layoutControlGroup2,
            this.layoutControlGroup3});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(276, 186);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemOK
            // 
            this.layoutControlItemOK.Control = this.ipeButtonOK;
            this.layoutControlItemOK.Location = new System.Drawing.Point(106, 154);
            this.layoutControlItemOK.Name = "layoutControlItemOK";
            this.layoutControlItemOK.Size = new System.Drawing.Size(85, 32);
            this.layoutControlItemOK.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
            this.layoutControlItemOK.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemOK.TextVisible = false;
            // 
            // layoutControlItemCancel
            // 
            this.layoutControlItemCancel.Control = this.ipeButtonCancel;
            this.layoutControlItemCancel.Location = new System.Drawing.Point(191, 154);
            this.layoutControlItemCancel.Name = "layoutControlItemCancel";
            this.layoutControlItemCancel.Size = new System.Drawing.Size(85, 32);
            this.layoutControlItemCancel.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            this.layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCancel.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 154);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(106, 32);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemNetworkInterface,
            this.layoutControlItemMacAddress,
            this.layoutControlItemOwnIp,
            this.layoutControlItemIpAssignmentMethod,
            this.layoutControlItemIpAddressSystem,
            this.layoutControlItemIpAddressServer,
            this.layoutControlItemSystemMask,
            this.layoutControlItemUseNetworkMask});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(172, 154);
            this.layoutControlGroup2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItemNetworkInterface
            // 
            this.layoutControlItemNetworkInterface.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemNetworkInterface.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemNetworkInterface.Control = this.comboBoxEditNetworkInterface;
            this.layoutControlItemNetworkInterface.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemNetworkInterface.Name = "layoutControlItemNetworkInterface";
            this.layoutControlItemNetworkInterface.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItemNetworkInterface.Size = new System.Drawing.Size(172, 24);
            this.layoutControlItemNetworkInterface.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 0);
            resources.ApplyResources(this.layoutControlItemNetworkInterface, "layoutControlItemNetworkInterface");
            this.layoutControlItemNetworkInterface.TextSize = new System.Drawing.Size(65, 13);
            // 
            // layoutControlItemMacAddress
            // 
            this.layoutControlItemMacAddress.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemMacAddress.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemMacAddress.Control = this.ipeLabelMacAddress;
            this.layoutControlItemMacAddress.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutControlItemMacAddress.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemMacAddress.Name = "layoutControlItemMacAddress";
            this.layoutControlItemMacAddress.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
            this.layoutControlItemMacAddress.Size = new System.Drawing.Size(172, 17);
            this.layoutControlItemMacAddress.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 0);
            resources.ApplyResources(this.layoutControlItemMacAddress, "layoutControlItemMacAddress");
            this.layoutControlItemMacAddress.TextSize = new System.Drawing.Size(65, 13);
            // 
            // layoutControlItemOwnIp
            // 
            this.layoutControlItemOwnIp.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemOwnIp.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemOwnIp.Control = this.ipeLabelOwnIpAddress;
            this.layoutControlItemOwnIp.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutControlItemOwnIp.Location = new System.Drawing.Point(0, 41);
            this.layoutControlItemOwnIp.Name = "layoutControlItemOwnIp";
            this.layoutControlItemOwnIp.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
            this.layoutControlItemOwnIp.Size = new System.Drawing.Size(172, 17);
            this.layoutControlItemOwnIp.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 0);
            resources.ApplyResources(this.layoutControlItemOwnIp, "layoutControlItemOwnIp");
            this.layoutControlItemOwnIp.TextSize = new System.Drawing.Size(65, 13);
            // 
            // layoutControlItemIpAssignmentMethod
            // 
            this.layoutControlItemIpAssignmentMethod.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemIpAssignmentMethod.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemIpAssignmentMethod.Control = this.comboBoxEditIpAddressAssignmentMethod;
            this.layoutControlItemIpAssignmentMethod.Location = new System.Drawing.Point(0, 58);
            this.layoutControlItemIpAssignmentMethod.Name = "layoutControlItemIpAssignmentMethod";
            this.layoutControlItemIpAssignmentMethod.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
            this.layoutControlItemIpAssignmentMethod.Size = new System.Drawing.Size(172, 24);
            this.layoutControlItemIpAssignmentMethod.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 0);
            resources.ApplyResources(this.layoutControlItemIpAssignmentMethod, "layoutControlItemIpAssignmentMethod");
            this.layoutControlItemIpAssignmentMethod.TextSize = new System.Drawing.Size(65, 13);
            // 
            // layoutControlItemIpAddressSystem
            // 
            this.layoutControlItemIpAddressSystem.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemIpAddressSystem.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemIpAddressSystem.Control = this.ipeipNumberEditIpAddressSystem;
            this.layoutControlItemIpAddressSystem.Location = new System.Drawing.Point(0, 82);
            this.layoutControlItemIpAddressSystem.Name = "layoutControlItemIpAddressSystem";
            this.layoutControlItemIpAddressSystem.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip4");
            this.layoutControlItemIpAddressSystem.Size = new System.Drawing.Size(172, 24);
            this.layoutControlItemIpAddressSystem.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 0);
            resources.ApplyResources(this.layoutControlItemIpAddressSystem, "layoutControlItemIpAddressSystem");
            this.layoutControlItemIpAddressSystem.TextSize = new System.Drawing.Size(65, 13);
            // 
            // layoutControlItemIpAddressServer
            // 
            this.layoutControlItemIpAddressServer.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemIpAddressServer.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemIpAddressServer.Control = this.ipeipNumberEditIpAddressServer;
            this.layoutControlItemIpAddressServer.Location = new System.Drawing.Point(0, 106);
            this.layoutControlItemIpAddressServer.Name = "layoutControlItemIpAddressServer";
            this.layoutControlItemIpAddressServer.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip5");
            this.layoutControlItemIpAddressServer.Size = new System.Drawing.Size(172, 24);
            this.layoutControlItemIpAddressServer.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 0);
            resources.ApplyResources(this.layoutControlItemIpAddressServer, "layoutControlItemIpAddressServer");
            this.layoutControlItemIpAddressServer.TextSize = new System.Drawing.Size(65, 13);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem2,
            this.layoutControlItemIpRangeEndServer,
            this.layoutControlItemIpRangeEndSystem,
            this.emptySpaceItem3});
            this.layoutControlGroup3.Location = new System.Drawing.Point(172, 0);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(104, 154);
            this.layoutControlGroup3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(104, 88);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemIpRangeEndServer
            // 
            this.layoutControlItemIpRangeEndServer.Control = this.ipeLabelIpAddressServer;
            this.layoutControlItemIpRangeEndServer.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutControlItemIpRangeEndServer.Location = new System.Drawing.Point(0, 105);
            this.layoutControlItemIpRangeEndServer.Name = "layoutControlItemIpRangeEndServer";
            this.layoutControlItemIpRangeEndServer.Size = new System.Drawing.Size(104, 17);
            this.layoutControlItemIpRangeEndServer.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 0);
            this.layoutControlItemIpRangeEndServer.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemIpRangeEndServer.TextVisible = false;
            // 
            // layoutControlItemIpRangeEndSystem
            // 
            this.layoutControlItemIpRangeEndSystem.Control = this.ipeLabelIpAddressSystem;
            this.layoutControlItemIpRangeEndSystem.Location = new System.Drawing.Point(0, 88);
            this.layoutControlItemIpRangeEndSystem.Name = "layoutControlItemIpRangeEndSystem";
            this.layoutControlItemIpRangeEndSystem.Size = new System.Drawing.Size(104, 17);
            this.layoutControlItemIpRangeEndSystem.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 0);
            this.layoutControlItemIpRangeEndSystem.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemIpRangeEndSystem.TextVisible = false;
            // 
            // ipeToolTipControllerNetworkComboBox
            // 
            this.ipeToolTipControllerNetworkComboBox.Rounded = true;
            // 
            // checkEditUseNetworkMask
            // 
            resources.ApplyResources(this.checkEditUseNetworkMask, "checkEditUseNetworkMask");
            this.checkEditUseNetworkMask.Name = "checkEditUseNetworkMask";
            this.checkEditUseNetworkMask.Properties.Caption = resources.GetString("checkEditUseNetworkMask.Properties.Caption");
            this.checkEditUseNetworkMask.StyleController = this.ipeLayout1;
            this.checkEditUseNetworkMask.CheckedChanged += new System.EventHandler(this.checkEditUseNetworkMask_CheckedChanged);
            // 
            // ipeComboBoxEditSystemMask
            // 
            resources.ApplyResources(this.ipeComboBoxEditSystemMask, "ipeComboBoxEditSystemMask");
            this.ipeComboBoxEditSystemMask.Name = "ipeComboBoxEditSystemMask";
            this.ipeComboBoxEditSystemMask.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.ipeComboBoxEditSystemMask.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditSystemMask.Properties.Buttons"))))});
            this.ipeComboBoxEditSystemMask.Properties.CaseSensitiveSearch = true;
            this.ipeComboBoxEditSystemMask.Properties.Items.AddRange(new object[] {
            resources.GetString("ipeComboBoxEditSystemMask.Properties.Items"),
            resources.GetString("ipeComboBoxEditSystemMask.Properties.Items1"),
            resources.GetString("ipeComboBoxEditSystemMask.Properties.Items2")});
            this.ipeComboBoxEditSystemMask.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ipeComboBoxEditSystemMask.Properties.ValidateOnEnterKey = true;
            this.ipeComboBoxEditSystemMask.StyleController = this.ipeLayout1;
            this.ipeComboBoxEditSystemMask.ToolTipController = this.ipeToolTipControllerNetworkComboBox;
            this.ipeComboBoxEditSystemMask.SelectedIndexChanged += new System.EventHandler(this.ipeComboBoxEditSystemMask_SelectedIndexChanged);
            // 
            // layoutControlItemSystemMask
            // 
            this.layoutControlItemSystemMask.Control = this.ipeComboBoxEditSystemMask;
            this.layoutControlItemSystemMask.ControlAlignment = System.Drawing.ContentAlignment.TopRight;
            this.layoutControlItemSystemMask.Location = new System.Drawing.Point(71, 130);
            this.layoutControlItemSystemMask.Name = "layoutControlItemSystemMask";
            this.layoutControlItemSystemMask.Size = new System.Drawing.Size(101, 24);
            resources.ApplyResources(this.layoutControlItemSystemMask, "layoutControlItemSystemMask");
            this.layoutControlItemSystemMask.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSystemMask.TextVisible = false;
            // 
            // layoutControlItemUseNetworkMask
            // 
            this.layoutControlItemUseNetworkMask.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemUseNetworkMask.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemUseNetworkMask.Control = this.checkEditUseNetworkMask;
            this.layoutControlItemUseNetworkMask.Location = new System.Drawing.Point(0, 130);
            this.layoutControlItemUseNetworkMask.Name = "layoutControlItemUseNetworkMask";
            this.layoutControlItemUseNetworkMask.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip6");
            this.layoutControlItemUseNetworkMask.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 2);
            this.layoutControlItemUseNetworkMask.Size = new System.Drawing.Size(71, 24);
            resources.ApplyResources(this.layoutControlItemUseNetworkMask, "layoutControlItemUseNetworkMask");
            this.layoutControlItemUseNetworkMask.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            this.layoutControlItemUseNetworkMask.TextSize = new System.Drawing.Size(47, 13);
            this.layoutControlItemUseNetworkMask.TextToControlDistance = 5;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 122);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(104, 32);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // IpAddressRangeDialog
            // 
            this.AcceptButton = this.ipeButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonCancel;
            this.Controls.Add(this.ipeLayout1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IpAddressRangeDialog";
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditNetworkInterface.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditIpAddressAssignmentMethod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemNetworkInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMacAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOwnIp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpAssignmentMethod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpAddressSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpAddressServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpRangeEndServer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpRangeEndSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditUseNetworkMask.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditSystemMask.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSystemMask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUseNetworkMask)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CALVETIX.Visual.Controls.IPEComboBoxEdit comboBoxEditNetworkInterface;
        private CALVETIX.Visual.Controls.IPEButton ipeButtonCancel;
        private CALVETIX.Visual.Controls.IPEButton ipeButtonOK;
        private CALVETIX.Visual.Controls.IPELabel ipeLabelOwnIpAddress;
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private CALVETIX.Visual.Controls.IPELabel ipeLabelMacAddress;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemNetworkInterface;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMacAddress;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOwnIp;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOK;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private CALVETIX.Visual.Controls.IPEComboBoxEdit comboBoxEditIpAddressAssignmentMethod;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIpAssignmentMethod;
        private CALVETIX.Visual.Controls.IPELabel ipeLabelIpAddressServer;
        private CALVETIX.Visual.Controls.IPEIPNumberEdit ipeipNumberEditIpAddressServer;
        private CALVETIX.Visual.Controls.IPEIPNumberEdit ipeipNumberEditIpAddressSystem;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIpRangeEndServer;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIpAddressSystem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIpAddressServer;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private CALVETIX.Visual.Controls.IPELabel ipeLabelIpAddressSystem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIpRangeEndSystem;
        private CALVETIX.Visual.Controls.IPEToolTipController ipeToolTipControllerNetworkComboBox;
        private CALVETIX.Visual.Controls.IPEComboBoxEdit ipeComboBoxEditSystemMask;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSystemMask;
        private DevExpress.XtraEditors.CheckEdit checkEditUseNetworkMask;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemUseNetworkMask;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
    }
}
