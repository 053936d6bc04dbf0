/*
 * A custom XtraReports table and its designer, which pass settings down to the table's rows and
 * keep the table inside its parent. Setting alignment or the selectable flag also updates the
 * child rows, and UpdateFieldCommands is forwarded to each IPEReportTableRowControl row. The
 * designer repeats the cell designer's selection blocking, band redirection and move rule. It also
 * has a helper that fills an empty, sited table with a grid of custom rows and cells of equal
 * weight.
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
    #region IPEReportTableControl

    [XRDesignerAttribute("CALVETIX.Visual.Controls.IPEReportTableControlDesigner,CALVETIX.Visual.Controls")]
    public class IPEReportTableControl : XRTable, IReportBaseControl, IFieldCommandUpdater
    {

        #region Initialize Component

        public IPEReportTableControl()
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
        /// Besides the table's own value, every direct child control (the rows) is given the same
        /// alignment, so setting it on the table overrides any per-row alignment.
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
                // foreach row
                foreach (XRControl row in this.Controls)
                {
                    row.TextAlignment = value;
                }
            }
        }

        void SetDefaultProperties()
        {
            this.Text = string.Empty;
            // All four sides are bordered, drawn solid black.
            this.Borders = ((DevExpress.XtraPrinting.BorderSide)(((DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom) | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top)));
            this.BorderColor = Color.Black;
            this.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
        }

        public String TextBuffer { get; set; }

        /// <summary>
        /// Only rows of type IPEReportTableRowControl are updated; plain XRTableRow rows are
        /// skipped.
        /// </summary>
        public void UpdateFieldCommands(bool showFieldCommandContent, bool isTextEdited)
        {
            foreach (XRTableRow row in Rows)
            {
                if ((row as IPEReportTableRowControl) != null)
                {
                    (row as IPEReportTableRowControl).UpdateFieldCommands(showFieldCommandContent, isTextEdited);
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

        #endregion Properties

        #region Overriden Methods

        /// <summary>
        /// Like the cell, but when the parent belongs to a report it also clamps against the
        /// parent's right edge. For RightF 500, x 420, width 100: a pure move sets x to 400, and a
        /// width change sets width to 80, with no one-unit margin unlike the height case.
        /// </summary>
        protected override void SetBounds(float x, float y, float width, float height, BoundsSpecified specified)
        {
            if (!this.IsDeserializing && Parent != null)
            {
                if (Parent.Report != null)
                {
                    if (x + width > this.Parent.RightF)
                    {

                        if (specified == BoundsSpecified.Location)
                            x = (float)(this.Parent.RightF - width);
                        if ((specified & BoundsSpecified.Width) == BoundsSpecified.Width)
                            width = (float)(this.Parent.RightF - x);
                    }
                }
                if (y + height > this.Parent.BottomF)
                {

                    if (specified == BoundsSpecified.Location)
                        y = (float)(this.Parent.BottomF - height);
                    if ((specified & BoundsSpecified.Height) == BoundsSpecified.Height)
                        height = (float)(this.Parent.BottomF - y - 1);
                }
            }
            base.SetBounds(x, y, width, height, specified);
        }

        public override Boolean CanHaveChildren
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The setter also pushes the flag to each IPEReportTableRowControl row; other rows keep
        /// their own setting.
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
                isSelectable = value;
                foreach (XRTableRow row in Rows)
                {
                    if (!(row as IPEReportTableRowControl != null))
                        continue;
                    (row as IPEReportTableRowControl).IsSelectable = isSelectable;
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

    #endregion IPEReportTableControl

    #region IPEReportTableControlDesigner

    class IPEReportTableControlDesigner : XRTableDesigner
	{
		public IPEReportTableControlDesigner()
			: base()
		{
		}

        private bool IsSelectable
        {
            get
            {
                return !(XRControl is IPEReportTableControl) || (XRControl as IPEReportTableControl).IsSelectable;
            }
        }

        public override void SelectComponent()
        {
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
		/// Returns without changes when there is no table, the component has no container, or the
		/// table already has rows. Otherwise it builds a grid of defaultRowCount by
		/// defaultColumnCount; each part is added to the site's container before joining the table.
		/// For 2 rows and 4 columns, each cell gets weight 0.25 and each row 0.5. A column count of
		/// 0 yields empty rows, and 1d / columnCount is then never evaluated.
		/// </summary>
		private void InitializeComponent(System.ComponentModel.IComponent component, int defaultRowCount, int defaultColumnCount)
		{
			if (Table == null)
                return;

			if (component.Site.Container == null)
				return;

			int rowCount = Table.Rows.Count;
			if (rowCount > 0)
				return;

			// Create the specified number of rows and columns within the parent.
            int columnCount = defaultColumnCount;
            rowCount = defaultRowCount;
			Table.Controls.Clear();
			Table.Rows.Clear();

            for (int i = 0; i < rowCount; i++)
                {
                IPEReportTableRowControl row = new IPEReportTableRowControl();
                component.Site.Container.Add(row);
                row.Cells.Clear();
                for (int j = 0; j < columnCount; j++)
                    {
                    IPEReportTableCellControl cell = new IPEReportTableCellControl();
                    component.Site.Container.Add(cell);
                    cell.Weight = 1d / columnCount;
                    row.Cells.Add(cell);
                }
                row.Weight = 1d / rowCount;
                Table.Rows.Add(row);
			}
		}

        /// <summary>
        /// Same rule as the cell designer: a selection containing an unselectable
        /// IReportBaseControl is replaced by the primary selection's band.
        /// </summary>
        protected override void OnSelectionChanged(object sender, EventArgs e)
        {
            base.OnSelectionChanged(sender, e);
            XRSelectionService selectionService = sender as XRSelectionService;
            if (selectionService == null)
                return;
            ICollection selectedComponents = selectionService.GetSelectedComponents();
            XRControl xrParent=null;
            foreach (object component in selectedComponents)
            {
                if (component is IReportBaseControl && !(component as IReportBaseControl).IsSelectable)
                {
                    xrParent = (XRControl)selectionService.PrimarySelection;
                    break;
                }
            }
            if (xrParent == null)
                return;
            var c=new List<Object>(){xrParent.Band};
            selectionService.SetSelectedComponents(c);
        }
        
        protected override void RegisterActionLists(DesignerActionListCollection list)
        {
        }

		/// <summary>
		/// A move onto a parent shorter than the table is ignored entirely; otherwise the table is
		/// reparented before the base move.
		/// </summary>
		public override void MoveControl(XRControl parent, RectangleF screenRect)
		{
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

    #endregion IPEReportTableControlDesigner
}
