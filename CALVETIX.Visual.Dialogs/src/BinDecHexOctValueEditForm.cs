/*
 * Edits one unsigned number in a multi-base edit control, set up from a data object and a skin
 * name. The constructor copies captions, allowed bases and the starting value into the controls
 * and hides the form. OnLayout measures the layout's preferred size once a handle exists. OnShown
 * applies that size as a fixed client size and then shows the form. Validation rejects values
 * outside Data's Min..Max range and, on success, writes the value back into Data.
 */
using DevExpress.Skins;
using CALVETIX.Visual.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALVETIX.Visual.Dialogs
{
    public partial class BinDecHexOctValueEditForm : IPEForm
    {
        private readonly BinDecHexOctValueEditFormData Data;
        private string skinName;
        /// <summary>
        /// Fallback client size, replaced by the measured layout size on the first layout after the
        /// handle exists.
        /// </summary>
        private Size minDlgSize = new Size(500, 103);
        private bool initialLayoutDone = false;

        public BinDecHexOctValueEditForm()
        {
            InitializeComponent();
        }

        public BinDecHexOctValueEditForm(BinDecHexOctValueEditFormData data, string skinName)
        {
            InitializeComponent();
            this.Data   = data;
            this.skinName = skinName;
            this.KeyPreview = false;

            Text = data.DialogCaption;
            ipeButtonOk.Text = data.OkButtonText;
            ipeButtonCancel.Text = data.CancelButtonText;
            layoutControlItemLabel.Text = data.LabelText;
            layoutControlItemLabel.OptionsToolTip.ToolTip = data.HintText;
            ipeBinDecHexOctEdit.SupportsBinary = data.SupportsBin;
            ipeBinDecHexOctEdit.SupportsHex = data.SupportsHex;
            ipeBinDecHexOctEdit.SupportsOctal = data.SupportsOct;
            ipeBinDecHexOctEdit.Value = data.Value;
            // Hex is the starting base when it is allowed; otherwise decimal.
            ipeBinDecHexOctEdit.NumericBase = data.SupportsHex ? 16 : 10;
            ipeBinDecHexOctEdit.ToolTip = data.HintText;

            // Kept invisible until OnShown has set the final size, so the resize is not seen.
            Opacity = 0;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);

            // Measured once, and only after the handle exists, because sizes taken earlier are not
            // final.
            if ((!initialLayoutDone) && IsHandleCreated)
            {
                int buttonHeight = ipeButtonOk.Size.Height;
                ipeButtonOk.MinimumSize = new Size(78, buttonHeight);
                // A width of 0 in MaximumSize leaves the width uncapped, while the height stays
                // locked to the current button height.
                ipeButtonOk.MaximumSize = new Size(0, buttonHeight);

                ipeButtonCancel.MinimumSize = new Size(78, buttonHeight);
                ipeButtonCancel.MaximumSize = new Size(0, buttonHeight);

                int preferredWidth = this.ipeLayout1.PreferredSize.Width + this.ipeLayout1.Margin.Size.Width;
                int preferredHeight = this.ipeLayout1.PreferredSize.Height + this.ipeLayout1.Margin.Size.Height;

                this.minDlgSize = new Size(preferredWidth, preferredHeight);

                initialLayoutDone = true;
            }

            return;
        }
        private void BinDecHexOctValueEditForm_Load(object sender, EventArgs e)
        {
            SkinManager.EnableFormSkins();
            if (!string.IsNullOrEmpty(this.skinName))
            {
                this.ipeDefaultLookAndFeel.LookAndFeel.SkinName = this.skinName;
                this.AdaptToSkin(CommonSkins.GetSkin(ipeDefaultLookAndFeel.LookAndFeel));
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // Converts the form's minimum size to client terms by subtracting the border and
            // caption size. For example, a MinimumSize width of 0 with a 16-pixel border
            // difference gives -16, so minDlgSize wins.
            int minClientWidth = this.MinimumSize.Width - (this.Size.Width - this.ClientSize.Width);
            int minClientHeight = this.MinimumSize.Height - (this.Size.Height - this.ClientSize.Height);

            int clientWidth = Math.Max(minDlgSize.Width, minClientWidth);
            int clientHeight = Math.Max(minDlgSize.Height, minClientHeight);

            // The limits are cleared first so setting ClientSize is not clamped. Min and max are
            // then both set to the new size, which makes the dialog fixed-size.
            MinimumSize = new Size(0, 0);
            MaximumSize = new Size(0, 0);
            ClientSize = new Size(clientWidth, clientHeight);
            MinimumSize = this.Size;
            MaximumSize = this.MinimumSize;

            Opacity = 1;

            return;
        }

        private void IpeBinDecHexOctEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (ipeBinDecHexOctEdit.Value < this.Data.Min || ipeBinDecHexOctEdit.Value > this.Data.Max)
            {
                // Cancelling keeps focus in the editor until the value is back in range.
                e.Cancel = true;

                this.ipeBinDecHexOctEdit.ErrorText = this.Data.RangeErrorMessage;
            }
            else
            {
                this.ipeBinDecHexOctEdit.ErrorText = null;

                // The ulong is cast to uint here. Data.Value only changes when the input is in
                // range.
                this.Data.Value = (uint)ipeBinDecHexOctEdit.Value;
            }

            return;
        }
    }
}
