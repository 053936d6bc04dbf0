using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's vertical grid with row tool tips.
    /// </summary>
    public class IPEVGrid : VGridControl
    {
        /// <summary>
        /// Asks the owner for the tool tip of the item under the mouse.
        /// </summary>
        public delegate void ItemToolTipEventHandler(object sender, ref VGridItemToolTipEventArgs e);

        /// <summary>
        /// Occurs when the tool tip controller asks for the tool tip of an item.
        /// </summary>
        public event ItemToolTipEventHandler ItemToolTip;

        /// <summary>
        /// Raises <see cref="ItemToolTip"/>; the handler fills in the tool tip text.
        /// </summary>
        public void OnItemToolTipRequested(object sender, ref VGridItemToolTipEventArgs e)
        {
            ItemToolTip?.Invoke(sender, ref e);
        }
    }
}
