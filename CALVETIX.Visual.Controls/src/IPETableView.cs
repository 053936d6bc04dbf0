using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The view of an <see cref="IPETable"/>: a grid view whose row indicators show row captions.
    /// </summary>
    public class IPETableView : IPEGridView
    {
        private IList<string> rowCaptions = new List<string>();

        public IPETableView()
        {
            CustomDrawRowIndicator += IPETableView_CustomDrawRowIndicator;
        }

        /// <summary>
        /// Width the row captions need in the indicator.
        /// </summary>
        public int IndicatorMaxWidth { get; private set; }

        /// <summary>
        /// Sets the captions the row indicators show, one per row.
        /// </summary>
        public void SetRowCaptions(IList<string> captions)
        {
            rowCaptions = captions ?? new List<string>();
            Font font = GridControl != null ? GridControl.Font : Control.DefaultFont;
            int width = 0;
            foreach (string caption in rowCaptions)
                width = Math.Max(width, TextRenderer.MeasureText(caption ?? string.Empty, font).Width + 8);
            IndicatorMaxWidth = Math.Max(IndicatorWidth, width);
            IndicatorWidth = IndicatorMaxWidth;
            LayoutChanged();
        }

        protected override GridColumnCollection CreateColumnCollection()
        {
            return new RALVAZATableColumnCollection(this);
        }

        private void IPETableView_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            if (e.RowHandle >= 0 && e.RowHandle < rowCaptions.Count)
                e.Info.DisplayText = rowCaptions[e.RowHandle];
        }
    }
}
