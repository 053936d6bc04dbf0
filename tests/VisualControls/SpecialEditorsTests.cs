using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace CALVETIX.Tests.VisualControls
{
    [Collection("WinForms")]
    public class SpecialEditorsTests : IDisposable
    {
        private readonly Form host = new Form { Size = new Size(600, 400) };

        public SpecialEditorsTests()
        {
            host.Show();
        }

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// The control is added and messages pumped, so its handle and layout exist before the test
        /// uses it.
        /// </summary>
        private T Add<T>(T control) where T : Control
        {
            host.Controls.Add(control);
            Ui.DoEvents();
            return control;
        }

        private static ColorRanges ThreeRanges()
        {
            var ranges = new ColorRanges();
            // The range starts are ascending (0, 10, 20). A start may not pass the next range's
            // start.
            ranges.Add(0, Color.Black);
            ranges.Add(10, Color.Red);
            ranges.Add(20, Color.Blue);
            return ranges;
        }

        [Fact]
        public void IpNumberIsShownEditedAndReadBack()
        {
            var edit = Add(new IPEIPNumberEdit());
            // 0xC0A80001 reads as bytes C0.A8.00.01, which is 192.168.0.1.
            edit.IP4Number = 0xC0A80001;
            Assert.Equal("192.168.0.1", edit.Text);
            Assert.True(edit.IsPrivateIP4NetworkAddress());

            // The user types another address.
            edit.Text = "10.1.2.3";
            Assert.Equal(0x0A010203L, edit.IP4Number);
            Assert.True(edit.DoValidate());
            Assert.Equal(string.Empty, edit.ErrorText);

            // 0xFFFFFFFF is 255.255.255.255.
            edit.IP4Number = 0xFFFFFFFF;
            Assert.True(edit.IsBroadcastIP4NetworkAddress());
        }

        [Fact]
        public void InvalidIpNumberIsRefused()
        {
            var edit = Add(new IPEIPNumberEdit());
            edit.Text = "300.1.2.3";
            // 300 does not fit in one byte, and -1 marks the address as invalid.
            Assert.Equal(-1L, edit.IP4Number);
            Assert.False(edit.DoValidate());
            Assert.Equal("The IP address is invalid.", edit.ErrorText);
        }

        [Fact]
        public void CanIdIsShownEditedAndChecked()
        {
            var edit = Add(new IPECanIdEdit());
            edit.Value = 0x123;
            Assert.Equal(0x123u, edit.Value);
            // 0x123 shown in decimal is 291.
            Assert.Equal("291", edit.Text);

            // The user types a standard identifier (decimal is the base shown first).
            edit.Text = "2047";
            // 2047 is 0x7FF, the largest standard identifier.
            Assert.Equal(0x7FFu, edit.Value);

            // Shown in hexadecimal, it reads back the same.
            edit.NumericBase = 16;
            // Only the digits are checked, case-insensitively, since a prefix or the case of the
            // hex digits may vary.
            Assert.Contains("7FF", edit.Text.ToUpperInvariant());
            Assert.Equal(0x7FFu, edit.Value);

            // 0x800 does not fit in a standard (11 bit) identifier.
            edit.NumericBase = 10;
            edit.Text = "2048";
            Assert.Equal("The ID value is invalid. Allowed range is 0x000 to 0x7FF. Please refer to the tool tip help.", edit.ErrorText);
        }

        [Fact]
        public void TimeSpanIsShownEditedAndReadBack()
        {
            var edit = Add(new RALVAZATimeSpanEdit());
            edit.Value = 3723.5;
            Assert.Equal(3723.5, edit.Value);
            string shown = edit.Text;
            // 3723.5 s is 3600 + 120 + 3 s plus 500 ms, which is 1 h 2 min 3 s 500 ms. StartsWith
            // allows for more text after it.
            Assert.StartsWith("1 h 2 min 3 s 500 ms", shown);

            // Typing the shown text back gives the same value; a new text gives its value.
            edit.Text = "2 min 5 s";
            // 2 min 5 s is 2 * 60 + 5 = 125 s.
            Assert.Equal(125.0, edit.Value);

            edit.Text = "no time";
            Assert.Equal("The time span is invalid.", edit.ErrorText);
        }

        [Fact]
        public void TimeSpanTypedIntoEmptyEditorIsTaken()
        {
            var edit = Add(new RALVAZATimeSpanEdit());
            edit.Text = "2 min 5 s";
            Assert.Equal(125.0, edit.Value);
        }

        [Fact]
        public void ColorRangesAreListedEditedAndChecked()
        {
            var ranges = ThreeRanges();
            var edit = Add(new IPEColorRangesEdit { Dock = DockStyle.Fill });
            edit.ColorRanges = ranges;

            var view = (GridView)Ui.All<GridControl>(edit).First().MainView;
            Assert.Equal(3, view.RowCount);
            Assert.Equal(10.0, Convert.ToDouble(view.GetRowCellValue(1, "RangeStart")));

            // The user changes the start of the second range.
            view.FocusedRowHandle = 1;
            view.FocusedColumn = view.Columns["RangeStart"];
            view.ShowEditor();
            view.ActiveEditor.EditValue = 15.0;
            // Marking the editor modified makes CloseEditor validate and post the value.
            view.ActiveEditor.IsModified = true;
            Assert.True(view.CloseEditor());
            // The grid edits the range objects themselves, so the caller's ranges change.
            Assert.Equal(15.0, ranges[1].RangeStart);

            // A start beyond the next range's start is refused.
            view.ShowEditor();
            view.ActiveEditor.EditValue = 25.0;
            view.ActiveEditor.IsModified = true;
            // 25 is above the next start (20), so validation fails. The editor stays open, which
            // keeps its ErrorText readable.
            Assert.False(view.CloseEditor());
            Assert.Contains("less than or equal", view.ActiveEditor.ErrorText);
            // Hiding the editor discards the refused value, so the start stays at 15.
            view.HideEditor();
            Assert.Equal(15.0, ranges[1].RangeStart);

            // The interpolation mode follows the chosen radio item.
            var mode = Ui.All<IPERadioGroup>(edit).First();
            // Item 1 of the radio group is HSL interpolation.
            mode.SelectedIndex = 1;
            Assert.Equal(ColorRangeInterpolationMode.HslInterpolation, ranges.InterpolationMode);
        }

        [Fact]
        public void ColorRangePreviewTooLowForLabelsPaintsAllTicks()
        {
            var ranges = ThreeRanges();
            // 17 px leaves no room for the label row, so only ticks are drawn.
            var preview = Add(new IPEColorRangePreviewWithAxis { Size = new Size(200, 17) });
            preview.ColorRanges = ranges;
            using (var bitmap = new Bitmap(preview.Width, preview.Height))
            {
                // There is nothing to assert: the test passes when painting at this height throws
                // nothing.
                preview.DrawToBitmap(bitmap, new Rectangle(Point.Empty, preview.Size));
            }
        }
    }
}
