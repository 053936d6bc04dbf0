namespace CALVETIX.Visual.Controls
{
    using DevExpress.Utils;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;

    /// <summary>
    /// ralvaza extension of the category row controlling layout serialization
    /// </summary>
    public class RalvazaCategoryRow : CategoryRow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RalvazaCategoryRow"/> class.
        /// </summary>
        public RalvazaCategoryRow()
            : base()
        {
        }

        /// <inheritdoc />
        protected override bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id)
        {
            // VGridOptionsLayout - page layout
            var defOptionsProvider = options as VGridOptionsLayout;
            // Applies to any VGridOptionsLayout, including the Ralvaza subclass, so appearance
            // (id 1) follows StoreAppearance before the Properties rule is checked.
            if (defOptionsProvider != null)
            {
                // restore colors and visual stile - appearance
                if (id == 1)
                {
                    return defOptionsProvider.StoreAppearance;
                }
            }

            // RalvazaVGridOptionsLayout - row last state
            var ralvazaOptionsProvider = options as RalvazaVGridOptionsLayout;
            if (ralvazaOptionsProvider == null)
            {
                // Layout options of any other type keep every property.
                return true;
            }

            // Store properties only if requested
            return propertyName != "Properties" || ralvazaOptionsProvider.StoreRowProperties;
        }
    }
}
