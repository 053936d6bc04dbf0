using System;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Popup;
using CALVETIX.Visual.Controls.Properties;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Column filter popup of the tree list which additionally allows to filter a column by the values of a csv file.
    /// </summary>
    public class IpeTreeListColumnFilterPopup : TreeListColumnFilterPopup
    {
        /// <summary>
        /// Initializes a new instance of the IpeTreeListColumnFilterPopup class with the specified parameters.
        /// </summary>
        /// <param name="treeList">The TreeList for which this popup window is designed. This parameter is available via the TreeListColumnFilterPopup.TreeList property.</param>
        /// <param name="column">The TreeListColumn instance representing the column for which this popup window is designed. This parameter is available via the TreeListColumnFilterPopup.Column property.</param>
        public IpeTreeListColumnFilterPopup(TreeList treeList, TreeListColumn column) : base(treeList, column)
        {
        }

        /// <summary>
        /// Only a CSV-select item is handled here; regular values and filter infos pass through to
        /// the base handler in the finally block, which always runs.
        /// </summary>
        protected override void OnPopupActivatorCloseUpCore(CloseUpEventArgs e)
        {
            if (!e.AcceptValue || e.CloseMode == PopupCloseMode.Cancel) { return; }

            try {
                if (e.Value is TreeListFilterInfo) { return; }
                var v = e.Value as FilterItem;

                if (v == null) {
                    e.AcceptValue = false;
                    return;
                }

                if (v.Value != null) { return; }

                // A value-less item is treated as a CSV request only when its text matches the
                // CSV-select resource; other value-less items fall through unchanged.
                if (!v.DisplayText.Equals(Resources.GRIDVIEW_CSV_FILTER_SELECT)) { return; }

                // The item itself is rejected so the base handler does not apply it; the filter is
                // set through ActiveFilterString instead.
                e.AcceptValue = false;
                var treeList = TreeList;
                var criteriaString = CsvFilterHelper.GetCsvFilterString(treeList, ((IPETreeList)treeList).currentTreeSkin, Column.FieldName, string.Empty);
                if (string.IsNullOrEmpty(criteriaString)) { return; }

                var activeFilter = string.Empty;
                // Rebuilds the whole filter in column order, replacing this column's old criteria
                // with the CSV criteria and keeping every other column's criteria, joined by And.
                foreach (TreeListColumn col in TreeList.Columns) {
                    if (col.Equals(Column)) {
                        if (!string.IsNullOrEmpty(activeFilter)) { activeFilter = activeFilter + " " + GroupOperatorType.And.ToString() + " "; }

                        // The CSV string is a chain of Or terms, so it is bracketed to keep And
                        // from binding tighter than its parts.
                        activeFilter = activeFilter + "(" + criteriaString + ")";
                    }
                    else {
                        if (col.FilterInfo == null || ReferenceEquals(col.FilterInfo.FilterCriteria, null)) { continue; }

                        var tmpCriteriaString = $"{col.FilterInfo.FilterCriteria}";
                        if (string.IsNullOrEmpty(tmpCriteriaString)) { continue; }

                        if (!string.IsNullOrEmpty(activeFilter)) { activeFilter = activeFilter + " " + GroupOperatorType.And + " "; }

                        // Group criteria of other columns are bracketed for the same reason;
                        // single operators need no brackets.
                        if (col.FilterInfo.FilterCriteria is GroupOperator) { activeFilter = activeFilter + "(" + tmpCriteriaString + ")"; }
                        else { activeFilter += tmpCriteriaString; }
                    }
                }

                TreeList.ActiveFilterString = activeFilter;
            }
            finally {
                base.OnPopupActivatorCloseUpCore(e);
            }
        }
    }
}
