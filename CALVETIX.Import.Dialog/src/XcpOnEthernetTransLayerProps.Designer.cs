namespace CALVETIX.Import.Dialog
{
    partial class XcpOnEthernetTransLayerProps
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XcpOnEthernetTransLayerProps));
            this.ipeButtonOk = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeipNumberEditIPv6 = new CALVETIX.Visual.Controls.IPEIPv6NumberEdit();
            this.ipeComboBoxEditUsesIPv6 = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.ipeButtonAbort = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeipNumberEditIpAddress = new CALVETIX.Visual.Controls.IPEIPNumberEdit();
            this.ipeTextEditHostName = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeTextEditPort = new CALVETIX.Visual.Controls.IPETextEdit();
            this.ipeTextEditVersion = new CALVETIX.Visual.Controls.IPETextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemVersion = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemIpAddressType = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemIPv6 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditUsesIPv6.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditHostName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpAddressType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIPv6)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeButtonOk
            // 
            resources.ApplyResources(this.ipeButtonOk, "ipeButtonOk");
            this.ipeButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ipeButtonOk.Name = "ipeButtonOk";
            this.ipeButtonOk.StyleController = this.ipeLayout1;
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.Controls.Add(this.ipeipNumberEditIPv6);
            this.ipeLayout1.Controls.Add(this.ipeComboBoxEditUsesIPv6);
            this.ipeLayout1.Controls.Add(this.ipeButtonAbort);
            this.ipeLayout1.Controls.Add(this.ipeButtonOk);
            this.ipeLayout1.Controls.Add(this.ipeipNumberEditIpAddress);
            this.ipeLayout1.Controls.Add(this.ipeTextEditHostName);
            this.ipeLayout1.Controls.Add(this.ipeTextEditPort);
            this.ipeLayout1.Controls.Add(this.ipeTextEditVersion);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1205, 186, 499, 472);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeipNumberEditIPv6
            // 
            resources.ApplyResources(this.ipeipNumberEditIPv6, "ipeipNumberEditIPv6");
            this.ipeipNumberEditIPv6.EditValue = "";
            this.ipeipNumberEditIPv6.Name = "ipeipNumberEditIPv6";
            this.ipeipNumberEditIPv6.StyleController = this.ipeLayout1;
            // 
            // ipeComboBoxEditUsesIPv6
            // 
            resources.ApplyResources(this.ipeComboBoxEditUsesIPv6, "ipeComboBoxEditUsesIPv6");
            this.ipeComboBoxEditUsesIPv6.Name = "ipeComboBoxEditUsesIPv6";
            this.ipeComboBoxEditUsesIPv6.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeComboBoxEditUsesIPv6.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ipeComboBoxEditUsesIPv6.Properties.AppearanceDropDown.Options.UseTextOptions = true;
            this.ipeComboBoxEditUsesIPv6.Properties.AppearanceDropDown.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ipeComboBoxEditUsesIPv6.Properties.AutoComplete = false;
            this.ipeComboBoxEditUsesIPv6.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                        new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditUsesIPv6.Properties.Buttons"))))});
            this.ipeComboBoxEditUsesIPv6.Properties.Items.AddRange(new object[] {
            resources.GetString("ipeComboBoxEditUsesIPv6.Properties.Items"),
            resources.GetString("ipeComboBoxEditUsesIPv6.Properties.Items1")});
            this.ipeComboBoxEditUsesIPv6.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ipeComboBoxEditUsesIPv6.StyleController = this.ipeLayout1;
            this.ipeComboBoxEditUsesIPv6.SelectedIndexChanged += new System.EventHandler(this.ipeCheckEditUsesIPv6_SelectedIndexChanged);
            // 
            // ipeButtonAbort
            // 
            resources.ApplyResources(this.ipeButtonAbort, "ipeButtonAbort");
            this.ipeButtonAbort.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.ipeButtonAbort.Name = "ipeButtonAbort";
            this.ipeButtonAbort.StyleController = this.ipeLayout1;
            // 
            // ipeipNumberEditIpAddress
            // 
            resources.ApplyResources(this.ipeipNumberEditIpAddress, "ipeipNumberEditIpAddress");
            this.ipeipNumberEditIpAddress.IP4Number = ((long)(0));
            this.ipeipNumberEditIpAddress.Name = "ipeipNumberEditIpAddress";
            this.ipeipNumberEditIpAddress.StyleController = this.ipeLayout1;
            // 
            // ipeTextEditHostName
            // 
            resources.ApplyResources(this.ipeTextEditHostName, "ipeTextEditHostName");
            this.ipeTextEditHostName.Name = "ipeTextEditHostName";
            this.ipeTextEditHostName.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeTextEditHostName.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ipeTextEditHostName.Properties.AppearanceDisabled.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditHostName.Properties.AppearanceDisabled.ForeColor")));
            this.ipeTextEditHostName.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.ipeTextEditHostName.Properties.AppearanceReadOnly.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditHostName.Properties.AppearanceReadOnly.ForeColor")));
            this.ipeTextEditHostName.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.ipeTextEditHostName.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditHostName.StyleController = this.ipeLayout1;
            // 
            // ipeTextEditPort
            // 
            resources.ApplyResources(this.ipeTextEditPort, "ipeTextEditPort");
            this.ipeTextEditPort.Name = "ipeTextEditPort";
            this.ipeTextEditPort.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeTextEditPort.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ipeTextEditPort.Properties.AppearanceDisabled.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditPort.Properties.AppearanceDisabled.ForeColor")));
            this.ipeTextEditPort.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.ipeTextEditPort.Properties.AppearanceReadOnly.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditPort.Properties.AppearanceReadOnly.ForeColor")));
            this.ipeTextEditPort.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.ipeTextEditPort.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditPort.StyleController = this.ipeLayout1;
            this.ipeTextEditPort.Validating += new System.ComponentModel.CancelEventHandler(this.ipeTextEditPort_Validating);
            this.ipeTextEditPort.EditValueChanged += new System.EventHandler(this.ipeTextEditPort_EditValueChanged);
            // 
            // ipeTextEditVersion
            // 
            resources.ApplyResources(this.ipeTextEditVersion, "ipeTextEditVersion");
            this.ipeTextEditVersion.Name = "ipeTextEditVersion";
            this.ipeTextEditVersion.Properties.Appearance.Options.UseTextOptions = true;
            this.ipeTextEditVersion.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ipeTextEditVersion.Properties.AppearanceDisabled.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditVersion.Properties.AppearanceDisabled.ForeColor")));
            this.ipeTextEditVersion.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.ipeTextEditVersion.Properties.AppearanceReadOnly.ForeColor = ((System.Drawing.Color)(resources.GetObject("ipeTextEditVersion.Properties.AppearanceReadOnly.ForeColor")));
            this.ipeTextEditVersion.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.ipeTextEditVersion.Properties.ReadOnly = true;
            this.ipeTextEditVersion.Properties.ValidateOnEnterKey = true;
            this.ipeTextEditVersion.StyleController = this.ipeLayout1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemVersion,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.emptySpaceItem1,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItemIpAddressType,
            this.layoutControlItemIPv6});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(238, 177);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemVersion
            // 
            this.layoutControlItemVersion.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemVersion.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItemVersion.Control = this.ipeTextEditVersion;
            this.layoutControlItemVersion.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemVersion.Name = "layoutControlItemVersion";
            this.layoutControlItemVersion.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItemVersion.Size = new System.Drawing.Size(238, 24);
            resources.ApplyResources(this.layoutControlItemVersion, "layoutControlItemVersion");
            this.layoutControlItemVersion.TextSize = new System.Drawing.Size(92, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem2.Control = this.ipeipNumberEditIpAddress;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
            this.layoutControlItem2.Size = new System.Drawing.Size(238, 24);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextSize = new System.Drawing.Size(92, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem3.Control = this.ipeTextEditPort;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 96);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
            this.layoutControlItem3.Size = new System.Drawing.Size(238, 24);
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(92, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem4.Control = this.ipeTextEditHostName;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
            this.layoutControlItem4.Size = new System.Drawing.Size(238, 24);
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.TextSize = new System.Drawing.Size(92, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 144);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(55, 33);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.ipeButtonOk;
            this.layoutControlItem5.Location = new System.Drawing.Point(55, 144);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(91, 33);
            this.layoutControlItem5.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.ipeButtonAbort;
            this.layoutControlItem6.Location = new System.Drawing.Point(146, 144);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(92, 33);
            this.layoutControlItem6.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItemIpAddressType
            // 
            this.layoutControlItemIpAddressType.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemIpAddressType.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItemIpAddressType.Control = this.ipeComboBoxEditUsesIPv6;
            this.layoutControlItemIpAddressType.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItemIpAddressType.Name = "layoutControlItemIpAddressType";
            this.layoutControlItemIpAddressType.Size = new System.Drawing.Size(238, 24);
            resources.ApplyResources(this.layoutControlItemIpAddressType, "layoutControlItemIpAddressType");
            this.layoutControlItemIpAddressType.TextSize = new System.Drawing.Size(92, 13);
            // 
            // layoutControlItemIPv6
            // 
            this.layoutControlItemIPv6.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemIPv6.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItemIPv6.Control = this.ipeipNumberEditIPv6;
            this.layoutControlItemIPv6.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItemIPv6.Name = "layoutControlItemIPv6";
            this.layoutControlItemIPv6.Size = new System.Drawing.Size(238, 24);
            resources.ApplyResources(this.layoutControlItemIPv6, "layoutControlItemIPv6");
            this.layoutControlItemIPv6.TextSize = new System.Drawing.Size(92, 13);
            // 
            // XcpOnEthernetTransLayerProps
            // 
            this.AcceptButton = this.ipeButtonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonAbort;
            this.Controls.Add(this.ipeLayout1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XcpOnEthernetTransLayerProps";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditUsesIPv6.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditHostName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTextEditVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIpAddressType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemIPv6)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CALVETIX.Visual.Controls.IPEButton ipeButtonOk;
        private CALVETIX.Visual.Controls.IPETextEdit ipeTextEditVersion;
        private CALVETIX.Visual.Controls.IPETextEdit ipeTextEditPort;
        private CALVETIX.Visual.Controls.IPEIPNumberEdit ipeipNumberEditIpAddress;
        private CALVETIX.Visual.Controls.IPETextEdit ipeTextEditHostName;
        private CALVETIX.Visual.Controls.IPEButton ipeButtonAbort;
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemVersion;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private CALVETIX.Visual.Controls.IPEIPv6NumberEdit ipeipNumberEditIPv6;
        private CALVETIX.Visual.Controls.IPEComboBoxEdit ipeComboBoxEditUsesIPv6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIpAddressType;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemIPv6;
    }
}
