namespace CALVETIX.Visual.Controls
{
    using System.ComponentModel;
    using DevExpress.XtraVerticalGrid;
    using DevExpress.XtraVerticalGrid.Rows;

    /// <summary>
    /// CALVETIX extension of vertical data grid find options.
    /// </summary>
    public class IPEVGridOptionsFind : VGridOptionsFind
    {
        /// <summary>
        /// Customize certain defaults provided by VGridOptionsFind
        /// </summary>
        public IPEVGridOptionsFind()
        {
            // Hides the find panel for every new instance; the DefaultValue attribute below must
            // stay equal to this value.
            this.Visibility = FindPanelVisibility.Never;
        }

        /// <summary>
        /// Overridden to declare default value correctly in attribute (VGridOptionsFind is buggy)
        /// </summary>
        [DefaultValue(FindPanelVisibility.Never)]
        public override FindPanelVisibility Visibility
        {
            // Only redeclared so that the designer treats Never as the default and does not
            // serialize it.
            get
            {
                return base.Visibility;
            }

            set
            {
                base.Visibility = value;
            }
        }
    }
}
