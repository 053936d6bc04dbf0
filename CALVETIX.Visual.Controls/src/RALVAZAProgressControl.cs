/*
 * Combines a percentage progress bar, a marquee bar and an abort button into one control whose
 * property setters push value, maximum, text and mode into the child bars. Marquee mode picks
 * which of the two bars is visible. The text appears in both bars, with a leading spacer; in the
 * percentage bar it follows the percent figure through a display format string. Clicking the abort
 * button raises Aborted, and tooltip and skin settings are passed on to the button and child
 * controls.
 */
using DevExpress.Skins;
using CALVETIX.Visual.Types;
using System;
using System.Windows.Forms;


namespace CALVETIX.Visual.Controls
{
    public partial class RALVAZAProgressControl : DevExpress.XtraEditors.XtraUserControl, ISkinAdaption, IToolTipController, IToolTipConfig
    {
        private const string Spacer = "  ";
        /// <summary>
        /// Fallback caption used when the given text cannot be applied to a bar.
        /// </summary>
        private const string Oopsi = "💀";

        private bool _marqueeMode = false;
        private int _value = 20;
        private int _maximum = 100;
        private string _text = string.Empty;

        public int Value
        {
            get { return _value; }
            set { SetValue(value); }
        }

        public int Maximum
        {
            get { return _maximum; }
            set { SetMaximum(value); }
        }

        public bool Marquee
        {
            get { return _marqueeMode; }
            set { SetMarqueeMode(value); }
        }

        public override string Text
        {
            get { return _text; }
            set { SetText(value); }
        }

        public string AbortButtonTooltip
        {
            get
            {
                return btnAbort.ToolTip;
            }
            set
            {
                btnAbort.ToolTip = value;
            }
        }

        public event EventHandler Aborted;


        public RALVAZAProgressControl()
        {
            InitializeComponent();
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            Aborted?.Invoke(this, EventArgs.Empty);
        }

        public void AdaptToSkin(Skin currentSkin)
        {
            // Passes the skin to each direct child whose type implements an interface named
            // ISkinAdaption, found by name lookup.
            foreach (Control control in this.Controls)
            {
                if (control.GetType().GetInterface("ISkinAdaption") != null)
                {
                   ((ISkinAdaption)control).AdaptToSkin(currentSkin);
                }
            }

            BackColor = currentSkin.TranslateColor(System.Drawing.SystemColors.Control);

            // Gives the percentage bar a new font built from this control's font family and size.
            this.pbPercentage.Font = new System.Drawing.Font(Font.FontFamily, Font.Size);
        }


        private void SetMarqueeMode(bool marquee)
        {
            this._marqueeMode = marquee;
            // Exactly one bar is visible at a time: the percentage bar when false, the marquee bar
            // when true.
            this.pbPercentage.Visible = !this._marqueeMode;
            this.pbMarquee.Visible = this._marqueeMode;
        }

        private void SetValue(int value)
        {
            // Outside marquee mode this reapplies the percentage-bar visibility; in marquee mode
            // the value is still stored and sent to the hidden percentage bar.
            if (!this._marqueeMode)
                SetMarqueeMode(false);

            this._value = value;
            pbPercentage.Position = this._value;
        }

        private void SetMaximum(int value)
        {
            this._maximum = value;
            pbPercentage.Properties.Maximum = value;
        }

        private void SetText(string text)
        {
            this._text = text;

            try
            {
                this.pbMarquee.Text = Spacer + text;
            }
            catch (Exception)
            {
                this.pbMarquee.Text = Spacer + Oopsi;
            }

            try
            {
                // Braces in the caption would be read as format placeholders next to {0}, so they
                // become parentheses: "Copy {a}" gives "  {0}% Copy (a)".
                text = text.Replace("{", "(").Replace("}", ")");
                this.pbPercentage.Properties.DisplayFormat.FormatString = Spacer + "{0}% " + text;
            }
            catch (Exception)
            {
                // Reached if text is null, because Replace then throws.
                this.pbPercentage.Properties.DisplayFormat.FormatString = Spacer + Oopsi;
            }
        }


        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            this.btnAbort.ToolTipController = controller;
        }

        [System.ComponentModel.Browsable(false)]
        public ToolTipDelay ToolTipDelay
        {
            get { return this.btnAbort.ToolTipDelay; }
            set { this.btnAbort.ToolTipDelay = value; }
        }
    }
}
