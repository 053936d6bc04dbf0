/*
 * Event data that pairs a grid hit-test result with tool-tip text; the hit info is fixed once
 * built, while the text stays settable so a handler can read the location and replace the text.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;

namespace CALVETIX.Visual.Controls
{
    public class GridItemToolTipEventArgs : EventArgs
    {
        protected GridHitInfo gridHitInfo;
        protected string text = string.Empty;

        /// <summary>
        /// Leaves gridHitInfo null and text empty, for derived classes that fill the protected
        /// fields themselves.
        /// </summary>
        protected GridItemToolTipEventArgs()
        {
        }

        public GridItemToolTipEventArgs(GridHitInfo hitInfo, string toolTipText)
        {
            this.gridHitInfo = hitInfo;
            this.text = toolTipText;
        }

        public GridHitInfo HitInfo
        {
            get { return this.gridHitInfo; }
        }

        public string ToolTip
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
            }
        }
    }
}
