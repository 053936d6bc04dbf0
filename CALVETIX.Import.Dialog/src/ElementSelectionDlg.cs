/*
 * Shows a description text, an optional previous selection and a list of element names, and
 * returns the name the user picks. The caller sets ElementNames, DescriptionText and, if wanted,
 * PreviousSelection before showing the dialog, and reads SelectedElement after it closes with
 * DialogResult.OK. The form starts fully transparent. OnLoad sets isLoaded, and OnLayout does
 * nothing until then. After that, OnLayout hides or preselects the previous selection and fits the
 * description memo to its text. OnShown then sizes the buttons, the list and the whole dialog, and
 * only afterwards sets Opacity to 1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Import.Dialog
{
    /// <summary>
    /// Use this dialog to allow the user the selection of one element
    /// of a list.
    /// Same as the diagnostic element selection dialog, but for elements
    /// without incompatiblities with any other element.
    /// </summary>
    public partial class ElementSelectionDlg : IPEForm
    {
        #region data-members

        /// <summary>
        /// Flag showing whether dialog has been loaded
        /// </summary>
        private bool isLoaded;

        #endregion

        #region construction

        public ElementSelectionDlg()
        {
            InitializeComponent();

            // bug fix:
            // the border style of a readonly memo changes at
            // runtime but only
            // on the first paint, means set it initially and
            // befor startup
            this.ipeMemoEdit1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // The read-only appearance uses the form's own fore and back colors, so the memo looks
            // like plain label text rather than an edit field.
            this.ipeMemoEdit1.Properties.AppearanceReadOnly.ForeColor = ForeColor;
            this.ipeMemoEdit1.Properties.AppearanceReadOnly.BackColor = BackColor;

            // stop drawing till all operations ended, becomes visible after loading
            Opacity = 0;
        }

        #endregion

        #region baseclass overrides

        /// <summary>
        /// Handle load event
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
            // Layout passes raised before this point return early in OnLayout, so preselection and
            // memo sizing only run once the dialog is loaded.
            isLoaded = true;
        }

        /// <summary>
        /// Handle layout recalculation after refresh
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout (e);

            // Skips all work for layout passes that come before OnLoad.
            if (!isLoaded)
                return;

            // Preselection of list item
            if (string.IsNullOrEmpty(this.PreviousSelection))
                this.layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            else
            {
                // preselct item
                int i = this.ipeListBoxElements.Items.IndexOf(this.PreviousSelection);
                // When PreviousSelection is not among the items, IndexOf yields -1 and that index
                // is passed on as is.
                this.ipeListBoxElements.SelectedIndex = i;
            }

            // This runs on every layout pass after load, because the memo height depends on the
            // current layout width.
            SetControlMinSizes();
        }

        /// <summary>
        /// Called after dialog id shown
        /// 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Gives the OK button initial focus, so Enter confirms the current selection.
            this.ipeButtonOk.Focus();

            // both buttons same width ..
            int buttonWidth = Math.Max(this.ipeButtonOk.PreferredSize.Width,
                this.ipeButtonCancel.PreferredSize.Width);
            // Only the maximum width is capped to the wider of the two preferred widths; both
            // maximum heights are kept. For example, preferred widths 70 and 82 give both buttons
            // a 82 px cap.
            this.ipeButtonOk.MaximumSize = new Size(buttonWidth, this.ipeButtonOk.MaximumSize.Height);
            this.ipeButtonCancel.MaximumSize = new Size(buttonWidth, this.ipeButtonCancel.MaximumSize.Height);


            // listbox height : measure required text height
            Size proposedSize = new Size(2048, 2048);
            // Measuring "MMM" gives the height of one text line. The list box minimum becomes at
            // least three lines plus 1. For example, with 13 px lines and an existing minimum of
            // 30, max(30, 39) + 1 = 40.
            Size textSize = TextRenderer.MeasureText("MMM", Appearance.Font, proposedSize, TextFormatFlags.WordBreak);
            int minHeight = Math.Max(this.ipeListBoxElements.MinimumSize.Height, 3 * textSize.Height) + 1;
            this.ipeListBoxElements.MinimumSize = new Size(this.ipeListBoxElements.MinimumSize.Width, minHeight);

            // now we can calculate the fitting textwidth for the dialog
            int fittingTextWidth = 300;
            // Finds the widest item text, but never less than 300. For example, items measuring
            // 250 and 420 give 420, and the list's horizontal padding is then added.
            foreach (string item in this.ipeListBoxElements.Items)
            {
                textSize = TextRenderer.MeasureText(item, Appearance.Font, proposedSize, TextFormatFlags.WordBreak);
                fittingTextWidth = Math.Max(fittingTextWidth, textSize.Width);
            }
            fittingTextWidth += this.ipeListBoxElements.Padding.Horizontal;
            SetDialogMinWidth(fittingTextWidth);

            // Runs after the width is set, because the row heights it sums depend on the widened
            // layout.
            SetDialogMinHeight();
            Opacity = 1;
        }


        #endregion

        #region implementation

        /// <summary>
        /// Sets control size hint vor memo sizes
        /// </summary>
        private void SetControlMinSizes()
        {
            // width of ouput window .. 
            int width = this.ipeLayout1.Size.Width - ipeMemoEdit1.Padding.Horizontal;
            // The 2048 height leaves word-wrapping limited only by the width, so the measured
            // height is what the whole description needs.
            Size proposedSize = new Size(width, 2048);
            Size textSize;

            // .. and the required height
            // 1. Text Memo
            textSize = TextRenderer.MeasureText(this.ipeMemoEdit1.Text, this.Appearance.Font, proposedSize, TextFormatFlags.WordBreak);
            // Minimum and maximum are both set to the wrapped text height plus vertical padding,
            // so the memo is exactly as tall as its text and shows no scrolling.
            this.ipeMemoEdit1.MinimumSize = new Size(this.ipeMemoEdit1.MinimumSize.Width, textSize.Height + ipeMemoEdit1.Padding.Vertical);
            this.ipeMemoEdit1.MaximumSize = new Size(this.ipeMemoEdit1.MaximumSize.Width, textSize.Height + ipeMemoEdit1.Padding.Vertical);

            // text memo layout
            this.layoutControlItem1.MaxSize = new Size(this.layoutControlItem1.MaxSize.Width,
                this.ipeMemoEdit1.MinimumSize.Height + this.layoutControlItem1.Padding.Height);
        }

        /// <summary>
        /// Set the computed min width for the dialog
        /// </summary>
        private void SetDialogMinWidth(int maxTextLength)
        {
            // Border and title bar width (form size minus client size) plus the form's own
            // horizontal padding.
            int frameWidth = Size.Width - ClientSize.Width + Padding.Horizontal;
            // width of all three rows
            int minWidth =
                layoutControlItem1.MinSize.Width +
                this.layoutControlItem2.MinSize.Width +
                layoutControlItemButtonCancel.MinSize.Width
                + frameWidth;
            // Never goes below the minimum width the form already has.
            minWidth = Math.Max(minWidth, MinimumSize.Width);

            // The default scale of 96 dpi reveals 8.25f
            float ratio = Math.Max(1.0f, Font.Size / 8.25f);
            // Scales the existing minimum width by the font ratio. For example, a 9.75 pt font
            // gives ratio 1.18, and 400 becomes Math.Round(472.7) = 473.
            minWidth = Math.Max(minWidth, (int)Math.Round(MinimumSize.Width * ratio));

            // The text-based width is capped at 1900 px. Raising MinimumSize grows the form to
            // that width. After PerformLayout the minimum is lowered back to minWidth, so the form
            // keeps its wider size while the user may still shrink it.
            int dialogSize = Math.Max(minWidth, maxTextLength + frameWidth);
            dialogSize = Math.Min(dialogSize, 1900);
            this.MinimumSize = new Size(dialogSize, MinimumSize.Height);
            PerformLayout();
            //  set now the optimized width
            this.MinimumSize = new Size(minWidth, MinimumSize.Height);
        }

        /// <summary>
        /// Set the computed min dialog height
        /// </summary>
        private void SetDialogMinHeight()
        {
            // Adds the minimum heights of the description row, the list row and the button row,
            // the non-client height, the vertical padding and the OK button's preferred height.
            int dialogHeight = layoutControlItem1.MinSize.Height +
                this.layoutControlItem2.MinSize.Height +
                this.layoutControlItemButtonCancel.MinSize.Height +
                (Size.Height - ClientSize.Height)
                + Padding.Vertical
                + ipeButtonOk.PreferredSize.Height;

            this.MinimumSize = new Size(this.MinimumSize.Width, dialogHeight);
        }

        #endregion

        #region properties

        /// <summary>
        /// The element names to be shown in the listbox
        /// </summary>
        public List<string> ElementNames
        {
            get
            {
                // Reading always returns null; the names live only in the list box items.
                return null; // dummy since interface works
            }
            set
            {
                this.ipeListBoxElements.Items.Clear();
                // Replaces any earlier items; a null value makes foreach throw.
                foreach (string item in value)
                    this.ipeListBoxElements.Items.Add(item);
            }
        }

        /// <summary>
        /// Description text to be placed upon the list
        /// </summary>
        public string DescriptionText
        {
            get { return this.ipeMemoEdit1.Text; }
            set { this.ipeMemoEdit1.Text = value; }
        }

        /// <summary>
        /// Returns the selected name
        /// </summary>
        public string SelectedElement
        {
            // Null when no item is selected; items are the strings added through ElementNames.
            get { return (string)ipeListBoxElements.SelectedItem; }
        }

        /// <summary>
        /// Returns/Sets the previously selected element which might
        /// be preset
        /// </summary>
        public string PreviousSelection
        {
            // The previous selection is kept as the text of the second memo, and OnLayout hides
            // that memo's layout item when the text is null or empty.
            get { return this.ipeMemoEdit2.Text; }
            set { this.ipeMemoEdit2.Text = value; }
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Handle the double click upon the listbox item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ipeListBoxEcuVariants_DoubleClick
            (object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, so a double-click acts like pressing
            // OK.
            DialogResult = DialogResult.OK;
        }


        #endregion

        #region overrides

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container and the components it owns before the base class
            // cleans up.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementSelectionDlg));
            this.ipeListBoxElements = new CALVETIX.Visual.Controls.IPEListBox();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeMemoEdit2 = new CALVETIX.Visual.Controls.IPEMemoEdit();
            this.ipeMemoEdit1 = new CALVETIX.Visual.Controls.IPEMemoEdit();
            this.ipeButtonOk = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemButtonCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeListBoxElements)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeMemoEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeMemoEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeListBoxElements
            // 
            this.ipeListBoxElements.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            resources.ApplyResources(this.ipeListBoxElements, "ipeListBoxElements");
            this.ipeListBoxElements.Name = "ipeListBoxElements";
            this.ipeListBoxElements.StyleController = this.ipeLayout1;
            this.ipeListBoxElements.DoubleClick += new System.EventHandler(this.ipeListBoxEcuVariants_DoubleClick);
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.Controls.Add(this.ipeMemoEdit2);
            this.ipeLayout1.Controls.Add(this.ipeMemoEdit1);
            this.ipeLayout1.Controls.Add(this.ipeButtonOk);
            this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
            this.ipeLayout1.Controls.Add(this.ipeListBoxElements);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(0, 168, 510, 520);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeMemoEdit2
            // 
            resources.ApplyResources(this.ipeMemoEdit2, "ipeMemoEdit2");
            this.ipeMemoEdit2.Name = "ipeMemoEdit2";
            this.ipeMemoEdit2.Properties.ReadOnly = true;
            this.ipeMemoEdit2.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ipeMemoEdit2.Properties.WordWrap = false;
            this.ipeMemoEdit2.StyleController = this.ipeLayout1;
            // 
            // ipeMemoEdit1
            // 
            resources.ApplyResources(this.ipeMemoEdit1, "ipeMemoEdit1");
            this.ipeMemoEdit1.Name = "ipeMemoEdit1";
            this.ipeMemoEdit1.Properties.ReadOnly = true;
            this.ipeMemoEdit1.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ipeMemoEdit1.StyleController = this.ipeLayout1;
            // 
            // ipeButtonOk
            // 
            resources.ApplyResources(this.ipeButtonOk, "ipeButtonOk");
            this.ipeButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ipeButtonOk.Name = "ipeButtonOk";
            this.ipeButtonOk.StyleController = this.ipeLayout1;
            // 
            // ipeButtonCancel
            // 
            resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
            this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ipeButtonCancel.Name = "ipeButtonCancel";
            this.ipeButtonCancel.StyleController = this.ipeLayout1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItemButtonOk,
            this.layoutControlItemButtonCancel,
            this.emptySpaceItem1,
            this.layoutControlItem1,
            this.layoutControlItem3});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(328, 304);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeListBoxElements;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(328, 222);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItemButtonOk
            // 
            this.layoutControlItemButtonOk.Control = this.ipeButtonOk;
            this.layoutControlItemButtonOk.Location = new System.Drawing.Point(164, 272);
            this.layoutControlItemButtonOk.Name = "layoutControlItemButtonOk";
            this.layoutControlItemButtonOk.Size = new System.Drawing.Size(82, 32);
            this.layoutControlItemButtonOk.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItemButtonOk.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonOk.TextVisible = false;
            // 
            // layoutControlItemButtonCancel
            // 
            this.layoutControlItemButtonCancel.Control = this.ipeButtonCancel;
            this.layoutControlItemButtonCancel.Location = new System.Drawing.Point(246, 272);
            this.layoutControlItemButtonCancel.Name = "layoutControlItemButtonCancel";
            this.layoutControlItemButtonCancel.Size = new System.Drawing.Size(82, 32);
            this.layoutControlItemButtonCancel.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItemButtonCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemButtonCancel.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 272);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(164, 32);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ipeMemoEdit1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(328, 26);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.ipeMemoEdit2;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(328, 24);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // ElementSelectionDlg
            // 
            this.AcceptButton = this.ipeButtonOk;
            this.CancelButton = this.ipeButtonCancel;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.ipeLayout1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElementSelectionDlg";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.ipeListBoxElements)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeMemoEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeMemoEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemButtonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region gui elements

        private CALVETIX.Visual.Controls.IPEListBox ipeListBoxElements;
        private CALVETIX.Visual.Controls.IPEButton ipeButtonCancel;
        private CALVETIX.Visual.Controls.IPEButton ipeButtonOk;
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Hosts the element list box; its MinSize counts in both dialog size calculations.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonOk;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButtonCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Shows DescriptionText and is sized to its text by SetControlMinSizes.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEMemoEdit ipeMemoEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Shows PreviousSelection; its layout item, layoutControlItem3, is hidden when that text
        /// is empty.
        /// </summary>
        private CALVETIX.Visual.Controls.IPEMemoEdit ipeMemoEdit2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;

        #endregion
    }
}
