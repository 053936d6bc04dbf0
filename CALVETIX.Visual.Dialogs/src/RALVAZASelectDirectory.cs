/*
 * Lets the user browse drives and folders in a virtual DevExpress tree list whose node objects are
 * full path strings, then pick a folder, create one or rename one. The first child request lists
 * the logical drives and later requests list subdirectories; the loadDrives flag, shared by the
 * loader and the create-folder handler, tells the two cases apart. When the dialog is shown, the
 * Shown handler expands the matching drive and AfterExpand keeps expanding one level at a time
 * toward selectedDirectoryName, guarded by the selectStartDir flag. The Select button stores the
 * chosen node's path, Cancel clears it, and the description memo above the tree is sized to its
 * text by LayoutMemoEdit during layout.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// This dialog is used to browse the file system directory and select a directory.
    /// </summary>
    public class RALVAZASelectDirectory : IPEForm
    {
        #region Data Members
        /// <summary>
        /// Stores the name of the selected directory.
        /// </summary>   
        private string selectedDirectoryName = string.Empty;

        /// <summary>
        /// Stores the name of the root directory.
        /// </summary>  
        private string rootDirectoryName = string.Empty;

        /// <summary>
        /// Shows (<code>true</code>) or hides (<code>false</code>) the new folder button.
        /// </summary>
        private bool showNewFolderButton = true;

        /// <summary>
        /// False until the root level has been served as drives; the create-folder handler sets it
        /// back to false so a data-source refresh starts again from the drives.
        /// </summary>
        private bool loadDrives = false;
        /// <summary>
        /// Starts true so the first expand can continue toward the start directory. AfterExpand
        /// clears it on every run and sets it again only while a deeper target remains.
        /// </summary>
        private bool selectStartDir = true;
        private IPEButton simpleButtonSelectDirectoryCancel;
        private IPEButton simpleButtonSelectDirectory;
        private IPEButton simpleButtonCreateFolder;
        private IPETreeListColumn treeListColumnName;
        private IPETreeListColumn treeListColumnFullName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private IPETreeList treeListDirectoryList;
        private IPETextEdit selectedPath;
        private IPEMemoEdit ralvazaMemoEditDescription;
        private IPELayout layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDirectoryList;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSelectedPath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonCreateFolder;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSelect;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDescription;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Construction and Destruction
        /// <summary>
        /// Standard constructor.
        /// </summary>
        public RALVAZASelectDirectory()
        {
            // The tree is created inside InitializeComponent, so the data source can only be
            // assigned after it.
            InitializeComponent();

            // A non-null DataSource puts the tree in virtual mode, so every node and cell is
            // supplied by the VirtualTreeGetChildNodes and VirtualTreeGetCellValue handlers below.
            treeListDirectoryList.DataSource = new object();
        }
        #endregion

        #region Public Implementation

        /// <summary>
        /// The base skin handling runs first. The read-only memo then takes the skin's control-text
        /// colour and the style guide's control back colour for the current skin.
        /// </summary>
        public override void AdaptToSkin(Skin currentSkin)
        {
            base.AdaptToSkin(currentSkin);
            ralvazaMemoEditDescription.Properties.AppearanceReadOnly.ForeColor = currentSkin.TranslateColor(SystemColors.ControlText);
            ralvazaMemoEditDescription.Properties.AppearanceReadOnly.BackColor = IPEStyleGuide.GetControlBackColor(currentSkin);
        }

        /// <summary>
        /// The getter returns null while the memo does not exist yet, because OnLayout and
        /// LayoutMemoEdit can read this property during construction.
        /// </summary>
        public string Description
        {
            get
            {
                if (ralvazaMemoEditDescription == null)
                    return null;

                return ralvazaMemoEditDescription.Text;
            }
            set
            {
                // Setting the text does not resize anything here; row visibility and memo height
                // are recomputed in OnLayout.
                ralvazaMemoEditDescription.Text = value;
            }
        }

        /// <summary>
        /// Shows (<code>true</code>) or hides (<code>false</code>) the new folder button.
        /// </summary>
        public bool ShowNewFolderButton
        {
            get
            {
                return this.showNewFolderButton;
            }
            set
            {
                // Read only in the Shown handler, so it must be set before the dialog is shown.
                this.showNewFolderButton = value;
            }
        }

        /// <summary>
        /// Stores the selected directory path.
        /// </summary>
        public string SelectedPath
        {
            get
            {
                return this.selectedDirectoryName;
            }
            // The value must not be null, because EndsWith is called on it. The stored form has no
            // trailing separator except on a drive root, which is what the prefix matching in the
            // expand chain compares against.
            set
            {
                this.selectedDirectoryName = value;

                // For example, "C:\Data\" becomes "C:\Data".
                if (this.selectedDirectoryName.EndsWith(new string(Path.DirectorySeparatorChar, 1)))
                    this.selectedDirectoryName = this.selectedDirectoryName.Remove(this.selectedDirectoryName.Length - 1);

                // A bare drive gets its separator back: "C:\" is trimmed to "C:" and then restored
                // to "C:\", the same form in which drive nodes show their full name.
                if (this.selectedDirectoryName.EndsWith(new string(Path.VolumeSeparatorChar, 1)))
                    this.selectedDirectoryName = this.selectedDirectoryName + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// Stores the root directory of the path browser.
        /// </summary>
        public string RootFolder
        {
            set
            {
                this.rootDirectoryName = value;
            }
        }
        #endregion

        /// <summary>
        /// The node object is the path string served by the child-node handler. For "C:\Data\Run"
        /// the Name cell shows "Run" and the FullName cell shows "C:\Data\Run"; for a drive root
        /// such as "C:\" both cells show "C:\".
        /// </summary>
        private void treeListDirectoryList_VirtualTreeGetCellValue(object sender, VirtualTreeGetCellValueInfo e)
        {
            DirectoryInfo di = new DirectoryInfo((string)e.Node);
            if (e.Column == treeListColumnName)
                e.CellData = di.Name;
            if (e.Column == treeListColumnFullName)
                e.CellData = di.FullName;
        }

        /// <summary>
        /// Runs on every node expansion and on each data-source refresh, showing the wait cursor
        /// while the disk is read.
        /// </summary>
        private void treeListDirectoryList_VirtualTreeGetChildNodes(object sender, VirtualTreeGetChildNodesInfo e)
        {
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // The first request is for the root level, so it returns the logical drives. Later
            // requests list the subdirectories of the node path, and resetting this flag makes the
            // next refresh start from the drives again.
            if (!loadDrives)
            {
                string[] drives = Directory.GetLogicalDrives();
                e.Children = drives;
                loadDrives = true;
            }
            else
            {
                try
                {
                    // In virtual mode each node object is its full directory path string, as
                    // returned by the drive and directory listings.
                    string parent = (string)e.Node;
                    // A path that no longer exists, such as a deleted folder or an empty drive,
                    // yields no children.
                    if (Directory.Exists(parent))
                    {
                        string[] childrenDirectorys = Directory.GetDirectories(parent);
                        e.Children = childrenDirectorys;
                    }
                    else
                        e.Children = new object[0];
                }
                catch
                {
                    // Any listing error, such as an access-denied folder, leaves the node without
                    // children instead of stopping the tree from loading.
                    e.Children = new object[0];
                }
            }
            Cursor.Current = old;
        }


        private void treeListDirectoryList_AfterExpand(object sender, NodeEventArgs e)
        {
            // Expanding toward the start directory is a chain. Each expand re-arms this flag only
            // while the target lies deeper, so the handler follows one level per expand and stops
            // at the node that matches the selected path.
            if (selectStartDir)
            {
                // The flag is cleared before looking at the children, so an expand made by the
                // user does not continue an earlier chain.
                selectStartDir = false;
                if (e.Node.HasChildren)
                {
                    foreach (TreeListNode node in e.Node.Nodes)
                    {
                        // The FullName display text is the full path, so this is a plain string
                        // comparison against the normalized selected path.
                        string nodeFullName = node.GetDisplayText("FullName");
                        // The prefix test is case-insensitive to match Windows paths. With
                        // "C:\Data\Run" selected, "C:\Data" matches and is expanded; "C:\Data\Run"
                        // matches exactly and gets the focus.
                        if (selectedDirectoryName.StartsWith(nodeFullName, StringComparison.OrdinalIgnoreCase))
                        {
                            if (!node.Expanded)
                            {
                                // Only a real ancestor of the target keeps the chain going. On an
                                // exact match the node is focused and the walk ends.
                                if (!selectedDirectoryName.Equals(nodeFullName, StringComparison.OrdinalIgnoreCase))
                                    selectStartDir = true;
                                else
                                    treeListDirectoryList.SetFocusedNode(node);

                                // Expanding loads this node's children through the child-node
                                // handler and raises AfterExpand again, which continues only if
                                // the flag was set above.
                                node.Expanded = true;
                            }
                            // Only the first matching child is followed, because sibling paths
                            // cannot share a full ancestor chain.
                            break;
                        }
                    }
                }
            }
        }

        private void DirectorySelectDialog_Shown(object sender, EventArgs e)
        {
            // Hiding the layout item also frees its space, so the other buttons move to fill it.
            layoutControlItemButtonCreateFolder.Visibility = showNewFolderButton ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // The buttons are fixed at their current size, which may come from localized
            // resources, so the layout control cannot stretch them when the dialog is resized.
            this.simpleButtonSelectDirectoryCancel.MinimumSize = this.simpleButtonSelectDirectoryCancel.Size;
            this.simpleButtonSelectDirectoryCancel.MaximumSize = this.simpleButtonSelectDirectoryCancel.Size;
            this.simpleButtonSelectDirectory.MinimumSize = this.simpleButtonSelectDirectory.Size;
            this.simpleButtonSelectDirectory.MaximumSize = this.simpleButtonSelectDirectory.Size;
            this.simpleButtonCreateFolder.MinimumSize = this.simpleButtonCreateFolder.Size;
            this.simpleButtonCreateFolder.MaximumSize = this.simpleButtonCreateFolder.Size;
            // The tree is kept at least three path-box heights tall, so it stays usable at the
            // minimum dialog size.
            this.treeListDirectoryList.MinimumSize = new Size(0, this.selectedPath.Size.Height * 3);
            // GetMinDialogClientSize first sizes the memo, so the client size covers the
            // description as well as the tree and buttons.
            this.ClientSize = GetMinDialogClientSize();
            // The minimum size is taken after the client size is set, so the dialog cannot be
            // shrunk below the space the layout needs.
            this.MinimumSize = this.Size;

            // This starts the expand chain at drive level. AfterExpand then continues it down
            // toward SelectedPath.
            foreach (TreeListNode node in this.treeListDirectoryList.Nodes)
            {
                // Drive roots show their full name with a trailing separator, so "C:\" is a prefix
                // of the selected path "C:\Data". An empty selected path matches no drive, and
                // then nothing is focused or expanded.
                string nodeFullName = node.GetDisplayText("FullName");
                if (selectedDirectoryName.StartsWith(nodeFullName, StringComparison.OrdinalIgnoreCase))
                {
                    if (!node.Expanded)
                    {
                        // The drive is focused before it is expanded, so the path box shows it
                        // even when the chain stops at drive level.
                        treeListDirectoryList.SetFocusedNode(node);
                        node.Expanded = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// The result is the layout's preferred size plus the larger of the control margin and the
        /// form padding on each side. It never returns less than the current client size.
        /// </summary>
        Size GetMinDialogClientSize()
        {
            // LayoutMemoEdit runs first so that the memo's fixed height is already part of the
            // preferred size.
            LayoutMemoEdit();
            // For example, with a preferred height of 260, top and bottom margins of 3, a form
            // padding of 10 and a current client height of 250, the height is 260 + 10 + 10 = 280.
            int height = Math.Max(layoutControl1.PreferredSize.Height + Math.Max(layoutControl1.Margin.Top, Padding.Top) + Math.Max(layoutControl1.Margin.Bottom, Padding.Bottom), ClientSize.Height);
            int width = Math.Max(layoutControl1.PreferredSize.Width + Math.Max(layoutControl1.Margin.Left, Padding.Left) + Math.Max(layoutControl1.Margin.Right, Padding.Right), ClientSize.Width);

            return new System.Drawing.Size(width, height);
        }


        /// <summary>
        /// Called from OnLayout while the description row is visible, and from
        /// GetMinDialogClientSize. The memo height follows the current client width, so a narrower
        /// dialog gets a taller memo.
        /// </summary>
        private void LayoutMemoEdit()
        {
            // The memo text wraps at the width available inside the form padding and the memo
            // margins.
            int controlWidth = this.ClientSize.Width - Padding.Left - Padding.Right - ralvazaMemoEditDescription.Margin.Left - ralvazaMemoEditDescription.Margin.Right;

            // In touch UI mode the width is reduced by 8 more pixels before measuring.
            if (WindowsFormsSettings.TouchUIMode == TouchUIMode.True)
                controlWidth -= 8;

            // 0x800 is only a generous height limit for measuring. The height actually used is
            // capped at 200 below.
            Size constraintSize = new Size(controlWidth, 0x800);

            Size sz = TextRenderer.MeasureText(this.Description, this.ralvazaMemoEditDescription.Properties.Appearance.Font, constraintSize, TextFormatFlags.WordBreak);

            // The memo height is pinned to the measured text height, up to 200 pixels. For
            // example, text measuring 320 pixels gets a 200-pixel memo.
            int itemHeight = Math.Min(sz.Height, 200);
            // A minimum and maximum height of the same value fix the memo height. A width of 0
            // leaves the width unconstrained, so the layout still sets it.
            ralvazaMemoEditDescription.MinimumSize = new Size(0, itemHeight);

            ralvazaMemoEditDescription.MaximumSize = new Size(0, itemHeight);

            // Text that fits is shown without a border or scroll bars, like a label. Longer text
            // gets a border and a vertical scroll bar.
            if (sz.Height <= itemHeight)
            {
                this.ralvazaMemoEditDescription.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                this.ralvazaMemoEditDescription.ScrollBars = ScrollBars.None;
            }
            else
            {
                this.ralvazaMemoEditDescription.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
                this.ralvazaMemoEditDescription.ScrollBars = ScrollBars.Vertical;
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            // OnLayout can run during InitializeComponent, before the layout items exist.
            if (layoutControlItemDescription == null)
            {
                base.OnLayout(e);
                return;
            }

            // The description row is hidden when Description is null or empty, so no empty space
            // is reserved for it.
            layoutControlItemDescription.Visibility = string.IsNullOrEmpty(Description) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            // The memo is only measured while its row is visible, so an empty description costs no
            // text measuring.
            if (layoutControlItemDescription.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always)
                LayoutMemoEdit();

            // The base layout runs last so that it uses the visibility and memo size set above.
            base.OnLayout(e);
        }

        private void simpleButtonSelectDirectory_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is cleared first, so the dialog stays open unless exactly
            // one node is selected.
            this.simpleButtonSelectDirectory.DialogResult = DialogResult.None;

            // With no node or several nodes selected, the stored path stays as it was.
            if (this.treeListDirectoryList.Selection.Count == 1)
            {
                TreeListNode node = this.treeListDirectoryList.Selection[0];
                // This path is stored directly, not through the SelectedPath setter, so reading
                // SelectedPath after OK gives "C:\Data\" even though setting "C:\Data\" would
                // store "C:\Data".
                this.selectedDirectoryName = node.GetDisplayText("FullName");

                // A path returned from the Select button always ends with a directory separator,
                // for example "C:\Data\".
                if (!this.selectedDirectoryName.EndsWith(new string(Path.DirectorySeparatorChar, 1)))
                    this.selectedDirectoryName = this.selectedDirectoryName + Path.DirectorySeparatorChar;

                this.simpleButtonSelectDirectory.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// After Cancel, or Escape routed through this button, SelectedPath reads as an empty
        /// string.
        /// </summary>
        private void simpleButtonSelectDirectoryCancel_Click(object sender, EventArgs e)
        {
            this.selectedDirectoryName = string.Empty;
        }

        private void simpleButtonCreateFolder_Click(object sender, EventArgs e)
        {
            // The single selected node is the parent of the new folder; with no node or several
            // nodes selected the click does nothing.
            if (this.treeListDirectoryList.Selection.Count == 1)
            {
                TreeListNode node = this.treeListDirectoryList.Selection[0];
                string nodeFullName = node.GetDisplayText("FullName");
                string newDirectory = nodeFullName;

                if (!newDirectory.EndsWith(new string(Path.DirectorySeparatorChar, 1)))
                    newDirectory = newDirectory + Path.DirectorySeparatorChar;

                // If the default name is taken, " (2)", " (3)" and so on are tried until a free
                // name is found.
                newDirectory = newDirectory + CALVETIX.Visual.Dialogs.Properties.Resources.NEW_DIRECTORY_DEFAULT_NAME;
                if (Directory.Exists(newDirectory))
                {
                    // For example, if both the default name and the default name followed by "
                    // (2)" already exist under the parent, the loop stops at index 3 and uses "
                    // (3)".
                    int index = 2;
                    string indexedNewDirectory = newDirectory + " (" + index + ")";
                    while (Directory.Exists(indexedNewDirectory))
                    {
                        ++index;
                        indexedNewDirectory = newDirectory + " (" + index + ")";
                    }
                    newDirectory = indexedNewDirectory;
                }
                try
                {
                    Directory.CreateDirectory(newDirectory);
                }
                catch (Exception ex)
                {
                    // The error shows the exception message under the dialog's title. The method
                    // then returns, leaving the tree and the stored path unchanged.
                    IPEMessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The new path is stored without a trailing separator, the form that the expand
                // chain compares against, so the refresh reopens the tree down to it.
                this.selectedDirectoryName = newDirectory;
                // Resetting both flags makes the data-source refresh reload from the drives and
                // re-expand down to the new directory.
                loadDrives = false;
                selectStartDir = true;

                // The refresh between BeginUpdate and EndUpdate reloads the tree from the drives
                // through the child-node handler, with the control's redrawing suspended.
                this.treeListDirectoryList.BeginUpdate();
                this.treeListDirectoryList.RefreshDataSource();
                this.treeListDirectoryList.EndUpdate();

                // After the refresh the parent is expanded and the new child is focused, which
                // also updates the path box through FocusedNodeChanged.
                if (this.treeListDirectoryList.Selection.Count == 1)
                {
                    // This relies on the focused node still being the parent after the refresh.
                    TreeListNode parent = treeListDirectoryList.FocusedNode;
                    parent.Expanded = true;
                    foreach (TreeListNode child in parent.Nodes)
                    {
                        // This is an exact, case-sensitive comparison; newDirectory was built from
                        // the parent's listed path.
                        if (child.GetDisplayText("FullName").Equals(newDirectory))
                        {
                            this.treeListDirectoryList.SetFocusedNode(child);
                            break;
                        }
                    }
                }
            }
        }

        private void treeListDirectoryList_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // The Name cell of the focused node is the editable column, so an edit there renames
            // that directory on disk.
            TreeListNode node = treeListDirectoryList.FocusedNode;
            string nodeFullName = node.GetDisplayText("FullName");
            // e.Value is the text typed into the Name cell.
            string changedNodeName = (string)e.Value;
            DirectoryInfo di = new DirectoryInfo(nodeFullName);
            if (di.Exists)
            {
                // A drive root has no parent, so roots cannot be renamed.
                if (di.Parent != null)
                {
                    if (!string.IsNullOrEmpty(changedNodeName))
                    {
                        try
                        {
                            // The new name is placed in the same parent directory. A separator is
                            // added when the parent's full name lacks one.
                            string changedNodeFullNamePrefix = di.Parent.FullName;
                            if (!changedNodeFullNamePrefix.EndsWith(new string(Path.DirectorySeparatorChar, 1)))
                                changedNodeFullNamePrefix = changedNodeFullNamePrefix + Path.DirectorySeparatorChar;

                            // For example, renaming "C:\Data\Old" to "New" moves it to
                            // "C:\Data\New". MoveTo throws if the target exists or the name is
                            // invalid, and then the cell is reset below.
                            di.MoveTo(changedNodeFullNamePrefix + changedNodeName);
                            // FullName is updated after the move, so the path box and later
                            // actions use the renamed path.
                            node.SetValue("FullName", changedNodeFullNamePrefix + changedNodeName);
                            nodeFullName = node.GetDisplayText("FullName");
                            this.selectedPath.Text = nodeFullName;
                            // The button is enabled again because the renamed node stays focused.
                            this.simpleButtonCreateFolder.Enabled = true;
                            return;
                        }
                        catch
                        {

                        }
                    }
                }
            }
            // On an empty name, a missing directory, a drive root or a failed move, the cell is
            // put back to the directory's current name.
            node.SetValue("Name", di.Name);
        }

        private void treeListDirectoryList_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled)
            {
                // Only keys pressed without modifiers are handled here; any key combination goes
                // to the tree's own handling.
                if (e.Modifiers == Keys.None)
                {
                    // Enter selects through the Select button, and Escape cancels through the
                    // Cancel button, so the same rules apply as for a mouse click.
                    if (e.KeyValue == 13)
                    {
                        simpleButtonSelectDirectory.PerformClick();
                        e.Handled = true;
                    }
                    else if (e.KeyValue == 27)
                    {
                        simpleButtonSelectDirectoryCancel.PerformClick();
                        e.Handled = true;
                    }
                    else if (e.KeyValue == 37) //left
                    {
                        TreeListNode node = treeListDirectoryList.FocusedNode;
                        // Left and Right only act on nodes that have children. For other nodes the
                        // event is not handled, so the tree's default key handling still applies.
                        if (node.HasChildren)
                        {
                            node.Expanded = false;
                            e.Handled = true;
                        }
                    }
                    else if (e.KeyValue == 39) //right
                    {
                        TreeListNode node = treeListDirectoryList.FocusedNode;
                        if (node.HasChildren)
                        {
                            // Expanding here loads children through the child-node handler. The
                            // expand chain does not continue because its flag is normally already
                            // cleared.
                            node.Expanded = true;
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The path box always shows the focused node's full path. Create folder is enabled only
        /// while a node is focused.
        /// </summary>
        private void treeListDirectoryList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            // The node is null when nothing is focused, for example while the tree is empty, so
            // Create folder is disabled then.
            TreeListNode node = treeListDirectoryList.FocusedNode;
            if (node != null)
            {
                string nodeFullName = node.GetDisplayText("FullName");
                this.selectedPath.Text = nodeFullName;
                this.simpleButtonCreateFolder.Enabled = true;
            }
            else
            {
                this.simpleButtonCreateFolder.Enabled = false;
            }
        }


        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer, and the base form then releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RALVAZASelectDirectory));
            this.treeListDirectoryList = new CALVETIX.Visual.Controls.IPETreeList();
            this.treeListColumnName = new CALVETIX.Visual.Controls.IPETreeListColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.treeListColumnFullName = new CALVETIX.Visual.Controls.IPETreeListColumn();
            this.simpleButtonSelectDirectoryCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.layoutControl1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ralvazaMemoEditDescription = new CALVETIX.Visual.Controls.IPEMemoEdit();
            this.simpleButtonSelectDirectory = new CALVETIX.Visual.Controls.IPEButton();
            this.simpleButtonCreateFolder = new CALVETIX.Visual.Controls.IPEButton();
            this.selectedPath = new CALVETIX.Visual.Controls.IPETextEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemDirectoryList = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemSelectedPath = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonCreateFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemSelect = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemDescription = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.treeListDirectoryList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ralvazaMemoEditDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDirectoryList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectedPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonCreateFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDescription)).BeginInit();
            this.SuspendLayout();
            // 
            // treeListDirectoryList
            // 
            resources.ApplyResources(this.treeListDirectoryList, "treeListDirectoryList");
            this.treeListDirectoryList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnName,
            this.treeListColumnFullName});
            this.treeListDirectoryList.Name = "treeListDirectoryList";
            this.treeListDirectoryList.OptionsBehavior.SortValuesRecognizingNumbers = true;
            this.treeListDirectoryList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeListDirectoryList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this.treeListDirectoryList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1});
            this.treeListDirectoryList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeListDirectoryList_KeyDown);
            this.treeListDirectoryList.CellValueChanged += new DevExpress.XtraTreeList.CellValueChangedEventHandler(this.treeListDirectoryList_CellValueChanged);
            this.treeListDirectoryList.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.treeListDirectoryList_AfterExpand);
            this.treeListDirectoryList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeListDirectoryList_FocusedNodeChanged);
            this.treeListDirectoryList.VirtualTreeGetChildNodes += new DevExpress.XtraTreeList.VirtualTreeGetChildNodesEventHandler(this.treeListDirectoryList_VirtualTreeGetChildNodes);
            this.treeListDirectoryList.VirtualTreeGetCellValue += new DevExpress.XtraTreeList.VirtualTreeGetCellValueEventHandler(this.treeListDirectoryList_VirtualTreeGetCellValue);
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.ColumnEdit = this.repositoryItemTextEdit1;
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.OptionsColumn.AllowMove = false;
            this.treeListColumnName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            resources.ApplyResources(this.treeListColumnName, "treeListColumnName");
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // treeListColumnFullName
            // 
            this.treeListColumnFullName.FieldName = "FullName";
            this.treeListColumnFullName.Name = "treeListColumnFullName";
            this.treeListColumnFullName.OptionsColumn.AllowEdit = false;
            this.treeListColumnFullName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
            resources.ApplyResources(this.treeListColumnFullName, "treeListColumnFullName");
            // 
            // simpleButtonSelectDirectoryCancel
            // 
            resources.ApplyResources(this.simpleButtonSelectDirectoryCancel, "simpleButtonSelectDirectoryCancel");
            this.simpleButtonSelectDirectoryCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.simpleButtonSelectDirectoryCancel.Name = "simpleButtonSelectDirectoryCancel";
            this.simpleButtonSelectDirectoryCancel.StyleController = this.layoutControl1;
            this.simpleButtonSelectDirectoryCancel.Click += new System.EventHandler(this.simpleButtonSelectDirectoryCancel_Click);
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.ralvazaMemoEditDescription);
            this.layoutControl1.Controls.Add(this.simpleButtonSelectDirectory);
            this.layoutControl1.Controls.Add(this.simpleButtonSelectDirectoryCancel);
            this.layoutControl1.Controls.Add(this.simpleButtonCreateFolder);
            this.layoutControl1.Controls.Add(this.treeListDirectoryList);
            this.layoutControl1.Controls.Add(this.selectedPath);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-940, 217, 426, 544);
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
            // ralvazaMemoEditDescription
            // 
            resources.ApplyResources(this.ralvazaMemoEditDescription, "ralvazaMemoEditDescription");
            this.ralvazaMemoEditDescription.Name = "ralvazaMemoEditDescription";
            this.ralvazaMemoEditDescription.Properties.ReadOnly = true;
            this.ralvazaMemoEditDescription.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ralvazaMemoEditDescription.StyleController = this.layoutControl1;
            this.ralvazaMemoEditDescription.TabStop = false;
            // 
            // simpleButtonSelectDirectory
            // 
            resources.ApplyResources(this.simpleButtonSelectDirectory, "simpleButtonSelectDirectory");
            this.simpleButtonSelectDirectory.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.simpleButtonSelectDirectory.Name = "simpleButtonSelectDirectory";
            this.simpleButtonSelectDirectory.StyleController = this.layoutControl1;
            this.simpleButtonSelectDirectory.Click += new System.EventHandler(this.simpleButtonSelectDirectory_Click);
            // 
            // simpleButtonCreateFolder
            // 
            resources.ApplyResources(this.simpleButtonCreateFolder, "simpleButtonCreateFolder");
            this.simpleButtonCreateFolder.Name = "simpleButtonCreateFolder";
            this.simpleButtonCreateFolder.StyleController = this.layoutControl1;
            this.simpleButtonCreateFolder.Click += new System.EventHandler(this.simpleButtonCreateFolder_Click);
            // 
            // selectedPath
            // 
            resources.ApplyResources(this.selectedPath, "selectedPath");
            this.selectedPath.Name = "selectedPath";
            this.selectedPath.Properties.ReadOnly = true;
            this.selectedPath.StyleController = this.layoutControl1;
            this.selectedPath.TabStop = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemDirectoryList,
            this.layoutControlItemSelectedPath,
            this.layoutControlItemButtonCreateFolder,
            this.layoutControlItemSelect,
            this.layoutControlItemCancel,
            this.emptySpaceItem1,
            this.layoutControlItemDescription});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(286, 260);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemDirectoryList
            // 
            this.layoutControlItemDirectoryList.Control = this.treeListDirectoryList;
            this.layoutControlItemDirectoryList.Location = new System.Drawing.Point(0, 27);
            this.layoutControlItemDirectoryList.Name = "layoutControlItemDirectoryList";
            this.layoutControlItemDirectoryList.Size = new System.Drawing.Size(286, 175);
            this.layoutControlItemDirectoryList.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDirectoryList.TextVisible = false;
            // 
            // layoutControlItemSelectedPath
            // 
            this.layoutControlItemSelectedPath.Control = this.selectedPath;
            this.layoutControlItemSelectedPath.Location = new System.Drawing.Point(0, 202);
            this.layoutControlItemSelectedPath.Name = "layoutControlItemSelectedPath";
            this.layoutControlItemSelectedPath.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 5, 2);
            this.layoutControlItemSelectedPath.Size = new System.Drawing.Size(286, 27);
            this.layoutControlItemSelectedPath.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSelectedPath.TextVisible = false;
            // 
            // layoutControlItemButtonCreateFolder
            // 
            this.layoutControlItemButtonCreateFolder.Control = this.simpleButtonCreateFolder;
            this.layoutControlItemButtonCreateFolder.Location = new System.Drawing.Point(0, 229);
            this.layoutControlItemButtonCreateFolder.Name = "layoutControlItemButtonCreateFolder";
            this.layoutControlItemButtonCreateFolder.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 3, 6, 3);
            this.layoutControlItemButtonCreateFolder.Size = new System.Drawing.Size(106, 31);
            this.layoutControlItemButtonCreateFolder.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonCreateFolder.TextVisible = false;
            // 
            // layoutControlItemSelect
            // 
            this.layoutControlItemSelect.Control = this.simpleButtonSelectDirectory;
            this.layoutControlItemSelect.Location = new System.Drawing.Point(116, 229);
            this.layoutControlItemSelect.Name = "layoutControlItemSelect";
            this.layoutControlItemSelect.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 3, 6, 3);
            this.layoutControlItemSelect.Size = new System.Drawing.Size(85, 31);
            this.layoutControlItemSelect.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSelect.TextVisible = false;
            // 
            // layoutControlItemCancel
            // 
            this.layoutControlItemCancel.Control = this.simpleButtonSelectDirectoryCancel;
            this.layoutControlItemCancel.Location = new System.Drawing.Point(201, 229);
            this.layoutControlItemCancel.Name = "layoutControlItemCancel";
            this.layoutControlItemCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 2, 6, 3);
            this.layoutControlItemCancel.Size = new System.Drawing.Size(85, 31);
            this.layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCancel.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(106, 229);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(10, 31);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemDescription
            // 
            this.layoutControlItemDescription.Control = this.ralvazaMemoEditDescription;
            this.layoutControlItemDescription.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemDescription.Name = "layoutControlItemDescription";
            this.layoutControlItemDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 5);
            this.layoutControlItemDescription.Size = new System.Drawing.Size(286, 27);
            this.layoutControlItemDescription.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDescription.TextVisible = false;
            // 
            // RALVAZASelectDirectory
            // 
            this.AcceptButton = this.simpleButtonSelectDirectory;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.simpleButtonSelectDirectoryCancel;
            this.Controls.Add(this.layoutControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RALVAZASelectDirectory";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.DirectorySelectDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.treeListDirectoryList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ralvazaMemoEditDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDirectoryList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelectedPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonCreateFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDescription)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
