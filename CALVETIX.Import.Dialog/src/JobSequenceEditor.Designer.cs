namespace CALVETIX.Import.Dialog
{
	partial class JobSequenceEditor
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JobSequenceEditor));
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			this.ipeGridServices = new CALVETIX.Visual.Controls.IPEGrid();
			this.ipeGridViewServices = new CALVETIX.Visual.Controls.IPEGridView();
			this.ipeGridColumnSequenceName = new CALVETIX.Visual.Controls.IPEGridColumn();
			this.ipeGridColumnServiceId = new CALVETIX.Visual.Controls.IPEGridColumn();
			this.ipeRepositoryItemBinDecHexOctEdit1 = new CALVETIX.Visual.Controls.IPERepositoryItemBinDecHexOctEdit();
			this.ipeGridColumnSidName = new CALVETIX.Visual.Controls.IPEGridColumn();
			this.ipeGridColumnJobMode = new CALVETIX.Visual.Controls.IPEGridColumn();
			this.ipeGridColumnReqeustRate = new CALVETIX.Visual.Controls.IPEGridColumn();
			this.ipeGridColumnComment = new CALVETIX.Visual.Controls.IPEGridColumn();
			this.repositoryItemMemoEditServiceComment = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridServices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridViewServices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeRepositoryItemBinDecHexOctEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEditServiceComment)).BeginInit();
			this.SuspendLayout();
			// 
			// ipeGridServices
			// 
			this.ipeGridServices.AllowDrop = true;
			this.ipeGridServices.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.ipeGridServices, "ipeGridServices");
			this.ipeGridServices.MainView = this.ipeGridViewServices;
			this.ipeGridServices.Name = "ipeGridServices";
			this.ipeGridServices.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEditServiceComment,
            this.ipeRepositoryItemBinDecHexOctEdit1});
			this.ipeGridServices.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewServices});
			this.ipeGridServices.DragDrop += new System.Windows.Forms.DragEventHandler(this.ipeGridServices_DragDrop);
			this.ipeGridServices.DragEnter += new System.Windows.Forms.DragEventHandler(this.ipeGridServices_DragEnter);
			this.ipeGridServices.DragOver += new System.Windows.Forms.DragEventHandler(this.ipeGridServices_DragOver);
			// 
			// ipeGridViewServices
			// 
			this.ipeGridViewServices.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ipeGridColumnSequenceName,
            this.ipeGridColumnServiceId,
            this.ipeGridColumnSidName,
            this.ipeGridColumnJobMode,
            this.ipeGridColumnReqeustRate,
            this.ipeGridColumnComment});
			this.ipeGridViewServices.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
			this.ipeGridViewServices.GridControl = this.ipeGridServices;
			this.ipeGridViewServices.Name = "ipeGridViewServices";
			this.ipeGridViewServices.OptionsBehavior.FocusLeaveOnTab = true;
			this.ipeGridViewServices.OptionsCustomization.AllowSort = false;
			this.ipeGridViewServices.OptionsView.RowAutoHeight = true;
			this.ipeGridViewServices.OptionsView.RowAutoHeightMax = 60;
			this.ipeGridViewServices.OptionsView.ShowAutoFilterRow = true;
			this.ipeGridViewServices.OptionsView.ShowIndicator = true;
			this.ipeGridViewServices.OptionsView.ShowViewCaption = true;
			resources.ApplyResources(this.ipeGridViewServices, "ipeGridViewServices");
			this.ipeGridViewServices.DeleteSelection += new System.EventHandler(this.ipeGridViewServices_DeleteSelection);
			this.ipeGridViewServices.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ipeGridViewServices_CustomRowCellEdit);
			this.ipeGridViewServices.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.ipeGridViewServices_PopupMenuShowing);
			this.ipeGridViewServices.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.ipeGridViewServices_ShowingEditor);
			this.ipeGridViewServices.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.ipeGridViewServices_FocusedRowChanged);
			this.ipeGridViewServices.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ipeGridViewServices_CellValueChanged);
			this.ipeGridViewServices.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeGridViewServices_ValidatingEditor);
			// 
			// ipeGridColumnSequenceName
			// 
			resources.ApplyResources(this.ipeGridColumnSequenceName, "ipeGridColumnSequenceName");
			this.ipeGridColumnSequenceName.FieldName = "Name";
			this.ipeGridColumnSequenceName.Name = "ipeGridColumnSequenceName";
			this.ipeGridColumnSequenceName.OptionsColumn.AllowEdit = false;
			this.ipeGridColumnSequenceName.OptionsColumn.AllowShowHide = false;
			this.ipeGridColumnSequenceName.OptionsColumn.ReadOnly = true;
			// 
			// ipeGridColumnServiceId
			// 
			resources.ApplyResources(this.ipeGridColumnServiceId, "ipeGridColumnServiceId");
			this.ipeGridColumnServiceId.ColumnEdit = this.ipeRepositoryItemBinDecHexOctEdit1;
			this.ipeGridColumnServiceId.FieldName = "JobIdent";
			this.ipeGridColumnServiceId.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
			this.ipeGridColumnServiceId.Name = "ipeGridColumnServiceId";
			this.ipeGridColumnServiceId.OptionsColumn.ReadOnly = true;
			// 
			// ipeRepositoryItemBinDecHexOctEdit1
			// 
			resources.ApplyResources(this.ipeRepositoryItemBinDecHexOctEdit1, "ipeRepositoryItemBinDecHexOctEdit1");
			editorButtonImageOptions1.EnableTransparency = false;
			this.ipeRepositoryItemBinDecHexOctEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeRepositoryItemBinDecHexOctEdit1.Buttons"))), resources.GetString("ipeRepositoryItemBinDecHexOctEdit1.Buttons1"), ((int)(resources.GetObject("ipeRepositoryItemBinDecHexOctEdit1.Buttons2"))), ((bool)(resources.GetObject("ipeRepositoryItemBinDecHexOctEdit1.Buttons3"))), ((bool)(resources.GetObject("ipeRepositoryItemBinDecHexOctEdit1.Buttons4"))), ((bool)(resources.GetObject("ipeRepositoryItemBinDecHexOctEdit1.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("ipeRepositoryItemBinDecHexOctEdit1.Buttons6"), resources.GetObject("ipeRepositoryItemBinDecHexOctEdit1.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("ipeRepositoryItemBinDecHexOctEdit1.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("ipeRepositoryItemBinDecHexOctEdit1.Buttons9"))))});
			this.ipeRepositoryItemBinDecHexOctEdit1.Mask.EditMask = resources.GetString("ipeRepositoryItemBinDecHexOctEdit1.Mask.EditMask");
			this.ipeRepositoryItemBinDecHexOctEdit1.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("ipeRepositoryItemBinDecHexOctEdit1.Mask.MaskType")));
			this.ipeRepositoryItemBinDecHexOctEdit1.Name = "ipeRepositoryItemBinDecHexOctEdit1";
			this.ipeRepositoryItemBinDecHexOctEdit1.NumericBase = 16;
			this.ipeRepositoryItemBinDecHexOctEdit1.SupportsBinary = false;
			this.ipeRepositoryItemBinDecHexOctEdit1.SupportsOctal = false;
			// 
			// ipeGridColumnSidName
			// 
			resources.ApplyResources(this.ipeGridColumnSidName, "ipeGridColumnSidName");
			this.ipeGridColumnSidName.FieldName = "SidName";
			this.ipeGridColumnSidName.Name = "ipeGridColumnSidName";
			this.ipeGridColumnSidName.OptionsColumn.AllowEdit = false;
			// 
			// ipeGridColumnJobMode
			// 
			resources.ApplyResources(this.ipeGridColumnJobMode, "ipeGridColumnJobMode");
			this.ipeGridColumnJobMode.FieldName = "JobModeString";
			this.ipeGridColumnJobMode.Name = "ipeGridColumnJobMode";
			// 
			// ipeGridColumnReqeustRate
			// 
			resources.ApplyResources(this.ipeGridColumnReqeustRate, "ipeGridColumnReqeustRate");
			this.ipeGridColumnReqeustRate.FieldName = "JobRequestRate";
			this.ipeGridColumnReqeustRate.Name = "ipeGridColumnReqeustRate";
			// 
			// ipeGridColumnComment
			// 
			resources.ApplyResources(this.ipeGridColumnComment, "ipeGridColumnComment");
			this.ipeGridColumnComment.ColumnEdit = this.repositoryItemMemoEditServiceComment;
			this.ipeGridColumnComment.FieldName = "Comment";
			this.ipeGridColumnComment.Name = "ipeGridColumnComment";
			this.ipeGridColumnComment.OptionsColumn.ReadOnly = true;
			// 
			// repositoryItemMemoEditServiceComment
			// 
			this.repositoryItemMemoEditServiceComment.Name = "repositoryItemMemoEditServiceComment";
			// 
			// JobSequenceEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ipeGridServices);
			this.Name = "JobSequenceEditor";
			((System.ComponentModel.ISupportInitialize)(this.ipeGridServices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridViewServices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeRepositoryItemBinDecHexOctEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEditServiceComment)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private CALVETIX.Visual.Controls.IPEGrid ipeGridServices;
		private CALVETIX.Visual.Controls.IPEGridView ipeGridViewServices;
		private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnSequenceName;
		private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnComment;
		private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnReqeustRate;
		private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnServiceId;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEditServiceComment;
		private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnJobMode;
		private CALVETIX.Visual.Controls.IPERepositoryItemBinDecHexOctEdit ipeRepositoryItemBinDecHexOctEdit1;
		private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnSidName;
	}
}
