/*
 * Adapts the report library's rich-text control so it can show resolved field commands while
 * keeping the raw command text. UpdateFieldCommands asks the layout's FieldCommandHandler to parse
 * Text. On success it saves the raw text in TextBuffer and shows the resolved data, and it can
 * later restore the buffer. The designer drives these switches: selection and component changes
 * resolve again, and opening the in-place editor restores the raw text. RtfWrap loads RTF content
 * from a file path, and bounds and selectability work as for the other report controls.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner.Native;
using CALVETIX.Shared;
using CALVETIX.Visual.Controls.Properties;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Controls
{
	[XRDesigner("CALVETIX.Visual.Controls.RALVAZAReportRichTextControlDesigner,CALVETIX.Visual.Controls")]
	public class RALVAZAReportRichTextControl : XRRichText, IFieldCommandUpdater, IReportBaseControl
	{
		#region Fields

		/// <summary>
		/// Set only while UpdateFieldCommands runs, so IsFieldCommandUpdaterActive lets other code
		/// tell text swaps made by that update apart from user edits.
		/// </summary>
		private bool isFieldCommandUpdaterActive;

		#endregion

		#region Private properties

		private string RtfPath { get; set; }
		#endregion

		#region Public properties

		/// <summary>
		/// Null is ignored. Otherwise the content is cleared and the file loaded before the path is
		/// stored, so if loading throws, the previous path is kept.
		/// </summary>
		public string RtfWrap
		{
			get { return this.RtfPath; }
			set
			{
				if (value == null)
					return;

				base.Clear();
				base.LoadFile(value);

				this.RtfPath = value;
			}
		}
		#endregion

		#region Fields

		private bool isSelectable = true;
		#endregion

		#region Constructors

		public RALVAZAReportRichTextControl()
		{
			SetDefaultProperties();
		}
		#endregion

		/// <summary>
		/// Holds the raw field-command text while Text shows resolved data. It starts empty, and an
		/// empty buffer disables restoring in UpdateFieldCommands.
		/// </summary>
		public string TextBuffer { get; set; }

		public void UpdateFieldCommands(bool showFieldCommandContent, bool isTextEdited)
		{
			isFieldCommandUpdaterActive = true;

			var layout = this.GetLayout();

			if (layout != null && layout.FieldCommandHandler != null)
			{
				// Resolves only when the handler reports that it parsed the current text. The raw
				// text is saved before Text is overwritten, otherwise it would be lost.
				if (showFieldCommandContent && layout.FieldCommandHandler.DoParse(this.Text))
				{
					TextBuffer = this.Text;
					this.Text = layout.FieldCommandHandler.ResolveData();
				}

				// Restoring is skipped when the text was edited, so an edit made while resolved
				// content was showing is not overwritten by the older buffer.
				if (!showFieldCommandContent && TextBuffer != string.Empty && !isTextEdited)
				{
					this.Text = TextBuffer;
				}
			}

			isFieldCommandUpdaterActive = false;
		}

		public bool IsFieldCommandUpdaterActive
		{
			get { return isFieldCommandUpdaterActive; }
		}

		#region Other methods

		private RALVAZALayoutBase GetLayout()
		{
			// A hard cast: a report that is not a RALVAZALayoutBase throws here instead of giving
			// null.
			return (RALVAZALayoutBase)(this.Report);
		}
		#endregion

		#region Private methods

		private void SetDefaultProperties()
		{
			this.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
			// A new control shows the resource placeholder text. Its font comes from
			// RALVAZAControlsHelpers for the current size.
			this.Text = Resources.DoubleClicktToEditText;
			TextBuffer = string.Empty;
			this.Font = RALVAZAControlsHelpers.GetLanguageDefaultFont(this.Font.Size);
		}

		/// <summary>
		/// Same right and bottom clamping as the other report controls, skipped during
		/// deserialization.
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
		/// False makes RALVAZAReportMouseTargetService fall back to the library's own mouse target
		/// for rich text, so double-clicks are not sent to the layout.
		/// </summary>
		public bool HasOwnMouseEvents()
		{
			return false;
		}
	}

	#region RALVAZAReportRichTextControlDesigner

	internal class RALVAZAReportRichTextControlDesigner : XRRichTextDesigner
	{
		public RALVAZAReportRichTextControlDesigner()
			: base()
		{
		}

		private bool IsSelectable
		{
			get
			{
				return !(this.XRControl is RALVAZAReportRichTextControl) || (this.XRControl as RALVAZAReportRichTextControl).IsSelectable;
			}
		}

		public override void SelectComponent()
		{
			if (this.IsSelectable)
			{
				base.SelectComponent();
			}
		}

		/// <summary>
		/// After each change, when the layout shows resolved content and Text differs from
		/// TextBuffer, the update reruns with isTextEdited true, so the buffer is never written
		/// back over the edit. When resolved content is hidden, the current Text becomes the new
		/// buffer.
		/// </summary>
		public override void OnComponentChanged(ComponentChangedEventArgs e)
		{
			base.OnComponentChanged(e);

			var reportControl = this.XRRichTextBase as RALVAZAReportRichTextControl;
			if (reportControl != null)
			{
				// A report that is not a RALVAZALayoutBase makes this cast throw; only a missing
				// report gives null.
				var layout = (RALVAZALayoutBase)(reportControl.Report);
				if (layout != null)
				{
					if (layout.ShowFieldCommandContent)
					{
						if (reportControl.TextBuffer != reportControl.Text)
							reportControl.UpdateFieldCommands(layout.ShowFieldCommandContent, true);
					}
					else
						reportControl.TextBuffer = reportControl.Text;
				}
			}
		}

		protected override InplaceTextEditorBase GetInplaceEditor(string text, bool selectAll)
		{
			var reportControl = this.XRRichTextBase as RALVAZAReportRichTextControl;
			if (reportControl != null)
			{
				var layout = (RALVAZALayoutBase)(reportControl.Report);
				if (layout != null)
				{
					if (layout.ShowFieldCommandContent)
					{
						// Before the editor opens, the raw command text is put back so the user
						// edits commands rather than resolved data.
						reportControl.UpdateFieldCommands(false, false);
					}
				}
			}

			return base.GetInplaceEditor(text, selectAll);
		}

		protected override void OnSelectionChanging(object sender, EventArgs e)
		{
			base.OnSelectionChanging(sender, e);

			if (!(sender is XRSelectionService))
				return;

			var primarySelectionControl = ((XRSelectionService)sender).PrimarySelection as RALVAZAReportRichTextControl;
			if (primarySelectionControl == null)
				return;

			var control = this.XRRichTextBase as RALVAZAReportRichTextControl;
			if (control == null)
				return;

			// Resolves again only when the service's primary selection is this very control and
			// the layout shows resolved content.
			if (primarySelectionControl.Equals(control))
			{
				var layout = this.XRRichTextBase.Report as RALVAZALayoutBase;
				if (layout != null)
				{
					if (layout.ShowFieldCommandContent)
					{
						control.UpdateFieldCommands(true, false);
					}
				}
			}
		}

		#region Designer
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
		/// A selection containing any unselectable IReportBaseControl is replaced by the band of
		/// the primary selection.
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

		public override void MoveControl(XRControl parent, RectangleF screenRect)
		{
			// Drops into a parent lower than the control are ignored. Otherwise the control is
			// reparented first and then moved by the base.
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
