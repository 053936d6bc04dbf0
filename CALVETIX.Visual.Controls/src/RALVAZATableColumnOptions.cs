/*
 * Column options whose constructor makes a column uneditable, read-only and unfocusable, fixed in
 * position and visibility, and open to grouping, merging, sorting and resizing. The filter options
 * class turns filtering off. Each option is redeclared with new and carries a DefaultValue
 * attribute equal to its constructor value, so designer serialization skips settings left
 * unchanged. Every option except AllowSize and AllowFilter is hidden from the property grid and
 * the code editor.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using System.ComponentModel;

namespace CALVETIX.Visual.Controls
{
	public class RALVAZATableColumnOptions : OptionsColumn
	{
		/// <summary>
		/// Each value set here must equal the DefaultValue on the matching property below. Suppose
		/// AllowMove were set true here while its attribute still said false. A user setting false
		/// would equal the attribute, so it would not be written, and on reload this constructor
		/// would bring back true.
		/// </summary>
		public RALVAZATableColumnOptions() : base()
		{
			this.AllowEdit = false;
			this.AllowFocus = false;
			this.AllowGroup = DefaultBoolean.True;
			this.AllowIncrementalSearch = false;
			this.AllowMerge = DefaultBoolean.True;
			this.AllowMove = false;
			this.AllowShowHide = false;
			this.AllowSize = true;
			this.ReadOnly = true;
			this.AllowSort = DefaultBoolean.True;
		}

		/// <summary>
		/// Browsable(false) and EditorBrowsableState.Never hide the option, but Visible
		/// serialization still persists a value that differs from the default.
		/// </summary>
		[Browsable(false),
		DefaultValue(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new bool AllowEdit
		{
			get { return base.AllowEdit; }
			set { base.AllowEdit = value; }
		}

		[Browsable(false),
		DefaultValue(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new bool AllowFocus
		{
			get { return base.AllowFocus; }
			set { base.AllowFocus = value; }
		}

		[Browsable(false),
		DefaultValue(DefaultBoolean.True),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new DefaultBoolean AllowGroup
		{
			get { return base.AllowGroup; }
			set { base.AllowGroup = value; }
		}

		[Browsable(false),
		DefaultValue(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new bool AllowIncrementalSearch
		{
			get { return base.AllowIncrementalSearch; }
			set { base.AllowIncrementalSearch = value; }
		}

		[Browsable(false),
		DefaultValue(DefaultBoolean.True),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new DefaultBoolean AllowMerge
		{
			get { return base.AllowMerge; }
			set { base.AllowMerge = value; }
		}

		[Browsable(false),
		DefaultValue(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new bool AllowMove
		{
			get { return base.AllowMove; }
			set { base.AllowMove = value; }
		}

		[Browsable(false),
		DefaultValue(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new bool AllowShowHide
		{
			get { return base.AllowShowHide; }
			set { base.AllowShowHide = value; }
		}

		/// <summary>
		/// The only option in this class left browsable, so designers can still switch column
		/// resizing on or off.
		/// </summary>
		[Browsable(true),
		DefaultValue(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		EditorBrowsable(EditorBrowsableState.Always)]
		public new bool AllowSize
		{
			get { return base.AllowSize; }
			set { base.AllowSize = value; }
		}

		[Browsable(false),
		DefaultValue(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new bool ReadOnly
		{
			get { return base.ReadOnly; }
			set { base.ReadOnly = value; }
		}

		/// <summary>
		/// Uses the explicit True of the three-state DefaultBoolean rather than Default, as
		/// AllowGroup and AllowMerge do.
		/// </summary>
		[Browsable(false),
		DefaultValue(DefaultBoolean.True),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		EditorBrowsable(EditorBrowsableState.Never)]
		public new DefaultBoolean AllowSort
		{
			get { return base.AllowSort; }
			set { base.AllowSort = value; }
		}
	}

	public class RALVAZATableColumnFilterOptions : OptionsColumnFilter
	{
		public RALVAZATableColumnFilterOptions(GridColumn col) : base(col)
		{
			// Filtering starts off, matching DefaultValue(false) on the override below. That
			// override stays browsable, so filtering can be switched back on per column.
			this.AllowFilter = false;
		}

		[Browsable(true),
		DefaultValue(false),
		EditorBrowsable(EditorBrowsableState.Always)]
		public override bool AllowFilter
		{
			get { return base.AllowFilter; }
			set { base.AllowFilter = value; }
		}
	}
}
