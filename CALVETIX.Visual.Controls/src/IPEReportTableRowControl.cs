/*
 * Acts as the middle level of a designer table, between the table and its cells. Alignment,
 * locking and the swap between placeholder and resolved text arrive from the table and are passed
 * down to the row's cells, with the swap and locking reaching only IPE cells. SetBounds keeps the
 * row inside its parent's right and bottom edges while editing, but not while loading. The
 * designer fixes the row's geometry, hides its smart tags and verbs, ignores selection of a locked
 * row and moves a selection that holds any locked component to a band.
 */
#region Using Directives

using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing;
using System.Collections.Generic;
using DevExpress.XtraReports;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner.Native;
using CALVETIX.Visual.Types;
using CALVETIX.Shared;

#endregion Using Directives

namespace CALVETIX.Visual.Controls
{
    #region IPEReportTableRowControl

    /// <summary>
    /// The designer is found by the assembly-qualified name in this string, so the designer class
    /// below must keep that exact name and assembly.
    /// </summary>
    [XRDesignerAttribute("CALVETIX.Visual.Controls.IPEReportTableRowControlDesigner,CALVETIX.Visual.Controls")]
    public class IPEReportTableRowControl : XRTableRow, IReportBaseControl, IFieldCommandUpdater
    {

        #region Initialize Component

        public IPEReportTableRowControl()
        {
            this.SetDefaultProperties();
        }

        #endregion Initialize Component

        #region Properties

        public TextAlignment Alignment
        {
            get
            {
                return RALVAZAReportLabelControl.ConvertToRalvazaTextAlignment(TextAlignment);
            }

            set
            {
                TextAlignment = RALVAZAReportLabelControl.ConvertToForeignTextAlignment(value);
            }
        }

        /// <summary>
        /// Alignment set on the row is pushed down to each of its cells.
        /// </summary>
        public override DevExpress.XtraPrinting.TextAlignment TextAlignment
        {
            get
            {
                return base.TextAlignment;
            }

            set
            {
                base.TextAlignment = value;
                // foreach cell
                foreach (XRControl row in this.Controls)
                {
                    row.TextAlignment = value;
                }
            }
        }

        void SetDefaultProperties()
        {
            // This goes through the overridden setter, but a new row has no cells yet, so only the
            // row's own alignment is set here.
            this.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.Text = string.Empty;
        }

        /// <summary>
        /// Passes the placeholder/value swap on to each IPE cell.
        /// </summary>
        public void UpdateFieldCommands(bool showFieldCommandContent, bool isTextEdited)
        {
            foreach (XRTableCell cell in Cells)
            {
                // Other cell types are skipped, so in a row with one IPE cell and one plain
                // XRTableCell only the first swaps its text; each IPE cell raises its own updater
                // flag during its swap.
                if ((cell as IPEReportTableCellControl) != null)
                {
                    (cell as IPEReportTableCellControl).UpdateFieldCommands(showFieldCommandContent, isTextEdited);
                }
            }
        }

        bool isFieldCommandUpdaterActive;
        public bool IsFieldCommandUpdaterActive
        {
            get
            {
                return isFieldCommandUpdaterActive;
            }
        }

        public String TextBuffer { get; set; }

        #endregion Properties

        #region Overriden Methods

        /// <summary>
        /// Same clamping as the table: right edge only inside a report, bottom edge always, and a
        /// resize ends one unit above the parent's bottom.
        /// </summary>
        protected override void SetBounds(float x, float y, float width, float height, BoundsSpecified specified)
        {
            if (!this.IsDeserializing && Parent != null)
            {
                // The right edge is clamped only when the parent belongs to a report; otherwise
                // width may run past the parent's right edge.
                if (Parent.Report != null )
                {
                    if (x + width > this.Parent.RightF)
                    {

                        // An exact Location match is needed, so a move that also changes size is
                        // not shifted, only trimmed. With RightF 500, x 420 and width 100, a move
                        // sets x to 400.
                        if (specified == BoundsSpecified.Location)
                            x = (float)(this.Parent.RightF - width);
                        // Unlike the bottom edge, the width ends right at the edge: with RightF
                        // 500 and x 420, width becomes 80.
                        if ((specified & BoundsSpecified.Width) == BoundsSpecified.Width)
                            width = (float)(this.Parent.RightF - x);
                    }
                }
                if (y + height > this.Parent.BottomF)
                {

                    if (specified == BoundsSpecified.Location)
                        y = (float)(this.Parent.BottomF - height);
                    // With BottomF 200, y 150 and height 80, a pure move sets y to 120, while a
                    // height resize sets height to 49.
                    if ((specified & BoundsSpecified.Height) == BoundsSpecified.Height)
                        height = (float)(this.Parent.BottomF - y - 1);
                }
            }
            base.SetBounds(x, y, width, height, specified);
        }

        /// <summary>
        /// Locking a row locks or unlocks each of its IPE cells.
        /// </summary>
        bool isSelectable = true;
        public bool IsSelectable
        {
            get
            {
                return isSelectable;
            }
            set
            {
                // The getter reports only this field, so cells added after this setter runs keep
                // their own setting until it is set again.
                isSelectable = value;

                foreach (XRTableCell cell in Cells)
                {
                    if (!(cell as IPEReportTableCellControl != null))
                        continue;
                    (cell as IPEReportTableCellControl).IsSelectable = isSelectable;
                }
            }
        }

        public override string ControlType
        {
            get
            {
                return RALVAZAReportBaseHelper.TrimText(base.ControlType, ',', "Version");
            }
        }

        public bool HasOwnMouseEvents()
        {
            return false;
        }

        #endregion Overriden Methods
    }

    #endregion IPEReportTableRowControl

    #region IPEReportTableRowControlDesigner

    class IPEReportTableRowControlDesigner : XRTableRowDesigner
    {
        public IPEReportTableRowControlDesigner()
            : base()
        {
        }

        /// <summary>
        /// Rows cannot be moved or resized directly; their geometry follows the table.
        /// </summary>
        public override System.Windows.Forms.Design.SelectionRules GetSelectionRules()
        {
            // Locked stops the row from being dragged or resized in the designer.
            return System.Windows.Forms.Design.SelectionRules.Locked; 
        
        }
        private bool IsSelectable
        {
            get
            {
                // Any control that is not an IPE row counts as selectable here.
                return !(XRControl is IPEReportTableRowControl) || (XRControl as IPEReportTableRowControl).IsSelectable;
            }
        }

        public override void SelectComponent()
        {
            // A locked row ignores the request, so clicking it leaves the selection as it was.
            if (IsSelectable)
                base.SelectComponent();
        }

        protected override DesignerActionListCollection CreateActionLists()
        {
            return new DesignerActionListCollection();
        }

        public override DesignerVerbCollection Verbs
        {
            get { return new DesignerVerbCollection(); }
        }

        /// <summary>
        /// If any selected component is locked, the selection is moved to the primary selection's
        /// band.
        /// </summary>
        protected override void OnSelectionChanged(object sender, EventArgs e)
        {
            base.OnSelectionChanged(sender, e);
            XRSelectionService selectionService = sender as XRSelectionService;
            if (selectionService == null)
                return;
            ICollection selectedComponents = selectionService.GetSelectedComponents();
            XRControl xrParent = null;
            foreach (object component in selectedComponents)
            {
                if (component is IReportBaseControl && !(component as IReportBaseControl).IsSelectable)
                {
                    // The band is taken from the primary selection, not from the locked component
                    // found, so a locked row selected with a label as primary sends selection to
                    // the label's band.
                    xrParent = (XRControl)selectionService.PrimarySelection;
                    break;
                }
            }
            if (xrParent == null)
                return;
            // The whole selection is replaced by that single band.
            var c = new List<Object>() { xrParent.Band };
            selectionService.SetSelectedComponents(c);
        }

        protected override void RegisterActionLists(DesignerActionListCollection list)
        {
        }

        /// <summary>
        /// Refuses moves into a parent shorter than the row and reparents before the base move.
        /// </summary>
        public override void MoveControl(XRControl parent, RectangleF screenRect)
        {
            // Equal heights are allowed: a 30-unit-high row may move into a 30-unit parent but not
            // into a 29-unit one, in which case nothing happens.
            if (parent.HeightF >= XRControl.Size.Height)
            {
                if (XRControl != null && parent != XRControl.Parent)
                {
                    XRControl.Parent = parent;
                }

                base.MoveControl(parent, screenRect);
            }
        }

    }

    #endregion IPEReportTableRowControlDesigner
}
