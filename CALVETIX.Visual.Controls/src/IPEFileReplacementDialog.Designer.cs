namespace CALVETIX.Visual.Controls
{
   partial class IPEFileReplacementDialog
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose( bool disposing )
      {
         if ( disposing && ( components != null ) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( IPEFileReplacementDialog ) );
         this.ipeButtonOK = new CALVETIX.Visual.Controls.IPEButton();
         this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
         this.ipeGridFiles = new IPEGrid();
         this.ipeGridViewFiles = new IPEGridView();
         this.gridColumnOldFile = new DevExpress.XtraGrid.Columns.GridColumn();
         this.gridColumnNewFile = new DevExpress.XtraGrid.Columns.GridColumn();
         this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
         this.ipeToolTipController1 = new IPEToolTipController( this.components );
         this.ipeComboBoxEditMissingSignalHandling = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
         this.ipeLabelMissingSignalHandling = new CALVETIX.Visual.Controls.IPELabel();
         this.ipeCheckBoxShowDifferences = new CALVETIX.Visual.Controls.IPECheckBox();
         ( ( System.ComponentModel.ISupportInitialize ) ( this.ipeGridFiles ) ).BeginInit();
         ( ( System.ComponentModel.ISupportInitialize ) ( this.ipeGridViewFiles ) ).BeginInit();
         ( ( System.ComponentModel.ISupportInitialize ) ( this.repositoryItemButtonEdit1 ) ).BeginInit();
         ( ( System.ComponentModel.ISupportInitialize ) ( this.ipeComboBoxEditMissingSignalHandling.Properties ) ).BeginInit();
         this.SuspendLayout();
         // 
         // ipeButtonOK
         // 
         resources.ApplyResources( this.ipeButtonOK, "ipeButtonOK" );
         this.ipeButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.ipeButtonOK.Name = "ipeButtonOK";
         this.ipeButtonOK.Click += new System.EventHandler( this.ipeButtonOK_Click );
         // 
         // ipeButtonCancel
         // 
         resources.ApplyResources( this.ipeButtonCancel, "ipeButtonCancel" );
         this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.ipeButtonCancel.Name = "ipeButtonCancel";
         // 
         // ipeGridFiles
         // 
         resources.ApplyResources( this.ipeGridFiles, "ipeGridFiles" );
         this.ipeGridFiles.MainView = this.ipeGridViewFiles;
         this.ipeGridFiles.Name = "ipeGridFiles";
         this.ipeGridFiles.RepositoryItems.AddRange( new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1} );
         this.ipeGridFiles.ToolTipController = this.ipeToolTipController1;
         this.ipeGridFiles.ViewCollection.AddRange( new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewFiles} );
         this.ipeGridFiles.ItemToolTip += new IPEGrid.ItemToolTipEventHandler( this.ipeGrid1_ItemToolTip );
         // 
         // ipeGridViewFiles
         // 
         this.ipeGridViewFiles.Columns.AddRange( new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnOldFile,
            this.gridColumnNewFile} );
         this.ipeGridViewFiles.CustomizationFormBounds = new System.Drawing.Rectangle( 0, 0, 0, 0 );
         this.ipeGridViewFiles.GridControl = this.ipeGridFiles;
         this.ipeGridViewFiles.Name = "ipeGridViewFiles";
         this.ipeGridViewFiles.OptionsCustomization.AllowColumnMoving = false;
         this.ipeGridViewFiles.OptionsCustomization.AllowFilter = false;
         this.ipeGridViewFiles.OptionsFilter.AllowColumnMRUFilterList = false;
         this.ipeGridViewFiles.OptionsFilter.AllowFilterEditor = false;
         this.ipeGridViewFiles.OptionsFilter.AllowMRUFilterList = false;
         this.ipeGridViewFiles.OptionsSelection.UseIndicatorForSelection = true;
         this.ipeGridViewFiles.OptionsView.ColumnAutoWidth = true;
         this.ipeGridViewFiles.OptionsView.ShowIndicator = true;
         this.ipeGridViewFiles.OptionsView.UserCanHideRowNumbers = false;
         this.ipeGridViewFiles.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler( this.ipeGridViewFiles_ValidatingEditor );
         // 
         // gridColumnOldFile
         // 
         resources.ApplyResources( this.gridColumnOldFile, "gridColumnOldFile" );
         this.gridColumnOldFile.FieldName = "OldFileName";
         this.gridColumnOldFile.Name = "gridColumnOldFile";
         this.gridColumnOldFile.OptionsColumn.AllowEdit = false;
         this.gridColumnOldFile.OptionsColumn.AllowMove = false;
         this.gridColumnOldFile.OptionsColumn.ReadOnly = true;
         this.gridColumnOldFile.OptionsColumn.ShowInCustomizationForm = false;
         this.gridColumnOldFile.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnOldFile.OptionsFilter.AllowFilter = false;
         // 
         // gridColumnNewFile
         // 
         resources.ApplyResources( this.gridColumnNewFile, "gridColumnNewFile" );
         this.gridColumnNewFile.ColumnEdit = this.repositoryItemButtonEdit1;
         this.gridColumnNewFile.FieldName = "NewFileName";
         this.gridColumnNewFile.Name = "gridColumnNewFile";
         this.gridColumnNewFile.OptionsColumn.AllowMove = false;
         this.gridColumnNewFile.OptionsColumn.ShowInCustomizationForm = false;
         this.gridColumnNewFile.OptionsFilter.AllowAutoFilter = false;
         this.gridColumnNewFile.OptionsFilter.AllowFilter = false;
         // 
         // repositoryItemButtonEdit1
         // 
         resources.ApplyResources( this.repositoryItemButtonEdit1, "repositoryItemButtonEdit1" );
         this.repositoryItemButtonEdit1.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( ( ( DevExpress.XtraEditors.Controls.ButtonPredefines ) ( resources.GetObject( "repositoryItemButtonEdit1.Buttons" ) ) ), resources.GetString( "repositoryItemButtonEdit1.Buttons1" ) )} );
         this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
         this.repositoryItemButtonEdit1.Enter += new System.EventHandler( this.repositoryItemButtonEdit1_Enter );
         this.repositoryItemButtonEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler( this.repositoryItemButtonEdit1_ButtonClick );
         this.repositoryItemButtonEdit1.Validating += new System.ComponentModel.CancelEventHandler( this.repositoryItemButtonEdit1_Validating );
         // 
         // ipeComboBoxEditMissingSignalHandling
         // 
         resources.ApplyResources( this.ipeComboBoxEditMissingSignalHandling, "ipeComboBoxEditMissingSignalHandling" );
         this.ipeComboBoxEditMissingSignalHandling.Name = "ipeComboBoxEditMissingSignalHandling";
         this.ipeComboBoxEditMissingSignalHandling.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( ( ( DevExpress.XtraEditors.Controls.ButtonPredefines ) ( resources.GetObject( "ipeComboBoxEditMissingSignalHandling.Properties.Buttons" ) ) ) )} );
         this.ipeComboBoxEditMissingSignalHandling.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
         // 
         // ipeLabelMissingSignalHandling
         // 
         resources.ApplyResources( this.ipeLabelMissingSignalHandling, "ipeLabelMissingSignalHandling" );
         this.ipeLabelMissingSignalHandling.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
         this.ipeLabelMissingSignalHandling.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
         this.ipeLabelMissingSignalHandling.Name = "ipeLabelMissingSignalHandling";
         // 
         // ipeCheckBoxShowDifferences
         // 
         resources.ApplyResources( this.ipeCheckBoxShowDifferences, "ipeCheckBoxShowDifferences" );
         this.ipeCheckBoxShowDifferences.MaximumSize = new System.Drawing.Size( 1024, 20 );
         this.ipeCheckBoxShowDifferences.MinimumSize = new System.Drawing.Size( 20, 20 );
         this.ipeCheckBoxShowDifferences.Name = "ipeCheckBoxShowDifferences";
         // 
         // IPEFileReplacementDialog
         // 
         this.AcceptButton = this.ipeButtonOK;
         resources.ApplyResources( this, "$this" );
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.CancelButton = this.ipeButtonCancel;
         this.Controls.Add( this.ipeCheckBoxShowDifferences );
         this.Controls.Add( this.ipeLabelMissingSignalHandling );
         this.Controls.Add( this.ipeComboBoxEditMissingSignalHandling );
         this.Controls.Add( this.ipeGridFiles );
         this.Controls.Add( this.ipeButtonCancel );
         this.Controls.Add( this.ipeButtonOK );
         this.Name = "IPEFileReplacementDialog";
         this.Shown += new System.EventHandler( this.IPEFileReplacementDialog_Shown );
         ( ( System.ComponentModel.ISupportInitialize ) ( this.ipeGridFiles ) ).EndInit();
         ( ( System.ComponentModel.ISupportInitialize ) ( this.ipeGridViewFiles ) ).EndInit();
         ( ( System.ComponentModel.ISupportInitialize ) ( this.repositoryItemButtonEdit1 ) ).EndInit();
         ( ( System.ComponentModel.ISupportInitialize ) ( this.ipeComboBoxEditMissingSignalHandling.Properties ) ).EndInit();
         this.ResumeLayout( false );
         this.PerformLayout();

      }

      #endregion

      private IPEButton ipeButtonOK;
      private IPEButton ipeButtonCancel;
      private IPEGrid ipeGridFiles;
      private IPEGridView ipeGridViewFiles;
      private DevExpress.XtraGrid.Columns.GridColumn gridColumnOldFile;
      private DevExpress.XtraGrid.Columns.GridColumn gridColumnNewFile;
      private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
      private IPEToolTipController ipeToolTipController1;
      private IPEComboBoxEdit ipeComboBoxEditMissingSignalHandling;
      private IPELabel ipeLabelMissingSignalHandling;
      private IPECheckBox ipeCheckBoxShowDifferences;
   }
}
