namespace CALVETIX.Visual.Dialogs
{
    partial class SensorProperties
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorProperties));
            this.ipeTabSensorProperties = new CALVETIX.Visual.Controls.IPETab();
            this.xtraTabPageSensorProperties = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPageSensorSpecific = new DevExpress.XtraTab.XtraTabPage();
            this.ipeVGridSpecificSensorProperties = new CALVETIX.Visual.Controls.IPEVGrid();
            ((System.ComponentModel.ISupportInitialize)(this.ipeTabSensorProperties)).BeginInit();
            this.ipeTabSensorProperties.SuspendLayout();
            this.xtraTabPageSensorSpecific.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeVGridSpecificSensorProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeTabSensorProperties
            // 
            this.ipeTabSensorProperties.Controls.Add(this.xtraTabPageSensorProperties);
            this.ipeTabSensorProperties.Controls.Add(this.xtraTabPageSensorSpecific);
            resources.ApplyResources(this.ipeTabSensorProperties, "ipeTabSensorProperties");
            this.ipeTabSensorProperties.Name = "ipeTabSensorProperties";
            this.ipeTabSensorProperties.SelectedTabPage = this.xtraTabPageSensorProperties;
            this.ipeTabSensorProperties.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPageSensorProperties,
            this.xtraTabPageSensorSpecific});
            // 
            // xtraTabPageSensorProperties
            // 
            this.xtraTabPageSensorProperties.Name = "xtraTabPageSensorProperties";
            resources.ApplyResources(this.xtraTabPageSensorProperties, "xtraTabPageSensorProperties");
            // 
            // xtraTabPageSensorSpecific
            // 
            this.xtraTabPageSensorSpecific.Controls.Add(this.ipeVGridSpecificSensorProperties);
            this.xtraTabPageSensorSpecific.Name = "xtraTabPageSensorSpecific";
            this.xtraTabPageSensorSpecific.PageVisible = false;
            resources.ApplyResources(this.xtraTabPageSensorSpecific, "xtraTabPageSensorSpecific");
            // 
            // ipeVGridSpecificSensorProperties
            // 
            this.ipeVGridSpecificSensorProperties.Appearance.RowHeaderPanel.Options.UseTextOptions = true;
            this.ipeVGridSpecificSensorProperties.Appearance.RowHeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.ipeVGridSpecificSensorProperties, "ipeVGridSpecificSensorProperties");
            this.ipeVGridSpecificSensorProperties.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeVGridSpecificSensorProperties.Name = "ipeVGridSpecificSensorProperties";
            this.ipeVGridSpecificSensorProperties.OptionsBehavior.Editable = false;
            this.ipeVGridSpecificSensorProperties.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.ipeVGridSpecificSensorProperties_CellValueChanged);
            this.ipeVGridSpecificSensorProperties.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeVGridSpecificSensorProperties_ValidatingEditor);
            // 
            // SensorProperties
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeTabSensorProperties);
            this.Name = "SensorProperties";
            this.Load += new System.EventHandler(this.SensorProperties_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ipeTabSensorProperties)).EndInit();
            this.ipeTabSensorProperties.ResumeLayout(false);
            this.xtraTabPageSensorSpecific.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeVGridSpecificSensorProperties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraTab.XtraTabPage xtraTabPageSensorProperties;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSensorSpecific;
        private CALVETIX.Visual.Controls.IPEVGrid ipeVGridSpecificSensorProperties;
        private CALVETIX.Visual.Controls.IPETab ipeTabSensorProperties;
    }
}
