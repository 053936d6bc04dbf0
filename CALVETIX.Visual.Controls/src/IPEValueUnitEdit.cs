using System;
using System.ComponentModel;
using System.Globalization;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's editor of a value with a unit: the text shows the value, the unit stands beside it.
    /// When ValueScalesWithUnit is set, a new unit converts the value through the unit tables.
    /// </summary>
    public class IPEValueUnitEdit : IPETextEdit
    {
        private double value;
        private string unit = string.Empty;
        private int digits = -1;
        private string displayFormat = "{0:G}";

        public double Value
        {
            get { return value; }
            set { this.value = value; ShowValue(); }
        }

        public string Unit
        {
            get { return unit; }
            set
            {
                string newUnit = value ?? string.Empty;
                if (ValueScalesWithUnit && unit.Length > 0 && newUnit.Length > 0 && newUnit != unit)
                {
                    double converted = new ValueWithUnit(this.value, unit).ValueAs(newUnit);
                    if (!double.IsNaN(converted))
                        this.value = converted;
                }
                unit = newUnit;
                ShowValue();
            }
        }

        public bool ValueScalesWithUnit { get; set; }
        public int UnitDisplayWidth { get; set; }
        public PhysicalDimensionTypes PhysicalDimension { get; set; }

        /// <summary>Decimal places shown; -1 shows the value in full.</summary>
        public int Digits
        {
            get { return digits; }
            set { digits = value; ShowValue(); }
        }

        public string DisplayFormat
        {
            get { return displayFormat; }
            set { displayFormat = string.IsNullOrEmpty(value) ? "{0:G}" : value; ShowValue(); }
        }

        /// <summary>
        /// Takes the value converted into this editor's unit (or the value's own unit when none is set)
        /// and validates it, so the Validated handlers see the value.
        /// </summary>
        public void SetValueWithUnit(ValueWithUnit valueWithUnit)
        {
            if (unit.Length == 0)
                unit = valueWithUnit.UnitString ?? string.Empty;
            double converted = valueWithUnit.ValueAs(unit);
            Value = double.IsNaN(converted) ? valueWithUnit.Value : converted;
            if (Validate())
                OnValidated(EventArgs.Empty);
        }

        /// <summary>Runs the control's validation; true when no handler cancelled it.</summary>
        public bool Validate()
        {
            CancelEventArgs e = new CancelEventArgs();
            OnValidating(e);
            return !e.Cancel;
        }

        protected virtual void ShowValue()
        {
            string text = digits >= 0 ? value.ToString("F" + digits, CultureInfo.CurrentCulture) : string.Format(CultureInfo.CurrentCulture, displayFormat, value);
            settingText = true;
            try { Text = unit.Length > 0 ? text + " " + unit : text; }
            finally { settingText = false; }
        }

        private bool settingText;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (settingText)
                return;
            string text = Text.Trim();
            if (unit.Length > 0 && text.EndsWith(unit, StringComparison.Ordinal))
                text = text.Substring(0, text.Length - unit.Length).Trim();
            double parsed;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed))
            {
                value = parsed;
                ErrorText = string.Empty;
            }
        }
    }
}
