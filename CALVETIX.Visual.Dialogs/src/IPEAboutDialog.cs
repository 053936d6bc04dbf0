using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;
using CALVETIX.Visual.Types;
using DevExpress.Skins;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Summary description for IPEAboutDialog.
    /// </summary>

    #region Class Definition

    public class IPEAboutDialog : IPEForm
    {
        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="IPEAboutDialog"/> class.
        /// Required for form skin adjusting
        /// </summary>
        /// <param name="parent">Parent dialog</param>
        /// <param name="programName">Programm name</param>
        /// <param name="year">Crreation year</param>
        /// <param name="version">Version information</param>
        /// <param name="infoText">Additional info</param>
        public IPEAboutDialog(Form parent, string programName, int year, string version, string infoText)
        {
            // Set before InitializeComponent so a usable size exists even if OnLayout never
            // finishes its measuring; the try block in OnLayout replaces it only when it reaches
            // its end.
            minDlgSize = new Size (400, 280);

            // Creates and wires every control; the control fields used below are null until this
            // returns, so the label assignments must follow it.
            InitializeComponent();
            
            // The caller's form becomes the owner; null leaves the dialog without one.
            Owner = parent;

            // Fill entries from base class
            Text = string.Format(Properties.Resources.ABOUT_DIALOG_ABOUT, programName);

            ipeLabelProductName.Text = programName;
            // The year is inserted into the ABOUT_DIALOG_COPYRIGHT resource format with
            // string.Format, so that resource decides where and how the year appears.
            ipeLabelCopyright.Text = string.Format(Properties.Resources.ABOUT_DIALOG_COPYRIGHT, year);

            ipeLabelVersionInfo.Text = version;
            // The memo is read-only; its text's measured height later decides in OnLayout whether
            // the memo gets a border and a vertical scroll bar.
            ipeMemoEditInfoText.Text = infoText;

            // Hide form until dialog size is determined
            Opacity = 0;
        }
        #endregion

        #region Private Constants

        #endregion

        #region Private Variables

        /// <summary>
        /// Number of optional buttons to show, always kept in 0..3 by the UserButtonsCount setter;
        /// it is read only in OnShown.
        /// </summary>
        private Int32 userButtonsCount;

        /// <summary>
        /// Client size applied in OnShown: it starts at 400x280 and is replaced in OnLayout by the
        /// layout's preferred size plus margins.
        /// </summary>
        private Size minDlgSize;

        /// <summary>
        /// Set after the first OnLayout pass that had a window handle, even if that pass threw, so
        /// the measuring runs at most once.
        /// </summary>
        private Boolean initialLayoutDone;

        private IContainer components = null;

        /// <summary>
        /// Controls hosted by ipeLayout1; ipeButton1 to ipeButton3 are the optional user buttons,
        /// and ipeButtonOK closes the dialog with OK.
        /// </summary>
        private IPELabel ipeLabelVersionInfo;
        private IPELabel ipeLabelCopyright;
        private IPEButton ipeButton2;
        private IPEMemoEdit ipeMemoEditInfoText;
        private IPEButton ipeButton1;
        private IPEButton ipeButtonOK;
        private IPELabel ipeLabelProductName;
        private IPEButton ipeButton3;
        private IPEPictureEdit ipePictureEdit1;
        private IPELayout ipeLayout1;
        /// <summary>
        /// layoutControlGroup1 is the layout root; each LayoutControlItem places one control, and
        /// emptySpaceItem1 fills the gap between the user buttons and the OK button.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        /// <summary>
        /// Wrapping items of the three user buttons; OnShown switches their Visibility rather than
        /// the buttons' own Visible.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButton1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButton2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemButton3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the number of visible user buttons.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(0)]
        [Description("Gets or sets the number of visible user buttons.")]
        [Category("Properties")]
        public Int32 UserButtonsCount
        {
            get
            {
                return userButtonsCount;
            }
            set
            {
                // Exits early only when the raw value equals the stored count; a different value
                // that clamps to the same count is simply stored again.
                if (value == userButtonsCount)
                    return;

                // Clamps to 0..3: -2 gives 0, 2 stays 2, 7 gives 3. It takes effect only in
                // OnShown, so set it before showing the dialog.
                userButtonsCount = value > 0 ? value < 3 ? value : 3 : 0;
            }

        }

        /// <summary>
        /// Gets or sets the text for the first user button.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("Gets or sets the text for the first user button.")]
        [Category("Properties")]
        public string UserButton1Caption
        {
            get
            {
                return ipeButton1.Text;
            }
            // The caption goes straight to the button's Text; OnLayout later pins each button at
            // the size it has at that moment, so a longer caption set after the first layout pass
            // gets no extra room.
            set
            {
                ipeButton1.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text for the second user button.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("Gets or sets the text for the second user button.")]
        [Category("Properties")]
        public string UserButton2Caption
        {
            get
            {
                return ipeButton2.Text;
            }
            // Same pass-through as the first caption, for ipeButton2.
            set
            {
                ipeButton2.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text for the third user button.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue("")]
        [Description("Gets or sets the text for the third user button.")]
        [Category("Properties")]
        public string UserButton3Caption
        {
            get
            {
                return ipeButton3.Text;
            }
            // Same pass-through, for ipeButton3.
            set
            {
                ipeButton3.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the image on the left side of the dialog.
        /// It's size should be 174x312 pixel, otherwise it will be
        /// stretched to this size.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(null)]
        [Description("Gets or sets the image on the left side of the dialog. It's size should be 174x312 pixel, otherwise it will be stretched to this size.")]
        [Category("Properties")]
        public Image AboutImage
        {
            get
            {
                return ipePictureEdit1.Image;
            }
            // Replaces the picture edit's image, which is initially the AboutLogo resource;
            // OnLayout pins the picture edit at 116x208, so the image is shown inside that area
            // whatever its size.
            set
            {
                ipePictureEdit1.Image = value;
            }
        }
        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when the first user button is clicked.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public event EventHandler UserButton1Click;

        /// <summary>
        /// Occurs when the second user button is clicked.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public event EventHandler UserButton2Click;

        /// <summary>
        /// Occurs when the third user button is clicked.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public event EventHandler UserButton3Click;

        #endregion

        #region Public Methods

        /// <summary>
        /// Adapts the info text colors to the current skin.
        /// </summary>
        /// <param name="currentSkin">Current skin</param>
        public override void AdaptToSkin(Skin currentSkin)
        {
            // The base call comes first, so the memo colours assigned afterwards take precedence
            // over anything it sets.
            base.AdaptToSkin(currentSkin);

            // AppearanceReadOnly is the appearance that applies because InitializeComponent makes
            // the memo read-only; the text colour is the skin's translation of ControlText.
            ipeMemoEditInfoText.Properties.AppearanceReadOnly.ForeColor = currentSkin.TranslateColor(SystemColors.ControlText);
            // The background is whatever IPEStyleGuide.GetControlBackColor returns for this skin.
            ipeMemoEditInfoText.Properties.AppearanceReadOnly.BackColor = IPEStyleGuide.GetControlBackColor(currentSkin);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Dispose memory
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on explicit disposal, not from a finalizer; the base
            // call runs in both cases.
            if (disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Shared KeyUp handler for the OK button, the three user buttons and the info memo. Escape
        /// sets DialogResult to Abort, which closes a form shown with ShowDialog; every other key
        /// is ignored.
        /// </summary>
        private void ipeButtonOK_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Escape)
            {
                DialogResult = DialogResult.Abort;
            }
        }

        /// <summary>
        /// Relays the click to UserButton1Click subscribers with the button itself as sender; with
        /// no subscribers the click does nothing.
        /// </summary>
        private void ipeButton1_Click(object sender, EventArgs e)
        {
            if (UserButton1Click != null)
                UserButton1Click(sender, e);
        }

        /// <summary>
        /// Same relay for the second user button and UserButton2Click.
        /// </summary>
        private void ipeButton2_Click(object sender, EventArgs e)
        {
            if (UserButton2Click != null)
                UserButton2Click(sender, e);
        }

        /// <summary>
        /// Same relay for the third user button and UserButton3Click.
        /// </summary>
        private void ipeButton3_Click(object sender, EventArgs e)
        {
            if (UserButton3Click != null)
                UserButton3Click(sender, e);
        }

        #region Adjust dialog size

        /// <summary>
        /// do layout
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            // The base layout runs on every call; only the sizing below is limited to one pass.
            base.OnLayout(e);

            // Waits for a window handle so measuring happens against created controls. It also
            // runs only once, because each extra pass would add left to the label padding again
            // and keep moving the labels right.
            if (initialLayoutDone || !IsHandleCreated)
                return;

            // The finally sets initialLayoutDone even when a step throws, so a failure is not
            // retried on the next layout and minDlgSize keeps its previous value.
            try
            {
                // Adjust Button Widths
                ipeButtonOK.MinimumSize = ipeButtonOK.Size;
                // Setting MinimumSize and MaximumSize to the current Size fixes the button at its
                // present size, so the layout control cannot stretch or shrink it when computing
                // its preferred size.
                ipeButtonOK.MaximumSize = ipeButtonOK.Size;

                // Same pinning for the three user buttons, including any that OnShown later hides.
                ipeButton1.MinimumSize = ipeButton1.Size;
                ipeButton1.MaximumSize = ipeButton1.Size;
                ipeButton2.MinimumSize = ipeButton2.Size;
                ipeButton2.MaximumSize = ipeButton2.Size;
                ipeButton3.MinimumSize = ipeButton3.Size;
                ipeButton3.MaximumSize = ipeButton3.Size;

                // Adjust Text Heights
                ipeLabelProductName.MinimumSize = new Size(0, ipeLabelProductName.Size.Height);
                // A width of 0 leaves the width unconstrained, so only each label's height is
                // fixed and the labels can still follow the column width.
                ipeLabelProductName.MaximumSize = new Size(0, ipeLabelProductName.Size.Height);

                ipeLabelVersionInfo.MinimumSize = new Size(0, ipeLabelVersionInfo.Size.Height);
                ipeLabelVersionInfo.MaximumSize = new Size(0, ipeLabelVersionInfo.Size.Height);

                ipeLabelCopyright.MinimumSize = new Size(0, ipeLabelCopyright.Size.Height);
                ipeLabelCopyright.MaximumSize = new Size(0, ipeLabelCopyright.Size.Height);

                // set image size
                ipePictureEdit1.MinimumSize = new Size(116, 208);
                // Fixes the picture edit at 116x208, whatever image is assigned.
                ipePictureEdit1.MaximumSize = new Size(116, 208);

                // Adjust text box height and width

                // we allow 2048 lines of text, more should be more than enought
                Size propSize = new Size(ipeMemoEditInfoText.Width, 2048);

                // we determine the needed size to display the text
                Size textRect = TextRenderer.MeasureText(ipeMemoEditInfoText.Text, ipeMemoEditInfoText.Properties.Appearance.Font, propSize, TextFormatFlags.WordBreak);

                // dh is the pixel height of the info text, wrapped at the memo's current width in
                // the memo's font.
                int dh = textRect.Height;
                
                // 2 pixel space are needed as buffer to supress needless scroll bars
                if (dh <= ipeMemoEditInfoText.Height + 2)
                {
                    // The text fits, so it is drawn borderless with no scroll bar. Example: for a
                    // memo 100 pixels high, a measured height of 102 still counts as fitting, and
                    // 103 does not.
                    ipeMemoEditInfoText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
                    ipeMemoEditInfoText.ScrollBars = ScrollBars.None;
                }
                else
                {
                    // The text overflows, so the default border returns and a vertical scroll bar
                    // is added; the memo height is not changed here.
                    ipeMemoEditInfoText.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
                    ipeMemoEditInfoText.ScrollBars = ScrollBars.Vertical;
                }

                // harmonize left edge of text and As of Date
                Int32 left = Math.Max(ipeMemoEditInfoText.Properties.OwnerEdit.MaskBox.Bounds.Left - ipeMemoEditInfoText.Padding.Left + ipeMemoEditInfoText.Margin.Left, 0);

                // The offset is the memo's inner text box left edge, minus the memo's left
                // padding, plus its left margin, floored at 0, and it is added to the product-name
                // label's left padding. Example: text box at x 4, padding 0 and margin 3 give 7,
                // so a left padding of 2 becomes 9.
                Padding newPadding = new Padding(
                    ipeLabelProductName.Padding.Left + left,
                    ipeLabelProductName.Padding.Top,
                    ipeLabelProductName.Padding.Right,
                    ipeLabelProductName.Padding.Bottom);

                // All three labels get the same padding, taken from the product-name label, so any
                // different padding the other two had is replaced.
                ipeLabelProductName.Padding = newPadding;
                ipeLabelVersionInfo.Padding = newPadding;
                ipeLabelCopyright.Padding = newPadding;


                // Calculate initial size from layout                                 
                Int32 newWidth = ipeLayout1.PreferredSize.Width + ipeLayout1.Margin.Size.Width;

                // Margin.Size is left+right by top+bottom. Example: a preferred size of 518x224
                // with a margin of 3 on every side gives 524x230.
                Int32 newHeight = ipeLayout1.PreferredSize.Height + ipeLayout1.Margin.Size.Height;

                // Replaces the 400x280 fallback; OnShown applies this as ClientSize.
                minDlgSize = new Size (newWidth, newHeight);
            }
            finally
            {
                initialLayoutDone = true;
            }
        }

        /// <summary>
        /// Resize dialog in place
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnShown(EventArgs e)
        {
            // base.OnShown raises the Shown event for handlers attached through a Form reference
            // before the sizing and the reveal below.
            base.OnShown(e);

            // Each user-button item follows the clamped count: 0 hides all three, 2 shows items 1
            // and 2, 3 shows all; the OK item and emptySpaceItem1 are unaffected. minDlgSize is
            // not recomputed after these changes, because initialLayoutDone keeps OnLayout from
            // measuring again.
            layoutControlItemButton1.Visibility  = userButtonsCount > 0 ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutControlItemButton2.Visibility  = userButtonsCount > 1 ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutControlItemButton3.Visibility  = userButtonsCount > 2 ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
          
            // Resized while Opacity is still 0 from the constructor, so the size change is not
            // seen; the next line reveals the dialog.
            ClientSize = minDlgSize;

            // Show form at final position
            Opacity = 1;
        }
        #endregion

        /// <summary>
        /// Every control and layout item is created between BeginInit/SuspendLayout and the
        /// matching EndInit/ResumeLayout, so properties apply without intermediate layouts. The
        /// grid is 518x224: an image column 136 wide at x 0; a right column at x 136, 382 wide
        /// (136+382=518), with rows 22, 22, 40 and 104 high ending at y 188; and a button row 36
        /// high (188+36=224) with user buttons at x 136, 224 and 312, a 30-wide gap at 400 and OK
        /// at 430 (430+88=518).
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(IPEAboutDialog));
            ipeLabelVersionInfo = new IPELabel();
            ipeLayout1 = new IPELayout();
            ipePictureEdit1 = new IPEPictureEdit();
            ipeButtonOK = new IPEButton();
            ipeButton3 = new IPEButton();
            ipeLabelProductName = new IPELabel();
            ipeButton2 = new IPEButton();
            ipeButton1 = new IPEButton();
            ipeMemoEditInfoText = new IPEMemoEdit();
            ipeLabelCopyright = new IPELabel();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemButton1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemButton2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemButton3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((ISupportInitialize)ipeLayout1).BeginInit();
            ipeLayout1.SuspendLayout();
            ((ISupportInitialize)ipeMemoEditInfoText.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)layoutControlItemButton1).BeginInit();
            ((ISupportInitialize)layoutControlItemButton2).BeginInit();
            ((ISupportInitialize)layoutControlItemButton3).BeginInit();
            ((ISupportInitialize)layoutControlItem8).BeginInit();
            ((ISupportInitialize)layoutControlItem9).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            SuspendLayout();
            // 
            // ipeLabelVersionInfo
            // 
            resources.ApplyResources(ipeLabelVersionInfo, "ipeLabelVersionInfo");
            ipeLabelVersionInfo.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
            ipeLabelVersionInfo.Name = "ipeLabelVersionInfo";
            ipeLabelVersionInfo.StyleController = ipeLayout1;
            // 
            // ipeLayout1
            // 
            ipeLayout1.AllowCustomization = false;
            ipeLayout1.Controls.Add(ipePictureEdit1);
            ipeLayout1.Controls.Add(ipeButtonOK);
            ipeLayout1.Controls.Add(ipeButton3);
            ipeLayout1.Controls.Add(ipeLabelProductName);
            ipeLayout1.Controls.Add(ipeButton2);
            ipeLayout1.Controls.Add(ipeButton1);
            ipeLayout1.Controls.Add(ipeLabelVersionInfo);
            ipeLayout1.Controls.Add(ipeMemoEditInfoText);
            ipeLayout1.Controls.Add(ipeLabelCopyright);
            resources.ApplyResources(ipeLayout1, "ipeLayout1");
            ipeLayout1.Name = "ipeLayout1";
            ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(-1032, 144, 403, 556);
            ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor = (Color)resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor");
            ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font = (Font)resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font");
            ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseBackColor = true;
            ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseFont = true;
            ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseTextOptions = true;
            ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            ipeLayout1.OptionsPrint.AppearanceItemCaption.Options.UseTextOptions = true;
            ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            ipeLayout1.Root = layoutControlGroup1;
            // 
            // ipePictureEdit1
            // 
            ipePictureEdit1.Cursor = Cursors.Default;
            ipePictureEdit1.EditValue = Properties.Resources.AboutLogo;
            resources.ApplyResources(ipePictureEdit1, "ipePictureEdit1");
            ipePictureEdit1.Name = "ipePictureEdit1";
            ipePictureEdit1.StyleController = ipeLayout1;
            // 
            // ipeButtonOK
            // 
            resources.ApplyResources(ipeButtonOK, "ipeButtonOK");
            ipeButtonOK.DialogResult = DialogResult.OK;
            ipeButtonOK.Name = "ipeButtonOK";
            ipeButtonOK.StyleController = ipeLayout1;
            ipeButtonOK.KeyUp += new KeyEventHandler(ipeButtonOK_KeyUp);
            // 
            // ipeButton3
            // 
            resources.ApplyResources(ipeButton3, "ipeButton3");
            ipeButton3.Name = "ipeButton3";
            ipeButton3.StyleController = ipeLayout1;
            ipeButton3.Click += new EventHandler(ipeButton3_Click);
            ipeButton3.KeyUp += new KeyEventHandler(ipeButtonOK_KeyUp);
            // 
            // ipeLabelProductName
            // 
            resources.ApplyResources(ipeLabelProductName, "ipeLabelProductName");
            ipeLabelProductName.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
            ipeLabelProductName.Name = "ipeLabelProductName";
            ipeLabelProductName.StyleController = ipeLayout1;
            // 
            // ipeButton2
            // 
            resources.ApplyResources(ipeButton2, "ipeButton2");
            ipeButton2.Name = "ipeButton2";
            ipeButton2.StyleController = ipeLayout1;
            ipeButton2.Click += new EventHandler(ipeButton2_Click);
            ipeButton2.KeyUp += new KeyEventHandler(ipeButtonOK_KeyUp);
            // 
            // ipeButton1
            // 
            resources.ApplyResources(ipeButton1, "ipeButton1");
            ipeButton1.Name = "ipeButton1";
            ipeButton1.StyleController = ipeLayout1;
            ipeButton1.Click += new EventHandler(ipeButton1_Click);
            ipeButton1.KeyUp += new KeyEventHandler(ipeButtonOK_KeyUp);
            // 
            // ipeMemoEditInfoText
            // 
            resources.ApplyResources(ipeMemoEditInfoText, "ipeMemoEditInfoText");
            ipeMemoEditInfoText.Name = "ipeMemoEditInfoText";
            ipeMemoEditInfoText.Properties.ReadOnly = true;
            ipeMemoEditInfoText.Properties.ScrollBars = ScrollBars.None;
            ipeMemoEditInfoText.StyleController = ipeLayout1;
            ipeMemoEditInfoText.TabStop = false;
            ipeMemoEditInfoText.KeyUp += new KeyEventHandler(ipeButtonOK_KeyUp);
            // 
            // ipeLabelCopyright
            // 
            resources.ApplyResources(ipeLabelCopyright, "ipeLabelCopyright");
            ipeLabelCopyright.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
            ipeLabelCopyright.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            ipeLabelCopyright.Name = "ipeLabelCopyright";
            ipeLabelCopyright.StyleController = ipeLayout1;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem1,
                layoutControlItem2,
                layoutControlItem3,
                layoutControlItem4,
                layoutControlItemButton1,
                layoutControlItemButton2,
                layoutControlItemButton3,
                layoutControlItem8,
                layoutControlItem9,
                emptySpaceItem1});
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new Size(518, 224);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = ipeLabelProductName;
            layoutControlItem1.Location = new Point(136, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 2, 2);
            layoutControlItem1.Size = new Size(382, 22);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = ipeLabelVersionInfo;
            layoutControlItem2.Location = new Point(136, 22);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 2, 2);
            layoutControlItem2.Size = new Size(382, 22);
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = ipeLabelCopyright;
            layoutControlItem3.Location = new Point(136, 44);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 2, 2, 2);
            layoutControlItem3.Size = new Size(382, 40);
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = ipeMemoEditInfoText;
            layoutControlItem4.Location = new Point(136, 84);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 0, 0, 0);
            layoutControlItem4.Size = new Size(382, 104);
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItemButton1
            // 
            layoutControlItemButton1.Control = ipeButton1;
            layoutControlItemButton1.Location = new Point(136, 188);
            layoutControlItemButton1.Name = "layoutControlItemButton1";
            layoutControlItemButton1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 6, 8);
            layoutControlItemButton1.Size = new Size(88, 36);
            layoutControlItemButton1.TextSize = new Size(0, 0);
            layoutControlItemButton1.TextVisible = false;
            // 
            // layoutControlItemButton2
            // 
            layoutControlItemButton2.Control = ipeButton2;
            layoutControlItemButton2.Location = new Point(224, 188);
            layoutControlItemButton2.Name = "layoutControlItemButton2";
            layoutControlItemButton2.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 6, 8);
            layoutControlItemButton2.Size = new Size(88, 36);
            layoutControlItemButton2.TextSize = new Size(0, 0);
            layoutControlItemButton2.TextVisible = false;
            // 
            // layoutControlItemButton3
            // 
            layoutControlItemButton3.Control = ipeButton3;
            layoutControlItemButton3.Location = new Point(312, 188);
            layoutControlItemButton3.Name = "layoutControlItemButton3";
            layoutControlItemButton3.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 6, 8);
            layoutControlItemButton3.Size = new Size(88, 36);
            layoutControlItemButton3.TextSize = new Size(0, 0);
            layoutControlItemButton3.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = ipeButtonOK;
            layoutControlItem8.Location = new Point(430, 188);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 6, 8);
            layoutControlItem8.Size = new Size(88, 36);
            layoutControlItem8.TextSize = new Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = ipePictureEdit1;
            layoutControlItem9.Location = new Point(0, 0);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Padding = new DevExpress.XtraLayout.Utils.Padding(8, 12, 8, 8);
            layoutControlItem9.Size = new Size(136, 224);
            layoutControlItem9.TextSize = new Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(400, 188);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(30, 36);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // IPEAboutDialog
            // 
            AcceptButton = ipeButtonOK;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ipeLayout1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "IPEAboutDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            ((ISupportInitialize)ipeLayout1).EndInit();
            ipeLayout1.ResumeLayout(false);
            ((ISupportInitialize)ipeMemoEditInfoText.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)layoutControlItemButton1).EndInit();
            ((ISupportInitialize)layoutControlItemButton2).EndInit();
            ((ISupportInitialize)layoutControlItemButton3).EndInit();
            ((ISupportInitialize)layoutControlItem8).EndInit();
            ((ISupportInitialize)layoutControlItem9).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #region Hidden Control Properties/Methods/Events

        /// <summary>
        /// Redeclared only to carry EditorBrowsable(Never) and Browsable(false); the getter returns
        /// the base value unchanged. Because it uses new, code holding a Form or Control reference
        /// reaches the base member directly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new AccessibleObject AccessibilityObject
        {
            get
            {
                return base.AccessibilityObject;
            }
        }

        /// <summary>
        /// Being an override, this forwarding pair runs for every caller, whatever reference type
        /// they hold; it adds only the hiding attributes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override AnchorStyles Anchor
        {
            get
            {
                return base.Anchor;
            }
            set
            {
                base.Anchor = value;
            }
        }

        /// <summary>
        /// Read-only, as in the base; it forwards to base.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Bottom
        {
            get
            {
                return base.Bottom;
            }
        }

        /// <summary>
        /// Both accessors forward, so assigning Bounds still moves and resizes the dialog; only
        /// editor visibility changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Rectangle Bounds
        {
            get
            {
                return base.Bounds;
            }
            set
            {
                base.Bounds = value;
            }
        }

        /// <summary>
        /// An override with only a getter, as in the base; it forwards unchanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override bool Focused
        {
            get
            {
                return base.Focused;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            set
            {
                base.Dock = value;
            }
        }

        /// <summary>
        /// new hides the base property only for code typed as IPEAboutDialog; both paths read and
        /// write the same base value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Redeclared without a setter, so Height cannot be assigned through an IPEAboutDialog
        /// reference, though a Form reference still can.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Height
        {
            get
            {
                return base.Height;
            }
        }

        /// <summary>
        /// Forwards to the base InvokeRequired, which is read-only there too.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool InvokeRequired
        {
            get
            {
                return base.InvokeRequired;
            }
        }

        /// <summary>
        /// Getter only, so Left cannot be assigned through this type; a base-type reference still
        /// can.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Left
        {
            get
            {
                return base.Left;
            }
        }

        /// <summary>
        /// Both accessors forward, so moving the dialog through Location works as in the base.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Point Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                base.Location = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Padding Margin
        {
            get
            {
                return base.Margin;
            }
            set
            {
                base.Margin = value;
            }
        }

        /// <summary>
        /// The dialog's own size limit, forwarded both ways; it is separate from the child-control
        /// limits set in OnLayout.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Size MaximumSize
        {
            get
            {
                return base.MaximumSize;
            }
            set
            {
                base.MaximumSize = value;
            }
        }

        /// <summary>
        /// Same forwarding as MaximumSize, for the dialog's own lower limit.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Size MinimumSize
        {
            get
            {
                return base.MinimumSize;
            }
            set
            {
                base.MinimumSize = value;
            }
        }

        /// <summary>
        /// The dialog's own padding; the label paddings adjusted in OnLayout are separate.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        /// <summary>
        /// Getter only, so Parent cannot be set through this type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Control Parent
        {
            get
            {
                return base.Parent;
            }
        }

        /// <summary>
        /// Read-only, as in the base; it forwards to base.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Right
        {
            get
            {
                return base.Right;
            }
        }

        /// <summary>
        /// Forwards both ways; OnShown sizes the client area through ClientSize, not through this
        /// property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        /// <summary>
        /// Forwards both ways; only editor visibility changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int TabIndex
        {
            get
            {
                return base.TabIndex;
            }
            set
            {
                base.TabIndex = value;
            }
        }

        /// <summary>
        /// Forwards both ways; unrelated to the memo's TabStop, which InitializeComponent turns
        /// off.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }

        /// <summary>
        /// The constructor's title assignment runs through this override to base.Text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Getter only, so Top cannot be assigned through this type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Top
        {
            get
            {
                return base.Top;
            }
        }

        /// <summary>
        /// Forwards both ways, so setting Visible still shows or hides the form.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        /// <summary>
        /// Getter only, so Width cannot be assigned through this type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new int Width
        {
            get
            {
                return base.Width;
            }
        }

        /// <summary>
        /// InitializeComponent assigns ipeButtonOK through this wrapper, so Enter triggers OK,
        /// whose DialogResult is OK.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new IButtonControl AcceptButton
        {
            get
            {
                return base.AcceptButton;
            }
            set
            {
                base.AcceptButton = value;
            }
        }

        /// <summary>
        /// Forwards both ways; InitializeComponent assigns none, and Escape is handled by the KeyUp
        /// handler instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new IButtonControl CancelButton
        {
            get
            {
                return base.CancelButton;
            }
            set
            {
                base.CancelButton = value;
            }
        }

        /// <summary>
        /// Forwards both ways; only editor visibility changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool ControlBox
        {
            get
            {
                return base.ControlBox;
            }
            set
            {
                base.ControlBox = value;
            }
        }

        /// <summary>
        /// InitializeComponent sets FixedDialog through this wrapper, so the user cannot resize the
        /// dialog by dragging its border.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new FormBorderStyle FormBorderStyle
        {
            get
            {
                return base.FormBorderStyle;
            }
            set
            {
                base.FormBorderStyle = value;
            }
        }

        /// <summary>
        /// Unlike most members here it stays Browsable(true), so it remains in the property grid
        /// while hidden from IntelliSense; InitializeComponent sets it to false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(true)]
        [ExcludeFromCodeCoverage]
        public new bool MaximizeBox
        {
            get
            {
                return base.MaximizeBox;
            }
            set
            {
                base.MaximizeBox = value;
            }
        }

        /// <summary>
        /// Same as MaximizeBox: still in the property grid and set to false by InitializeComponent.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(true)]
        public new bool MinimizeBox
        {
            get
            {
                return base.MinimizeBox;
            }
            set
            {
                base.MinimizeBox = value;
            }
        }

        /// <summary>
        /// The constructor's 0 and OnShown's 1 both go through this wrapper; that switch keeps the
        /// dialog invisible until it has its final size.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new double Opacity
        {
            get
            {
                return base.Opacity;
            }
            set
            {
                base.Opacity = value;
            }
        }

        /// <summary>
        /// InitializeComponent sets it to false through this wrapper.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool ShowInTaskbar
        {
            get
            {
                return base.ShowInTaskbar;
            }
            set
            {
                base.ShowInTaskbar = value;
            }
        }

        /// <summary>
        /// Forwards both ways; only editor visibility changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new FormStartPosition StartPosition
        {
            get
            {
                return base.StartPosition;
            }
            set
            {
                base.StartPosition = value;
            }
        }

        /// <summary>
        /// Forwards both ways; only editor visibility changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool TopMost
        {
            get
            {
                return base.TopMost;
            }
            set
            {
                base.TopMost = value;
            }
        }

        /// <summary>
        /// An override, so this forwarding runs for every caller; it adds only the hiding
        /// attributes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override bool AllowFormSkin
        {
            get
            {
                return base.AllowFormSkin;
            }
            set
            {
                base.AllowFormSkin = value;
            }
        }

        /// <summary>
        /// Only the property is read-only; the returned AppearanceObject can still be modified
        /// through it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new DevExpress.Utils.AppearanceObject Appearance
        {
            get
            {
                return base.Appearance;
            }
        }

        /// <summary>
        /// Getter only, as in the base; the returned look-and-feel object can still be changed
        /// through it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel
        {
            get
            {
                return base.LookAndFeel;
            }
        }

        /// <summary>
        /// Forwards both ways; only editor visibility changes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new ToolTipDelay ToolTipDelay
        {
            get
            {
                return base.ToolTipDelay;
            }
            set
            {
                base.ToolTipDelay = value;
            }
        }

        /// <summary>
        /// Adding or removing a handler through an IPEAboutDialog reference throws
        /// System.Exception; a handler added through a Form or Component reference binds to the
        /// base event, since new hides rather than replaces it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Disposed
        {
            add
            {
                throw new Exception("The IPEAboutDialog does not support the Disposed Event.");
            }
            remove
            {
                throw new Exception("The IPEAboutDialog does not support the Disposed Event.");
            }
        }

        /// <summary>
        /// Same throwing add and remove as Disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler GotFocus
        {
            add
            {
                throw new Exception("The IPEAboutDialog does not support the GotFocus Event.");
            }
            remove
            {
                throw new Exception("The IPEAboutDialog does not support the GotFocus Event.");
            }
        }

        /// <summary>
        /// Throws on subscription; the dialog's Escape handling comes from KeyUp on its child
        /// controls, not from this event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyDown
        {
            add
            {
                throw new Exception("The IPEAboutDialog does not support the KeyDown Event.");
            }
            remove
            {
                throw new Exception("The IPEAboutDialog does not support the KeyDown Event.");
            }
        }

        /// <summary>
        /// Same throwing add and remove as Disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Resize
        {
            add
            {
                throw new Exception("The IPEAboutDialog does not support the Resize Event.");
            }
            remove
            {
                throw new Exception("The IPEAboutDialog does not support the Resize Event.");
            }
        }

        /// <summary>
        /// Same throwing add and remove as Disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event FormClosedEventHandler FormClosed
        {
            add
            {
                throw new Exception("The IPEAboutDialog does not support the FormClosed Event.");
            }
            remove
            {
                throw new Exception("The IPEAboutDialog does not support the FormClosed Event.");
            }
        }

        /// <summary>
        /// Same throwing add and remove as Disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event FormClosingEventHandler FormClosing
        {
            add
            {
                throw new Exception("The IPEAboutDialog does not support the FormClosing Event.");
            }
            remove
            {
                throw new Exception("The IPEAboutDialog does not support the FormClosing Event.");
            }
        }

        /// <summary>
        /// Same throwing add and remove as Disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event CancelEventHandler HelpButtonClicked
        {
            add
            {
                throw new Exception("The IPEAboutDialog does not support the HelpButtonClicked Event.");
            }
            remove
            {
                throw new Exception("The IPEAboutDialog does not support the HelpButtonClicked Event.");
            }
        }

        /// <summary>
        /// Same throwing add and remove; the sizing work happens in the OnLayout and OnShown
        /// overrides, not in a Load handler.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Load
        {
            add
            {
                throw new Exception("The IPEAboutDialog does not support the Load Event.");
            }
            remove
            {
                throw new Exception("The IPEAboutDialog does not support the Load Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ResizeBegin
        {
            add
            {
                throw new Exception("The IPEAboutDialog does not support the ResizeBegin Event.");
            }
            remove
            {
                throw new Exception("The IPEAboutDialog does not support the ResizeBegin Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ResizeEnd
        {
            add
            {
                throw new Exception("The IPEAboutDialog does not support the ResizeEnd Event.");
            }
            remove
            {
                throw new Exception("The IPEAboutDialog does not support the ResizeEnd Event.");
            }
        }

        /// <summary>
        /// Throws on subscription, yet base.OnShown in the override above still raises the base
        /// event, so handlers attached through a Form reference still run.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Shown
        {
            add
            {
                throw new Exception("The IPEAboutDialog does not support the Shown Event.");
            }
            remove
            {
                throw new Exception("The IPEAboutDialog does not support the Shown Event.");
            }
        }

        /// <summary>
        /// Forwards to base; the caller owns the returned Graphics and must dispose it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Graphics CreateGraphics()
        {
            return base.CreateGraphics();
        }

        /// <summary>
        /// Forwards to base and returns its result.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new bool Focus()
        {
            return base.Focus();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Point PointToClient(Point p)
        {
            return base.PointToClient(p);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Point PointToScreen(Point p)
        {
            return base.PointToScreen(p);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public new void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Forwards to Form.Close; only hidden from IntelliSense.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Forwards to Form.Show, which opens the dialog modeless; the OnLayout and OnShown sizing
        /// still runs.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new void Show()
        {
            base.Show();
        }

        /// <summary>
        /// Forwards to base and returns its result.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new bool ValidateChildren()
        {
            return base.ValidateChildren();
        }

        #endregion
    }

    #endregion
}
