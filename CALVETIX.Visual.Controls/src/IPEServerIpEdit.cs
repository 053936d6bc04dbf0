using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// A combo box of server IP numbers; its popup list draws the known servers and reports the item under the mouse for the item tool tips.
    /// </summary>
    public class IPEServerIpEdit : ComboBoxEdit
    {
        /// <summary>
        /// Asks the owner for the tool tip of the item under the mouse.
        /// </summary>
        public delegate void ItemToolTipEventHandler(object sender, ref ComboBoxEditItemToolTipEventArgs e);

        /// <summary>
        /// Occurs when the tool tip controller asks for the tool tip of an item.
        /// </summary>
        public event ItemToolTipEventHandler ItemToolTip;

        /// <summary>
        /// Raises <see cref="ItemToolTip"/>; the handler fills in the tool tip text.
        /// </summary>
        public void OnItemToolTipRequested(object sender, ref ComboBoxEditItemToolTipEventArgs e)
        {
            ItemToolTip?.Invoke(sender, ref e);
        }

        /// <summary>
        /// Colour of the highlighted entries in the popup list.
        /// </summary>
        public Color HighlightForeColor { get; set; } = SystemColors.HotTrack;

        protected override PopupBaseForm CreatePopupForm()
        {
            return new IPEServerIpPopupListBoxForm(this);
        }

        /// <summary>
        /// Shows the tool tip of the item at <paramref name="index"/> (-1 hides it).
        /// </summary>
        public void UpdateItemToolTip(int index)
        {
            var controller = ToolTipController as IPEToolTipController;
            if (controller == null)
                return;
            controller.UpdateServerIpEditBoxToolTip(new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs(this, null, new DevExpress.Utils.ToolTipControlInfo(index, ToolTip), PointToClient(MousePosition)));
        }
    }
}
