using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Standard dialog for selecting and saving files.
    /// </summary>
    public class RALVAZAFileSaveDialog: IPEFileDialog
    {
        #region constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <remarks>Constructs a new instance of a dialog for selecting a new file to
        /// be saved, or an existing file to be overwritten. Existing files may either
        /// be prohibited or may ask for confirmation of overwrite.
        /// The following settings are automatically set as defaults:
        ///          Title = "Datei Speichern" (translated),
        ///          AllFilesFilterValid = false,
        ///          CanCreateDirectory = true;
        ///          Filter = "Alle unterstützten Dateien (*.dat)|*.dat|Alle Dateien (*.*)|*.*"
        ///          (translated, Alle unterstützten Dateien = All Supported files).</remarks>
        public RALVAZAFileSaveDialog() 
        {
            // Defaults for saving: the All files filter is not a valid choice, folders can be
            // created and names can be typed in.
            Title = DefaultDialogCaption;
            AllFilesFilterValid = false;
            CanCreateDirectory = true;
            SetFilterOptions(false);
            CanEditNames = true;
        }
        #endregion

        #region public static members
        /// <summary>
        /// Default caption for the dialog title.
        /// </summary>
        /// <remarks>Returns a string containing the caption "Datei Speichern".
        /// </remarks>
        public static string DefaultDialogCaption
        {
            get
            {
                return Properties.Resources.FILE_SAVE_DIALOG_TITLE;
            }
        }
        #endregion

        #region public members
        /// <summary>
        /// Set initial filename for save dialog.
        /// </summary>
        public string InitialFileName
        {
            set
            {
                // Cleared first, so a rejected value also drops any earlier initial name.
                initialFileName = String.Empty;
                if (String.IsNullOrEmpty(value))
                {
                    return;
                }
                // filter out obviously invalid names, e.g. paths, ...
                if (value.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                {
                    return;
                }
                // Only the name part is kept, so "C:\Out\report.dat" becomes "report.dat". A value
                // ending in a separator yields an empty name and is rejected.
                string name = Path.GetFileName(value);
                if (String.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    return;
                }
                initialFileName = name;
            }
        }
        #endregion

        #region overrides
        /// <summary>
        /// Selected filenames.
        /// </summary>
        protected override void CollectSelectedFilenames()
        {
            // Reset first, so an empty editor, or a name whose extension gets replaced, leaves no
            // selection.
            selectedFileNames = null;
            string selectedFile = EditorFileName;
            string selectedDir;
            bool hasSuitableExtension;

            if (selectedFile != String.Empty)
            {
                selectedDir = selectedDirectoryName;
                if (!selectedDir.EndsWith(new string(Path.DirectorySeparatorChar, 1)))
                {
                    selectedDir += Path.DirectorySeparatorChar;
                }

                // Check for filter if extension is missing. Select default extension only
                // if none of the extensions in the filter match the file name
                hasSuitableExtension = false;
                // The first filter that matches the typed name is enough.
                for (int i = 0; i < actualFileFilterExtensions.Length; i++)
                {
                    if (FileNameMatchesFilter(selectedFile, actualFileFilterExtensions[i]))
                    {
                        hasSuitableExtension = true;
                        break;
                    }
                }
                // The corrected name is written back to the editor and the method returns with no
                // selection, so this OK press selects nothing yet.
                if (!hasSuitableExtension)
                {
                    // No filter, set default (unless name has already a valid extension).
                    selectedFile = ReplaceFileNameExtension(selectedFile, null);
                    EditorFileName = selectedFile;
                    return;
                }

                // collect file name
                selectedFileNames = new string[1];
                // Saving always yields exactly one full path.
                selectedFileNames[0] = selectedDir + selectedFile;
            }
        }


        /// <summary>
        /// OK Button title if files are to be selected.
        /// </summary>
        protected override string OkButtonTitleFile
        {
            get
            {
                return Properties.Resources.OK_BUTTON_FILE_SAVE_TEXT;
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
        /// When only valid file names are selected in the from control OK shall Save the
        /// File (Okay is dialog result)
        /// or OK the dialog if directories are selected (change directory only).</remarks>
        /// <param name="fileListHasFokus">If true, keyboard focus is the file list control
        ///                                and the file name edit control is ignored
        ///                                for determination of correct OK button title.</param>
        protected override void CorrectOKButtonState(bool fileListHasFokus)
        {
            // The directory branch requires focus in the file list. While the name editor has
            // focus, OK always means saving.
            if (fileListHasFokus && IsDirectorySelected)
            {
                OpenFileButton.Text = OkButtonTitleDirectory;
                OpenFileButton.DialogResult = DialogResult.None;
                OpenFileButton.Enabled = true;
                openDirctoryOnOK = true;
            }
            else
            {
                OpenFileButton.Text = OkButtonTitleFile;
                // With an empty name, OK is disabled and its result is None, so the dialog cannot
                // close without a name.
                if (EditorFileName.Length > 0)
                {
                    OpenFileButton.DialogResult = DialogResult.OK;
                    OpenFileButton.Enabled = true;
                }
                else
                {
                    OpenFileButton.DialogResult = DialogResult.None;
                    OpenFileButton.Enabled = false;
                }
                openDirctoryOnOK = false;
            }
        }


        /// <summary>
        /// Check if the selected filename is valid after pressing OK.
        /// </summary>
        /// <remarks>This method is called if the user presses OK.
        /// Returns false iff no valid filename is selected, the file or directory
        /// is read-only or not writable, or the overwrite question was dismissed
        /// by No.</remarks>
        /// <returns>false iff no valid filename is selected, the file or directory
        ///          is read-only or not writable, or the overwrite question was
        ///          dismissed by No.</returns>
        protected override bool FileNameAccepted()
        {
            // Stays true unless one of the checks below refuses the name.
            bool saveFileSelected = true;

            if (!IsValidFileNameSelected())
            {
                return false;
            }

            // Index 0 is read only after the validity check has passed.
            FileInfo fileInfo = new FileInfo(selectedFileNames[0]);
            // A new file gets only the folder rights check, and only for drive-letter paths such
            // as "C:\..." on drives that are not network drives. UNC paths fail the ':' test at
            // index 1. The drive is built from the first character, for example "C". Any exception
            // in this check is swallowed and the name stays accepted.
            if (!File.Exists(selectedFileNames[0]))
            {
                // file does not exist, name and path are OK!
                // No further check here, if directory or drive is read-only
                // the exception handler will be called.
                // We can proceed with saving the file.
                // Additionally, for local drives, check if the directory allows creating files.
                try
                {
                    // Check if file path is on a local drive (e.g. C:\...)
                    if ((fileInfo.FullName[1] == ':') && (
                        new IPEFileDirectoryOrDriveInfo(
                            new DriveInfo(fileInfo.FullName.Remove(1))).Type
                        != FileSystemObjectType.Network))
                    {
                        // No check that whole drive is readonly for network drives, only folders.
                        DirectoryInfo directoryInfo = fileInfo.Directory;
                        UserFileAccessRights accessRights = new UserFileAccessRights(directoryInfo.FullName);
                        // A folder without the right to create files blocks the save after the
                        // user is told which folder is read-only.
                        if (!accessRights.canCreateFiles())
                        {
                            IPEMessageBox.Show(
                                String.Format(Properties.Resources.HINT_DIRECTORY_READONLY,
                                              System.IO.Path.GetFileName(directoryInfo.FullName)),
                                              appName.Length > 0 ? appName : " ",
                                              MessageBoxButtons.OK);
                            saveFileSelected = false;
                        }
                    }
                }
                catch
                {
                    // Ignore any error here, will be handled later in exception handler
                }
            }
            else
            {
                // take over file selection
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    // The read-only attribute is checked before access rights, so such a file gets
                    // its own message and no overwrite question.
                    IPEMessageBox.Show(
                        String.Format(Properties.Resources.HINT_FILE_READONLY,
                                      System.IO.Path.GetFileName(selectedFileNames[0])),
                                      appName.Length > 0 ? appName : " ",
                                      MessageBoxButtons.OK);

                    saveFileSelected = false;
                }
                else
                {
                    // Check if we have access rights to write file
                    UserFileAccessRights accessRights = new UserFileAccessRights(fileInfo.FullName);
                    // Write rights are checked only for files without the read-only attribute.
                    if (!accessRights.canWrite())
                    {
                        IPEMessageBox.Show(
                            String.Format(Properties.Resources.HINT_FILE_ACCESS_DENIED,
                                          System.IO.Path.GetFileName(fileInfo.FullName)),
                                          appName.Length > 0 ? appName : " ",
                                          MessageBoxButtons.OK);

                        saveFileSelected = false;
                    }
                    else
                    {
                        // The overwrite question depends on checkFileExistsOnOK; when it is false,
                        // a writable existing file is accepted without asking. Answering No
                        // refuses the name.
                        if (checkFileExistsOnOK)
                        {
                            // Overwrite Protection.
                            // Ask for overwrite if file already exists.
                            saveFileSelected = (IPEMessageBox.Show(
                                    String.Format(Properties.Resources.ASK_OVERWRITE_FILE,
                                                  System.IO.Path.GetFileName(selectedFileNames[0])),
                                                  appName.Length > 0 ? appName : " ",
                                                  MessageBoxButtons.YesNo)
                                    == DialogResult.Yes);
                        }
                    }
                }
            }
            return saveFileSelected;
        }


        /// <summary>
        /// Update file list control selection if contents of filename control changed.
        /// </summary>
        protected override void UpdateDialogWhenFileNameWasEdited()
        {
            // Selects the first entry equal to the typed text, ignoring case, so typing
            // "REPORT.DAT" selects "report.dat". With no match the current selection stays.
            if (FileListControlItemCount > 0)
            {
                string[] entries = FileListControlEntries;
                for (int i = 0; i < FileListControlItemCount; i++)
                {
                    if (entries[i].Equals(EditorFileName, System.StringComparison.OrdinalIgnoreCase))
                    {
                        FileListControlSelectedIndex = i;
                        break;
                    }
                }
            }
           // false: the editor text, not a directory in the list, decides the button state.
           CorrectOKButtonState(false);
        }

        /// <summary>
        /// Extension of the currently selected file filter to be used as default
        /// if adding extensions is enabled.
        /// </summary>
        /// <remarks>Returns the extension of the first file filter of the currently
        /// set filter list if it contains no wildcard.
        /// If no such extension is found the fall back file extension is used.</remarks>
        private string DefaultFileNameExtension
        {
            get
            {
                // Only the first filter entry counts, and at least one entry must exist.
                string ext = actualFileFilterExtensions[0];

                // Example: "*.dat" becomes ".dat", which splits at '.' into "" and "dat" and gives
                // ".dat"; "*.tar.gz" gives ".tar.gz".
                if (ext.StartsWith("*"))
                {
                    ext = ext.Substring(1);
                }

                char[] aux = { '.' };
                string[] Split = ext.Split(aux);
                ext = string.Empty;
                // Segment 0 is the text before the first dot and is skipped. A wildcard segment
                // drops everything collected so far, so "*.*" yields an empty result and the
                // fallback extension is used.
                for (int i = 1; i < Split.Length; i++)
                {
                    if (!Split[i].Contains("*"))
                    {
                        ext += '.' + Split[i];
                    }
                    else
                    {
                        ext = string.Empty;
                    }
                }
                if (ext == string.Empty)
                {
                    ext = fallbackFileExtension;
                }

                return ext;
            }
        }

        /// <summary>
        /// Replace the file extension undependent from the filter that was set.
        /// </summary>
        /// <remarks>Retrieve the filename without extension and concatenate that filename
        /// with the default extension of the current filter list.</remarks>
        /// <param name="oldFileName">filename without path. Extension may be
        ///                           temporary or may miss.</param>
        /// <param name="oldFilters">filer options.</param>
        /// <returns>filename without path with a replaced extension.</returns>
        protected override string ReplaceFileNameExtension(string oldFileName,
                                                           string[] oldFilters)
        {
            // Check if it's a filename with a forced name that must not be anything else
            // (a single filter without wildcard).
            bool readOnly = actualFileFilterExtensions != null
                            && actualFileFilterExtensions.Length == 1
                            && !actualFileFilterExtensions[0].Contains("*");
            // Set before any early return, so switching to a filter list with wildcards unlocks
            // the name again. A single filter without a wildcard, for example "settings.dat",
            // becomes the whole file name.
            FileNameReadOnly = readOnly;
            if (readOnly)
            {
                 // Read only filename, extension is forced (no wildcard found)!
                return actualFileFilterExtensions[0];
            }

            // Check if extension shall be attached
            if (!AddFileExtension)
            {
                // The name is left unchanged when appending is off, the name is empty or no filter
                // is set.
                return oldFileName;
            }
            if (oldFileName.Length < 1)
            {
                return oldFileName;
            }

            // Check preconditions
            if (actualFileFilterExtensions == null || actualFileFilterExtensions.Length < 1)
            {
                return oldFileName;
            }
            // A filter ending in ".*" accepts any extension. A name that already ends in a
            // filter's extension (leading '*' removed) is kept. The first such filter ends the
            // search.
            foreach (string extension in actualFileFilterExtensions)
            {
                if (extension.EndsWith(".*"))
                {
                    return oldFileName;
                }

                if (oldFileName.EndsWith(extension.TrimStart('*')))
                {
                    return oldFileName;
                }
            }

            // Extract filename without extension
            string fileName = ExtractFileNameWithoutExtension(oldFileName, oldFilters);
            // The default is never appended twice: "report.dat" stays as it is when the default is
            // ".dat".
            string defaultExtension = DefaultFileNameExtension;
            if (!String.IsNullOrEmpty(defaultExtension)
                && !fileName.EndsWith(defaultExtension))
            {
                fileName += defaultExtension;
            }

            return fileName;
        }


        /// <summary>
        /// Checks if a filename type is consistent to selected file filter extensions.
        /// </summary>
        /// <remarks>Returns true if filename has one of the file filter
        /// extensions or the filter matches any extension.</remarks>
        /// <param name="fileName">Filename to be checked.</param>
        /// <returns>true iff filename has one of the file filter extensions or the
        ///          filter matches any extension.</returns>
        protected override bool FileExtensionMatches(string fileName)
        {
            // Empty names and missing or empty filter lists count as matching.
            if (String.IsNullOrEmpty(fileName))
            {
                return true;
            }
            if (actualFileFilterExtensions == null)
            {
                return true;
            }
            if (actualFileFilterExtensions.Length < 1)
            {
                return true;
            }

            // if filename suits to any of the filters, everything is OK
            foreach (string extension in actualFileFilterExtensions)
            {
                if (FileNameMatchesFilter(fileName, extension))
                {
                    return true;
                }
            }

            // file name neither matches a specific extension filter nor a filter that matches
            // all extensions. If the edited name has no extension, the default extension
            // is appended.
            bool attachExtension = false;
            bool extensionFound = false;

            // A name without any dot gets the default extension and the method returns true. Past
            // this point, a name containing a dot never returns true.
            if (!EditorFileName.Contains("."))
            {
                extensionFound = true;
                attachExtension = true;
            }
            else
            {
                // A ".*" filter ends the search without appending. Otherwise appending is
                // requested for any filter containing a dot, unless the name already ends in that
                // filter's concrete extension, for example ".txt".
                foreach (string extension in actualFileFilterExtensions)
                {
                    // A filter that allows any extension needs no attached extension.
                    if (extension.EndsWith(".*"))
                    {
                        attachExtension = false;
                        break;
                    }

                    // Search for filter wildcard, then '.'
                    int dotLocationInExtension = extension.LastIndexOf('.');
                    if (dotLocationInExtension >= 0)
                    {
                        attachExtension = true;
                        string localExt = extension.Remove(0, dotLocationInExtension);

                        // Check if the file name already ends with a specific extension of the filter,
                        // e.g. '.txt'.
                        if (!localExt.Contains("*") && fileName.EndsWith(localExt))
                        {
                            attachExtension = false;
                            break;
                        }
                    }
                }
            }

            // When no filter matched, "report.txt" with the single filter "*.dat" gets ".dat"
            // appended in the editor, and the result is still false.
            if (attachExtension)
            {
                string defaultExtension = DefaultFileNameExtension;
                // An empty name clears the editor instead of becoming a bare extension.
                if (String.IsNullOrEmpty(fileName))
                {
                    EditorFileName = String.Empty;
                }
                else if (!fileName.EndsWith(defaultExtension))
                {
                    EditorFileName = fileName + defaultExtension;
                }
            }
            return extensionFound;
        }
        #endregion

    }
}
