using System.Drawing;
using System.Linq;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using CALVETIX.Shared.Types;
using DevExpress.Skins;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Custom GridPainter for
    /// IPE user controls.
    /// </summary>
    public class IPEGridPainter : GridPainter
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="view"></param>
        public IPEGridPainter(GridView view)
            : base(view)
        {
        }

        /// <summary>
        /// Called if a cell will drawn.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="cell"></param>
        protected override void DrawRowCell(GridViewDrawArgs e,
            GridCellInfo cell)
        {
            // The base painter draws the cell first, so the gradient is painted on top of the
            // normal cell background and border.
            base.DrawRowCell(e, cell);
            
            // Only cells edited by the colour-range repository item get the gradient; every other
            // editor keeps the default drawing.
            if (cell.Editor is IPERepositoryItemColorRangeEdit == false)
                return;

            // Draw color range (from begin to end)
            // inside row cell
            Rectangle bounds = cell.Bounds;
            // The cast holds because the colour-range editor is handled as a text editor here;
            // another view-info type would throw.
            TextEditViewInfo viewInfo = 
                (TextEditViewInfo)cell.ViewInfo;

            Rectangle maskBox = viewInfo.MaskBoxRect;
            // Centres the mask box vertically; for example a 20 px view with a 15 px mask box
            // gives (20 - 15 + 1) / 2 = 3 px.
            int buffer = (viewInfo.Bounds.Height -
                maskBox.Height + 1) / 2;

            // The same vertical buffer plus one pixel for the cell border is used as the
            // horizontal inset.
            int x = bounds.X + 1 + buffer;
            int y = bounds.Y + 1 + buffer;

            bounds = new Rectangle(x, y,
                maskBox.Width, maskBox.Height);

            // A cell value that is not an IColorRanges arrives here as null and is passed on to
            // DrawGradient unchanged.
            IColorRanges value = cell.CellValue
                as IColorRanges;

            IPEColorRangeHelper.DrawGradient(e.Cache.Paint,
                e.Graphics, value, bounds);
        }       
    }
}
