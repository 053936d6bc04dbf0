/*
 * Shows a message box on a DevExpress layout with the same button sets, icons and default-button
 * options as the WinForms MessageBox, plus an optional "don't show again" checkbox. Each public
 * constructor first runs the private one, which builds the controls and derives size limits from
 * the monitors. It then resolves the owner, fills the three right-to-left button slots from the
 * MessageBoxButtons value, picks the icon and removes the control box when no cancel button
 * exists. The message goes into a read-only memo or, in the useLabel overload, into a label.
 * OnLoad hides unused slots, measures the text against a width cap and sets minimum sizes, and
 * OnShown resizes again while the form is transparent and recenters it over the owner. After the
 * dialog closes, callers read the checkbox through IsDisableMessageTypeChecked.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CALVETIX.Visual.Controls.Properties;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Message box
    /// </summary>
    /// <seealso cref="CALVETIX.Visual.Controls.IPEForm" />
    public class RALVAZAExtendedMessageBox:IPEForm
    {
        #region member variables
        
        /// <summary>
        /// The button set the dialog was built with; SetupButtonVisiblility uses it to choose the
        /// checkbox tooltip and to locate the slot that holds the default result.
        /// </summary>
        private readonly MessageBoxButtons buttons;
        /// <summary>
        /// Which button, counted in reading order from the left, gets focus when the dialog loads;
        /// SetupButtonVisiblility maps it to a slot index.
        /// </summary>
        private readonly MessageBoxDefaultButton defaultButton;

        /// <summary>
        /// Used only to pick the button caption shown in the checkbox tooltip; when the caller does
        /// not pass it, GetDefaultResult derives it from the button set and default button.
        /// </summary>
        private readonly DialogResult defaultResult;

        /// <summary>
        /// The private constructor always replaces both initial values with limits taken from the
        /// screens; maxDialogWidth caps MaxFormWidth and maxDialogHeight caps the measured message
        /// height.
        /// </summary>
        private readonly int maxDialogWidth = 800;
        private readonly int maxDialogHeight = 500;

        /// <summary>
        /// Stored by the public constructors but applied only in OnLoad; SetMinDialogSize also
        /// reads it to decide how the free space in the button row is split.
        /// </summary>
        private readonly bool checkboxVisible;

        /// <summary>
        /// Slot order is right to left: index 0 is ralvazaButton1 in layoutControlItem6 at the
        /// right edge, index 2 is ralvazaButton3 in layoutControlItem4 at the left. SetButtons
        /// fills from index 0, so the last button in the reading order always lands in slot 0.
        /// </summary>
        private readonly IPEButton[] ralvazaButtons = new IPEButton[3];
        /// <summary>
        /// Counts slots whose DialogResult is not None; SetupButtonVisiblility resets it to zero
        /// before counting, so the initial value is overwritten before it is read there.
        /// </summary>
        private int buttonCount = 1;

        

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RALVAZAExtendedMessageBox"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="text">The text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="btns">The BTNS.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="defltButton">The deltButton.</param>
        /// <param name="showCheckbox">if set to <c>true</c> [show checkbox].</param>
        public RALVAZAExtendedMessageBox(IWin32Window owner, string text, string caption,
            MessageBoxButtons btns, MessageBoxIcon icon, 
            MessageBoxDefaultButton defltButton, bool showCheckbox)
            : this(owner, text, caption, btns, icon, defltButton, showCheckbox, GetDefaultResult(btns, defltButton))
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RALVAZAExtendedMessageBox"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="text">The text.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="btns">The BTNS.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="defltButton">The delt button.</param>
        /// <param name="showCheckbox">if set to <c>true</c> [show checkbox].</param>
        /// <param name="defltResult">The delt result.</param>
        public RALVAZAExtendedMessageBox(IWin32Window owner, string text, string caption,
            MessageBoxButtons btns, MessageBoxIcon icon,
            MessageBoxDefaultButton defltButton, bool showCheckbox, DialogResult defltResult): this()
        {
            // SetOwner runs first because it sets StartPosition, ShowInTaskbar and possibly
            // TopMost, which must be in place before the form is shown.
            this.SetOwner(owner);

            this.defaultButton = defltButton;
            this.buttons = btns;
            this.defaultResult = defltResult;

            this.Text = caption;
            this.ralvazaMemoEditMessage.Text = text;
            // This overload always shows the message in the memo, so the label's layout item is
            // hidden; OnLoad measures only the control whose item is still visible.
            this.layoutControlItem7.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            
            // SetButtons must run before DisableCloseButtonIfNeeded, because the latter tests the
            // CancelButton that SetButtons assigns for OKCancel.
            this.checkboxVisible = showCheckbox;

            //Nastavime button text a button dialog result
            this.SetButtons(this.buttons);

            //Nastavime ikonu pripadne aj spravu
            this.SetIcon(icon);

            //Zakazeme close button windowsu ak nemame ziaden cancel gomb
            this.DisableCloseButtonIfNeeded();
        }

        /// <summary>
        /// Same as the memo overload except that useLabel chooses the control: true hides the memo
        /// item and puts the text in the label, which has AllowHtmlString enabled, and false
        /// behaves like the other constructor; the three setup calls keep the same order for the
        /// same reason.
        /// </summary>
        public RALVAZAExtendedMessageBox(IWin32Window owner, string text, string caption,
            MessageBoxButtons btns, MessageBoxIcon icon,
            MessageBoxDefaultButton defltButton, bool showCheckbox, DialogResult defltResult, bool useLabel) : this()
        {
            this.SetOwner(owner);

            this.defaultButton = defltButton;
            this.buttons = btns;
            this.defaultResult = defltResult;

            this.Text = caption;
            if (useLabel)
            {
                // With the memo item hidden, OnLoad skips CalcMessageBounds and sizes the label
                // through CalcLabelControlBounds instead.
                this.layoutControlItem2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                this.labelControlMessage.Text = text;
            }
            else
            {
                this.layoutControlItem7.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                this.ralvazaMemoEditMessage.Text = text;
            }
               
            this.checkboxVisible = showCheckbox;

            //Nastavime button text a button dialog result
            this.SetButtons(this.buttons);

            //Nastavime ikonu pripadne aj spravu
            this.SetIcon(icon);

            //Zakazeme close button windowsu ak nemame ziaden cancel gomb
            this.DisableCloseButtonIfNeeded();
        }
       

        /// <summary>
        /// Initializes a new instance of the <see cref="RALVAZAExtendedMessageBox"/> class.
        /// </summary>
        private RALVAZAExtendedMessageBox()
        {
            // InitializeComponent must run before the slot array is filled, since the button
            // fields are null until it has created them.
            this.InitializeComponent();

            // Starts from the designer minimum size; SetMinDialogSize later sets ClientSize from
            // the layout's preferred size.
            this.Size = this.MinimumSize;
            this.pictureEditIcon.MinimumSize = new Size(32, 32);
            this.pictureEditIcon.MaximumSize = new Size(32, 32);

            this.ralvazaButtons[0] = this.ralvazaButton1;
            this.ralvazaButtons[1] = this.ralvazaButton2;
            this.ralvazaButtons[2] = this.ralvazaButton3;

            // 32768 is a sentinel larger than any working area expected here; if it survives the
            // loop, no screen qualified.
            int minWidthDesktop = 32768;
            int minHeightDesktop = 32768;

            foreach (var screen in Screen.AllScreens)
            {
                // Screens whose working area is under 800 by 600 are skipped, so a small extra
                // display does not shrink the dialog limits.
                if (screen.WorkingArea.Width < 800 
                    || screen.WorkingArea.Height < 600)
                {
                    continue;
                }
                minWidthDesktop = Math.Min(minWidthDesktop, screen.WorkingArea.Width);
                minHeightDesktop = Math.Min(minHeightDesktop, screen.WorkingArea.Height);
            }

            // No screen passed the size test, so fixed limits of 800 by 600 are used.
            if (minWidthDesktop > 32000)
            {
                this.maxDialogWidth = 800;
                this.maxDialogHeight = 600;
            }
            else
            {
                // The limits are three quarters of the smallest qualifying working area; for
                // example, a 1920 by 1040 working area gives 1440 by 780.
                this.maxDialogWidth = minWidthDesktop * 3 / 4;
                this.maxDialogHeight = minHeightDesktop * 3 / 4;
            }

            // With no border and, in AdaptToSkin, the form's background color, the read-only memo
            // looks like plain text.
            this.ralvazaMemoEditMessage.BorderStyle = BorderStyles.NoBorder;
        }

        /// <summary>
        /// Adapts to skin.
        /// </summary>
        /// <param name="currentSkin"> The current skin.</param>
        public override void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
        {
            base.AdaptToSkin(currentSkin);
            // The memo is read-only, so its read-only appearance color is the one displayed; the
            // skin translates the system text color into its own palette.
            this.ralvazaMemoEditMessage.Properties.AppearanceReadOnly.ForeColor 
                = currentSkin.TranslateColor(SystemColors.ControlText);
            // Copies the form's background to the borderless memo so the two blend together.
            this.ralvazaMemoEditMessage.BackColor = this.BackColor;
        }

        /// <summary>
        /// On load.
        /// </summary>
        /// <param name="e"><see cref="EventArgs"/> object.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            #region Nastavenie button velkosti

            // All three buttons get the largest preferred width and height among the slots whose
            // items are visible, so captions of different length give equal buttons. This runs
            // before SetupButtonVisiblility, so slots are counted here unless their items were
            // already hidden.
            int width = (this.layoutControlItem6.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always) ? 
                this.ralvazaButton1.PreferredSize.Width : 0;
             
            width = Math.Max((this.layoutControlItem5.Visibility == 
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always) ? 
                this.ralvazaButton2.PreferredSize.Width : 0, width);
            width = Math.Max((this.layoutControlItem4.Visibility == 
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always) ? 
                this.ralvazaButton3.PreferredSize.Width : 0, width);

            int height = (this.layoutControlItem6.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always) ?
                this.ralvazaButton1.PreferredSize.Height : 0;

            height = Math.Max((this.layoutControlItem5.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always) ?
                this.ralvazaButton2.PreferredSize.Height : 0, height);
            height = Math.Max((this.layoutControlItem4.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Always) ?
                this.ralvazaButton3.PreferredSize.Height : 0, height);

            // Equal minimum and maximum sizes fix each button's size in the layout; for example,
            // preferred widths of 75, 90 and 80 give all three a width of 90.
            this.ralvazaButton1.MinimumSize = new Size(width, height);
            this.ralvazaButton1.MaximumSize = this.ralvazaButton1.MinimumSize;
            this.ralvazaButton2.MinimumSize = new Size(width, height);
            this.ralvazaButton2.MaximumSize = this.ralvazaButton2.MinimumSize;
            this.ralvazaButton3.MinimumSize = new Size(width, height);
            this.ralvazaButton3.MaximumSize = this.ralvazaButton3.MinimumSize;

            #endregion

            #region checkbox visibility

            // The checkbox row appears only when the constructor asked for it.
            this.layoutControlItem3.Visibility = this.checkboxVisible
                    ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always
                    : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            #endregion

            // Runs after the button sizing and hides slots with no result, counts the rest, sets
            // the checkbox tooltip and focuses the default button.
            this.SetupButtonVisiblility();
            // The icon column is hidden when SetIcon left no image; this must come before the
            // bound calculations, which subtract the icon column width only when its item is
            // visible.
            this.layoutControlItem1.Visibility = (this.pictureEditIcon.Image == null) ? 
                DevExpress.XtraLayout.Utils.LayoutVisibility.Never
                : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            // Only the visible message control is measured; each public constructor hides exactly
            // one of the memo item and the label item.
            if (this.layoutControlItem2.Visibility != 
                DevExpress.XtraLayout.Utils.LayoutVisibility.Never)
            {
                this.ralvazaMemoEditMessage.MinimumSize = this.CalcMessageBounds();
            }
            if (this.layoutControlItem7.Visibility !=
                DevExpress.XtraLayout.Utils.LayoutVisibility.Never)
            {
                this.labelControlMessage.MinimumSize = this.CalcLabelControlBounds();
            }

            // Applies the client size from the layout now that the message control has its minimum
            // size.
            this.SetMinDialogSize();
        }

        /// <summary>
        /// On shown.
        /// </summary>
        /// <param name="e"> <see cref="EventArgs"/> object.</param>
        protected override void OnShown(EventArgs e)
        {
            this.Opacity = 0.0; //Hack to prevent the g_zoom

            // The form stays transparent while it is resized, and the finally block restores full
            // opacity even if the resize throws.
            try
            {
                base.OnShown(e);

                // The size before the second resize is kept so its growth can be measured.
                Size previousSize = this.Size;
                // Runs again now that the form is shown, since the layout's preferred size can
                // differ from the OnLoad pass.
                this.SetMinDialogSize();

                //Workaround for DevExpress ralvazaLayout issue
                //https://www.devexpress.com/Support/Center/Question/Details/A2205
                if (this.StartPosition == FormStartPosition.CenterParent
                    && this.Owner != null)
                {
                    // Centering over the owner was done for the old size, so the form moves back
                    // by half of each growth; for example, growing by 120 by 40 pixels moves it 60
                    // left and 20 up.
                    var widthDiff = this.Size.Width - previousSize.Width;
                    var heightDiff = this.Size.Height - previousSize.Height;
                    this.Location = new Point(this.Location.X - widthDiff / 2, this.Location.Y - heightDiff / 2);
                }

            }
            finally
            {
                this.Opacity = 1.0;
            }
            
        }

        /// <summary>
        /// Sets the minimum dialog size.
        /// </summary>
        private void SetMinDialogSize()
        {
            //Minimalna velkost dialogu
            int width = this.ralvazaLayout1.PreferredSize.Width + this.Padding.Size.Width;
            // The client area is the layout's preferred size plus the form padding, so the form
            // wraps the layout exactly.
            int height = this.ralvazaLayout1.PreferredSize.Height + this.Padding.Size.Height;

            this.ClientSize = new Size(width, height);

            // The two spacers around the buttons share their combined width. With the checkbox
            // shown, the right spacer drops to its minimum and the left one takes the rest, which
            // pushes the buttons to the right. Without the checkbox they split evenly, so 40
            // pixels becomes 20 each and the buttons sit centered.
            int totalFreeSpaceWidth = this.emptySpaceItem1.Width + this.emptySpaceItem2.Width;
            this.emptySpaceItem1.Size = checkboxVisible ? 
                new Size(totalFreeSpaceWidth - this.emptySpaceItem2.MinSize.Width,
                this.emptySpaceItem1.MinSize.Height)
                : new Size(totalFreeSpaceWidth / 2, this.emptySpaceItem1.MinSize.Height);

        }

        /// <summary>
        /// Calcs the message bounds.
        /// </summary>
        /// <returns> <see cref="Size"/> message object.</returns>
        private Size CalcMessageBounds()
        {
            // The text width budget starts from the 60-character cap in MaxFormWidth and subtracts
            // the window frame, the icon column when shown, the layout item's padding and the
            // memo's own frame.
            int maxFormWidth = this.MaxFormWidth;
            int captionAndFrameWidth = this.Width - this.ClientSize.Width;
            int pictureUserControlWidth = (this.layoutControlItem1.Visibility == 
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always) ? 
                this.layoutControlItem1.Size.Width : 0;
            // The gap between the memo and its inner MaskBox is the memo's border and padding,
            // which is added back after measuring the raw text.
            int textEditFrameAndPaddingWidth = this.ralvazaMemoEditMessage.Width - this.ralvazaMemoEditMessage.MaskBox.Width;
            int textEditFrameAndPaddingHeight = this.ralvazaMemoEditMessage.Height - this.ralvazaMemoEditMessage.MaskBox.Height;

            // Example: a 780 pixel cap, 16 of frame, a 36 pixel icon column, 4 of item padding and
            // 4 of memo frame leave 720 pixels for the text.
            int textMaxWidth = (maxFormWidth - captionAndFrameWidth - pictureUserControlWidth
                - this.layoutControlItem2.Padding.Width - textEditFrameAndPaddingWidth);
            // The 2048 pixel height lets the word-wrapped measurement grow to as many lines as
            // needed; the real height limit is applied at the end.
            Size proposedSize = new Size(textMaxWidth, 2048);
            Size textSize = TextRenderer.MeasureText(this.ralvazaMemoEditMessage.Text, 
                this.ralvazaMemoEditMessage.Font, proposedSize,
                TextFormatFlags.WordBreak);

            // Clamped because a single word longer than a line can measure wider than the proposed
            // width.
            int textWidth = (textSize.Width > textMaxWidth ? textMaxWidth : textSize.Width)
                + textEditFrameAndPaddingWidth;
            int textHeight = textSize.Height + textEditFrameAndPaddingHeight;

            // The height of one line in this font, used to tell whether the message wrapped.
            int singleTextLineHeight = TextRenderer.MeasureText("MM",
                    this.ralvazaMemoEditMessage.Font, proposedSize,
                    TextFormatFlags.WordBreak).Height;

            // A message of one line with no icon is centered; otherwise the alignment is left as
            // it was.
            if (ralvazaMemoEditMessage.Lines.Length == 1 
                && this.layoutControlItem1.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Never
                && textSize.Height <= singleTextLineHeight)
            {
                this.ralvazaMemoEditMessage.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            }

            /*
                The minimum height is: 
                    border + caption + pictureUserControl.Size.Height + 
                                       Math.Max(minHeight(checkBox, button))
            */
            int frameAndCaptionHeight = this.Height - this.ClientSize.Height;
            // The button row needs the taller of the checkbox item and the rightmost button slot.
            int checkboxAndButtonMinHeight = Math.Max(this.layoutControlItem3.MinSize.Height, 
                this.layoutControlItem6.MinSize.Height);

            //Bear in mind that the layout is still displayed there
            textHeight = Math.Min(textHeight, this.maxDialogHeight - frameAndCaptionHeight 
                - checkboxAndButtonMinHeight - this.ralvazaLayout1.Margin.Vertical);

            // The height was capped so the whole dialog fits maxDialogHeight; for example, 780
            // minus 39 of frame and caption, 35 for the button row and no layout margin leaves at
            // most 706 pixels for the memo.
            return new Size(textWidth, textHeight);
        }

        /// <summary>
        /// Calcs the label control bounds.
        /// </summary>
        /// <returns></returns>
        private Size CalcLabelControlBounds()
        {
            // Same width budget as CalcMessageBounds but with the label's Padding in place of the
            // memo frame; MaxFormWidth still measures with the memo's font.
            int maxFormWidth = this.MaxFormWidth;
            int captionAndFrameWidth = this.Width - this.ClientSize.Width;
            int pictureUserControlWidth = (this.layoutControlItem1.Visibility ==
                DevExpress.XtraLayout.Utils.LayoutVisibility.Always) ?
                this.layoutControlItem1.Size.Width : 0;
            int labelControlPaddingWidth = this.labelControlMessage.Padding.Horizontal;
            int labelControlPaddingHeight = this.labelControlMessage.Padding.Vertical;

            // 1 znak (od 60) moze prelezt na dalsi riadok, pri vyhodnocovani sa to zoberie ako 1 znak
            int textMaxWidth = (maxFormWidth - captionAndFrameWidth - pictureUserControlWidth
                - this.layoutControlItem2.Padding.Width - labelControlPaddingWidth);
            Size proposedSize = new Size(textMaxWidth, 2048);
            // Word-wrapped measurement of the label text within the budget, with the same 2048
            // pixel height allowance as the memo path.
            Size textSize = TextRenderer.MeasureText(this.labelControlMessage.Text,
                this.labelControlMessage.Font, proposedSize,
                TextFormatFlags.WordBreak);

            int textWidth = (textSize.Width > textMaxWidth ? textMaxWidth : textSize.Width)
                + labelControlPaddingWidth;
            int textHeight = textSize.Height + labelControlPaddingHeight;

            //Sirka nemoze byt mensia ako text zobrazeny na jednom riadku (caption dlhy na 1 riadok).
            //Ina podmienka je, ak tam copy button, caption a text budu na 1 riadku, nech je to pekne zarovnane
            int minWidthFromText = this.ralvazaLayout1.PreferredSize.Width - pictureUserControlWidth
                - this.layoutControlItem2.Padding.Width - labelControlPaddingWidth;
            // The label is widened to at least the layout's preferred width less the icon column
            // and paddings, so a short message still spans the width that the button row and
            // checkbox already need.
            if (textWidth < minWidthFromText)
            {
                textWidth = minWidthFromText;
            }
            // The width floor is applied to the label at once with a height of 0; OnLoad then
            // replaces the whole minimum size with the returned value.
            labelControlMessage.MinimumSize = new Size(textWidth, 0);

            int singleTextLineHeight = TextRenderer.MeasureText("MM",
                    this.labelControlMessage.Font, proposedSize,
                    TextFormatFlags.WordBreak).Height;

            // Unlike the memo path, no line count is checked; a single-line height and no icon are
            // enough to center the label.
            if (this.layoutControlItem1.Visibility ==
                DevExpress.XtraLayout.Utils.LayoutVisibility.Never
                && textSize.Height <= singleTextLineHeight)
            {
                this.labelControlMessage.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            }

            /*
                The minimum height is: 
                    border + caption + pictureUserControl.Size.Height + 
                                       Math.Max(minHeight(checkBox, button))
            */
            int frameAndCaptionHeight = this.Height - this.ClientSize.Height;
            // The label height is capped the same way as the memo height, leaving room for frame,
            // caption and the button row within maxDialogHeight.
            int checkboxAndButtonMinHeight = Math.Max(this.layoutControlItem3.MinSize.Height,
                this.layoutControlItem6.MinSize.Height);

            //Bear in mind that the layout is still displayed there
            textHeight = Math.Min(textHeight, this.maxDialogHeight - frameAndCaptionHeight
                - checkboxAndButtonMinHeight - this.ralvazaLayout1.Margin.Vertical);

            return new Size(textWidth, textHeight);
        }

        /// <summary>
        /// Setups the button visiblility.
        /// </summary>
        private void SetupButtonVisiblility()
        {
            //Skryjeme buttony, ktore nemaju priradeny zadny dialog enum

            this.buttonCount = 0;

            // Slot indexes match layout items: 0 is layoutControlItem6, 1 is layoutControlItem5
            // and 2 is layoutControlItem4. A slot whose result SetButtons left as None is hidden
            // and the others are counted, so OK gives 1, the two-button sets give 2 and the
            // three-button sets give 3.
            for (int i = 0; i < 3; i++)
            {
                if (this.ralvazaButtons[i].DialogResult == DialogResult.None)
                {
                    switch (i)
                    {
                        case 0:
                            this.layoutControlItem6.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                            break;
                        case 1:
                            this.layoutControlItem5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                            break;
                        case 2:
                            this.layoutControlItem4.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                            break;
                    }
                }
                else
                {
                    buttonCount++;
                }
            }

            // The tooltip names the default button: a fixed text when only OK exists, otherwise a
            // formatted text with that button's caption.
            if (checkboxVisible)
            {
                //Nastav tooltip pre checkbox
                if (this.buttons == MessageBoxButtons.OK)
                {
                    this.checkEditDontShowAgain.ToolTip = Resources.DONT_SHOW_AGAIN_TOOLTIP_OK;
                }
                else
                {
                    int buttonPositonDefaultResult = 0;

                    /*
                    Default button property for OKCancel, YesNo (alwaz) je buttonCount - 1, pretoze 
                    index pre Button je indexovany zlava.
                    */

                    switch (this.buttons)
                    {
                        // For the two-button sets, buttonCount - 1 is slot 1, the left button,
                        // which holds OK, Yes or Retry.
                        case MessageBoxButtons.OKCancel:
                        case MessageBoxButtons.YesNo:
                        case MessageBoxButtons.RetryCancel:
                            buttonPositonDefaultResult = this.buttonCount - 1;
                            break;
                        // Yes, No and Cancel sit in slots 2, 1 and 0, so a No default gives 3 - 2
                        // = slot 1 and any other result gives 3 - 1 = slot 2, the Yes button.
                        case MessageBoxButtons.YesNoCancel:
                            /*
                             * Cancel je poslednyna vzde, cize to co sa nastavi ako default result
                             * je pred Cancel
                            */
                            buttonPositonDefaultResult = this.buttonCount - 
                                (this.defaultResult == DialogResult.No ? 2: 1);
                            break;
                        // Abort, Retry and Ignore sit in slots 2, 1 and 0, so Abort gives 3 - 1 =
                        // 2, Retry gives 3 - 2 = 1 and any other result gives 3 - 3 = 0, the
                        // Ignore button.
                        case MessageBoxButtons.AbortRetryIgnore:
                            /*
                               Ignore je poslednyna vzde, cize to co sa nastavi ako default result
                               je pred Ignore (ak nie je Retry zmen poradie buttonov, nech si to nemenime
                               v InitializeComponent
                           */
                            buttonPositonDefaultResult = this.buttonCount - (
                                this.defaultResult == DialogResult.Abort ? 1
                                : (this.defaultResult == DialogResult.Retry ? 2 : 3));
                            break;
                    }

                    string defaultResultButtonCaption = this.ralvazaButtons[buttonPositonDefaultResult].Text;

                    // A leading ampersand is the WinForms mnemonic marker, which GetButtonText
                    // adds for results without a localized caption; it is removed so the tooltip
                    // shows the plain word.
                    if (defaultResultButtonCaption[0] == '&')
                    {
                        defaultResultButtonCaption 
                            = defaultResultButtonCaption.Remove(0, 1);
                    }

                    checkEditDontShowAgain.ToolTip = string.Format(Resources.DONT_SHOW_AGAIN_TOOLTIP_YES_NO,
                        defaultResultButtonCaption);
                }
            }

            //Nastav focus na button podla buttonu dialog result, takze TAB nietreba pouzit
            int locationButton = 0;
            // Default button numbers count from the left while slots count from the right, so the
            // index is mirrored: with three buttons, Button1 maps to slot 2, Button2 to slot 1 and
            // Button3 to slot 0.
            switch (this.defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    // With two buttons Button1 gives slot 1, and with one button it gives slot 0.
                    locationButton = Math.Min(buttonCount - 1, 2);
                    break;
                case MessageBoxDefaultButton.Button2:
                    locationButton = Math.Min(buttonCount - 2, 1);
                    break;
                case MessageBoxDefaultButton.Button3:
                    // The minimum with 0 keeps Button3 at slot 0 or below; with fewer than three
                    // buttons the value is negative.
                    locationButton = Math.Min(buttonCount - 3, 0);
                    break;
            }
            // Negative indexes, such as Button2 with a single button (1 - 2 = -1), fall back to
            // slot 0, the rightmost button.
            locationButton = Math.Max(locationButton, 0);
            ralvazaButtons[locationButton].Select();

        }

        /// <summary>
        /// Gets the default result.
        /// </summary>
        /// <param name="btns">The BTNS.</param>
        /// <param name="defaultBtn">The default BTN.</param>
        /// <returns> <see cref="DialogResult"/> object.</returns>
        internal static DialogResult GetDefaultResult(MessageBoxButtons btns, MessageBoxDefaultButton defaultBtn)
        {
            // Returns the result of the button the default points to; the two-button sets ignore
            // defaultBtn and always return the left button's result.
            switch (btns)
            {
                case MessageBoxButtons.OK:
                case MessageBoxButtons.OKCancel:
                    return DialogResult.OK;
                case MessageBoxButtons.RetryCancel:
                    return DialogResult.Retry;
                case MessageBoxButtons.AbortRetryIgnore:
                    // Button1, Button2 and any other value map to Abort, Retry and Ignore, their
                    // left-to-right order.
                    switch (defaultBtn)
                    {
                        case MessageBoxDefaultButton.Button1:
                            return DialogResult.Abort;
                        case MessageBoxDefaultButton.Button2:
                            return DialogResult.Retry;
                        default:
                            return DialogResult.Ignore;
                    }
                case MessageBoxButtons.YesNo:
                    return DialogResult.Yes;
                case MessageBoxButtons.YesNoCancel:
                    // Only Button2 selects No; Button1 and Button3 both give Yes.
                    if (defaultBtn == MessageBoxDefaultButton.Button2)
                    {
                        return DialogResult.No;
                    }
                    return DialogResult.Yes;
                // Any unlisted button set is treated as a single OK, as SetButtons does.
                default:
                    return DialogResult.OK;
            }
        }

        /// <summary>
        /// Sets the size of the font.
        /// </summary>
        /// <param name="size"> The size ( font size ). </param>
        public void SetFontSize(float size)
        {
            // The new font keeps only the family and takes the default style; it changes the memo,
            // not the label. The memo's minimum size is recomputed because MaxFormWidth and the
            // text measurements depend on this font.
            this.ralvazaMemoEditMessage.Font
                = new Font(this.ralvazaMemoEditMessage.Font.FontFamily, size);

            this.ralvazaMemoEditMessage.MinimumSize = this.CalcMessageBounds();
        }

        #region public properties

        /// <summary>
        ///     Gets a value indicating whether this instance is disable message type checked.
        /// </summary>
        /// <value> <c>true</c> if this instance is disable message type checked; otherwise, <c>false</c>. </value>
        public bool IsDisableMessageTypeChecked
        {
            // Returns the checkbox state at the moment of the call, so it reflects the user's
            // choice once the dialog has closed.
            get { return this.checkEditDontShowAgain.Checked; }
        }

        #endregion

        #region private methods


        /// <summary>
        /// Sets the owner.
        /// </summary>
        /// <param name="owner">The owner.</param>
        private void SetOwner(IWin32Window owner)
        {
            //If no owner we attempt to set it to the active window.
            if (owner == null)
            {
                // Falls back to the active form only when that form can be accessed from this
                // thread without Invoke.
                var owningForm = Form.ActiveForm;
                if (owningForm != null && !owningForm.InvokeRequired)
                {
                    owner = owningForm;
                }
            }

            //Check the owner is still visible so can be an owner
            //Crush with the mail windows, in this case it has been minimized
            if (owner != null)
            {
                // Only owners that are Controls are checked; any other IWin32Window is kept as
                // given.
                Control ownerControl = owner as Control;
                if (ownerControl != null)
                {
                    // A hidden owner control is dropped before its form is examined.
                    if (!ownerControl.Visible)
                    {
                        owner = null;
                    }
                    else
                    {
                        Form ownerForm = ownerControl.FindForm();
                        if (ownerForm != null)
                        {
                            // The owner's form is rejected when hidden, minimized, or when its
                            // right or bottom edge is at or before screen coordinate 0.
                            if (!ownerForm.Visible ||  
                                ownerForm.WindowState == FormWindowState.Minimized 
                                || ownerForm.Right <= 0
                                || ownerForm.Bottom <= 0)
                            {
                                owner = null;
                            }
                        }
                    }
                }
            }

            // Without a usable owner the dialog shows in the taskbar and centers on the screen.
            if (owner == null)
            {
                // Nie je owner, nastavime do sredu monitora
                this.ShowInTaskbar = true;
                this.StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                //Zistime aj ci je owner TopMost a osetrime to
                IPEForm ralvazaOwner = owner as IPEForm;
                // A topmost owner makes this dialog topmost too, so it can appear above its owner.
                if (ralvazaOwner != null)
                {
                    if (ralvazaOwner.TopMost)
                    {
                        this.TopMost = true;
                    }
                }

                // Nastav owner
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterParent;
            }
        }

        /// <summary>
        /// Gets the button text.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns> <see cref="string"/> button text.</returns>
        private string GetButtonText(DialogResult target)
        {
            // Known results take their captions from the active DevExpress localizer, the same
            // strings the XtraMessageBox buttons use.
            switch (target)
            {
                case DialogResult.Abort:
                    return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxAbortButtonText);
                case DialogResult.Cancel:
                    return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxCancelButtonText);
                case DialogResult.Ignore:
                    return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxIgnoreButtonText);
                case DialogResult.No:
                    return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxNoButtonText);
                case DialogResult.OK:
                    return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxOkButtonText);
                case DialogResult.Retry:
                    return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxRetryButtonText);
                case DialogResult.Yes:
                    return Localizer.Active.GetLocalizedString(StringId.XtraMessageBoxYesButtonText);
                default:
                    // Any other result, such as None, gets its enum name after an ampersand, for
                    // example "&None".
                    return "&" + target.ToString();
            }
        }

        /// <summary>
        /// Sets the buttons.
        /// </summary>
        /// <param name="btns">The BTNS.</param>
        private void SetButtons(MessageBoxButtons btns)
        {
            // Slots whose result is set to None are the ones SetupButtonVisiblility hides later;
            // their text is left unchanged.
            switch (btns)
            {
                // The three-button sets fill every slot, so no button is hidden.
                case MessageBoxButtons.AbortRetryIgnore:
                    this.ralvazaButtons[2].DialogResult = DialogResult.Abort;
                    this.ralvazaButtons[2].Text = this.GetButtonText(DialogResult.Abort);
                    this.ralvazaButtons[1].DialogResult = DialogResult.Retry;
                    this.ralvazaButtons[1].Text = this.GetButtonText(DialogResult.Retry);
                    this.ralvazaButtons[0].DialogResult = DialogResult.Ignore;
                    this.ralvazaButtons[0].Text = this.GetButtonText(DialogResult.Ignore);
                    break;
                case MessageBoxButtons.OK:
                    this.ralvazaButtons[2].DialogResult = DialogResult.None;
                    this.ralvazaButtons[1].DialogResult = DialogResult.None;
                    this.ralvazaButtons[0].DialogResult = DialogResult.OK;
                    this.ralvazaButtons[0].Text = this.GetButtonText(DialogResult.OK);
                    break;
                case MessageBoxButtons.OKCancel:
                    this.ralvazaButtons[2].DialogResult = DialogResult.None;
                    this.ralvazaButtons[1].DialogResult = DialogResult.OK;
                    this.ralvazaButtons[1].Text = this.GetButtonText(DialogResult.OK);
                    this.ralvazaButtons[0].DialogResult = DialogResult.Cancel;
                    this.ralvazaButtons[0].Text = this.GetButtonText(DialogResult.Cancel);

                    // ralvazaButton1 is slot 0, which holds Cancel in this case. Escape therefore
                    // closes with Cancel, and the control box stays visible.
                    this.CancelButton = this.ralvazaButton1;

                    break;
                // In this method only the OKCancel case assigns CancelButton, so for RetryCancel,
                // YesNo, YesNoCancel and the others DisableCloseButtonIfNeeded removes the control
                // box.
                case MessageBoxButtons.RetryCancel:
                    this.ralvazaButtons[2].DialogResult = DialogResult.None;
                    this.ralvazaButtons[1].DialogResult = DialogResult.Retry;
                    this.ralvazaButtons[1].Text = this.GetButtonText(DialogResult.Retry);
                    this.ralvazaButtons[0].DialogResult = DialogResult.Cancel;
                    this.ralvazaButtons[0].Text = this.GetButtonText(DialogResult.Cancel);
                    break;
                case MessageBoxButtons.YesNo:
                    this.ralvazaButtons[2].DialogResult = DialogResult.None;
                    this.ralvazaButtons[1].DialogResult = DialogResult.Yes;
                    this.ralvazaButtons[1].Text = this.GetButtonText(DialogResult.Yes);
                    this.ralvazaButtons[0].DialogResult = DialogResult.No;
                    this.ralvazaButtons[0].Text = this.GetButtonText(DialogResult.No);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    this.ralvazaButtons[2].DialogResult = DialogResult.Yes;
                    this.ralvazaButtons[2].Text = this.GetButtonText(DialogResult.Yes);
                    this.ralvazaButtons[1].DialogResult = DialogResult.No;
                    this.ralvazaButtons[1].Text = this.GetButtonText(DialogResult.No);
                    this.ralvazaButtons[0].DialogResult = DialogResult.Cancel;
                    this.ralvazaButtons[0].Text = this.GetButtonText(DialogResult.Cancel);
                    break;
                // Unknown values fall back to a single OK button, matching GetDefaultResult.
                default:
                    this.ralvazaButtons[2].DialogResult = DialogResult.None;
                    this.ralvazaButtons[1].DialogResult = DialogResult.None;
                    this.ralvazaButtons[0].DialogResult = DialogResult.OK;
                    this.ralvazaButtons[0].Text = this.GetButtonText(DialogResult.OK);
                    break;
            }
        }


        /// <summary>
        /// Sets the icon.
        /// </summary>
        /// <param name="icon">The icon.</param>
        private void SetIcon(MessageBoxIcon icon)
        {
            // Asterisk, Hand and Exclamation share their values with Information, Error or Stop,
            // and Warning, so those names land in the same cases. A null image later hides the
            // icon column in OnLoad.
            switch (icon)
            {
                case MessageBoxIcon.Asterisk: //Information:
                    this.pictureEditIcon.Image = Resources.MessageInfo;
                    break;
                case MessageBoxIcon.Hand: //Stop/Error:
                    this.pictureEditIcon.Image = Resources.Error_32;
                    break;
                case MessageBoxIcon.Exclamation: //Warning:
                    this.pictureEditIcon.Image = Resources.Warning_32;
                    break;
                case MessageBoxIcon.Question: //Question:
                    this.pictureEditIcon.Image = Resources.Help;
                    break;
                case MessageBoxIcon.None:
                    this.pictureEditIcon.Image = null;
                    break;
                default:
                    this.pictureEditIcon.Image = null;
                    break;
            }
        }

        #region Helper functions

        /// <summary>
        /// Gets the width of the maximum form.
        /// </summary>
        /// <value> The width of the maximum form. </value>
        private int MaxFormWidth
        {
            get
            {
                // The width cap follows the font: the one-line width of 60 capital M characters,
                // limited by maxDialogWidth. For example, if the string measures 780 pixels and
                // maxDialogWidth is 1440, the cap is 780.
                string lines = "";
                for (int i = 0; i < 60; i++)
                {
                    lines += "M";
                }
                // A very wide proposed size and no WordBreak flag keep the string on one line, so
                // the result is its full width.
                Size proposedSize = new Size(ushort.MaxValue, 4096);

                Size textSize = TextRenderer.MeasureText(
                    lines,
                    this.ralvazaMemoEditMessage.Font,
                    proposedSize, 
                    TextFormatFlags.Default);

                return Math.Min(textSize.Width, this.maxDialogWidth);
            }
        }

        /// <summary>
        /// Disables the close button if needed.
        /// </summary>
        private void DisableCloseButtonIfNeeded()
        {
            // Without a CancelButton the control box, and with it the title-bar close button, is
            // removed, so the user closes the dialog through its result buttons.
            if (this.CancelButton != null)
            {
                return;
            }
            this.ControlBox = false;
        }



        #endregion

        /// <summary>
        /// Wired to CheckedChanged in InitializeComponent but has no body; the checkbox state is
        /// read through IsDisableMessageTypeChecked.
        /// </summary>
        private void checkEditDontShowAgain_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        #endregion

        #region Generated source

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.CheckEdit checkEditDontShowAgain;
        private IPEButton ralvazaButton2;
        private IPEButton ralvazaButton1;
        private DevExpress.XtraEditors.PictureEdit pictureEditIcon;
        private IPEButton ralvazaButton3;
        private IPELayout ralvazaLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// layoutControlItem1 holds the icon, 2 the memo, 3 the checkbox, 4, 5 and 6 the buttons in
        /// slots 2, 1 and 0, and 7 the label; emptySpaceItem1 sits between the checkbox and the
        /// buttons, and emptySpaceItem2 at the right edge.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private IPEMemoEdit ralvazaMemoEditMessage;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraEditors.LabelControl labelControlMessage;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 36 pixel icon column on the left, the memo and label stacked to its
        /// right, and a bottom row at y 50 with the checkbox, a spacer, the three buttons and a
        /// second spacer. ralvazaButton1 starts with Cancel here, and SetButtons replaces that
        /// value in every case.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RALVAZAExtendedMessageBox));
            this.checkEditDontShowAgain = new DevExpress.XtraEditors.CheckEdit();
            this.ralvazaLayout1 = new IPELayout();
            this.labelControlMessage = new DevExpress.XtraEditors.LabelControl();
            this.ralvazaMemoEditMessage = new IPEMemoEdit();
            this.ralvazaButton1 = new IPEButton();
            this.ralvazaButton3 = new IPEButton();
            this.ralvazaButton2 = new IPEButton();
            this.pictureEditIcon = new DevExpress.XtraEditors.PictureEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDontShowAgain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralvazaLayout1)).BeginInit();
            this.ralvazaLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ralvazaMemoEditMessage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditIcon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            this.SuspendLayout();
            // 
            // checkEditDontShowAgain
            // 
            resources.ApplyResources(this.checkEditDontShowAgain, "checkEditDontShowAgain");
            this.checkEditDontShowAgain.Name = "checkEditDontShowAgain";
            this.checkEditDontShowAgain.Properties.Caption = resources.GetString("checkEditDontShowAgain.Properties.Caption");
            this.checkEditDontShowAgain.StyleController = this.ralvazaLayout1;
            this.checkEditDontShowAgain.CheckedChanged += new System.EventHandler(this.checkEditDontShowAgain_CheckedChanged);
            // 
            // ralvazaLayout1
            // 
            this.ralvazaLayout1.Controls.Add(this.labelControlMessage);
            this.ralvazaLayout1.Controls.Add(this.ralvazaMemoEditMessage);
            this.ralvazaLayout1.Controls.Add(this.ralvazaButton1);
            this.ralvazaLayout1.Controls.Add(this.ralvazaButton3);
            this.ralvazaLayout1.Controls.Add(this.ralvazaButton2);
            this.ralvazaLayout1.Controls.Add(this.checkEditDontShowAgain);
            this.ralvazaLayout1.Controls.Add(this.pictureEditIcon);
            resources.ApplyResources(this.ralvazaLayout1, "ralvazaLayout1");
            this.ralvazaLayout1.Name = "ralvazaLayout1";
            this.ralvazaLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1018, 195, 491, 595);
            this.ralvazaLayout1.Root = this.layoutControlGroup1;
            // 
            // labelControlMessage
            // 
            this.labelControlMessage.AllowHtmlString = true;
            resources.ApplyResources(this.labelControlMessage, "labelControlMessage");
            this.labelControlMessage.Name = "labelControlMessage";
            this.labelControlMessage.StyleController = this.ralvazaLayout1;
            // 
            // ralvazaMemoEditMessage
            // 
            resources.ApplyResources(this.ralvazaMemoEditMessage, "ralvazaMemoEditMessage");
            this.ralvazaMemoEditMessage.Name = "ralvazaMemoEditMessage";
            this.ralvazaMemoEditMessage.Properties.ReadOnly = true;
            this.ralvazaMemoEditMessage.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.ralvazaMemoEditMessage.StyleController = this.ralvazaLayout1;
            // 
            // ralvazaButton1
            // 
            this.ralvazaButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.ralvazaButton1, "ralvazaButton1");
            this.ralvazaButton1.Name = "ralvazaButton1";
            this.ralvazaButton1.StyleController = this.ralvazaLayout1;
            // 
            // ralvazaButton3
            // 
            resources.ApplyResources(this.ralvazaButton3, "ralvazaButton3");
            this.ralvazaButton3.Name = "ralvazaButton3";
            this.ralvazaButton3.StyleController = this.ralvazaLayout1;
            // 
            // ralvazaButton2
            // 
            resources.ApplyResources(this.ralvazaButton2, "ralvazaButton2");
            this.ralvazaButton2.Name = "ralvazaButton2";
            this.ralvazaButton2.StyleController = this.ralvazaLayout1;
            // 
            // pictureEditIcon
            // 
            resources.ApplyResources(this.pictureEditIcon, "pictureEditIcon");
            this.pictureEditIcon.Name = "pictureEditIcon";
            this.pictureEditIcon.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("pictureEditIcon.Properties.Appearance.BackColor")));
            this.pictureEditIcon.Properties.Appearance.Options.UseBackColor = true;
            this.pictureEditIcon.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pictureEditIcon.StyleController = this.ralvazaLayout1;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.layoutControlItem5,
            this.layoutControlItem6,
            this.emptySpaceItem1,
            this.layoutControlItem2,
            this.emptySpaceItem2,
            this.layoutControlItem7});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(449, 85);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.pictureEditIcon;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(36, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(36, 36);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(36, 50);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.checkEditDontShowAgain;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 50);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(183, 35);
            this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.ralvazaButton3;
            this.layoutControlItem4.Location = new System.Drawing.Point(193, 50);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 2);
            this.layoutControlItem4.Size = new System.Drawing.Size(84, 35);
            this.layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 6, 6, 0);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.ralvazaButton2;
            this.layoutControlItem5.Location = new System.Drawing.Point(277, 50);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 2);
            this.layoutControlItem5.Size = new System.Drawing.Size(84, 35);
            this.layoutControlItem5.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 6, 6, 0);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.ralvazaButton1;
            this.layoutControlItem6.Location = new System.Drawing.Point(361, 50);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 2, 2);
            this.layoutControlItem6.Size = new System.Drawing.Size(78, 35);
            this.layoutControlItem6.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(183, 50);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(10, 35);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ralvazaMemoEditMessage;
            this.layoutControlItem2.Location = new System.Drawing.Point(36, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(413, 33);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(439, 50);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(10, 35);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.labelControlMessage;
            this.layoutControlItem7.Location = new System.Drawing.Point(36, 33);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(413, 17);
            this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem7.TextVisible = false;
            // 
            // RALVAZAExtendedMessageBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ralvazaLayout1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RALVAZAExtendedMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDontShowAgain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ralvazaLayout1)).EndInit();
            this.ralvazaLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ralvazaMemoEditMessage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditIcon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion //Generated source
    }
}
