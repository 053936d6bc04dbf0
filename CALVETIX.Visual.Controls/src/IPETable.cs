using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's table: a grid whose default view is an <see cref="IPETableView"/>.
    /// </summary>
    public class IPETable : GridControl
    {
        /// <summary>
        /// Asks the owner for the tool tip of the item under the mouse.
        /// </summary>
        public delegate void ItemToolTipEventHandler(object sender, ref GridItemToolTipEventArgs e);

        /// <summary>
        /// Occurs when the tool tip controller asks for the tool tip of an item.
        /// </summary>
        public event ItemToolTipEventHandler ItemToolTip;

        /// <summary>
        /// Raises <see cref="ItemToolTip"/>; the handler fills in the tool tip text.
        /// </summary>
        public void OnItemToolTipRequested(object sender, ref GridItemToolTipEventArgs e)
        {
            ItemToolTip?.Invoke(sender, ref e);
        }

        /// <summary>
        /// The default view comes from the table's registration.
        /// </summary>
        protected override BaseView CreateDefaultView()
        {
            return new IPETableInfoRegistrator().CreateView(this);
        }
    }
}
