/*
 * Shows a modal dialog where the user picks one protocol from a list the caller supplies. The
 * caller fills AvailableProtocols, shows the form, and reads SelectedProtocol once DialogResult is
 * OK. The constructor hides the window (opacity 0) and gives the list a minimum height. OnShown
 * sizes the buttons, sets the dialog's minimum size, fills the list and then makes the window
 * visible. After Load, every layout pass resizes the hint text to fit its wrapped text; the OK
 * button and a double-click copy the chosen list item into selectedProtocol.
 */
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CALVETIX.Import.Dialog
{
    public class ProtocolSelect : IPEForm
    {
        /// <summary>
        /// Stays false until OnLoad, so OnLayout ignores the layout passes raised while
        /// InitializeComponent and the constructor set up controls that do not have their final
        /// sizes yet.
        /// </summary>
        private bool isLoaded;

        private IContainer components;

        private CALVETIX.Visual.Controls.IPEButton ipeButtonOK;
        private CALVETIX.Visual.Controls.IPEButton ipeButtonCancel;
        private CALVETIX.Visual.Controls.IPEListBox ipeListBoxAvailableProtocols;
        private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
        private CALVETIX.Visual.Controls.IPEMemoEdit ipeMemoEditHint;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOk;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Stores the currently selected protocol.
        /// </summary>
        private EProtocolToString selectedProtocol = new EProtocolToString(ProtocolTypes.None, 0);

        /// <summary>
        /// Stores the avaialable protocols.
        /// </summary>
        private readonly List<EProtocolToString> availableProtocols = new List<EProtocolToString>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolSelect"/> class.
        /// </summary>
		public ProtocolSelect()
        {
            this.InitializeComponent();

            // Reset settings of memo edit.
            this.ipeMemoEditHint.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            // The read-only hint is drawn in the form's own fore and back colors instead of the
            // editor's read-only appearance.
            this.ipeMemoEditHint.Properties.AppearanceReadOnly.ForeColor = this.ForeColor;
            this.ipeMemoEditHint.Properties.AppearanceReadOnly.BackColor = this.BackColor;

            // Calculate text height in pixels.
            Size proposedSize = new Size(2 << 10, 2 << 10);
            // 2 << 10 is 2048, a bound large enough that "MMM" never wraps, so the measured height
            // is the height of one text line in the form font.
            Size textSize = TextRenderer.MeasureText("MMM", Appearance.Font, proposedSize, TextFormatFlags.WordBreak);

            // Set minimum size of listbox to a height which can show at least 3 text lines.
            int minHeight = Math.Max(this.ipeListBoxAvailableProtocols.MinimumSize.Height, 3 * textSize.Height) + 1;
            // Example: a line height of 15 and a designer minimum of 20 give Max(20, 45) + 1 = 46
            // pixels.
            this.ipeListBoxAvailableProtocols.MinimumSize = new Size(this.ipeListBoxAvailableProtocols.MinimumSize.Width, minHeight);

            // Hide window until it is set to its target size.
            Opacity = 0;
        }

        /// <summary>
        /// This method is invoked, when <see cref="E:System.Windows.Forms.Control.Load" /> is occurred.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Set after base.OnLoad, so layout passes raised by Load handlers are still skipped.
            isLoaded = true;
        }

        /// <summary>
        /// This method is invoked, if <see cref="E:System.Windows.Forms.Control.Layout" /> is occurred
        /// during runtime.
        /// </summary>
        /// <param name="e">An <see cref="T:System.Windows.Forms.LayoutEventArgs"/> that contains the event data.</param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            if (!isLoaded)
            {
                return;
            }

            // Runs on every later layout pass, so when the form width changes the hint text is
            // wrapped again and its height follows.
            this.SetControlMinSizes();
        }

        /// <summary>
        /// This method is invoked, when the form is shown for the first time.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            this.ipeButtonOK.Focus();

            // Define width of buttons as width of text off largest buttons.
            int maxButtonWith = Math.Max(this.ipeButtonOK.PreferredSize.Width, this.ipeButtonCancel.PreferredSize.Width);
            // Both buttons are capped at the wider preferred width; for example, preferred widths
            // of 60 and 75 give both buttons a maximum width of 75.
            this.ipeButtonOK.MaximumSize = new Size(maxButtonWith, this.ipeButtonOK.MaximumSize.Height);
            this.ipeButtonCancel.MaximumSize = new Size(maxButtonWith, this.ipeButtonCancel.MaximumSize.Height);

            // Runs after the button widths are capped and while the form is still transparent, so
            // the user never sees it at a size below its minimum.
            this.SetDialogMinWidth();
            this.SetDialogMinHeight();

            // The list is rebuilt from availableProtocols each time the form is shown. The items
            // are the EProtocolToString objects themselves, which lets the click handlers cast
            // them back.
            this.ipeListBoxAvailableProtocols.Items.Clear();
            foreach (EProtocolToString protocol in this.availableProtocols)
            {
                this.ipeListBoxAvailableProtocols.Items.Add(protocol);
            }

            // Nothing is preselected, so pressing OK before choosing an item shows the warning
            // instead of closing the dialog.
            this.ipeListBoxAvailableProtocols.SelectedIndex = -1;

            // Show window now.
            Opacity = 1;
        }

        /// <summary>
        /// Sets control min sizes => needed for correct calculation of dialog's min width/height.
        /// </summary>
        private void SetControlMinSizes()
        {
            // The available width is the layout control width minus the memo's horizontal padding;
            // the hint text is word-wrapped at this width to get its height.
            int controlWidth = this.ipeLayout1.Size.Width - this.ipeMemoEditHint.Padding.Horizontal;

            Size proposedSize = new Size(controlWidth, 2 << 10);
            Size textSize = TextRenderer.MeasureText(this.ipeMemoEditHint.Text, Appearance.Font, proposedSize, TextFormatFlags.WordBreak);

            // Minimum and maximum height are set to the same value, so the memo (which has no
            // scrollbars) is exactly as tall as its wrapped text plus vertical padding. Its layout
            // item's maximum height is capped to match.
            this.ipeMemoEditHint.MinimumSize = new Size(this.ipeMemoEditHint.MinimumSize.Width, textSize.Height + this.ipeMemoEditHint.Padding.Vertical);
            this.ipeMemoEditHint.MaximumSize = new Size(this.ipeMemoEditHint.MaximumSize.Width, textSize.Height + this.ipeMemoEditHint.Padding.Vertical);
            this.layoutControlItem1.MaxSize = new Size(this.layoutControlItem1.MaxSize.Width, this.ipeMemoEditHint.MinimumSize.Height + this.layoutControlItem1.Padding.Height);
        }

        /// <summary>
        /// Sets minimum width of dialog window in pixels.
        /// </summary>
        private void SetDialogMinWidth()
        {
            // Adds the minimum widths of the hint, list and Cancel items, the window frame (outer
            // size minus client size) and the form padding.
            int minWidth = this.layoutControlItem1.MinSize.Width + this.layoutControlItem2.MinSize.Width
                           + this.layoutControlItemCancel.MinSize.Width
                           + (this.Size.Width - this.ClientSize.Width) + this.Padding.Horizontal;

            minWidth = Math.Max(minWidth, this.MinimumSize.Width);

            // font scaling
            float fontScale = Math.Max(1.0F, this.Font.Size / 8.25F);
            // 8.25 is the default WinForms font size, and the scale never drops below 1. Example:
            // an 11-point font gives 1.333, so a previous minimum width of 300 becomes 400 if that
            // is larger than the sum.
            minWidth = Math.Max(minWidth, (int)Math.Round(this.MinimumSize.Width * fontScale));

            this.MinimumSize = new Size(minWidth, this.MinimumSize.Height);
        }

        /// <summary>
        /// Sets minimum height of dialog window in pixels.
        /// </summary>
        private void SetDialogMinHeight()
        {
            // Adds the minimum heights of the hint, list and Cancel items, the frame, the vertical
            // padding and the OK button's preferred height. Unlike the width, the existing minimum
            // height is replaced rather than compared.
            int minHeight = this.layoutControlItem1.MinSize.Height + this.layoutControlItem2.MinSize.Height
                            + this.layoutControlItemCancel.MinSize.Height
                            + (this.Size.Height - this.ClientSize.Height) + this.Padding.Vertical
                            + this.ipeButtonOK.PreferredSize.Height;

            this.MinimumSize = new Size(this.MinimumSize.Width, minHeight);
        }

        /// <summary>
        /// Invoked, when ok button was clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ipeButtonOK_Click(object sender, EventArgs e)
        {
            // When an item is selected, it is stored and setting DialogResult to OK closes the
            // modal dialog. Otherwise a warning is shown and the dialog stays open.
            if (this.ipeListBoxAvailableProtocols.SelectedIndex >= 0)
            {
                this.selectedProtocol = (EProtocolToString)this.ipeListBoxAvailableProtocols.Items[this.ipeListBoxAvailableProtocols.SelectedIndex];
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                IPEMessageBox.Show(Properties.Resources.MESSAGE_SELECT_PROTOCOL, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Gets the selected protocol.
        /// </summary>
        /// <value>
        /// The selected protocol.
        /// </value>
        public ProtocolTypes SelectedProtocol
        {
            get
            {
                // Until OK or a double-click stores an item, this returns the initial
                // ProtocolTypes.None, which is also the result after Cancel.
                return this.selectedProtocol.ProtocolType;
            }
        }

        /// <summary>
        /// Gets the available protocols.
        /// </summary>
        /// <value>
        /// The available protocols.
        /// </value>
        public List<EProtocolToString> AvailableProtocols
        {
            get
            {
                // Returns the backing list itself, so callers add protocols to it directly. They
                // must do so before the form is shown, because OnShown copies the entries into the
                // list box.
                return this.availableProtocols;
            }
        }

        /// <summary>
        /// Invoked, when list box was double clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ipeListBoxAvailableProtocols_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no selected item does nothing and shows no warning.
            if (this.ipeListBoxAvailableProtocols.SelectedIndex >= 0)
            {
                this.selectedProtocol = (EProtocolToString)this.ipeListBoxAvailableProtocols.Items[this.ipeListBoxAvailableProtocols.SelectedIndex];
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and is released only on explicit
            // disposal; the base class then disposes the controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolSelect));
            this.ipeButtonOK = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeMemoEditHint = new CALVETIX.Visual.Controls.IPEMemoEdit();
            this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeListBoxAvailableProtocols = new CALVETIX.Visual.Controls.IPEListBox();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeMemoEditHint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeListBoxAvailableProtocols)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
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
            this.ipeLayout1.Controls.Add(this.ipeMemoEditHint);
            this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
            this.ipeLayout1.Controls.Add(this.ipeListBoxAvailableProtocols);
            this.ipeLayout1.Controls.Add(this.ipeButtonOK);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1163, 199, 250, 350);
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor = ((System.Drawing.Color)(resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor")));
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font = ((System.Drawing.Font)(resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font")));
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseBackColor = true;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseFont = true;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseTextOptions = true;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ipeLayout1.OptionsPrint.AppearanceItemCaption.Options.UseTextOptions = true;
            this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeMemoEditHint
            // 
            resources.ApplyResources(this.ipeMemoEditHint, "ipeMemoEditHint");
            this.ipeMemoEditHint.Name = "ipeMemoEditHint";
            this.ipeMemoEditHint.Properties.ReadOnly = true;
            this.ipeMemoEditHint.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ipeMemoEditHint.StyleController = this.ipeLayout1;
            // 
            // ipeButtonCancel
            // 
            resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
            this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ipeButtonCancel.Name = "ipeButtonCancel";
            this.ipeButtonCancel.StyleController = this.ipeLayout1;
            // 
            // ipeListBoxAvailableProtocols
            // 
            resources.ApplyResources(this.ipeListBoxAvailableProtocols, "ipeListBoxAvailableProtocols");
            this.ipeListBoxAvailableProtocols.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.ipeListBoxAvailableProtocols.Name = "ipeListBoxAvailableProtocols";
            this.ipeListBoxAvailableProtocols.StyleController = this.ipeLayout1;
            this.ipeListBoxAvailableProtocols.DoubleClick += new System.EventHandler(this.ipeListBoxAvailableProtocols_DoubleClick);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem1,
            this.layoutControlItemOk,
            this.layoutControlItemCancel,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(286, 210);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ipeListBoxAvailableProtocols;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(286, 154);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ipeMemoEditHint;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(286, 24);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItemOk
            // 
            this.layoutControlItemOk.Control = this.ipeButtonOK;
            this.layoutControlItemOk.Location = new System.Drawing.Point(106, 178);
            this.layoutControlItemOk.Name = "layoutControlItemOk";
            this.layoutControlItemOk.Size = new System.Drawing.Size(90, 32);
            this.layoutControlItemOk.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
            this.layoutControlItemOk.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemOk.TextVisible = false;
            // 
            // layoutControlItemCancel
            // 
            this.layoutControlItemCancel.Control = this.ipeButtonCancel;
            this.layoutControlItemCancel.Location = new System.Drawing.Point(196, 178);
            this.layoutControlItemCancel.Name = "layoutControlItemCancel";
            this.layoutControlItemCancel.Size = new System.Drawing.Size(90, 32);
            this.layoutControlItemCancel.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            this.layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCancel.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 178);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(106, 32);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // ProtocolSelect
            // 
            this.AcceptButton = this.ipeButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonCancel;
            this.Controls.Add(this.ipeLayout1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProtocolSelect";
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeMemoEditHint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeListBoxAvailableProtocols)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
