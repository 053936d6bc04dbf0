namespace CALVETIX.Visual.Controls
{
    using DevExpress.XtraVerticalGrid;

    /// <summary>
    /// CALVETIX Extension of VGridOptionsLayout
    /// </summary>
    public class RalvazaVGridOptionsLayout : VGridOptionsLayout
    {
        /// <summary>
        /// Store row properties, too expensice and not required
        /// </summary>
        public RalvazaVGridOptionsLayout()
        {
            // Row properties are left out of saved layouts unless a caller opts in.
            this.StoreRowProperties = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether row properties will be serialized
        /// </summary>
        public bool StoreRowProperties { get; set; }
    }
}
