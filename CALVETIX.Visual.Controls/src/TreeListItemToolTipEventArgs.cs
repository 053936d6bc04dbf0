/*
 * Event data pairing a TreeList hit location with tooltip text. A handler reads HitInfo and may
 * replace ToolTip through its setter.
 */
using System;
using DevExpress.XtraTreeList;

namespace CALVETIX.Visual.Controls
{
    public class TreeListItemToolTipEventArgs : System.EventArgs
    {
        public TreeListItemToolTipEventArgs( TreeListHitInfo hitInfo, string toolTipText )
        {
            treeListHitInfo = hitInfo;
            text = toolTipText;
        }

        /// <summary>
        /// Derived classes can use this constructor, which leaves treeListHitInfo null and text
        /// empty.
        /// </summary>
        protected TreeListItemToolTipEventArgs()
        { }

        protected DevExpress.XtraTreeList.TreeListHitInfo treeListHitInfo;
        protected string text = string.Empty;

        public DevExpress.XtraTreeList.TreeListHitInfo HitInfo
        {
            get { return treeListHitInfo; }
        }

        public string ToolTip
        {
            get { return text; }
            set { text = value; }
        }
    }
}
