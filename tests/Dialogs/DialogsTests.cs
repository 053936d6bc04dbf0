/*
 * Drives three dialogs through the test UI helper: a numeric edit form typed into in hex, a
 * value-with-unit edit that switches units, and a pool-object picker closed by OK.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Shared.Base;
using CALVETIX.Tests.VisualControls;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;
using Xunit;

namespace CALVETIX.Tests.Dialogs
{
    [Collection("WinForms")]
    public class DialogsTests
    {
        /// <summary>
        /// With max 255, "FF" is 255 and is accepted; with max 100 it is out of range, validation
        /// fails and the value stays at its initial 0x1F.
        /// </summary>
        [Theory]
        [InlineData("FF", 255u, 255u, true)]
        [InlineData("FF", 100u, 0x1Fu, false)]
        public void BinDecHexOctFormShowsHexAndTakesValueInRange(string typed, uint max, uint expected, bool valid)
        {
            var data = new BinDecHexOctValueEditFormData { Min = 0, Max = max, Value = 0x1F, SupportsHex = true, RangeErrorMessage = "out of range" };
            using (var form = new BinDecHexOctValueEditForm(data, null))
            {
                string shown = null;
                bool accepted = false;
                uint taken = 0;
                Ui.ShowDialog(form, () =>
                {
                    var edit = Ui.All<IPEBinDecHexOctEdit>(form).Single();
                    shown = edit.Text;
                    edit.Focus();
                    edit.Text = typed;
                    accepted = form.ValidateChildren();
                    taken = data.Value;
                    // Turning validation off for the edit lets Close go through even when the
                    // typed value failed validation.
                    edit.CausesValidation = false;
                    form.Close();
                });
                // The initial value 0x1F shows in hex; upper-casing matches either letter case.
                Assert.Contains("1F", shown.ToUpperInvariant());
                Assert.Equal(expected, taken);
                Assert.Equal(valid, accepted);
            }
        }

        [Fact]
        public void ValueUnitEditConvertsToNewUnit()
        {
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            using (var edit = new IPEValueUnitEdit { ValueScalesWithUnit = true })
            {
                // With scaling on, 2.5 V becomes 2500 mV; with scaling off, switching back to V
                // keeps the number 2500.
                edit.SetValueWithUnit(new ValueWithUnit(2.5, "V"));
                Assert.Equal("V", edit.Unit);
                edit.Unit = "mV";
                Assert.Equal(2500, edit.Value, 6);
                edit.ValueScalesWithUnit = false;
                edit.Unit = "V";
                Assert.Equal(2500, edit.Value, 6);
            }
        }

        [Fact]
        public void SelectPoolObjectReturnsChosenFormula()
        {
            var pool = new[] { new FormulaPoolElement("Sum", "a plus b", "a+b"), new FormulaPoolElement("Mean", "average", "(a+b)/2") };
            using (var dialog = new IPESelectPoolObject())
            {
                dialog.Init(pool);
                var result = Ui.ShowDialog(dialog, () =>
                {
                    // Index 1 selects the second pool element, whose content is "(a+b)/2".
                    Ui.All<ListBox>(dialog).Single().SelectedIndex = 1;
                    Ui.All<IPEButton>(dialog).First(b => b.DialogResult == DialogResult.OK).PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("(a+b)/2", dialog.SelectedObject.Content);
            }
        }
    }
}
