/*
 * Decides which context menu the custom grid view shows on a mouse press. A press on a row goes
 * straight to the view's row menu. A press on the column panel, a column header or a grouped
 * column builds the custom column menu. Any other press falls back to the stock GridHandler logic.
 */
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;

namespace CALVETIX.Visual.Controls
{
    public class RALVAZAGridHandler : GridHandler
    {
        public RALVAZAGridHandler(IPEGridView view)
            : base(view)
        {
        }

        protected override void DoCheckShowMenu()
        {
            // Row presses are handled before the current row is updated, so a row menu opens even
            // while the row holds pending edits.
            if (DownPointHitInfo.InRow)
            {
                ((IPEGridView)View).DoShowGridMenu(new PopupMenuShowingEventArgs(GridMenuType.Row, new DevExpress.XtraGrid.Menu.GridViewMenu(View), DownPointHitInfo, true));
                return;
            }

            // If the current row cannot be committed, no column menu or base menu is shown at all.
            if (!View.UpdateCurrentRow()) return;
            if (View.OptionsMenu.EnableColumnMenu)
                if (DownPointHitInfo.InColumnPanel || DownPointHitInfo.InColumn || DownPointHitInfo.InGroupColumn)
                {
                    RALVAZAGridViewColumnMenu menu = new RALVAZAGridViewColumnMenu((IPEGridView)this.View);
                    menu.Init(DownPointHitInfo.Column);
                    ((IPEGridView)View).DoShowGridMenu(menu, DownPointHitInfo);
                    return;
                }

            base.DoCheckShowMenu();
        }
    }
}
