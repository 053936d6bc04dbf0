using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Standard dialog for selecting existing files (Open).
    /// </summary>
    public class RALVAZAFileOpenDialog : IPEFileDialog
    {

        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>Constructs a new instance of a dialog for opening existing files
        ///          with predefined settings.
        ///          The following settings are automatically set as defaults:
        ///          Title = "Datei Öffnen" (translated),
        ///          AllFilesFilterValid = true,
        ///          CanCreateDirectory = false;
        ///          Filter = "Alle unterstützten Dateien (*.dat)|*.dat|Alle Dateien (*.*)|*.*"
        ///          (translated, Alle Datendateien = All Supported filters).</remarks>
        public RALVAZAFileOpenDialog()
        {
            // Defaults for opening: the All files filter counts as a valid choice, no folder can
            // be created and names cannot be typed in.
            Title = DefaultDialogCaption;
            AllFilesFilterValid = true;
            CanCreateDirectory = false;
            SetFilterOptions(true);
            CanEditNames = false;
        }

        #endregion

        #region public members 

        /// <summary>
        /// If true the selection of multiple files is allowed.
        /// </summary>
        /// <value>Set to <code>true</code> in order to allow the simultaneous 
        ///         selection of several files. All selected file names will then 
        ///         be retrieved by the <code>FileNames</code> property.
        ///         Keep default <code>false</code> for selection of one file only.</value>
        ///  <seealso cref="IPEFileDialog.FileNames"/>
        ///  <seealso cref="IPEFileDialog.FileName"/>
        public bool Multiselect
        {
            // Write-only; the value is only forwarded to MultiselectAllowed.
            set
            {
                MultiselectAllowed = value;
            }
        }

        /// <summary>
        /// Set initial filename for open dialog; the file of that name in the initial directory
        /// is preselected.
        /// </summary>
        public string InitialFileName
        {
            set
            {
                initialFileName = String.IsNullOrEmpty(value) ? String.Empty : value.Trim();
            }
        }

        #endregion

        #region public static members

        /// <summary>
        /// Default caption for the dialog title.
        /// </summary>
        /// <remarks>Returns a string containing the caption "Datei Öffnen"
        /// ("Open" (translated)).
        /// </remarks>
        public static string DefaultDialogCaption
        {
            get
            {
                return Properties.Resources.FILE_OPEN_DIALOG_TITLE;
            }
        }

        #endregion 

        #region overrides
        /// <summary>
        /// Selected file names.
        /// </summary>
        protected override void CollectSelectedFilenames()
        {
            int count = SelectedItemsCount;
            string directoryName = selectedDirectoryName;

            // Ensure exactly one trailing separator so joining gives a full path: "C:\Data" +
            // "a.dat" gives "C:\Data\a.dat", while a root such as "C:\" is left as it is.
            if (!directoryName.EndsWith(new string(Path.DirectorySeparatorChar, 1)))
            {
                directoryName += Path.DirectorySeparatorChar;
            }
            // With nothing selected the array is not replaced and keeps its earlier content.
            if (count > 0)
            {
                selectedFileNames = new string[count];
                for (int i=0; i<count; i++)
                {
                    selectedFileNames[i] = directoryName + SelectedItems[i];
                }
            }
        }

        /// <summary>
        /// OK Button title if files are to be selected.
        /// </summary>
        protected override string OkButtonTitleFile
        {
            get
            {
                return Properties.Resources.OK_BUTTON_FILE_OPEN_TEXT;
            }
        }

        /// <summary>
        /// OK Button title if directories are to be selected.
        /// </summary>
        protected override string OkButtonTitleDirectory
        {
            get
            {
                return Properties.Resources.OK_BUTTON_DIRECTORY_OPEN_TEXT;
            }
        }

        /// <summary>
        /// Enable or disable OK Button depending on selection.
        /// </summary>
        /// <remarks>During file or directory navigation by keyboard focus may either
        /// be located in the fileList control or the fileName edit control.
        /// The state of the button will depend on the content of the fileName edit
        /// control.
        /// When only file names are selected in the from control OK shall Save the
        /// File (Okay is dialog result)
        /// or OK the dialog if directories are selected (change directory only).
        /// </remarks>
        /// <param name="fileListHasFokus">Iff kyboard focus is in the file list control
        ///                          then ignore file name in the edit control
        ///                          for determination of correct OK button title.</param>
        protected override void CorrectOKButtonState(bool fileListHasFokus)
        {
            // The button is enabled in both branches and fileListHasFokus is not consulted here;
            // only IsDirectorySelected decides the title and the result.
            OpenFileButton.Enabled = true;
            if (IsDirectorySelected)
            {
                OpenFileButton.Text = OkButtonTitleDirectory;
                // DialogResult.None keeps the form open on OK, so the click navigates into the
                // directory instead of closing the dialog.
                OpenFileButton.DialogResult = DialogResult.None;
                openDirctoryOnOK = true;
            }
            else
            {
                OpenFileButton.Text = OkButtonTitleFile;
                OpenFileButton.DialogResult = DialogResult.OK;
                openDirctoryOnOK = false;
            }
        }

        /// <summary>
        /// Check if the selected filename is valid after pressing OK.
        /// </summary>
        /// <remarks>This method is called if the user presses OK.
        /// Returns false iff an existing filename is supposed to be
        /// selected but at least one file in the selection does not exist.</remarks>
        /// <returns>false iff an existing filename was checked and one of the selected
        ///          files does not exist.</returns>
        protected override bool FileNameAccepted()
        {
            bool accepted = true;

            // The existence test runs only after the validity check has passed.
            if (!IsValidFileNameSelected())
            {
                return false;
            }

            if (checkFileExistsOnOK)
            {
                // There is no early exit: every selected file is tested, and one missing file is
                // enough to make the result false.
                foreach (string fileName in selectedFileNames)
                {
                    if (!File.Exists(fileName))
                    {
                        accepted = false;
                    }
                }
            }
            return accepted;
        }
        #endregion
    }
}
