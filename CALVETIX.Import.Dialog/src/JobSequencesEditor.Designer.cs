namespace CALVETIX.Import.Dialog
{
    partial class JobSequencesEditor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobSequencesEditor));
            this.ipeGridJobSequences = new CALVETIX.Visual.Controls.IPEGrid();
            this.ipeGridViewJobSequences = new CALVETIX.Visual.Controls.IPEGridView();
            this.ipeGridColumnSequenceName = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnComment = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeButtonAddJobSequence = new CALVETIX.Visual.Controls.IPEButton();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridJobSequences)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewJobSequences)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeGridJobSequences
            // 
            resources.ApplyResources(this.ipeGridJobSequences, "ipeGridJobSequences");
            this.ipeGridJobSequences.Cursor = System.Windows.Forms.Cursors.Default;
            this.ipeGridJobSequences.MainView = this.ipeGridViewJobSequences;
            this.ipeGridJobSequences.Name = "ipeGridJobSequences";
            this.ipeGridJobSequences.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewJobSequences});
            // 
            // ipeGridViewJobSequences
            // 
            this.ipeGridViewJobSequences.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ipeGridColumnSequenceName,
            this.ipeGridColumnComment});
            this.ipeGridViewJobSequences.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridViewJobSequences.GridControl = this.ipeGridJobSequences;
            this.ipeGridViewJobSequences.Name = "ipeGridViewJobSequences";
            this.ipeGridViewJobSequences.OptionsBehavior.FocusLeaveOnTab = true;
            this.ipeGridViewJobSequences.OptionsBehavior.SortValuesRecognizingNumbers = true;
            this.ipeGridViewJobSequences.OptionsSelection.UseIndicatorForSelection = true;
            this.ipeGridViewJobSequences.OptionsView.ShowAutoFilterRow = true;
            this.ipeGridViewJobSequences.OptionsView.ShowIndicator = true;
            this.ipeGridViewJobSequences.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.Default;
            this.ipeGridViewJobSequences.OptionsView.ShowViewCaption = true;
            resources.ApplyResources(this.ipeGridViewJobSequences, "ipeGridViewJobSequences");
            this.ipeGridViewJobSequences.DeleteSelection += new System.EventHandler(this.ipeGridViewJobSequences_DeleteSelection);
            this.ipeGridViewJobSequences.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.ipeGridViewJobSequences_PopupMenuShowing);
            this.ipeGridViewJobSequences.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.ipeGridViewJobSequences_FocusedRowChanged);
            this.ipeGridViewJobSequences.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeGridViewJobSequences_ValidatingEditor);
            // 
            // ipeGridColumnSequenceName
            // 
            resources.ApplyResources(this.ipeGridColumnSequenceName, "ipeGridColumnSequenceName");
            this.ipeGridColumnSequenceName.FieldName = "Name";
            this.ipeGridColumnSequenceName.Name = "ipeGridColumnSequenceName";
            this.ipeGridColumnSequenceName.OptionsColumn.AllowShowHide = false;
            this.ipeGridColumnSequenceName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnComment
            // 
            resources.ApplyResources(this.ipeGridColumnComment, "ipeGridColumnComment");
            this.ipeGridColumnComment.FieldName = "Comment";
            this.ipeGridColumnComment.Name = "ipeGridColumnComment";
            // 
            // ipeButtonAddJobSequence
            // 
            resources.ApplyResources(this.ipeButtonAddJobSequence, "ipeButtonAddJobSequence");
            this.ipeButtonAddJobSequence.Name = "ipeButtonAddJobSequence";
            this.ipeButtonAddJobSequence.Click += new System.EventHandler(this.ipeButtonAddJobSequence_Click);
            // 
            // JobSequencesEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeGridJobSequences);
            this.Controls.Add(this.ipeButtonAddJobSequence);
            this.Name = "JobSequencesEditor";
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridJobSequences)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewJobSequences)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private CALVETIX.Visual.Controls.IPEGrid ipeGridJobSequences;
        private CALVETIX.Visual.Controls.IPEGridView ipeGridViewJobSequences;
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnSequenceName;
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnComment;
        private CALVETIX.Visual.Controls.IPEButton ipeButtonAddJobSequence;
    }
}
