using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPrinting.Shape;
using DevExpress.XtraPrinting.BrickExporters;
using DevExpress.XtraPrinting.Export;
using System.ComponentModel;
using CALVETIX.Visual.Types;
using LineDirection = CALVETIX.Visual.Types.LineDirection;

namespace CALVETIX.Visual.Controls
{
	/// <summary>
	/// Provides the functionality of a RALVAZAReportArrowControl.
	/// </summary>
	[XRDesigner("CALVETIX.Visual.Controls.RALVAZAReportLineControlDesigner,CALVETIX.Visual.Controls")]
    public class RALVAZAReportArrowControl : XRControl, IReportBaseControl
	{
        #region private member variables

        /// <summary>
        /// Which end gets the cap is fixed at construction; no property exposes it, so it cannot be
        /// changed later.
        /// </summary>
        private ArrowCap arrowCap;
        private DashStyle lineStyle;
        private LineDirection lineDirection = LineDirection.Slant;
        private int lineWidth = 1;
        private bool isSelectable = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the RALVAZAReportArrowControl class.
        /// </summary>
        public RALVAZAReportArrowControl()
        {
            // The parameterless constructor puts the cap at the start point of the line.
            arrowCap = ArrowCap.StartCap;
        }

        /// <summary>
        /// Initializes a new instance of the RALVAZAReportArrowControl class with specified values.
        /// </summary>
        /// <param name="arrowCap">
        /// Contains the style of the arrow cap.
        /// </param>
        public RALVAZAReportArrowControl(ArrowCap arrowCap)
        {
            this.arrowCap = arrowCap;
        }
        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets a value that determines the arrow direction.
        /// </summary>
        [XtraSerializableProperty]
        [DefaultValue(LineDirection.Slant)]
        public LineDirection Direction
        {
            get
            {
                return lineDirection;
            }
            set
            {
                if (lineDirection == value)
                    return;
                lineDirection = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that determines the line style.
        /// </summary>
        [XtraSerializableProperty]
        [DefaultValue(DashStyle.Solid)]
        public DashStyle Style
        {
            get
            {
                return lineStyle;
            }
            set
            {
                if (lineStyle == value)
                    return;
                lineStyle = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that determines the line width. 
        /// </summary>
        [XtraSerializableProperty]
        [DefaultValue(1)]
        public int LineWidth
        {
            get
            {
                return lineWidth;
            }

            set
            {
                if (lineWidth == value)
                    return;

                lineWidth = value;
            }
        }

        #endregion

        /// <summary>
        /// Creates the RALVAZAReportArrowBrick.
        /// </summary>
        /// <param name="childrenBricks"></param>
        /// <returns></returns>
        protected override VisualBrick CreateBrick(VisualBrick[] childrenBricks)
        {
            // The control's ForeColor is passed through so the brick is drawn in the same colour
            // as the control.
            return CreateArrowBrick(lineDirection, lineStyle, lineWidth, ForeColor, arrowCap);
        }

        /// <summary>
        /// Creates the RALVAZAReportArrowBrick.
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="style"></param>
        /// <param name="width"></param>
        /// <param name="foreColor"></param>
        /// <returns></returns>
        protected RALVAZAReportArrowBrick CreateArrowBrick(LineDirection direction, DashStyle style, float width, Color foreColor, ArrowCap cap)
        {
            //INFO: NEEDED TO BLOW UP THE SIZE OF LINE WIDTH ON CELL, BECAUSE OF DRAWING ON GDI PLUS CONTEXT BORDER INSTEAD OF LINE IF SCALING IS ONE
            if (RootReport != null && RootReport.ReportUnit == ReportUnit.TenthsOfAMillimeter)
            {
                // In tenths of a millimetre the width is scaled by 2.54, so LineWidth 1 becomes
                // 2.54 units. A width of one unit would otherwise render as a border rather than a
                // line.
                width *= 2.54f;
            }

            // The brick takes the control's own direction and style fields, not the direction and
            // style arguments; only width, colour and cap come from the parameters.
            return new RALVAZAReportArrowBrick(lineDirection, lineStyle, width, foreColor, cap);
        }

        /// <summary>
        /// Sets the location and size of the reportlinecontrol.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="specified"></param>
        protected override void SetBounds(float x, float y, float width, float height, BoundsSpecified specified)
        {
            // Clamping is skipped while loading a layout so stored bounds are restored unchanged,
            // and also when there is no parent to clamp against.
            if (!IsDeserializing && Parent != null)
            {
                // The right edge is only clamped when the parent belongs to a report, while the
                // bottom edge below is clamped regardless.
                if (Parent.Report != null && (x + width) > Parent.RightF)
                {
                    // A pure move keeps the size and shifts the control back inside the parent.
                    // For example, with RightF 100, width 30 and x 80, x becomes 70.
                    if (specified == BoundsSpecified.Location)
                        x = Parent.RightF - width;

                    // A resize keeps x and shrinks the width to end at the parent's right edge.
                    if ((specified & BoundsSpecified.Width) == BoundsSpecified.Width)
                        width = Parent.RightF - x;
                }

                if ((y + height) > Parent.BottomF)
                {
                    if (specified == BoundsSpecified.Location)
                        y = Parent.BottomF - height;

                    // The height stops one unit short of the parent's bottom. For example, with
                    // BottomF 50 and y 20, height becomes 29.
                    if ((specified & BoundsSpecified.Height) == BoundsSpecified.Height)
                        height = Parent.BottomF - y - 1;
                }
            }
 	        base.SetBounds(x, y, width, height, specified);
        }
        #region implementation of IReportBaseControl

        /// <summary>
        /// Gets a value indicating if the RALVAZAReportArrowControl is selectable in designview.
        /// </summary>
        public bool IsSelectable
        {
            get
            {
                return isSelectable;
            }
            set 
            { 
                isSelectable = value; 
            }
        }

        /// <summary>
        /// Overrides base ControlType property. The ClickRepeater requires the ControlType in this format, to do the deserealization of the control.
        /// </summary>
        public override string ControlType
        {
            get
            {
                // Removes the comma-separated part starting with "Version" from the type name, so
                // the stored name does not depend on the assembly version.
                return RALVAZAReportBaseHelper.TrimText(base.ControlType, ',', "Version");
            }
        }

        /// <summary>
        /// Define if the RALVAZAReportArrowControl proccess click events itself (always true).
        /// </summary>
        /// <returns></returns>
        public bool HasOwnMouseEvents()
        {
            return true;
        }
        #endregion


        #region implementation of reportcc-54.6

        public bool Stretch { get; set; }

        public int Angle { get; set; }

        public ShapeBase Shape { get; set; }

        public int Fillet { get; set; }

        public int ArrowHeight { get; set; }

        public int ArrowWidth { get; set; }

        #endregion
    }
	#region RALVAZAReportArrowControlDesigner

	/// <summary>
	/// The arrow control's attribute names the line control designer, so this designer is only used
	/// where something else selects it.
	/// </summary>
	internal class RALVAZAReportArrowControlDesigner : DevExpress.XtraReports.Design.XRControlDesigner
	{
        #region Constructor

        public RALVAZAReportArrowControlDesigner()
		{
		}

        #endregion

        #region private properties

        private bool IsSelectable
        {
            get 
            { 
                // Controls of any other type always count as selectable; only an arrow control can
                // opt out.
                return !(this.XRControl is RALVAZAReportArrowControl) || 
                      (this.XRControl as RALVAZAReportArrowControl).IsSelectable; 
            }
        }

        #endregion

        #region override methods

        public override void SelectComponent()
        {
            // Ignoring the select request keeps a non-selectable arrow from becoming the designer
            // selection.
            if (this.IsSelectable)
                base.SelectComponent();
        }

        protected override System.ComponentModel.Design.DesignerActionListCollection CreateActionLists()
		{
			// Returns an empty collection so no smart-tag actions are offered for this control.
			return new DesignerActionListCollection();       	
		}

        public override System.ComponentModel.Design.DesignerVerbCollection Verbs
        {
            get 
            {              
                // An empty verb collection hides the base designer's context verbs.
                return new DesignerVerbCollection();
            }
        }

        /// <summary>
        /// Left empty so the base class adds no action lists.
        /// </summary>
        protected override void RegisterActionLists(DesignerActionListCollection list)
        {
        }

        #region DevExpress.XtraReports.UserDesigner.Native.XRSelectionService methods

        /// <summary>
        /// Overrides On Selection changed to set the Band, if not IReportBaseControl is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnSelectionChanged(object sender, EventArgs e)
        {
            base.OnSelectionChanged(sender, e);
            DevExpress.XtraReports.UserDesigner.Native.XRSelectionService selectionService = sender as DevExpress.XtraReports.UserDesigner.Native.XRSelectionService;

            if (selectionService == null) return;

            ICollection sleectedComponents = selectionService.GetSelectedComponents();
            XRControl xrLabelControl = null;

            foreach (object comp in sleectedComponents)
            {
                // One non-selectable report control in the selection is enough to redirect the
                // whole selection.
                if ((comp is IReportBaseControl) && (!(comp as IReportBaseControl).IsSelectable))
                {
                    // The band is taken from the primary selection, which may differ from the
                    // non-selectable component that triggered the redirect.
                    xrLabelControl = (XRControl)selectionService.PrimarySelection;
                    break;
                }
            }

            if (xrLabelControl == null) return;

            List<object> selections = new List<object> { xrLabelControl.Band };

            // The selection is replaced by the band alone, so the user ends up selecting the
            // containing band instead.
            selectionService.SetSelectedComponents(selections);
        }

        #endregion
        #region additional MoveControl method

        /// <summary>
        /// Fixed the binding problem of the label with band.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="screenRect"></param>
        public override void MoveControl(XRControl parent, RectangleF screenRect)
        {
            // A move into a parent lower than the control is ignored entirely, so the control is
            // not reparented into a band it cannot fit in.
            if (parent.HeightF >= this.XRControl.Size.Height)
            {
                // The control is reparented before the base move so the move is computed against
                // the new parent.
                if (this.XRControl != null && parent != XRControl.Parent)
                    this.XRControl.Parent = parent;

                base.MoveControl(parent, screenRect);
            }
        }

        #endregion
        #endregion
    }

	#endregion

	#region RALVAZAReportArrowBrick

	/// <summary>
	/// Routes drawing and export of this brick through ReportingArrowBrickExporter.
	/// </summary>
	[BrickExporterAttribute(typeof(ReportingArrowBrickExporter))]

	public class RALVAZAReportArrowBrick : VisualBrick
	{
        #region private member variables

        private LineDirection lineDirection;
        private DashStyle lineStyle;
        private float lineWidth;
        private Color foreColor;
        private ArrowCap arrowCap;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RALVAZAReportArrowBrick class.
        /// </summary>
        public RALVAZAReportArrowBrick(LineDirection lineDirection, DashStyle lineStyle, float lineWidth, Color foreColor, ArrowCap arrowCap)
		{
            this.lineDirection = lineDirection;
            this.lineWidth = lineWidth;
            this.lineStyle = lineStyle;
            this.foreColor = foreColor;
            this.arrowCap = arrowCap;
		}

        #endregion

        #region public properties

        /// <summary>
        /// Gets the foreground color in use.
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return foreColor;
            }
        }

        /// <summary>
        /// Gets the line direction in use.
        /// </summary>
        public LineDirection LineDirection
        {
            get
            {
                return lineDirection;
            }
        }

        /// <summary>
        /// Gets the dash style in use.
        /// </summary>
        public DashStyle LineStyle
        {
            get
            {
                return lineStyle;
            }
        }

        /// <summary>
        /// Gets the line width in use.
        /// </summary>
        public float LineWidth
        {
            get
            {
                return lineWidth;
            }
        }

        /// <summary>
        /// Gets the arrow cap in use.
        /// </summary>
        public ArrowCap ArrowCap
        {
            get
            {
                return arrowCap;
            }
        }
        #endregion
	}

	#endregion

	#region ReportingArrowBrickExporter

	/// <summary>
	/// Draws the arrow brick as a line with a filled triangular cap. The cap size scales with the
	/// line width.
	/// </summary>
	internal class ReportingArrowBrickExporter : VisualBrickExporter
	{
        #region private member variables

        /// <summary>
        /// The cap is capLength times the line width long. For example, width 2 gives 20 units.
        /// </summary>
        private const float capLength = 10;
        /// <summary>
        /// Each side of the cap is swung 15 degrees off the line's direction.
        /// </summary>
        private const float capAngle = 15;

        #endregion

        #region implemented abstract protected methods

        /// <summary>
        /// Fills the specified HTML table cell with exported brick.
        /// </summary>
        /// <param name="exportProvider"></param>
        protected override void FillHtmlTableCellCore(IHtmlExportProvider exportProvider)
		{
            // HTML export places the arrow as an image, because it has no table-cell text form.
            base.FillHtmlTableCellWithImage(exportProvider);
        }

        /// <summary>
        /// Draws the contents of a brick within a specific rectangle.
        /// </summary>
        /// <param name="gr">
        /// An IGraphics interface that represents drawing surface.
        /// Please take note, that the IGraphics interface does not provide the entire list of the Graphics.Draw*
        /// and Graphics.Fill* methods. If the required method is absent, the original graphic object can be obtained
        /// through the IGraphics.Graphics property.
        /// </param>
        /// <param name="clientRect">
        /// The System.Drawing.RectangleF that specifies the bounds of the brick.
        /// </param>
        protected override void DrawClientContent(IGraphics gr, RectangleF clientRect)
		{
            gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // Filling with a transparent brush leaves the background unchanged.
            gr.FillRectangle(Brushes.Transparent, clientRect);

            // These defaults apply when the brick is not an arrow brick: a solid black horizontal
            // line, width 1, capped at the start.
            DevExpress.XtraReports.UI.LineDirection lineDirection = DevExpress.XtraReports.UI.LineDirection.Horizontal;
            float lineWidth = 1f;
            System.Drawing.Drawing2D.DashStyle dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            Color foreColor = Color.Black;
            ArrowCap arrowCap = ArrowCap.StartCap;

            if (Brick is RALVAZAReportArrowBrick)
            {
                RALVAZAReportArrowBrick brick = Brick as RALVAZAReportArrowBrick;
                lineDirection = GetLineDirection(brick.LineDirection);
                dashStyle = GetDashStyle(brick.LineStyle);
                foreColor = brick.ForeColor;
                lineWidth = brick.LineWidth;
                arrowCap = brick.ArrowCap;
            }

            // The pen keeps the brick width, so a width already scaled by 2.54 stays scaled here.
            Pen pen = new Pen(foreColor, (float)lineWidth) { DashStyle = dashStyle };

            PointF start, end;
            int directionSign = 1;
            switch (lineDirection)
            {
                case DevExpress.XtraReports.UI.LineDirection.Slant:
                    // Points are inset by the line width from the edges so the thick line and its
                    // cap stay inside the rectangle.
                    end = new PointF(clientRect.Right - lineWidth, clientRect.Top + lineWidth);
                    start = new PointF(clientRect.Left + lineWidth, clientRect.Bottom - lineWidth);
                    // On a slant the end lies above the start, so vertical cap offsets are
                    // mirrored by this sign.
                    directionSign = -1;
                    break;
                case DevExpress.XtraReports.UI.LineDirection.BackSlant:
                    start = new PointF(clientRect.Left + lineWidth, clientRect.Top + lineWidth);
                    end = new PointF(clientRect.Right - lineWidth, clientRect.Bottom - lineWidth);
                    break;
                case DevExpress.XtraReports.UI.LineDirection.Vertical:
                    start = new PointF(clientRect.Left + clientRect.Width/2, clientRect.Top + lineWidth);
                    end = new PointF(start.X, clientRect.Bottom - lineWidth);
                    break;
                default:
                    start = new PointF(clientRect.Left + lineWidth, clientRect.Top + clientRect.Height/2);
                    end = new PointF(clientRect.Right - lineWidth, start.Y);
                    break;
            }

            // Uses absolute deltas, giving the line's angle from the horizontal in the range 0 to
            // pi/2. Direction on the vertical axis comes from directionSign.
            double angle = Math.Atan2(Math.Abs(start.Y - end.Y), Math.Abs(start.X - end.X));
            // Together with angle2, these are the two cap wings rotated 15 degrees either side of
            // the line. For a horizontal line angle is 0, so angle1 is 75 degrees and angle2 is
            // -15 degrees.
            double angle1 = Math.PI/2 - angle - Math.PI/180*capAngle;
            double angle2 = angle - Math.PI/180*capAngle;
            float capX, capY;

            System.Drawing.Drawing2D.GraphicsPath graphicsPath = null;

            switch (arrowCap)
            {
                case ArrowCap.StartCap:
                    capX = (float)(start.X + capLength * lineWidth * Math.Sin(angle1));
                    capY = (float)(start.Y + directionSign * capLength * lineWidth * Math.Cos(angle1));
                    PointF p1 = new PointF(capX, capY);
                    capX = (float)(start.X + capLength * lineWidth * Math.Cos(angle2));
                    capY = (float)(start.Y + directionSign * capLength * lineWidth * Math.Sin(angle2));
                    PointF p2 = new PointF(capX, capY);
                    // Type bytes of 1 mark line points, so the three points form an open triangle
                    // that FillPath closes.
                    graphicsPath = new System.Drawing.Drawing2D.GraphicsPath(new[] { p1, start, p2 }, new byte[] { 1, 1, 1 });

                    // The line start moves inward so the stroke ends inside the cap and does not
                    // poke through the tip. The X offset uses 5 and the Y offset uses capLength/2,
                    // which are equal at 5.
                    start = new PointF((float) (start.X + 5*lineWidth*Math.Cos(angle)), (float) (start.Y + directionSign*(capLength / 2)*lineWidth*Math.Sin(angle)));
                    break;
                case ArrowCap.EndCap:
                    capX = (float)(end.X - capLength * lineWidth * Math.Sin(angle1));
                    capY = (float)(end.Y - directionSign * capLength * lineWidth * Math.Cos(angle1));
                    p1 = new PointF(capX, capY);
                    capX = (float)(end.X - capLength * lineWidth * Math.Cos(angle2));
                    capY = (float)(end.Y - directionSign * capLength * lineWidth * Math.Sin(angle2));
                    p2 = new PointF(capX, capY);
                    graphicsPath = new System.Drawing.Drawing2D.GraphicsPath(new[] { p1, end, p2 }, new byte[] { 1, 1, 1 });

                    // Sin(pi/2 - angle) equals Cos(angle), so this mirrors the start-cap
                    // shortening at the end point.
                    end = new PointF((float) (end.X - 5*lineWidth*Math.Sin((Math.PI/2) - angle)), (float) (end.Y - directionSign*(capLength / 2)*lineWidth*Math.Cos((Math.PI/2) - angle)));
                    break;
            }

            // The line is drawn before the cap so the filled cap covers the shortened line end.
            gr.DrawLine(pen, start.X, start.Y, end.X, end.Y);
            if (graphicsPath != null)
            {
                // The cap is filled with the pen's colour so it matches the line.
                gr.FillPath(pen.Brush, graphicsPath);
                graphicsPath.Dispose();
            }
            pen.Dispose();
        }

        #endregion

        #region DrawClientContent helpers

        /// <summary>
        /// Maps the designer's direction onto the drawing switch. Any value not listed, Horizontal
        /// included, draws horizontally.
        /// </summary>
        private static DevExpress.XtraReports.UI.LineDirection GetLineDirection(Types.LineDirection direction)
        {
            switch (direction)
            {
                case Types.LineDirection.Slant:
                    return DevExpress.XtraReports.UI.LineDirection.Slant;
                case Types.LineDirection.BackSlant:
                    return DevExpress.XtraReports.UI.LineDirection.BackSlant;
                case Types.LineDirection.Vertical:
                    return DevExpress.XtraReports.UI.LineDirection.Vertical;
                default:
                    return DevExpress.XtraReports.UI.LineDirection.Horizontal;
            }
        }

        /// <summary>
        /// Unknown styles fall back to a solid line.
        /// </summary>
        private static System.Drawing.Drawing2D.DashStyle GetDashStyle(DashStyle dashStyle)
        {
            switch (dashStyle)
            {
                case DashStyle.Dash:
                    return System.Drawing.Drawing2D.DashStyle.Dash;
                case DashStyle.DashDot:
                    return System.Drawing.Drawing2D.DashStyle.DashDot;
                case DashStyle.Dot:
                    return System.Drawing.Drawing2D.DashStyle.Dot;
                case DashStyle.Solid:
                    return System.Drawing.Drawing2D.DashStyle.Solid;
                default:
                    return System.Drawing.Drawing2D.DashStyle.Solid;
            }
        }
        #endregion
    }
	#endregion

	/// <summary>
	/// Shared string helpers used by the report controls.
	/// </summary>
	public static class RALVAZAReportBaseHelper
    {
        /// <summary>
        /// Examines the given string create. Then splits it. Removing, which starts with the removingText parameter. Then return it.
        /// </summary>
        /// <param name="sourceText"></param>
        /// <param name="seperator"></param>
        /// <param name="removingText"></param>
        /// <returns></returns>
        public static string TrimText(string sourceText, char seperator, string removingText)
        {
            string treatedText = sourceText;
            // Each part is trimmed, and kept parts are joined again with the separator and a
            // single space.
            string[] splittedText = treatedText.Split(seperator);
            treatedText = string.Empty;
            int i = -1;

            foreach (string text in splittedText)
            {
                i++;
                string strTrimmed = text.Trim();
                // Matching is case-insensitive and by prefix, so any part starting with the
                // removed text is dropped.
                if (!strTrimmed.StartsWith(removingText, StringComparison.InvariantCultureIgnoreCase))
                {
                    // When the last part is itself removed, the text keeps a trailing separator
                    // and space.
                    treatedText += strTrimmed;
                    // Attach seperator, if not last
                    if ((splittedText.Length - 1) == i)
                    {
                        break;
                    }
                    else
                    {
                        treatedText += seperator + " ";
                    }
                }
            }
            return treatedText;
        }
    }
}
