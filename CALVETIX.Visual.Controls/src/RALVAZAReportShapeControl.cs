/*
 * Adapts the report library's shape control as the base for the custom shapes, with
 * RALVAZAReportRectangleControl deriving from it. Bounds are clamped to the parent unless the
 * control is being deserialized. The designer honours IsSelectable, offers no smart-tag actions or
 * verbs, and ignores drops into parents lower than the shape. It names
 * RALVAZAReportShapeControlMouseTarget as its mouse target, and that class adds nothing to the
 * library's control mouse target.
 */
using System;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using System.Windows.Forms;
using DevExpress.XtraReports.UserDesigner.Native;
using System.Drawing;

namespace CALVETIX.Visual.Controls
{
	[XRDesigner("CALVETIX.Visual.Controls.RALVAZAReportShapeControlDesigner,CALVETIX.Visual.Controls")]
	// http://documentation.devexpress.com/#XtraPrinting/DevExpressXtraReportsUIXRShape
	public class RALVAZAReportShapeControl : XRShape, IReportBaseControl
	{
		#region Constructors

		public RALVAZAReportShapeControl()
		{
		}
		#endregion
		#region Methods

		/// <summary>
		/// Empty here, so it has an effect only where a subclass overrides it.
		/// </summary>
		public virtual void ShowConfigurationDialog(object selectedObject)
		{
			
		}
		#endregion

		/// <summary>
		/// Clamps to the parent's right and bottom edges. For example, resizing a shape at y 40 to
		/// height 20 in a parent ending at 50 gives height 9.
		/// </summary>
		protected override void SetBounds(float x, float y, float width, float height, BoundsSpecified specified)
		{
			if (!this.IsDeserializing && this.Parent != null)
			{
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

		#region Fields

		private bool isSelectable = true;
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
		/// True makes RALVAZAReportMouseTargetService create and cache a
		/// RALVAZAReportControlMouseTarget per shape.
		/// </summary>
		public bool HasOwnMouseEvents()
		{
			return true;
		}
	}

	#region RALVAZAReportShapeControlDesigner

	[DevExpress.XtraReports.Design.MouseTargetAttribute(typeof(RALVAZAReportShapeControlMouseTarget))]
	internal class RALVAZAReportShapeControlDesigner : XRShapeDesigner
	{
		public RALVAZAReportShapeControlDesigner()
			: base()
		{
		}

		private bool IsSelectable
		{
			get
			{
				// Any control that is not a RALVAZAReportShapeControl, including none, counts as
				// selectable.
				return !(this.XRControl is RALVAZAReportShapeControl) || (this.XRControl as RALVAZAReportShapeControl).IsSelectable;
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
		/// Together with the empty Verbs and RegisterActionLists, this leaves shapes without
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

		public override void MoveControl(XRControl parent, RectangleF screenRect)
		{
			// Ignores drops into a parent lower than the shape. Otherwise it reparents first, then
			// the base move places the shape.
			if (parent.HeightF >= this.XRControl.Size.Height)
			{
				if (this.XRControl != null && this.XRControl.Parent != parent)
				{
					this.XRControl.Parent = parent;
				}
				base.MoveControl(parent, screenRect);
			}
		}

		/// <summary>
		/// Reports false for every shape this designer handles.
		/// </summary>
		protected internal bool IsRotateable
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Replaces a selection holding any unselectable IReportBaseControl with the band of the
		/// primary selection.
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

			var controlsList = new System.Collections.Generic.List<object>();
			controlsList.Add(newParentControl.Band);
			selectionService.SetSelectedComponents(controlsList);
		}
	}
	#endregion

	#region RALVAZAReportShapeControlMouseTarget

	/// <summary>
	/// Only passes its arguments to ControlMouseTarget, so it behaves exactly like the library's
	/// own target.
	/// </summary>
	class RALVAZAReportShapeControlMouseTarget : DevExpress.XtraReports.Design.MouseTargets.ControlMouseTarget
	{
		public RALVAZAReportShapeControlMouseTarget(XRControl xrControl, IServiceProvider servProvider)
			: base(xrControl, servProvider)
		{
		}
	}
	#endregion
}
