/*
 * Adapts the report library's picture box for the custom designer. SizingMode maps the library's
 * image sizing onto the CALVETIX.Visual.Types enum, and stretching is the default. When the report
 * initializes, an image path that no longer exists can be redirected to a file of the same name in
 * the layout's fallback picture directory. Bounds are clamped to the parent as for the other
 * report controls. The designer honours IsSelectable, hides the Tag property, drops smart-tag
 * actions and verbs, and swaps a selection containing an unselectable control for its band.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner.Native;
using CALVETIX.Visual.Controls.Properties;
using XRI = DevExpress.XtraPrinting.ImageSizeMode;

namespace CALVETIX.Visual.Controls
{
	[XRDesigner("CALVETIX.Visual.Controls.RALVAZAReportPictureBoxControlDesigner,CALVETIX.Visual.Controls")]
	public class RALVAZAReportPictureBoxControl : XRPictureBox, IReportBaseControl
	{
		#region Public properties

		public bool AddAsReference { get; set; }

		/// <summary>
		/// Library sizing modes without a counterpart here read as StretchImage, and unknown values
		/// written here become StretchImage, which matches the constructor's default.
		/// </summary>
		public CALVETIX.Visual.Types.ImageSizeMode SizingMode
		{
			get
			{
				switch (this.Sizing)
				{
					case XRI.CenterImage:
						return CALVETIX.Visual.Types.ImageSizeMode.CenterImage;
					case XRI.ZoomImage:
						return CALVETIX.Visual.Types.ImageSizeMode.ZoomImage;
					case XRI.Normal:
						return CALVETIX.Visual.Types.ImageSizeMode.Normal;
					case XRI.StretchImage:
						return CALVETIX.Visual.Types.ImageSizeMode.StretchImage;
				}

				return CALVETIX.Visual.Types.ImageSizeMode.StretchImage;
			}
			set
			{
				switch (value)
				{
					case CALVETIX.Visual.Types.ImageSizeMode.CenterImage:
						this.Sizing = XRI.CenterImage;
						break;
					case CALVETIX.Visual.Types.ImageSizeMode.ZoomImage:
						this.Sizing = XRI.ZoomImage;
						break;
					case CALVETIX.Visual.Types.ImageSizeMode.Normal:
						this.Sizing = XRI.Normal;
						break;
					case CALVETIX.Visual.Types.ImageSizeMode.StretchImage:
						this.Sizing = XRI.StretchImage;
						break;

					default:
						this.Sizing = XRI.StretchImage;
						break;
				}
			}
		}

		#endregion

		#region Fields

		private bool isSelectable = true;
		#endregion

		#region Constructors

		/// <summary>
		/// Sets StretchImage sizing before any stored layout values are applied over it.
		/// </summary>
		public RALVAZAReportPictureBoxControl()
		{
			SetDefaultProperties();
		}

		#endregion

		#region Protected methods

		protected override void OnReportInitialize()
		{
			base.OnReportInitialize();

			// Runs only for a non-empty path that is missing on disk and only inside a
			// RALVAZALayoutBase report; otherwise ImageUrl is left untouched.
			if (this.ImageUrl != string.Empty && !File.Exists(this.ImageUrl) && this.Report is RALVAZALayoutBase)
			{
				// The directory and file name are joined by plain concatenation, so
				// FallbackDirectoryPicture must end with its own separator. For example, "pics\"
				// with an ImageUrl ending in "logo.png" gives "pics\logo.png".
				string fallbackFile = ((RALVAZALayoutBase)this.Report).FallbackDirectoryPicture +
										Path.GetFileName(this.ImageUrl);

				// If the fallback file is missing too, the original path is kept.
				if (File.Exists(fallbackFile))
					this.ImageUrl = fallbackFile;
			}
		}

		#endregion

		#region Private methods

		private void SetDefaultProperties()
		{
			this.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
		}

		/// <summary>
		/// Uses the same right and bottom clamping as the other report controls and is skipped
		/// during deserialization. For example, moving a picture of width 30 to x 80 in a parent
		/// ending at 100 gives x 70.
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
		/// True routes this control's mouse handling through RALVAZAReportMouseTargetService's own
		/// target, so double-clicks reach a RALVAZALayoutBase report.
		/// </summary>
		public bool HasOwnMouseEvents()
		{
			return true;
		}
	}

	#region RALVAZAReportPictureBoxControlDesigner

	public class RALVAZAReportPictureBoxControlDesigner : XRPictureBoxDesigner
	{
		public RALVAZAReportPictureBoxControlDesigner()
			: base()
		{
		}

		private bool IsSelectable
		{
			get
			{
				// Any control that is not this picture box type counts as selectable.
				return !(this.XRControl is RALVAZAReportPictureBoxControl) || (this.XRControl as RALVAZAReportPictureBoxControl).IsSelectable;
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
		protected override void PreFilterProperties(System.Collections.IDictionary properties)
		{
			base.PreFilterProperties(properties);
			// Removing the entry after the base filter hides Tag from the property grid for this
			// control.
			properties.Remove("Tag");
		}

		/// <summary>
		/// Together with the empty Verbs and RegisterActionLists, this gives the picture box no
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
		/// When the selection holds any unselectable IReportBaseControl, it is replaced by the band
		/// of the primary selection.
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
			// Drops into a parent lower than the picture are ignored. Otherwise the picture is
			// reparented before the base move places it.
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
