/*
 * Adjusts two layout measurements of the custom grid view. When a column asks for it, best-fit
 * width is measured without the caption. Row heights are capped by the view's RowAutoHeightMax
 * option.
 */
using System.Drawing;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace CALVETIX.Visual.Controls
{
    public class RALVAZAGridViewInfo : GridViewInfo
    {
        public RALVAZAGridViewInfo(IPEGridView view)
            : base(view)
        {
        }

        public override int CalcColumnBestWidth(GridColumn column)
        {
            IPEGridColumn ralvazaColumn = column as IPEGridColumn;
            if (ralvazaColumn == null || !ralvazaColumn.IgnoreCaptionOnBestFit)
            {
                return base.CalcColumnBestWidth(column);
            }

            // The caption is saved so the finally block can put it back, even if the base
            // measurement throws.
            string captionButfore = column.Caption;

            try
            {
                // A single-space caption makes the width depend on cell contents rather than the
                // caption text.
                column.Caption = " ";
                return base.CalcColumnBestWidth(column);
            }
            finally
            {
                column.Caption = captionButfore;
            }
        }

        public override int CalcRowHeight(Graphics graphics, int rowHandle, int rowVisibleIndex, int min, int level, bool useCache, GridColumnsInfo columns)
        {
            int height = base.CalcRowHeight(graphics, rowHandle, rowVisibleIndex, min, level, useCache, columns);
            int maxHeight = ((IPEGridView)this.View).OptionsView.RowAutoHeightMax;
            // Example: with min 20, a max of 60 and a base height of 90, the height becomes 60. A
            // max below min, such as 0, disables the cap, and the base height is returned
            // unchanged.
            if (maxHeight >= min && height > maxHeight)
            {
                height = maxHeight;
            }

            return height;
        }
    }
}
