using System;

namespace CALVETIX.Visual.Dialogs
{
    partial class BinDecHexOctValueEditForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BinDecHexOctValueEditForm));
            this.ipeButtonOk = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeDefaultLookAndFeel = new CALVETIX.Visual.Controls.RALVAZADefaultLookAndFeel();
            this.ipeBinDecHexOctEdit = new CALVETIX.Visual.Controls.IPEBinDecHexOctEdit();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeButtonOk
            // 
            resources.ApplyResources(this.ipeButtonOk, "ipeButtonOk");
            this.ipeButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ipeButtonOk.Name = "ipeButtonOk";
            this.ipeButtonOk.StyleController = this.ipeLayout1;
            // 
            // ipeButtonCancel
            // 
            resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
            this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ipeButtonCancel.Name = "ipeButtonCancel";
            this.ipeButtonCancel.StyleController = this.ipeLayout1;
            // 
            // ipeBinDecHexOctEdit
            // 
            resources.ApplyResources(this.ipeBinDecHexOctEdit, "ipeBinDecHexOctEdit");
            this.ipeBinDecHexOctEdit.Name = "ipeBinDecHexOctEdit";
            this.ipeBinDecHexOctEdit.StyleController = this.ipeLayout1;
            this.ipeBinDecHexOctEdit.Value = ((ulong)(0ul));
            this.ipeBinDecHexOctEdit.Validating += new System.ComponentModel.CancelEventHandler(this.IpeBinDecHexOctEdit_Validating);
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.AllowCustomization = false;
            this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
            this.ipeLayout1.Controls.Add(this.ipeBinDecHexOctEdit);
            this.ipeLayout1.Controls.Add(this.ipeButtonOk);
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
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemLabel,
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(478, 59);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemLabel
            // 
            this.layoutControlItemLabel.Control = this.ipeBinDecHexOctEdit;
            this.layoutControlItemLabel.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemLabel.Name = "layoutControlItemLabel";
            this.layoutControlItemLabel.Size = new System.Drawing.Size(478, 24);
            this.layoutControlItemLabel.TextSize = new System.Drawing.Size(112, 13);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ipeButtonOk;
            this.layoutControlItem1.Location = new System.Drawing.Point(308, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(85, 35);
            this.layoutControlItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeButtonCancel;
            this.layoutControlItem2.Location = new System.Drawing.Point(393, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(85, 35);
            this.layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(308, 35);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // BinDecHexOctValueEditForm
            // 
            this.AcceptButton = this.ipeButtonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonCancel;
            this.Controls.Add(this.ipeLayout1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BinDecHexOctValueEditForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.BinDecHexOctValueEditForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private CALVETIX.Visual.Controls.IPEButton ipeButtonOk;
        private CALVETIX.Visual.Controls.IPEButton ipeButtonCancel;
        private CALVETIX.Visual.Controls.RALVAZADefaultLookAndFeel ipeDefaultLookAndFeel;
        private CALVETIX.Visual.Controls.IPEBinDecHexOctEdit ipeBinDecHexOctEdit;
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
