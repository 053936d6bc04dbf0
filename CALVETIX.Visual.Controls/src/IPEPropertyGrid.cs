using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The program's property grid with row tool tips.
    /// </summary>
    public class IPEPropertyGrid : PropertyGridControl
    {
        /// <summary>
        /// Asks the owner for the tool tip of the item under the mouse.
        /// </summary>
        public delegate void ItemToolTipEventHandler(object sender, ref PropertyGridItemToolTipEventArgs e);

        /// <summary>
        /// Occurs when the tool tip controller asks for the tool tip of an item.
        /// </summary>
        public event ItemToolTipEventHandler ItemToolTip;

        /// <summary>
        /// Raises <see cref="ItemToolTip"/>; the handler fills in the tool tip text.
        /// </summary>
        public void OnItemToolTipRequested(object sender, ref PropertyGridItemToolTipEventArgs e)
        {
            ItemToolTip?.Invoke(sender, ref e);
        }

        /// <summary>
        /// The property grid uses the program's behaviour and view options.
        /// </summary>
        protected override VGridOptionsBehavior CreateOptionsBehavior()
        {
            return new IPEPGridOptionsBehavior();
        }

        protected override VGridOptionsView CreateOptionsView()
        {
            return new IPEPGridOptionsView();
        }

        /// <summary>
        /// Scroll bars, as the property grid names them.
        /// </summary>
        public new PGridScrollVisibility ScrollVisibility
        {
            get { return (PGridScrollVisibility)base.ScrollVisibility; }
            set { base.ScrollVisibility = (ScrollVisibility)value; }
        }
    }
}
