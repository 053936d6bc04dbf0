// A plain WinForms stand-in for the DevExpress grid control, its columns and view registration, written from
// the project's callers. The grid control shows its main view in a read-only DataGridView (virtual mode):
// the view's visible columns, its rows (filtered and sorted by the view), the focused row and the selection;
// clicks, keys and the context menu go to the view, and cells are edited by the view's in-place editors.
// Each cell it paints goes to the view's CustomDrawCell first: a handler draws the cell itself (Handled) or
// changes the appearance and text that the grid then paints.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Besides the grid control, the columns and their collections keep the view in step. A
    /// column's setters report layout, sort and filter changes to its view. The column collection
    /// renumbers visible indexes after an insert, a remove or a move, and clears its field-name
    /// lookup on each change. The sort-info collection copies each listed column's order onto the
    /// columns before asking the view to sort. Only the grid registrator makes a view, and it is
    /// always a GridView with its handler, painter and view info. The localizer returns fixed
    /// English texts; for any other id it drops the MenuColumn prefix from the enum name and splits
    /// the rest into words, so MenuColumnSortAscending gives Sort Ascending.
    /// </summary>
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum ColumnFilterMode { Value, DisplayText }

    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat) { SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat; }
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
        public object Tag { get; set; }
    }

    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat) : base(summaryType, fieldName, displayFormat) { ShowInGroupColumnFooter = showInGroupColumnFooter; }
        public GridColumn ShowInGroupColumnFooter { get; set; }
    }

    public class GridGroupSummaryItemCollection : List<GridSummaryItem>
    {
        public void AddRange(GridSummaryItem[] items) { base.AddRange(items); }
    }

    public class GroupSummarySortInfoCollection : List<object> { }
    public class StyleFormatConditionCollection : List<object> { }

    public class OptionsColumnLayout
    {
        public bool StoreAppearance { get; set; }
        public bool StoreLayout { get; set; } = true;
        public bool StoreAllOptions { get; set; }
        public bool AddNewColumns { get; set; } = true;
        public bool RemoveOldColumns { get; set; } = true;
    }

    public class OptionsLayoutGrid : DevExpress.Utils.OptionsLayoutBase
    {
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public bool StoreDataSettings { get; set; } = true;
        public bool StoreVisualOptions { get; set; } = true;
    }


    /// <summary>Views of a grid control.</summary>
    public class ViewRepositoryCollection : CollectionBase
    {
        public BaseView this[int index] { get { return (BaseView)List[index]; } }
        public int Add(BaseView view) { return List.Contains(view) ? List.IndexOf(view) : List.Add(view); }
        public void AddRange(BaseView[] views) { foreach (BaseView v in views) Add(v); }
        public void Remove(BaseView view) { List.Remove(view); }
        public bool Contains(BaseView view) { return List.Contains(view); }
    }

    public class ViewRepository : Component
    {
        public ViewRepositoryCollection Views { get; } = new ViewRepositoryCollection();
    }

    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }
        public int Add(RepositoryItem item) { return List.Contains(item) ? List.IndexOf(item) : List.Add(item); }
        public void AddRange(RepositoryItem[] items) { foreach (RepositoryItem i in items) Add(i); }
        public void Remove(RepositoryItem item) { List.Remove(item); }
        public bool Contains(RepositoryItem item) { return List.Contains(item); }
    }

    /// <summary>A grid: its main view over a data source, shown in a DataGridView.</summary>
    public class GridControl : UserControl, ISupportInitialize
    {
        public const int InvalidRowHandle = -2147483648;
        public const int NewItemRowHandle = -2147483647;
        public const int AutoFilterRowHandle = -2147483646;

        private readonly DataGridView grid;
        private BaseView mainView;
        private object dataSource;
        private int updateCount;
        private bool syncing;

        public GridControl()
        {
            grid = new DataGridView
            {
                Dock = DockStyle.Fill, VirtualMode = true, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false, RowHeadersWidth = 24, AutoGenerateColumns = false, BackgroundColor = SystemColors.Window,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, StandardTab = true,
            };
            Controls.Add(grid);
            grid.CellPainting += (s, e) => OnGridCellPainting(e);
            grid.CellValueNeeded += (s, e) => { if (MainView is ColumnView v && e.RowIndex < v.RowCount) e.Value = v.GetRowCellDisplayText(e.RowIndex, (GridColumn)grid.Columns[e.ColumnIndex].Tag); };
            grid.CurrentCellChanged += (s, e) => OnGridCurrentCellChanged();
            grid.SelectionChanged += (s, e) => OnGridSelectionChanged();
            grid.ColumnHeaderMouseClick += (s, e) => { if (e.Button == MouseButtons.Left && MainView is ColumnView v) v.OnColumnHeaderClick((GridColumn)grid.Columns[e.ColumnIndex].Tag); };
            grid.ColumnWidthChanged += (s, e) => { if (!syncing && e.Column.Tag is GridColumn c) c.Width = e.Column.Width; };
            grid.MouseDown += (s, e) => (MainView as ColumnView)?.OnMouseDownCore(e);
            grid.MouseUp += (s, e) => (MainView as ColumnView)?.OnMouseUpCore(e);
            grid.MouseMove += (s, e) => (MainView as ColumnView)?.RaiseMouseMove(e);
            grid.Click += (s, e) => (MainView as ColumnView)?.RaiseClick(e);
            grid.DoubleClick += (s, e) => (MainView as ColumnView)?.OnDoubleClickCore(e);
            grid.KeyDown += (s, e) => (MainView as ColumnView)?.OnKeyDownCore(e);
            grid.KeyPress += (s, e) => { OnKeyPress(e); (MainView as ColumnView)?.OnKeyPressCore(e); };
            grid.GotFocus += (s, e) => (MainView as ColumnView)?.RaiseGotFocus(e);
            grid.LostFocus += (s, e) => (MainView as ColumnView)?.RaiseLostFocus(e);
            grid.Scroll += (s, e) => (MainView as ColumnView)?.HideEditor();
        }

        /// <summary>The DataGridView that shows the main view.</summary>
        public DataGridView GridView { get { return grid; } }
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public ViewRepositoryCollection Views { get { return ViewCollection; } }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public RepositoryItemCollection ExternalRepository { get; set; }
        public ToolTipController ToolTipController { get; set; }
        /// <summary>
        /// Only stored: this stub shows no navigator, while the library shows its embedded
        /// navigator under the grid when this is true.
        /// </summary>
        public bool UseEmbeddedNavigator { get; set; }
        public string DataMember { get; set; } = string.Empty;
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public BaseView DefaultView { get { return MainView; } }
        /// <summary>
        /// Setting this replaces the main view in this stub; in the library, setting FocusedView
        /// moves focus to a view, such as a detail view, and leaves MainView unchanged.
        /// </summary>
        public BaseView FocusedView { get { return MainView; } set { MainView = value; } }
        public bool IsUpdateLocked { get { return updateCount > 0; } }

        public BaseView MainView
        {
            get { if (mainView == null) MainView = CreateDefaultView(); return mainView; }
            set
            {
                if (mainView == value) return;
                mainView = value;
                if (value != null)
                {
                    ViewCollection.Add(value);
                    if (value.GridControl != this) value.GridControl = this;
                    value.OnDataSourceChanged();
                }
                RefreshDisplay();
            }
        }

        public virtual object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                foreach (BaseView v in ViewCollection) v.OnDataSourceChanged();
                if (mainView == null) MainView.OnDataSourceChanged();
                RefreshDisplay();
            }
        }

        protected virtual BaseView CreateDefaultView() { return new GridInfoRegistrator().CreateView(this); }
        /// <summary>
        /// The name is ignored and a GridView is always made; the library makes the view registered
        /// under that name, such as a card view.
        /// </summary>
        public BaseView CreateView(string viewName) { return new GridInfoRegistrator().CreateView(this); }
        /// <summary>
        /// Gives the main view for any point; the library returns the view under the point, which
        /// can be a detail view.
        /// </summary>
        public BaseView GetViewAt(Point point) { return MainView; }
        public void ForceInitialize() { MainView.OnDataSourceChanged(); }
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) RefreshDisplay(); }
        public void BeginInit() { BeginUpdate(); }
        public void EndInit() { EndUpdate(); }
        public void RefreshDataSource() { foreach (BaseView v in ViewCollection) v.RefreshData(); }
        /// <summary>
        /// Does nothing in this stub; the library opens a print preview of the grid.
        /// </summary>
        public void ShowPrintPreview() { }

        /// <summary>Shows the main view's columns, rows, focus and selection.</summary>
        protected internal virtual void RefreshDisplay()
        {
            var view = mainView as ColumnView;
            if (updateCount > 0 || view == null || syncing) return;
            syncing = true;
            try
            {
                List<GridColumn> columns = view.VisibleColumns.Cast<GridColumn>().ToList();
                if (grid.Columns.Count != columns.Count || columns.Where((c, i) => grid.Columns[i].Tag != c).Any())
                {
                    grid.Columns.Clear();
                    foreach (GridColumn c in columns)
                        grid.Columns.Add(new DataGridViewTextBoxColumn { Tag = c, SortMode = DataGridViewColumnSortMode.Programmatic });
                }
                for (int i = 0; i < columns.Count; i++)
                {
                    grid.Columns[i].HeaderText = columns[i].GetCaption();
                    grid.Columns[i].Width = Math.Max(columns[i].MinWidth, columns[i].Width > 0 ? columns[i].Width : 75);
                    grid.Columns[i].HeaderCell.SortGlyphDirection = columns[i].SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : columns[i].SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
                }
                var gv = view as DevExpress.XtraGrid.Views.Grid.GridView;
                grid.ColumnHeadersVisible = gv == null || gv.OptionsView.ShowColumnHeaders;
                grid.RowHeadersVisible = gv == null || gv.OptionsView.ShowIndicator;
                grid.MultiSelect = view.IsMultiSelect;
                grid.SelectionMode = gv != null && gv.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
                grid.RowCount = 0;
                // Without a visible column there is nothing to show (and Mono's DataGridView fails).
                grid.RowCount = columns.Count > 0 ? view.RowCount : 0;
                if (view.IsValidRowHandle(view.FocusedRowHandle) && grid.Columns.Count > 0 && view.FocusedRowHandle < grid.RowCount)
                {
                    int col = view.FocusedColumn != null ? columns.IndexOf(view.FocusedColumn) : 0;
                    grid.CurrentCell = grid.Rows[view.FocusedRowHandle].Cells[Math.Max(0, col)];
                }
                grid.ClearSelection();
                foreach (int row in view.GetSelectedRows()) if (row >= 0 && row < grid.RowCount) grid.Rows[row].Selected = true;
                grid.Invalidate();
            }
            finally { syncing = false; }
        }

        internal Rectangle GetCellBounds(int rowHandle, GridColumn column)
        {
            int col = -1;
            for (int i = 0; i < grid.Columns.Count; i++) if (grid.Columns[i].Tag == column) col = i;
            if (col < 0 || rowHandle < 0 || rowHandle >= grid.RowCount) return Rectangle.Empty;
            Rectangle r = grid.GetCellDisplayRectangle(col, rowHandle, false);
            r.Offset(grid.Location);
            return r;
        }

        internal DataGridView.HitTestInfo HitTest(Point p) { return grid.HitTest(p.X, p.Y); }
        internal GridColumn ColumnAt(int index) { return index >= 0 && index < grid.Columns.Count ? (GridColumn)grid.Columns[index].Tag : null; }

        /// <summary>Raises the view's CustomDrawCell for a data cell; the cell is left to the handler when it drew it.</summary>
        private void OnGridCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(MainView is DevExpress.XtraGrid.Views.Grid.GridView view) || e.RowIndex >= view.RowCount || !view.HasCustomDrawCell) return;
            var column = (GridColumn)grid.Columns[e.ColumnIndex].Tag;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0, changed = false;
            var appearance = new AppearanceObject { Font = e.CellStyle.Font, ForeColor = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor, BackColor = selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor };
            appearance.Changed += (s, a) => changed = true;
            string text = Convert.ToString(e.FormattedValue);
            var args = new RowCellCustomDrawEventArgs(new DevExpress.Utils.Drawing.GraphicsCache(e.Graphics), e.CellBounds, appearance, e.RowIndex, column, view.GetRowCellValue(e.RowIndex, column), text);
            // A handler draws over the view's background, as the view's rows are drawn before their cells.
            using (var brush = new SolidBrush(e.CellStyle.BackColor)) e.Graphics.FillRectangle(brush, e.CellBounds);
            view.RaiseCustomDrawCell(args);
            e.Handled = args.Handled;
            if (e.Handled) return;
            if (changed)
            {
                e.CellStyle.Font = appearance.Font;
                if (selected) { e.CellStyle.SelectionForeColor = appearance.ForeColor; e.CellStyle.SelectionBackColor = appearance.BackColor; }
                else { e.CellStyle.ForeColor = appearance.ForeColor; e.CellStyle.BackColor = appearance.BackColor; }
            }
            if (args.DisplayText == text) return;
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
            TextRenderer.DrawText(e.Graphics, args.DisplayText, e.CellStyle.Font, e.CellBounds, appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.Handled = true;
        }

        private void OnGridCurrentCellChanged()
        {
            if (syncing || !(MainView is ColumnView view) || grid.CurrentCell == null) return;
            syncing = true;
            try
            {
                view.FocusedRowHandle = grid.CurrentCell.RowIndex;
                view.FocusedColumn = ColumnAt(grid.CurrentCell.ColumnIndex);
            }
            finally { syncing = false; }
        }

        private void OnGridSelectionChanged()
        {
            // A grid being disposed drops its rows; that is no selection by the user.
            if (syncing || Disposing || IsDisposed || !(MainView is ColumnView view)) return;
            syncing = true;
            try
            {
                var rows = new HashSet<int>();
                foreach (DataGridViewRow r in grid.SelectedRows) rows.Add(r.Index);
                foreach (DataGridViewCell c in grid.SelectedCells) rows.Add(c.RowIndex);
                view.SetSelection(rows);
            }
            finally { syncing = false; }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }
    public enum ColumnFilterType { None, Value, Custom, AutoFilter }
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith, DoesNotContain, DoesNotEqual, Greater, GreaterOrEqual, Less, LessOrEqual }

    /// <summary>The filter set on one column.</summary>
    public class ColumnFilterInfo
    {
        public static readonly ColumnFilterInfo Empty = new ColumnFilterInfo();
        public ColumnFilterInfo() { }
        public ColumnFilterInfo(string filterString) : this(ColumnFilterType.Custom, null, CriteriaOperator.Parse(filterString), string.Empty) { }
        public ColumnFilterInfo(CriteriaOperator filter) : this(ColumnFilterType.Custom, null, filter, string.Empty) { }
        public ColumnFilterInfo(string filterString, string displayText) : this(ColumnFilterType.Custom, null, CriteriaOperator.Parse(filterString), displayText) { }
        public ColumnFilterInfo(ColumnFilterType type, object value) : this(type, value, null, string.Empty) { }
        public ColumnFilterInfo(ColumnFilterType type, object value, CriteriaOperator filter, string displayText) { Type = ReferenceEquals(filter, null) && type != ColumnFilterType.None && value == null ? ColumnFilterType.None : type; Value = value; FilterCriteria = filter; DisplayText = displayText ?? string.Empty; }
        public ColumnFilterType Type { get; private set; }
        public object Value { get; private set; }
        public CriteriaOperator FilterCriteria { get; private set; }
        public string FilterString { get { return CriteriaOperator.ToString(FilterCriteria); } }
        public string DisplayText { get; private set; } = string.Empty;
        internal CriteriaOperator GetCriteria(GridColumn column) { return !ReferenceEquals(FilterCriteria, null) ? FilterCriteria : Type == ColumnFilterType.None ? null : new BinaryOperator(column.FieldName, Value); }
    }

    public class OptionsColumn
    {
        public OptionsColumn() { }
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public bool AllowIncrementalSearch { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; } = DefaultBoolean.Default;
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
        public bool TabStop { get; set; } = true;
        public bool FixedWidth { get; set; }
    }

    public class OptionsColumnFilter
    {
        private bool allowFilter = true;
        private DefaultBoolean allowFilterModeChanging = DefaultBoolean.Default;
        public OptionsColumnFilter() { }
        public OptionsColumnFilter(GridColumn column) { Column = column; }
        public GridColumn Column { get; private set; }
        public virtual bool AllowFilter { get { return allowFilter; } set { allowFilter = value; } }
        public bool AllowAutoFilter { get; set; } = true;
        public virtual DefaultBoolean AllowFilterModeChanging { get { return allowFilterModeChanging; } set { allowFilterModeChanging = value; } }
        public AutoFilterCondition AutoFilterCondition { get; set; }
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
        public bool ShowEmptyDateFilter { get; set; }
        public bool ShowBlanksFilterItems { get; set; }
    }

    /// <summary>A column of a view: the field it shows, its caption, width, order, sorting, filter and editor.</summary>
    public class GridColumn : Component, IDataColumnInfo
    {
        private string fieldName = string.Empty, caption = string.Empty;
        private bool visible;
        private int visibleIndex = -1, width = 75, groupIndex = -1;
        private ColumnSortOrder sortOrder;
        private ColumnFilterInfo filterInfo = ColumnFilterInfo.Empty;
        private OptionsColumn optionsColumn;
        private OptionsColumnFilter optionsFilter;

        public GridColumn() { }

        public string Name { get; set; } = string.Empty;
        public string FieldName { get { return fieldName; } set { fieldName = value ?? string.Empty; Changed(); } }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; Changed(); } }
        public string CustomizationCaption { get; set; } = string.Empty;
        public string ToolTip { get; set; } = string.Empty;
        public int Width { get { return width; } set { width = Math.Max(MinWidth, value); Changed(); } }
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// The setter does nothing in this stub; in the library, setting AbsoluteIndex moves the
        /// column to that position in the view's Columns.
        /// </summary>
        public int AbsoluteIndex { get { return View?.Columns.IndexOf(this) ?? -1; } set { } }
        public int ColumnHandle { get { return View?.DataController.GetColumnHandle(FieldName) ?? -1; } }
        public ColumnView View { get; internal set; }
        public FixedStyle Fixed { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
        public int SortIndex { get { return View?.SortInfo.IndexOf(this) ?? -1; } }
        public UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; } = string.Empty;
        public RepositoryItem ColumnEdit { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public int ImageIndex { get; set; } = -1;
        public bool ShowUnboundExpressionMenu { get; set; }
        public OptionsColumn OptionsColumn { get { return optionsColumn ?? (optionsColumn = CreateOptionsColumn()); } }
        public OptionsColumnFilter OptionsFilter { get { return optionsFilter ?? (optionsFilter = CreateOptionsFilter()); } }
        protected virtual OptionsColumn CreateOptionsColumn() { return new OptionsColumn(); }
        protected virtual OptionsColumnFilter CreateOptionsFilter() { return new OptionsColumnFilter(this); }

        public bool Visible { get { return visible; } set { if (visible == value) return; visible = value; if (value && visibleIndex < 0) visibleIndex = int.MaxValue; if (!value) visibleIndex = -1; View?.UpdateVisibleIndexes(this); Changed(); } }
        public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; visible = value >= 0; View?.UpdateVisibleIndexes(this); Changed(); } }
        public int GroupIndex { get { return groupIndex; } set { groupIndex = value; Changed(); } }
        public ColumnSortOrder SortOrder { get { return sortOrder; } set { if (sortOrder == value) return; sortOrder = value; View?.OnColumnSortChanged(this); } }
        internal void SetSortOrderFromSortInfo(ColumnSortOrder value) { sortOrder = value; }
        public ColumnFilterInfo FilterInfo { get { return filterInfo; } set { filterInfo = value ?? ColumnFilterInfo.Empty; View?.OnColumnFilterChanged(this); } }

        /// <summary>The field's type; unbound columns tell it by their unbound type.</summary>
        public Type ColumnType
        {
            get
            {
                switch (UnboundType)
                {
                    case UnboundColumnType.Integer: return typeof(int);
                    case UnboundColumnType.Decimal: return typeof(decimal);
                    case UnboundColumnType.DateTime: return typeof(DateTime);
                    case UnboundColumnType.String: return typeof(string);
                    case UnboundColumnType.Boolean: return typeof(bool);
                    case UnboundColumnType.Object: return typeof(object);
                    default: return View?.DataController.GetFieldType(FieldName) ?? typeof(object);
                }
            }
        }

        public RepositoryItem RealColumnEdit { get { return ColumnEdit ?? View?.GetDefaultEditor(this); } }
        public string GetCaption() { return !string.IsNullOrEmpty(caption) ? caption : SplitName(fieldName); }
        public string GetTextCaption() { return GetCaption(); }
        public string GetDisplayText(object value) { return RealColumnEdit != null ? RealColumnEdit.GetDisplayText(DisplayFormat.IsEmpty ? null : DisplayFormat, value) : DisplayFormat.GetDisplayText(value); }
        public virtual void BestFit() { View?.BestFitColumn(this); }
        public void Group() { if (groupIndex < 0) GroupIndex = View?.Columns.Cast<GridColumn>().Count(c => c.GroupIndex >= 0) ?? 0; }
        public void UnGroup() { GroupIndex = -1; }
        public void ClearFilter() { FilterInfo = ColumnFilterInfo.Empty; }
        public override string ToString() { return GetCaption(); }
        internal void VisibleIndexCore(int index) { visibleIndex = index; }
        string IDataColumnInfo.Caption { get { return GetCaption(); } }
        Type IDataColumnInfo.FieldType { get { return ColumnType; } }
        private void Changed() { View?.LayoutChanged(); }

        internal static string SplitName(string name)
        {
            if (string.IsNullOrEmpty(name)) return string.Empty;
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < name.Length; i++) { if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1])) sb.Append(' '); sb.Append(name[i]); }
            return sb.ToString();
        }
    }

    /// <summary>The columns of a view.</summary>
    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        private Dictionary<string, GridColumn> byField;
        public GridColumnCollection(ColumnView view) { View = view; }
        public event CollectionChangeEventHandler CollectionChanged;
        public ColumnView View { get; private set; }
        public GridColumn this[int index] { get { return (GridColumn)List[index]; } }
        public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public GridColumn Add() { GridColumn c = CreateColumn(); Add(c); return c; }
        public int Add(GridColumn column) { return List.Add(column); }
        public GridColumn AddField(string fieldName) { GridColumn c = CreateColumn(); c.FieldName = fieldName; Add(c); return c; }
        public GridColumn AddVisible(string fieldName) { GridColumn c = AddField(fieldName); c.Visible = true; return c; }
        public GridColumn AddVisible(string fieldName, string caption) { GridColumn c = AddVisible(fieldName); c.Caption = caption; return c; }
        public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) Add(c); }
        public void Insert(int index, GridColumn column) { List.Insert(index, column); }
        public void Remove(GridColumn column) { List.Remove(column); }
        public int IndexOf(GridColumn column) { return List.IndexOf(column); }
        public bool Contains(GridColumn column) { return List.Contains(column); }
        public GridColumn ColumnByName(string name) { return this.FirstOrDefault(c => c.Name == name); }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            if (fieldName == null) return null;
            if (byField == null) { byField = new Dictionary<string, GridColumn>(); foreach (GridColumn c in this) if (!byField.ContainsKey(c.FieldName)) byField[c.FieldName] = c; }
            GridColumn col;
            return byField.TryGetValue(fieldName, out col) ? col : null;
        }

        public void ResetColumnsByFieldsNameCache() { byField = null; }
        protected virtual GridColumn CreateColumn() { return new GridColumn(); }
        internal GridColumn CreateColumnInternal() { return CreateColumn(); }

        protected virtual void UpdateIndexes()
        {
            // A column given an index goes there among the others, which keep their order, as the library moves it.
            List<GridColumn> shown = this.Where(c => c.Visible && c != moved).OrderBy(c => c.VisibleIndex).ToList();
            if (moved != null && moved.Visible) shown.Insert(Math.Min(moved.VisibleIndex, shown.Count), moved);
            int i = 0;
            foreach (GridColumn c in shown) c.VisibleIndexCore(i++);
        }

        protected virtual void RaiseCollectionChanged(CollectionChangeEventArgs e)
        {
            ResetColumnsByFieldsNameCache();
            CollectionChanged?.Invoke(this, e);
            View?.OnColumnsCollectionChanged(e);
        }

        private GridColumn moved;
        internal void UpdateIndexesInternal(GridColumn changed) { moved = changed; try { UpdateIndexes(); } finally { moved = null; } }

        protected override void OnInsertComplete(int index, object value)
        {
            ((GridColumn)value).View = View;
            if (string.IsNullOrEmpty(((GridColumn)value).Name)) ((GridColumn)value).Name = "col" + ((GridColumn)value).FieldName;
            UpdateIndexes();
            RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, value));
        }

        protected override void OnRemoveComplete(int index, object value) { ((GridColumn)value).View = null; UpdateIndexes(); RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, value)); }
        protected override void OnClearComplete() { RaiseCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null)); }
        public new IEnumerator<GridColumn> GetEnumerator() { return InnerList.Cast<GridColumn>().GetEnumerator(); }
    }

    public class GridColumnReadOnlyCollection : ReadOnlyCollectionBase, IEnumerable<GridColumn>
    {
        public GridColumnReadOnlyCollection(IEnumerable<GridColumn> columns) { foreach (GridColumn c in columns) InnerList.Add(c); }
        public GridColumn this[int index] { get { return (GridColumn)InnerList[index]; } }
        public int IndexOf(GridColumn column) { return InnerList.IndexOf(column); }
        public bool Contains(GridColumn column) { return InnerList.Contains(column); }
        public new IEnumerator<GridColumn> GetEnumerator() { return InnerList.Cast<GridColumn>().GetEnumerator(); }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
    }

    /// <summary>The sorted (and grouped) columns of a view, in order.</summary>
    public class GridColumnSortInfoCollection : CollectionBase
    {
        private readonly ColumnView view;
        public GridColumnSortInfoCollection(ColumnView view) { this.view = view; }
        public GridColumnSortInfo this[int index] { get { return (GridColumnSortInfo)List[index]; } }
        public int GroupCount { get; set; }
        public int Add(GridColumnSortInfo info) { return List.Add(info); }
        public void AddRange(GridColumnSortInfo[] infos) { foreach (GridColumnSortInfo i in infos) List.Add(i); Apply(); }
        public void ClearAndAddRange(GridColumnSortInfo[] infos) { InnerList.Clear(); AddRange(infos); }
        public void ClearAndAddRange(GridColumnSortInfo[] infos, int groupCount) { GroupCount = groupCount; ClearAndAddRange(infos); }
        public int IndexOf(GridColumn column) { for (int i = 0; i < Count; i++) if (this[i].Column == column) return i; return -1; }
        internal void SetColumn(GridColumn column, ColumnSortOrder order)
        {
            int i = IndexOf(column);
            if (i >= 0) InnerList.RemoveAt(i);
            if (order != ColumnSortOrder.None) InnerList.Add(new GridColumnSortInfo(column, order));
        }

        protected override void OnClearComplete() { Apply(); }
        /// <summary>Gives the listed columns their sort order (and the others none), then sorts.</summary>
        private void Apply()
        {
            if (view != null)
                foreach (GridColumn c in view.Columns) if (IndexOf(c) < 0) c.SetSortOrderFromSortInfo(ColumnSortOrder.None);
            foreach (GridColumnSortInfo i in this) i.Column.SetSortOrderFromSortInfo(i.SortOrder);
            view?.OnSortInfoChanged();
        }
    }
}

namespace DevExpress.XtraGrid
{
    /// <summary>The special row handles.</summary>
    public static class Constants
    {
        public const int InvalidRowHandle = GridControl.InvalidRowHandle;
        public const int NewItemRowHandle = GridControl.NewItemRowHandle;
        public const int AutoFilterRowHandle = GridControl.AutoFilterRowHandle;
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    /// <summary>Makes a kind of view and its parts.</summary>
    public class BaseInfoRegistrator
    {
        public virtual string ViewName { get { return "BaseView"; } }
        public virtual BaseView CreateView(GridControl grid) { return null; }
        public virtual DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler CreateHandler(BaseView view) { return new DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler(view); }
        public virtual BaseViewPainter CreatePainter(BaseView view) { return new BaseViewPainter(view); }
        public virtual DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateViewInfo(BaseView view) { return new DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo(view); }
        public virtual AppearanceDefaultInfo[] GetDefaultPrintAppearance() { return new AppearanceDefaultInfo[0]; }
        protected virtual DevExpress.XtraGrid.Design.BaseGridDesigner CreateDesigner() { return new DevExpress.XtraGrid.Design.BaseGridDesigner(); }
        protected virtual void RegisterViewPaintStyles() { }
    }

    public class GridInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName { get { return "GridView"; } }
        public override BaseView CreateView(GridControl grid) { return new GridView(grid); }
        public override DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler CreateHandler(BaseView view) { return new DevExpress.XtraGrid.Views.Grid.Handler.GridHandler((GridView)view); }
        public override BaseViewPainter CreatePainter(BaseView view) { return new DevExpress.XtraGrid.Views.Grid.Drawing.GridPainter((GridView)view); }
        public override DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo CreateViewInfo(BaseView view) { return new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo((GridView)view); }
    }
}

namespace DevExpress.XtraGrid.Design
{
    public class BaseGridDesigner { }
}

namespace DevExpress.XtraGrid.FilterEditor
{
    public static class GridCriteriaHelper
    {
        public static bool IsAllowFilterEditorForColumn(ColumnView view, GridColumn column)
        {
            var gv = view as GridView;
            return gv != null && gv.OptionsFilter.AllowFilterEditor && gv.OptionsCustomization.AllowFilter && (column == null || column.OptionsFilter.AllowFilter);
        }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId
    {
        PopupFilterCustom, MenuColumnGroupBox, MenuColumnFindFilterShow, MenuColumnFindFilterHide, MenuColumnExpandAll, MenuColumnCollapseAll,
        MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnClearSorting, MenuColumnColumnCustomization, MenuColumnBestFit,
        MenuColumnBestFitAllColumns, FilterClearFilter, FilterClearFilterAll, EditFilterString, MenuColumnUnGroup, MenuColumnGroup, MenuColumnShowGroupPanel
    }

    /// <summary>English texts of the grid.</summary>
    public class GridLocalizer : DevExpress.Utils.Localization.XtraLocalizer<GridStringId>
    {
        public static GridLocalizer Active { get; set; } = new GridLocalizer();

        public override string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.PopupFilterCustom: return "(Custom)";
                case GridStringId.MenuColumnGroupBox: return "Group By Box";
                case GridStringId.MenuColumnFindFilterShow: return "Show Find Panel";
                case GridStringId.MenuColumnFindFilterHide: return "Hide Find Panel";
                case GridStringId.FilterClearFilter: return "Filter";
                case GridStringId.FilterClearFilterAll: return "Clear Filter";
                case GridStringId.EditFilterString: return "Filter Editor...";
                case GridStringId.MenuColumnColumnCustomization: return "Column Chooser";
                case GridStringId.MenuColumnBestFitAllColumns: return "Best Fit (all columns)";
                case GridStringId.MenuColumnGroup: return "Group By This Column";
                default: return GridColumn.SplitName(id.ToString().Replace("MenuColumn", string.Empty));
            }
        }
    }
}
