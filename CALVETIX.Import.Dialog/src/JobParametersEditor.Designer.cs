namespace CALVETIX.Import.Dialog
{
    partial class JobParametersEditor
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobParametersEditor));
            this.ipeGridRequestParameter = new CALVETIX.Visual.Controls.IPEGrid();
            this.ipeGridViewRequestParameter = new CALVETIX.Visual.Controls.IPEGridView();
            this.ipeGridColumnRequestPropertyName = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnRequestPropertyValue = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnRequestPropertyBytePosition = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnRequestPropertyBitCount = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnRequestPropertyComment = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.repositoryItemMemoEditRequestParameterComment = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridRequestParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewRequestParameter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEditRequestParameterComment)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeGridRequestParameter
            // 
            this.ipeGridRequestParameter.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.ipeGridRequestParameter, "ipeGridRequestParameter");
            this.ipeGridRequestParameter.MainView = this.ipeGridViewRequestParameter;
            this.ipeGridRequestParameter.Name = "ipeGridRequestParameter";
            this.ipeGridRequestParameter.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEditRequestParameterComment});
            this.ipeGridRequestParameter.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewRequestParameter});
            // 
            // ipeGridViewRequestParameter
            // 
            this.ipeGridViewRequestParameter.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ipeGridColumnRequestPropertyName,
            this.ipeGridColumnRequestPropertyValue,
            this.ipeGridColumnRequestPropertyBytePosition,
            this.ipeGridColumnRequestPropertyBitCount,
            this.ipeGridColumnRequestPropertyComment});
            this.ipeGridViewRequestParameter.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridViewRequestParameter.GridControl = this.ipeGridRequestParameter;
            this.ipeGridViewRequestParameter.Name = "ipeGridViewRequestParameter";
            this.ipeGridViewRequestParameter.OptionsBehavior.FocusLeaveOnTab = true;
            this.ipeGridViewRequestParameter.OptionsCustomization.AllowSort = false;
            this.ipeGridViewRequestParameter.OptionsView.RowAutoHeight = true;
            this.ipeGridViewRequestParameter.OptionsView.RowAutoHeightMax = 60;
            this.ipeGridViewRequestParameter.OptionsView.ShowAutoFilterRow = true;
            this.ipeGridViewRequestParameter.OptionsView.ShowIndicator = true;
            this.ipeGridViewRequestParameter.OptionsView.ShowViewCaption = true;
            resources.ApplyResources(this.ipeGridViewRequestParameter, "ipeGridViewRequestParameter");
            this.ipeGridViewRequestParameter.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.ipeGridViewRequestParameter_CustomDrawCell);
            this.ipeGridViewRequestParameter.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ipeGridViewRequestParameter_CustomRowCellEdit);
            this.ipeGridViewRequestParameter.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeGridViewRequestParameter_ValidatingEditor);
            // 
            // ipeGridColumnRequestPropertyName
            // 
            resources.ApplyResources(this.ipeGridColumnRequestPropertyName, "ipeGridColumnRequestPropertyName");
            this.ipeGridColumnRequestPropertyName.FieldName = "Name";
            this.ipeGridColumnRequestPropertyName.MinWidth = 50;
            this.ipeGridColumnRequestPropertyName.Name = "ipeGridColumnRequestPropertyName";
            this.ipeGridColumnRequestPropertyName.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnRequestPropertyName.OptionsColumn.AllowMove = false;
            this.ipeGridColumnRequestPropertyName.OptionsColumn.ReadOnly = true;
            // 
            // ipeGridColumnRequestPropertyValue
            // 
            resources.ApplyResources(this.ipeGridColumnRequestPropertyValue, "ipeGridColumnRequestPropertyValue");
            this.ipeGridColumnRequestPropertyValue.FieldName = "ValueString";
            this.ipeGridColumnRequestPropertyValue.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.ipeGridColumnRequestPropertyValue.Name = "ipeGridColumnRequestPropertyValue";
            // 
            // ipeGridColumnRequestPropertyBytePosition
            // 
            resources.ApplyResources(this.ipeGridColumnRequestPropertyBytePosition, "ipeGridColumnRequestPropertyBytePosition");
            this.ipeGridColumnRequestPropertyBytePosition.FieldName = "OffsetInByteStreamLong";
            this.ipeGridColumnRequestPropertyBytePosition.Name = "ipeGridColumnRequestPropertyBytePosition";
            this.ipeGridColumnRequestPropertyBytePosition.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnRequestPropertyBytePosition.OptionsColumn.ReadOnly = true;
            // 
            // ipeGridColumnRequestPropertyBitCount
            // 
            resources.ApplyResources(this.ipeGridColumnRequestPropertyBitCount, "ipeGridColumnRequestPropertyBitCount");
            this.ipeGridColumnRequestPropertyBitCount.FieldName = "LengthInByteStreamLong";
            this.ipeGridColumnRequestPropertyBitCount.Name = "ipeGridColumnRequestPropertyBitCount";
            this.ipeGridColumnRequestPropertyBitCount.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnRequestPropertyBitCount.OptionsColumn.ReadOnly = true;
            // 
            // ipeGridColumnRequestPropertyComment
            // 
            resources.ApplyResources(this.ipeGridColumnRequestPropertyComment, "ipeGridColumnRequestPropertyComment");
            this.ipeGridColumnRequestPropertyComment.ColumnEdit = this.repositoryItemMemoEditRequestParameterComment;
            this.ipeGridColumnRequestPropertyComment.FieldName = "Comment";
            this.ipeGridColumnRequestPropertyComment.Name = "ipeGridColumnRequestPropertyComment";
            this.ipeGridColumnRequestPropertyComment.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemMemoEditRequestParameterComment
            // 
            this.repositoryItemMemoEditRequestParameterComment.Name = "repositoryItemMemoEditRequestParameterComment";
            // 
            // JobParametersEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeGridRequestParameter);
            this.MinimumSize = new System.Drawing.Size(70, 100);
            this.Name = "JobParametersEditor";
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridRequestParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewRequestParameter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEditRequestParameterComment)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CALVETIX.Visual.Controls.IPEGrid ipeGridRequestParameter;
        private CALVETIX.Visual.Controls.IPEGridView ipeGridViewRequestParameter;
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnRequestPropertyName;
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnRequestPropertyValue;
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnRequestPropertyBytePosition;
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnRequestPropertyBitCount;
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnRequestPropertyComment;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEditRequestParameterComment;
    }
}
