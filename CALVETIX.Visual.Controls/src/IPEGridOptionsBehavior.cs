using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Behaviour options of an <see cref="IPEGridView"/>.
    /// </summary>
    public class IPEGridOptionsBehavior : GridOptionsBehavior
    {
        /// <summary>
        /// Sorts text by its embedded numbers ("2" before "10") in columns sorted custom.
        /// </summary>
        [DefaultValue(false)]
        public bool SortValuesRecognizingNumbers { get; set; }
    }
}
