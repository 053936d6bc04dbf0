using System;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    /// <summary>Event arguments for events used in conjunction with other controls</summary>
    public class CheckedListBoxItemToolTipEventArgs : ListBoxItemToolTipEventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="CheckedListBoxItemToolTipEventArgs" /> class.</summary>
        protected CheckedListBoxItemToolTipEventArgs() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckedListBoxItemToolTipEventArgs" /> class.
        /// </summary>
        /// <param name="index">Index of the item, for which a tooltip shall be shown</param>
        /// <param name="toolTipText">ToolTip text</param>
        public CheckedListBoxItemToolTipEventArgs(int index, string toolTipText) : base(index, toolTipText) { }
    }
}
