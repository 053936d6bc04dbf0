/*
 * Tree list view info that skips the base row cell appearance update whenever a cell has no paint
 * appearance, and otherwise leaves it to the base class.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.ViewInfo;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Controls
{
    public class IPETreeListViewInfo : TreeListViewInfo
    {
        public IPETreeListViewInfo(TreeList treeList) : base(treeList)
        {
        }

        public override void UpdateRowCellPaintAppearance(DevExpress.XtraTreeList.ViewInfo.CellInfo cell)
        {
            if (cell.PaintAppearance == null)
                return;

            base.UpdateRowCellPaintAppearance(cell);
        }
    }
}
