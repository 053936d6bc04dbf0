using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using System.ComponentModel;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Demand-driven grid-column options.
    /// </summary>
    public class IPEColumnOptions : OptionsColumn
    {
        /// <summary>
        /// Backs SortValuesByPhysicalUnit and stays false until set, which matches the
        /// DefaultValue(false) attribute, so the designer writes the option to code only when it is
        /// true.
        /// </summary>
        bool sortPhysicaly;

        /// <summary>
        /// Demand-driven column options constructor.
        /// </summary>
        public IPEColumnOptions()
        {   
        }

        /// <summary>
        /// Specifies whether column values are sorted by their physical values or as strings with numbers. Only Columns with SortMode set to Custom will be sorted in this special way when SortValuesRecognizingNumbers of the grid view is set to true.
        /// </summary>
        [Description("Specifies whether column values are sorted by their physical values or as strings with numbers. Only Columns with SortMode set to Custom will be sorted in this special way when SortValuesRecognizingNumbers of the grid view is set to true.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public bool SortValuesByPhysicalUnit { get => sortPhysicaly; set => sortPhysicaly = value; }
    }
}
