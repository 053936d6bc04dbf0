namespace CALVETIX.Visual.Controls
{
    partial class RALVAZAProgressControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RALVAZAProgressControl));
            this.pbMarquee = new DevExpress.XtraEditors.MarqueeProgressBarControl();
            this.pbPercentage = new DevExpress.XtraEditors.ProgressBarControl();
            this.btnAbort = new IPEButton();
            ((System.ComponentModel.ISupportInitialize)(this.pbMarquee.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPercentage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pbMarquee
            // 
            resources.ApplyResources(this.pbMarquee, "pbMarquee");
            this.pbMarquee.Name = "pbMarquee";
            this.pbMarquee.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.pbMarquee.Properties.ShowTitle = true;
            // 
            // pbPercentage
            // 
            resources.ApplyResources(this.pbPercentage, "pbPercentage");
            this.pbPercentage.Name = "pbPercentage";
            this.pbPercentage.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.pbPercentage.Properties.DisplayFormat.FormatString = "{0}% Text";
            this.pbPercentage.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.pbPercentage.Properties.ShowTitle = true;
            this.pbPercentage.ShowProgressInTaskBar = true;
            // 
            // btnAbort
            // 
            resources.ApplyResources(this.btnAbort, "btnAbort");
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // RALVAZAProgressControl
            // 
            this.Controls.Add(this.btnAbort);
            this.Controls.Add(this.pbMarquee);
            this.Controls.Add(this.pbPercentage);
            this.DoubleBuffered = true;
            resources.ApplyResources(this, "$this");
            this.Name = "RALVAZAProgressControl";
            ((System.ComponentModel.ISupportInitialize)(this.pbMarquee.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPercentage.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private IPEButton btnAbort;
        private DevExpress.XtraEditors.ProgressBarControl pbPercentage;
        private DevExpress.XtraEditors.MarqueeProgressBarControl pbMarquee;
    }
}
