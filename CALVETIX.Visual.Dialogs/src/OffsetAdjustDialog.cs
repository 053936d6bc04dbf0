/*
 * Lets the user start a transducer offset adjust and manage the groups that the adjust can target.
 * The constructor copies every group except the no group entry into groupSettingsList. It reserves
 * the next free group number and caption suffix in static counters and binds the channel list to
 * the upper grid. OnLoad sizes the bottom row, computes a minimum size and restores the saved
 * window and grid layout from PathToLayoutFile; OnShown applies that minimum, and FormClosing
 * writes the layout back. The Start button maps the combo box choice to a list of channels and
 * passes it to IOffsetAdjust.StartOffsetAdjust. Custom drawing colours the result cells and has
 * each channel draw its measuring range, both in the cell and in a tooltip bitmap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CALVETIX.Shared;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;
using CALVETIX.Visual.Types;
using EResult = CALVETIX.Visual.Types.EResult;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// A dialog for adjusting the offset of the transducers to zero. This is the standard
    /// dialog to adjust offset of transducers.
    /// </summary>
    public class OffsetAdjustDialog : IPEForm
    {
        /// <summary>
        /// Prefix of default group captions; AddGroupContextMenu_ItemClick builds "prefix n" from
        /// it and GetGroupsNumberCaption parses n back out of existing names.
        /// </summary>
        private readonly string newGroupConstName = Resources.NEW_GROUP_NAME;

        #region private members

        /// <summary>
        /// XML Tags to identify an entry in the settings file
        /// </summary>
        private const string SettingsTagForm = "Form",
                             // ReSharper disable once InconsistentNaming
                             SettingsTagLocationX = "locationX",
                             // ReSharper disable once InconsistentNaming
                             SettingsTagLocationY = "locationY",
                             // ReSharper disable once InconsistentNaming
                             SettingsTagSizeX = "sizeX",
                             // ReSharper disable once InconsistentNaming
                             SettingsTagSizeY = "sizeY";

        /// <summary>
        /// Compared with GridColumn.Name in the tooltip and MouseDown handlers, so it must stay
        /// equal to the Name that InitializeComponent gives ipeGridColumnAvailableMeas.
        /// </summary>
        private const string GridColumnNameAvailableMeas = "ipeGridColumnAvailableMeas";
        /// <summary>
        /// Computed in OnLoad by FixDialogMinimumSize and held until OnShown assigns it to
        /// MinimumSize.
        /// </summary>
        private Size dialogMinSize;

        /// <summary>
        /// the font for drawing the measurement scale
        /// </summary>
        private Font drawFont;
        /// <summary>
        /// the channels shown in the dialog
        /// </summary>
        private BindingList<IOffsetAdjustChannel> channelsBindingList;
        /// <summary>
        /// Instance to a class which handles the offset adjust of transducers
        /// </summary>
        private IOffsetAdjust offsetAdjustFunc;
        /// <summary>
        /// all available groups (settings)
        /// </summary>
        [XmlArray("GroupsList")]
        [XmlArrayItem("Group")]
        List<IOffsetAdjustGroup> groupSettingsList;

        /// <summary>
        /// contains all groups to adjust
        /// </summary>
        private ComboBoxItemCollection groupsToAdjust;
        /// <summary>
        /// contains all available groups
        /// </summary>
        private ComboBoxItemCollection groupsForChannelsConfig;

        /// <summary>
        /// contains all created group captions
        /// </summary>
        private List<int> groupsCaptionNum;

        /// <summary>
        /// the new number for a new group
        /// </summary>
        public static int newGroupNumber;

        /// <summary>
        /// new caption number for a new group
        /// </summary>
        private static int newGroupCaptionNum = 1;

        /// <summary>
        /// Group number in which no group is assigned
        /// </summary>
        public const int GROUP_NONE_NUM = 0;

        /// <summary>
        /// Group number in which transducers can be adjusted via menu entry
        /// </summary>
        public const int GROUP_MANUAL_NUM = 100;

        /// <summary>
        /// Group number in which all transducers must be adjusted
        /// </summary>
        public const int GROUP_ALL_NUM = 110;

        /// <summary>
        /// Group number in which selected grouped transducers must be adjusted
        /// </summary>
        public const int GROUP_SELECTED_NUM = 120;

        /// <summary>
        /// Group number in which one transducer in each assigned group must be adjusted
        /// </summary>
        public const int GROUP_ALL_GROUPED = 130;

        /// <summary>
        /// Maximum count of all groups
        /// </summary>
        private const int MAX_COUNT_GROUPS = 20;

        /// <summary>
        /// Largest MaxGroupNum among the channels, set by CalculateMaxGroupCount; it stays 0 when
        /// the channel list is empty or every channel reports 0 or less.
        /// </summary>
        private int maxGroupCount = 0;
        /// <summary>
        /// Group numbers already taken, first filled by GroupsConflicts.GetGroupsNumber;
        /// GetNewGroupNumber appends every number it hands out, so a number is never reserved
        /// twice.
        /// </summary>
        private List<int> groupsNum;

        //drawing brushes
        private LinearGradientBrush availableAreaBrush;
        private LinearGradientBrush notAvailableAreaBrush;
        /// <summary>
        /// Created once in the constructor from the tooltip skin fore colour and passed to every
        /// DrawMeasurementArea call as the text brush.
        /// </summary>
        private SolidBrush drawBrush;
        #endregion

        /// <summary>
        /// Runs the two argument constructor first and then stores the handler, which is still
        /// before OnLoad, where LoadDialogLayout decides from ExportGridHandler whether the export
        /// button is visible.
        /// </summary>
        public OffsetAdjustDialog(BindingList<IOffsetAdjustChannel> chnBindingList, IOffsetAdjust offsetAdjust, ExportGridEventHandler handler)
            : this(chnBindingList, offsetAdjust)
        {
            ExportGridHandler = handler;
        }

        /// <summary>
        /// Only ipeButtonSave_Click raises this event; it stays null when the dialog is built with
        /// the two argument constructor.
        /// </summary>
        private event ExportGridEventHandler ExportGridHandler = null;

        /// <summary>
        /// The order below matters: the group list and groupsNum must exist before new numbers are
        /// reserved, and the controls must exist before anything is bound to them.
        /// </summary>
        public OffsetAdjustDialog(BindingList<IOffsetAdjustChannel> chnBindingList, IOffsetAdjust offsetAdjust)
        {
            // Creates every control, column and repository item that the later steps bind to or
            // read, so it has to run first.
            InitializeComponent();
            // These counters are static and shared between instances, so they are reset on each
            // construction before they are recomputed from the groups.
            newGroupNumber = 1;
            newGroupCaptionNum = 1;
            channelsBindingList = chnBindingList;
            offsetAdjustFunc = offsetAdjust;
            //Fill groups from the offset adjust object in the groups list
            groupSettingsList = new List<IOffsetAdjustGroup>();
            // offsetAdjust.Groups is read directly, so the offsetAdjust argument must not be null
            // here even though later handlers test offsetAdjustFunc for null.
            foreach (IOffsetAdjustGroup gr in offsetAdjust.Groups)
            {
                // The no group entry is left out so that it cannot be renamed, deleted or chosen
                // as a group to adjust.
                if (gr.GroupIndex != GROUP_NONE_NUM)
                    groupSettingsList.Add(gr);
            }
            // Determine max group count
            CalculateMaxGroupCount();
            //if mode = manual, measurement values do not need to be shown
            ShowMeasColumn();
            // Builds groupsNum and fills both group combo collections; GetNewGroupNumber on the
            // next line reads groupsNum, so this call must stay before it.
            FillGroupsInGroupsOptionGrid();
            // Determine new highest group number as base for groups created in dialog
            newGroupNumber = GetNewGroupNumber(newGroupNumber);
            // Must run before GetNewGroupNumberCaption, which reads the groupsCaptionNum list that
            // this step builds.
            GetGroupsNumberCaption();
            newGroupCaptionNum = GetNewGroupNumberCaption(newGroupCaptionNum);
            // GetRowsWithGroupNum, GetAllGroupedChannels and GetAllActiveChannels all read this
            // DataSource back, so they see the same list object that was passed in.
            ipeGridOffsetAdjust.DataSource = channelsBindingList;
            // No row starts selected, so pressing Start with the default SELECTED entry before any
            // click gives the NO_CHANNELS_SELECTED message.
            GridViewOffsetAdjust.ClearSelection();
            // keep draw font in memory, because a call to GetFont allocates a new object - expensive
            drawFont = Appearance.GetFont();
            // The tooltip item skin of the channel grid's look and feel supplies the text colour
            // used for the measuring range scale.
            Skin commonSkin = CommonSkins.GetSkin(ipeGridOffsetAdjust.LookAndFeel);
            SkinElement itemSkin = commonSkin[CommonSkins.SkinToolTipItem];

            // Draw colors
            drawBrush = new SolidBrush(itemSkin.Color.ForeColor);

            // SetHelpText joins HelpFilesPath and the file name by plain concatenation, so the
            // path is set before the first help page is loaded.
            HelpFilesPath = ApplicationSettings.HelpPath;
            SetHelpText(@"OffsetAdjustInfo.html");
        }

        /// <summary>
        /// Runs before the form becomes visible, which is why the window is hidden and sized here
        /// and only revealed in OnShown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Starts fully transparent so the window does not flash at its designer size while the
            // minimum size is computed and the saved location and size are applied; OnShown
            // restores Opacity to 1.
            Opacity = 0;
            // Button and combo box sizes must be fixed before the minimum dialog size is summed,
            // because the width sum reads the layout item MinSize values that these steps change.
            dialogMinSize = FixDialogMinimumSize();
            // Called after the minimum size is computed, so a saved size smaller than
            // dialogMinSize is still applied here and only raised when OnShown sets MinimumSize.
            LoadDialogLayout();
        }

        /// <summary>
        /// Finishes the sequence begun in OnLoad: first the minimum size, then the form is made
        /// visible.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // MinimumSize is applied only after the form is shown, so the saved size from
            // LoadDialogLayout is applied first and is then clamped by this minimum rather than by
            // the designer default.
            MinimumSize = dialogMinSize;
            Opacity = 1;
        }

        /// <summary>
        /// Gives Start, Save and Close one common height, the largest preferred or minimum height
        /// among them and the combo box, so that translated captions do not make the bottom row
        /// uneven. Each button keeps its own width but has it fixed.
        /// </summary>
        private void FixButtonSizes()
        {
            // Grab the size of the tallest button if there's any resizing due to translation
            int maxHeight = Math.Max(ipeButtonStart.PreferredSize.Height, ipeButtonStart.MinimumSize.Height);
            // Start adds both its minimum and preferred height, then the Save and Close minimums,
            // their preferred heights and the combo box's preferred height raise maxHeight in
            // turn. Example: preferred heights 23, 23 and 27 with a combo box of 22 and no larger
            // minimums give 27.
            if (ipeButtonSave.MinimumSize.Height > maxHeight)
            {
                maxHeight = ipeButtonSave.MinimumSize.Height;
            }
            if (ipeButtonClose.MinimumSize.Height > maxHeight)
            {
                maxHeight = ipeButtonClose.MinimumSize.Height;
            }

            if (ipeButtonSave.PreferredSize.Height > maxHeight)
            {
                maxHeight = ipeButtonSave.PreferredSize.Height;
            }
            if (ipeButtonClose.PreferredSize.Height > maxHeight)
            {
                maxHeight = ipeButtonClose.PreferredSize.Height;
            }

            if (ipeComboBoxEditGroupToAdjust.PreferredSize.Height > maxHeight)
            {
                maxHeight = ipeComboBoxEditGroupToAdjust.PreferredSize.Height;
            }

            // Apply the uniform button size
            int maxWidth = Math.Max(ipeButtonStart.PreferredSize.Width, ipeButtonStart.MinimumSize.Width);
            // Equal minimum and maximum sizes lock the button, so the layout control can neither
            // stretch nor shrink it.
            ipeButtonStart.MinimumSize = new Size(maxWidth, maxHeight);
            ipeButtonStart.MaximumSize = new Size(maxWidth, maxHeight);

            // Width is taken per button from its own preferred and minimum widths, so only the
            // height is shared across the three buttons.
            maxWidth = Math.Max(ipeButtonSave.PreferredSize.Width, ipeButtonSave.MinimumSize.Width);
            ipeButtonSave.MinimumSize = new Size(maxWidth, maxHeight);
            ipeButtonSave.MaximumSize = new Size(maxWidth, maxHeight);

            maxWidth = Math.Max(ipeButtonClose.PreferredSize.Width, ipeButtonClose.MinimumSize.Width);
            ipeButtonClose.MinimumSize = new Size(maxWidth, maxHeight);
            ipeButtonClose.MaximumSize = new Size(maxWidth, maxHeight);
        }

        /// <summary>
        /// Sizes the group combo box from its longest item text and aligns it with the button
        /// height passed in from FixDialogMinimumSize.
        /// </summary>
        private void FixComboBoxSizes(int buttonHeight)
        {
            // A 2048 by 2048 box is only a measuring bound.
            var baseSize = new Size(2048, 2048);
            var maxWidth = 0;
            foreach (var item in ipeComboBoxEditGroupToAdjust.Items)
            {
                // Measures each item with the dialog font inside a large box so that the text is
                // not wrapped or cut while its width is taken.
                var size = TextRenderer.MeasureText(item.ToString(), Appearance.Font, baseSize, TextFormatFlags.Default);
                // Only the widest item matters; an empty item list leaves maxWidth at 0, so the
                // width comes from the fixed additions and the designer minimum alone.
                maxWidth = size.Width > maxWidth ? size.Width : maxWidth;
            }

            /* default spacing for combo box is 1 pixel on each side,
             * textbox needs some space too, plus space for the button before dropdown
             * 32 for touch mode, 4 otherwise.*/
            maxWidth += MAX_COUNT_GROUPS + (WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 32 : 4);
            // The designer minimum width wins if it is wider than the measured text.
            maxWidth = ipeComboBoxEditGroupToAdjust.MinimumSize.Width > maxWidth ? ipeComboBoxEditGroupToAdjust.MinimumSize.Width : maxWidth;

            // FixButtonSizes already folds the combo box's preferred height into the common
            // height, so buttonHeight is never smaller than it here; the else branch is taken when
            // the two are equal.
            if (ipeComboBoxEditGroupToAdjust.PreferredSize.Height < buttonHeight)
            {
                var spacing = buttonHeight - ipeComboBoxEditGroupToAdjust.PreferredSize.Height;
                // Keeps the combo box at its own preferred height and moves the difference into
                // the layout item spacing instead of stretching the editor.
                ipeComboBoxEditGroupToAdjust.MinimumSize = new Size(maxWidth, ipeComboBoxEditGroupToAdjust.PreferredSize.Height);
                // Centers the shorter combo box against the button height by splitting the
                // difference into top and bottom spacing; an odd remainder goes to the top.
                // Example: button 30, combo 23 gives spacing 7, so 4 is added on top and 3 on the
                // bottom.
                layoutControlItemComboBox.Spacing = new DevExpress.XtraLayout.Utils.Padding(layoutControlItemComboBox.Spacing.Left, layoutControlItemComboBox.Spacing.Right, (layoutControlItemComboBox.Spacing.Top + (spacing / 2)) + (spacing % 2), layoutControlItemComboBox.Spacing.Bottom + (spacing / 2));
            }
            else
            {
                // The combo box is set to the button height, so all four bottom row controls share
                // one height.
                ipeComboBoxEditGroupToAdjust.MinimumSize = new Size(maxWidth, buttonHeight);
            }
            // A maximum width of 0 leaves the width unbounded while the height stays fixed at the
            // minimum, so the combo box stretches only horizontally.
            ipeComboBoxEditGroupToAdjust.MaximumSize = new Size(0, ipeComboBoxEditGroupToAdjust.MinimumSize.Height);
        }

        /// <summary>
        /// Returns the smallest outer window size that still shows three rows in each grid plus the
        /// help box and the bottom row; it also sets the button and combo box sizes on the way.
        /// </summary>
        private Size FixDialogMinimumSize()
        {
            FixButtonSizes();
            // Start's MinimumSize.Height is the common height that FixButtonSizes has just
            // assigned to all three buttons.
            FixComboBoxSizes(ipeButtonStart.MinimumSize.Height);

            // Calculate the minimum height to guarantee at least 3 rows.
            var gridHeight = ipeGridViewOffsetAdjust.CalculateMinGridViewHeight(3);
            // Same three row minimum for the group grid in the lower pane of the split container.
            var groupSize = ipeGridViewGroupSettings.CalculateMinGridViewHeight(3);
            // Extra gap between the two grids, doubled in touch mode.
            var spacing = WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 12 : 6;
            // The sum is two grids of three rows each, the spacing between them, the help box, the
            // bottom row, and the window frame (Size minus ClientSize), so the client area can
            // still show three rows per grid.
            int minHeight = gridHeight + spacing + groupSize + ipeHelpEdit1.MinimumSize.Height + layoutControlItemComboBox.MinSize.Height + (Size.Height - ClientSize.Height);
            // The designer minimum acts as a lower bound if it is larger than the computed value.
            minHeight = Math.Max(minHeight, MinimumSize.Height);

            // The four bottom row items sit side by side, so their minimum widths add up. Example:
            // 300 + 91 + 88 + 85 plus padding and margin of 0 and a 16 pixel frame gives 580,
            // unless the designer MinimumSize.Width is larger.
            int minWidth = layoutControlItemComboBox.MinSize.Width + layoutControlItemButtonStart.MinSize.Width + layoutControlItemButtonExport.MinSize.Width + layoutControlItemButtonClose.MinSize.Width + ipeLayout1.Padding.Horizontal + ipeLayout1.Margin.Horizontal + (Size.Width - ClientSize.Width);
            minWidth = Math.Max(minWidth, MinimumSize.Width);

            return new Size(minWidth, minHeight);
        }

        /// <summary>
        /// Restores the saved window position, client size and channel grid layout, and sets the
        /// export button visibility; it reads the files that OffsetAdjustDialog_FormClosing writes.
        /// </summary>
        private void LoadDialogLayout()
        {
            //Show export button only if an export handler is registered
            if (offsetAdjustFunc == null)
                return;

            // The export button is shown only when the three argument constructor supplied a
            // handler.
            ipeButtonSave.Visible = ExportGridHandler != null;

            // The same directory is used for both files, and the closing handler writes to it the
            // same way.
            var path = offsetAdjustFunc.PathToLayoutFile;
            // A missing layout directory skips both the window and the grid restore, and the
            // dialog keeps its designer layout.
            if (!Directory.Exists(path))
                return;
            // Only adds a trailing separator; Path.Combine below would join either form.
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path += Path.DirectorySeparatorChar;
            }

            // Load dialog layout
            var fullname = Path.Combine(path, "OffsetAdjustDialog.xml");
            // Without the dialog file the window keeps its designer position and size, while the
            // grid layout below is still restored.
            if (File.Exists(fullname))
            {
                try
                {
                    var settings = new CommonSettings();
                    // A load or parse failure jumps to the empty catch, leaving location and size
                    // as they are.
                    settings.Load(fullname);
                    // The current location and client size are the defaults, so a file that lacks
                    // some entries only changes the values it holds.
                    var v = new Point(Location.X, Location.Y);
                    v.X = settings.GetIntEntry(SettingsTagForm, SettingsTagLocationX, v.X);
                    v.Y = settings.GetIntEntry(SettingsTagForm, SettingsTagLocationY, v.Y);
                    var s = new Size(ClientSize.Width, ClientSize.Height);
                    s.Width = settings.GetIntEntry(SettingsTagForm, SettingsTagSizeX, s.Width);
                    s.Height = settings.GetIntEntry(SettingsTagForm, SettingsTagSizeY, s.Height);
                    // SetLocationAndSizeIfInVisibleRange is given the saved client size, the same
                    // measure that the closing handler stores.
                    SetLocationAndSizeIfInVisibleRange(v, s);
                }
                catch
                {
                    // Ignore any exception, no impact for the application
                }
            }

            // Load grid layout
            fullname = Path.Combine(path, "OffsetAdjustDialogGrid.xml");
            // Separate from the window settings block, so a failure there does not stop the grid
            // layout from being restored.
            if (File.Exists(fullname))
            {
                try
                {
                    // Column order, widths, sorting and grouping that the user set in an earlier
                    // session come back from this file.
                    ipeGridViewOffsetAdjust.RestoreLayoutFromXml(fullname);
                }
                catch
                {
                    // Ignore any exception, no impact for the application
                }
            }
        }

        /// <summary>
        /// In measurement mode the measured value column is shown and the PhysMin and PhysMax
        /// columns are read only; in every other mode the column is hidden and both limits can be
        /// edited.
        /// </summary>
        private void ShowMeasColumn()
        {
            var isMeasurementMode = offsetAdjustFunc.Mode.Equals(EMode.Measurement);
            gridColumnMeasValue.Visible = isMeasurementMode;
            //if mode = manual, the columns with min and max values are editable
            gridColumnPhysMin.OptionsColumn.AllowEdit = !isMeasurementMode;
            gridColumnPhysMin.OptionsColumn.ReadOnly = isMeasurementMode;
            gridColumnPhysMax.OptionsColumn.AllowEdit = !isMeasurementMode;
            gridColumnPhysMax.OptionsColumn.ReadOnly = isMeasurementMode;
        }

        /// <summary>
        /// Reads channelsBindingList, so it must run after the constructor stores that list; it
        /// only raises maxGroupCount from its current value.
        /// </summary>
        private void CalculateMaxGroupCount()
        {
            foreach (IOffsetAdjustChannel chn in channelsBindingList)
                if (chn.MaxGroupNum > maxGroupCount)
                    maxGroupCount = chn.MaxGroupNum;
        }

        [ExcludeFromCodeCoverage]
        private void ipeGridViewOffsetAdjust_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
        }

        [ExcludeFromCodeCoverage]
        private void ipeGridViewOffsetAdjust_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {

        }

        /// <summary>
        /// Rows that are not channels, such as group rows when the grid is grouped, are skipped.
        /// </summary>
        private IList<IOffsetAdjustChannel> GetSelectedRows()
        {
            IList<IOffsetAdjustChannel> selectedChannels = new List<IOffsetAdjustChannel>();

            // These are row handles of the view, not indices into the bound list, so GetRow is
            // used to reach the channel object behind each one.
            var selectedRows = GridViewOffsetAdjust.GetSelectedRows();
            foreach (var i in selectedRows)
            {
                var selectedRow = GridViewOffsetAdjust.GetRow(i) as IOffsetAdjustChannel;
                if (selectedRow == null)
                    continue;

                selectedChannels.Add(selectedRow);
            }
            return selectedChannels;
        }

        /// <summary>
        /// Reads the whole bound list, not the grid view, so rows hidden by the auto filter row or
        /// collapsed in a grid group are still included.
        /// </summary>
        private IList<IOffsetAdjustChannel> GetRowsWithGroupNum(int groupNum)
        {
            IList<IOffsetAdjustChannel> groupedChannels =
                ipeGridOffsetAdjust.DataSource as IList<IOffsetAdjustChannel>;
            // Channels with a null Group never match any group number.
            groupedChannels = groupedChannels.Where(m => (m.Group != null && m.Group.GroupIndex == groupNum)).ToList();
            return groupedChannels;
        }

        /// <summary>
        /// Like GetRowsWithGroupNum, this works on the bound list and ignores the grid's filter, so
        /// hidden channels in any group are included.
        /// </summary>
        private IList<IOffsetAdjustChannel> GetAllGroupedChannels()
        {
            IList<IOffsetAdjustChannel> groupedChannels =
                ipeGridOffsetAdjust.DataSource as IList<IOffsetAdjustChannel>;
            // Only channels with a group index above GROUP_NONE_NUM count as grouped; a null Group
            // counts as not grouped.
            groupedChannels = groupedChannels.Where(m => (m.Group != null && m.Group.GroupIndex > GROUP_NONE_NUM)).ToList();
            return groupedChannels;
        }

        /// <summary>
        /// Copies every row of the data source into a new list, so the caller cannot change the
        /// bound list through it. If the data source is not an IList of channels, the result is
        /// empty.
        /// </summary>
        private IList<IOffsetAdjustChannel> GetAllActiveChannels()
        {
            // Every row is copied with no state or filter check, so "all" in the Start combo box
            // also covers rows the auto filter row hides.
            IList<IOffsetAdjustChannel> allChannels = ipeGridOffsetAdjust.DataSource as IList<IOffsetAdjustChannel>;
            List<IOffsetAdjustChannel> activeChannels = new List<IOffsetAdjustChannel>();
            if (allChannels != null)
            {
                foreach (IOffsetAdjustChannel chn in allChannels)
                {
                    activeChannels.Add(chn);
                }
            }
            return activeChannels;
        }

        [ExcludeFromCodeCoverage]
        private void ipeGridViewOffsetAdjust_Click(object sender, EventArgs e)
        {
            // Only a single right click opens the menu; left clicks, double clicks and clicks
            // whose arguments carry no mouse data do nothing here.
            MouseEventArgs mouseEvent = e as MouseEventArgs;
            if (mouseEvent != null)
                if (mouseEvent.Button == MouseButtons.Right && mouseEvent.Clicks == 1)
                {
                    // The click location is relative to the grid control, and ShowPopup takes
                    // screen coordinates, hence the conversion.
                    ipePopupMenuOffsetAdjust.ShowPopup(ipeGridOffsetAdjust.PointToScreen(mouseEvent.Location));
                }
        }

        /// <summary>
        /// fills gridview for groups option with groups and also fills groups combo box for menu option "adjust offset"
        /// </summary>
        private void FillGroupsInGroupsOptionGrid()
        {
            // Must run before GetNewGroupNumber is first called, since that method both reads and
            // appends to groupsNum.
            groupsNum = GroupsConflicts.GetGroupsNumber(groupSettingsList);
            // The group grid and the binding source for the lookup editor share the same list
            // object, so inserts and deletes through one are seen by the other after a refresh.
            ipeGridGroupSettings.DataSource = groupSettingsList;
            CreateContextMenuGroupSettings();
            bindingSourceGroupsGrid.DataSource = groupSettingsList;
            groupsToAdjust = ipeComboBoxEditGroupToAdjust.Items;
            // The BeginUpdate and EndUpdate pair sits in try and finally, so the collection leaves
            // update mode even if an Add throws.
            groupsToAdjust.BeginUpdate();
            try
            {
                groupsToAdjust.Add(Resources.ALL);
                groupsToAdjust.Add(Resources.SELECTED);
                groupsToAdjust.Add(Resources.ALL_GROUPED);
                // Configured groups follow the three fixed entries, so any index of 3 or more
                // refers to an IOffsetAdjustGroup item.
                foreach (IOffsetAdjustGroup gr in groupSettingsList)
                    groupsToAdjust.Add(gr);
            }
            finally
            {
                groupsToAdjust.EndUpdate();
            }
            ipeComboBoxEditGroupToAdjust.Tag = groupsToAdjust;
            // Index 1 is the SELECTED entry, so a new dialog adjusts the selected rows by default.
            // The first three entries are fixed in this order and ipeButtonStart_Click maps
            // indices 0..2 to them, so any reordering here must be matched there.
            ipeComboBoxEditGroupToAdjust.SelectedIndex = 1;

            // Groups added later through the context menu go only into groupSettingsList, so
            // neither this collection nor the Start combo box lists them while this dialog is
            // open.
            groupsForChannelsConfig = repositoryItemComboBoxGroupName.Items;
            groupsForChannelsConfig.BeginUpdate();
            try
            {
                // The per channel group editor lists every group from offsetAdjustFunc, including
                // the one with GROUP_NONE_NUM that the constructor leaves out of
                // groupSettingsList, so a channel can still be set back to no group.
                foreach (IOffsetAdjustGroup gr in offsetAdjustFunc.Groups)
                    groupsForChannelsConfig.Add(gr);
            }
            finally
            {
                groupsForChannelsConfig.EndUpdate();
            }
            // This overwrites the Tag set above, so only the channel group collection stays in
            // Tag.
            ipeComboBoxEditGroupToAdjust.Tag = groupsForChannelsConfig;

            repositoryItemComboBoxResult.Items.Add(typeof(EResult));
        }

        /// <summary>
        /// Finds the first free group number at or above grNumber and adds it to groupsNum so that
        /// it is not handed out twice. Example: used {1,2,4} with a start of 1 gives 3. The search
        /// stops at 30.
        /// </summary>
        private int GetNewGroupNumber(int grNumber)
        {
            // If every number from grNumber to 29 is taken, the loop ends with 30, which is
            // returned but not added to groupsNum, so repeated calls can return 30 more than once.
            while (grNumber < 30)
            {
                if (groupsNum.Contains(grNumber))
                {
                    grNumber++;
                }
                else
                {
                    groupsNum.Add(grNumber);
                    return grNumber;
                }
            }
            return grNumber;
        }
        /// <summary>
        /// Collects the numeric suffix of group names of the form "&lt;NEW_GROUP_NAME&gt; n", so
        /// that default captions do not repeat names that already exist. Names whose text after the
        /// prefix and one separator does not parse as an int are skipped.
        /// </summary>
        private void GetGroupsNumberCaption()
        {
            // The list is rebuilt from scratch on each call, so it reflects only the names present
            // in groupSettingsList at that moment.
            groupsCaptionNum = new List<int>();
            foreach (IOffsetAdjustGroup gr in groupSettingsList)
            {
                // The length check makes sure at least one character follows the prefix and its
                // separator, so the Substring call below is never empty.
                if (gr.GroupName.Contains(newGroupConstName) && gr.GroupName.Length > newGroupConstName.Length + 1)
                {
                    // Skips the prefix and its one separator character. Example: a prefix P and
                    // the name "P 12" leave "12", which parses to 12 and is recorded.
                    string number = gr.GroupName.Substring(newGroupConstName.Length + 1);
                    int grNum;
                    if (int.TryParse(number, out grNum))
                        groupsCaptionNum.Add(grNum);
                }
            }
        }

        /// <summary>
        /// Same search as GetNewGroupNumber, but over the caption suffixes: for example {1,2} with
        /// a start of 1 gives 3. The search stops at 30.
        /// </summary>
        private int GetNewGroupNumberCaption(int grCaptionNum)
        {
            // Same edge as GetNewGroupNumber: with suffixes 1 to 29 all taken the result is 30 and
            // is not recorded.
            while (grCaptionNum < 30)
            {
                if (groupsCaptionNum.Contains(grCaptionNum))
                {
                    grCaptionNum++;
                }
                else
                {
                    groupsCaptionNum.Add(grCaptionNum);
                    return grCaptionNum;
                }
            }
            return grCaptionNum;
        }
        [ExcludeFromCodeCoverage]
        private void ipeGridViewGroupSettings_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // Validates edits in the group grid; only the group name column is checked, and any
            // other column passes unchanged.
            var gridView = (IPEGridView)sender;

            if (gridView.FocusedColumn.Name != gridColumnGroupName.Name)
                return;

            // A value that did not change is accepted without the name checks, so saving a cell
            // unchanged never reports its own name as a duplicate.
            if (gridView.EditingValue == gridView.FocusedValue)
                return;

            // The value is trimmed before all checks, and an accepted name is written back
            // trimmed, so stored names carry no leading or trailing spaces.
            string newGroupName = e.Value.ToString().Trim();
            // The name of the no group entry and names made only of whitespace are rejected.
            // InvalidValueException repeats this test to pick the message.
            if ((newGroupName.Equals(Resources.GROUP_NONE)) || string.IsNullOrWhiteSpace(newGroupName))
            {
                e.Valid = false;

            }
            else
            {
                // GetDataSourceRowIndex maps the focused grid row to its index in
                // groupSettingsList.
                var dataRowIndex = gridView.GetDataSourceRowIndex(gridView.FocusedRowHandle);
                // Maps the focused grid row to its list index, so that sorting in the grid does
                // not select the wrong group to compare.
                var groupToEdit = groupSettingsList[dataRowIndex];

                // Look up group with same name
                IOffsetAdjustGroup found = groupSettingsList.Find(group => newGroupName == group.GroupName);

                // Group was found and it is not the group which should be edited
                if (found != null && found != groupToEdit)
                {
                    e.Valid = false;
                }
                else
                    e.Value = newGroupName;
            }
        }

        [ExcludeFromCodeCoverage]
        private void ipeGridViewGroupSettings_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            // Picks the message for a value that ValidatingEditor rejected; a name that is neither
            // the no group name nor blank can only have failed the uniqueness test.
            if (ipeGridViewGroupSettings.FocusedColumn.Name != gridColumnGroupName.Name)
                return;
            var newGroupName = e.Value.ToString().Trim();
            if ((newGroupName.Equals(Resources.GROUP_NONE)) || string.IsNullOrWhiteSpace(newGroupName))
                e.ErrorText = string.Format(Resources.ERROR_GROUP_NAME_INVALID, Resources.GROUP_NONE);
            else
                e.ErrorText = Resources.ERROR_GROUP_NAME_UNIQUE;
        }

        /// <summary>
        /// Returns null when the grid's DataSource is not a BindingList of channels.
        /// </summary>
        private BindingList<IOffsetAdjustChannel> ChannelsBindingList
        {
            get { return ipeGridOffsetAdjust.DataSource as BindingList<IOffsetAdjustChannel>; }
        }

        /// <summary>
        /// Called once from FillGroupsInGroupsOptionGrid during construction; another call would
        /// add second links and second handlers, so each menu click would then run twice.
        /// </summary>
        private void CreateContextMenuGroupSettings()
        {
            ipePopupMenuGroupSettings.ItemLinks.Add(barButtonItemAddGroup);
            barButtonItemAddGroup.ItemClick += AddGroupContextMenu_ItemClick;
            ipePopupMenuGroupSettings.ItemLinks.Add(barButtonItemRemoveGroup);
            barButtonItemRemoveGroup.ItemClick += RemoveGroupContextMenu_ItemClick;
        }

        [ExcludeFromCodeCoverage]
        private void AddGroupContextMenu_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The limit counts only the groups shown in the dialog; the no group entry is not in
            // this list.
            if (groupSettingsList.Count >= MAX_COUNT_GROUPS)
            {
                // The limit is MAX_COUNT_GROUPS, 20 groups in groupSettingsList.
                IPEMessageBox.Show(Resources.ERROR_OFFSET_ADJUST_MAX_GROUP_COUNT);
            }
            else
            {
                // A negative index means no data row is focused, which selects the first branch
                // below.
                var focusedRowIndex = ipeGridViewGroupSettings.GetFocusedDataSourceRowIndex();
                // Uses the same "prefix space number" form that GetGroupsNumberCaption parses, so
                // the suffix just used is later skipped. Example: with suffixes 1 and 2 present,
                // the first new group is captioned "prefix 3".
                var newGroupCaption = newGroupConstName + " " + newGroupCaptionNum.ToString();
                // With no focused row the group goes before the last row, or at index 0 for an
                // empty grid; otherwise it goes directly below the focused row.
                if (focusedRowIndex < 0)
                {
                    // Each group added in this dialog gets the current newGroupNumber, which is
                    // advanced after the group is created.
                    groupSettingsList.Insert(Math.Max(ipeGridViewGroupSettings.RowCount - 1, 0), offsetAdjustFunc.CreateGroup(newGroupCaption, string.Empty, newGroupNumber));
                }
                else
                {
                    // Inserts directly after the focused row in the list. Example: focus on data
                    // row 2 puts the new group at index 3.
                    groupSettingsList.Insert(focusedRowIndex + 1, offsetAdjustFunc.CreateGroup(newGroupCaption, string.Empty, newGroupNumber));
                }
                // Advances past the caption just used and then skips any suffix already in use.
                newGroupCaptionNum++;
                newGroupCaptionNum = GetNewGroupNumberCaption(newGroupCaptionNum);
                // The number just used is already in groupsNum, so this step moves to the next
                // free one. Example: groupsNum {1,2,3,4} with 3 just used gives 4 after the
                // increment, then 5 because 4 is taken.
                newGroupNumber++;
                newGroupNumber = GetNewGroupNumber(newGroupNumber);
                // groupSettingsList is a plain List that raises no change events, so the grid must
                // be told to reload.
                ipeGridGroupSettings.RefreshDataSource();
            }

        }

        [ExcludeFromCodeCoverage]
        private void RemoveGroupContextMenu_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Removes the selected groups from the bound groupSettingsList through the grid; the
            // numbers and caption suffixes they used stay reserved in groupsNum and
            // groupsCaptionNum.
            ipeGridViewGroupSettings.DeleteSelectedRows();
        }


        /// <summary>
        /// Directory prefix for help pages; it is joined to file names by plain concatenation.
        /// </summary>
        public string HelpFilesPath { get; set; }

        /// <summary>
        /// A missing file or a load error leaves the help box showing whatever it showed before.
        /// </summary>
        private void SetHelpText(string fileName)
        {
            if (File.Exists(HelpFilesPath + fileName))
            {
                try
                {
                    ipeHelpEdit1.LoadDocument(HelpFilesPath + fileName, DevExpress.XtraRichEdit.DocumentFormat.Html);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Maps the combo box position to a mode constant or to a configured group number and
        /// passes it to StartOffsetAdjust.
        /// </summary>
        protected void ipeButtonStart_Click(object sender, EventArgs e)
        {
            // Index -1 means nothing is selected, and then nothing is started.
            if (ipeComboBoxEditGroupToAdjust.SelectedIndex == -1) return;

            if (ipeComboBoxEditGroupToAdjust.SelectedIndex == 0)
            {
                StartOffsetAdjust(GROUP_ALL_NUM);
            }
            else if (ipeComboBoxEditGroupToAdjust.SelectedIndex == 1)
            {
                StartOffsetAdjust(GROUP_SELECTED_NUM);
            }
            else if (ipeComboBoxEditGroupToAdjust.SelectedIndex == 2)
            {
                StartOffsetAdjust(GROUP_ALL_GROUPED);
            }
            else
            {
                // Indices 3 and up hold IOffsetAdjustGroup objects as added in
                // FillGroupsInGroupsOptionGrid, so this cast depends on that order.
                var group = (IOffsetAdjustGroup)ipeComboBoxEditGroupToAdjust.SelectedItem;
                // StartOffsetAdjust treats 110, 120 and 130 as modes, so a configured group whose
                // GroupIndex equals one of those values would be run as that mode instead of as a
                // group.
                StartOffsetAdjust(group.GroupIndex);
            }
        }

        /// <summary>
        /// Builds the channel list for the chosen mode or group number and runs the adjust on it;
        /// any number other than the three mode constants is treated as a group number.
        /// </summary>
        private void StartOffsetAdjust(int selectedGroupNum)
        {
            IList<IOffsetAdjustChannel> selectedChannels;

            switch (selectedGroupNum)
            {
                case GROUP_ALL_NUM:
                    selectedChannels = GetAllActiveChannels();
                    break;

                case GROUP_SELECTED_NUM:
                    selectedChannels = GetSelectedRows();
                    break;

                case GROUP_ALL_GROUPED:
                    selectedChannels = GetAllGroupedChannels();
                    break;

                default:
                    selectedChannels = GetRowsWithGroupNum(selectedGroupNum);
                    break;
            }

            // An empty selection, or a group with no channels, shows a message instead of calling
            // the adjust.
            if (selectedChannels.Count > 0)
            {
                // The adjust receives a new list built by one of the helper methods, not the
                // grid's bound list.
                offsetAdjustFunc.StartOffsetAdjust(selectedChannels);
                // Refreshes the grid so that the results and offsets written during the adjust are
                // shown.
                GridViewOffsetAdjust.RefreshData();
            }
            else
            {
                IPEMessageBox.Show(Resources.NO_CHANNELS_SELECTED);
            }
        }

        /// <summary>
        /// The Close button is both AcceptButton and CancelButton, so Enter and Escape also arrive
        /// here, and its DialogResult of OK is what a modal caller sees.
        /// </summary>
        protected void ipeButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Mirrors LoadDialogLayout: without an adjust object or an existing layout directory
        /// nothing is saved.
        /// </summary>
        private void OffsetAdjustDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (offsetAdjustFunc == null)
                return;

            var path = offsetAdjustFunc.PathToLayoutFile;
            if (!Directory.Exists(path))
                return;

            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path += Path.DirectorySeparatorChar;
            }

            // The client size is saved, matching what LoadDialogLayout reads back, so a change in
            // frame size does not make the window grow on each use.
            var fullname = Path.Combine(path, "OffsetAdjustDialog.xml");
            try
            {
                var settings = new CommonSettings();
                // Location is saved in screen coordinates.
                settings.MakeEntry(SettingsTagForm, SettingsTagLocationX, Location.X.ToString());
                settings.MakeEntry(SettingsTagForm, SettingsTagLocationY, Location.Y.ToString());
                settings.MakeEntry(SettingsTagForm, SettingsTagSizeX, ClientSize.Width.ToString());
                settings.MakeEntry(SettingsTagForm, SettingsTagSizeY, ClientSize.Height.ToString());
                settings.Save(fullname, System.Xml.Formatting.Indented);
            }
            catch
            {
                // no action, write access not possible without file access rights
            }

            try
            {
                fullname = Path.Combine(path, "OffsetAdjustDialogGrid.xml");
                // Stored in its own try block, so a failed settings write does not stop the grid
                // layout from being saved, and the reverse.
                ipeGridViewOffsetAdjust.SaveLayoutToXml(fullname);
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
                // no action at this point
            }
        }

        /// <summary>
        /// Does nothing without a handler; the handler receives the channel grid control itself and
        /// decides how to export it.
        /// </summary>
        private void ipeButtonSave_Click(object sender, EventArgs e)
        {
            if (ExportGridHandler != null)
            {
                var args = new ExportGridEventArgs(ipeGridOffsetAdjust);
                ExportGridHandler.Invoke(this, args);
            }
        }

        /// <summary>
        /// Each click flips the help panel: visible becomes Never, hidden becomes OnlyInRuntime.
        /// </summary>
        private void OffsetAdjustDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            // Toggles the help panel instead of entering the standard help mode, which is
            // suppressed by the cancel.
            layoutControlItem2.Visibility = layoutControlItem2.Visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.OnlyInRuntime;
            e.Cancel = true;
        }

        /// <summary>
        /// Draws the result column as a coloured cell with localised text and replaces the
        /// measuring range column with a drawn scale; other columns keep default drawing.
        /// </summary>
        private void ipeGridViewOffsetAdjust_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // Header and special rows have negative handles and are drawn by the grid itself.
            if (e.RowHandle < 0)
            {
                e.Handled = false;
                return;
            }

            // Handled stays false for this column, so the grid still paints the cell itself, using
            // the back colour and display text chosen below.
            if (e.Column == gridColumnResult)
            {
                string text = string.Empty;
                // Any other EResult value leaves the text empty and the default back color.
                switch ((EResult)e.CellValue)
                {
                    case EResult.Ok:
                        // Green back colour for OK, yellow for a warning and red for an error.
                        e.Appearance.BackColor = Color.FromArgb(22, 194, 39);
                        text = Resources.RESULT_OK;
                        break;
                    case EResult.Warning:
                        e.Appearance.BackColor = Color.FromArgb(244, 209, 49);
                        text = Resources.RESULT_WARNING;
                        break;
                    case EResult.Error:
                        e.Appearance.BackColor = Color.FromArgb(219, 61, 27);
                        text = Resources.RESULT_ERROR;
                        break;
                }

                e.DisplayText = text;
            }

            // The measuring range cell is drawn entirely by the channel object and does not use
            // the cell value.
            if (e.Column == ipeGridColumnAvailableMeas)
            {
                var currentRow = GridViewOffsetAdjust.GetRow(e.RowHandle);
                if (currentRow == null)
                    return;
                var channel = currentRow as IOffsetAdjustChannel;
                // drawNumber false keeps the small grid cell free of numbers; the tooltip passes
                // true to draw them.
                DrawMeasurementArea(e, channel, false);

                // Marks the cell as handled so the grid does not draw the raw AvailablePhysRange
                // value over the scale.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Bundles the target bounds, the graphics, the cached font and the skin brush, and lets
        /// the channel do the drawing, so both the grid cell and the tooltip bitmap share one
        /// drawing path.
        /// </summary>
        private void DrawMeasurementArea(CustomDrawEventArgs e, IOffsetAdjustChannel channel, bool drawNumber)
        {
            DrawingContextData drawingContextData = new DrawingContextData(e.Bounds);
            drawingContextData.Context = e.Graphics;
            drawingContextData.TextFont = drawFont;
            drawingContextData.TextBrush = drawBrush;
            channel.DrawMeasurementArea(drawingContextData, drawNumber);
        }

        [ExcludeFromCodeCoverage]
        private void ipeToolTipControllerMeasArea_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // Only fills in a tooltip when no other source has supplied one and the mouse is over
            // the channel grid.
            if (e.Info == null && e.SelectedControl == ipeGridOffsetAdjust)
            {
                var currentView = ipeGridOffsetAdjust.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                GridHitInfo hitInfo = currentView.CalcHitInfo(e.ControlMousePosition);

                if (hitInfo.InRowCell)
                {
                    // Show the tooltip
                    if (hitInfo.Column.Name == GridColumnNameAvailableMeas && hitInfo.RowHandle >= 0)
                    {
                        // This string becomes the tooltip's identifying object; it differs for
                        // each row and column, so moving to another cell makes a new tooltip.
                        string info = hitInfo.RowHandle + " - " + hitInfo.Column;
                        DevExpress.Utils.ToolTipControlInfo toolTipInfo = new DevExpress.Utils.ToolTipControlInfo(info, "");
                        var currentRow = GridViewOffsetAdjust.GetRow(hitInfo.RowHandle);
                        if (currentRow == null)
                            return;
                        var channel = currentRow as IOffsetAdjustChannel;

                        // Create a SuperToolTip.
                        DevExpress.Utils.SuperToolTip superTip = new DevExpress.Utils.SuperToolTip();

                        // Create an item with a title text.
                        DevExpress.Utils.ToolTipTitleItem tit = new DevExpress.Utils.ToolTipTitleItem();
                        tit.Text = Resources.MEAS_AREA_INFO;

                        //Bitmap
                        Bitmap drawnArea = new Bitmap(330, 52);
                        Graphics drawingArea = Graphics.FromImage(drawnArea);
                        drawingArea.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                        DevExpress.Utils.Drawing.GraphicsCache graphicsCache = new DevExpress.Utils.Drawing.GraphicsCache(drawingArea);
                        DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs drawArea = new DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs(
                            graphicsCache, new Rectangle(20, 15, 290, 20), this.Appearance);
                        DrawMeasurementArea(drawArea, channel, true);
                        System.Drawing.Pen myPen = new System.Drawing.Pen(System.Drawing.Color.Black, 1);
                        drawingArea.DrawRectangle(myPen, 19, 14, 292, 22);

                        //Text values
                        double physMin = Convert.ToDouble(currentView.GetRowCellDisplayText(hitInfo.RowHandle, gridColumnPhysMin));
                        double physMax = Convert.ToDouble(currentView.GetRowCellDisplayText(hitInfo.RowHandle, gridColumnPhysMax));
                        double offset = Convert.ToDouble(currentView.GetRowCellDisplayText(hitInfo.RowHandle, gridColumnOffset));

                        DevExpress.Utils.ToolTipItem beforeItem = new DevExpress.Utils.ToolTipItem() { Text = Resources.MEAS_AREA_BEFORE };
                        DevExpress.Utils.ToolTipItem drawingItem = new DevExpress.Utils.ToolTipItem() { Image = drawnArea };
                        DevExpress.Utils.ToolTipItem afterItem = new DevExpress.Utils.ToolTipItem() { Text = Resources.MEAS_AREA_AFTER };
                        // The tooltip reads top to bottom: title, text before the picture, the
                        // drawn scale, then text after it.
                        superTip.Items.Add(tit);
                        superTip.Items.Add(beforeItem);
                        superTip.Items.Add(drawingItem);
                        superTip.Items.Add(afterItem);

                        toolTipInfo.SuperTip = superTip;

                        // Set the SuperToolTip for the ToolTipControlInfo object.
                        e.Info = toolTipInfo;
                    }
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private void ipeGridViewOffsetAdjust_MouseDown(object sender, MouseEventArgs e)
        {
            // Besides selecting, each mouse press on the channel grid sets the help panel to match
            // where the user pressed.
            GridHitInfo info = ipeGridViewOffsetAdjust.CalcHitInfo(e.Location);
            if (info.HitTest == GridHitTest.RowCell)
            {
                // The help text follows the clicked cell: the measuring range column loads its own
                // page, and other columns show their caption and tooltip.
                if (info.Column.Name == GridColumnNameAvailableMeas)
                    SetHelpText(@"avialableMeasArea.html");
                else
                    ipeHelpEdit1.Text = info.Column.Caption + @" - " + info.Column.ToolTip;
            }
            else if (info.HitTest == GridHitTest.EmptyRow && info.Column.Name == GridColumnNameAvailableMeas)
            {
                SetHelpText(@"avialableMeasAreaForChannel.html");
            }
            else
                SetHelpText(@"offsetAdjustInfo.html");
        }

        /// <summary>
        /// Only a change in the GroupName column triggers the refresh; comment edits do not.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void ipeGridViewGroupSettings_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // A renamed group is shown in the channel grid's group column only after that grid
            // refreshes.
            if (e.Column.FieldName == "GroupName")
                ipeGridViewOffsetAdjust.RefreshData();
        }

        /// <summary>
        /// Lets derived dialogs reach the channel grid view that this class selects from and
        /// refreshes.
        /// </summary>
        protected IPEGridView GridViewOffsetAdjust { get { return ipeGridViewOffsetAdjust; } }

        /// <summary>
        /// Lets derived dialogs reach the combo box whose index ipeButtonStart_Click reads.
        /// </summary>
        protected IPEComboBoxEdit ComboBoxEditGroupToAdjust { get { return ipeComboBoxEditGroupToAdjust; } }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for components created with this.components; Dispose disposes it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CALVETIX.Visual.Controls.IPEGrid ipeGridOffsetAdjust;
        private CALVETIX.Visual.Controls.IPEGridView ipeGridViewOffsetAdjust;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnPlugin;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnChannel;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnUnit;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnPhysMin;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnPhysMax;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnTargetValue;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnOffset;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnMeasValue;
        /// <summary>
        /// Drawn in ipeGridViewOffsetAdjust_CustomDrawCell with a colour and text per EResult
        /// value.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnResult;
        private CALVETIX.Visual.Controls.IPEButton ipeButtonStart;
        private CALVETIX.Visual.Controls.IPEButton ipeButtonSave;
        private CALVETIX.Visual.Controls.IPEButton ipeButtonClose;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnGroup;
        private CALVETIX.Visual.Controls.IPEPopupMenu ipePopupMenuOffsetAdjust;
        private DevExpress.XtraBars.BarManager barManagerOffsetAdjust;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem offsetAdjust;
        private CALVETIX.Visual.Controls.IPEImageCollection ipeImageCollectionOffsetAdjust;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarManager barManagerGroupSettings;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAddGroup;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRemoveGroup;
        private CALVETIX.Visual.Controls.IPEPopupMenu ipePopupMenuGroupSettings;
        private System.Windows.Forms.BindingSource bindingSourceGroupsGrid;
        /// <summary>
        /// Bottom row selector whose first three items are the fixed modes and whose later items
        /// are group objects.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEComboBoxEdit ipeComboBoxEditGroupToAdjust;
        private System.Windows.Forms.BindingSource bindingSourceGroupsChannelGrid;
        /// <summary>
        /// Shown as a scale drawn by each channel rather than as its AvailablePhysRange value.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEGridColumn ipeGridColumnAvailableMeas;
        private CALVETIX.Visual.Controls.IPEToolTipController ipeToolTipControllerMeasArea;
        private CALVETIX.Visual.Controls.IPEImageCollection ipeImageCollectionLarge;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private CALVETIX.Visual.Controls.IPEHelpEdit ipeHelpEdit1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Holds the help edit; the form's help button toggles its visibility.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxGroupName;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxResult;
        private CALVETIX.Visual.Controls.IPESplitContainer ipeSplitContainer1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private CALVETIX.Visual.Controls.IPEGridView ipeGridView1;
        private CALVETIX.Visual.Controls.IPEGrid ipeGridGroupSettings;
        private CALVETIX.Visual.Controls.IPEGridView ipeGridViewGroupSettings;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnGroupName;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnComment;
        private CALVETIX.Visual.Controls.IPEGridColumn gridColumnGroupNum;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditActiveGroup;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEditGroupsGrid;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxResult;
        /// <summary>
        /// These four layout items form the bottom row whose minimum widths FixDialogMinimumSize
        /// adds up.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemComboBox;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonStart;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonClose;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the components that were created with it in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates all controls and wires the handlers for grid validation, mouse, drawing,
        /// tooltip, button clicks, help button and closing. The channel grid sits in the upper pane
        /// of the split container and the group grid in the lower one, with the help edit and the
        /// bottom row in the layout control below. Localised captions and sizes come from the
        /// form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OffsetAdjustDialog));
            this.ipeSplitContainer1 = new CALVETIX.Visual.Controls.IPESplitContainer();
            this.ipeGridOffsetAdjust = new CALVETIX.Visual.Controls.IPEGrid();
            this.ipeGridViewOffsetAdjust = new CALVETIX.Visual.Controls.IPEGridView();
            this.gridColumnPlugin = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.gridColumnChannel = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.gridColumnGroup = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.repositoryItemComboBoxGroupName = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.gridColumnUnit = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.gridColumnPhysMin = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.gridColumnPhysMax = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.gridColumnTargetValue = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.gridColumnOffset = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.gridColumnMeasValue = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnAvailableMeas = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.gridColumnResult = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.repositoryItemComboBoxResult = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.ipeImageCollectionOffsetAdjust = new CALVETIX.Visual.Controls.IPEImageCollection(this.components);
            this.repositoryItemImageComboBoxResult = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.ipeToolTipControllerMeasArea = new CALVETIX.Visual.Controls.IPEToolTipController(this.components);
            this.ipeGridGroupSettings = new CALVETIX.Visual.Controls.IPEGrid();
            this.ipeGridViewGroupSettings = new CALVETIX.Visual.Controls.IPEGridView();
            this.gridColumnGroupName = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.gridColumnComment = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.gridColumnGroupNum = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.repositoryItemCheckEditActiveGroup = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemLookUpEditGroupsGrid = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this.bindingSourceGroupsGrid = new System.Windows.Forms.BindingSource(this.components);
            this.barManagerOffsetAdjust = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.ipeButtonStart = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeButtonClose = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeHelpEdit1 = new CALVETIX.Visual.Controls.IPEHelpEdit();
            this.ipeButtonSave = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeComboBoxEditGroupToAdjust = new CALVETIX.Visual.Controls.IPEComboBoxEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemComboBox = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonStart = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonExport = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonClose = new DevExpress.XtraLayout.LayoutControlItem();
            this.ipePopupMenuOffsetAdjust = new CALVETIX.Visual.Controls.IPEPopupMenu(this.components);
            this.offsetAdjust = new DevExpress.XtraBars.BarButtonItem();
            this.barManagerGroupSettings = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItemAddGroup = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRemoveGroup = new DevExpress.XtraBars.BarButtonItem();
            this.ipePopupMenuGroupSettings = new CALVETIX.Visual.Controls.IPEPopupMenu(this.components);
            this.bindingSourceGroupsChannelGrid = new System.Windows.Forms.BindingSource(this.components);
            this.ipeImageCollectionLarge = new CALVETIX.Visual.Controls.IPEImageCollection(this.components);
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.ipeGridView1 = new CALVETIX.Visual.Controls.IPEGridView();
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainer1)).BeginInit();
            this.ipeSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridOffsetAdjust)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewOffsetAdjust)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxGroupName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeImageCollectionOffsetAdjust)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridGroupSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewGroupSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditActiveGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditGroupsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceGroupsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerOffsetAdjust)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditGroupToAdjust.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipePopupMenuOffsetAdjust)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerGroupSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipePopupMenuGroupSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceGroupsChannelGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeImageCollectionLarge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeSplitContainer1
            // 
            this.ipeSplitContainer1.Horizontal = false;
            resources.ApplyResources(this.ipeSplitContainer1, "ipeSplitContainer1");
            this.ipeSplitContainer1.Name = "ipeSplitContainer1";
            this.ipeSplitContainer1.Panel1.Controls.Add(this.ipeGridOffsetAdjust);
            resources.ApplyResources(this.ipeSplitContainer1.Panel1, "ipeSplitContainer1.Panel1");
            this.ipeSplitContainer1.Panel2.Controls.Add(this.ipeGridGroupSettings);
            resources.ApplyResources(this.ipeSplitContainer1.Panel2, "ipeSplitContainer1.Panel2");
            this.ipeSplitContainer1.SplitterPosition = 387;
            // 
            // ipeGridOffsetAdjust
            // 
            resources.ApplyResources(this.ipeGridOffsetAdjust, "ipeGridOffsetAdjust");
            this.ipeGridOffsetAdjust.MainView = this.ipeGridViewOffsetAdjust;
            this.ipeGridOffsetAdjust.Name = "ipeGridOffsetAdjust";
            this.ipeGridOffsetAdjust.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBoxResult,
            this.repositoryItemComboBoxGroupName,
            this.repositoryItemComboBoxResult});
            this.ipeGridOffsetAdjust.ToolTipController = this.ipeToolTipControllerMeasArea;
            this.ipeGridOffsetAdjust.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewOffsetAdjust});
            // 
            // ipeGridViewOffsetAdjust
            // 
            this.ipeGridViewOffsetAdjust.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnPlugin,
            this.gridColumnChannel,
            this.gridColumnGroup,
            this.gridColumnUnit,
            this.gridColumnPhysMin,
            this.gridColumnPhysMax,
            this.gridColumnTargetValue,
            this.gridColumnOffset,
            this.gridColumnMeasValue,
            this.ipeGridColumnAvailableMeas,
            this.gridColumnResult});
            this.ipeGridViewOffsetAdjust.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridViewOffsetAdjust.GridControl = this.ipeGridOffsetAdjust;
            this.ipeGridViewOffsetAdjust.Images = this.ipeImageCollectionOffsetAdjust;
            this.ipeGridViewOffsetAdjust.Name = "ipeGridViewOffsetAdjust";
            this.ipeGridViewOffsetAdjust.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridViewOffsetAdjust.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridViewOffsetAdjust.OptionsBehavior.FocusLeaveOnTab = true;
            this.ipeGridViewOffsetAdjust.OptionsBehavior.SortValuesRecognizingNumbers = true;
            this.ipeGridViewOffsetAdjust.OptionsCustomization.AllowGroup = true;
            this.ipeGridViewOffsetAdjust.OptionsSelection.MultiSelect = true;
            this.ipeGridViewOffsetAdjust.OptionsView.ColumnAutoWidth = true;
            this.ipeGridViewOffsetAdjust.OptionsView.ShowAutoFilterRow = true;
            this.ipeGridViewOffsetAdjust.OptionsView.ShowGroupedColumns = true;
            this.ipeGridViewOffsetAdjust.OptionsView.ShowGroupPanel = true;
            this.ipeGridViewOffsetAdjust.OptionsView.ShowIndicator = true;
            this.ipeGridViewOffsetAdjust.OptionsView.UserCanHideGroupPanel = true;
            this.ipeGridViewOffsetAdjust.OptionsView.UserCanHideRowNumbers = false;
            this.ipeGridViewOffsetAdjust.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.ipeGridViewOffsetAdjust_InvalidValueException);
            this.ipeGridViewOffsetAdjust.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ipeGridViewOffsetAdjust_MouseDown);
            this.ipeGridViewOffsetAdjust.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.ipeGridViewOffsetAdjust_CustomDrawCell);
            this.ipeGridViewOffsetAdjust.Click += new System.EventHandler(this.ipeGridViewOffsetAdjust_Click);
            this.ipeGridViewOffsetAdjust.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeGridViewOffsetAdjust_ValidatingEditor);
            // 
            // gridColumnPlugin
            // 
            resources.ApplyResources(this.gridColumnPlugin, "gridColumnPlugin");
            this.gridColumnPlugin.FieldName = "PluginName";
            this.gridColumnPlugin.Name = "gridColumnPlugin";
            this.gridColumnPlugin.OptionsColumn.AllowEdit = false;
            this.gridColumnPlugin.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnChannel
            // 
            resources.ApplyResources(this.gridColumnChannel, "gridColumnChannel");
            this.gridColumnChannel.FieldName = "ChannelName";
            this.gridColumnChannel.Name = "gridColumnChannel";
            this.gridColumnChannel.OptionsColumn.AllowEdit = false;
            this.gridColumnChannel.OptionsColumn.ReadOnly = true;
            this.gridColumnChannel.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // gridColumnGroup
            // 
            resources.ApplyResources(this.gridColumnGroup, "gridColumnGroup");
            this.gridColumnGroup.ColumnEdit = this.repositoryItemComboBoxGroupName;
            this.gridColumnGroup.FieldName = "Group";
            this.gridColumnGroup.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.gridColumnGroup.Name = "gridColumnGroup";
            // 
            // repositoryItemComboBoxGroupName
            // 
            resources.ApplyResources(this.repositoryItemComboBoxGroupName, "repositoryItemComboBoxGroupName");
            this.repositoryItemComboBoxGroupName.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxGroupName.Buttons"))))});
            this.repositoryItemComboBoxGroupName.Name = "repositoryItemComboBoxGroupName";
            this.repositoryItemComboBoxGroupName.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // gridColumnUnit
            // 
            resources.ApplyResources(this.gridColumnUnit, "gridColumnUnit");
            this.gridColumnUnit.FieldName = "Unit";
            this.gridColumnUnit.Name = "gridColumnUnit";
            this.gridColumnUnit.OptionsColumn.AllowEdit = false;
            this.gridColumnUnit.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnPhysMin
            // 
            resources.ApplyResources(this.gridColumnPhysMin, "gridColumnPhysMin");
            this.gridColumnPhysMin.FieldName = "PhysMinString";
            this.gridColumnPhysMin.Name = "gridColumnPhysMin";
            this.gridColumnPhysMin.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // gridColumnPhysMax
            // 
            resources.ApplyResources(this.gridColumnPhysMax, "gridColumnPhysMax");
            this.gridColumnPhysMax.FieldName = "PhysMaxString";
            this.gridColumnPhysMax.Name = "gridColumnPhysMax";
            this.gridColumnPhysMax.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // gridColumnTargetValue
            // 
            this.gridColumnTargetValue.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("gridColumnTargetValue.AppearanceCell.Font")));
            this.gridColumnTargetValue.AppearanceCell.Options.UseFont = true;
            resources.ApplyResources(this.gridColumnTargetValue, "gridColumnTargetValue");
            this.gridColumnTargetValue.FieldName = "TargetValue";
            this.gridColumnTargetValue.Name = "gridColumnTargetValue";
            this.gridColumnTargetValue.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // gridColumnOffset
            // 
            this.gridColumnOffset.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("gridColumnOffset.AppearanceCell.Font")));
            this.gridColumnOffset.AppearanceCell.Options.UseFont = true;
            resources.ApplyResources(this.gridColumnOffset, "gridColumnOffset");
            this.gridColumnOffset.FieldName = "OffsetString";
            this.gridColumnOffset.Name = "gridColumnOffset";
            this.gridColumnOffset.OptionsColumn.AllowEdit = false;
            this.gridColumnOffset.OptionsColumn.ReadOnly = true;
            this.gridColumnOffset.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // gridColumnMeasValue
            // 
            this.gridColumnMeasValue.AppearanceCell.Font = ((System.Drawing.Font)(resources.GetObject("gridColumnMeasValue.AppearanceCell.Font")));
            this.gridColumnMeasValue.AppearanceCell.Options.UseFont = true;
            resources.ApplyResources(this.gridColumnMeasValue, "gridColumnMeasValue");
            this.gridColumnMeasValue.FieldName = "MeasurementValue";
            this.gridColumnMeasValue.Name = "gridColumnMeasValue";
            this.gridColumnMeasValue.OptionsColumn.AllowEdit = false;
            this.gridColumnMeasValue.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnMeasValue.OptionsColumn.AllowShowHide = false;
            this.gridColumnMeasValue.OptionsColumn.ReadOnly = true;
            this.gridColumnMeasValue.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ipeGridColumnAvailableMeas
            // 
            resources.ApplyResources(this.ipeGridColumnAvailableMeas, "ipeGridColumnAvailableMeas");
            this.ipeGridColumnAvailableMeas.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.ipeGridColumnAvailableMeas.FieldName = "AvailablePhysRange";
            this.ipeGridColumnAvailableMeas.MinWidth = 30;
            this.ipeGridColumnAvailableMeas.Name = "ipeGridColumnAvailableMeas";
            this.ipeGridColumnAvailableMeas.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnAvailableMeas.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridColumnAvailableMeas.OptionsColumn.AllowIncrementalSearch = false;
            this.ipeGridColumnAvailableMeas.OptionsColumn.ReadOnly = true;
            this.ipeGridColumnAvailableMeas.OptionsFilter.AllowAutoFilter = false;
            this.ipeGridColumnAvailableMeas.OptionsFilter.AllowFilter = false;
            // 
            // gridColumnResult
            // 
            resources.ApplyResources(this.gridColumnResult, "gridColumnResult");
            this.gridColumnResult.ColumnEdit = this.repositoryItemComboBoxResult;
            this.gridColumnResult.FieldName = "Result";
            this.gridColumnResult.Name = "gridColumnResult";
            this.gridColumnResult.OptionsColumn.AllowEdit = false;
            this.gridColumnResult.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemComboBoxResult
            // 
            resources.ApplyResources(this.repositoryItemComboBoxResult, "repositoryItemComboBoxResult");
            this.repositoryItemComboBoxResult.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxResult.Buttons"))))});
            this.repositoryItemComboBoxResult.Name = "repositoryItemComboBoxResult";
            // 
            // ipeImageCollectionOffsetAdjust
            // 
            this.ipeImageCollectionOffsetAdjust.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ipeImageCollectionOffsetAdjust.ImageStream")));
            this.ipeImageCollectionOffsetAdjust.Images.SetKeyName(0, "greenButton.gif");
            this.ipeImageCollectionOffsetAdjust.Images.SetKeyName(1, "redButton.gif");
            this.ipeImageCollectionOffsetAdjust.Images.SetKeyName(2, "yellowButton.gif");
            // 
            // repositoryItemImageComboBoxResult
            // 
            resources.ApplyResources(this.repositoryItemImageComboBoxResult, "repositoryItemImageComboBoxResult");
            this.repositoryItemImageComboBoxResult.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemImageComboBoxResult.Buttons"))))});
            this.repositoryItemImageComboBoxResult.HideSelection = false;
            this.repositoryItemImageComboBoxResult.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxResult.Items"), resources.GetObject("repositoryItemImageComboBoxResult.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBoxResult.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxResult.Items3"), resources.GetObject("repositoryItemImageComboBoxResult.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBoxResult.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxResult.Items6"), resources.GetObject("repositoryItemImageComboBoxResult.Items7"), ((int)(resources.GetObject("repositoryItemImageComboBoxResult.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("repositoryItemImageComboBoxResult.Items9"), resources.GetObject("repositoryItemImageComboBoxResult.Items10"), ((int)(resources.GetObject("repositoryItemImageComboBoxResult.Items11"))))});
            this.repositoryItemImageComboBoxResult.Name = "repositoryItemImageComboBoxResult";
            this.repositoryItemImageComboBoxResult.SmallImages = this.ipeImageCollectionOffsetAdjust;
            // 
            // ipeToolTipControllerMeasArea
            // 
            this.ipeToolTipControllerMeasArea.AllowHtmlText = true;
            this.ipeToolTipControllerMeasArea.ShowBeak = true;
            this.ipeToolTipControllerMeasArea.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.ipeToolTipControllerMeasArea.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.ipeToolTipControllerMeasArea_GetActiveObjectInfo);
            // 
            // ipeGridGroupSettings
            // 
            resources.ApplyResources(this.ipeGridGroupSettings, "ipeGridGroupSettings");
            this.ipeGridGroupSettings.MainView = this.ipeGridViewGroupSettings;
            this.ipeGridGroupSettings.Name = "ipeGridGroupSettings";
            this.ipeGridGroupSettings.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditActiveGroup,
            this.repositoryItemLookUpEditGroupsGrid});
            this.ipeGridGroupSettings.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewGroupSettings});
            // 
            // ipeGridViewGroupSettings
            // 
            this.ipeGridViewGroupSettings.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnGroupName,
            this.gridColumnComment,
            this.gridColumnGroupNum});
            this.ipeGridViewGroupSettings.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridViewGroupSettings.GridControl = this.ipeGridGroupSettings;
            this.ipeGridViewGroupSettings.Name = "ipeGridViewGroupSettings";
            this.ipeGridViewGroupSettings.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.ipeGridViewGroupSettings.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.ipeGridViewGroupSettings.OptionsCustomization.AllowColumnMoving = false;
            this.ipeGridViewGroupSettings.OptionsSelection.MultiSelect = true;
            this.ipeGridViewGroupSettings.OptionsView.ColumnAutoWidth = true;
            this.ipeGridViewGroupSettings.OptionsView.ShowIndicator = true;
            this.ipeGridViewGroupSettings.OptionsView.UserCanHideRowNumbers = false;
            this.ipeGridViewGroupSettings.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.ipeGridViewGroupSettings_InvalidValueException);
            this.ipeGridViewGroupSettings.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ipeGridViewGroupSettings_CellValueChanged);
            this.ipeGridViewGroupSettings.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeGridViewGroupSettings_ValidatingEditor);
            // 
            // gridColumnGroupName
            // 
            resources.ApplyResources(this.gridColumnGroupName, "gridColumnGroupName");
            this.gridColumnGroupName.FieldName = "GroupName";
            this.gridColumnGroupName.Name = "gridColumnGroupName";
            // 
            // gridColumnComment
            // 
            resources.ApplyResources(this.gridColumnComment, "gridColumnComment");
            this.gridColumnComment.FieldName = "GroupComment";
            this.gridColumnComment.Name = "gridColumnComment";
            // 
            // gridColumnGroupNum
            // 
            resources.ApplyResources(this.gridColumnGroupNum, "gridColumnGroupNum");
            this.gridColumnGroupNum.Name = "gridColumnGroupNum";
            this.gridColumnGroupNum.OptionsColumn.AllowEdit = false;
            this.gridColumnGroupNum.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemCheckEditActiveGroup
            // 
            resources.ApplyResources(this.repositoryItemCheckEditActiveGroup, "repositoryItemCheckEditActiveGroup");
            this.repositoryItemCheckEditActiveGroup.Name = "repositoryItemCheckEditActiveGroup";
            // 
            // repositoryItemLookUpEditGroupsGrid
            // 
            resources.ApplyResources(this.repositoryItemLookUpEditGroupsGrid, "repositoryItemLookUpEditGroupsGrid");
            this.repositoryItemLookUpEditGroupsGrid.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemLookUpEditGroupsGrid.Buttons"))))});
            this.repositoryItemLookUpEditGroupsGrid.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("repositoryItemLookUpEditGroupsGrid.Columns"), resources.GetString("repositoryItemLookUpEditGroupsGrid.Columns1"))});
            this.repositoryItemLookUpEditGroupsGrid.DataSource = this.bindingSourceGroupsGrid;
            this.repositoryItemLookUpEditGroupsGrid.Name = "repositoryItemLookUpEditGroupsGrid";
            this.repositoryItemLookUpEditGroupsGrid.ShowFooter = false;
            this.repositoryItemLookUpEditGroupsGrid.ShowHeader = false;
            // 
            // barManagerOffsetAdjust
            // 
            this.barManagerOffsetAdjust.DockControls.Add(this.barDockControlTop);
            this.barManagerOffsetAdjust.DockControls.Add(this.barDockControlBottom);
            this.barManagerOffsetAdjust.DockControls.Add(this.barDockControlLeft);
            this.barManagerOffsetAdjust.DockControls.Add(this.barDockControlRight);
            this.barManagerOffsetAdjust.Form = this;
            this.barManagerOffsetAdjust.MaxItemId = 3;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // ipeButtonStart
            // 
            resources.ApplyResources(this.ipeButtonStart, "ipeButtonStart");
            this.ipeButtonStart.Name = "ipeButtonStart";
            this.ipeButtonStart.StyleController = this.ipeLayout1;
            this.ipeButtonStart.Click += new System.EventHandler(this.ipeButtonStart_Click);
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.AllowCustomization = false;
            this.ipeLayout1.Controls.Add(this.ipeSplitContainer1);
            this.ipeLayout1.Controls.Add(this.ipeButtonClose);
            this.ipeLayout1.Controls.Add(this.ipeHelpEdit1);
            this.ipeLayout1.Controls.Add(this.ipeButtonSave);
            this.ipeLayout1.Controls.Add(this.ipeComboBoxEditGroupToAdjust);
            this.ipeLayout1.Controls.Add(this.ipeButtonStart);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1240, 107, 708, 550);
            this.ipeLayout1.OptionsView.UseDefaultDragAndDropRendering = false;
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeButtonClose
            // 
            this.ipeButtonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.ipeButtonClose, "ipeButtonClose");
            this.ipeButtonClose.Name = "ipeButtonClose";
            this.ipeButtonClose.StyleController = this.ipeLayout1;
            this.ipeButtonClose.Click += new System.EventHandler(this.ipeButtonClose_Click);
            // 
            // ipeHelpEdit1
            // 
            this.ipeHelpEdit1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.ipeHelpEdit1, "ipeHelpEdit1");
            this.ipeHelpEdit1.Name = "ipeHelpEdit1";
            this.ipeHelpEdit1.ShowCaption = false;
            this.ipeHelpEdit1.VerticalScrollbarVisibility = true;
            // 
            // ipeButtonSave
            // 
            resources.ApplyResources(this.ipeButtonSave, "ipeButtonSave");
            this.ipeButtonSave.Name = "ipeButtonSave";
            this.ipeButtonSave.StyleController = this.ipeLayout1;
            this.ipeButtonSave.Click += new System.EventHandler(this.ipeButtonSave_Click);
            // 
            // ipeComboBoxEditGroupToAdjust
            // 
            resources.ApplyResources(this.ipeComboBoxEditGroupToAdjust, "ipeComboBoxEditGroupToAdjust");
            this.ipeComboBoxEditGroupToAdjust.MenuManager = this.barManagerOffsetAdjust;
            this.ipeComboBoxEditGroupToAdjust.Name = "ipeComboBoxEditGroupToAdjust";
            this.ipeComboBoxEditGroupToAdjust.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditGroupToAdjust.Properties.Buttons"))))});
            this.ipeComboBoxEditGroupToAdjust.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.ipeComboBoxEditGroupToAdjust.StyleController = this.ipeLayout1;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem1,
            this.layoutControlItemComboBox,
            this.layoutControlItemButtonStart,
            this.layoutControlItemButtonExport,
            this.layoutControlItemButtonClose});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(828, 656);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeHelpEdit1;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 501);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(828, 120);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ipeSplitContainer1;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(828, 501);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItemComboBox
            // 
            this.layoutControlItemComboBox.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemComboBox.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItemComboBox.Control = this.ipeComboBoxEditGroupToAdjust;
            this.layoutControlItemComboBox.Location = new System.Drawing.Point(0, 621);
            this.layoutControlItemComboBox.Name = "layoutControlItemComboBox";
            this.layoutControlItemComboBox.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItemComboBox.Size = new System.Drawing.Size(564, 35);
            this.layoutControlItemComboBox.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            resources.ApplyResources(this.layoutControlItemComboBox, "layoutControlItemComboBox");
            this.layoutControlItemComboBox.TextSize = new System.Drawing.Size(47, 13);
            // 
            // layoutControlItemButtonStart
            // 
            this.layoutControlItemButtonStart.Control = this.ipeButtonStart;
            this.layoutControlItemButtonStart.Location = new System.Drawing.Point(564, 621);
            this.layoutControlItemButtonStart.Name = "layoutControlItemButtonStart";
            this.layoutControlItemButtonStart.Size = new System.Drawing.Size(91, 35);
            this.layoutControlItemButtonStart.Spacing = new DevExpress.XtraLayout.Utils.Padding(6, 3, 6, 0);
            this.layoutControlItemButtonStart.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonStart.TextVisible = false;
            // 
            // layoutControlItemButtonExport
            // 
            this.layoutControlItemButtonExport.Control = this.ipeButtonSave;
            this.layoutControlItemButtonExport.Location = new System.Drawing.Point(655, 621);
            this.layoutControlItemButtonExport.Name = "layoutControlItemButtonExport";
            this.layoutControlItemButtonExport.Size = new System.Drawing.Size(88, 35);
            this.layoutControlItemButtonExport.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 3, 6, 0);
            this.layoutControlItemButtonExport.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonExport.TextVisible = false;
            // 
            // layoutControlItemButtonClose
            // 
            this.layoutControlItemButtonClose.Control = this.ipeButtonClose;
            this.layoutControlItemButtonClose.Location = new System.Drawing.Point(743, 621);
            this.layoutControlItemButtonClose.Name = "layoutControlItemButtonClose";
            this.layoutControlItemButtonClose.Size = new System.Drawing.Size(85, 35);
            this.layoutControlItemButtonClose.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            this.layoutControlItemButtonClose.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonClose.TextVisible = false;
            // 
            // ipePopupMenuOffsetAdjust
            // 
            this.ipePopupMenuOffsetAdjust.Manager = this.barManagerOffsetAdjust;
            this.ipePopupMenuOffsetAdjust.Name = "ipePopupMenuOffsetAdjust";
            // 
            // offsetAdjust
            // 
            resources.ApplyResources(this.offsetAdjust, "offsetAdjust");
            this.offsetAdjust.Id = 0;
            this.offsetAdjust.Name = "offsetAdjust";
            // 
            // barManagerGroupSettings
            // 
            this.barManagerGroupSettings.DockControls.Add(this.barDockControl1);
            this.barManagerGroupSettings.DockControls.Add(this.barDockControl2);
            this.barManagerGroupSettings.DockControls.Add(this.barDockControl3);
            this.barManagerGroupSettings.DockControls.Add(this.barDockControl4);
            this.barManagerGroupSettings.Form = this;
            this.barManagerGroupSettings.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemAddGroup,
            this.barButtonItemRemoveGroup});
            this.barManagerGroupSettings.MaxItemId = 3;
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            resources.ApplyResources(this.barDockControl1, "barDockControl1");
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            resources.ApplyResources(this.barDockControl2, "barDockControl2");
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            resources.ApplyResources(this.barDockControl3, "barDockControl3");
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            resources.ApplyResources(this.barDockControl4, "barDockControl4");
            // 
            // barButtonItemAddGroup
            // 
            resources.ApplyResources(this.barButtonItemAddGroup, "barButtonItemAddGroup");
            this.barButtonItemAddGroup.Id = 0;
            this.barButtonItemAddGroup.Name = "barButtonItemAddGroup";
            // 
            // barButtonItemRemoveGroup
            // 
            resources.ApplyResources(this.barButtonItemRemoveGroup, "barButtonItemRemoveGroup");
            this.barButtonItemRemoveGroup.Id = 1;
            this.barButtonItemRemoveGroup.Name = "barButtonItemRemoveGroup";
            // 
            // ipePopupMenuGroupSettings
            // 
            this.ipePopupMenuGroupSettings.Manager = this.barManagerGroupSettings;
            this.ipePopupMenuGroupSettings.Name = "ipePopupMenuGroupSettings";
            // 
            // ipeImageCollectionLarge
            // 
            resources.ApplyResources(this.ipeImageCollectionLarge, "ipeImageCollectionLarge");
            this.ipeImageCollectionLarge.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ipeImageCollectionLarge.ImageStream")));
            this.ipeImageCollectionLarge.Images.SetKeyName(0, "measArea.png");
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.OptionsItemText.TextToControlDistance = 5;
            this.layoutControlGroup2.Size = new System.Drawing.Size(374, 290);
            // 
            // ipeGridView1
            // 
            this.ipeGridView1.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridView1.GridControl = null;
            this.ipeGridView1.Name = "ipeGridView1";
            // 
            // OffsetAdjustDialog
            // 
            this.AcceptButton = this.ipeButtonClose;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonClose;
            this.Controls.Add(this.ipeLayout1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OffsetAdjustDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OffsetAdjustDialog_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OffsetAdjustDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainer1)).EndInit();
            this.ipeSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridOffsetAdjust)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewOffsetAdjust)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxGroupName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeImageCollectionOffsetAdjust)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridGroupSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewGroupSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditActiveGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemLookUpEditGroupsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceGroupsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerOffsetAdjust)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeHelpEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditGroupToAdjust.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipePopupMenuOffsetAdjust)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManagerGroupSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipePopupMenuGroupSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceGroupsChannelGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeImageCollectionLarge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
