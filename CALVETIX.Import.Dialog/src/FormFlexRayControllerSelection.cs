/*
 * Shows a modal picker for FlexRay communication controllers, which the caller supplies through
 * AvailableControllers before showing it, and returns the chosen one through SelectedController.
 * The form starts fully transparent. OnShown sizes the buttons and the dialog's minimum size,
 * fills the list with each controller's ShortName, selects the first row and then makes the form
 * visible. After loading, every layout pass re-measures the read-only memo text so that its height
 * matches the wrapped text. Double-clicking a row closes with OK, and closing with OK while
 * nothing is selected shows a warning and keeps the form open.
 */
using CALVETIX.Import.AutosarImporter;
using CALVETIX.Visual.Controls;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CALVETIX.Import.Dialog
{
    public partial class FormFlexRayControllerSelection : IPEForm
    {
        /// <summary>
        /// Set in OnLoad so that OnLayout skips measuring during the layout passes that run before
        /// the form is loaded.
        /// </summary>
        bool isLoaded;
        /// <summary>
        /// List box row i corresponds to entry i here, and SelectedController relies on that match.
        /// </summary>
        private readonly List<ArFlexRayCommunicationController> availableEcus = new List<ArFlexRayCommunicationController>();
    
        public FormFlexRayControllerSelection()
        {
            InitializeComponent();

            ipeMemoEdit1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            ipeMemoEdit1.Properties.AppearanceReadOnly.ForeColor = ForeColor;
            ipeMemoEdit1.Properties.AppearanceReadOnly.BackColor = BackColor;
            
            // OnShown sets this back to 1.0 once sizing and list filling are done.
            Opacity = 0.0;
        }
        
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            isLoaded = true;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (!isLoaded)
            {
                return;
            }

            SetControlMinSizes();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            simpleButtonOK.Focus();

            // Caps both buttons at the larger of their two preferred widths, keeping the height
            // limit each already has.
            var maxButtonWidth = System.Math.Max(simpleButtonOK.PreferredSize.Width, simpleButtonCancel.PreferredSize.Width);
            simpleButtonOK.MaximumSize = new Size(maxButtonWidth, simpleButtonOK.MaximumSize.Height);
            simpleButtonCancel.MaximumSize = new Size(maxButtonWidth, simpleButtonCancel.MaximumSize.Height);

            SetDialogMinWidth();
            SetDialogMinHeight();

            // Rows are added in availableEcus order, which keeps SelectedIndex aligned with the
            // controller list.
            ipeListBoxAvailableEcus.Items.Clear();
            foreach (var ar in availableEcus)
            {
                ipeListBoxAvailableEcus.Items.Add(ar.ShortName);
            }
            ipeListBoxAvailableEcus.SelectedIndex = 0;

            Opacity = 1.0;
        }

        private void SetControlMinSizes()
        {
            // Wraps the memo text to the layout width minus padding, with 2048 as the height
            // bound. Setting both min and max height pins the memo, so a 30-pixel measurement with
            // 4 pixels of vertical padding gives a fixed height of 34.
            var textWidth = ipeLayout1.Size.Width - ipeMemoEdit1.Padding.Horizontal;
            Size windowSize = new Size(textWidth, 2048);
            var memoSize = TextRenderer.MeasureText(ipeMemoEdit1.Text, Appearance.Font, windowSize, TextFormatFlags.WordBreak);
            ipeMemoEdit1.MinimumSize = new Size(ipeMemoEdit1.MinimumSize.Width, memoSize.Height + ipeMemoEdit1.Padding.Vertical);
            ipeMemoEdit1.MaximumSize = new Size(ipeMemoEdit1.MaximumSize.Width, memoSize.Height + ipeMemoEdit1.Padding.Vertical);
            layoutControlItem1.MaxSize = new Size(layoutControlItem1.MaxSize.Width, ipeMemoEdit1.MinimumSize.Height + layoutControlItem1.Padding.Height);
        }

        private void SetDialogMinWidth()
        {
            var minWidth = 0;
            minWidth = layoutControlItem1.MinSize.Width +
                layoutControlItem2.MinSize.Width +
                layoutControlItemButtonCancel.MinSize.Width +
                (Size.Width - ClientSize.Width) + Padding.Horizontal;
            minWidth = System.Math.Max(minWidth, MinimumSize.Width);

            // Font size relative to 8.25pt, never below 1. For example, an 11pt font gives about
            // 1.333, so a 300-pixel minimum width becomes 400.
            float scaleRadio = System.Math.Max(1.0f, Font.Size / 8.25f);
            minWidth = System.Math.Max(minWidth, (int)System.Math.Round(MinimumSize.Width * scaleRadio));

            MinimumSize = new Size(minWidth, MinimumSize.Height);
        }

        private void SetDialogMinHeight()
        {
            // Adds up the stacked items' heights, the window frame (outer height minus client
            // height), the form padding and the OK button's preferred height.
            var minHeight = layoutControlItem1.MinSize.Height +
                layoutControlItem2.MinSize.Height +
                layoutControlItemButtonCancel.MinSize.Height +
                (Size.Height - ClientSize.Height) +
                Padding.Vertical +
                simpleButtonOK.PreferredSize.Height;

            MinimumSize = new Size(MinimumSize.Width, minHeight);
        }

        public List<ArFlexRayCommunicationController> AvailableControllers => availableEcus;

        /// <summary>
        /// With no selection the index is -1, and the List indexer then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public ArFlexRayCommunicationController SelectedController => availableEcus[ipeListBoxAvailableEcus.SelectedIndex];

        private void ipeListBoxAvailableEcus_DoubleClick(object sender, System.EventArgs e)
        {
            if (ipeListBoxAvailableEcus.SelectedIndex >= 0)
                DialogResult = DialogResult.OK;
        }

        private void FormFlexRayControllerSelection_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Catches OK closes from the OK button, the Enter key or the double-click handler that
            // have no row selected, warns, and cancels the close.
            if (this.DialogResult == DialogResult.OK && ipeListBoxAvailableEcus.SelectedIndex < 0)
            {
                IPEMessageBox.Show(
                    Import.Dialog.Properties.Resources.MESSAGE_SELECT_CONTROLLER, "",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }
    }
}
