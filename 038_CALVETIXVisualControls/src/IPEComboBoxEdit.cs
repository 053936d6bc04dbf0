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
using CALVETIX.Acquisition.Model.Interface;
using CALVETIX.Visual.Types;
using DevExpress.Utils.Frames;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using DevExpress.Utils.Drawing.Helpers;
using DevExpress.Utils.ViewInfo;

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
}
