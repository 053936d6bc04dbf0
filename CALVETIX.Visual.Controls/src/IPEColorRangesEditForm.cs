/*
 * A dialog that shows a color-range editor above OK and Cancel buttons, and passes ColorRanges and
 * MaxDisplayDigits straight through to that editor. The form is created fully transparent. The
 * first layout after its handle exists fixes the button sizes. When shown, it fits itself to the
 * layout's preferred size and only then becomes visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using CALVETIX.Shared.Types;

namespace CALVETIX.Visual.Controls
{
	public class IPEColorRangesEditForm : IPEForm
	{
		#region Fields

		private bool layoutInitialized;
		private System.ComponentModel.IContainer components = null;
		private IPEColorRangesEdit ipeColorRangeEdit;
		private IPEButton ipeButtonOK;
		private IPEButton ipeButtonCancel;
		private IPELayout ipeLayout1;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem layoutControlItem1;
		private LayoutControlItem layoutControlItem2;
		private LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		#endregion

		#region Constructors

		public IPEColorRangesEditForm()
		{
			InitializeComponent();
			MaxDisplayDigits = -1;
			// Keeps the form invisible until OnShown has sized it, so the user never sees the
			// unsized form.
			Opacity = 0;
		}

		#endregion

		#region Overrides

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);

			if (!IsHandleCreated)
				return;

			// Runs only once; pinning minimum and maximum to the current size stops the layout
			// from stretching the buttons.
			if (layoutInitialized)
				return;

			ipeButtonOK.MinimumSize = ipeButtonOK.Size;
			ipeButtonOK.MaximumSize = ipeButtonOK.Size;

			ipeButtonCancel.MinimumSize = ipeButtonCancel.Size;
			ipeButtonCancel.MaximumSize = ipeButtonCancel.Size;

			layoutInitialized = true;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// Margins are added so the client area holds the whole layout, not just its preferred
			// content.
			int layoutWidth = ipeLayout1.PreferredSize.Width + ipeLayout1.Margin.Size.Width;
			int layoutHeight = ipeLayout1.PreferredSize.Height + ipeLayout1.Margin.Size.Height;

			ClientSize = new Size(layoutWidth, layoutHeight);

			MinimumSize = Size;

			// Size is changed and then restored, so a resize happens even if Size already equaled
			// MinimumSize.
			Size = new Size(MinimumSize.Width + 1, MinimumSize.Height + 1);

			Size = MinimumSize;

			Opacity = 1;
		}

		#endregion

		#region Public Properties

		public IColorRanges ColorRanges
		{
			get
			{
				return ipeColorRangeEdit.ColorRanges;
			}
			set
			{
				ipeColorRangeEdit.ColorRanges = value;
			}
		}

		public int MaxDisplayDigits
		{
			get
			{
				return ipeColorRangeEdit.MaxDisplayDigits;
			}
			set
			{
				ipeColorRangeEdit.MaxDisplayDigits = value;
			}
		}

		#endregion

		#region Protected Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Private Methods

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(IPEColorRangesEditForm));
			this.ipeColorRangeEdit = new CALVETIX.Visual.Controls.IPEColorRangesEdit();
			this.ipeButtonOK = new CALVETIX.Visual.Controls.IPEButton();
			this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
			this.ipeButtonCancel = new IPEButton();
			layoutControlGroup1 = new LayoutControlGroup();
			layoutControlItem1 = new LayoutControlItem();
			layoutControlItem2 = new LayoutControlItem();
			layoutControlItem3 = new LayoutControlItem();
			emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
			this.ipeLayout1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
			this.SuspendLayout();
			// 
			// ipeColorRangeEdit
			// 
			resources.ApplyResources(this.ipeColorRangeEdit, "ipeColorRangeEdit");
			this.ipeColorRangeEdit.ColorRanges = null;
			this.ipeColorRangeEdit.Name = "ipeColorRangeEdit";
			// 
			// ipeButtonOK
			// 
			resources.ApplyResources(this.ipeButtonOK, "ipeButtonOK");
			this.ipeButtonOK.DialogResult = DialogResult.OK;
			this.ipeButtonOK.Name = "ipeButtonOK";
			this.ipeButtonOK.StyleController = this.ipeLayout1;
			// 
			// ipeLayout1
			// 
			this.ipeLayout1.AllowCustomization = false;
			this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
			this.ipeLayout1.Controls.Add(this.ipeButtonOK);
			this.ipeLayout1.Controls.Add(this.ipeColorRangeEdit);
			resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
			this.ipeLayout1.Name = "ipeLayout1";
			this.ipeLayout1.Root = layoutControlGroup1;
			// 
			// ipeButtonCancel
			// 
			resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
			this.ipeButtonCancel.DialogResult = DialogResult.Cancel;
			this.ipeButtonCancel.Name = "ipeButtonCancel";
			this.ipeButtonCancel.StyleController = this.ipeLayout1;
			//
			// layoutControlGroup1
			// 
			layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, layoutControlItem3, emptySpaceItem1 });
			layoutControlGroup1.Location = new Point(0, 0);
			layoutControlGroup1.Name = "Root";
			layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			layoutControlGroup1.Size = new Size(331, 259);
			layoutControlGroup1.TextVisible = false;
			//
			// layoutControlItem1
			// 
			layoutControlItem1.Control = this.ipeColorRangeEdit;
			layoutControlItem1.Location = new Point(0, 0);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new Size(331, 227);
			layoutControlItem1.TextSize = new Size(0, 0);
			layoutControlItem1.TextVisible = false;
			//
			// layoutControlItem2
			// 
			layoutControlItem2.Control = ipeButtonOK;
			layoutControlItem2.Location = new System.Drawing.Point(159, 227);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Size = new System.Drawing.Size(86, 32);
			layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
			layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem2.TextVisible = false;
			//
			// layoutControlItem3
			// 
			layoutControlItem3.Control = ipeButtonCancel;
			layoutControlItem3.Location = new System.Drawing.Point(245, 227);
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.Size = new System.Drawing.Size(86, 32);
			layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
			layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem3.TextVisible = false;
			//
			// emptySpaceItem1
			// 
			emptySpaceItem1.AllowHotTrack = false;
			emptySpaceItem1.Location = new System.Drawing.Point(0, 227);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new System.Drawing.Size(159, 32);
			emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// IPEColorRangesEditForm
			// 
			this.AcceptButton = this.ipeButtonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.ipeButtonCancel;
			this.ControlBox = false;
			this.Controls.Add(this.ipeLayout1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IPEColorRangesEditForm";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
			this.ipeLayout1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
