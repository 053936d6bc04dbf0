using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's checked list box with item tool tips.
    /// </summary>
    public class IPECheckedListBox : CheckedListBoxControl
    {
        /// <summary>
        /// Asks the owner for the tool tip of the item under the mouse.
        /// </summary>
        public delegate void ItemToolTipEventHandler(object sender, ref CheckedListBoxItemToolTipEventArgs e);

        /// <summary>
        /// Occurs when the tool tip controller asks for the tool tip of an item.
        /// </summary>
        public event ItemToolTipEventHandler ItemToolTip;

        /// <summary>
        /// Raises <see cref="ItemToolTip"/>; the handler fills in the tool tip text.
        /// </summary>
        public void OnItemToolTipRequested(object sender, ref CheckedListBoxItemToolTipEventArgs e)
        {
            ItemToolTip?.Invoke(sender, ref e);
        }

        /// <summary>
        /// The tool tip shown when no item gives its own.
        /// </summary>
        public string ToolTip { get; set; } = string.Empty;
    }
}
