/*
 * Adapts the report library's line control for the custom designer. Direction and Style translate
 * between the library's line settings and the CALVETIX.Visual.Types enums. SetBounds keeps the
 * line inside its parent while it is placed or sized. The designer reads the control's
 * IsSelectable flag: an unselectable line is skipped by SelectComponent, and a selection that
 * still contains one is swapped for a band. The designer also offers no smart-tag actions or
 * verbs, and it ignores drops into a container lower than the line.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner.Native;
using CALVETIX.Visual.Types;
using XRL = DevExpress.XtraReports.UI.LineDirection;

namespace CALVETIX.Visual.Controls
{
	[XRDesigner("CALVETIX.Visual.Controls.RALVAZAReportLineControlDesigner,CALVETIX.Visual.Controls")]
	public class RALVAZAReportLineControl : XRLine, IReportBaseControl
	{
		#region Fields

		private bool isSelectable = true;

		#endregion

		#region Constructors

		public RALVAZAReportLineControl()
		{
		}

		#endregion

		#region Public properties

		public CALVETIX.Visual.Types.LineDirection Direction
		{
			get
			{
				switch (LineDirection)
				{
					case XRL.Horizontal:
						return Types.LineDirection.Horizontal;
					case XRL.Vertical:
						return Types.LineDirection.Vertical;
					case XRL.BackSlant:
						return Types.LineDirection.BackSlant;
					// Reached for the library's Slant value and for any other value it might hold.
					default:
						return Types.LineDirection.Slant;
				}
			}
			set
			{
				// A value outside the four named cases leaves LineDirection as it was.
				switch (value)
				{
					case Types.LineDirection.Horizontal:
						LineDirection = XRL.Horizontal;
						break;
					case Types.LineDirection.Vertical:
						LineDirection = XRL.Vertical;
						break;
					case Types.LineDirection.BackSlant:
						LineDirection = XRL.BackSlant;
						break;
					case Types.LineDirection.Slant:
						LineDirection = XRL.Slant;
						break;
				}
			}
		}

		/// <summary>
		/// The getter returns Solid for any library dash style without a counterpart here, such as
		/// a custom dash, and the setter maps unknown values to Solid, so Style only ever reads
		/// back as one of four values.
		/// </summary>
		public CALVETIX.Visual.Types.DashStyle Style
		{
			get
			{
				switch (LineStyle)
				{
					case System.Drawing.Drawing2D.DashStyle.Dash:
						return Types.DashStyle.Dash;
					case System.Drawing.Drawing2D.DashStyle.DashDot:
						return Types.DashStyle.DashDot;
					case System.Drawing.Drawing2D.DashStyle.Dot:
						return Types.DashStyle.Dot;
					case System.Drawing.Drawing2D.DashStyle.Solid:
						return Types.DashStyle.Solid;
				}

				return Types.DashStyle.Solid;
			}
			set
			{
				switch (value)
				{
					case Types.DashStyle.Dash:
						LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
						break;
					case Types.DashStyle.DashDot:
						LineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
						break;
					case Types.DashStyle.Dot:
						LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
						break;
					case Types.DashStyle.Solid:
						LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						break;

					default:
						LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
						break;
				}
			}
		}

		#endregion

		#region Protected methods

		/// <summary>
		/// Clamps to the parent's right and bottom edges, but not while deserializing, so stored
		/// bounds load unchanged. A pure move (specified exactly Location) shifts the line back
		/// inside, and a request carrying Width or Height shrinks that size instead. For example,
		/// with parent RightF 100, x 90 and width 20, a move gives x 80 and a resize gives width
		/// 10. With BottomF 50, y 40 and height 20, a resize gives height 9, one unit short of the
		/// edge.
		/// </summary>
		protected override void SetBounds(float x, float y, float width, float height, BoundsSpecified specified)
		{
			if (!this.IsDeserializing && this.Parent != null)
			{
				// Only the horizontal clamp needs the parent to belong to a report.
				if (this.Parent.Report != null && x + width > this.Parent.RightF)
				{
					if (specified == BoundsSpecified.Location)
					{
						x = this.Parent.RightF - width;
					}
					if ((specified & BoundsSpecified.Width) == BoundsSpecified.Width)
					{
						width = this.Parent.RightF - x;
					}
				}
				if (y + height > this.Parent.BottomF)
				{
					if (specified == BoundsSpecified.Location)
					{
						y = this.Parent.BottomF - height;
					}
					if ((specified & BoundsSpecified.Height) == BoundsSpecified.Height)
					{
						height = this.Parent.BottomF - y - 1;
					}
				}
			}

			base.SetBounds(x, y, width, height, specified);
		}

		#endregion

		public bool IsSelectable
		{
			get
			{
				return this.isSelectable;
			}
			set
			{
				this.isSelectable = value;
			}
		}

		public override string ControlType
		{
			get
			{
				return RALVAZAReportBaseHelper.TrimText(base.ControlType, ',', "Version");
			}
		}

		/// <summary>
		/// True makes RALVAZAReportMouseTargetService hand this control a cached
		/// RALVAZAReportControlMouseTarget, which passes double-clicks to a RALVAZALayoutBase root
		/// report.
		/// </summary>
		public bool HasOwnMouseEvents()
		{
			return true;
		}
	}

	#region RALVAZAReportLineControlDesigner

	internal class RALVAZAReportLineControlDesigner : XRLineDesigner
	{
		public RALVAZAReportLineControlDesigner()
			: base()
		{
		}

		private bool IsSelectable
		{
			get
			{
				// True for any control that is not this line type, so only this type's flag can
				// block selection.
				return !(this.XRControl is RALVAZAReportLineControl) || (this.XRControl as RALVAZAReportLineControl).IsSelectable;
			}
		}

		public override void SelectComponent()
		{
			if (this.IsSelectable)
			{
				base.SelectComponent();
			}
		}

		#region Designer

		/// <summary>
		/// Together with the empty Verbs and RegisterActionLists, this leaves the line without
		/// smart-tag actions or designer verbs.
		/// </summary>
		protected override System.ComponentModel.Design.DesignerActionListCollection CreateActionLists()
		{
			return new System.ComponentModel.Design.DesignerActionListCollection();
		}

		public override System.ComponentModel.Design.DesignerVerbCollection Verbs
		{
			get
			{
				return new System.ComponentModel.Design.DesignerVerbCollection();
			}
		}

		protected override void RegisterActionLists(System.ComponentModel.Design.DesignerActionListCollection list)
		{
		}
		#endregion

		/// <summary>
		/// If any selected IReportBaseControl is unselectable, the whole selection becomes the band
		/// that holds the primary selection, whichever control that is.
		/// </summary>
		protected override void OnSelectionChanged(object sender, EventArgs e)
		{
			base.OnSelectionChanged(sender, e);

			var selectionService = sender as XRSelectionService;
			if (selectionService == null)
				return;

			var collection = selectionService.GetSelectedComponents();
			XRControl newParentControl = null;
			foreach (object obj in collection)
			{
				if (obj is IReportBaseControl && !((obj as IReportBaseControl).IsSelectable))
				{
					newParentControl = (XRControl)selectionService.PrimarySelection;
					break;
				}
			}
			if (newParentControl == null)
				return;

			var controlsList = new List<object>();
			controlsList.Add(newParentControl.Band);
			selectionService.SetSelectedComponents(controlsList);
		}

		public override void MoveControl(XRControl parent, RectangleF screenRect)
		{
			// A drop into a parent lower than the line is ignored and the line stays put.
			// Otherwise the line is reparented first, so the base move positions it inside the new
			// parent.
			if (parent.HeightF >= this.XRControl.Size.Height)
			{
				if (this.XRControl != null && this.XRControl.Parent != parent)
				{
					this.XRControl.Parent = parent;
				}
				base.MoveControl(parent, screenRect);
			}
		}
	}
	#endregion
}
