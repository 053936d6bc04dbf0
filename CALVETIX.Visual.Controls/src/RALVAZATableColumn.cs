/*
 * Provides a grid column whose best-fit width can leave out its caption, and exposes the column's
 * options as RALVAZATableColumnOptions and RALVAZATableColumnFilterOptions. BestFit replaces the
 * caption with a single space while the base calculation runs, unless the IgnoreCaptionOnBestFit
 * flag has been turned off.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils.Serializing;
using System.ComponentModel;

namespace CALVETIX.Visual.Controls
{
	public class RALVAZATableColumn : GridColumn
	{
		/// <summary>
		/// Backs IgnoreCaptionOnBestFit. Its initial true matches that property's
		/// DefaultValue(true), so designer serialization leaves the setting out until it is
		/// changed.
		/// </summary>
		private bool ignoreCaptionOnBestFit = true;

		/// <summary>
		/// Supplies an options object of the derived type, which the OptionsColumn property below
		/// depends on when it casts the base options.
		/// </summary>
		protected override OptionsColumn CreateOptionsColumn()
		{
			return new RALVAZATableColumnOptions();
		}

		[Browsable(true),
		Category("Options"),
		Description("Provides access to the Column's options. "),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
		EditorBrowsable(EditorBrowsableState.Always)]
		public new RALVAZATableColumnOptions OptionsColumn
		{
			get
			{
				// This is an as-cast, so it yields null if the underlying options are of any other
				// type.
				return base.OptionsColumn as RALVAZATableColumnOptions;
			}
		}

		public override void BestFit()
		{
			if (!ignoreCaptionOnBestFit)
			{
				base.BestFit();
				return;
			}
			// With the caption reduced to one space, the base calculation measures little beyond
			// the cell content. The finally block restores the saved caption even if BestFit
			// throws.
			string oldCaption = this.Caption;
			try
			{
				this.Caption = " ";
				base.BestFit();
			}
			finally
			{
				this.Caption = oldCaption;
			}
		}

		[Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		DefaultValue(true),
		Category("Appearance"),
		Description("Gets or sets whether the column caption should be ignored when the best column width is calculated."),
		EditorBrowsable(EditorBrowsableState.Always)]
		public bool IgnoreCaptionOnBestFit
		{
			get
			{
				return ignoreCaptionOnBestFit;
			}
			set
			{
				ignoreCaptionOnBestFit = value;
			}
		}


		[Browsable(false),
		Category("Options"),
		Description("Provides access to the Column's filter options. "),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content), XtraSerializableProperty(XtraSerializationVisibility.Content, XtraSerializationFlags.DefaultValue),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new RALVAZATableColumnFilterOptions OptionsFilter
		{
			get
			{
				// Like OptionsColumn above, this is an as-cast and returns null when the base
				// filter options are not RALVAZATableColumnFilterOptions.
				return base.OptionsFilter as RALVAZATableColumnFilterOptions;
			}
		}
	}
}
