namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's read-only display of a value with its unit.
    /// </summary>
    public class IPEValueUnitLabel : IPEValueUnitEdit
    {
        public IPEValueUnitLabel()
        {
            ReadOnly = true;
            TabStop = false;
        }

        /// <summary>Whether the unit's display variants (e.g. mV for small volts) may be used.</summary>
        public bool AllowDisplayVariants { get; set; }
    }
}
