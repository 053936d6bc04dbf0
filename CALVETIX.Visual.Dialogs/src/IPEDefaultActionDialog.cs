/*
 * Shows a modal choice among actions, each an icon and a text row in a read-only grid, under a
 * description memo and a question label, with a set-as-default box and an optional extra box.
 * Callers build it with the constructor, add rows with AddAction and set the public properties
 * before showing it, because OnLoad copies the fields into the controls and sizes each part within
 * limits taken from GetMinScreenSize. OnShown then fixes the form to its layout's minimum size,
 * re-centres it on the screen holding its top-left corner and makes it visible. While it is open,
 * event handlers copy the grid focus and both check states back into the fields, which the caller
 * reads after it closes.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Types;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Modal dialog that lets the user pick one action from a list. It can also show a "set as
    /// default" box and an optional extra box. It sizes itself to the current screen in OnLoad and
    /// OnShown.
    /// </summary>
    public class IPEDefaultActionDialog : IPEForm
    {
        /// <summary>
        /// These fields hold the caller's settings until OnLoad and the user's choices afterwards;
        /// the CheckedChanged and FocusedRowChanged handlers keep the first three in step with the
        /// controls.
        /// </summary>
        bool setAsDefaultAction = false;
        bool customCheckEdit = false;
        int selectedAction = -1;
        int descriptionLines = 6;
        /// <summary>
        /// Bound as the grid's data source; the two grid columns read each entry's Icon and
        /// Description by field name.
        /// </summary>
        readonly List<ActionListEntry> actionList = new List<ActionListEntry>();
        private IPEButton ipeButtonOK;
        private IPEButton ipeButtonCancel;
        private IPECheckEdit ipeCustomCheckEdit;
        private IPECheckEdit ipeCheckEditSetAsDefault;
        private IPEGrid ipeGrid1;
        private IPEGridView ipeGridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private IPEMemoEdit ipeMemoEditDescription;
        private IPELabel ipeLabelDescriptionEnd;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMemoEditDescription;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAlwaysOperateSelection;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCustomCheckEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private IPELayout ipeLayout1;
                
        /// <summary>
        /// The three strings go straight into the title bar, the description memo and the question
        /// label; nothing is measured here, as all sizing waits for OnLoad.
        /// </summary>
        public IPEDefaultActionDialog(string title, string description, string question)
        {
            InitializeComponent();
            ipeGrid1.DataSource = actionList;
            Text = title;
            ipeMemoEditDescription.Text = description;
            ipeLabelDescriptionEnd.Text = question;

            // Both boxes lose their own text, so the captions the user sees come from their layout
            // items, through resources or CustomCheckEditText.
            ipeCheckEditSetAsDefault.Text = string.Empty;
            ipeCustomCheckEdit.Text = String.Empty;
            // Going through the property hides the extra box's layout row until a caller sets a
            // non-empty caption.
            CustomCheckEditText = String.Empty;

            // Without a border the read-only memo blends into the form; AdaptToSkin supplies the
            // matching colours.
            ipeMemoEditDescription.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

            // Enter and Escape go through the two buttons' Click handlers, so Enter obeys the same
            // no-selection rule as clicking OK.
            AcceptButton = ipeButtonOK;
            CancelButton = ipeButtonCancel;

            // The form stays invisible until OnShown has resized and moved it, so the user never
            // sees it jump.
            Opacity = 0;
        }

        /// <summary>
        /// The read-only text colour is the active skin's translation of the system control-text
        /// colour, so the description follows the skin rather than a fixed colour.
        /// </summary>
        public override void AdaptToSkin(Skin currentSkin)
        {
            base.AdaptToSkin(currentSkin);

            ipeMemoEditDescription.Properties.AppearanceReadOnly.ForeColor = currentSkin.TranslateColor(SystemColors.ControlText);
            // The memo has no border and the form's back colour, so the description reads like a
            // label.
            ipeMemoEditDescription.BackColor = this.BackColor;
        }

        /// <summary>
        /// Runs once before the first display and turns screen size, font and content into minimum
        /// and maximum sizes for each control; the layout derives its own minimum from these, which
        /// OnShown then uses as the form size. Order matters: the question and the fixed rows are
        /// subtracted first, the description takes at most half of what is left, and the grid gets
        /// the remainder.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // set min and max size (width=auto, height=depend on buttons)
            int maxButtonHeight = Math.Max(ipeButtonOK.PreferredSize.Height, ipeButtonCancel.PreferredSize.Height);
            // Both buttons get the larger of the two preferred sizes, and min equals max fixes
            // them there.
            int maxButtonWidth = Math.Max(ipeButtonOK.PreferredSize.Width, ipeButtonCancel.PreferredSize.Width);
            ipeButtonOK.MinimumSize = new Size(maxButtonWidth, maxButtonHeight);
            ipeButtonOK.MaximumSize = ipeButtonOK.MinimumSize;
            ipeButtonCancel.MinimumSize = new Size(maxButtonWidth, maxButtonHeight);
            ipeButtonCancel.MaximumSize = ipeButtonCancel.MinimumSize;

            // The default box is as wide as the extra box so the two rows line up.
            ipeCheckEditSetAsDefault.MinimumSize = new Size(ipeCustomCheckEdit.PreferredSize.Width, ipeCheckEditSetAsDefault.PreferredSize.Height);
            ipeCheckEditSetAsDefault.MaximumSize = new Size(ipeCustomCheckEdit.PreferredSize.Width, ipeCheckEditSetAsDefault.MinimumSize.Height);

            // The extra box is likewise pinned to its own preferred size.
            ipeCustomCheckEdit.MinimumSize = new Size(ipeCustomCheckEdit.PreferredSize.Width, ipeCustomCheckEdit.PreferredSize.Height);
            ipeCustomCheckEdit.MaximumSize = new Size(ipeCustomCheckEdit.PreferredSize.Width, ipeCustomCheckEdit.MinimumSize.Height);

            // determine the screen size for adjusting the GUI
            Size minScreenSize = GetMinScreenSize();
            // height and width of elements that are independent from the description is constant
            int totalHeightIndependentFromDescription = this.Size.Height - this.ClientSize.Height + Padding.Size.Height + Margin.Size.Height;
            // Frame size (form size minus client size) plus the form's padding and margin; a 16
            // pixel frame width with no padding or margin gives 16.
            int totalWidthIndependentFromDescription = this.Size.Width - this.ClientSize.Width + Padding.Size.Width + Margin.Size.Width;
            // the description editor and the action list also should not be larger than the available screen resolution
            int maximumWidthDescriptionAndActionList = minScreenSize.Width - totalWidthIndependentFromDescription - 20;
            int maximumHeightDescriptionAndActionList = minScreenSize.Height - totalHeightIndependentFromDescription - 20;

            var textFormatFlags = TextFormatFlags.Default;
            var maximumTextSize = new Size(2048, 2048);
            // Measured as one unwrapped line with the form's appearance font, within a 2048 by
            // 2048 box.
            var textSize = TextRenderer.MeasureText(ipeLabelDescriptionEnd.Text, Appearance.Font, maximumTextSize, textFormatFlags);
            // The question label gets its single-line width plus one pixel, but no more than the
            // available width.
            ipeLabelDescriptionEnd.MinimumSize = new Size(Math.Min(textSize.Width + 1, maximumWidthDescriptionAndActionList), ipeLabelDescriptionEnd.MinimumSize.Height);
            // This is the height left for the description and the grid together, after the
            // question, the default row, the extra row (only when visible) and the button row.
            int freeDynamicHeight = maximumHeightDescriptionAndActionList - ipeLabelDescriptionEnd.PreferredSize.Height -
                layoutControlItemAlwaysOperateSelection.MinSize.Height -
                (layoutControlItemCustomCheckEdit.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always ? layoutControlItemCustomCheckEdit.MinSize.Height : 0) -
                ipeButtonOK.MinimumSize.Height;

            // The width returned for the argument 50 becomes the wrap width for the description
            // measurement below.
            int maximumWidthText = ipeMemoEditDescription.CalculateMinimumMemoEditWidth(50);
            textFormatFlags = TextFormatFlags.WordBreak;
            maximumTextSize = new Size(maximumWidthText, 2048);
            // The description is measured with word wrap at the computed width, with height
            // bounded at 2048.
            textSize = TextRenderer.MeasureText(ipeMemoEditDescription.Text, Appearance.Font, maximumTextSize, textFormatFlags);
            // calculate minimum height and width required for describing our description 
            int minimumWidthDescription = textSize.Width + ipeMemoEditDescription.Margin.Size.Width + ipeMemoEditDescription.Padding.Size.Width + 1;
            // at least X lines shall be shown
            int minimumHeightDescription = Math.Max(ipeMemoEditDescription.CalculateMinimumMemoEditHeight(descriptionLines > 0 ? descriptionLines : 1),
                                                    textSize.Height + ipeMemoEditDescription.Padding.Size.Height + 1);
            // description should not be wider than the 
            minimumWidthDescription = Math.Min(minimumWidthDescription, maximumWidthDescriptionAndActionList);
            // description is not larger than half of the free height
            minimumHeightDescription = Math.Min(minimumHeightDescription, freeDynamicHeight / 2);
            ipeMemoEditDescription.MinimumSize = new Size(minimumWidthDescription, minimumHeightDescription);
            // The height is fixed (min equals max); only the width may grow, up to the
            // screen-based limit.
            ipeMemoEditDescription.MaximumSize = new Size(maximumWidthDescriptionAndActionList, minimumHeightDescription);
            // A vertical scroll bar is shown only when the measured text is taller than the memo.
            ipeMemoEditDescription.ScrollBars = textSize.Height > ipeMemoEditDescription.ClientSize.Height ? ScrollBars.Vertical : ScrollBars.None;
            // action list is not larger then half of the free height
            freeDynamicHeight -= ipeMemoEditDescription.MinimumSize.Height;

            // Stays zero for an empty list or when no entry has an icon.
            int maxActionImageHeight = 0;
            if (actionList.Count > 0)
            {
                double fontScale = base.Appearance.Font.Size / 8.25f;
                // The scale is relative to an 8.25 point font. In touch mode a 12 point font gives
                // a scale of about 1.45, ceiling 2, so margin 4; otherwise the margin is 1.
                int margin = WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? (int)Math.Ceiling(fontScale) * 2 : 1;
                // Entries without an icon count as zero; an icon 32 high with margin 1 gives 33.
                foreach (ActionListEntry entry in actionList)
                    maxActionImageHeight = Math.Max(entry.Icon != null ? entry.Icon.Height + margin : 0, maxActionImageHeight);
            }
            // The value from CalculateMinGridViewHeight, called with 5 and the tallest icon height
            // plus margin, is then capped by the height left.
            int minimumActionListHeight = ipeGridView1.CalculateMinGridViewHeight(5, maxActionImageHeight);
            // The grid gets at least what is left after the description, and never less than zero
            // rows.
            minimumActionListHeight = Math.Min(minimumActionListHeight, freeDynamicHeight);
            // No width minimum is set; the maximum lets the grid take all the height left below
            // the description.
            ipeGrid1.MinimumSize = new Size(0, minimumActionListHeight);
            ipeGrid1.MaximumSize = new Size(maximumWidthDescriptionAndActionList, freeDynamicHeight);
            
            // Any index outside the rows leaves nothing focused, so OK keeps the dialog open until
            // the user picks.
            if (selectedAction >= 0 && selectedAction < ipeGridView1.RowCount)
            {
                ipeGridView1.FocusedRowHandle = selectedAction;
            }
            else
            {
                ipeGridView1.FocusedRowHandle = -1;
            }

            // The fields are pushed to the controls only here, so callers must set them before
            // showing.
            ipeCheckEditSetAsDefault.Checked = setAsDefaultAction;
            ipeCustomCheckEdit.Checked = customCheckEdit;
        }

        /// <summary>
        /// Runs after the first display while the form is still transparent; it fixes the size
        /// first, then moves the form.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // move dialog that it is completely on screen and centered above the PC
            // restrict the minimum size of the dialog that the content fits as minimum into it
            Point topLeft = Location;
            Size currentFormSize = this.Size;
            // Layout minimum plus the frame (form size minus client size) plus the form's padding,
            // per axis.
            int minimumWidth = layoutControlGroup1.MinSize.Width + (Size.Width - ClientSize.Width) + Padding.Horizontal;
            int minimumHeight = layoutControlGroup1.MinSize.Height + (Size.Height - ClientSize.Height) + Padding.Vertical;
            // The layout's minimum size plus the frame becomes the fixed size, while a larger
            // MinimumSize already set is kept.
            MinimumSize = new Size(Math.Max(minimumWidth, MinimumSize.Width), Math.Max(minimumHeight, MinimumSize.Height));
            // With the maximum equal to the minimum the user cannot resize the form, which matches
            // its fixed dialog border.
            MaximumSize = MinimumSize;

            // calculate the bounds of the screen where we have the topleft corner
            int screenLeft = 0, screenRight = 0, screenTop = 0, screenBottom = 0;
            // The first working area that contains the top-left corner wins.
            foreach (Screen screen in Screen.AllScreens)
            {
                // Left and Top count as inside, Right and Bottom do not, so a corner on a shared
                // edge belongs to the screen to its right or below.
                if (screen.WorkingArea.Left <= topLeft.X && screen.WorkingArea.Top <= topLeft.Y &&
                    screen.WorkingArea.Right > topLeft.X && screen.WorkingArea.Bottom > topLeft.Y)
                {
                    screenLeft = screen.WorkingArea.Left;
                    screenRight = screen.WorkingArea.Right;
                    screenTop = screen.WorkingArea.Top;
                    screenBottom = screen.WorkingArea.Bottom;
                    break;
                }
            }

            // Shifting by half the size change keeps the dialog's centre where it was. For
            // example, a width that shrinks from 600 to 500 moves X right by 50.
            int deltaX = currentFormSize.Width - Width;
            int deltaY = currentFormSize.Height - Height;
            // Integer division drops half pixels, so a width change of 101 moves the corner by 50.
            Point centeredTopLeft = new Point(topLeft.X + deltaX / 2, topLeft.Y + deltaY / 2);

            // perform movement that we are on current screen
            if (centeredTopLeft.X < screenLeft)
                centeredTopLeft = new Point(screenLeft, centeredTopLeft.Y);
            // When the dialog is larger than the working area, the right and bottom checks run
            // last and decide the position.
            if (centeredTopLeft.X + Width > screenRight)
                centeredTopLeft = new Point(screenRight - Width, centeredTopLeft.Y);
            if (centeredTopLeft.Y < screenTop)
                centeredTopLeft = new Point(centeredTopLeft.X, screenTop);
            if (centeredTopLeft.Y + Height > screenBottom)
                centeredTopLeft = new Point(centeredTopLeft.X, screenBottom - Height);

            // All four clamps are applied to one point, so the form moves once.
            Location = centeredTopLeft;

            Opacity = 1;
        }

        #region Public members

        /// <summary>
        /// This is read in OnLoad as the initial check state. After the dialog closes it holds the
        /// user's last choice.
        /// </summary>
        [DefaultValue(false)]
        public bool SetAsDefault
        {
            get { return setAsDefaultAction; }
            set { setAsDefaultAction = value; }
        }

        /// <summary>
        /// Acts on the box's Visible flag directly, not in OnLoad. In Windows Forms that getter
        /// reports false while the form itself is not shown, even after setting true.
        /// </summary>
        [DefaultValue(true)]
        public bool SetAsDefaultVisible
        {
            get { return ipeCheckEditSetAsDefault.Visible; }
            set { ipeCheckEditSetAsDefault.Visible = value; }
        }

        /// <summary>
        /// Initial state of the extra box, copied to it in OnLoad; after closing it holds the
        /// user's last choice through ipeCustomCheckEdit_CheckedChanged.
        /// </summary>
        [DefaultValue(false)]
        public bool CustomCheckEdit
        {
            get { return customCheckEdit; }
            set { customCheckEdit = value; }
        }

        /// <summary>
        /// This is the focused row in the order of AddAction, or -1 for none. An out-of-range value
        /// at load means none.
        /// </summary>
        [DefaultValue(-1)]
        public int SelectedAction
        {
            get { return selectedAction; }
            set { selectedAction = value; }
        }

        /// <summary>
        /// The caption is shown on the layout item above the box. A null or empty value hides the
        /// whole row.
        /// </summary>
        public string CustomCheckEditText
        {
            set
            {
                // The text goes to the layout item rather than the box, because the box's own
                // caption is kept empty.
                layoutControlItemCustomCheckEdit.Text = value;
                layoutControlItemCustomCheckEdit.Visibility = (!String.IsNullOrEmpty(value)) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }

        /// <summary>
        /// This is read only in OnLoad. Zero or negative values count as one line.
        /// </summary>
        [DefaultValue(6)]
        public int DescriptionLines
        {
            set { descriptionLines = value; }
        }

        /// <summary>
        /// The grid height in OnLoad uses the icons added by then.
        /// </summary>
        public void AddAction(Image icon, string description)
        {
            // Icon may be null; OnLoad then counts that entry's height as zero.
            actionList.Add(new ActionListEntry(icon, description));
        }
        #endregion

        #region Events

        /// <summary>
        /// Keeps the field in step with the box, so SetAsDefault gives the user's choice once the
        /// dialog has closed.
        /// </summary>
        private void ipeCheckEditSetAsDefault_CheckedChanged(object sender, EventArgs e)
        {
            setAsDefaultAction = ipeCheckEditSetAsDefault.Checked;
        }

        private void ipeCustomCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            customCheckEdit = ipeCustomCheckEdit.Checked;
        }

        /// <summary>
        /// On a modal form, setting DialogResult to any value other than None closes it.
        /// </summary>
        private void ipeButtonOK_Click(object sender, EventArgs e)
        {
            // DialogResult.None keeps the dialog open when no action is selected.
            DialogResult = selectedAction < 0 ? DialogResult.None : DialogResult.OK;
        }

        /// <summary>
        /// Cancel closes whatever the selection; the button's own DialogResult, set in
        /// InitializeComponent, gives the same result.
        /// </summary>
        private void ipeButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The focused row handle ends up in selectedAction, which the OK and double-click handlers
        /// test and SelectedAction returns.
        /// </summary>
        private void ipeGridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            int newRow = ipeGridView1.FocusedRowHandle;
            // check if we unselected row
            if (newRow < 0 || newRow >= ipeGridView1.RowCount)
                selectedAction = -1;
            selectedAction = newRow;
        }

        private void ipeGridView1_DoubleClick(object sender, EventArgs e)
        {
            // A double-click closes the dialog only when a row is selected.
            DialogResult = selectedAction < 0 ? DialogResult.None : DialogResult.OK;
        }

        private void layoutControlItemAlwaysOperateSelection_Click(object sender, EventArgs e)
        {
            // Clicking the caption toggles the box, since the box itself has no text.
            ipeCheckEditSetAsDefault.Toggle();
        }

        /// <summary>
        /// Same toggle for the extra row, whose box also has no text of its own.
        /// </summary>
        private void layoutControlItemCustomCheckEdit_Click(object sender, EventArgs e)
        {
            ipeCustomCheckEdit.Toggle();
        }

        #endregion /Events

        #region members / dispose / initiate component

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and the layout tree: the memo, the question label and the grid stack
        /// from the top, then the default and extra box rows beside an empty space item, and at the
        /// bottom an empty space followed by OK and Cancel. Captions, sizes and other localisable
        /// values come from the form's resources rather than the code. The BeginInit and
        /// SuspendLayout calls at the start, matched by EndInit and ResumeLayout at the end, keep
        /// the components from laying out while half-built.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IPEDefaultActionDialog));
            this.ipeButtonOK = new IPEButton();
            this.ipeLayout1 = new IPELayout();
            this.ipeButtonCancel = new IPEButton();
            this.ipeCustomCheckEdit = new IPECheckEdit();
            this.ipeCheckEditSetAsDefault = new IPECheckEdit();
            this.ipeMemoEditDescription = new IPEMemoEdit();
            this.ipeGrid1 = new IPEGrid();
            this.ipeGridView1 = new IPEGridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.ipeLabelDescriptionEnd = new IPELabel();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemMemoEditDescription = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAlwaysOperateSelection = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemCustomCheckEdit = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeMemoEditDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMemoEditDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAlwaysOperateSelection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCustomCheckEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeButtonOK
            // 
            resources.ApplyResources(this.ipeButtonOK, "ipeButtonOK");
            this.ipeButtonOK.Name = "ipeButtonOK";
            this.ipeButtonOK.StyleController = this.ipeLayout1;
            this.ipeButtonOK.Click += new System.EventHandler(this.ipeButtonOK_Click);
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.AllowCustomization = false;
            this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
            this.ipeLayout1.Controls.Add(this.ipeCustomCheckEdit);
            this.ipeLayout1.Controls.Add(this.ipeButtonOK);
            this.ipeLayout1.Controls.Add(this.ipeCheckEditSetAsDefault);
            this.ipeLayout1.Controls.Add(this.ipeMemoEditDescription);
            this.ipeLayout1.Controls.Add(this.ipeGrid1);
            this.ipeLayout1.Controls.Add(this.ipeLabelDescriptionEnd);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1064, 193, 479, 577);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeButtonCancel
            // 
            resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
            this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ipeButtonCancel.Name = "ipeButtonCancel";
            this.ipeButtonCancel.StyleController = this.ipeLayout1;
            this.ipeButtonCancel.Click += new System.EventHandler(this.ipeButtonCancel_Click);
            // 
            // ipeCustomCheckEdit
            // 
            resources.ApplyResources(this.ipeCustomCheckEdit, "ipeCustomCheckEdit");
            this.ipeCustomCheckEdit.Name = "ipeCustomCheckEdit";
            this.ipeCustomCheckEdit.StyleController = this.ipeLayout1;
            this.ipeCustomCheckEdit.CheckedChanged += new System.EventHandler(this.ipeCustomCheckEdit_CheckedChanged);
            // 
            // ipeCheckEditSetAsDefault
            // 
            resources.ApplyResources(this.ipeCheckEditSetAsDefault, "ipeCheckEditSetAsDefault");
            this.ipeCheckEditSetAsDefault.Name = "ipeCheckEditSetAsDefault";
            this.ipeCheckEditSetAsDefault.StyleController = this.ipeLayout1;
            this.ipeCheckEditSetAsDefault.CheckedChanged += new System.EventHandler(this.ipeCheckEditSetAsDefault_CheckedChanged);
            // 
            // ipeMemoEditDescription
            // 
            resources.ApplyResources(this.ipeMemoEditDescription, "ipeMemoEditDescription");
            this.ipeMemoEditDescription.Name = "ipeMemoEditDescription";
            this.ipeMemoEditDescription.Properties.ReadOnly = true;
            this.ipeMemoEditDescription.StyleController = this.ipeLayout1;
            this.ipeMemoEditDescription.TabStop = false;
            // 
            // ipeGrid1
            // 
            resources.ApplyResources(this.ipeGrid1, "ipeGrid1");
            this.ipeGrid1.MainView = this.ipeGridView1;
            this.ipeGrid1.Name = "ipeGrid1";
            this.ipeGrid1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1,
            this.repositoryItemMemoEdit1});
            this.ipeGrid1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridView1});
            // 
            // ipeGridView1
            // 
            this.ipeGridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.ipeGridView1.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridView1.GridControl = this.ipeGrid1;
            this.ipeGridView1.Name = "ipeGridView1";
            this.ipeGridView1.OptionsBehavior.Editable = false;
            this.ipeGridView1.OptionsView.ColumnAutoWidth = true;
            this.ipeGridView1.OptionsView.RowAutoHeight = true;
            this.ipeGridView1.OptionsView.ShowColumnHeaders = false;
            this.ipeGridView1.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridView1.OptionsView.UserCanHideRowNumbers = false;
            this.ipeGridView1.DoubleClick += new System.EventHandler(this.ipeGridView1_DoubleClick);
            this.ipeGridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.ipeGridView1_FocusedRowChanged);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.ColumnEdit = this.repositoryItemPictureEdit1;
            this.gridColumn1.FieldName = "Icon";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.FixedWidth = true;
            this.gridColumn1.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            resources.ApplyResources(this.repositoryItemPictureEdit1, "repositoryItemPictureEdit1");
            this.repositoryItemPictureEdit1.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // gridColumn2
            // 
            this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gridColumn2.AppearanceCell.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.ColumnEdit = this.repositoryItemMemoEdit1;
            this.gridColumn2.FieldName = "Description";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemMemoEdit1
            // 
            this.repositoryItemMemoEdit1.Appearance.Options.UseTextOptions = true;
            this.repositoryItemMemoEdit1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.repositoryItemMemoEdit1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.repositoryItemMemoEdit1.AppearanceDisabled.Options.UseTextOptions = true;
            this.repositoryItemMemoEdit1.AppearanceDisabled.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.repositoryItemMemoEdit1.AppearanceDisabled.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.repositoryItemMemoEdit1.AppearanceFocused.Options.UseTextOptions = true;
            this.repositoryItemMemoEdit1.AppearanceFocused.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.repositoryItemMemoEdit1.AppearanceFocused.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.repositoryItemMemoEdit1.AppearanceReadOnly.Options.UseTextOptions = true;
            this.repositoryItemMemoEdit1.AppearanceReadOnly.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.repositoryItemMemoEdit1.AppearanceReadOnly.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.repositoryItemMemoEdit1.Name = "repositoryItemMemoEdit1";
            this.repositoryItemMemoEdit1.ReadOnly = true;
            // 
            // ipeLabelDescriptionEnd
            // 
            resources.ApplyResources(this.ipeLabelDescriptionEnd, "ipeLabelDescriptionEnd");
            this.ipeLabelDescriptionEnd.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ipeLabelDescriptionEnd.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.ipeLabelDescriptionEnd.Name = "ipeLabelDescriptionEnd";
            this.ipeLabelDescriptionEnd.StyleController = this.ipeLayout1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemMemoEditDescription,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItemAlwaysOperateSelection,
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.emptySpaceItem1,
            this.emptySpaceItem3,
            this.layoutControlItemCustomCheckEdit});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(386, 239);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemMemoEditDescription
            // 
            this.layoutControlItemMemoEditDescription.Control = this.ipeMemoEditDescription;
            this.layoutControlItemMemoEditDescription.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemMemoEditDescription.Name = "layoutControlItemMemoEditDescription";
            this.layoutControlItemMemoEditDescription.Size = new System.Drawing.Size(386, 24);
            this.layoutControlItemMemoEditDescription.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemMemoEditDescription.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeLabelDescriptionEnd;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(386, 24);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.ipeGrid1;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(386, 117);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItemAlwaysOperateSelection
            // 
            this.layoutControlItemAlwaysOperateSelection.Control = this.ipeCheckEditSetAsDefault;
            this.layoutControlItemAlwaysOperateSelection.Location = new System.Drawing.Point(0, 165);
            this.layoutControlItemAlwaysOperateSelection.Name = "layoutControlItemAlwaysOperateSelection";
            this.layoutControlItemAlwaysOperateSelection.Size = new System.Drawing.Size(196, 24);
            resources.ApplyResources(this.layoutControlItemAlwaysOperateSelection, "layoutControlItemAlwaysOperateSelection");
            this.layoutControlItemAlwaysOperateSelection.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemAlwaysOperateSelection.TextSize = new System.Drawing.Size(169, 13);
            this.layoutControlItemAlwaysOperateSelection.Click += new System.EventHandler(this.layoutControlItemAlwaysOperateSelection_Click);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.ipeButtonOK;
            this.layoutControlItem6.Location = new System.Drawing.Point(222, 213);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(82, 26);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.ipeButtonCancel;
            this.layoutControlItem7.Location = new System.Drawing.Point(304, 213);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(82, 26);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 213);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(222, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(196, 165);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(190, 48);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemCustomCheckEdit
            // 
            this.layoutControlItemCustomCheckEdit.Control = this.ipeCustomCheckEdit;
            this.layoutControlItemCustomCheckEdit.Location = new System.Drawing.Point(0, 189);
            this.layoutControlItemCustomCheckEdit.Name = "layoutControlItemCustomCheckEdit";
            this.layoutControlItemCustomCheckEdit.Size = new System.Drawing.Size(196, 24);
            resources.ApplyResources(this.layoutControlItemCustomCheckEdit, "layoutControlItemCustomCheckEdit");
            this.layoutControlItemCustomCheckEdit.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemCustomCheckEdit.TextSize = new System.Drawing.Size(169, 13);
            this.layoutControlItemCustomCheckEdit.Click += new System.EventHandler(this.layoutControlItemCustomCheckEdit_Click);
            // 
            // IPEDefaultActionDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeLayout1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IPEDefaultActionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeMemoEditDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMemoEditDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAlwaysOperateSelection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCustomCheckEdit)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
