using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's radio group with item tool tips.
    /// </summary>
    public class IPERadioGroup : RadioGroup
    {
        /// <summary>
        /// Asks the owner for the tool tip of the item under the mouse.
        /// </summary>
        public delegate void ItemToolTipEventHandler(object sender, ref RadioGroupItemToolTipEventArgs e);

        /// <summary>
        /// Occurs when the tool tip controller asks for the tool tip of an item.
        /// </summary>
        public event ItemToolTipEventHandler ItemToolTip;

        /// <summary>
        /// The radio buttons.
        /// </summary>
        public DevExpress.XtraEditors.Controls.RadioGroupItemCollection Items
        {
            get { return Properties.Items; }
        }

        /// <summary>
        /// Raises <see cref="ItemToolTip"/>; the handler fills in the tool tip text.
        /// </summary>
        public void OnItemToolTipRequested(object sender, ref RadioGroupItemToolTipEventArgs e)
        {
            ItemToolTip?.Invoke(sender, ref e);
        }
    }
}
