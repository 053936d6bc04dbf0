/*
 * Event data pairing a list item index with tool tip text; the index is read-only to outside
 * callers, while the text can be replaced through ToolTip.
 */
using System;


namespace CALVETIX.Visual.Controls
{
    public class ListBoxItemToolTipEventArgs : EventArgs
    {
        /// <summary>
        /// Stays -1 and text stays empty when a subclass uses the protected constructor.
        /// </summary>
        protected int idx = -1;
        protected string text = string.Empty;

        protected ListBoxItemToolTipEventArgs()
        {
        }

        public ListBoxItemToolTipEventArgs(int index, string toolTipText)
        {
            idx = index;
            text = toolTipText;
        }

        public int Index
        {
            get
            {
                return idx;
            }
        }
        public string ToolTip
        {
            get
            {
                return text;
            }
            // Lets code holding the event args replace the text after construction.
            set
            {
                text = value;
            }
        }
    }
}
