/*
 * Shows a physical range converted into a unit the user picks from a combo box of compatible
 * units. Setting UnitString stores the range's own unit and fills the combo with units of the same
 * type. ShowRange runs when the form loads and whenever the combo value changes. Each time, it
 * converts Min and Max from the stored unit into the combo's current text. Min and Max are not
 * read until load, so setting them after UnitString still takes effect.
 */
using System;
using System.Windows.Forms;
using CALVETIX.Shared.Base;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Chooses another unit of the same dimension for a physical range (Min..Max in UnitString)
    /// and shows the range in the unit chosen. OK keeps the chosen unit in UnitString.
    /// </summary>
    public class UnitChangeDialog : IPEForm
    {
        private readonly IPEUnitComboBox unitList = new IPEUnitComboBox { Dock = DockStyle.Top };
        private readonly IPELabel rangeLabel = new IPELabel { Dock = DockStyle.Top };
        /// <summary>
        /// The unit Min and Max are expressed in; it stays fixed while the combo changes, so every
        /// conversion starts from it.
        /// </summary>
        private string unitString = string.Empty;

        public UnitChangeDialog()
        {
            var ok = new IPEButton { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new IPEButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(rangeLabel);
            Controls.Add(unitList);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Width = 300;
            Height = 130;
            unitList.EditValueChanged += (s, e) => ShowRange();
        }

        public double Min { get; set; }

        public double Max { get; set; }

        /// <summary>
        /// The unit of Min and Max when set; the unit chosen afterwards.
        /// </summary>
        public string UnitString
        {
            get { return unitList.Text; }
            set
            {
                // A null unit becomes empty text.
                unitString = value ?? string.Empty;
                unitList.Units = UnitConverter.Units(new ValueWithUnit(1, unitString).UnitType);
                unitList.Text = unitString;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowRange();
        }

        private void ShowRange()
        {
            double min = new ValueWithUnit(Min, unitString).ValueAs(UnitString);
            double max = new ValueWithUnit(Max, unitString).ValueAs(UnitString);
            // G6 keeps six significant digits, so 0.001234567 shows as 0.00123457.
            rangeLabel.Text = string.Format("{0:G6} .. {1:G6} {2}", min, max, UnitString);
        }
    }
}
