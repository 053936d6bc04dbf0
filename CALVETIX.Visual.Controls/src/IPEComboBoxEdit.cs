using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using System;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Shared.Types;
using DevExpress.Utils.Drawing;
using CALVETIX.Visual.Types;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;

namespace CALVETIX.Visual.Controls
{
    #region IPEPopupListBoxForm
    public class IPEPopupListBoxForm : PopupListBoxForm
    {
        public IPEPopupListBoxForm(IPEComboBoxEdit ownerEdit)
            : base(ownerEdit)
        {
        }

        protected override PopupListBox CreateListBox()
        {
            return new IPEPopupListBox(this);
        }

        public override void HidePopupForm()
        {
            // An index of -1 clears the tooltip before the popup closes, so no tooltip stays on
            // screen once the list is gone.
            UpdateItemToolTip(-1);
            base.HidePopupForm();
        }

        public void UpdateItemToolTip(Int32 index)
        {
            ((IPEComboBoxEdit)OwnerEdit).UpdateItemToolTip(index);
        }
    }
    #endregion

    #region IPEPopupListBox
    public class IPEPopupListBox : PopupListBox
    {
        public IPEPopupListBox(IPEPopupListBoxForm ownerForm)
            : base(ownerForm)
        {
        }

        /// <summary>
        /// Drawing of the selected item is where the highlighted index becomes known, so the
        /// tooltip is updated from here rather than from a selection event.
        /// </summary>
        protected override bool RaiseCustomDraw(ListBoxDrawItemEventArgs e)
        {
            if (e.State == DrawItemState.Selected)
            {
                // Only while the pointer is inside the list does the highlighted item drive the
                // tooltip, so keyboard moves with the mouse elsewhere raise none.
                if (this.RectangleToScreen(this.Bounds).Contains(Control.MousePosition))
                {
                    ((IPEPopupListBoxForm)OwnerForm).UpdateItemToolTip(e.Index);
                }
            }
            return base.RaiseCustomDraw(e);
        }
    }
    #endregion

    #region ComboBoxEditItemToolTipEventArgs
    /// <summary>
    /// Carries the item index and its tooltip text; the protected constructor leaves creation
    /// without them to derived types.
    /// </summary>
    public class ComboBoxEditItemToolTipEventArgs : ListBoxItemToolTipEventArgs
    {
        protected ComboBoxEditItemToolTipEventArgs() : base() { }
        public ComboBoxEditItemToolTipEventArgs(Int32 index, String toolTipText) : base(index, toolTipText) { }
    }
    #endregion
    #region IPEComboBoxEdit
    /// <summary>
    /// The program's combo box; its popup list reports the item under the mouse for the item tool tips.
    /// </summary>
    public class IPEComboBoxEdit : ComboBoxEdit
    {
        /// <summary>
        /// Width that shows the given number of characters plus the drop-down button and the borders.
        /// </summary>
        public int CalculateMinimumComboBoxWidth(int minVisibleChars)
        {
            return CalculateMinimumComboBoxWidth(new string('M', minVisibleChars));
        }

        /// <summary>
        /// Width that shows the given text plus the drop-down button and the borders.
        /// </summary>
        public int CalculateMinimumComboBoxWidth(string text)
        {
            int textWidth = TextRenderer.MeasureText(text ?? string.Empty, Font).Width;
            return textWidth + SystemInformation.VerticalScrollBarWidth + (Width - ClientSize.Width) + 6;
        }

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
        /// The items to choose from.
        /// </summary>
        public DevExpress.XtraEditors.Controls.ComboBoxItemCollection Items
        {
            get { return Properties.Items; }
        }

        /// <summary>
        /// Completes typed text with a matching item.
        /// </summary>
        public bool AutoComplete
        {
            get { return Properties.AutoComplete; }
            set { Properties.AutoComplete = value; }
        }

        /// <summary>
        /// The popup list is the program's own, so it can report the highlighted item.
        /// </summary>
        protected override PopupBaseForm CreatePopupForm()
        {
            return new IPEPopupListBoxForm(this);
        }

        /// <summary>
        /// Shows the tool tip of the item at <paramref name="index"/> (-1 hides it).
        /// </summary>
        public void UpdateItemToolTip(int index)
        {
            var controller = ToolTipController as IPEToolTipController;
            if (controller == null)
                return;
            var info = new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs(this, null, new DevExpress.Utils.ToolTipControlInfo(index, ToolTip), PointToClient(MousePosition));
            controller.UpdateComboBoxEditBoxToolTip(info);
            if (index < 0)
                controller.HideHint();
        }
    }
    #endregion
}
