/*
 * Shows a grid of files, lets the user pick a replacement for each one, and on OK returns the
 * chosen paths in row order through ReplacementFiles. The Files setter fills filesArray with
 * FileReplacement rows that the grid binds to. The button editor's Enter, ButtonClick and
 * Validating handlers pass the cell value between a MyFileInfo and a plain string and reject paths
 * that do not exist. ShowDialogOption controls whether the option controls are visible and whether
 * DialogMode and MissingSignalHandling report their state. Size, column widths and options are
 * loaded in the constructor and written back only when OK is clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Skins.XtraForm;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using CALVETIX.Shared;
using CALVETIX.Visual.Controls.Properties;

namespace CALVETIX.Visual.Controls
{
   public partial class IPEFileReplacementDialog : IPEForm
   {
      #region private members

      /// <summary>
      /// Appended to the settings directory with no separator in between, so that directory string
      /// must already end with one for the file to land inside it.
      /// </summary>
      private const string SyncFilesDialogLayoutFileName = "SyncFilesDialogLayout.xml";

      /// <summary>
      /// Stays null until OK is clicked; then holds one entry per grid row, in row order.
      /// </summary>
      private List<string> replacementFiles;
      /// <summary>
      /// Readonly so the grid keeps binding to this same instance; ButtonClick reads rows back by
      /// casting the grid's DataSource to ArrayList.
      /// </summary>
      private readonly ArrayList filesArray = new ArrayList();
      /// <summary>
      /// Start folder for the file picker when the focused cell holds no usable path.
      /// </summary>
      private string initialDirectory = @"C:\";
      /// <summary>
      /// Chooses between OpenFileDialog and RALVAZAFileOpenDialog in ButtonClick.
      /// </summary>
      private readonly bool useSystemFileOpenDialog;
      /// <summary>
      /// Only passed on to RALVAZAFileOpenDialog.
      /// </summary>
      private readonly string applicationName = string.Empty;
      #endregion // private members

      #region ctor

      /// <summary>
      /// ctor to initialize the dialog
      /// </summary>
      /// <param name="useSystemFileOpen">true if the system's file dialog should be used, false
      /// if the IPEOpenFileDialog should be used</param>
      public IPEFileReplacementDialog( bool useSystemFileOpen, string appName )
      {
         // Must run before RestoreDialogLayout, which fills the combo box and resizes controls
         // created here.
         InitializeComponent();
         useSystemFileOpenDialog = useSystemFileOpen;
         applicationName = appName;
         RestoreDialogLayout();
      }

      /// <summary>
      /// ctor to initialize the dialog
      /// </summary>
      /// <param name="parentForm">the parent form (needed for "LookAndFeel" property)</param>
      /// <param name="useSystemFileOpen">true if the system's file dialog should be used, false
      /// if the IPEOpenFileDialog should be used</param>
      public IPEFileReplacementDialog( IPEForm parentForm, bool useSystemFileOpen, string appName )
      {
         InitializeComponent();
         useSystemFileOpenDialog = useSystemFileOpen;
         applicationName = appName;
         RestoreDialogLayout();
         // parentForm must not be null, since its LookAndFeel is read to pick the skin.
         this.AdaptToSkin(CommonSkins.GetSkin(parentForm.LookAndFeel));
      }

      #endregion // ctor

      #region public properties

      /// <summary>
      /// array with the filenames with wrong links
      /// </summary>
      public List<string> Files
      {
         set
         {
            // Clearing first makes a second assignment replace the rows instead of appending to
            // them.
            filesArray.Clear();
            // don't do binding to value!!!
            foreach ( string file in value )
            {
               // Both constructor arguments are separate MyFileInfo objects built from the same
               // path.
               filesArray.Add( new FileReplacement(new MyFileInfo(file), new MyFileInfo(file)) );
            }
            // Reassigning the DataSource makes the grid show the rebuilt rows.
            ipeGridFiles.DataSource = filesArray;
         }
      }

      /// <summary>
      /// Returns null if read before OK was clicked.
      /// </summary>
      public List<string> ReplacementFiles
      {
         get { return replacementFiles; }
      }

      public string InitialDirectory
      {
         get { return initialDirectory; }
         set { initialDirectory = value; }
      }

      /// <summary>
      /// Must be set before the dialog is shown, because the Shown handler reads it to decide
      /// visibility.
      /// </summary>
      public bool ShowDialogOption { get; set; }

      public SyncDialogMode DialogMode
      {
         get
         {
            // With the options hidden, the checkbox is ignored even if a saved layout checked it.
            if ( ShowDialogOption )
            {
               return ipeCheckBoxShowDifferences.Checked ? SyncDialogMode.EditablePropertiesOnly : SyncDialogMode.NoDialog;
            }
            else
            {
               return SyncDialogMode.NoDialog;
            }
         }
      }

      public MissingSignalHandling MissingSignalHandling
      {
         get
         {
            if ( ShowDialogOption )
            {
               // Indexes follow the order in which RestoreDialogLayout adds the items, so a
               // restored index of 2 gives RemoveMissingSignals.
               switch ( ipeComboBoxEditMissingSignalHandling.SelectedIndex )
               {
                  case 0:
                     return MissingSignalHandling.KeepSignals;

                  case 1:
                     return MissingSignalHandling.DisableMissingSignals;

                  case 2:
                     return MissingSignalHandling.RemoveMissingSignals;
               }
            }
            // Reached when the options are hidden or for any other index, such as -1.
            return MissingSignalHandling.KeepSignals;
         }
      }

      #endregion // public properties

      #region event handler

      /// <summary>
      /// Done on Shown rather than in the constructor, so a ShowDialogOption value set after
      /// construction still takes effect.
      /// </summary>
      private void IPEFileReplacementDialog_Shown( object sender, EventArgs e )
      {
         if ( ShowDialogOption )
         {
            ipeCheckBoxShowDifferences.Visible = true;
            ipeLabelMissingSignalHandling.Visible = true;
            ipeComboBoxEditMissingSignalHandling.Visible = true;
         }
         else
         {
            ipeCheckBoxShowDifferences.Visible = false;
            ipeLabelMissingSignalHandling.Visible = false;
            ipeComboBoxEditMissingSignalHandling.Visible = false;
         }
      }

      /// <summary>
      /// sets replacementFiles array
      /// </summary>
      /// <param name="sender">sender of the event</param>
      /// <param name="e">event arguments</param>
      private void ipeButtonOK_Click( object sender, EventArgs e )
      {
         try
         {
            // Commits a pending cell edit so the typed value reaches its row before the rows are
            // read; a HideException from this is ignored.
            ipeGridViewFiles.CloseEditor();
         }
         catch ( HideException ) // just throw out
         {
         }
         replacementFiles = new List<string>();
         // Index i of replacementFiles matches row i of filesArray.
         foreach ( FileReplacement file in filesArray )
         {
            if (file.NewFileName != null)
            {
               replacementFiles.Add(file.NewFileName.FullName);
            }
            else
            {
               // A null entry keeps the later entries aligned with their rows.
               replacementFiles.Add(null);
            }
         }
         // Only OK saves the layout, so options changed before Cancel are not kept.
         SaveDialogLayout();
      }

      /// <summary>
      /// Shows a filename-selection dialog if the user clicks the "..." button
      /// </summary>
      /// <param name="sender">sender of event</param>
      /// <param name="e">event arguments</param>
      private void repositoryItemButtonEdit1_ButtonClick( object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e )
      {
         ButtonEdit button = sender as ButtonEdit;
         if ( button is null )
         {
            return;
         }
         
         // Replaced by the folder of the current cell value when one can be found.
         string path = initialDirectory;
         // filter for the current file type
         string filter = string.Empty;
         // With an empty cell, the filter stays empty and the picker opens in initialDirectory.
         if ( button.EditValue != null )
         {
            // Maps the focused row handle to its index in the data source; a negative result
            // leaves the filter empty.
            int rowHandle = ipeGridViewFiles.GetDataSourceRowIndex( ipeGridViewFiles.FocusedRowHandle );
            if ( rowHandle >= 0 )
            {
               filter = ( ( FileReplacement ) ( ( ArrayList ) ipeGridFiles.DataSource )[ rowHandle ] ).Filter;
            }
            else
            {
               filter = string.Empty;
            }

            // The value is a MyFileInfo, or a string after the Enter handler has run; for a value
            // of D:\data\a.xml, path becomes D:\data.
            MyFileInfo info = button.EditValue as MyFileInfo;
            if ( info != null )
            {
               FileInfo fileInfo = new FileInfo( info.FullName );
               if ( fileInfo.Directory != null )
               {
                  path = fileInfo.Directory.FullName;
               }
            }
            else
            {
               string fileName = button.EditValue as string;
               if ( !string.IsNullOrEmpty( fileName ) )
               {
                  FileInfo fileInfo = new FileInfo( fileName );
                  if ( fileInfo.Directory != null )
                  {
                     path = fileInfo.Directory.FullName;
                  }
               }
            }
         }

         if ( useSystemFileOpenDialog )
         {
            OpenFileDialog fileOpenDlg = new OpenFileDialog();
            fileOpenDlg.InitialDirectory = path;
            fileOpenDlg.CheckFileExists = true;
            fileOpenDlg.Multiselect = false;
            fileOpenDlg.Filter = filter;
            // If the dialog is cancelled, the cell keeps its old value.
            if ( fileOpenDlg.ShowDialog() != DialogResult.OK )
            {
               return;
            }
            // The value is wrapped in MyFileInfo, the same type that Validating and the tooltip
            // expect.
            button.EditValue = new MyFileInfo( fileOpenDlg.FileName );
         }
         else
         {
            RALVAZAFileOpenDialog fileOpenDlg = new RALVAZAFileOpenDialog();
            // Gives the picker this form's skin.
            fileOpenDlg.AdaptToSkin( CommonSkins.GetSkin( LookAndFeel ) );
            fileOpenDlg.ApplicationName = applicationName;
            fileOpenDlg.InitialDirectory = path;
            fileOpenDlg.CheckFileExists = true;
            fileOpenDlg.Multiselect = false;
            fileOpenDlg.Filter = filter;
            if ( fileOpenDlg.ShowDialog() != DialogResult.OK )
            {
               return;
            }

            button.EditValue = new MyFileInfo( fileOpenDlg.FileName );
         }
      }

      /// <summary>
      /// checks the manual selected file if it exists
      /// </summary>
      /// <param name="sender">sender of event</param>
      /// <param name="e">event arguments</param>
      private void repositoryItemButtonEdit1_Validating( object sender, CancelEventArgs e )
      {
         ButtonEdit button = sender as ButtonEdit;
         if (button is null)
         {
            return;
         }
         // An empty cell is accepted as it is.
         if (button.EditValue is null)
         {
            return;
         }

         // A string comes from the Enter handler or from typed text; it is turned back into a
         // MyFileInfo so the row stores that type again, and an empty string clears the cell to
         // null.
         MyFileInfo file = button.EditValue as MyFileInfo;
         if (file is null)
         {
            string fileName = button.EditValue as string;
            if (!string.IsNullOrEmpty(fileName))
            {
               button.EditValue = file = new MyFileInfo(fileName);
            }
            else
            {
               button.EditValue = null;
            }
         }

         if (file != null)
         {
            if (!file.Exists)
            {
               // Cancelling keeps the editor open until an existing file is entered.
               e.Cancel = true;
               button.ErrorText = Resources.ERROR_FILE_DOES_NOT_EXIST;
            }
         }
      }

      private void ipeGridViewFiles_ValidatingEditor( object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e )
      {
         // Sets the grid's message for a failed cell to the file-not-found text.
         if ( e.Valid == false )
         {
            e.ErrorText = Resources.ERROR_FILE_DOES_NOT_EXIST;
         }
      }

      /// <summary>
      /// Shows the full path as editable text; Validating turns it back into a MyFileInfo when the
      /// user leaves.
      /// </summary>
      private void repositoryItemButtonEdit1_Enter( object sender, EventArgs e )
      {
         ButtonEdit button = sender as ButtonEdit;
         if ( button is null )
         {
            return;
         }

         if ( button.EditValue is null )
         {
            return;
         }

         MyFileInfo file = button.EditValue as MyFileInfo;
         if ( file != null )
         {
            button.EditValue = file.FullName;
         }
      }

      private void ipeGrid1_ItemToolTip( object sender, ref GridItemToolTipEventArgs e )
      {
         // Skips the auto-filter row and positions outside any row.
         if ( e.HitInfo.RowHandle == DevExpress.XtraGrid.GridControl.AutoFilterRowHandle ||
              e.HitInfo.RowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle )
         {
            return;
         }

         if ( e.HitInfo.Column == gridColumnOldFile || e.HitInfo.Column == gridColumnNewFile )
         {
            // A cell that holds a string while it is being edited gets no tooltip.
            MyFileInfo file = ipeGridViewFiles.GetRowCellValue( e.HitInfo.RowHandle, e.HitInfo.Column ) as MyFileInfo;
            if ( file != null )
            {
               e.ToolTip = file.FullName;
            }
         }
      }

      #endregion // event handler

      #region private methods

      private void SaveDialogLayout()
      {
         // prepare filename
         string appSettingsLayoutDirectory = ApplicationSettings.GetApplicationDataDirectory(@"UserSettings");
         // Built even when the directory is empty, but only used when it is not.
         string layoutFileName = appSettingsLayoutDirectory + SyncFilesDialogLayoutFileName;
         // An empty settings directory means nothing is saved.
         if (appSettingsLayoutDirectory != string.Empty)
         {
            // prepare content to be saved
            DialogLayoutSettings layout = new DialogLayoutSettings();
            layout.SaveSettings( layoutFileName, this );
         }
      }

      private void RestoreDialogLayout()
      {
         // fill missing-signal-handling-selector
         ipeComboBoxEditMissingSignalHandling.Items.Add( Resources.SYNC_KEEP_MISSING_SIGNALS );
         // The items are added before the layout is loaded, so a saved SelectedIndex points to an
         // item that exists.
         ipeComboBoxEditMissingSignalHandling.Items.Add( Resources.SYNC_DISABLE_MISSING_SIGNALS );
         ipeComboBoxEditMissingSignalHandling.Items.Add( Resources.SYNC_DELETE_MISSING_SIGNALS );
         // Stays 0 when no layout file exists.
         ipeComboBoxEditMissingSignalHandling.SelectedIndex = 0;

         // prepare filename
         string appSettingsLayoutDirectory = ApplicationSettings.GetApplicationDataDirectory(@"UserSettings");
         string layoutFileName = appSettingsLayoutDirectory + SyncFilesDialogLayoutFileName;
         // Without a layout file, the designer sizes and default options stay in place.
         if (File.Exists(layoutFileName))
         {
            DialogLayoutSettings layout = new DialogLayoutSettings();
            layout.LoadSettings(layoutFileName, this);
         }
      }
      #endregion // private methods
   
      #region nested types

      /// <summary>
      /// Nested inside the dialog so it can read and set the dialog's private controls directly.
      /// </summary>
      internal class DialogLayoutSettings : CommonSettings
      {
         private const string NODE_NAME_SYNC_FILES_LAYOUT = "SyncFilesDialogLayout";
         internal const string NODE_NAME_DIALOG_WIDTH = "dialogWidth";
         internal const string NODE_NAME_DIALOG_HEIGHT = "dialogHeight";
         internal const string NODE_NAME_FIRST_COLUMN_WIDTH = "oldFileColumnWidth";
         internal const string NODE_NAME_SECOND_COLUMN_WIDTH = "newFileColumnWidth";
         internal const string NODE_NAME_SHOW_DIFFERENCES_DIALOG = "showDifferencesDialog";
         internal const string NODE_NAME_REMOVE_MISSING_SIGNALS = "removeMissingSignals";
         internal const string NODE_NAME_MISSING_SIGNALS_HANDLING = "missingSignalsHandling";

         public void LoadSettings( string fileName, IPEFileReplacementDialog dlg )
         {
            // Must run before the GetIntEntry and GetBoolEntry calls, which read what Load brings
            // in.
            Load( fileName ); // begin with base

            dlg.Width = GetIntEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_DIALOG_WIDTH, 500 );
            dlg.Height = GetIntEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_DIALOG_HEIGHT, 200 );
            dlg.gridColumnOldFile.Width = GetIntEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_FIRST_COLUMN_WIDTH, 150 );
            dlg.gridColumnNewFile.Width = GetIntEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_SECOND_COLUMN_WIDTH, 300 );
            dlg.ipeCheckBoxShowDifferences.Checked = GetBoolEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_SHOW_DIFFERENCES_DIALOG, false );
            // A saved index outside 0 to 2 makes MissingSignalHandling return KeepSignals.
            dlg.ipeComboBoxEditMissingSignalHandling.SelectedIndex = GetIntEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_MISSING_SIGNALS_HANDLING, 0 );
         }

         public void SaveSettings( string fileName, IPEFileReplacementDialog dlg )
         {
            // Writes the same six entries that LoadSettings reads, so the node names in both
            // methods must stay in step.
            MakeEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_DIALOG_WIDTH, dlg.Width );
            MakeEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_DIALOG_HEIGHT, dlg.Height );
            MakeEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_FIRST_COLUMN_WIDTH, dlg.gridColumnOldFile.Width );
            MakeEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_SECOND_COLUMN_WIDTH, dlg.gridColumnNewFile.Width );
            MakeEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_SHOW_DIFFERENCES_DIALOG, dlg.ipeCheckBoxShowDifferences.Checked );
            MakeEntry( NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_MISSING_SIGNALS_HANDLING, dlg.ipeComboBoxEditMissingSignalHandling.SelectedIndex );

            Save( fileName, 1 );
         }
      }

      #endregion // nested types
   }


}
