/*
 * Supplies DevExpress grids with an IPETableView whenever they ask this registrator to create a
 * view.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;

namespace CALVETIX.Visual.Controls
{
    public class IPETableInfoRegistrator : GridInfoRegistrator
    {
        public override BaseView CreateView(GridControl grid)
        {
            IPETableView iet = new IPETableView();
            // Attaches the new view to the requesting grid before returning it.
            iet.SetGridControl(grid);
            return iet;
        }
    }
}
