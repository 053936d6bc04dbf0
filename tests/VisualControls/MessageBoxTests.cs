/*
 * Tests RALVAZAExtendedMessageBox. Buttons are found through Ui.All, filtered to the visible ones,
 * and matched by caption with the mnemonic "&" removed. One test shows the box through
 * Ui.ShowDialog and clicks "No". The other calls IPEMessageBox.Show, which blocks, so a timer
 * finds the visible box in Application.OpenForms and clicks "Retry".
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;
using Xunit;

namespace CALVETIX.Tests.VisualControls
{
    [Collection("WinForms")]
    public class MessageBoxTests
    {
        /// <summary>The captions of the visible buttons, without their mnemonic marks.</summary>
        private static string[] VisibleButtons(Form box)
        {
            // Sorting the captions makes the assertion independent of the buttons' layout order.
            return Ui.All<IPEButton>(box).Where(b => b.Visible).Select(b => b.Text.Replace("&", "")).OrderBy(t => t).ToArray();
        }

        private static void Click(Form box, string caption)
        {
            // First throws if no visible button has that caption, which fails the test.
            Ui.All<IPEButton>(box).First(b => b.Visible && b.Text.Replace("&", "") == caption).PerformClick();
        }

        [Fact]
        public void ExtendedMessageBoxReturnsChosenButton()
        {
            using (var box = new RALVAZAExtendedMessageBox(null, "Save the changes?", "Project", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, false))
            {
                string[] shown = null;
                var result = Ui.ShowDialog(box, () =>
                {
                    shown = VisibleButtons(box);
                    Click(box, "No");
                });
                // Only the three YesNoCancel buttons are visible, listed here in sorted order.
                Assert.Equal(new[] { "Cancel", "No", "Yes" }, shown);
                Assert.Equal(DialogResult.No, result);
                // The caption passed to the constructor becomes the form's title.
                Assert.Equal("Project", box.Text);
            }
        }

        [Fact]
        public void MessageBoxShowReturnsChosenButton()
        {
            // IPEMessageBox.Show opens the extended box modally; a timer answers it.
            var answer = new Timer { Interval = 200 };
            string[] shown = null;
            answer.Tick += (s, e) =>
            {
                // Ticks before the box appears return early, so the timer keeps polling until the
                // box is visible.
                var box = Application.OpenForms.OfType<RALVAZAExtendedMessageBox>().FirstOrDefault();
                if (box == null || !box.Visible)
                {
                    return;
                }
                // Stopping before clicking keeps a later tick from clicking again once the box has
                // closed.
                answer.Stop();
                shown = VisibleButtons(box);
                Click(box, "Retry");
            };
            answer.Start();
            DialogResult result;
            try
            {
                result = IPEMessageBox.Show("The device did not answer.", "Acquisition", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
            }
            finally
            {
                answer.Dispose();
            }
            // RetryCancel shows exactly these two buttons.
            Assert.Equal(new[] { "Cancel", "Retry" }, shown);
            Assert.Equal(DialogResult.Retry, result);
        }
    }
}
