/*
 * Extends the grid's per-column filter options for one column so that users cannot change the
 * filter mode unless this is turned back on.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using System.ComponentModel;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Demand-driven grid option-column.
    /// </summary>
    public class IPEOptionsColumnFilter : OptionsColumnFilter
    {
        /// <summary>
        /// Demand-driven grid option-column constructor.
        /// </summary>
        public IPEOptionsColumnFilter(GridColumn column)
            :base(column)
        {
            AllowFilterModeChanging = DefaultBoolean.False;
        }

        /// <summary>
        /// Matches the constructor's assignment, so the designer treats False as the default and
        /// serializes only other values.
        /// </summary>
        [DefaultValue(DefaultBoolean.False)]
        public override DefaultBoolean AllowFilterModeChanging { get => base.AllowFilterModeChanging; set => base.AllowFilterModeChanging = value; }
    }
}
