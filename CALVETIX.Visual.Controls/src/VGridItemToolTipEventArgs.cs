namespace CALVETIX.Visual.Controls
{
    using System;
    using DevExpress.XtraVerticalGrid;

    /// <summary>
    /// VGrid Row Tooltip
    /// </summary>
    public class VGridItemToolTipEventArgs : EventArgs
    {
        /// <summary>
        /// Hit info
        /// </summary>
        protected VGridHitInfo vGridHitInfo;

        /// <summary>
        /// Tooltip text
        /// </summary>
        protected string text = string.Empty;

        /// <summary>
        /// Hide empty constructor.
        /// </summary>
        protected VGridItemToolTipEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the VGridItemToolTipEventArgs class with the specified hit information and tool tip text.
        /// </summary>
        public VGridItemToolTipEventArgs(VGridHitInfo hitInfo, string toolTipText)
        {
            // The hit info and text are stored as given, with no null check, so a null tooltip
            // text reaches ToolTip unchanged.
            this.vGridHitInfo = hitInfo;
            this.text = toolTipText;
        }

        /// <summary>
        /// Gets a value specifying the hit point.
        /// </summary>
        public VGridHitInfo HitInfo
        {
            // Read-only, so handlers can change the text but not the row or point it refers to.
            get { return this.vGridHitInfo; }
        }

        /// <summary>
        /// Gets or sets a value specifying the tooltip text.
        /// </summary>
        public string ToolTip
        {
            // Starts as an empty string when the protected constructor is used; handlers may
            // replace it to change the shown tooltip.
            get { return this.text; }
            set { this.text = value; }
        }
    }

}
