/*
 * Provides a file dialog form for choosing files or directories, for subclasses to finish. A popup
 * tree of drives and folders picks the current directory. A grid lists that directory's
 * sub-directories first, then the files that match the chosen filter, and an edit box holds the
 * file name. Navigation all goes through the popup edit's text: tree focus changes, Up, Back and
 * typed paths set it, and its change handler reloads dirInfos and fileInfos and rebuilds the grid.
 * A FileSystemWatcher on the current directory starts a timer whose tick repeats that refresh.
 * Subclasses supply OK-button state, name collection and acceptance through the abstract members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList.Nodes;

using CALVETIX.Shared;

namespace CALVETIX.Visual.Controls
{
    // Abstract base class for the specialized open and save file dialogs
    public abstract class IPEFileDialog : IPEForm
    {
        /// <summary>
        /// Coalesces watcher notifications: the first event enables it, and the tick disables it
        /// again before refreshing, so a burst of changes within one interval causes a single
        /// reload.
        /// </summary>
        private readonly Timer delayTimer;
        /// <summary>
        /// Paths of folders left through the tree, most recent on top; BeforeFocusNode pushes and
        /// the Back button pops.
        /// </summary>
        private readonly Stack<string> folderHistory;
        /// <summary>
        /// Result of the dialog; null after Cancel or a rejected name, which makes FileName return
        /// an empty string and IsValidFileNameSelected return false.
        /// </summary>
        protected string[] selectedFileNames;
        private bool multiselectAllowed;
        /// <summary>
        /// One normalized pattern list per filter entry, indexed like the combobox items, e.g.
        /// "*.txt;*.log;" or "*.*;".
        /// </summary>
        private string[] fileExtensions;
        /// <summary>
        /// Patterns of the active filter split on ';'; null means no filtering, and UpdateFileList
        /// then lists every file.
        /// </summary>
        protected string[] actualFileFilterExtensions;
        /// <summary>
        /// Last listing of the current directory; UpdateFileList puts these before the files, so a
        /// data-source index below dirInfos.Length denotes a directory row.
        /// </summary>
        private DirectoryInfo[] dirInfos;
        private FileInfo[] fileInfos;
        /// <summary>
        /// When true, OK and double-click navigate into the selected grid directory instead of
        /// returning file names.
        /// </summary>
        protected bool openDirctoryOnOK;
        /// <summary>
        /// Attributes that hide a directory or file from the lists; both are set together by
        /// ShowHiddenAndSystemFiles, and 0 excludes nothing.
        /// </summary>
        private FileAttributes directoryExclusionAttributes;
        private FileAttributes fileExclusionAttributes;
        /// <summary>
        /// When true and the chosen filter contains "*.*", actualFileFilterExtensions is set to
        /// null so every file is listed.
        /// </summary>
        protected bool AllFilesFilterValid;
        private bool CreateDirectoryAllowed;

        protected string appName = string.Empty;
        private string rootDirectoryName = string.Empty;
        protected string selectedDirectoryName = string.Empty;
        private string fileExtensionFilter = string.Empty;
        /// <summary>
        /// One-based, like the Filter string's entries; values of 0 or below select the first entry
        /// when the dialog is shown.
        /// </summary>
        private int fileExtensionFilterIndex = 1;
        protected bool checkFileExistsOnOK = true;
        protected bool AddFileExtension = true;
        protected string initialFileName = string.Empty;
        protected bool supportsFilesWithMultiDottedExtensions = true;
        /// <summary>
        /// Used by ExtractFileNameWithoutExtension when a filter token yields no usable extension;
        /// FallbackExtension replaces it.
        /// </summary>
        protected string fallbackFileExtension = ".txt";

        /// <summary>
        /// Set while the timer tick reloads the lists; a tick that finds it set doubles the timer
        /// interval.
        /// </summary>
        private bool duringFolderUpdate;
        /// <summary>
        /// True only while UpdateFileList assigns a new data source in the save dialog, so focus
        /// changes raised by that assignment leave the typed file name alone.
        /// </summary>
        private bool dontChangeSaveFileName;
        /// <summary>
        /// Set by a double-click in the save dialog so the following focus change does not
        /// overwrite the typed name; cleared by the next grid focus change made while
        /// dontChangeSaveFileName is false.
        /// </summary>
        private bool doubleClickHappened;
        /// <summary>
        /// Makes OnLayout's size setup run once, on the first layout after the window handle
        /// exists.
        /// </summary>
        private bool initialLayoutDone;
        private bool historyListLocked;
        /// <summary>
        /// Created in the Shown handler and set to null again on closing; while it is null
        /// DirectorySelectable accepts every path.
        /// </summary>
        private FileSystemWatcher folderWatcher;
        /// <summary>
        /// Marshalled to the UI thread with Invoke, because FileSystemWatcher raises its events on
        /// a worker thread.
        /// </summary>
        private FileListChangedDelegate FileListChanged;
        /// <summary>
        /// Cleared while code writes the file name box, so EditValueChanged does not turn that text
        /// into a grid row filter.
        /// </summary>
        private bool UpdateFileFilter = true;
        private string initialDirectory = string.Empty;
        /// <summary>
        /// Both sizes are recomputed in OnLayout and applied in the Shown handler; these values
        /// stand until then.
        /// </summary>
        private Size minDlgSize = new Size(400, 280);
        private Size defaultDlgSize = new Size(400, 280);

        private delegate void FileListChangedDelegate();

        #region Constructors

        // Constructor
        public IPEFileDialog()
        {
            // InitializeComponent must run first because every statement below uses a
            // designer-created control.
            this.InitializeComponent();

            // Explicitly clear the design time data source of "treeListDirectoryList" or it will otherwise be
            // serialized into the source code
            this.treeListDirectoryList.DataSource = null;

            // No UI options setting allows hidden or system directories/folders to be navigated by default
            this.directoryExclusionAttributes = FileAttributes.Hidden | FileAttributes.System;
            // No UI options setting allows selecting hidden or system files with this file dialog by default
            this.fileExclusionAttributes = FileAttributes.Hidden | FileAttributes.System;

            // For fast visualization of list contents
            this.folderHistory = new Stack<string>();
            // The timer is only enabled by FileListChangedHandler; its interval starts at 1000 ms
            // and may double in delayTimer_Tick.
            this.delayTimer = new Timer();
            this.delayTimer.Interval = 1000; // Initial delay is 1 s
            this.delayTimer.Tick += this.delayTimer_Tick;

            // Make the screen flickering less visible
            this.Opacity = 0;
        }

        #endregion

        #region IPEFileDialog class properties
        public string ApplicationName { set { this.appName = value; } }
        public bool AddExtension { get => this.AddFileExtension; set => this.AddFileExtension = value; }
        public bool CheckFileExists { set { this.checkFileExistsOnOK = value; } }
        /// <summary>
        /// Returns the first collected name, or an empty string when no selection was collected or
        /// the dialog was cancelled.
        /// </summary>
        public string FileName { get => this.selectedFileNames == null ? string.Empty : this.selectedFileNames[0]; }
        public string[] FileNames { get => this.selectedFileNames; }
        public string Filter { set { this.fileExtensionFilter = value; } }
        public int FilterIndex { get => this.fileExtensionFilterIndex; set => this.fileExtensionFilterIndex = value; }
        /// <summary>
        /// The path is passed through DirectoryInfoHelper.ValidatePathName when assigned, and Shown
        /// uses it only if it starts with RootDirectory.
        /// </summary>
        public string InitialDirectory { set { this.initialDirectory = DirectoryInfoHelper.ValidatePathName(value); } }
        public bool SupportMultiDottedExtensions { set { this.supportsFilesWithMultiDottedExtensions = value; } }

        /// <summary>
        /// An empty root lets navigation reach every logical drive plus the Personal and Desktop
        /// folders; otherwise the Up button and typed paths are kept under this prefix.
        /// </summary>
        public string RootDirectory { set { this.rootDirectoryName = DirectoryInfoHelper.ValidatePathName(value); } }

        // The dialog title that appears on the title bar of the dialog.
        public string Title { set { this.Text = value; } }

        /// <summary>
        /// The getter reads only the file exclusion mask, while the setter writes the same mask to
        /// files and directories, so both are either all shown or both exclude hidden and system
        /// entries.
        /// </summary>
        public bool ShowHiddenAndSystemFiles
        {
            get => this.fileExclusionAttributes == 0;
            set => this.fileExclusionAttributes = this.directoryExclusionAttributes = value ? 0 : FileAttributes.Hidden | FileAttributes.System;
        }

        public bool CanCreateDirectory { get => this.CreateDirectoryAllowed; set => this.CreateDirectoryAllowed = value; }

        /// <summary>
        /// Leading and trailing '*', '.' and ' ' are trimmed before one dot is prepended: "*.csv"
        /// and "csv" both become ".csv". Input that trims to nothing, such as "*.", keeps the
        /// previous fallback.
        /// </summary>
        public string FallbackExtension
        {
            set
            {
                // Enter file extension without the leading dot "." as required by Window conventions. The dot is added automatically.
                var extensions = value.Trim(new char[] { '*', '.', ' ' });
                if (extensions.Length > 0)
                {
                    this.fallbackFileExtension = "." + extensions;
                }   
            }
        }

        protected bool MultiselectAllowed { set { multiselectAllowed = value; } }
        #endregion

        #region IPEFileDialog methods

        // Called after the form and all of its controls have been laid out. Called by Control.Layout.

        protected override void OnLayout(LayoutEventArgs e)
        {
            // Base layout runs first, so the child control sizes read below already reflect it.
            base.OnLayout(e);
            // Runs once, and only after the handle exists, because the size calculation measures
            // fonts and reads the form's non-client size.
            if (this.initialLayoutDone || this.IsHandleCreated == false)
            {
                return;
            }

            // The finally block sets initialLayoutDone even when a measurement throws, so a
            // failure is not retried on every later layout pass.
            try
            {               
                // Set up initial layout of the dialog, which is dependent on the layout of its child controls
                // Set size of buttons imitating combobox or textbox buttons
                var maxHeightOfSingleSizeGridButtons = this.GoBackInFolderHistory.Size.Height;
                // The three small buttons beside the directory edit get one fixed size: the back
                // button's height, with a width at least that height. A 22 px high, 18 px wide
                // button gives 22 x 22 for all three.
                var maxWidthOfSingleSizeGridButtons = Math.Max(this.GoBackInFolderHistory.Size.Width, maxHeightOfSingleSizeGridButtons);
                this.GoBackInFolderHistory.MinimumSize = new Size(maxWidthOfSingleSizeGridButtons, maxHeightOfSingleSizeGridButtons);
                this.GoBackInFolderHistory.MaximumSize = new Size(maxWidthOfSingleSizeGridButtons, maxHeightOfSingleSizeGridButtons);
                this.simpleButtonDirectoryUp.MinimumSize = new Size(maxWidthOfSingleSizeGridButtons, maxHeightOfSingleSizeGridButtons);
                this.simpleButtonDirectoryUp.MaximumSize = new Size(maxWidthOfSingleSizeGridButtons, maxHeightOfSingleSizeGridButtons);
                this.ipeButtonCreateDirectory.MinimumSize = new Size(maxWidthOfSingleSizeGridButtons, maxHeightOfSingleSizeGridButtons);
                this.ipeButtonCreateDirectory.MaximumSize = new Size(maxWidthOfSingleSizeGridButtons, maxHeightOfSingleSizeGridButtons);
                // A 0 width in Minimum/MaximumSize leaves the width free, so only the height is
                // pinned, at least as tall as the small buttons.
                var maxHeightOfDirectoryListButton = Math.Max(this.popupContainerEditDirectoryList.Size.Height, maxHeightOfSingleSizeGridButtons);
                this.popupContainerEditDirectoryList.MinimumSize = new Size(0, maxHeightOfDirectoryListButton);
                this.popupContainerEditDirectoryList.MaximumSize = new Size(0, maxHeightOfDirectoryListButton);

                // Set explicit sizes of dialog buttons
                this.simpleButtonOpenFile.MinimumSize = this.simpleButtonOpenFile.Size;
                this.simpleButtonOpenFile.MaximumSize = this.simpleButtonOpenFile.Size;
                this.simpleButtonOpenFileCancel.MinimumSize = this.simpleButtonOpenFileCancel.Size;
                this.simpleButtonOpenFileCancel.MaximumSize = this.simpleButtonOpenFileCancel.Size;

                // Line heights set by IPETextEdit and IPEComboBoxEdit controls. We want to have a fixed height.
                this.textEditOpenFileName.MinimumSize = new Size(0, this.textEditOpenFileName.Size.Height);
                this.textEditOpenFileName.MaximumSize = new Size(0, this.textEditOpenFileName.Size.Height);
                this.comboBoxEditOpenFileType.MinimumSize = new Size(0, this.comboBoxEditOpenFileType.Size.Height);
                this.comboBoxEditOpenFileType.MaximumSize = new Size(0, this.comboBoxEditOpenFileType.Size.Height);

                // Calculate the minimum size of the dialog box, which has no explicit initial size set. The default dialog
                // size is the minimum required size + a comfortable margin so that all system fonts settings can be accomodated.
                this.minDlgSize = this.GetMinDialogSize();
                // The default size is the computed minimum but at least 666 x 444; a 380 x 300
                // minimum yields 666 x 444, and a 700 x 300 minimum yields 700 x 444.
                this.defaultDlgSize = new Size(Math.Max(this.minDlgSize.Width, 666), Math.Max(this.minDlgSize.Height, 444));
            }
            finally
            {
                this.initialLayoutDone = true;
            }
        }

        /// <summary>
        /// Computes the smallest usable dialog size from font metrics and skin margins, and as a
        /// side effect sets the grid's minimum height.
        /// </summary>
        private Size GetMinDialogSize()
        {
            // Overall minimum size of the dialog, based on minimum size of contained controls
            // Minimum height of the dialog is determined by height of the text label in the grid header and the
            // minimum size of the three support buttons on the right side of the dialog.
            var bigSize = new Size(2048, 2048);
            // Measuring "MMM" in the dialog font gives the height of one text line, which scales
            // every height below.
            var textSize = TextRenderer.MeasureText("MMM", this.Appearance.Font, bigSize, TextFormatFlags.WordBreak);

            // Vertical size of the dialog box is variable but the minimum size is determined by insets of the grid headers and for buttons that imitate
            // the drop-down button of combobox and container selection edit controls
            var headerObjectPaintAPI = DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as DevExpress.Utils.Drawing.SkinHeaderObjectPainter;
            var indicationObjectPaintAPI = DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel.Painter.Indicator as DevExpress.Utils.Drawing.SkinIndicatorObjectPainter;
            // In touch mode, button heights scale by the touch factor and the margin grows from 4
            // to 8.
            var touchUIScaleFactor = DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? DevExpress.XtraEditors.WindowsFormsSettings.TouchScaleFactor : 1f;
            var buttonMargin = DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 8 : 4;
            int textHeight, buttonHeight;
            // Without skin painters the margins are fixed at 6 px (12 px in touch mode). With a 13
            // px text line outside touch mode, textHeight = 19 and buttonHeight = ceil(13 * 1 + 6)
            // = 19.
            if (headerObjectPaintAPI == null || indicationObjectPaintAPI == null)
            {
                textHeight = textSize.Height + (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 12 : 6);
                buttonHeight = (int)Math.Ceiling(textSize.Height * touchUIScaleFactor + 6);
            }
            else
            {
                textHeight = textSize.Height + (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? headerObjectPaintAPI.Element.ActualInfo.TouchContentMargins.Height : headerObjectPaintAPI.Element.ActualInfo.ContentMargins.Height);
                buttonHeight = (int)Math.Ceiling(textSize.Height * touchUIScaleFactor) + (DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? indicationObjectPaintAPI.Element.ActualInfo.TouchContentMargins.Height : indicationObjectPaintAPI.Element.ActualInfo.ContentMargins.Height);
            }
            // The grid must fit a header line plus four button heights plus 20 px and the margin;
            // with the numbers above this is 19 + 4 * 19 + 20 + 4 = 119 px.
            var listMinHeight = textHeight + 4 * buttonHeight + 20 + buttonMargin;
            this.ipeGrid1.MinimumSize = new Size(0, listMinHeight);

            // Horizontal size of the dialog box is the size required by the "Show all files" checkbox, with spacing of
            // the line above (e.g. placed adjacent to the grid) or the width required by the three buttons on the right
            // side of the dialog box.
            var dialogMargin = this.Size.Height - this.ClientSize.Height + this.Padding.Size.Height + this.Margin.Size.Height;
            var dialogBorderWidth = this.Size.Width - this.ClientSize.Width + this.Padding.Size.Width + this.Margin.Size.Width;
            // Width fits the check box, plus two dialog buttons with their margins, plus the
            // frame, and is never below 300. A 150 px check box, 6 px margins, 75 px buttons and a
            // 16 px frame give 150 + 6 + 2 * 81 + 16 = 334.
            var minWidthNeeded = Math.Max(this.ipeCheckEditShowAllFiles.PreferredSize.Width + this.ipeCheckEditShowAllFiles.Margin.Size.Width + (this.simpleButtonOpenFileCancel.Size.Width + this.simpleButtonOpenFileCancel.Margin.Size.Width) * 2 + dialogBorderWidth, 300);

            // The minimum height is the preferred height of the dialog's inner layout control plus the dialog margins
            var minHeightNeeded = this.layoutControl1.PreferredSize.Height + dialogMargin;

            return new Size(minWidthNeeded, minHeightNeeded);
        }

        /// <summary>
        /// Runs once when the form first appears; all list content, the filter combobox and the
        /// watcher are set up here rather than in the constructor, so the public properties set
        /// before showing are respected.
        /// </summary>
        private void FileDialog_Shown(object sender, EventArgs e)
        {
            // Set up initial dialog size
            this.MinimumSize = this.minDlgSize;
            // minDlgSize and defaultDlgSize were filled in by OnLayout, which runs before the form
            // is shown.
            this.Size = this.defaultDlgSize;

            // Make dialog visible after everything is fully set up
            this.Opacity = 1;

            // Hide/show "create directory" button and layout option
            this.ipeButtonCreateDirectory.Enabled = this.CreateDirectoryAllowed;
            // Hiding the layout item too removes the button's slot, so the other top-row controls
            // close the gap.
            this.ipeButtonCreateDirectory.Visible = this.CreateDirectoryAllowed;
            this.layoutControlItem10.Visibility = this.CreateDirectoryAllowed ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            // Initially show/hide hidden and system files/folders
            this.ipeCheckEditShowAllFiles.Checked = this.ShowHiddenAndSystemFiles;

            // Prepare combobox content
            this.comboBoxEditOpenFileType.Properties.BeginInit();
            // Items are rebuilt between BeginInit and EndInit so the combobox does not react to
            // each added entry.
            this.comboBoxEditOpenFileType.Properties.Items.Clear();

            // Take apart the filter string into extension descriptions for the combobox entries and the extension lists used for filtering
            char[] filterSeparator = { '|' };
            char[] extensionSeparator = { ';' };
            // The Filter string alternates description and pattern list, separated by '|'.
            // "Text|txt;*.log|All|" splits into four elements and produces two entries; with an
            // odd element count, the last element is ignored by the integer division.
            string[] filterElements = this.fileExtensionFilter.Split(filterSeparator);
            // One pattern string per description/pattern pair, parallel to the combobox items.
            this.fileExtensions = new string[filterElements.Length / 2];
            for (int i = 0; i < this.fileExtensions.Length; i++)
            {
                // Split into extension description (this.comboBoxEditOpenFileType.Items[i])
                // and extension (this.fileExtensions[i])
                var extensions = filterElements[(i * 2) + 1].Split(extensionSeparator, StringSplitOptions.RemoveEmptyEntries);
                var initialBuilder = new List<string>();
                for (var j = 0; j < extensions.Length; j++)
                {
                    var ext = extensions[j];
                    ext = ext.Trim();

                    // Normalize the extension to a wildcard pattern and skip duplicates
                    if (ext != string.Empty)
                    {
                        // Patterns are normalized: "txt" becomes "*.txt;", ".csv" becomes
                        // "*.csv;", "data." becomes "data.*;", a lone "." becomes "*.*;", and
                        // "*.log" or "a.b" are kept with only ';' appended.
                        string cleanExtension;
                        if (ext.Contains("."))
                        {
                            if (ext.Equals("."))
                            {
                                cleanExtension = "*.*;";
                            }
                            else if (ext.StartsWith("."))
                            {
                                cleanExtension = "*" + ext + ";";
                            }
                            else if (ext.EndsWith("."))
                            {
                                cleanExtension = ext + "*;";
                            }
                            else
                            {
                                cleanExtension = ext + ";";
                            }
                        }
                        else
                        {
                            cleanExtension = "*." + ext + ";";
                        }

                        // Duplicates are dropped ignoring case, so "TXT;txt" yields a single
                        // "*.txt;".
                        if (initialBuilder.Find(delegate (string s) { return s.Equals(cleanExtension, StringComparison.OrdinalIgnoreCase); }) == null)
                        {
                            initialBuilder.Add(cleanExtension);
                        }
                    }
                }

                // From here the remaining 'initialBuilder' will provide all unique extensions for matching with [UpdateFileList]()
                foreach (var extension in initialBuilder)
                {
                    // The unique patterns are concatenated, each already ending in ';', e.g.
                    // "*.txt;*.log;".
                    this.fileExtensions[i] += extension;
                }

                // Default when no file extensions were provided: Standard system filter for all files
                if (string.IsNullOrEmpty(this.fileExtensions[i]))
                {
                    // An entry whose pattern part is empty or only separators filters nothing: it
                    // becomes "*.*;".
                    this.fileExtensions[i] = "*.*;";
                }

                // Create descriptions for filters in combobox
                var extensionFormatted = this.fileExtensions[i].TrimEnd(';').Replace(";", "; ");
                // The label uses the patterns joined with "; ". "Text" with "*.txt;*.log;" becomes
                // "Text (*.txt; *.log)", an empty description shows just "*.txt; *.log", and a
                // description already containing "(*." is kept unchanged.
                if (filterElements[i * 2].Length < 1)
                {
                    // The filter was set without a description, so use [extensionFormatted] as a description
                    this.comboBoxEditOpenFileType.Properties.Items.Add(extensionFormatted);
                }
                else if (filterElements[i * 2].Contains("(*."))
                {
                    // Description item contains an extension, use as is
                    this.comboBoxEditOpenFileType.Properties.Items.Add(filterElements[i * 2]);
                }
                else
                {
                    // Build full description from lacking description item and extensions list
                    this.comboBoxEditOpenFileType.Properties.Items.Add(filterElements[(i * 2)] + " (" + extensionFormatted + ")");
                }
            }

            // Assigning SelectedIndex on the next line raises SelectedIndexChanged when the index
            // changes, which sets the active filter and refreshes the grid.
            this.comboBoxEditOpenFileType.Properties.EndInit();

            // Set desired file extension filter
            this.comboBoxEditOpenFileType.SelectedIndex = this.fileExtensionFilterIndex > 0 ? this.fileExtensionFilterIndex - 1 : 0;

            // Initialize file list view: Allow selection of multiple folders and files
            this.ipeGridView1.OptionsSelection.MultiSelect = this.multiselectAllowed;

            // Initialize directory list view:
            // Add root folders to the directory list control. If no root folder is provided, default logical drives are used.
            this.InitRootDirectory();

            // Initialize FileSystemWatcher with default values.
            this.folderWatcher = new FileSystemWatcher();
            // All four watcher events lead to the same delayed refresh; the watcher starts raising
            // events only once DirectorySelectable gives it a path.
            this.folderWatcher.Created += new FileSystemEventHandler(this.folderWatcher_Changed);
            this.folderWatcher.Deleted += new FileSystemEventHandler(this.folderWatcher_Changed);
            this.folderWatcher.Changed += new FileSystemEventHandler(this.folderWatcher_Changed);
            this.folderWatcher.Renamed += new RenamedEventHandler(this.folderWatcher_Renamed);
            this.FileListChanged = new FileListChangedDelegate(this.FileListChangedHandler);

            // Select the initial directory if one was given
            try
            {
                // The lock keeps BeforeFocusNode from pushing the folders visited while the
                // initial directory is selected onto the Back history.
                this.historyListLocked = true;

                if (string.IsNullOrEmpty(this.initialDirectory))
                {
                    // Returning inside try still runs the finally block, so the watcher setup, the
                    // file name preset and the focus step happen even without an initial
                    // directory.
                    return;
                }

                // An empty root name lets every initial directory through, since every string
                // starts with the empty string.
                if (this.initialDirectory.StartsWith(this.rootDirectoryName))
                {
                    this.SetNewDirectory(this.initialDirectory);
                }
            }
            finally
            {
                // Points the watcher at whichever directory ended up selected; its result is
                // ignored here.
                this.DirectorySelectable(this.selectedDirectoryName);
                this.historyListLocked = false;

                // Preset the file name of RALVAZAFileSaveDialog with the initial file name,
                // adding the extension of the selected filter if required; the open dialog
                // preselects the file of that name instead.
                try
                {
                    // The save dialog writes the initial name into the edit box, adding a filter
                    // extension when needed; the open dialog selects the matching grid row
                    // instead.
                    if (this is RALVAZAFileSaveDialog && this.initialFileName != string.Empty)
                    {
                        if (this.AddFileExtension)
                        {
                            // Avoid keeping trailing extensions without their dot and symbol, e.g. "mf4b" instead of "*.mf4b"
                            var extensions = this.fileExtensions[Math.Max(this.fileExtensionFilterIndex - 1, 0)].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            // Collects the last dot-separated part of each pattern of the current
                            // filter, skipping wildcard parts. "*.mf4;*.*" yields ["mf4"];
                            // "*.tar.gz" yields ["gz"].
                            var remainingExtensions = new List<string>();
                            for (var i = 0; i < extensions.Length; i++)
                            {
                                var seperators = extensions[i].Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                                // A pattern without a dot, such as "*", splits into fewer than two
                                // parts and contributes nothing.
                                if (seperators.Length > 1)
                                {
                                    // Reduce multi-dotted extensions to their last chunk
                                    var addition = seperators[seperators.Length - 1];
                                    if (!addition.Contains("*"))
                                    {
                                        remainingExtensions.Add(addition);
                                    }
                                }
                            }

                            // Compare lower-case filenames only
                            var splittedFileName = this.initialFileName.Split('.');
                            // The name's last dotted part is lower-cased before an ordinal
                            // comparison with the collected extensions, which keep the case the
                            // filter gives them.
                            var containsKnownExtension = false;
                            if (splittedFileName.Length > 1)
                            {
                                var containedFileNameExtension = splittedFileName[splittedFileName.Length - 1].ToLower();
                                foreach (string knownExtension in remainingExtensions)
                                {
                                    if (knownExtension.Equals(containedFileNameExtension))
                                    {
                                        containsKnownExtension = true;
                                        break;
                                    }
                                }
                            }

                            // With the filter "*.mf4", "run.txt" becomes "run.mf4" (the last part
                            // is replaced) and "run" becomes "run.mf4" (nothing is dropped,
                            // because the loop below starts after the only part). A name that
                            // already ends in ".mf4" stays unchanged.
                            if (!containsKnownExtension && remainingExtensions.Count > 0)
                            {
                                // Default file extension set if file name contains unkown extension
                                var fileBuilder = splittedFileName[0];
                                for (int i = 1; i < splittedFileName.Length - 1; i++)
                                {
                                    fileBuilder += ("." + splittedFileName[i]);
                                }

                                this.initialFileName = fileBuilder + "." + remainingExtensions[0];
                            }
                        }

                        // Setting the text raises EditValueChanged, which applies the name as a
                        // row filter on the grid.
                        this.EditorFileName = this.initialFileName;
                    }
                    else if (this.initialFileName != string.Empty && this.ipeGrid1.DataSource is List<IPEFileDirectoryOrDriveInfo> content)
                    {
                        // The open dialog preselects the file of that name, if it is listed.
                        var index = content.FindIndex(item => item.Type != FileSystemObjectType.Directory && item.Name.Equals(this.initialFileName));
                        // The name must equal a listed file name exactly, case included;
                        // directories are never preselected.
                        if (index >= 0)
                        {
                            this.FileListControlSelectedIndex = index;
                        }
                    }
                }
                catch
                {
                }

                // Prepare user input edit control so that user can enter a filename right away
                this.textEditOpenFileName.Focus();
            }
        }

        /// <summary>
        /// Initializes the TreeListDirectory control with root folder(s).
        /// If no root folder is specified, logical drives are used.
        /// </summary>
        private void InitRootDirectory()
        {
            // DirectoryInfo and DriveInfo contain the same properties,
            // so create a common placeholder to store first element in.
            IPEFileDirectoryOrDriveInfo firstDirInfo = null;

            // Check if a root folder was specified.
            if (!string.IsNullOrEmpty(this.rootDirectoryName))
            {
                // Root folder was specified. Check if it is a Windows logical drive
                // or an actual directory and create either DriveInfo or DirectoryInfo object.
                bool isDrive = false;
                // A root counts as a drive only when it equals a GetLogicalDrives string exactly,
                // such as "C:\\"; any other root is treated as a directory.
                foreach (var drive in Directory.GetLogicalDrives())
                {
                    if (drive.Equals(this.rootDirectoryName))
                    {
                        isDrive = true;
                        break;
                    }
                }

                if (isDrive)
                {
                    // specified root folder is a Windows logical drive
                    firstDirInfo = new IPEFileDirectoryOrDriveInfo(new DriveInfo(this.rootDirectoryName));
                }
                else
                {
                    // specified root folder is a directory
                    var subDirInfo = new DirectoryInfo(this.rootDirectoryName);
                    firstDirInfo = new IPEFileDirectoryOrDriveInfo(subDirInfo);
                }

                // Root nodes hold the display name and the full path in the tree's two columns;
                // HasChildren = true shows an expand button so sub-folders can be loaded later, in
                // BeforeExpand.
                var firstRootNode = this.treeListDirectoryList.AppendNode(new object[] { firstDirInfo.Name, firstDirInfo.FullName }, (TreeListNode)null);
                firstRootNode.HasChildren = true;
            }
            else
            {
                // If no root folder was specified, default logical drives are used.
                foreach (var drive in Directory.GetLogicalDrives())
                {
                    // Without a root, one node per logical drive is added; firstDirInfo remembers
                    // the first one, which is the node expanded at the end.
                    var driveInfo = new DriveInfo(drive);
                    if (firstDirInfo == null)
                    {
                        firstDirInfo = new IPEFileDirectoryOrDriveInfo(driveInfo);
                    }

                    var rootNode = this.treeListDirectoryList.AppendNode(new object[] { driveInfo.Name, drive }, (TreeListNode)null);
                    rootNode.HasChildren = true;
                }

                // Add extra "special" folders: "My Documents" and "Desktop".
                var specialDirectoryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The Personal and Desktop folders are appended after the drives; an empty path
                // from GetFolderPath skips the entry.
                if (!string.IsNullOrEmpty(specialDirectoryPath))
                {
                    var specialDirectoryInfo = new DirectoryInfo(specialDirectoryPath);
                    if (firstDirInfo == null)
                    {
                        firstDirInfo = new IPEFileDirectoryOrDriveInfo(specialDirectoryInfo);
                    }

                    var rootNode = this.treeListDirectoryList.AppendNode(new object[] { specialDirectoryInfo.Name, specialDirectoryPath }, (TreeListNode)null);
                    rootNode.HasChildren = true;
                }

                specialDirectoryPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                if (!string.IsNullOrEmpty(specialDirectoryPath))
                {
                    var specialDirectoryInfo = new DirectoryInfo(specialDirectoryPath);
                    if (firstDirInfo == null)
                    {
                        firstDirInfo = new IPEFileDirectoryOrDriveInfo(specialDirectoryInfo);
                    }

                    var rootNode = this.treeListDirectoryList.AppendNode(new object[] { specialDirectoryInfo.Name, specialDirectoryPath }, (TreeListNode)null);
                    rootNode.HasChildren = true;
                }
            }

            // The first root node is expanded, which loads its sub-folders through BeforeExpand,
            // except when the first entry is removable, network, CD-ROM or file; every type not
            // listed falls to the default branch and is expanded.
            if (firstDirInfo != null)
            {
                switch (firstDirInfo.Type)
                {
                    case FileSystemObjectType.Removable:
                    case FileSystemObjectType.Network:
                    case FileSystemObjectType.CDRom:
                    case FileSystemObjectType.File:
                        break;
                    case FileSystemObjectType.Directory:
                        this.treeListDirectoryList.Nodes[0].Expanded = true;
                        break;
                    case FileSystemObjectType.Unknown:
                    case FileSystemObjectType.NoRootDirectory:
                    default:
                        this.treeListDirectoryList.Nodes[0].Expanded = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Initializes the directory list control with (initial) list of sub-folders for the given path.
        /// </summary>
        /// <param name="path">Path of the folder.</param>
        /// <param name="parentNode">Node in the tree view in which to add sub-folders.</param>
        private void InitFolders(string path, TreeListNode parentNode)
        {
            // Appends the sub-folders of path under parentNode as lazily loaded nodes; the unbound
            // load bracket batches the additions into one tree update.
            this.treeListDirectoryList.BeginUnboundLoad();

            try
            {
                // Get all non-hidden sub-directories of the given directory.
                var subDirInfos = DirectoryInfoHelper.GetNonHiddenDirectories(new DirectoryInfo(path), this.directoryExclusionAttributes);
                if (subDirInfos != null)
                {
                    // Add non-hidden sub-directories to the parent node.
                    foreach (var subDirInfo in subDirInfos)
                    {
                        // Each child also gets HasChildren = true, so its own sub-folders are read
                        // only when it is expanded.
                        this.treeListDirectoryList.AppendNode(new object[] { subDirInfo.Name, subDirInfo.FullName }, parentNode).HasChildren = true;
                    }
                }
            }
            catch
            {
                // Do nothing here.
            }

            // EndUnboundLoad runs after the catch, so the tree leaves batch mode even when reading
            // the directory failed and the node stays empty.
            this.treeListDirectoryList.EndUnboundLoad();
        }

        private void IPEFileDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops events and detaches the handlers before the form goes away; afterwards
            // folderWatcher is null and DirectorySelectable accepts any path.
            if (this.folderWatcher != null)
            {
                this.folderWatcher.EnableRaisingEvents = false;
                this.folderWatcher.Created -= this.folderWatcher_Changed;
                this.folderWatcher.Deleted -= this.folderWatcher_Changed;
                this.folderWatcher.Changed -= this.folderWatcher_Changed;
                this.folderWatcher.Renamed -= this.folderWatcher_Renamed;
                this.folderWatcher = null;
            }
        }

        // Client clicks the OK / Open / Save button
        private void simpleButtonOpenFile_Click(object sender, EventArgs e)
        {
            // The OK button's DialogResult is OK; HandleOpenFileButtonPressed may set it back to
            // None to keep the dialog open.
            this.HandleOpenFileButtonPressed();
        }

        // Client clicks the Cancel button
        private void simpleButtonOpenFileCancel_Click(object sender, EventArgs e)
        {
            // Clears the result so FileName and FileNames report nothing after Cancel.
            this.selectedFileNames = null;
        }

        // Extension of selected file type changed: update the file list and the extension of the entered file name
        private void comboBoxEditOpenFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The previous patterns are kept so ReplaceFileNameExtension can see which extension
            // the current name may carry.
            var formerFilter = this.actualFileFilterExtensions;

            this.fileExtensionFilterIndex = this.comboBoxEditOpenFileType.SelectedIndex + 1;
            // SelectedIndex -1 gives an index of 0; the previous value is restored and nothing
            // else changes.
            if (this.fileExtensionFilterIndex <= 0) {

                // No valid selection: restore the previous value
                this.comboBoxEditOpenFileType.EditValue = this.comboBoxEditOpenFileType.OldEditValue;
                return;
            }

            var fileExtensions = this.fileExtensions[this.fileExtensionFilterIndex - 1];
            char[] splitter = { ';' };
            // "*.txt;*.log;" becomes ["*.txt", "*.log"]; the trailing ';' produces no empty entry.
            this.actualFileFilterExtensions = fileExtensions.Split(splitter, StringSplitOptions.RemoveEmptyEntries);

            // With AllFilesFilterValid, a filter containing "*.*" is replaced by null so
            // UpdateFileList lists every file.
            if (this.ContainsAllFilesFilter(this.actualFileFilterExtensions) && this.AllFilesFilterValid) {
                this.actualFileFilterExtensions = null;
            }

            // The name is captured before the list refresh, because refocusing grid rows can
            // rewrite the edit box.
            var editorString = this.EditorFileName;
            this.UpdateFileList();
            // The flag stays false while the rewritten name is stored, so that text does not
            // become a grid row filter.
            this.UpdateFileFilter = false;
            this.EditorFileName = this.ReplaceFileNameExtension(editorString, formerFilter);
            this.UpdateFileFilter = true;
        }

        // Client clicks the "up" button
        private void simpleButtonDirectoryUp_Click(object sender, EventArgs e)
        {
            // Up is ignored at the top of the tree and wherever the parent lies outside
            // RootDirectory (compared ignoring case).
            var selectedDirectory = this.SelectedDirectoryInfo();
            if (selectedDirectory != null && selectedDirectory.Parent != null &&
                selectedDirectory.Parent.FullName.StartsWith(this.rootDirectoryName, StringComparison.OrdinalIgnoreCase))
            {
                // Adjust the tree node selection
                var selectedNode = this.treeListDirectoryList.Selection[0];
                if (selectedNode != null && selectedNode.ParentNode != null)
                {
                    // Focusing the parent tree node raises FocusedNodeChanged, which switches the
                    // directory and records Back history.
                    this.treeListDirectoryList.SetFocusedNode(selectedNode.ParentNode);
                }
                else
                {
                    // Without a parent node in the tree, the parent path is set directly.
                    this.SetNewDirectory(selectedDirectory.Parent.FullName);
                }
            }
        }

        // Select tree node given a directory path
        private void SelectDirectory(TreeListNodes nodes, string path)
        {
            // Separators are appended to both sides so "C:\\Data" does not match inside
            // "C:\\Data2\\".
            var adaptedPath = path + (path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? "" : Path.DirectorySeparatorChar.ToString());
            foreach (TreeListNode n in nodes)
            {
                // Walks down the tree by prefix: for "C:\\Data\\Sub" the root "C:\\" matches and
                // is expanded, which loads its children, then "C:\\Data", then the exact node
                // "C:\\Data\\Sub" is focused.
                var candidate = n.GetDisplayText("FullName");
                var adaptedCandidate = candidate + (candidate.EndsWith(Path.DirectorySeparatorChar.ToString()) ? "" : Path.DirectorySeparatorChar.ToString());
                if (adaptedPath.StartsWith(adaptedCandidate, StringComparison.OrdinalIgnoreCase))
                {
                    // Expanding fires BeforeExpand, so the children searched by the recursive call
                    // below are loaded first.
                    n.Expanded = true;
                    if (path.Equals(candidate, StringComparison.OrdinalIgnoreCase))
                    {
                        this.treeListDirectoryList.SetFocusedNode(n);
                    }
                    else
                    {
                        this.SelectDirectory(n.Nodes, path);
                    }

                    // Only the first matching node at each level is followed.
                    return;
                }
            }

            // Directory was not found, so select none of the nodes.
            this.treeListDirectoryList.SetFocusedNode(null);
        }

        /// <summary>
        /// Pops the last visited folder and shows it; the button is disabled once the stack is
        /// empty.
        /// </summary>
        private void GoBackInFolderHistory_Click(object sender, EventArgs e)
        {
            // Prevent other events e.g. FocusedNodeChanged
            this.historyListLocked = true;

            try
            {
                // The lock set above keeps BeforeFocusNode from pushing the folder being left,
                // which would make Back switch between two folders.
                var folderpath = this.folderHistory.Pop();

                // FocusedNodeChanged event method will set popupContainerEdit text and this.selectedDirectoryName
                // Keep these two in sync in case someone calls this method programmatically
                this.popupContainerEditDirectoryList.Text = folderpath;
                // Also validates the path with the watcher and repeats the text assignment; the
                // handler for the text change reloads the grid and selects the tree node.
                this.SetNewDirectory(folderpath);

                if (this.folderHistory.Count < 1)
                {
                    this.GoBackInFolderHistory.Enabled = false;
                }
            }
            finally
            {
                this.historyListLocked = false;
            }
        }

        private void UpdateDirectoryTreeNode()
        {
            // use the trick of collapsing and expanding the node to refresh the folder list.
            var directory = this.treeListDirectoryList.FocusedNode;
            // Reloads the focused node's children: clearing them, marking HasChildren and
            // collapsing and re-expanding triggers BeforeExpand, which calls InitFolders again.
            if (directory != null) {
                this.treeListDirectoryList.BeginUnboundLoad();
                try
                {
                    directory.Nodes.Clear();
                    directory.HasChildren = true;
                }
                finally {
                    this.treeListDirectoryList.EndUnboundLoad();
                }

                directory.Expanded = false;
                directory.Expanded = true;
            }
        }

        /// <summary>Create directory with std. name, as known from GIMP and Windows Explorer, in form of [New folder],
        /// inside the currently selected directory</summary>
        private void ipeButtonCreateDirectory_Click(object sender, EventArgs e)
        {
            // The new folder gets the resource's default name; if it exists, " (2)", " (3)" and so
            // on are appended until a free name is found, e.g. "X" exists, "X (2)" exists, so "X
            // (3)" is created.
            if (this.selectedDirectoryName != string.Empty)
            {
                var directoryToBeCreated = this.selectedDirectoryName;
                if (!directoryToBeCreated.EndsWith(Path.DirectorySeparatorChar.ToString())) {
                    directoryToBeCreated += Path.DirectorySeparatorChar;
                }

                directoryToBeCreated += Properties.Resources.NEW_DIRECTORY_DEFAULT_NAME;
                if (Directory.Exists(directoryToBeCreated))
                {
                    var folderIndex = 2; // Start from index 2
                    var newDirectoryName = directoryToBeCreated + " (" + folderIndex.ToString() + ")";
                    while (Directory.Exists(newDirectoryName))
                    {
                        folderIndex++;
                        newDirectoryName = directoryToBeCreated + " (" + folderIndex.ToString() + ")";
                    }
                    
                    directoryToBeCreated = newDirectoryName;
                }

                try
                {
                    // Any failure in creation or refresh ends in the empty catch, leaving the
                    // lists as they were.
                    if (Directory.CreateDirectory(directoryToBeCreated).Parent == null)
                    {
                        return;
                    }

                    // The tree node, the cached listing and the grid are refreshed in that order,
                    // since the grid is built from the listing.
                    this.UpdateDirectoryTreeNode();
                    this.UpdateDirectoryInfo();
                    this.UpdateFileList();

                    // Fast-forward selection to make renaming quick and easy
                    for (int i = 0; i < this.ipeGridView1.RowCount; i++)
                    {
                        // Grid rows are mapped to data-source indices to find the new folder by
                        // full path, compared case-sensitively, and then focus and select it.
                        var index = this.ipeGridView1.GetDataSourceRowIndex(i);
                        var currentItem = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGridView1.DataSource)[index];
                        if (currentItem.FullName.Equals(directoryToBeCreated))
                        {
                            this.ipeGridView1.Focus();
                            this.FileListControlSelectedIndex = i;
                            break;
                        }
                    }
                }
                catch
                {
                    // Directory could not be created
                }
            }
        }

        private void textEditOpenFileName_EditValueChanged(object sender, EventArgs e)
        {
            this.UpdateDialogWhenFileNameWasEdited();
        }

        private void textEditOpenFileName_Validating(object sender, CancelEventArgs e)
        {
            // Check whether file name contains invalid characters and cancel validation if so
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            // Characters from Path.GetInvalidFileNameChars set an error text on the edit and
            // cancel validation, which keeps the focus in the edit box.
            if (this.EditorFileName.IndexOfAny(invalidFileNameChars) >= 0)
            {
                this.textEditOpenFileName.ErrorText = Properties.Resources.ERROR_INVALID_FILE_NAME_CHARACTER;
                e.Cancel = true;
            }

            // The base FileExtensionMatches always returns true, and its result is not used here.
            this.FileExtensionMatches(this.EditorFileName);
        }

        /// <summary>
        /// Show/hide hidden and system files/folders when checkbox is clicked
        /// </summary>
        private void ipeCheckEditShowAllFiles_CheckStateChanged(object sender, EventArgs e)
        {
            // The setter changes both exclusion masks, so directories and files are re-read before
            // the grid is rebuilt.
            this.ShowHiddenAndSystemFiles = this.ipeCheckEditShowAllFiles.Checked;
            this.UpdateDirectoryInfo();
            this.UpdateFileList();
        }

        /// <summary>
        /// The OK button state depends on whether the grid or one of the edit controls has focus;
        /// the edits' Enter events also go to the LostFocus handler.
        /// </summary>
        private void ipeGridView1_GotFocus(object sender, EventArgs e)
        {
            this.CorrectOKButtonState(true);
        }

        private void ipeGridView1_LostFocus(object sender, EventArgs e)
        {
            this.CorrectOKButtonState(false);
        }

        private void ipeGridView1_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicks outside a data row, such as on headers or empty space, are ignored.
            var pt = this.ipeGrid1.PointToClient(Control.MousePosition);
            GridHitInfo hitInfo = this.ipeGridView1.CalcHitInfo(pt);
            if (hitInfo.InRow == false)
            {
                return;
            }

            var index = this.ipeGridView1.FocusedRowHandle;
            if (index < 0 || index >= this.ipeGridView1.RowCount)
            {
                return;
            }

            // In directory mode, double-clicking a sub-directory row opens it; double-clicking a
            // file row finds no directory of that name and changes nothing.
            if (this.openDirctoryOnOK == true)
            {
                // Marks the double-click so the next focus change leaves the typed save name
                // alone.
                if (this is RALVAZAFileSaveDialog)
                {
                    this.doubleClickHappened = true;
                }

                var selectedDirectory = this.SelectedDirectoryInfo();
                if (selectedDirectory != null)
                {
                    var pathIndex = this.ipeGridView1.GetDataSourceRowIndex(index);
                    var path = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGridView1.DataSource)[pathIndex].Name;
                    // The row's name is used as the search pattern under the current directory; a
                    // match yields that sub-directory.
                    var newDirectory = selectedDirectory.GetDirectories(path);
                    if (newDirectory.Length != 0)
                    {
                        if (this.treeListDirectoryList.Selection.Count > 0)
                        {
                            var selectedNode = this.treeListDirectoryList.Selection[0];
                            // Expanding loads the children, so the matching tree node can be found
                            // and focused; focusing it switches the directory.
                            selectedNode.Expanded = true;
                            var nodeFound = false;
                            foreach (TreeListNode subNode in selectedNode.Nodes)
                            {
                                string directoryPath = subNode.GetDisplayText("FullName");
                                if (newDirectory[0].FullName.Equals(directoryPath, StringComparison.OrdinalIgnoreCase))
                                {
                                    this.treeListDirectoryList.SetFocusedNode(subNode);
                                    nodeFound = true;
                                    break;
                                }
                            }

                            // A sub-directory with no tree node, such as one with excluded
                            // attributes or one whose listing failed, produces the access-denied
                            // hint.
                            if (!nodeFound) {
                                IPEMessageBox.Show(string.Format(Properties.Resources.HINT_DIRECTORY_ACCESS_DENIED, newDirectory[0].FullName), this.appName.Length > 0 ? this.appName : " ", MessageBoxButtons.OK);
                            }
                        }
                        else
                        {
                            this.SetNewDirectory(newDirectory[0].FullName);
                        }
                    }
                }

                this.CorrectOKButtonState(true);
            }
            else
            {
                // In file mode a double-click works like OK: collect names, ask the subclass to
                // accept them, then close with OK.
                this.CollectSelectedFilenames();
                if (this.IsValidFileNameSelected())
                {
                    // If FileNameAccepted() returns false, overwriting will not be allowed
                    if (this.FileNameAccepted() == false)
                    {
                        return;
                    }

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }
        
        /// <summary>
        /// Preset the filename being displayed in the file name input edit control to the files name being selected in the grid view
        /// </summary>
        private void UpdateFileNameFromGridViewSelection()
        {
            // Because directories come first in the data source, a data index at or above
            // dirInfos.Length is a file; with 3 directories, data index 3 is the first file.
            var index = this.ipeGridView1.FocusedRowHandle;
            var dirItemCount = this.dirInfos != null ? this.dirInfos.Length : 0;
            if (index >= 0 && index <= this.ipeGridView1.RowCount)
            {
                var dataIndex = this.ipeGridView1.GetDataSourceRowIndex(index);
                if (dataIndex >= dirItemCount) // Only files, not directories
                {
                    // Disable filtering while setting the edit box text, otherwise the rows are filtered by the entered name
                    this.UpdateFileFilter = false;
                    // The open dialog always copies the row name into the edit box; the save
                    // dialog does not while a list refresh or a double-click is in progress.
                    if (this is RALVAZAFileSaveDialog == false || (!this.dontChangeSaveFileName && !this.doubleClickHappened)) {
                        this.textEditOpenFileName.Text = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGridView1.DataSource)[dataIndex].Name;
                    }

                    // Only keep "dont change" until mouse button is released again
                    if (!this.dontChangeSaveFileName) {
                        this.doubleClickHappened = false;
                    }

                    this.UpdateFileFilter = true;
                }
            }

            this.CorrectOKButtonState(true);
        }

        private void ipeGridView1_Click(object sender, EventArgs e)
        {
            // A click on empty space below the rows moves focus to the file name edit; clicks on
            // other non-row areas do nothing.
            var pt = this.ipeGrid1.PointToClient(Control.MousePosition);
            var hitInfo = this.ipeGridView1.CalcHitInfo(pt);
            if (hitInfo.InRow == false)
            {
                if (hitInfo.HitTest == GridHitTest.EmptyRow) {
                    // Clicking the empty area moves the focus to the file name input
                    this.textEditOpenFileName.Focus();
                }

                return;
            }

            this.UpdateFileNameFromGridViewSelection();
        }

        /// <summary>
        /// Preset the filename being displayed in the file name input edit control
        /// to the files name being selected in the grid view
        /// </summary>
        private void ipeGridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // The flag set by a double-click lasts until this focus change, except when the change
            // comes from a list refresh.
            this.UpdateFileNameFromGridViewSelection();

            // Reset flag which has been set to keep the current file name unchanged in save dialog
            if (!this.dontChangeSaveFileName) {
                this.doubleClickHappened = false;
            }
        }

        /// <summary>
        /// Update directory and file list after a filename has been changed using the cell editor
        /// and select the renamed item.
        /// </summary>
        private void ipeGridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // After a Name cell edit, both listings are reloaded and the row whose name equals the
            // new text (case-sensitive) is focused.
            if (e.Value is string @string) {
                if (!string.IsNullOrEmpty(@string)) {
                    // Display updated information after folders or files were created or renamed
                    this.UpdateDirectoryInfo();
                    this.UpdateFileList();

                    // Make focus preset always preselect the corresponding changed filename
                    for (int i = 0; i < this.ipeGridView1.RowCount; i++)
                    {
                        var index = this.ipeGridView1.GetDataSourceRowIndex(i);
                        var currentItem = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGridView1.DataSource)[index];
                        if (currentItem.Name.Equals(@string))
                        {
                            // Only directories need an expansion refresh
                            if (currentItem.Type == FileSystemObjectType.Directory)
                            {
                                // A changed directory name also refreshes the focused tree node,
                                // so the tree shows the new name.
                                this.UpdateDirectoryTreeNode();
                            }

                            this.FileListControlSelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        // Select next item in alphabetical order when key is pressed which matches start of an item name
        private void ipeGrid1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Jumps to the first row whose name starts with the typed character, ignoring case;
            // only the single pressed key is searched.
            if (e.Handled == false)
            {
                char letter = e.KeyChar;

                // Collect filter expression for search
                string search = string.Empty;
                search = search + letter.ToString();

                // First letter of the focused item, used to move on to the next item starting with the same letter
                string firstLetterOfSelection = string.Empty;
                if (this.ipeGridView1.FocusedRowHandle >= 0)
                {
                    var currentIndex = this.ipeGridView1.GetDataSourceRowIndex(this.ipeGridView1.FocusedRowHandle);
                    var selectedItem = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGridView1.DataSource)[currentIndex];
                    // The focused item's first letter decides whether the search continues below
                    // the focus.
                    firstLetterOfSelection = firstLetterOfSelection + selectedItem.Name[0];
                }

                // Loop through list starting from first element, choose first item which contains the full search filter
                // at its beginning
                for (int i = 0; i < this.ipeGridView1.RowCount; i++)
                {
                    var index = this.ipeGridView1.GetDataSourceRowIndex(i);
                    var currentItem = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGridView1.DataSource)[index];
                    if (currentItem.Name.StartsWith(search, StringComparison.OrdinalIgnoreCase))
                    {
                        // Typing the focused item's own first letter moves to the next such item:
                        // with "alpha", "apple" (focused, row 1) and "avocado", pressing 'a' goes
                        // to "avocado". Any other letter jumps to its first match; with no later
                        // match the focus stays.
                        if (!search.Equals(firstLetterOfSelection, StringComparison.OrdinalIgnoreCase) || i > (this.ipeGridView1.FocusedRowHandle))
                        {
                            this.ipeGridView1.FocusedRowHandle = i;
                            break;
                        }
                    }
                }

                // The key is always marked handled, so the grid's own key handling does not run.
                e.Handled = true;
            }
        }

        private void ipeGridView1_CustomColumnSort(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs e)
        {
            // Always keep directories followed by files
            int rowA = e.ListSourceRowIndex1;
            int rowB = e.ListSourceRowIndex2;
            var itemA = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGridView1.DataSource)[rowA];
            var itemB = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGridView1.DataSource)[rowB];
            // A directory or drive row always sorts before a file row, in either sort direction of
            // the Name column.
            if ((itemA.Type == FileSystemObjectType.File) != (itemB.Type == FileSystemObjectType.File))
            {
                e.Result = (itemA.Type == FileSystemObjectType.File) ? 1 : -1;
                e.Handled = true;
                return;
            }

            // Sort Unicode file names with numbers in a human alphabetical way
            var nameA = e.Value1.ToString();
            var nameB = e.Value2.ToString();
            // Rows of the same kind are ordered by their names through
            // StringSortingHelper.CompareNaturally.
            e.Result = StringSortingHelper.CompareNaturally(nameA, nameB);
            e.Handled = true;
        }

        #region Tree node expansion and click
        /// <summary>
        /// Sub-folders are loaded each time a node is about to expand, which is also how refreshes
        /// reload a node.
        /// </summary>
        private void treeListDirectoryList_BeforeExpand(object sender, DevExpress.XtraTreeList.BeforeExpandEventArgs e)
        {
            // Initialize the sub-folders of the current folder
            this.InitFolders(e.Node.GetDisplayText("FullName"), e.Node);
        }

        private void treeListDirectoryList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (e.Node != null)
            {
                var selectedFolder = e.Node.GetDisplayText("FullName");
                // If the watcher cannot watch the folder, the path is still written into the edit,
                // so the grid follows the tree.
                if (!this.SetNewDirectory(selectedFolder))
                {
                    // Show the selected folder even if it could not be watched
                    this.popupContainerEditDirectoryList.Text = selectedFolder;
                }
            }
        }

        private void treeListDirectoryList_BeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e)
        {
            // Back navigation and initial setup lock the history so only user moves are recorded.
            if (this.historyListLocked) {
                return;
            }

            if (e.OldNode == null) {
                return;
            }

            // The folder being left is pushed unless it equals the top of the stack, so repeated
            // focus on one node records it only once.
            var directoryPath = e.OldNode.GetDisplayText("FullName");

            // Build history list for the "back" option
            if (!string.IsNullOrEmpty(directoryPath) && (this.folderHistory.Count == 0 || !this.folderHistory.Peek().Equals(directoryPath))) {
                this.folderHistory.Push(directoryPath);
                this.GoBackInFolderHistory.Enabled = true;
            }
        }

        private void treeListDirectoryList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A left double-click with exactly one selected tree node closes the popup, confirming
            // that folder.
            if (e.Button == MouseButtons.Left && this.treeListDirectoryList.Selection.Count == 1)
            {
                // Click in empty client area does not focus a item (and an empty folder can not be selected)
                this.popupContainerEditDirectoryList.ClosePopup();
            }
        }

        private void treeListDirectoryList_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled && e.Modifiers == Keys.None)
            {
                // KeyValue 13 is Enter and closes the popup; Left and Right collapse and expand
                // nodes that have children.
                if (e.KeyValue == 13)
                {
                    this.popupContainerEditDirectoryList.ClosePopup();
                    e.Handled = true;
                }

                // Keys.Left
                if (e.KeyValue == 37)
                {
                    var selectedItem = treeListDirectoryList.FocusedNode;
                    if (selectedItem.HasChildren)
                    {
                        selectedItem.Expanded = false;
                        e.Handled = true;
                        return;
                    }
                }
                // Keys.Right
                else if (e.KeyValue == 39)
                {
                    var selectedItem = treeListDirectoryList.FocusedNode;
                    if (selectedItem.HasChildren)
                    {
                        selectedItem.Expanded = true;
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Update grid view when new folder is selected from directory list view, either by typing it in or navigating to it.
        /// </summary>
        private void popupContainerEditDirectoryList_EditValueChanged(object sender, EventArgs e)
        {
            // Check whole path first. If not valid, check sub dirs.
            var tmpFolder = DirectoryInfoHelper.ValidatePathName(this.popupContainerEditDirectoryList.Text);
            // A usable typed path is taken as is: the listing, the grid and the tree selection all
            // follow it.
            if (tmpFolder.Length > 0)
            {
                this.selectedDirectoryName = tmpFolder;
                this.UpdateDirectoryInfo();
                this.UpdateFileList();
                this.SelectDirectory(this.treeListDirectoryList.Nodes, this.selectedDirectoryName);
                return;
            }

            // Check from sub dirs
            tmpFolder = this.popupContainerEditDirectoryList.Text;
            // Otherwise the last path segment is dropped and the parent tried: "C:\\Data\\Typo\\"
            // loses its trailing separators, splits into ["C:", "Data", "Typo"] and becomes
            // "C:\\Data\\".
            char separator = Path.DirectorySeparatorChar;
            while (tmpFolder.EndsWith(separator.ToString()))
	        {
                // Remove tailing characters
                tmpFolder = tmpFolder.Remove(tmpFolder.Length - 1);
	        }

            var subDirs = tmpFolder.Split(separator);
            tmpFolder = string.Empty;
            for (var i = 0; i < subDirs.Length - 1; i++) // Skip last element of sub folders for checking
	        {
                tmpFolder += subDirs[i] + Path.DirectorySeparatorChar;
	        }

            tmpFolder = DirectoryInfoHelper.ValidatePathName(tmpFolder);
            // In this branch the tree selection is not moved, only the listing and the grid.
            if (tmpFolder.Length > 0)
            {
                this.selectedDirectoryName = tmpFolder;
                this.UpdateDirectoryInfo();
                this.UpdateFileList();
            }
            else
            {
                // With no usable folder, the selection, both listings and the grid are cleared,
                // and the tree focus is removed unless some node matches.
                this.selectedDirectoryName = string.Empty;
                this.dirInfos = null;
                this.fileInfos = null;
                this.ipeGrid1.DataSource = null;
                this.SelectDirectory(this.treeListDirectoryList.Nodes, this.popupContainerEditDirectoryList.Text);
            }
        }

        private void popupContainerEditDirectoryList_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Text outside RootDirectory (compared ignoring case) and null are replaced by the
            // previous value, so the text handler never sees them.
            if (e.NewValue == null || !((string)e.NewValue).StartsWith(this.rootDirectoryName, StringComparison.OrdinalIgnoreCase)) {
                e.NewValue = e.OldValue;
            }
        }
        #endregion

        #endregion

        #region Protected methods
        /// <summary>
        /// Subclass hooks: collect the chosen names into selectedFileNames, supply button captions,
        /// adjust OK for grid or edit focus, and accept or reject the names before the dialog
        /// closes with OK.
        /// </summary>
        protected abstract void CollectSelectedFilenames();
        protected abstract String OkButtonTitleFile { get; }
        protected abstract String OkButtonTitleDirectory { get; }  
        protected abstract void CorrectOKButtonState(bool fileListHasFokus);
        protected abstract bool FileNameAccepted();
             
        /// <summary>
        /// Starts the delayed refresh of the directory and file lists
        /// </summary>
        private void FileListChangedHandler()
        {
            // Starting the timer only if it is stopped means events arriving during the delay add
            // no further refreshes.
            if (!this.delayTimer.Enabled)
            {
                this.delayTimer.Enabled = true;
            }
        }

        private void folderWatcher_Renamed(object sender, RenamedEventArgs e)
        {
            try
            {
                // Invoke runs the handler on the UI thread; once the form is disposed, Invoke
                // throws ObjectDisposedException, which is ignored.
                this.Invoke(this.FileListChanged);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void folderWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            try
            {
                this.Invoke(this.FileListChanged);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private void delayTimer_Tick(object sender, EventArgs e)
        {
            // Disabling first makes every tick a single refresh; the next watcher event starts the
            // timer again.
            this.delayTimer.Enabled = false;

            if (this.duringFolderUpdate)
            {
                // A tick that finds a refresh still marked as running doubles the interval, so
                // later refreshes wait 2 s, 4 s and so on.
                this.delayTimer.Interval = this.delayTimer.Interval * 2;
            }

            this.duringFolderUpdate = true;

            // The tree node, the cached listing and then the grid are refreshed, because each step
            // reads the previous one's result.
            this.UpdateDirectoryTreeNode();
            this.UpdateDirectoryInfo();
            this.UpdateFileList();

            this.duringFolderUpdate = false;
        }
       
        protected bool ContainsAllFilesFilter(string[] filter)
        {
            // A null filter means no filtering, which counts as "all files".
            if (filter == null) {
                return true;
            }

            var containsAllFilesFilter = false;
            // Only an exact "*.*" entry counts; "*" or "*.*.*" do not.
            for (int i = 0; i < filter.Length; i++) {
                if (filter[i].Equals("*.*")) {
                    containsAllFilesFilter = true;
                    break;
                }
            }

            return containsAllFilesFilter;
        }

        protected bool FileNameMatchesFilter(string fileName, string filter)
        {
            // Matches a file name against one pattern, ignoring case; "*.*" accepts everything.
            if (filter == "*.*")
            {
                return true;
            }

            // Fast input check for trivial case: *.txt
            if (filter.StartsWith("*.") && !filter.Remove(0, 2).Contains("*"))
            {
                // When filter starts with a wildcard, we can do a fast comparison with case ignoring.
                filter = filter.Substring(1); // Remove the "*" from the extension
                // "*.txt" becomes a suffix test on ".txt", so "Notes.TXT" matches and "a.txt.bak"
                // does not and falls through to false.
                if (fileName.EndsWith(filter, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            else
            {
                // Else case (!): Long but rare filter names: *.1.way.*.txt.*.vector
                char[] splitwildCard = { '*' };
                // Other patterns are split on '*': "data*.csv" gives ["data", ".csv"]; the name
                // must start with the first token and contain each following token at or after the
                // previous position.
                var tokens = filter.Split(splitwildCard);

                // If the filename doesn't start with first token, the whole filter fails.
                if (!fileName.StartsWith(tokens[0], StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                // Otherwise start with the second token.
                int pos = tokens[0].Length;
                // For "data_1.csv": "data" is a prefix, pos = 4, and ".csv" is found at 6, so the
                // name matches.
                bool failed = false;
                for (int i = 1; i < tokens.Length; ++i)
                {
                    int newPos = fileName.IndexOf(tokens[i], pos, StringComparison.OrdinalIgnoreCase);
                    if (newPos < 0)
                    {
                        failed = true;
                        break;
                    }

                    pos = newPos;
                }

                // The result depends only on every token being found in order.
                return !failed;
            }

            return false;
        }
        #endregion

        #region Private methods
        
        /// <summary>
        /// The edit text is changed only when the watcher accepts the path; the text change then
        /// runs the root check and reloads the grid.
        /// </summary>
        private bool SetNewDirectory(string dirPath) {
            if (this.DirectorySelectable(dirPath))
            {
                this.popupContainerEditDirectoryList.Text = dirPath;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check user input to validate as a valid folder key to select and add to directory history
        /// </summary>
        private bool DirectorySelectable(string dirPath) {
            // Watching succeeds only for a path the watcher accepts; a failure in setting Path or
            // enabling events switches the watcher off and returns false.
            if (this.folderWatcher != null)
            {
                try
                {
                    this.folderWatcher.Path = dirPath;
                    this.folderWatcher.EnableRaisingEvents = true;
                    return true;
                }
                catch (FileNotFoundException)
                {
                    this.folderWatcher.EnableRaisingEvents = false;
                }
                catch
                {
                    this.folderWatcher.EnableRaisingEvents = false;
                }

                return false;
            }
            else
            {
                // Before Shown and after closing there is no watcher, and any path is accepted.
                return true;
            }
        }

        /// <summary>Execute logic of OpenFileButton click event handler, may also be called programmatically upon user action</summary>
        private void HandleOpenFileButtonPressed()
        {
            // Run file existance checks
            var selectedDirectory = this.SelectedDirectoryInfo();
            // The edit text must name the directory whose listing is shown (compared ignoring
            // case); otherwise the hint appears and DialogResult = None keeps the dialog open.
            var directoryPath = DirectoryInfoHelper.ValidatePathName(this.popupContainerEditDirectoryList.Text);

            if (selectedDirectory == null || !directoryPath.Equals(selectedDirectory.FullName, StringComparison.OrdinalIgnoreCase))
            {
                IPEMessageBox.Show(string.Format(Properties.Resources.HINT_DIRECTORY_ACCESS_DENIED, this.popupContainerEditDirectoryList.Text), this.appName.Length > 0 ? this.appName : " ", MessageBoxButtons.OK);
                this.DialogResult = DialogResult.None;
                return;
            }

            // In directory mode OK on a single selected directory row navigates into it instead of
            // closing.
            if (this.openDirctoryOnOK)
            {
                if (this.SelectedItemsCount == 1)
                {
                    var index = this.ipeGridView1.FocusedRowHandle;
                    if (index < 0 || index > this.ipeGridView1.RowCount)
                    {
                        return;
                    }

                    var dataIndex = this.ipeGridView1.GetDataSourceRowIndex(index);
                    if (dataIndex < this.dirInfos.Length)
                    {
                        var directoryName = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGridView1.DataSource)[dataIndex].FullName;

                        // Click on "Open" button: select directory depending on treeview or grid view has focus
                        if (Directory.Exists(directoryName))
                        {
                            // With a tree selection the directory is searched among that node's
                            // children; otherwise its path is set directly.
                            if (this.treeListDirectoryList.Selection.Count > 0)
                            {
                                this.SelectDirectory(this.treeListDirectoryList.Selection[0].Nodes, directoryName);
                            }
                            else
                            {
                                this.SetNewDirectory(directoryName);
                            }
                        }
                    }
                }
            }
            else
            {
                this.CollectSelectedFilenames();
                // A rejected name clears the result, so the check below yields None and the dialog
                // stays open.
                if (!this.FileNameAccepted())
                {
                    this.selectedFileNames = null;
                }
            }

            // The dialog closes with OK only when at least one name was collected.
            this.DialogResult = this.IsValidFileNameSelected() ? DialogResult.OK : DialogResult.None;
        }

        /// <summary>
        /// Get the directory currently selected in the dialog ('selectedDirectoryName')
        /// </summary>
        /// <returns>
        /// null if no directory is selected
        /// </returns>
        private DirectoryInfo SelectedDirectoryInfo()
        {
            DirectoryInfo selectedDirectory = null;
            if (this.selectedDirectoryName.Length > 0)
            {
                // A bare drive such as "C:" gets a separator, since DirectoryInfo("C:") would
                // refer to the current directory on that drive rather than its root.
                if (this.selectedDirectoryName.Length == 2 && this.selectedDirectoryName[1] == Path.VolumeSeparatorChar) {
                    selectedDirectory = new DirectoryInfo(this.selectedDirectoryName + Path.DirectorySeparatorChar.ToString());
                }
                else
                {
                    selectedDirectory = new DirectoryInfo(this.selectedDirectoryName);
                }
            }

            return selectedDirectory;
        }

        /// <summary>
        /// True only for a non-null result with at least one name.
        /// </summary>
        protected bool IsValidFileNameSelected()
        {
            if (this.selectedFileNames == null || this.selectedFileNames.Length < 1) {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Strips the extension implied by the filter from a file name; a filter containing "*.*"
        /// is treated like no filter.
        /// </summary>
        protected string ExtractFileNameWithoutExtension(string fileName, string[] fileFilter)
        {
            // Remove everything if the file filter contains all filter
            if (fileFilter != null && this.ContainsAllFilesFilter(fileFilter)) {
                fileFilter = null;
            }

            // The first token whose extension ends the name (ignoring case) is removed: with
            // ["*.mf4"], "run.MF4" becomes "run".
            var fileNameBuilder = fileName;
            if (fileFilter != null)
            {
                // Specified file extension. Remove extension based on given filter.
                char[] splitter = { '.' };
                foreach (string token in fileFilter)
                {
                    var extension = token;
                    if (extension.StartsWith("*"))
                    {
                        // Just cut out the asterisk.
                        extension = extension.Substring(1);
                    }
                    else
                    {
                        // We assume some tokens contain multi-dotted extensions and no "*" wildcard tokens:
                        // (".1.this.is.not.used.dat"). We can not remove the last extension or the result would
                        // be ".1.this.is.not.used", so split them and create a new token ".dat" containing
                        // only the last extension...
                        var nameSplit = extension.Split(splitter);
                        // A token without '*' keeps all its parts after the first dot:
                        // "data.1.dat" gives ".1.dat", and "log" gives nothing, so the fallback
                        // extension is used.
                        extension = string.Empty;
                        for (var i = 1; i < nameSplit.Length; ++i)
                        {
                            // Extension splits must not contain a wildcard (*)
                            if (!nameSplit[i].Contains("*"))
                            {
                                extension += "." + nameSplit[i];
                            }
                        }

                        if (extension == string.Empty)
                        {
                            // Use the fallback extension
                            extension = this.fallbackFileExtension;
                        }
                    }

                    // If the filename ends with the extension, remove it...
                    if (fileNameBuilder.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                    {
                        // Only one extension is removed, even if another token would also match
                        // the shortened name.
                        fileNameBuilder = fileNameBuilder.Remove(fileNameBuilder.Length - extension.Length);
                        break;
                    }
                }
            }
            else
            {
                // No extension specified. Assume last token after a single dot contains actual extension...
                char[] splitter = { '.' };
                // Without a filter the last dotted part is dropped: "a.b.c" becomes "a.b", and
                // "name" stays "name".
                var nameSplit = fileNameBuilder.Split(splitter);
                fileNameBuilder = nameSplit[0];

                // ... and overwrite fileName accordingly
                for (int i = 1; i < nameSplit.Length - 1; i++)
                {
                    fileNameBuilder += "." + nameSplit[i];
                }
            }

            // Trailing dots are trimmed, so "run." also becomes "run".
            char[] dotSeparator = { '.' };
            return fileNameBuilder.TrimEnd(dotSeparator);
        }

        private void UpdateDirectoryInfo()
        {
            // Get current selected directory and save it for later use with CollectSelectedFilenames.
            var selectedDirectory = this.SelectedDirectoryInfo();
            // When the selected directory is missing or does not exist, the previous listings are
            // kept unchanged.
            if (selectedDirectory != null && selectedDirectory.Exists)
            {
                // Get all directories and folders from the current folder.
                this.dirInfos = DirectoryInfoHelper.GetNonHiddenDirectories(selectedDirectory, this.directoryExclusionAttributes);
                this.fileInfos = DirectoryInfoHelper.GetNonHiddenFiles(selectedDirectory, this.fileExclusionAttributes);
            }
        }

        /// <summary>
        /// Update grid view with current folder content (directories and files).
        /// </summary>
        private void UpdateFileList()
        {
            // Save currently selected item name in order to select this item with an updated focused
            // index after the file list was updated.
            int focusedIndex = -1;
            // The focused item's data-source index refers to the old data source; its name is read
            // to refocus a directory of that name afterwards.
            var selectedIndex = this.FileListControlSelectedIndex;
            string itemName = null;
            if (selectedIndex >= 0)
            {
                itemName = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGrid1.DataSource)[selectedIndex].Name;
            }

            // BeginDataUpdate and EndDataUpdate batch the changes into one grid redraw.
            this.ipeGridView1.BeginDataUpdate();

            try
            {
                // Make sure the list content is actually updated when files/folders are saved in batch operations
                this.ipeGrid1.DataSource = null;

                // Add folders to the file view list.
                var content = new List<IPEFileDirectoryOrDriveInfo>();
                // Directories are added first; UpdateFileNameFromGridViewSelection and
                // IsDirectorySelected rely on this order.
                if (this.dirInfos != null)
                {
                    foreach (var dirInfo in this.dirInfos)
                    {
                        // Add directories
                        content.Add(new IPEFileDirectoryOrDriveInfo(dirInfo));
                        if (!string.IsNullOrEmpty(itemName) && dirInfo.Name.Equals(itemName))
                        {
                            focusedIndex = content.Count - 1;
                        }
                    }
                }

                // Add files to the file view list.
                if (this.fileInfos != null)
                {
                    foreach (var fileInfo in this.fileInfos)
                    {
                        // A file is added at most once, for the first pattern it matches; a null
                        // filter, an empty one or one whose first entry is "*.*" adds every file.
                        if (this.actualFileFilterExtensions != null && this.actualFileFilterExtensions.Length > 0 && !this.actualFileFilterExtensions[0].Equals("*.*"))
                        {
                            for (int i = 0; this.actualFileFilterExtensions != null && i < this.actualFileFilterExtensions.Length; ++i)
                            {
                                if (this.FileNameMatchesFilter(fileInfo.Name, this.actualFileFilterExtensions[i]))
                                {
                                    // Add file if it matches the file filter...
                                    content.Add(new IPEFileDirectoryOrDriveInfo(fileInfo));

                                    // ... and preset the focus to it when the input file name matches
                                    if (focusedIndex < 0 && this.EditorFileName.Equals(fileInfo.Name))
                                    {
                                        focusedIndex = content.Count - 1;
                                    }

                                    break;
                                }
                            }
                        }
                        else
                        {
                            content.Add(new IPEFileDirectoryOrDriveInfo(fileInfo));

                            // Preset focus to binded file name
                            if (focusedIndex < 0 && this.EditorFileName.Equals(fileInfo.Name))
                            {
                                focusedIndex = content.Count - 1;
                            }
                        }
                    }
                }

                // In the save dialog the flag keeps the focus change caused by the new data source
                // from overwriting the typed name; the finally block always clears it.
                if (this is RALVAZAFileSaveDialog)
                {
                    this.dontChangeSaveFileName = true;
                }

                try
                {
                    // Update grid view with new content. The previous focused row index is now updated even when the updated file list
                    // does not contain the previous item any more (i.e. deleted by user).
                    this.ipeGrid1.DataSource = content;
                }
                finally
                {
                    // Reset flag which has been set to keep the current file name unchanged in save dialog
                    this.dontChangeSaveFileName = false;
                }
            }
            finally
            {
                this.ipeGridView1.EndDataUpdate();
            }

            // When previously selected item was not deleted/moved, set that item again as focused and visible.
            if (focusedIndex > -1)
            {
                // Without a match the grid keeps whatever row it focused after the rebind.
                this.FileListControlSelectedIndex = focusedIndex;
            }

            // Called with false, so the OK state is adjusted as if an edit control had focus.
            this.CorrectOKButtonState(false);
        }

        protected bool FileNameReadOnly
        {
            set
            {
                this.textEditOpenFileName.ReadOnly = value;
            }
        }

        /// <summary>
        /// Reading and writing go straight to the edit box; writes raise EditValueChanged.
        /// </summary>
        protected string EditorFileName { get => this.textEditOpenFileName.Text; set => this.textEditOpenFileName.Text = value; }
        protected SimpleButton OpenFileButton { get => this.simpleButtonOpenFile; }

        protected int SelectedItemsCount
        {
            get
            {
                // Counts selected grid rows; in single-select mode this is at most one.
                var selectedIndices = this.ipeGridView1.GetSelectedRows();
                return selectedIndices.Length < 1 ? 0 : selectedIndices.Length;
            }
        }

        protected String[] SelectedItems
        {
            get
            {
                // Returns the names of the selected rows in selection order, mapped through
                // data-source indices, or null when none is selected.
                var selectedIndices = this.ipeGridView1.GetSelectedRows();
                if (selectedIndices.Length < 1) {
                    return null;
                }

                String[] selectedItems = new String[selectedIndices.Length];
                for (int i = 0; i < selectedIndices.Length; ++i)
                {
                    var index = this.ipeGridView1.GetDataSourceRowIndex(selectedIndices[i]);
                    selectedItems[i] = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGridView1.DataSource)[index].Name;
                }

                return selectedItems;
            }
        }

        protected int FileListControlItemCount { get => this.ipeGridView1.RowCount; }
        protected int FileListControlSelectedIndex
        {
            get
            {
                // Getter: the focused row mapped to its data-source index, or -1 when no row is
                // focused. Setter: maps a data-source index to a row handle, clears the selection,
                // scrolls the row into view, selects and focuses it; negative values are ignored.
                var selectedIndex = this.ipeGridView1.FocusedRowHandle;
                return selectedIndex < 0 || selectedIndex > this.ipeGridView1.RowCount ? -1 : this.ipeGridView1.GetDataSourceRowIndex(selectedIndex);
            }

            set
            {
                if (value < 0 || value > this.ipeGridView1.RowCount)
                {
                    return;
                }

                this.ipeGridView1.ClearSelection();
                var listRowHandle = this.ipeGridView1.GetRowHandle(value);
                this.ipeGridView1.MakeRowVisible(listRowHandle, false);
                this.ipeGridView1.SelectRow(listRowHandle);
                this.ipeGridView1.FocusedRowHandle = listRowHandle;
            }
        }

        protected String[] FileListControlEntries
        {
            get
            {
                // Names are read by position in the data source, for as many rows as the grid view
                // shows.
                string[] list = new String[this.ipeGridView1.RowCount];
                for (int i = 0; i < this.ipeGridView1.RowCount; ++i)
                {
                    list[i] = ((List<IPEFileDirectoryOrDriveInfo>)this.ipeGridView1.DataSource)[i].Name;
                }

                return list;
            }
        }

        protected bool IsDirectorySelected
        {
            get
            {
                int index = this.ipeGridView1.FocusedRowHandle;
                if (index < 0 || index > this.ipeGridView1.RowCount)
                {
                    return false;
                }

                int dataIndex = this.ipeGridView1.GetDataSourceRowIndex(index);
                // Directory rows have data-source indices below dirInfos.Length.
                if (this.dirInfos != null && dataIndex < this.dirInfos.Length)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        protected virtual void UpdateDialogWhenFileNameWasEdited()
        {
            // Builds the grid filter from the typed name plus any filters on the size, date and
            // extension columns, joined with " And ".
            if (this.UpdateFileFilter)
            {
                // Filter matches both the editor text (if not empty) and the column filters
                var columnFilterString = this.gridColumnSize.FilterInfo.FilterString;

                if (this.gridColumnModificationDate.FilterInfo.FilterString != string.Empty)
                {
                    if (columnFilterString != string.Empty)
                    {
                        columnFilterString += " And ";
                    }

                    columnFilterString += this.gridColumnModificationDate.FilterInfo.FilterString;
                }

                if (this.gridColumnExtension.FilterInfo.FilterString != string.Empty)
                {
                    if (columnFilterString != string.Empty)
                    {
                        columnFilterString += " And ";
                    }

                    columnFilterString += this.gridColumnExtension.FilterInfo.FilterString;
                }

                if (this.EditorFileName != string.Empty)
                {
                    // The typed text becomes a prefix match and single quotes are doubled: "O'B"
                    // gives "[Name] Like 'O''B%'".
                    var filterString = "[" + this.gridColumnName.FieldName + "] Like '" + this.EditorFileName.Replace("'", "''") + "%'";
                    if (columnFilterString != string.Empty)
                    {
                        filterString += " And " + columnFilterString;
                    }

                    // An empty name with no column filters clears every filter.
                    this.ipeGridView1.ActiveFilterString = filterString;
                }
                else if (columnFilterString != string.Empty)
                {
                    this.ipeGridView1.ActiveFilterString = columnFilterString;
                }
                else
                {
                    this.ipeGridView1.ClearColumnsFilter();
                }

                this.CorrectOKButtonState(false);
            }
        }

        /// <summary>
        /// Find ending separator of file name and replace it based on the selecte file extension filter. The file extension has to match
        /// the filter in open dialog, but leaves file saving dialog (which allows to type in ending wisely) stay user-friendly.
        /// </summary>
        /// <param name="oldFileName">File name which is to be stripped by the extension (eg. .bmp, .mf4) for converting steps to proceed with file save</param>
        /// <param name="oldFilters">Filters applied previously</param>
        /// <returns>File name with new filter string applied. The original string is always returned when the input is invalid.</returns>
        protected virtual string ReplaceFileNameExtension(string oldFileName, string[] oldFilters)
        {
            // The base returns the name unchanged; subclasses may swap the extension when the
            // filter changes.
            return oldFileName;
        }
        /// <summary>
        /// Enables or disables filtering on the name, size, date and extension columns together.
        /// </summary>
        protected void SetFilterOptions(bool status)
        {
            this.gridColumnName.OptionsFilter.AllowFilter = status;
            this.gridColumnSize.OptionsFilter.AllowFilter = status;
            this.gridColumnModificationDate.OptionsFilter.AllowFilter = status;
            this.gridColumnExtension.OptionsFilter.AllowFilter = status;
        }
        /// <summary>
        /// Allows in-place editing of the Name column; completed edits reach the CellValueChanged
        /// handler.
        /// </summary>
        protected bool CanEditNames { set => this.gridColumnName.OptionsColumn.AllowEdit = value; }

        /// <summary>
        /// Check if the file name matches the selected file filter. The base implementation accepts every name.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>Returns true if the file name is accepted.</returns>
        protected virtual bool FileExtensionMatches(string fileName)
        {
            // The base accepts every name.
            return true;
        }
        #endregion

        #region Windows form code
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so the call only runs when a derived
            // class sets it.
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: creates the controls, wires their events and places them with the layout
        /// control. The OK and Cancel buttons carry DialogResult values and serve as AcceptButton
        /// and CancelButton. The Enter events of the directory edit, the type combobox and the name
        /// edit all run the grid's LostFocus handler, and the Name column's Custom sort mode routes
        /// sorting to CustomColumnSort. The MultiSelect value set here is replaced in Shown.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPEFileDialog));
            this.popupContainerEditDirectoryList = new IPEPopupContainerEdit();
            this.popupContainerControlDirectoryList = new IPEPopupContainer();
            this.treeListDirectoryList = new IPETreeList();
            this.treeListColumnName = new IPETreeListColumn();
            this.treeListColumnFullName = new IPETreeListColumn();
            this.layoutControl1 = new IPELayout();
            this.ipeGrid1 = new IPEGrid();
            this.ipeGridView1 = new IPEGridView();
            this.gridColumnIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnModificationDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnExtension = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAttributes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.GoBackInFolderHistory = new IPEButton();
            this.ipeButtonCreateDirectory = new IPEButton();
            this.ipeCheckEditShowAllFiles = new IPECheckEdit();
            this.simpleButtonDirectoryUp = new IPEButton();
            this.simpleButtonOpenFileCancel = new IPEButton();
            this.simpleButtonOpenFile = new IPEButton();
            this.comboBoxEditOpenFileType = new IPEComboBoxEdit();
            this.textEditOpenFileName = new IPETextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEditDirectoryList.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlDirectoryList)).BeginInit();
            this.popupContainerControlDirectoryList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListDirectoryList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditOpenFileType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditOpenFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            this.SuspendLayout();
            // 
            // popupContainerEditDirectoryList
            // 
            resources.ApplyResources(this.popupContainerEditDirectoryList, "popupContainerEditDirectoryList");
            this.popupContainerEditDirectoryList.Name = "popupContainerEditDirectoryList";
            this.popupContainerEditDirectoryList.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("popupContainerEditDirectoryList.Properties.Buttons"))))});
            this.popupContainerEditDirectoryList.Properties.PopupControl = this.popupContainerControlDirectoryList;
            this.popupContainerEditDirectoryList.Properties.ShowPopupCloseButton = false;
            this.popupContainerEditDirectoryList.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this.popupContainerEditDirectoryList.StyleController = this.layoutControl1;
            this.popupContainerEditDirectoryList.EditValueChanged += new System.EventHandler(this.popupContainerEditDirectoryList_EditValueChanged);
            this.popupContainerEditDirectoryList.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.popupContainerEditDirectoryList_EditValueChanging);
            this.popupContainerEditDirectoryList.Enter += new System.EventHandler(this.ipeGridView1_LostFocus);
            // 
            // popupContainerControlDirectoryList
            // 
            this.popupContainerControlDirectoryList.Controls.Add(this.treeListDirectoryList);
            resources.ApplyResources(this.popupContainerControlDirectoryList, "popupContainerControlDirectoryList");
            this.popupContainerControlDirectoryList.Name = "popupContainerControlDirectoryList";
            // 
            // treeListDirectoryList
            // 
            this.treeListDirectoryList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnName,
            this.treeListColumnFullName});
            resources.ApplyResources(this.treeListDirectoryList, "treeListDirectoryList");
            this.treeListDirectoryList.Name = "treeListDirectoryList";
            this.treeListDirectoryList.OptionsBehavior.Editable = false;
            this.treeListDirectoryList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListDirectoryList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.treeListDirectoryList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeListDirectoryList_KeyDown);
            this.treeListDirectoryList.BeforeExpand += new DevExpress.XtraTreeList.BeforeExpandEventHandler(this.treeListDirectoryList_BeforeExpand);
            this.treeListDirectoryList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.treeListDirectoryList_BeforeFocusNode);
            this.treeListDirectoryList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListDirectoryList_FocusedNodeChanged);
            this.treeListDirectoryList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeListDirectoryList_MouseDoubleClick);
            // 
            // treeListColumnName
            // 
            resources.ApplyResources(this.treeListColumnName, "treeListColumnName");
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.OptionsColumn.AllowEdit = false;
            this.treeListColumnName.OptionsColumn.AllowMove = false;
            this.treeListColumnName.OptionsColumn.ReadOnly = true;
            this.treeListColumnName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
            // 
            // treeListColumnFullName
            // 
            resources.ApplyResources(this.treeListColumnFullName, "treeListColumnFullName");
            this.treeListColumnFullName.FieldName = "FullName";
            this.treeListColumnFullName.Name = "treeListColumnFullName";
            this.treeListColumnFullName.OptionsColumn.AllowEdit = false;
            this.treeListColumnFullName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.ipeGrid1);
            this.layoutControl1.Controls.Add(this.GoBackInFolderHistory);
            this.layoutControl1.Controls.Add(this.ipeButtonCreateDirectory);
            this.layoutControl1.Controls.Add(this.ipeCheckEditShowAllFiles);
            this.layoutControl1.Controls.Add(this.simpleButtonDirectoryUp);
            this.layoutControl1.Controls.Add(this.simpleButtonOpenFileCancel);
            this.layoutControl1.Controls.Add(this.simpleButtonOpenFile);
            this.layoutControl1.Controls.Add(this.popupContainerEditDirectoryList);
            this.layoutControl1.Controls.Add(this.comboBoxEditOpenFileType);
            this.layoutControl1.Controls.Add(this.textEditOpenFileName);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1186, 167, 584, 588);
            this.layoutControl1.OptionsPrint.AppearanceGroupCaption.BackColor = ((System.Drawing.Color)(resources.GetObject("layoutControl1.OptionsPrint.AppearanceGroupCaption.BackColor")));
            this.layoutControl1.OptionsPrint.AppearanceGroupCaption.Font = ((System.Drawing.Font)(resources.GetObject("layoutControl1.OptionsPrint.AppearanceGroupCaption.Font")));
            this.layoutControl1.OptionsPrint.AppearanceGroupCaption.Options.UseBackColor = true;
            this.layoutControl1.OptionsPrint.AppearanceGroupCaption.Options.UseFont = true;
            this.layoutControl1.OptionsPrint.AppearanceGroupCaption.Options.UseTextOptions = true;
            this.layoutControl1.OptionsPrint.AppearanceGroupCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControl1.OptionsPrint.AppearanceGroupCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControl1.OptionsPrint.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControl1.OptionsPrint.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.layoutControl1.OptionsPrint.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // ipeGrid1
            // 
            resources.ApplyResources(this.ipeGrid1, "ipeGrid1");
            this.ipeGrid1.MainView = this.ipeGridView1;
            this.ipeGrid1.Name = "ipeGrid1";
            this.ipeGrid1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1});
            this.ipeGrid1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridView1});
            this.ipeGrid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ipeGrid1_KeyPress);
            // 
            // ipeGridView1
            // 
            this.ipeGridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnIcon,
            this.gridColumnName,
            this.gridColumnSize,
            this.gridColumnModificationDate,
            this.gridColumnExtension,
            this.gridColumnAttributes});
            this.ipeGridView1.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridView1.GridControl = this.ipeGrid1;
            this.ipeGridView1.Name = "ipeGridView1";
            this.ipeGridView1.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
            this.ipeGridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            this.ipeGridView1.OptionsFilter.AllowFilterEditor = false;
            this.ipeGridView1.OptionsFilter.AllowMRUFilterList = false;
            this.ipeGridView1.OptionsFilter.ShowAllTableValuesInCheckedFilterPopup = false;
            this.ipeGridView1.OptionsSelection.MultiSelect = true;
            this.ipeGridView1.OptionsView.ColumnAutoWidth = true;
            this.ipeGridView1.OptionsView.UserCanHideRowNumbers = false;
            this.ipeGridView1.DoubleClick += new System.EventHandler(this.ipeGridView1_DoubleClick);
            this.ipeGridView1.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.ipeGridView1_CustomColumnSort);
            this.ipeGridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.ipeGridView1_FocusedRowChanged);
            this.ipeGridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ipeGridView1_CellValueChanged);
            this.ipeGridView1.Click += new System.EventHandler(this.ipeGridView1_Click);
            this.ipeGridView1.GotFocus += new System.EventHandler(this.ipeGridView1_GotFocus);
            // 
            // gridColumnIcon
            // 
            this.gridColumnIcon.ColumnEdit = this.repositoryItemPictureEdit1;
            this.gridColumnIcon.FieldName = "Icon";
            resources.ApplyResources(this.gridColumnIcon, "gridColumnIcon");
            this.gridColumnIcon.MinWidth = 24;
            this.gridColumnIcon.Name = "gridColumnIcon";
            this.gridColumnIcon.OptionsColumn.AllowEdit = false;
            this.gridColumnIcon.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnIcon.OptionsColumn.AllowMove = false;
            this.gridColumnIcon.OptionsColumn.AllowSize = false;
            this.gridColumnIcon.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnIcon.OptionsColumn.FixedWidth = true;
            this.gridColumnIcon.OptionsColumn.ReadOnly = true;
            this.gridColumnIcon.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnIcon.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnIcon.OptionsFilter.AllowFilter = false;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // gridColumnName
            // 
            resources.ApplyResources(this.gridColumnName, "gridColumnName");
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.MinWidth = 80;
            this.gridColumnName.Name = "gridColumnName";
            this.gridColumnName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnName.OptionsColumn.AllowMove = false;
            this.gridColumnName.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnName.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnName.OptionsFilter.AllowFilter = false;
            this.gridColumnName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // gridColumnSize
            // 
            this.gridColumnSize.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumnSize.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.gridColumnSize, "gridColumnSize");
            this.gridColumnSize.FieldName = "Length";
            this.gridColumnSize.MinWidth = 40;
            this.gridColumnSize.Name = "gridColumnSize";
            this.gridColumnSize.OptionsColumn.AllowEdit = false;
            this.gridColumnSize.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnSize.OptionsFilter.AllowFilter = false;
            this.gridColumnSize.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            // 
            // gridColumnModificationDate
            // 
            resources.ApplyResources(this.gridColumnModificationDate, "gridColumnModificationDate");
            this.gridColumnModificationDate.DisplayFormat.FormatString = "G";
            this.gridColumnModificationDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnModificationDate.FieldName = "LastWriteTime";
            this.gridColumnModificationDate.MinWidth = 80;
            this.gridColumnModificationDate.Name = "gridColumnModificationDate";
            this.gridColumnModificationDate.OptionsColumn.AllowEdit = false;
            this.gridColumnModificationDate.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnModificationDate.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnExtension
            // 
            resources.ApplyResources(this.gridColumnExtension, "gridColumnExtension");
            this.gridColumnExtension.FieldName = "Extension";
            this.gridColumnExtension.MinWidth = 40;
            this.gridColumnExtension.Name = "gridColumnExtension";
            this.gridColumnExtension.OptionsColumn.AllowEdit = false;
            this.gridColumnExtension.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnExtension.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnAttributes
            // 
            resources.ApplyResources(this.gridColumnAttributes, "gridColumnAttributes");
            this.gridColumnAttributes.FieldName = "Attributes";
            this.gridColumnAttributes.Name = "gridColumnAttributes";
            this.gridColumnAttributes.OptionsColumn.AllowEdit = false;
            this.gridColumnAttributes.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnAttributes.OptionsColumn.AllowMove = false;
            this.gridColumnAttributes.OptionsColumn.AllowSize = false;
            this.gridColumnAttributes.OptionsColumn.FixedWidth = true;
            this.gridColumnAttributes.OptionsColumn.ReadOnly = true;
            this.gridColumnAttributes.OptionsColumn.ShowCaption = false;
            this.gridColumnAttributes.OptionsColumn.ShowInCustomizationForm = false;
            this.gridColumnAttributes.OptionsFilter.AllowAutoFilter = false;
            this.gridColumnAttributes.OptionsFilter.AllowFilter = false;
            // 
            // GoBackInFolderHistory
            // 
            resources.ApplyResources(this.GoBackInFolderHistory, "GoBackInFolderHistory");
            this.GoBackInFolderHistory.Image = ((System.Drawing.Image)(resources.GetObject("GoBackInFolderHistory.Image")));
            this.GoBackInFolderHistory.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.GoBackInFolderHistory.Name = "GoBackInFolderHistory";
            this.GoBackInFolderHistory.StyleController = this.layoutControl1;
            this.GoBackInFolderHistory.Click += new System.EventHandler(this.GoBackInFolderHistory_Click);
            // 
            // ipeButtonCreateDirectory
            // 
            resources.ApplyResources(this.ipeButtonCreateDirectory, "ipeButtonCreateDirectory");
            this.ipeButtonCreateDirectory.Image = ((System.Drawing.Image)(resources.GetObject("ipeButtonCreateDirectory.Image")));
            this.ipeButtonCreateDirectory.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.ipeButtonCreateDirectory.Name = "ipeButtonCreateDirectory";
            this.ipeButtonCreateDirectory.StyleController = this.layoutControl1;
            this.ipeButtonCreateDirectory.Click += new System.EventHandler(this.ipeButtonCreateDirectory_Click);
            // 
            // ipeCheckEditShowAllFiles
            // 
            resources.ApplyResources(this.ipeCheckEditShowAllFiles, "ipeCheckEditShowAllFiles");
            this.ipeCheckEditShowAllFiles.Name = "ipeCheckEditShowAllFiles";
            this.ipeCheckEditShowAllFiles.StyleController = this.layoutControl1;
            this.ipeCheckEditShowAllFiles.CheckStateChanged += new System.EventHandler(this.ipeCheckEditShowAllFiles_CheckStateChanged);
            // 
            // simpleButtonDirectoryUp
            // 
            resources.ApplyResources(this.simpleButtonDirectoryUp, "simpleButtonDirectoryUp");
            this.simpleButtonDirectoryUp.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonDirectoryUp.Image")));
            this.simpleButtonDirectoryUp.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.simpleButtonDirectoryUp.Name = "simpleButtonDirectoryUp";
            this.simpleButtonDirectoryUp.StyleController = this.layoutControl1;
            this.simpleButtonDirectoryUp.Click += new System.EventHandler(this.simpleButtonDirectoryUp_Click);
            // 
            // simpleButtonOpenFileCancel
            // 
            resources.ApplyResources(this.simpleButtonOpenFileCancel, "simpleButtonOpenFileCancel");
            this.simpleButtonOpenFileCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonOpenFileCancel.Name = "simpleButtonOpenFileCancel";
            this.simpleButtonOpenFileCancel.StyleController = this.layoutControl1;
            this.simpleButtonOpenFileCancel.Click += new System.EventHandler(this.simpleButtonOpenFileCancel_Click);
            // 
            // simpleButtonOpenFile
            // 
            resources.ApplyResources(this.simpleButtonOpenFile, "simpleButtonOpenFile");
            this.simpleButtonOpenFile.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonOpenFile.Name = "simpleButtonOpenFile";
            this.simpleButtonOpenFile.StyleController = this.layoutControl1;
            this.simpleButtonOpenFile.Click += new System.EventHandler(this.simpleButtonOpenFile_Click);
            // 
            // comboBoxEditOpenFileType
            // 
            resources.ApplyResources(this.comboBoxEditOpenFileType, "comboBoxEditOpenFileType");
            this.comboBoxEditOpenFileType.Name = "comboBoxEditOpenFileType";
            this.comboBoxEditOpenFileType.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.comboBoxEditOpenFileType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditOpenFileType.Properties.Buttons"))))});
            this.comboBoxEditOpenFileType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEditOpenFileType.StyleController = this.layoutControl1;
            this.comboBoxEditOpenFileType.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditOpenFileType_SelectedIndexChanged);
            this.comboBoxEditOpenFileType.Enter += new System.EventHandler(this.ipeGridView1_LostFocus);
            // 
            // textEditOpenFileName
            // 
            resources.ApplyResources(this.textEditOpenFileName, "textEditOpenFileName");
            this.textEditOpenFileName.Name = "textEditOpenFileName";
            this.textEditOpenFileName.StyleController = this.layoutControl1;
            this.textEditOpenFileName.Validating += new System.ComponentModel.CancelEventHandler(this.textEditOpenFileName_Validating);
            this.textEditOpenFileName.EditValueChanged += new System.EventHandler(this.textEditOpenFileName_EditValueChanged);
            this.textEditOpenFileName.Enter += new System.EventHandler(this.ipeGridView1_LostFocus);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.layoutControlItem9,
            this.layoutControlItem10});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(418, 226);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.popupContainerEditDirectoryList;
            this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(328, 26);
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.TextSize = new System.Drawing.Size(49, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeGrid1;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(418, 126);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.textEditOpenFileName;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 152);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(418, 24);
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(49, 13);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.comboBoxEditOpenFileType;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 176);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(418, 24);
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.TextSize = new System.Drawing.Size(49, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.ipeCheckEditShowAllFiles;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 200);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(254, 26);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.simpleButtonOpenFile;
            this.layoutControlItem6.Location = new System.Drawing.Point(254, 200);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(82, 26);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.simpleButtonOpenFileCancel;
            this.layoutControlItem7.Location = new System.Drawing.Point(336, 200);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(82, 26);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.GoBackInFolderHistory;
            this.layoutControlItem8.Location = new System.Drawing.Point(328, 0);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(30, 26);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.simpleButtonDirectoryUp;
            this.layoutControlItem9.Location = new System.Drawing.Point(358, 0);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(30, 26);
            this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.ipeButtonCreateDirectory;
            this.layoutControlItem10.Location = new System.Drawing.Point(388, 0);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(30, 26);
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // IPEFileDialog
            // 
            this.AcceptButton = this.simpleButtonOpenFile;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonOpenFileCancel;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.popupContainerControlDirectoryList);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IPEFileDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.IPEFileDialog_FormClosing);
            this.Shown += new System.EventHandler(this.FileDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEditDirectoryList.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlDirectoryList)).EndInit();
            this.popupContainerControlDirectoryList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListDirectoryList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditOpenFileType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditOpenFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Windows form components
        private IContainer components;
        /// <summary>
        /// The popup edit's text is the current path; its change handler reloads the lists.
        /// </summary>
        private IPEPopupContainerEdit popupContainerEditDirectoryList;
        private IPEButton simpleButtonDirectoryUp;
        private IPETextEdit textEditOpenFileName;
        private IPEButton ipeButtonCreateDirectory;
        private IPEButton simpleButtonOpenFile;
        private IPEButton simpleButtonOpenFileCancel;
        private IPEComboBoxEdit comboBoxEditOpenFileType;
        /// <summary>
        /// Hosts the tree that drops down from the popup edit.
        /// </summary>
        private IPEPopupContainer popupContainerControlDirectoryList;
        private IPETreeListColumn treeListColumnName;
        private IPETreeListColumn treeListColumnFullName;
        /// <summary>
        /// The Name column is the only one that CanEditNames can make editable, and the one the
        /// typed name filters.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnExtension;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSize;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnModificationDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAttributes;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnIcon;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private IPEGrid ipeGrid1;
        /// <summary>
        /// Lazily filled folder tree: nodes are added on expansion, each with its display name and
        /// full path.
        /// </summary>
        private IPETreeList treeListDirectoryList;
        /// <summary>
        /// Disabled once the Back history is empty.
        /// </summary>
        private IPEButton GoBackInFolderHistory;
        private IPECheckEdit ipeCheckEditShowAllFiles;
        /// <summary>
        /// Its data source is always the List of IPEFileDirectoryOrDriveInfo built by
        /// UpdateFileList, which the handlers cast back.
        /// </summary>
        private IPEGridView ipeGridView1;
        private IPELayout layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        #endregion
    }
}
