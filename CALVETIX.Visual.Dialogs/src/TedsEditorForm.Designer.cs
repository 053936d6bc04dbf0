namespace CALVETIX.Visual.Dialogs
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;
    using CALVETIX.Visual.Controls;
    using CALVETIX.Visual.Dialogs.Properties;

    partial class TedsEditorForm
    {
        /// <summary>
        /// Gets or sets the required designer variable.
        /// </summary>
        private IContainer components = null;
        private TEDSPropertiesEdit tedsEdit;
        private IPEButton ipeButtonClose;
        private IPEButton ipeButtonWriteTeds;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItemTedsEditor;
        private LayoutControlItem layoutControlItemClose;
        private LayoutControlItem layoutControlItemWriteTeds;
        private EmptySpaceItem emptySpaceItem1;
        private IPEButton ipeButtonReadTedsData;
        private LayoutControlItem layoutControlItemReadTeds;
        private IPEButton ipeButtonWriteFile;
        private IPEButton ipeButtonReadFile;
        private LayoutControlItem layoutControlItemReadFile;
        private LayoutControlItem layoutControlItemWriteFile;
        private IPEButton ipeButtonNew;
        private LayoutControlItem layoutControlItemNew;

        private BarManager barManager;

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TedsEditorForm));
            this.tedsEdit = new CALVETIX.Visual.Dialogs.TEDSPropertiesEdit();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.ipeButtonClose = new CALVETIX.Visual.Controls.IPEButton();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.ipeButtonWriteFile = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonReadFile = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonReadTedsData = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonWriteTeds = new CALVETIX.Visual.Controls.IPEButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemTedsEditor = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemClose = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemWriteTeds = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemReadTeds = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemReadFile = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemWriteFile = new DevExpress.XtraLayout.LayoutControlItem();
            this.ipeButtonNew = new CALVETIX.Visual.Controls.IPEButton();
            this.layoutControlItemNew = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTedsEditor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWriteTeds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemReadTeds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemReadFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWriteFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemNew)).BeginInit();
            this.SuspendLayout();
            // 
            // tedsEdit
            // 
            resources.ApplyResources(this.tedsEdit, "tedsEdit");
            this.tedsEdit.CalibrationWarningDays = 30;
            this.tedsEdit.Editable = true;
            this.tedsEdit.MenuManager = this.barManager;
            this.tedsEdit.Name = "tedsEdit";
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowItemAnimatedHighlighting = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.DockingEnabled = false;
            this.barManager.Form = this;
            this.barManager.MaxItemId = 0;
            this.barManager.UseAltKeyForMenu = false;
            this.barManager.UseF10KeyForMenu = false;
            // 
            // ipeButtonClose
            // 
            this.ipeButtonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.ipeButtonClose, "ipeButtonClose");
            this.ipeButtonClose.Name = "ipeButtonClose";
            this.ipeButtonClose.StyleController = this.layoutControl1;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.ipeButtonNew);
            this.layoutControl1.Controls.Add(this.ipeButtonWriteFile);
            this.layoutControl1.Controls.Add(this.ipeButtonReadFile);
            this.layoutControl1.Controls.Add(this.ipeButtonReadTedsData);
            this.layoutControl1.Controls.Add(this.ipeButtonWriteTeds);
            this.layoutControl1.Controls.Add(this.ipeButtonClose);
            this.layoutControl1.Controls.Add(this.tedsEdit);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1120, 181, 437, 497);
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // ipeButtonWriteFile
            // 
            resources.ApplyResources(this.ipeButtonWriteFile, "ipeButtonWriteFile");
            this.ipeButtonWriteFile.Name = "ipeButtonWriteFile";
            this.ipeButtonWriteFile.StyleController = this.layoutControl1;
            this.ipeButtonWriteFile.Click += new System.EventHandler(this.ipeButtonWriteToFile_Click);
            // 
            // ipeButtonReadFile
            // 
            this.ipeButtonReadFile.AutoWidthInLayoutControl = true;
            resources.ApplyResources(this.ipeButtonReadFile, "ipeButtonReadFile");
            this.ipeButtonReadFile.Name = "ipeButtonReadFile";
            this.ipeButtonReadFile.StyleController = this.layoutControl1;
            this.ipeButtonReadFile.Click += new System.EventHandler(this.ipeButtonReadFile_Click);
            // 
            // ipeButtonReadTedsData
            // 
            this.ipeButtonReadTedsData.AutoWidthInLayoutControl = true;
            resources.ApplyResources(this.ipeButtonReadTedsData, "ipeButtonReadTedsData");
            this.ipeButtonReadTedsData.Name = "ipeButtonReadTedsData";
            this.ipeButtonReadTedsData.StyleController = this.layoutControl1;
            this.ipeButtonReadTedsData.Click += new System.EventHandler(this.ipeButtonReadTedsData_Click);
            // 
            // ipeButtonWriteTeds
            // 
            resources.ApplyResources(this.ipeButtonWriteTeds, "ipeButtonWriteTeds");
            this.ipeButtonWriteTeds.Name = "ipeButtonWriteTeds";
            this.ipeButtonWriteTeds.StyleController = this.layoutControl1;
            this.ipeButtonWriteTeds.Click += new System.EventHandler(this.ipeButtonWriteTeds_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemTedsEditor,
            this.layoutControlItemClose,
            this.layoutControlItemWriteTeds,
            this.emptySpaceItem1,
            this.layoutControlItemReadTeds,
            this.layoutControlItemReadFile,
            this.layoutControlItemWriteFile,
            this.layoutControlItemNew});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(538, 356);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemTedsEditor
            // 
            this.layoutControlItemTedsEditor.Control = this.tedsEdit;
            this.layoutControlItemTedsEditor.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemTedsEditor.Name = "layoutControlItemTedsEditor";
            this.layoutControlItemTedsEditor.Size = new System.Drawing.Size(538, 327);
            this.layoutControlItemTedsEditor.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemTedsEditor.TextVisible = false;
            // 
            // layoutControlItemClose
            // 
            this.layoutControlItemClose.Control = this.ipeButtonClose;
            this.layoutControlItemClose.Location = new System.Drawing.Point(449, 327);
            this.layoutControlItemClose.Name = "layoutControlItemClose";
            this.layoutControlItemClose.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 2, 2);
            this.layoutControlItemClose.Size = new System.Drawing.Size(89, 29);
            this.layoutControlItemClose.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemClose.TextVisible = false;
            // 
            // layoutControlItemWriteTeds
            // 
            this.layoutControlItemWriteTeds.Control = this.ipeButtonWriteTeds;
            this.layoutControlItemWriteTeds.Location = new System.Drawing.Point(357, 327);
            this.layoutControlItemWriteTeds.Name = "layoutControlItemWriteTeds";
            this.layoutControlItemWriteTeds.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemWriteTeds.Size = new System.Drawing.Size(92, 29);
            this.layoutControlItemWriteTeds.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemWriteTeds.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(262, 327);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(10, 29);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemReadTeds
            // 
            this.layoutControlItemReadTeds.Control = this.ipeButtonReadTedsData;
            this.layoutControlItemReadTeds.Location = new System.Drawing.Point(272, 327);
            this.layoutControlItemReadTeds.Name = "layoutControlItemReadTeds";
            this.layoutControlItemReadTeds.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 5, 2, 2);
            this.layoutControlItemReadTeds.Size = new System.Drawing.Size(85, 29);
            this.layoutControlItemReadTeds.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemReadTeds.TextVisible = false;
            // 
            // layoutControlItemReadFile
            // 
            this.layoutControlItemReadFile.Control = this.ipeButtonReadFile;
            this.layoutControlItemReadFile.Location = new System.Drawing.Point(85, 327);
            this.layoutControlItemReadFile.Name = "layoutControlItemReadFile";
            this.layoutControlItemReadFile.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 2, 2);
            this.layoutControlItemReadFile.Size = new System.Drawing.Size(88, 29);
            this.layoutControlItemReadFile.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemReadFile.TextVisible = false;
            // 
            // layoutControlItemWriteFile
            // 
            this.layoutControlItemWriteFile.Control = this.ipeButtonWriteFile;
            this.layoutControlItemWriteFile.Location = new System.Drawing.Point(173, 327);
            this.layoutControlItemWriteFile.Name = "layoutControlItemWriteFile";
            this.layoutControlItemWriteFile.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 2, 2);
            this.layoutControlItemWriteFile.Size = new System.Drawing.Size(89, 29);
            this.layoutControlItemWriteFile.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemWriteFile.TextVisible = false;
            // 
            // ipeButtonNew
            // 
            this.ipeButtonNew.AutoWidthInLayoutControl = true;
            resources.ApplyResources(this.ipeButtonNew, "ipeButtonNew");
            this.ipeButtonNew.Name = "ipeButtonNew";
            this.ipeButtonNew.StyleController = this.layoutControl1;
            this.ipeButtonNew.Click += new System.EventHandler(this.ipeButtonNew_Click);
            // 
            // layoutControlItemNew
            // 
            this.layoutControlItemNew.Control = this.ipeButtonNew;
            this.layoutControlItemNew.Location = new System.Drawing.Point(0, 327);
            this.layoutControlItemNew.Name = "layoutControlItemNew";
            this.layoutControlItemNew.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 5, 2, 2);
            this.layoutControlItemNew.Size = new System.Drawing.Size(85, 29);
            this.layoutControlItemNew.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemNew.TextVisible = false;
            // 
            // TedsEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonClose;
            this.Controls.Add(this.layoutControl1);
            this.MaximizeBox = false;
            this.Name = "TedsEditorForm";
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTedsEditor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWriteTeds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemReadTeds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemReadFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWriteFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemNew)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
