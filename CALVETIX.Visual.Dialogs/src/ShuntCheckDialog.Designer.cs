namespace CALVETIX.Visual.Dialogs {
    partial class ShuntCheckDialog {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShuntCheckDialog));
            this.repositoryItemComboBoxGroupName = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ipeImageCollectionShuntCheck = new CALVETIX.Visual.Controls.IPEImageCollection(this.components);
            this.ipeToolTipControllerShuntCheck = new CALVETIX.Visual.Controls.IPEToolTipController(this.components);
            this.barManagerShuntCheck = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.ipeButtonStart = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonSave = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonClose = new CALVETIX.Visual.Controls.IPEButton();
            this.ipePopupMenuShuntCheck = new CALVETIX.Visual.Controls.IPEPopupMenu(this.components);
            this.shuntCheck = new DevExpress.XtraBars.BarButtonItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.ipeGridView1 = new CALVETIX.Visual.Controls.IPEGridView();
            this.shuntCheckControl = new CALVETIX.Visual.Dialogs.ShuntCheckControl();
            this.ipeComboBoxEditShuntcheckMode = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemComboBox = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonStart = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonExport = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonClose = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxGroupName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeImageCollectionShuntCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerShuntCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipePopupMenuShuntCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditShuntcheckMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonClose)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemComboBoxGroupName
            // 
            resources.ApplyResources(this.repositoryItemComboBoxGroupName, "repositoryItemComboBoxGroupName");
            this.repositoryItemComboBoxGroupName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxGroupName.Buttons"))))});
            this.repositoryItemComboBoxGroupName.Name = "repositoryItemComboBoxGroupName";
            this.repositoryItemComboBoxGroupName.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // ipeImageCollectionShuntCheck
            // 
            this.ipeImageCollectionShuntCheck.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ipeImageCollectionShuntCheck.ImageStream")));
            this.ipeImageCollectionShuntCheck.Images.SetKeyName(0, "SystemStatusError16.png");
            this.ipeImageCollectionShuntCheck.Images.SetKeyName(1, "SystemStatusOk16.png");
            this.ipeImageCollectionShuntCheck.Images.SetKeyName(2, "SystemStatusWarning16.png");
            this.ipeImageCollectionShuntCheck.Images.SetKeyName(3, "SignalSource16.png");
            // 
            // barManagerShuntCheck
            // 
            this.barManagerShuntCheck.DockControls.Add(this.barDockControlTop);
            this.barManagerShuntCheck.DockControls.Add(this.barDockControlBottom);
            this.barManagerShuntCheck.DockControls.Add(this.barDockControlLeft);
            this.barManagerShuntCheck.DockControls.Add(this.barDockControlRight);
            this.barManagerShuntCheck.Form = this;
            this.barManagerShuntCheck.Images = this.ipeImageCollectionShuntCheck;
            this.barManagerShuntCheck.MaxItemId = 6;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // ipeButtonStart
            // 
            resources.ApplyResources(this.ipeButtonStart, "ipeButtonStart");
            this.ipeButtonStart.Name = "ipeButtonStart";
            this.ipeButtonStart.StyleController = this.ipeLayout1;
            this.ipeButtonStart.Click += new System.EventHandler(this.ipeButtonStart_Click);
            // 
            // ipeButtonSave
            // 
            resources.ApplyResources(this.ipeButtonSave, "ipeButtonSave");
            this.ipeButtonSave.Name = "ipeButtonSave";
            this.ipeButtonSave.StyleController = this.ipeLayout1;
            this.ipeButtonSave.Click += new System.EventHandler(this.ipeButtonSave_Click);
            // 
            // ipeButtonClose
            // 
            resources.ApplyResources(this.ipeButtonClose, "ipeButtonClose");
            this.ipeButtonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ipeButtonClose.Name = "ipeButtonClose";
            this.ipeButtonClose.StyleController = this.ipeLayout1;
            this.ipeButtonClose.Click += new System.EventHandler(this.ipeButtonClose_Click);
            // 
            // ipePopupMenuShuntCheck
            // 
            this.ipePopupMenuShuntCheck.Manager = this.barManagerShuntCheck;
            this.ipePopupMenuShuntCheck.Name = "ipePopupMenuShuntCheck";
            // 
            // shuntCheck
            // 
            resources.ApplyResources(this.shuntCheck, "shuntCheck");
            this.shuntCheck.Id = 0;
            this.shuntCheck.Name = "shuntCheck";
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.OptionsItemText.TextToControlDistance = 5;
            this.layoutControlGroup2.Size = new System.Drawing.Size(374, 290);
            // 
            // ipeGridView1
            // 
            this.ipeGridView1.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridView1.GridControl = null;
            this.ipeGridView1.Name = "ipeGridView1";
            //
            // shuntCheckControl
            //
            resources.ApplyResources(this.shuntCheckControl, "shuntCheckControl");
            this.shuntCheckControl.HelpFilesPath = null;
            this.shuntCheckControl.Name = "shuntCheckControl";
            // 
            // ipeComboBoxEditShuntcheckMode
            // 
            resources.ApplyResources(this.ipeComboBoxEditShuntcheckMode, "ipeComboBoxEditShuntcheckMode");
            this.ipeComboBoxEditShuntcheckMode.Name = "ipeComboBoxEditShuntcheckMode";
            this.ipeComboBoxEditShuntcheckMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditShuntcheckMode.Properties.Buttons"))))});
            this.ipeComboBoxEditShuntcheckMode.Properties.Items.AddRange(new object[] {
            resources.GetString("ipeComboBoxEditShuntcheckMode.Properties.Items"),
            resources.GetString("ipeComboBoxEditShuntcheckMode.Properties.Items1")});
            this.ipeComboBoxEditShuntcheckMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ipeComboBoxEditShuntcheckMode.StyleController = this.ipeLayout1;
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.AllowCustomization = false;
            this.ipeLayout1.Controls.Add(this.shuntCheckControl);
            this.ipeLayout1.Controls.Add(this.ipeButtonClose);
            this.ipeLayout1.Controls.Add(this.ipeComboBoxEditShuntcheckMode);
            this.ipeLayout1.Controls.Add(this.ipeButtonSave);
            this.ipeLayout1.Controls.Add(this.ipeButtonStart);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-743, 189, 378, 608);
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
            this.layoutControlItemComboBox,
            this.layoutControlItemButtonStart,
            this.layoutControlItemButtonExport,
            this.layoutControlItemButtonClose});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(771, 576);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.shuntCheckControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(771, 541);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItemComboBox
            // 
            this.layoutControlItemComboBox.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemComboBox.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemComboBox.Control = this.ipeComboBoxEditShuntcheckMode;
            this.layoutControlItemComboBox.Location = new System.Drawing.Point(0, 541);
            this.layoutControlItemComboBox.Name = "layoutControlItemComboBox";
            this.layoutControlItemComboBox.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItemComboBox.Size = new System.Drawing.Size(507, 35);
            resources.ApplyResources(this.layoutControlItemComboBox, "layoutControlItemComboBox");
            this.layoutControlItemComboBox.TextSize = new System.Drawing.Size(47, 13);
            // 
            // layoutControlItemButtonStart
            // 
            this.layoutControlItemButtonStart.Control = this.ipeButtonStart;
            this.layoutControlItemButtonStart.Location = new System.Drawing.Point(507, 541);
            this.layoutControlItemButtonStart.Name = "layoutControlItemButtonStart";
            this.layoutControlItemButtonStart.Size = new System.Drawing.Size(91, 35);
            this.layoutControlItemButtonStart.Spacing = new DevExpress.XtraLayout.Utils.Padding(6, 3, 6, 0);
            this.layoutControlItemButtonStart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonStart.TextVisible = false;
            // 
            // layoutControlItemButtonExport
            // 
            this.layoutControlItemButtonExport.Control = this.ipeButtonSave;
            this.layoutControlItemButtonExport.Location = new System.Drawing.Point(598, 541);
            this.layoutControlItemButtonExport.Name = "layoutControlItemButtonExport";
            this.layoutControlItemButtonExport.Size = new System.Drawing.Size(88, 35);
            this.layoutControlItemButtonExport.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 3, 6, 0);
            this.layoutControlItemButtonExport.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonExport.TextVisible = false;
            // 
            // layoutControlItemButtonClose
            // 
            this.layoutControlItemButtonClose.Control = this.ipeButtonClose;
            this.layoutControlItemButtonClose.Location = new System.Drawing.Point(686, 541);
            this.layoutControlItemButtonClose.Name = "layoutControlItemButtonClose";
            this.layoutControlItemButtonClose.Size = new System.Drawing.Size(85, 35);
            this.layoutControlItemButtonClose.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            this.layoutControlItemButtonClose.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonClose.TextVisible = false;
            // 
            // ShuntCheckDialog
            // 
            this.AcceptButton = this.ipeButtonClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonClose;
            this.Controls.Add(this.ipeLayout1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShuntCheckDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShuntCheckDialog_FormClosing);
            this.Load += new System.EventHandler(this.ShuntCheckDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxGroupName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeImageCollectionShuntCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerShuntCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipePopupMenuShuntCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditShuntcheckMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonClose)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        
        private Controls.IPEButton ipeButtonStart;
        private Controls.IPEButton ipeButtonSave;
        private Controls.IPEButton ipeButtonClose;
        private Controls.IPEPopupMenu ipePopupMenuShuntCheck;
        private DevExpress.XtraBars.BarManager barManagerShuntCheck;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem shuntCheck;
        private Controls.IPEImageCollection ipeImageCollectionShuntCheck; 
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxGroupName;
        private Controls.IPEGridView ipeGridView1;
        private Controls.IPEToolTipController ipeToolTipControllerShuntCheck;
        private ShuntCheckControl shuntCheckControl;
        private Controls.IPEComboBoxEdit ipeComboBoxEditShuntcheckMode;
        private Controls.IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemComboBox;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonStart;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonClose;
    }
}
