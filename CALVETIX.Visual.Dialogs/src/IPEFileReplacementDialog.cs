/*
 * Shows a grid with one row per file: each old file is read-only and can be paired with a
 * replacement picked by typing a path or through a browse button. The caller sets Files before
 * showing the form. After OK, the caller reads ReplacementFiles, DialogMode, MissingSignalHandling
 * and ShowVariantSelectDialog. The form stays fully transparent from construction until OnShown
 * has restored the saved layout, sized the controls and chosen which options are visible. Sizes,
 * column widths and option states are kept in an XML file under the user settings directory. They
 * are loaded on every show and written only when OK is clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Controls.Properties;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.Visual.Dialogs
{
	/// <summary>
	/// Dialog class, shown by calling <see cref="IProjectContainer.SyncFiles"/> when there are actually files to synchronize.
	/// </summary>
	public class IPEFileReplacementDialog : IPEForm
	{
		/// <summary>Stores the memberwise files for usage by the grid control</summary>
		private readonly ArrayList		filesArray				= new ArrayList();
		/// <summary>Final result of the dialog, stored as full file names</summary>
		private List<string>			replacementFiles;
		/// <summary>True if the System-File-Open-Dialog shall be opened, False otherwise</summary>
		private readonly bool			useSystemFileOpenDialog;
		/// <summary>Defines the inital directory used for the file-open dialog</summary>
		private string					initialDirectory		= @"C:\\";
		/// <summary>Stores the application name used for the file-open dialog</summary>
		private readonly string			applicationName			= String.Empty;
		/// <summary>Designer generated member</summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>True when the dialog is loaded, False otherwise</summary>
		private bool					isLoaded				= false;

		/// <summary>Save and restore dialog layout</summary>
		private const string			SyncFilesDialogLayoutFileName = "SyncFilesDialogLayout.xml";

		#region CALVETIX Controls
		private CALVETIX.Visual.Controls.IPEButton			ipeButtonOK;
		private CALVETIX.Visual.Controls.IPEButton			ipeButtonCancel;
		private CALVETIX.Visual.Controls.IPEGrid			ipeGridFiles;
		private CALVETIX.Visual.Controls.IPEGridView		ipeGridViewFiles;
		private GridColumn									gridColumnOldFile;
		private GridColumn									gridColumnNewFile;
		private RepositoryItemButtonEdit					repositoryItemButtonEdit1;
		private CALVETIX.Visual.Controls.IPEToolTipController ipeToolTipController1;
		/// <summary>
		/// Its items are added in RestoreDialogLayout as keep, disable, delete. The
		/// MissingSignalHandling property compares SelectedIndex with the enum's integer values, so
		/// that item order must follow the enum.
		/// </summary>
		private CALVETIX.Visual.Controls.IPEComboBoxEdit	ipeComboBoxEditMissingSignalHandling;
		private CALVETIX.Visual.Controls.IPELayout			ipeLayout1;
		private DevExpress.XtraLayout.LayoutControlGroup	layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem		layoutControlItemGrid;
		private DevExpress.XtraLayout.LayoutControlItem		layoutControlItemSignalHandling;
		private DevExpress.XtraLayout.LayoutControlItem		layoutControlItemOk;
		private DevExpress.XtraLayout.LayoutControlItem		layoutControlItemCancel;
		private DevExpress.XtraLayout.EmptySpaceItem		emptySpaceItem1;
		/// <summary>
		/// Drives DialogMode. Its own caption is cleared in the constructor, so the visible label
		/// belongs to layoutControlItemCheckEdit, whose Click handler toggles this box.
		/// </summary>
		private CALVETIX.Visual.Controls.IPECheckEdit		ipeCheckEditShowDifferences;
		private DevExpress.XtraLayout.LayoutControlItem		layoutControlItemCheckEdit;
		/// <summary>
		/// Read through ShowVariantSelectDialog, which ignores it unless ShowVariantSelectOption is
		/// true.
		/// </summary>
		private IPECheckEdit ipeCheckEditSelectVaraiant;
		private DevExpress.XtraLayout.LayoutControlItem		layoutControlItemSelectVariant;
		#endregion

		/// <summary>
		/// Default constructor
		/// Can not be used for the parent form property.
		/// To do so, use the more specific constructor for this dialog.
		/// </summary>
		public IPEFileReplacementDialog(bool useSystemFileOpen, string appName)
		{
			// Must run first, because the following lines and every handler touch the
			// designer-created controls.
			InitializeComponent();
			useSystemFileOpenDialog = useSystemFileOpen;
			applicationName = appName;
			// The text is left to the layout item's label, and clicking that label toggles the box
			// through layoutControlItemCheckEdit_Click.
			ipeCheckEditShowDifferences.Caption = String.Empty;
			// Stays transparent until OnShown sets Opacity to 1, after the layout and sizes have
			// been applied.
			Opacity = 0D;
		}

		/// <summary>
		/// Constructor.
		/// Sets the parentform property and applies the skin from the parentForm.
		/// </summary>
		/// <param name="parentForm">Reference to the parent form.</param>
		/// <param name="useSystemFileOpen">if true, the system-file-open-dialog will be opened instead of the custom one.</param>
		/// <param name="appName">Stores the application name used for the file-open dialog</param>
		public IPEFileReplacementDialog(IPEForm parentForm, bool useSystemFileOpen, string appName)
			: this(useSystemFileOpen, appName)
		{
			// Copies the parent's look and feel. A null parentForm throws here.
			AdaptToSkin(DevExpress.Skins.CommonSkins.GetSkin(parentForm.LookAndFeel));
		}

		/// <summary>
		/// Receives the load event triggered by the Form.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// From now on OnLayout runs SetControlMinSizes. Before load, layout passes skip it,
			// because it reads the controls' PreferredSize.
			isLoaded = true;
		}

		/// <summary>
		/// Receives the layout event triggered by the Form.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			if (!isLoaded)
				return;
			// Reapplied on every layout pass after load, so the fixed button and combo sizes
			// survive resizing and skin changes.
			SetControlMinSizes();
		}

		/// <summary>
		/// Receives the shown event triggered by the Form.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Must come before SetControlMinSizes, because it fills the combo box items that
			// FixComboBoxSizes measures. It also restores the saved check states and index.
			RestoreDialogLayout();
			SetControlMinSizes();

			// dialogOption checkbox
			layoutControlItemCheckEdit.Visibility = ShowDialogOption ?
				DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
				DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

			// signal handling option
			layoutControlItemSignalHandling.Visibility = ShowDialogOption ?
				DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
				DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

			// Select Variant
			layoutControlItemSelectVariant.Visibility = ShowVariantSelectOption ? 
				DevExpress.XtraLayout.Utils.LayoutVisibility.Always :
				DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

			// Centres the check boxes vertically against the OK button, with the odd pixel going
			// to the bottom. For example, heights of 28 and 19 give diff_height 9, so the top
			// spacing is 6+4=10 and the bottom is 4+1=5.
			int diff_height = layoutControlItemOk.MinSize.Height - layoutControlItemCheckEdit.MinSize.Height;
			layoutControlItemCheckEdit.Spacing = new DevExpress.XtraLayout.Utils.Padding(layoutControlItemCheckEdit.Spacing.Left, layoutControlItemCheckEdit.Spacing.Right, 6 + diff_height / 2, diff_height / 2 + diff_height % 2);
			layoutControlItemSelectVariant.Spacing = new DevExpress.XtraLayout.Utils.Padding(layoutControlItemSelectVariant.Spacing.Left, layoutControlItemSelectVariant.Spacing.Right, 6 + diff_height / 2, diff_height / 2 + diff_height % 2);

			// Set form bounds
			int reqGroupWidth = this.layoutControlGroup1.MinSize.Width + (this.Size.Width - this.ClientSize.Width) + this.Padding.Horizontal;
			int reqGroupHeight = this.layoutControlGroup1.MinSize.Height + (this.Size.Height - this.ClientSize.Height) + this.Padding.Vertical;
			// Math.Max keeps an existing larger minimum, so this only ever raises MinimumSize.
			this.MinimumSize = new Size(Math.Max(reqGroupWidth, this.MinimumSize.Width), Math.Max(reqGroupHeight, this.MinimumSize.Height));

			// The form becomes visible only after all sizing above is done.
			Opacity = 1D;
		}

		/// <summary>
		/// Sets minimum sizes for certain controls
		/// </summary>
		private void SetControlMinSizes()
		{
			// Size of the buttons and combobox
			int controlHeight = Math.Max(ipeButtonOK.PreferredSize.Height, ipeComboBoxEditMissingSignalHandling.PreferredSize.Height);

			// Width of OK button is larger than Cancel butten, so this is ok, as long
			// as we do not change the descriptions.
			ipeButtonOK.MinimumSize = new Size(ipeButtonOK.PreferredSize.Width, controlHeight);
			// Setting maximum equal to minimum stops the layout control from stretching the
			// button.
			ipeButtonOK.MaximumSize = ipeButtonOK.MinimumSize;

			ipeButtonCancel.MinimumSize = new Size(ipeButtonCancel.PreferredSize.Width, controlHeight);
			ipeButtonCancel.MaximumSize = ipeButtonCancel.MinimumSize;

			// Width of Combobox is variable, adjust to item caption length
			FixComboBoxSizes(ipeButtonOK.MinimumSize.Height);

			// Minimum height of grid view to show at least X lines
			int minGridHeight = ipeGridViewFiles.CalculateMinGridViewHeight(4);
			// A width of 0 leaves the grid's width unconstrained.
			ipeGridFiles.MinimumSize = new Size(0, minGridHeight);

			// Resets the check box item to its minimum size on every pass.
			layoutControlItemCheckEdit.Size = layoutControlItemCheckEdit.MinSize;
		}

		/// <summary>
		/// Sizes the combobox according to its items to ensure there is
		/// enough space to see everything
		/// </summary>
		private void FixComboBoxSizes(int buttonHeight)
		{
			// Measurement bound only; items are measured on one line within 2048 by 2048.
			Size maxSize = new Size(2048, 2048);
			int maxWidth = 0;

			foreach (var item in ipeComboBoxEditMissingSignalHandling.Items)
			{
				// Each item is measured with the form's font, and the widest one wins. An empty
				// item list leaves maxWidth at 0, so only the padding below remains.
				Size size = TextRenderer.MeasureText(item.ToString(), this.Appearance.Font, maxSize, TextFormatFlags.Default);
				maxWidth = size.Width > maxWidth ? size.Width : maxWidth;
			}
			// Adds fixed room beside the text: 24 pixels normally, 52 in touch mode. For example,
			// a widest item of 110 gives 134, or 162 with touch UI.
			maxWidth += 20 + (WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 32 : 4);

			// The current MinimumSize width wins if it is larger, and since it is reassigned below
			// on every call, the combo's width can only grow across layout passes.
			maxWidth = ipeComboBoxEditMissingSignalHandling.MinimumSize.Width > maxWidth ? ipeComboBoxEditMissingSignalHandling.MinimumSize.Width : maxWidth;

			// A combo box shorter than the buttons keeps its own height and is centred with
			// spacing, as in OnShown. For example, with a button height of 28 and a combo height
			// of 20, diff_height is 8, giving a top of 10 and a bottom of 4.
			if (ipeComboBoxEditMissingSignalHandling.PreferredSize.Height < buttonHeight)
			{
				ipeComboBoxEditMissingSignalHandling.MinimumSize = new Size(maxWidth, ipeComboBoxEditMissingSignalHandling.PreferredSize.Height);
				int diff_height = buttonHeight - ipeComboBoxEditMissingSignalHandling.MinimumSize.Height;
				layoutControlItemSignalHandling.Spacing = new DevExpress.XtraLayout.Utils.Padding(layoutControlItemSignalHandling.Spacing.Left, layoutControlItemSignalHandling.Spacing.Right, 6 + diff_height / 2, diff_height / 2 + diff_height % 2);
			}
			else
				ipeComboBoxEditMissingSignalHandling.MinimumSize = new Size(maxWidth, buttonHeight);
			// Locks the size by making maximum equal to minimum.
			ipeComboBoxEditMissingSignalHandling.MaximumSize = new Size(ipeComboBoxEditMissingSignalHandling.MinimumSize.Width, ipeComboBoxEditMissingSignalHandling.MinimumSize.Height);
		}

		#region CALVETIX.Controls.GridControl EventHandlers
		/// <summary>
		/// Toggles the show differences check box when its layout item is clicked.
		/// </summary>
		private void layoutControlItemCheckEdit_Click(object sender, EventArgs e)
		{
			// Lets a click on the label text change the check box.
			ipeCheckEditShowDifferences.Toggle();
		}

		/// <summary>
		/// OK key press event handler.
		/// </summary>
		private void ipeButtonOK_Click(object sender, EventArgs e)
		{
			// Commits a pending cell edit so that the typed path is in filesArray before it is
			// read. A HideException from closing the editor is ignored and collection continues.
			try
			{
				ipeGridViewFiles.CloseEditor();
			}
			catch (HideException) {}

			// Builds a new list on each OK click, with one entry per row in filesArray order.
			replacementFiles = new List<string> ();

			foreach (FileReplacement repl in filesArray)
			{
				// Rows start with the new file equal to the old one, so untouched rows give back
				// the original path. Rows cleared to an empty value give null.
				replacementFiles.Add(repl.NewFileName != null ? repl.NewFileName.FullName : null);
			}
			// Saving happens only here, so Cancel leaves the stored layout unchanged.
			SaveDialogLayout();
		}

		/// <summary>
		/// Gets triggered when the user presses the Browse-Button displayed in the NewFile-Column.
		/// Opens a file-open dialog and puts the result in the grid.
		/// </summary>
		private void repositoryItemButtonEdit1_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			ButtonEdit buttonEdit = sender as ButtonEdit;
			if (buttonEdit == null)
				return;

			// Starts from the dialog-wide directory. The current cell value may replace it below.
			string initDirectory = initialDirectory;
			// get the correct filter for this file and set it in the dialog
			string filter = String.Empty;
			bool isFileEdit = false;
			if(buttonEdit.EditValue != null)
			{
				// Maps the focused row handle to its index in the data source, which need not
				// equal the visual row. A negative index gives an empty filter.
				int ixRow = ipeGridViewFiles.GetDataSourceRowIndex(ipeGridViewFiles.FocusedRowHandle);
				filter = ixRow >= 0 ? ((FileReplacement)((ArrayList)ipeGridFiles.DataSource)[ixRow]).Filter : String.Empty;

				// EditValue holds a MyFileInfo after validation or browsing, and a plain string
				// while the path is being edited as text.
				MyFileInfo fileInfo = buttonEdit.EditValue as MyFileInfo;
				if(fileInfo != null)
				{
					FileInfo fi = new FileInfo(fileInfo.FullName);
					// Only an existing folder is used. Otherwise the dialog-wide directory stays.
					if(fi.Directory != null && Directory.Exists(fi.Directory.FullName))
					{
						initDirectory = fi.Directory.FullName;
						// Marks that the cell already pointed into an existing folder. A file
						// chosen from there does not change the dialog-wide directory.
						isFileEdit = true;
					}
				}
				else
				{
					string newFile = buttonEdit.EditValue as string;
					if(!string.IsNullOrEmpty(newFile))
					{
						FileInfo fi = new FileInfo(newFile);
						if(fi.Directory != null && Directory.Exists(fi.Directory.FullName))
						{
							initDirectory = fi.Directory.FullName;
							isFileEdit = true;
						}
					}
				}
			}

			if (useSystemFileOpenDialog)
			{
				// Filter may be empty, and the file must exist for the dialog to return OK.
				OpenFileDialog ofDialog = new OpenFileDialog { InitialDirectory = initDirectory, CheckFileExists = true, Multiselect = false, Filter = filter };
				if(ofDialog.ShowDialog() != DialogResult.OK)
					return;
				// Stored as MyFileInfo, which is what OK, the tooltip and Validating expect.
				buttonEdit.EditValue = new MyFileInfo(ofDialog.FileName);
				// The shared initialDirectory follows the user's pick only when browsing started
				// from it. The next browse from an empty cell then opens there.
				if (!isFileEdit)
				{
					FileInfo fi = new FileInfo(ofDialog.FileName);
					if (fi.Directory != null)
						initialDirectory = fi.Directory.FullName;
				}
			}
			else
			{
				// Same settings as the system dialog, plus the skin of this form and the
				// application name.
				RALVAZAFileOpenDialog fileOpenDialog = new RALVAZAFileOpenDialog ();
				fileOpenDialog.AdaptToSkin(DevExpress.Skins.CommonSkins.GetSkin(base.LookAndFeel));
				fileOpenDialog.ApplicationName = applicationName;
				fileOpenDialog.InitialDirectory = initDirectory;
				fileOpenDialog.CheckFileExists = true;
				fileOpenDialog.Multiselect = false;
				fileOpenDialog.Filter = filter;
				if (fileOpenDialog.ShowDialog() != DialogResult.OK)
					return;
				buttonEdit.EditValue = new MyFileInfo(fileOpenDialog.FileName);
				if (!isFileEdit)
				{
					FileInfo fi = new FileInfo(fileOpenDialog.FileName);
					if (fi.Directory != null)
						initialDirectory = fi.Directory.FullName;
				}
			}
		}
		#endregion

		#region Public properties

		/// <summary>File collection</summary>
		public List<string> Files
		{
			set
			{
				// Replaces all rows. Each row's new file starts equal to its old file. A null list
				// throws at the foreach.
				filesArray.Clear();
				foreach (string file in value)
					filesArray.Add(new FileReplacement (new MyFileInfo (file), new MyFileInfo (file)));
				// The grid is bound to the same ArrayList that ipeButtonOK_Click reads, so cell
				// edits land in these FileReplacement objects.
				ipeGridFiles.DataSource = filesArray;
			}
		}

		/// <summary>File collection, replaced version</summary>
		public List<string> ReplacementFiles
		{
			// Null until OK has been clicked at least once. Cancel leaves the value from the last
			// OK.
			get { return replacementFiles; }
		}

		/// <summary>
		/// The initial directory used for the file-open-dialog-chosing a replacement for a missing file.
		/// The initial directory is updated after the file was chosen from a certain location.
		/// So as soon as the user changed this directory, the next time its opened it uses that directory.
		/// </summary>
		public string InitialDirectory
		{
			get { return initialDirectory; }
			set { initialDirectory = value; }
		}

		/// <summary>
		/// Shows the option for a user extended dialog mode
		/// </summary>
		public bool ShowDialogOption { get; set; }

		/// <summary>
		/// Shows the option for using variant selection
		/// </summary>
		public bool ShowVariantSelectOption { get; set; }

		/// <summary>
		/// True when the user selected variant select mode
		/// </summary>
		public bool ShowVariantSelectDialog
		{
			// True only when the option is shown and its box is checked.
			get { return ShowVariantSelectOption && ipeCheckEditSelectVaraiant.Checked; }
		}

		/// <summary>SyncDialogMode from the user</summary>
		public SyncDialogMode DialogMode
		{
			get
			{
				// A hidden option always yields NoDialog, whatever the restored check state.
				if(ShowDialogOption)
				{
					if (ipeCheckEditShowDifferences.Checked)
						return SyncDialogMode.EditablePropertiesOnly;
					return SyncDialogMode.NoDialog;
				}
				return SyncDialogMode.NoDialog;
			}
		}

		/// <summary>
		/// Missing signal handling mode from the user
		/// </summary>
		public MissingSignalHandling MissingSignalHandling
		{
			get
			{
				// When the option is hidden, the result is KeepSignals whatever index was
				// restored.
				if (ShowDialogOption)
				{
					// A SelectedIndex outside the three enum values, such as -1, falls through to
					// KeepSignals.
					switch (ipeComboBoxEditMissingSignalHandling.SelectedIndex)
					{
						case (int)MissingSignalHandling.KeepSignals:
							return MissingSignalHandling.KeepSignals;
						case (int)MissingSignalHandling.DisableMissingSignals:
							return MissingSignalHandling.DisableMissingSignals;
						case (int)MissingSignalHandling.RemoveMissingSignals:
							return MissingSignalHandling.RemoveMissingSignals;
					}
				}
				return MissingSignalHandling.KeepSignals;
			}
		}
		#endregion Public properties

		#region CALVETIX.Controls.GridControl EventHandlers
		/// <summary>
		/// Used to verify the existance of the current file input.
		/// Also sets the fileinfo object if it does exist and the text is valid.
		/// </summary>
		private void repositoryItemButtonEdit1_Validating(object sender, CancelEventArgs e)
		{
			// Turns a typed path into a MyFileInfo and rejects paths to missing files. The editor
			// stays open until the path exists or is cleared.
			ButtonEdit buttonEdit = sender as ButtonEdit;
			if (buttonEdit == null)
				return;

			if (buttonEdit.EditValue == null)
				return;
			
			MyFileInfo fileInfo = buttonEdit.EditValue as MyFileInfo;
			if (fileInfo == null)
			{
				string newFile = buttonEdit.EditValue as string;
				if(!string.IsNullOrEmpty(newFile))
				{
					fileInfo = new MyFileInfo(newFile);
					buttonEdit.EditValue = fileInfo;
				}
				else
				{
					// A cleared cell is accepted as null, and its row then yields null in
					// ReplacementFiles.
					buttonEdit.EditValue = null;
				}
			}

			if (fileInfo != null && !fileInfo.Exists)
			{
				// Cancelling keeps focus in the editor. ipeGridViewFiles_ValidatingEditor supplies
				// the grid-level message.
				e.Cancel = true;
				buttonEdit.ErrorText = Resources.ERROR_FILE_DOES_NOT_EXIST;
			}
		}

		/// <summary>Displays the corresponding error message when validation failed</summary>
		private void ipeGridViewFiles_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
		{
			// Any failed grid validation shows the missing-file message.
			if (!e.Valid)
				e.ErrorText = Resources.ERROR_FILE_DOES_NOT_EXIST;
		}

		/// <summary>
		/// Shows the fullname in the editor, when switching to the editor
		/// </summary>
		private void repositoryItemButtonEdit1_Enter(object sender, EventArgs e)
		{
			ButtonEdit buttonEdit = sender as ButtonEdit;
			if (buttonEdit == null)
				return;

			if (buttonEdit.EditValue == null)
				return;

			MyFileInfo fileInfo = buttonEdit.EditValue as MyFileInfo;
			if(fileInfo != null)
			{
				// Swaps the MyFileInfo for its full path text so the user edits the whole path.
				// Validating turns it back into a MyFileInfo.
				buttonEdit.EditValue = fileInfo.FullName;
			}
		}

		/// <summary>
		/// Sets the tooltip for the grid if a tooltip is needed
		/// </summary>
		private void ipeGrid1_ItemToolTip(object sender, ref GridItemToolTipEventArgs e)
		{
			// The auto-filter row and invalid handles have no file rows, so no tooltip is shown
			// for them.
			if (e.HitInfo.RowHandle == DevExpress.XtraGrid.GridControl.AutoFilterRowHandle || e.HitInfo.RowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
				return;

			if (e.HitInfo.Column == gridColumnOldFile  || e.HitInfo.Column == gridColumnNewFile)
			{
				// Both file columns show the full path as a tooltip, but only when the cell holds
				// a MyFileInfo.
				MyFileInfo fileInfo = ipeGridViewFiles.GetRowCellValue(e.HitInfo.RowHandle, e.HitInfo.Column) as MyFileInfo;
				if (fileInfo != null)
					e.ToolTip = fileInfo.FullName;
			}
		}
		#endregion CALVETIX.Controls.GridControl EventHandlers

		#region Grid Layout Persistence

		/// <summary>
		/// Save all information about the dialog layout in a special xml settings file
		/// </summary>
		private void SaveDialogLayout()
		{
			string userDataDirectory = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
			// The name is appended without a separator, so the directory string has to end in one
			// for the file to land inside it.
			string fileName = userDataDirectory + SyncFilesDialogLayoutFileName;

			// Write layout changes to file
			if (userDataDirectory != String.Empty)
			{
				DialogLayoutSettings layoutSettings = new DialogLayoutSettings();
				layoutSettings.SaveSettings(fileName, this);
			}
		}

		/// <summary>
		/// Restore persistent Dialog layout from a special xml settings file
		/// </summary>
		private void RestoreDialogLayout()
		{
			// initialize combobox for missing signal handling
			// resources hardcoded to ensure the correct values (String.Format would be more elegant, but it has to work fail-proof here)
			ipeComboBoxEditMissingSignalHandling.Items.Add(Resources.SYNC_KEEP_MISSING_SIGNALS);
			ipeComboBoxEditMissingSignalHandling.Items.Add(Resources.SYNC_DISABLE_MISSING_SIGNALS);
			ipeComboBoxEditMissingSignalHandling.Items.Add(Resources.SYNC_DELETE_MISSING_SIGNALS);
			// Keep is the default until LoadSettings applies a stored index.
			ipeComboBoxEditMissingSignalHandling.SelectedIndex = 0;

			// Try to load file layout and parameters from file in user docs folder
			string userDataDirectory = ApplicationSettings.GetApplicationDataDirectory("UserSettings");
			string fileName = userDataDirectory + SyncFilesDialogLayoutFileName;
			// Without a stored file, the designer sizes and the defaults above remain.
			if (File.Exists(fileName))
			{
				DialogLayoutSettings layoutSettings = new DialogLayoutSettings();
				layoutSettings.LoadSettings(fileName, this);
			}
		}

		/// <summary>
		/// Inner xml settings class for the dialog layout.
		/// </summary>
		internal class DialogLayoutSettings : CommonSettings
		{
			#region Define XML nodes
			/// <summary>
			/// These node names are the keys in files already saved, so renaming one loses that
			/// stored value.
			/// </summary>
			private const string NODE_NAME_SYNC_FILES_LAYOUT		= "SyncFilesDialogLayout";
			internal const string NODE_NAME_DIALOG_WIDTH			= "dialogWidth";
			internal const string NODE_NAME_DIALOG_HEIGHT			= "dialogHeight";
			internal const string NODE_NAME_FIRST_COLUMN_WIDTH		= "oldFileColumnWidth";
			internal const string NODE_NAME_SECOND_COLUMN_WIDTH		= "newFileColumnWidth";
			internal const string NODE_NAME_SHOW_DIFFERENCES_DIALOG	= "showDifferencesDialog";
			internal const string NODE_NAME_REMOVE_MISSING_SIGNALS	= "removeMissingSignals";
			internal const string NODE_NAME_MISSING_SIGNALS_HANDLING= "missingSignalsHandling";
			internal const string NODE_NAME_SHOW_VARIANTS_DIALOG	= "showVariantsDialog";
			#endregion Define XML nodes

			/// <summary>
			/// Load the settings from the specified xml-file
			/// </summary>
			public void LoadSettings(string fileName, IPEFileReplacementDialog dlg)
			{
				// Each value falls back to its default when absent: 500 by 200 for the form, 150
				// and 300 for the columns, unchecked boxes and index 0.
				Load(fileName);

				// retrieve the info and assign it to the dialog
				dlg.Width = GetIntEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_DIALOG_WIDTH, 500);
				dlg.Height = GetIntEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_DIALOG_HEIGHT, 200);
				dlg.gridColumnOldFile.Width = GetIntEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_FIRST_COLUMN_WIDTH, 150);
				dlg.gridColumnNewFile.Width = GetIntEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_SECOND_COLUMN_WIDTH, 300);
				dlg.ipeCheckEditShowDifferences.Checked = GetBoolEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_SHOW_DIFFERENCES_DIALOG, false);
				// The stored index goes straight to SelectedIndex and is read back through the
				// MissingSignalHandling property.
				dlg.ipeComboBoxEditMissingSignalHandling.SelectedIndex = GetIntEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_MISSING_SIGNALS_HANDLING, 0);
				dlg.ipeCheckEditSelectVaraiant.Checked = GetBoolEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_SHOW_VARIANTS_DIALOG, false);
			}

			/// <summary>
			/// Save the settings to the specified xml-file
			/// </summary>
			public void SaveSettings(string fileName, IPEFileReplacementDialog dlg)
			{
				// Writes the same keys that LoadSettings reads, taken from the form's current
				// state at OK time.
				MakeEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_DIALOG_WIDTH, dlg.Width);
				MakeEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_DIALOG_HEIGHT, dlg.Height);
				MakeEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_FIRST_COLUMN_WIDTH, dlg.gridColumnOldFile.Width);
				MakeEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_SECOND_COLUMN_WIDTH, dlg.gridColumnNewFile.Width);
				MakeEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_SHOW_DIFFERENCES_DIALOG, dlg.ipeCheckEditShowDifferences.Checked);
				MakeEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_MISSING_SIGNALS_HANDLING, dlg.ipeComboBoxEditMissingSignalHandling.SelectedIndex);
				MakeEntry(NODE_NAME_SYNC_FILES_LAYOUT, NODE_NAME_SHOW_VARIANTS_DIALOG, dlg.ipeCheckEditSelectVaraiant.Checked);

				// Writes the whole settings document, indented, to the given path.
				Save(fileName, System.Xml.Formatting.Indented);
			}
		}
		#endregion Grid Layout Persistance

		/// <summary>Clean up</summary>
		protected override void Dispose(bool disposing)
		{
			// Only managed disposal releases the designer container, which owns the tooltip
			// controller.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>Designer generated code</summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPEFileReplacementDialog));
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
			this.ipeButtonOK = new CALVETIX.Visual.Controls.IPEButton();
			this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
			this.ipeCheckEditSelectVaraiant = new CALVETIX.Visual.Controls.IPECheckEdit();
			this.ipeCheckEditShowDifferences = new CALVETIX.Visual.Controls.IPECheckEdit();
			this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
			this.ipeComboBoxEditMissingSignalHandling = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
			this.ipeGridFiles = new CALVETIX.Visual.Controls.IPEGrid();
			this.ipeGridViewFiles = new CALVETIX.Visual.Controls.IPEGridView();
			this.gridColumnOldFile = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnNewFile = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.ipeToolTipController1 = new CALVETIX.Visual.Controls.IPEToolTipController(this.components);
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItemGrid = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemSignalHandling = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemOk = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItemCheckEdit = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItemSelectVariant = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
			this.ipeLayout1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditMissingSignalHandling.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridFiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridViewFiles)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSignalHandling)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOk)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectVariant)).BeginInit();
			this.SuspendLayout();
			// 
			// ipeButtonOK
			// 
			resources.ApplyResources(this.ipeButtonOK, "ipeButtonOK");
			this.ipeButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ipeButtonOK.Name = "ipeButtonOK";
			this.ipeButtonOK.StyleController = this.ipeLayout1;
			this.ipeButtonOK.Click += new System.EventHandler(this.ipeButtonOK_Click);
			// 
			// ipeLayout1
			// 
			this.ipeLayout1.Controls.Add(this.ipeCheckEditSelectVaraiant);
			this.ipeLayout1.Controls.Add(this.ipeCheckEditShowDifferences);
			this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
			this.ipeLayout1.Controls.Add(this.ipeComboBoxEditMissingSignalHandling);
			this.ipeLayout1.Controls.Add(this.ipeButtonOK);
			this.ipeLayout1.Controls.Add(this.ipeGridFiles);
			resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
			this.ipeLayout1.Name = "ipeLayout1";
			this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-877, 182, 250, 350);
			this.ipeLayout1.Root = this.layoutControlGroup1;
			// 
			// ipeCheckEditSelectVaraiant
			// 
			resources.ApplyResources(this.ipeCheckEditSelectVaraiant, "ipeCheckEditSelectVaraiant");
			this.ipeCheckEditSelectVaraiant.Name = "ipeCheckEditSelectVaraiant";
			this.ipeCheckEditSelectVaraiant.StyleController = this.ipeLayout1;
			// 
			// ipeCheckEditShowDifferences
			// 
			resources.ApplyResources(this.ipeCheckEditShowDifferences, "ipeCheckEditShowDifferences");
			this.ipeCheckEditShowDifferences.Name = "ipeCheckEditShowDifferences";
			this.ipeCheckEditShowDifferences.StyleController = this.ipeLayout1;
			// 
			// ipeButtonCancel
			// 
			resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
			this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ipeButtonCancel.Name = "ipeButtonCancel";
			this.ipeButtonCancel.StyleController = this.ipeLayout1;
			// 
			// ipeComboBoxEditMissingSignalHandling
			// 
			resources.ApplyResources(this.ipeComboBoxEditMissingSignalHandling, "ipeComboBoxEditMissingSignalHandling");
			this.ipeComboBoxEditMissingSignalHandling.Name = "ipeComboBoxEditMissingSignalHandling";
			this.ipeComboBoxEditMissingSignalHandling.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditMissingSignalHandling.Properties.Buttons"))))});
			this.ipeComboBoxEditMissingSignalHandling.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.ipeComboBoxEditMissingSignalHandling.StyleController = this.ipeLayout1;
			// 
			// ipeGridFiles
			// 
			resources.ApplyResources(this.ipeGridFiles, "ipeGridFiles");
			this.ipeGridFiles.MainView = this.ipeGridViewFiles;
			this.ipeGridFiles.Name = "ipeGridFiles";
			this.ipeGridFiles.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemButtonEdit1});
			this.ipeGridFiles.ToolTipController = this.ipeToolTipController1;
			this.ipeGridFiles.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewFiles});
			this.ipeGridFiles.ItemToolTip += new CALVETIX.Visual.Controls.IPEGrid.ItemToolTipEventHandler(this.ipeGrid1_ItemToolTip);
			// 
			// ipeGridViewFiles
			// 
			this.ipeGridViewFiles.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnOldFile,
            this.gridColumnNewFile});
			this.ipeGridViewFiles.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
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
			this.ipeGridViewFiles.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeGridViewFiles_ValidatingEditor);
			// 
			// gridColumnOldFile
			// 
			resources.ApplyResources(this.gridColumnOldFile, "gridColumnOldFile");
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
			resources.ApplyResources(this.gridColumnNewFile, "gridColumnNewFile");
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
			resources.ApplyResources(this.repositoryItemButtonEdit1, "repositoryItemButtonEdit1");
			this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemButtonEdit1.Buttons"))), resources.GetString("repositoryItemButtonEdit1.Buttons1"), ((int)(resources.GetObject("repositoryItemButtonEdit1.Buttons2"))), ((bool)(resources.GetObject("repositoryItemButtonEdit1.Buttons3"))), ((bool)(resources.GetObject("repositoryItemButtonEdit1.Buttons4"))), ((bool)(resources.GetObject("repositoryItemButtonEdit1.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, resources.GetString("repositoryItemButtonEdit1.Buttons6"), resources.GetObject("repositoryItemButtonEdit1.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("repositoryItemButtonEdit1.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("repositoryItemButtonEdit1.Buttons9"))))});
			this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
			this.repositoryItemButtonEdit1.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEdit1_ButtonClick);
			this.repositoryItemButtonEdit1.Enter += new System.EventHandler(this.repositoryItemButtonEdit1_Enter);
			this.repositoryItemButtonEdit1.Validating += new System.ComponentModel.CancelEventHandler(this.repositoryItemButtonEdit1_Validating);
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemGrid,
            this.layoutControlItemSignalHandling,
            this.layoutControlItemOk,
            this.layoutControlItemCancel,
            this.emptySpaceItem1,
            this.layoutControlItemCheckEdit,
            this.layoutControlItemSelectVariant});
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(578, 186);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItemGrid
			// 
			this.layoutControlItemGrid.Control = this.ipeGridFiles;
			this.layoutControlItemGrid.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItemGrid.Name = "layoutControlItemGrid";
			this.layoutControlItemGrid.Size = new System.Drawing.Size(578, 158);
			this.layoutControlItemGrid.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemGrid.TextVisible = false;
			// 
			// layoutControlItemSignalHandling
			// 
			this.layoutControlItemSignalHandling.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItemSignalHandling.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItemSignalHandling.Control = this.ipeComboBoxEditMissingSignalHandling;
			this.layoutControlItemSignalHandling.Location = new System.Drawing.Point(113, 158);
			this.layoutControlItemSignalHandling.Name = "layoutControlItemSignalHandling";
			this.layoutControlItemSignalHandling.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
			this.layoutControlItemSignalHandling.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItemSignalHandling.Size = new System.Drawing.Size(167, 28);
			this.layoutControlItemSignalHandling.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
			resources.ApplyResources(this.layoutControlItemSignalHandling, "layoutControlItemSignalHandling");
			this.layoutControlItemSignalHandling.TextSize = new System.Drawing.Size(111, 13);
			// 
			// layoutControlItemOk
			// 
			this.layoutControlItemOk.Control = this.ipeButtonOK;
			this.layoutControlItemOk.Location = new System.Drawing.Point(416, 158);
			this.layoutControlItemOk.Name = "layoutControlItemOk";
			this.layoutControlItemOk.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItemOk.Size = new System.Drawing.Size(81, 28);
			this.layoutControlItemOk.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
			this.layoutControlItemOk.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemOk.TextVisible = false;
			// 
			// layoutControlItemCancel
			// 
			this.layoutControlItemCancel.Control = this.ipeButtonCancel;
			this.layoutControlItemCancel.Location = new System.Drawing.Point(497, 158);
			this.layoutControlItemCancel.Name = "layoutControlItemCancel";
			this.layoutControlItemCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItemCancel.Size = new System.Drawing.Size(81, 28);
			this.layoutControlItemCancel.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
			this.layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItemCancel.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(379, 158);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new System.Drawing.Size(37, 28);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItemCheckEdit
			// 
			this.layoutControlItemCheckEdit.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItemCheckEdit.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItemCheckEdit.Control = this.ipeCheckEditShowDifferences;
			this.layoutControlItemCheckEdit.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.layoutControlItemCheckEdit.FillControlToClientArea = false;
			this.layoutControlItemCheckEdit.Location = new System.Drawing.Point(0, 158);
			this.layoutControlItemCheckEdit.Name = "layoutControlItemCheckEdit";
			this.layoutControlItemCheckEdit.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
			this.layoutControlItemCheckEdit.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItemCheckEdit.Size = new System.Drawing.Size(113, 28);
			this.layoutControlItemCheckEdit.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
			resources.ApplyResources(this.layoutControlItemCheckEdit, "layoutControlItemCheckEdit");
			this.layoutControlItemCheckEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.layoutControlItemCheckEdit.TextSize = new System.Drawing.Size(87, 13);
			this.layoutControlItemCheckEdit.TextToControlDistance = 3;
			this.layoutControlItemCheckEdit.Click += new System.EventHandler(this.layoutControlItemCheckEdit_Click);
			// 
			// layoutControlItemSelectVariant
			// 
			this.layoutControlItemSelectVariant.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItemSelectVariant.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItemSelectVariant.Control = this.ipeCheckEditSelectVaraiant;
			this.layoutControlItemSelectVariant.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			this.layoutControlItemSelectVariant.FillControlToClientArea = false;
			this.layoutControlItemSelectVariant.Location = new System.Drawing.Point(280, 158);
			this.layoutControlItemSelectVariant.Name = "layoutControlItemSelectVariant";
			this.layoutControlItemSelectVariant.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
			this.layoutControlItemSelectVariant.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItemSelectVariant.Size = new System.Drawing.Size(99, 28);
			this.layoutControlItemSelectVariant.Spacing = new DevExpress.XtraLayout.Utils.Padding(6, 0, 6, 0);
			resources.ApplyResources(this.layoutControlItemSelectVariant, "layoutControlItemSelectVariant");
			this.layoutControlItemSelectVariant.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			this.layoutControlItemSelectVariant.TextSize = new System.Drawing.Size(70, 13);
			this.layoutControlItemSelectVariant.TextToControlDistance = 3;
			// 
			// IPEFileReplacementDialog
			// 
			this.AcceptButton = this.ipeButtonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.ipeButtonCancel;
			this.Controls.Add(this.ipeLayout1);
			this.Name = "IPEFileReplacementDialog";
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
			this.ipeLayout1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditMissingSignalHandling.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridFiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeGridViewFiles)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSignalHandling)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOk)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectVariant)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
