namespace CALVETIX.Import.Dialog
{
    partial class FormFlexRayControllerSelection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFlexRayControllerSelection));
            this.ipeListBoxAvailableEcus = new DevExpress.XtraEditors.ListBoxControl();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonOK = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.ipeMemoEdit1 = new CALVETIX.Visual.Controls.IPEMemoEdit();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeListBoxAvailableEcus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeMemoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeListBoxAvailableEcus
            // 
            resources.ApplyResources(this.ipeListBoxAvailableEcus, "ipeListBoxAvailableEcus");
            this.ipeListBoxAvailableEcus.Name = "ipeListBoxAvailableEcus";
            this.ipeListBoxAvailableEcus.StyleController = this.ipeLayout1;
            this.ipeListBoxAvailableEcus.DoubleClick += new System.EventHandler(this.ipeListBoxAvailableEcus_DoubleClick);
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.AllowCustomization = false;
            this.ipeLayout1.Controls.Add(this.ipeMemoEdit1);
            this.ipeLayout1.Controls.Add(this.simpleButtonCancel);
            this.ipeLayout1.Controls.Add(this.simpleButtonOK);
            this.ipeLayout1.Controls.Add(this.ipeListBoxAvailableEcus);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1109, 206, 488, 350);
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
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.simpleButtonCancel, "simpleButtonCancel");
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.StyleController = this.ipeLayout1;
            // 
            // simpleButtonOK
            // 
            this.simpleButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.simpleButtonOK, "simpleButtonOK");
            this.simpleButtonOK.Name = "simpleButtonOK";
            this.simpleButtonOK.StyleController = this.ipeLayout1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItemButtonCancel,
            this.layoutControlItemButtonOk,
            this.emptySpaceItem1,
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(278, 256);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeListBoxAvailableEcus;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 37);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(278, 187);
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Default;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItemButtonCancel
            // 
            this.layoutControlItemButtonCancel.Control = this.simpleButtonCancel;
            this.layoutControlItemButtonCancel.Location = new System.Drawing.Point(101, 224);
            this.layoutControlItemButtonCancel.Name = "layoutControlItemButtonCancel";
            this.layoutControlItemButtonCancel.Size = new System.Drawing.Size(88, 32);
            this.layoutControlItemButtonCancel.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItemButtonCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonCancel.TextVisible = false;
            // 
            // layoutControlItemButtonOk
            // 
            this.layoutControlItemButtonOk.Control = this.simpleButtonOK;
            this.layoutControlItemButtonOk.Location = new System.Drawing.Point(189, 224);
            this.layoutControlItemButtonOk.Name = "layoutControlItemButtonOk";
            this.layoutControlItemButtonOk.Size = new System.Drawing.Size(89, 32);
            this.layoutControlItemButtonOk.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItemButtonOk.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonOk.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 224);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(101, 32);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ipeMemoEdit1
            // 
            resources.ApplyResources(this.ipeMemoEdit1, "ipeMemoEdit1");
            this.ipeMemoEdit1.Name = "ipeMemoEdit1";
            this.ipeMemoEdit1.Properties.ReadOnly = true;
            this.ipeMemoEdit1.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ipeMemoEdit1.StyleController = this.ipeLayout1;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ipeMemoEdit1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(278, 37);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // FormFlexRayControllerSelection
            // 
            this.AcceptButton = this.simpleButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonCancel;
            this.Controls.Add(this.ipeLayout1);
            this.Name = "FormFlexRayControllerSelection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormFlexRayControllerSelection_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ipeListBoxAvailableEcus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeMemoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.ListBoxControl ipeListBoxAvailableEcus;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOK;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonOk;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private CALVETIX.Visual.Controls.IPEMemoEdit ipeMemoEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    }
}
