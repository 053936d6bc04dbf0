// A plain stand-in for the DevExpress grid views (DevExpress.XtraGrid.Views.*), written from the project's
// callers. A view holds its columns (made from the data source when it has none), its rows as the data
// controller gives them after the column filters, the active filter, CustomRowFilter and the sort, the focused
// row and column, the selection, and an in-place editor per cell; it raises the events the project handles.
// Grouping, master-detail, printing and painting only keep their settings.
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
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum ScrollVisibility { Never, Always, Auto }
    public enum GridAnimationType { Default, NeverAnimate, AnimateAllContent, AnimateFocusedItem }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; private set; }
        public int FocusedRowHandle { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedColumnChangedEventArgs : EventArgs
    {
        public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn) { PrevFocusedColumn = prevFocusedColumn; FocusedColumn = focusedColumn; }
        public GridColumn PrevFocusedColumn { get; private set; }
        public GridColumn FocusedColumn { get; private set; }
    }

    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);

    public class ColumnEventArgs : EventArgs { public ColumnEventArgs(GridColumn column) { Column = column; } public GridColumn Column { get; private set; } }
    public delegate void ColumnEventHandler(object sender, ColumnEventArgs e);
    public class RowEventArgs : EventArgs { public RowEventArgs(int rowHandle) { RowHandle = rowHandle; } public int RowHandle { get; private set; } }
    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public class RowObjectEventArgs : RowEventArgs { public RowObjectEventArgs(int rowHandle, object row) : base(rowHandle) { Row = row; } public object Row { get; private set; } }
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);

    public class RowAllowEventArgs : RowEventArgs
    {
        public RowAllowEventArgs(int rowHandle, bool allow) : base(rowHandle) { Allow = allow; }
        public bool Allow { get; set; }
    }

    public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);

    public class ValidateRowEventArgs : RowObjectEventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row) : base(rowHandle, row) { }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }

    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);

    public class InvalidRowExceptionEventArgs : ExceptionEventArgs
    {
        public InvalidRowExceptionEventArgs(string errorText, Exception exception, int rowHandle, object row) : base(errorText, exception) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; private set; }
        public object Row { get; private set; }
    }

    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);

    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGetAction, object row)
        {
            Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; IsGetData = isGetAction; Row = row;
        }

        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public object Value { get; set; }
        public bool IsGetData { get; private set; }
        public bool IsSetData { get { return !IsGetData; } }
        public object Row { get; private set; }
    }

    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, int listSourceRowIndex, object value, string displayText)
        {
            Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; DisplayText = displayText;
        }

        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public object Value { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object value1, object value2, ColumnSortOrder sortOrder, int listSourceRowIndex1, int listSourceRowIndex2)
        {
            Column = column; Value1 = value1; Value2 = value2; SortOrder = sortOrder; ListSourceRowIndex1 = listSourceRowIndex1; ListSourceRowIndex2 = listSourceRowIndex2;
        }

        public GridColumn Column { get; private set; }
        public object Value1 { get; private set; }
        public object Value2 { get; private set; }
        public ColumnSortOrder SortOrder { get; private set; }
        public int ListSourceRowIndex1 { get; private set; }
        public int ListSourceRowIndex2 { get; private set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class RowFilterEventArgs : EventArgs
    {
        public RowFilterEventArgs(int listSourceRow, bool visible) { ListSourceRow = listSourceRow; Visible = visible; }
        public int ListSourceRow { get; private set; }
        public bool Visible { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) { Cache = cache; Bounds = bounds; Appearance = appearance ?? new AppearanceObject(); }
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);

    public class CustomDrawObjectEventArgs : CustomDrawEventArgs
    {
        public CustomDrawObjectEventArgs(GraphicsCache cache, ObjectInfoArgs info, AppearanceObject appearance) : base(cache, info?.Bounds ?? Rectangle.Empty, appearance) { Info = info; }
        public ObjectInfoArgs Info { get; private set; }
    }

    public delegate void CustomDrawObjectEventHandler(object sender, CustomDrawObjectEventArgs e);

    public class RowObjectCustomDrawEventArgs : CustomDrawObjectEventArgs
    {
        public RowObjectCustomDrawEventArgs(GraphicsCache cache, int rowHandle, ObjectInfoArgs info, AppearanceObject appearance) : base(cache, info, appearance) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
    }

    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object cellValue, string displayText)
            : base(cache, bounds, appearance) { RowHandle = rowHandle; Column = column; CellValue = cellValue; DisplayText = displayText; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
        public string DisplayText { get; set; }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    /// <summary>A cell: a row and a column.</summary>
    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
    }

    public class MRUViewFilterCollection : CollectionBase { public void Add(object filter) { List.Add(filter); } }

    public class ColumnViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public EditorShowMode EditorShowMode { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool FocusLeaveOnTab { get; set; }
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool CacheValuesOnRowUpdating { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
    }

    public class ColumnViewOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }

    public class ColumnViewOptionsView
    {
        public bool ShowViewCaption { get; set; }
        public virtual ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public virtual GridAnimationType AnimationType { get; set; }
        public GridAnimationType GetAnimationType() { return AnimationType; }
    }

    public class ColumnViewOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool ShowAllTableValuesInCheckedFilterPopup { get; set; } = true;
        public virtual bool UseNewCustomFilterDialog { get; set; }
        public virtual DefaultBoolean AllowAutoFilterConditionChange { get; set; } = DefaultBoolean.Default;
        public int MaxCheckedListItemCount { get; set; }
    }

    public class ColumnViewOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;
        public bool AlwaysVisible { get; set; }
    }

    public class BaseViewPainter
    {
        public BaseViewPainter(BaseView view) { View = view; }
        public BaseView View { get; private set; }
    }

    /// <summary>
    /// The base of the views: a component shown by a grid control, with its layout saved and restored as XML.
    /// </summary>
    public class BaseView : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private GridControl gridControl;
        private string name = string.Empty;
        private object tag;
        private BaseInfoRegistrator baseInfo;
        private OptionsLayoutBase optionsLayout;
        private int updateCount;

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public event EventHandler DataSourceChanged;

        public virtual GridControl GridControl
        {
            get { return gridControl; }
            set
            {
                if (gridControl == value) return;
                GridControl old = gridControl;
                gridControl = value;
                if (value != null) value.ViewCollection.Add(this);
                OnGridControlChanged(old);
            }
        }

        public virtual string Name { get { return name; } set { name = value ?? string.Empty; } }
        public virtual object Tag { get { return tag; } set { tag = value; } }
        public virtual BaseInfoRegistrator BaseInfo { get { return baseInfo ?? (baseInfo = CreateBaseInfo()); } }
        protected virtual BaseInfoRegistrator CreateBaseInfo() { return new BaseInfoRegistrator(); }
        protected virtual string ViewName { get { return BaseInfo.ViewName; } }
        public virtual object DataSource { get { return gridControl?.DataSource; } }
        public virtual bool IsVisible { get { return gridControl != null && gridControl.Visible && gridControl.MainView == this; } }
        public virtual bool IsLoading { get { return false; } }
        public virtual bool IsDetailView { get { return false; } }
        public virtual int DetailLevel { get { return 0; } }
        public virtual string LevelName { get { return string.Empty; } }
        public virtual BaseView SourceView { get { return null; } }
        public virtual object SourceRow { get { return null; } }
        public virtual int SourceRowHandle { get { return GridControl.InvalidRowHandle; } }
        public virtual bool IsFocusedView { get { return gridControl != null && gridControl.ContainsFocus; } }
        public virtual bool IsDefaultState { get { return true; } }
        public virtual bool IsEditing { get { return false; } }
        public virtual bool IsZoomedView { get { return false; } }
        public virtual bool WorkAsLookup { get { return false; } }
        public virtual bool SynchronizeClones { get; set; } = true;
        public virtual string PaintStyleName { get; set; } = "Default";
        public string ActivePaintStyleName { get { return PaintStyleName; } }
        public BaseView ParentView { get; set; }
        public ViewRepository ViewRepository { get { return null; } }
        public BorderStyles BorderStyle { get; set; }
        public bool IsServerMode { get { return false; } }
        public bool IsUpdateLocked { get { return updateCount > 0; } }
        public OptionsLayoutBase OptionsLayout { get { return optionsLayout ?? (optionsLayout = CreateOptionsLayout()); } }
        protected virtual OptionsLayoutBase CreateOptionsLayout() { return new OptionsLayoutBase(); }

        public virtual void BeginUpdate() { updateCount++; }
        public virtual void EndUpdate() { if (updateCount > 0 && --updateCount == 0) LayoutChanged(); }
        public void CancelUpdate() { if (updateCount > 0) updateCount--; }
        public virtual void LayoutChanged() { if (updateCount == 0) gridControl?.RefreshDisplay(); }
        public virtual void Invalidate() { gridControl?.Invalidate(true); }
        public virtual void RefreshData() { }
        public void Focus() { gridControl?.Focus(); }
        public void CheckLoaded() { }
        public Cursor GetCursor() { return gridControl?.Cursor ?? Cursors.Default; }
        public void SetCursor(Cursor cursor) { if (gridControl != null) gridControl.Cursor = cursor; }
        protected virtual void OnGridControlChanged(GridControl prevControl) { OnDataSourceChanged(); }
        protected internal virtual void OnDataSourceChanged() { DataSourceChanged?.Invoke(this, EventArgs.Empty); }
        protected virtual void OnVisibleChanged() { }

        public void SaveLayoutToXml(string xmlFile) { SaveLayoutCore(new XmlXtraSerializer(), xmlFile, OptionsLayout); }
        public void SaveLayoutToXml(string xmlFile, OptionsLayoutBase options) { SaveLayoutCore(new XmlXtraSerializer(), xmlFile, options); }
        public void SaveLayoutToStream(System.IO.Stream stream) { SaveLayoutCore(new XmlXtraSerializer(), stream, OptionsLayout); }
        public void RestoreLayoutFromXml(string xmlFile) { RestoreLayoutCore(new XmlXtraSerializer(), xmlFile, OptionsLayout); }
        public void RestoreLayoutFromXml(string xmlFile, OptionsLayoutBase options) { RestoreLayoutCore(new XmlXtraSerializer(), xmlFile, options); }
        public void RestoreLayoutFromStream(System.IO.Stream stream) { RestoreLayoutCore(new XmlXtraSerializer(), stream, OptionsLayout); }

        /// <summary>
        /// The options argument is ignored here, so the same objects are written whatever it
        /// allows; in DevExpress, OptionsLayoutBase decides which groups of settings are saved or
        /// restored.
        /// </summary>
        protected virtual void SaveLayoutCore(XtraSerializer serializer, object path, OptionsLayoutBase options)
        {
            XtraObjectInfo[] objects = GetLayoutObjects();
            if (path is System.IO.Stream s) serializer.SerializeObjects(objects, s, ViewName); else serializer.SerializeObjects(objects, path.ToString(), ViewName);
        }

        protected virtual void RestoreLayoutCore(XtraSerializer serializer, object path, OptionsLayoutBase options)
        {
            XtraObjectInfo[] objects = GetLayoutObjects();
            if (path is System.IO.Stream s) serializer.DeserializeObjects(objects, s, ViewName); else serializer.DeserializeObjects(objects, path.ToString(), ViewName);
            LayoutChanged();
        }

        protected virtual XtraObjectInfo[] GetLayoutObjects() { return new[] { new XtraObjectInfo("View", this) }; }

        protected internal void RaiseClick(EventArgs e) { Click?.Invoke(this, e); }
        protected internal void RaiseDoubleClick(EventArgs e) { DoubleClick?.Invoke(this, e); }
        protected internal void RaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, e); }
        protected internal void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, e); }
        protected internal void RaiseMouseMove(MouseEventArgs e) { MouseMove?.Invoke(this, e); }
        protected internal void RaiseKeyDown(KeyEventArgs e) { KeyDown?.Invoke(this, e); }
        protected internal void RaiseKeyUp(KeyEventArgs e) { KeyUp?.Invoke(this, e); }
        protected internal void RaiseKeyPress(KeyPressEventArgs e) { KeyPress?.Invoke(this, e); }
        protected internal void RaiseGotFocus(EventArgs e) { GotFocus?.Invoke(this, e); }
        protected internal void RaiseLostFocus(EventArgs e) { LostFocus?.Invoke(this, e); }
    }

    /// <summary>A view of rows and columns over the data controller.</summary>
    public class ColumnView : BaseView
    {
        public const int NewItemRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;
        private readonly BaseGridController dataController = new BaseGridController();
        private GridColumnCollection columns;
        private GridColumnSortInfoCollection sortInfo;
        private ColumnViewOptionsBehavior optionsBehavior;
        private ColumnViewOptionsSelection optionsSelection;
        private ColumnViewOptionsView optionsView;
        private ColumnViewOptionsFilter optionsFilter;
        private int focusedRowHandle = GridControl.InvalidRowHandle, lastRowCount = -1, selectionLock;
        private GridColumn focusedColumn;
        private CriteriaOperator activeFilter;
        private bool activeFilterEnabled = true, populating;
        private readonly HashSet<int> selectedRows = new HashSet<int>();
        private readonly Dictionary<GridColumn, string> columnErrors = new Dictionary<GridColumn, string>();
        private BaseEdit activeEditor;
        private GridColumn editingColumn;
        private int editingRow = GridControl.InvalidRowHandle;

        public ColumnView() : this(null) { }

        public ColumnView(GridControl ownerGrid)
        {
            dataController.UnboundValueGetter = (row, field) => GetUnboundValue(row, field, null, true);
            dataController.UnboundValueSetter = (row, field, value) => GetUnboundValue(row, field, value, false);
            dataController.ListChanged += (s, e) => OnDataControllerChanged();
            if (ownerGrid != null) GridControl = ownerGrid;
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event InvalidValueExceptionEventHandler InvalidValueException;
        /// <summary>
        /// ValidateRow and InvalidRowException are declared but never raised in this stub, and
        /// UpdateCurrentRow only closes the editor; in DevExpress, ValidateRow is raised when a
        /// modified row is posted or loses focus.
        /// </summary>
        public event ValidateRowEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event RowAllowEventHandler BeforeLeaveRow;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event RowFilterEventHandler CustomRowFilter;
        public event EventHandler StartSorting;
        public event EventHandler EndSorting;
        public event EventHandler ColumnFilterChanged;
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event EventHandler RowCountChanged;

        public BaseGridController DataController { get { return dataController; } }
        public GridColumnCollection Columns { get { return columns ?? (columns = CreateColumnCollection()); } }
        protected virtual GridColumnCollection CreateColumnCollection() { return new GridColumnCollection(this); }
        public GridColumnSortInfoCollection SortInfo { get { return sortInfo ?? (sortInfo = new GridColumnSortInfoCollection(this)); } }
        public ColumnViewOptionsBehavior OptionsBehavior { get { return optionsBehavior ?? (optionsBehavior = CreateOptionsBehavior()); } }
        public ColumnViewOptionsSelection OptionsSelection { get { return optionsSelection ?? (optionsSelection = CreateOptionsSelection()); } }
        public ColumnViewOptionsView OptionsView { get { return optionsView ?? (optionsView = CreateOptionsView()); } }
        public ColumnViewOptionsFilter OptionsFilter { get { return optionsFilter ?? (optionsFilter = CreateOptionsFilter()); } }
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();
        protected virtual ColumnViewOptionsBehavior CreateOptionsBehavior() { return new ColumnViewOptionsBehavior(); }
        protected virtual ColumnViewOptionsSelection CreateOptionsSelection() { return new ColumnViewOptionsSelection(); }
        protected virtual ColumnViewOptionsView CreateOptionsView() { return new ColumnViewOptionsView(); }
        protected virtual ColumnViewOptionsFilter CreateOptionsFilter() { return new ColumnViewOptionsFilter(); }
        public object Images { get; set; }
        public MRUViewFilterCollection MRUFilters { get; } = new MRUViewFilterCollection();

        public virtual int RowCount { get { return dataController.VisibleCount; } }
        public int DataRowCount { get { return dataController.VisibleCount; } }
        public bool IsEmpty { get { return RowCount == 0; } }
        public bool IsFirstRow { get { return focusedRowHandle == 0; } }
        public bool IsLastRow { get { return focusedRowHandle == RowCount - 1; } }
        public bool IsLastVisibleRow { get { return IsLastRow; } }
        public virtual bool IsMultiSelect { get { return OptionsSelection.MultiSelect; } }
        public virtual bool Editable { get { return OptionsBehavior.Editable && !OptionsBehavior.ReadOnly; } }
        public virtual BaseEdit ActiveEditor { get { return activeEditor; } }
        public override bool IsEditing { get { return activeEditor != null; } }
        public bool IsEditorFocused { get { return activeEditor != null && activeEditor.ContainsFocus; } }
        public virtual object EditingValue { get { return activeEditor?.EditValue; } set { if (activeEditor != null) activeEditor.EditValue = value; } }
        public virtual bool EditingValueModified { get { return activeEditor != null && activeEditor.IsModified; } }
        /// <summary>
        /// This is always false in this stub, so it never reports unsaved edits; in DevExpress it
        /// is true while the focused row holds values that are modified but not yet posted.
        /// </summary>
        public virtual bool FocusedRowModified { get { return false; } }
        public virtual object FocusedValue { get { return focusedColumn != null ? GetRowCellValue(focusedRowHandle, focusedColumn) : null; } }
        public virtual bool HasColumnErrors { get { return columnErrors.Count > 0; } }
        /// <summary>
        /// Whether the panel shows depends here only on a filter being set, with
        /// OptionsView.ShowFilterPanelMode ignored; in DevExpress, ShowAlways keeps the panel shown
        /// even with no filter and Never hides it even when a filter is set.
        /// </summary>
        public virtual bool IsShowFilterPanel { get { return !ReferenceEquals(GetCombinedFilter(), null); } }
        public virtual string FilterPanelText { get { return CriteriaOperator.ToString(GetCombinedFilter()); } }
        public string RowFilter { get { return FilterPanelText; } }
        public int SelectedRowsCount { get { return selectedRows.Count; } }
        /// <summary>
        /// The find text is only stored here and takes no part in GetCombinedFilter, so it hides no
        /// rows; in DevExpress, setting FindFilterText filters the view as the find panel does.
        /// </summary>
        public string FindFilterText { get; set; } = string.Empty;
        public bool FindPanelVisible { get; set; }
        public void ShowFindPanel() { FindPanelVisible = true; }
        public void HideFindPanel() { FindPanelVisible = false; }
        public override object DataSource { get { return dataController.DataSource; } }
        public GridColumnReadOnlyCollection SortedColumns { get { return new GridColumnReadOnlyCollection(SortInfo.Cast<GridColumnSortInfo>().Select(s => s.Column)); } }
        public GridColumnReadOnlyCollection GroupedColumns { get { return new GridColumnReadOnlyCollection(Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex)); } }
        /// <summary>
        /// The setter ignores its value in this stub; in DevExpress, setting GroupCount turns the
        /// first sorted columns, up to that count, into grouping columns.
        /// </summary>
        public int GroupCount { get { return GroupedColumns.Count; } set { } }
        public GridColumnReadOnlyCollection VisibleColumns { get { return new GridColumnReadOnlyCollection(Columns.Where(c => c.Visible && c.GroupIndex < 0).OrderBy(c => c.VisibleIndex)); } }

        public virtual int FocusedRowHandle
        {
            get { return focusedRowHandle; }
            set { SetFocusedRowHandleCore(value); }
        }

        public GridColumn FocusedColumn
        {
            get { return focusedColumn; }
            set
            {
                if (focusedColumn == value) return;
                CloseEditor();
                GridColumn prev = focusedColumn;
                focusedColumn = value;
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(prev, value));
                GridControl?.RefreshDisplay();
            }
        }

        /// <summary>Moves the focus; BeforeLeaveRow may keep it, and FocusedRowChanged tells the change.</summary>
        protected virtual void SetFocusedRowHandleCore(int newHandle)
        {
            if (newHandle != GridControl.InvalidRowHandle && newHandle != GridControl.NewItemRowHandle && newHandle != GridControl.AutoFilterRowHandle)
                newHandle = RowCount == 0 ? GridControl.InvalidRowHandle : Math.Max(0, Math.Min(newHandle, RowCount - 1));
            if (newHandle == focusedRowHandle) return;
            if (!CloseEditor()) return;
            if (IsValidRowHandle(focusedRowHandle) && !RaiseBeforeLeaveRow(new RowAllowEventArgs(focusedRowHandle, true))) return;
            int prev = focusedRowHandle;
            focusedRowHandle = newHandle;
            if (!IsMultiSelect) { selectedRows.Clear(); if (IsValidRowHandle(newHandle)) selectedRows.Add(newHandle); }
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, newHandle));
            GridControl?.RefreshDisplay();
        }

        protected virtual bool RaiseBeforeLeaveRow(RowAllowEventArgs e) { BeforeLeaveRow?.Invoke(this, e); return e.Allow; }

        public bool IsValidRowHandle(int rowHandle) { return dataController.IsValidRowHandle(rowHandle); }
        public bool IsDataRow(int rowHandle) { return IsValidRowHandle(rowHandle); }
        public bool IsNewItemRow(int rowHandle) { return rowHandle == GridControl.NewItemRowHandle; }
        public int GetDataSourceRowIndex(int rowHandle) { return dataController.GetListSourceRowIndex(rowHandle); }
        public int GetRowHandle(int dataSourceIndex) { int h = dataController.GetControllerRow(dataSourceIndex); return h >= 0 ? h : GridControl.InvalidRowHandle; }
        public int GetFocusedDataSourceRowIndex() { return GetDataSourceRowIndex(focusedRowHandle); }
        public int GetVisibleIndex(int rowHandle) { return IsValidRowHandle(rowHandle) ? rowHandle : -1; }
        public int GetVisibleRowHandle(int rowVisibleIndex) { return IsValidRowHandle(rowVisibleIndex) ? rowVisibleIndex : GridControl.InvalidRowHandle; }
        public object GetRow(int rowHandle) { return dataController.GetRow(rowHandle); }
        public object GetFocusedRow() { return GetRow(focusedRowHandle); }
        public System.Data.DataRow GetDataRow(int rowHandle) { return (GetRow(rowHandle) as System.Data.DataRowView)?.Row; }
        public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(focusedRowHandle, column); }
        public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(focusedRowHandle, fieldName); }
        public object GetRowCellValue(int rowHandle, string fieldName) { GridColumn c = Columns.ColumnByFieldName(fieldName); return c != null ? GetRowCellValue(rowHandle, c) : dataController.GetRowValue(rowHandle, fieldName); }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            if (column == null || !IsValidRowHandle(rowHandle)) return null;
            if (column.UnboundType != UnboundColumnType.Bound) return GetUnboundValue(GetDataSourceRowIndex(rowHandle), column.FieldName, null, true);
            return dataController.GetRowValue(rowHandle, column.FieldName);
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName) { return GetRowCellDisplayText(rowHandle, Columns.ColumnByFieldName(fieldName)); }
        public virtual string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null) return string.Empty;
            object value = GetRowCellValue(rowHandle, column);
            CustomColumnDisplayTextEventArgs e = new CustomColumnDisplayTextEventArgs(column, GetDataSourceRowIndex(rowHandle), value, column.GetDisplayText(value));
            if (CustomColumnDisplayText != null) CustomColumnDisplayText(this, e);
            return e.DisplayText;
        }
        public void SetRowCellValue(int rowHandle, GridColumn column, object value) { SetRowCellValueCore(rowHandle, column, value, false); }
        public void SetRowCellValue(int rowHandle, string fieldName, object value) { SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName), value); }
        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(focusedRowHandle, column, value); }
        public void SetFocusedValue(object value) { SetFocusedRowCellValue(focusedColumn, value); }

        /// <summary>Writes a cell's value: CellValueChanging, the data source, then CellValueChanged.</summary>
        protected virtual void SetRowCellValueCore(int rowHandle, GridColumn column, object value, bool fromEditor)
        {
            if (column == null || !IsValidRowHandle(rowHandle)) return;
            // CellValueChanging is raised here for every programmatic SetRowCellValue, while
            // OnActiveEditor_ValueChanging does nothing, so typing in the editor never raises it;
            // in DevExpress it is raised while the user changes the value in the in-place editor,
            // not by SetRowCellValue.
            RaiseCellValueChanging(new CellValueChangedEventArgs(rowHandle, column, value));
            dataController.SetRowValue(rowHandle, column.FieldName, value);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            GridControl?.RefreshDisplay();
        }

        protected virtual void RaiseCellValueChanging(CellValueChangedEventArgs e) { CellValueChanging?.Invoke(this, e); }

        private object GetUnboundValue(int listSourceRow, string fieldName, object value, bool get)
        {
            GridColumn column = Columns.ColumnByFieldName(fieldName);
            if (column == null) return null;
            var e = new CustomColumnDataEventArgs(column, listSourceRow, value, get, dataController.GetListSourceRow(listSourceRow));
            CustomUnboundColumnData?.Invoke(this, e);
            return e.Value;
        }

        /// <summary>Makes a column for each field of the data source.</summary>
        public void PopulateColumns()
        {
            populating = true;
            try
            {
                Columns.Clear();
                foreach (PropertyDescriptor p in dataController.Columns)
                {
                    if (!p.IsBrowsable) continue;
                    GridColumn c = Columns.CreateColumnInternal();
                    c.FieldName = p.Name; c.Caption = p.DisplayName == p.Name ? GridColumn.SplitName(p.Name) : p.DisplayName; c.Visible = true;
                    Columns.Add(c);
                }
            }
            finally { populating = false; }
            LayoutChanged();
        }

        public void PopulateColumns(object dataSource) { dataController.DataSource = dataSource; PopulateColumns(); }

        protected internal override void OnDataSourceChanged()
        {
            HideEditor();
            dataController.DataSource = GridControl?.DataSource;
            if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && dataController.Columns.Count > 0) PopulateColumns();
            base.OnDataSourceChanged();
        }

        public override void RefreshData() { ApplyColumnsFilter(); }
        public void RefreshRow(int rowHandle) { LayoutChanged(); }
        public void RefreshRowCell(int rowHandle, GridColumn column) { LayoutChanged(); }
        public void BeginDataUpdate() { dataController.BeginUpdate(); BeginUpdate(); }
        public void EndDataUpdate() { dataController.EndUpdate(); EndUpdate(); }
        public void BeginSort() { dataController.BeginUpdate(); }
        public void EndSort() { dataController.EndUpdate(); }

        private void OnDataControllerChanged()
        {
            if (RowCount != lastRowCount) { lastRowCount = RowCount; RowCountChanged?.Invoke(this, EventArgs.Empty); }
            selectedRows.RemoveWhere(r => !IsValidRowHandle(r));
            if (!IsValidRowHandle(focusedRowHandle) && focusedRowHandle != GridControl.NewItemRowHandle || focusedRowHandle == GridControl.InvalidRowHandle && RowCount > 0)
            {
                int prev = focusedRowHandle;
                focusedRowHandle = RowCount == 0 ? GridControl.InvalidRowHandle : Math.Max(0, Math.Min(prev, RowCount - 1));
                if (!IsMultiSelect && IsValidRowHandle(focusedRowHandle)) selectedRows.Add(focusedRowHandle);
                if (prev != focusedRowHandle) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, focusedRowHandle));
            }
            LayoutChanged();
        }

        internal void OnColumnsCollectionChanged(CollectionChangeEventArgs e) { if (!populating) LayoutChanged(); }
        internal void UpdateVisibleIndexes(GridColumn changed) { Columns.UpdateIndexesInternal(changed); ColumnPositionChanged?.Invoke(changed, EventArgs.Empty); }
        public event EventHandler ColumnPositionChanged;

        /// <summary>Writes the visible columns and rows as CSV (the options' separator) or as an HTML table.</summary>
        public void Export(DevExpress.XtraPrinting.ExportTarget target, string filePath, DevExpress.XtraPrinting.ExportOptionsBase options)
        {
            List<GridColumn> columns = VisibleColumns.Cast<GridColumn>().ToList();
            var csv = options as DevExpress.XtraPrinting.CsvExportOptions;
            var sb = new System.Text.StringBuilder();
            Func<int, IEnumerable<string>> row = r => columns.Select(c => r < 0 ? c.GetCaption() : GetRowCellDisplayText(r, c));
            for (int r = -1; r < RowCount; r++)
            {
                if (target == DevExpress.XtraPrinting.ExportTarget.Html)
                    sb.Append("<tr>").Append(string.Concat(row(r).Select(t => "<td>" + System.Net.WebUtility.HtmlEncode(t) + "</td>"))).AppendLine("</tr>");
                else
                    sb.AppendLine(string.Join(csv != null ? csv.Separator : ",", row(r)));
            }
            string text = target == DevExpress.XtraPrinting.ExportTarget.Html ? "<html><body><table>" + sb + "</table></body></html>" : sb.ToString();
            System.IO.File.WriteAllText(filePath, text, csv != null && csv.Encoding != null ? csv.Encoding : System.Text.Encoding.UTF8);
        }
        internal RepositoryItem GetDefaultEditor(GridColumn column) { return column.ColumnType == typeof(bool) ? new RepositoryItemCheckEdit() : new RepositoryItemTextEdit(); }

        // Filtering
        public virtual CriteriaOperator ActiveFilterCriteria { get { return activeFilter; } set { activeFilter = value; ApplyColumnsFilter(); } }
        public string ActiveFilterString { get { return CriteriaOperator.ToString(activeFilter); } set { ActiveFilterCriteria = CriteriaOperator.Parse(value); } }
        public bool ActiveFilterEnabled { get { return activeFilterEnabled; } set { activeFilterEnabled = value; ApplyColumnsFilter(); } }
        public ViewFilter ActiveFilter { get { return new ViewFilter(this); } }
        public void ClearColumnsFilter() { dataController.BeginUpdate(); foreach (GridColumn c in Columns) c.FilterInfo = ColumnFilterInfo.Empty; activeFilter = null; dataController.CancelUpdate(); ApplyColumnsFilter(); }
        public void ApplyColumnsFilter() { ApplyColumnsFilterCore(true, false); }

        /// <summary>
        /// Both arguments are ignored in this stub, so MRUFilters never gains the applied filter;
        /// in DevExpress, updateMru adds the applied filter to the view's list of recently used
        /// filters.
        /// </summary>
        protected virtual void ApplyColumnsFilterCore(bool updateMru, bool ignoreActiveFilter)
        {
            dataController.FilterCriteria = activeFilterEnabled ? GetCombinedFilter() : null;
            dataController.CustomRowFilter = CustomRowFilter == null ? null : row =>
            {
                var e = new RowFilterEventArgs(row, true);
                CustomRowFilter(this, e);
                return !e.Handled || e.Visible;
            };
            dataController.RefreshData();
            ColumnFilterChanged?.Invoke(this, EventArgs.Empty);
        }

        private CriteriaOperator GetCombinedFilter()
        {
            var parts = new List<CriteriaOperator> { activeFilter };
            foreach (GridColumn c in Columns) parts.Add(c.FilterInfo.GetCriteria(c));
            return GroupOperator.Combine(GroupOperatorType.And, parts.ToArray());
        }

        internal void OnColumnFilterChanged(GridColumn column) { ApplyColumnsFilter(); }
        protected virtual ColumnFilterInfo CreateFilterRowInfo(GridColumn column, object value) { return value == null ? ColumnFilterInfo.Empty : new ColumnFilterInfo(ColumnFilterType.AutoFilter, value, CreateAutoFilterCriterion(column, ResolveAutoFilterCondition(column), value, value.ToString()), string.Empty); }
        public void SetAutoFilterValue(GridColumn column, object value) { column.FilterInfo = CreateFilterRowInfo(column, value); }
        protected AutoFilterCondition ResolveAutoFilterCondition(GridColumn column) { AutoFilterCondition c = column.OptionsFilter.AutoFilterCondition; return c != AutoFilterCondition.Default ? c : column.ColumnType == typeof(string) ? AutoFilterCondition.Like : AutoFilterCondition.Equals; }

        protected CriteriaOperator CreateAutoFilterCriterion(GridColumn column, AutoFilterCondition condition, object value, string strVal)
        {
            var prop = new OperandProperty(column.FieldName);
            switch (condition)
            {
                case AutoFilterCondition.Like: case AutoFilterCondition.BeginsWith: return new FunctionOperator(FunctionOperatorType.StartsWith, prop, new OperandValue(strVal));
                case AutoFilterCondition.Contains: return new FunctionOperator(FunctionOperatorType.Contains, prop, new OperandValue(strVal));
                case AutoFilterCondition.EndsWith: return new FunctionOperator(FunctionOperatorType.EndsWith, prop, new OperandValue(strVal));
                case AutoFilterCondition.DoesNotContain: return new UnaryOperator(UnaryOperatorType.Not, new FunctionOperator(FunctionOperatorType.Contains, prop, new OperandValue(strVal)));
                case AutoFilterCondition.DoesNotEqual: return new BinaryOperator(prop, new OperandValue(value), BinaryOperatorType.NotEqual);
                case AutoFilterCondition.Greater: return new BinaryOperator(prop, new OperandValue(value), BinaryOperatorType.Greater);
                case AutoFilterCondition.GreaterOrEqual: return new BinaryOperator(prop, new OperandValue(value), BinaryOperatorType.GreaterOrEqual);
                case AutoFilterCondition.Less: return new BinaryOperator(prop, new OperandValue(value), BinaryOperatorType.Less);
                case AutoFilterCondition.LessOrEqual: return new BinaryOperator(prop, new OperandValue(value), BinaryOperatorType.LessOrEqual);
                default: return new BinaryOperator(prop, new OperandValue(value), BinaryOperatorType.Equal);
            }
        }

        // Sorting
        internal void OnColumnSortChanged(GridColumn column) { SortInfo.SetColumn(column, column.SortOrder); OnSortInfoChanged(); }

        internal void OnSortInfoChanged()
        {
            StartSorting?.Invoke(this, EventArgs.Empty);
            List<GridColumnSortInfo> sorts = SortInfo.Cast<GridColumnSortInfo>().ToList();
            dataController.SortComparison = sorts.Count == 0 ? null : (a, b) =>
            {
                foreach (GridColumnSortInfo s in sorts)
                {
                    int r = CompareRows(s.Column, a, b, s.SortOrder);
                    if (r != 0) return s.SortOrder == ColumnSortOrder.Descending ? -r : r;
                }
                return a.CompareTo(b);
            };
            dataController.RefreshData();
            EndSorting?.Invoke(this, EventArgs.Empty);
        }

        private int CompareRows(GridColumn column, int row1, int row2, ColumnSortOrder order)
        {
            object v1 = GetUnboundOrBound(column, row1), v2 = GetUnboundOrBound(column, row2);
            if (column.SortMode == ColumnSortMode.Custom && CustomColumnSort != null)
            {
                var e = new CustomColumnSortEventArgs(column, v1, v2, order, row1, row2);
                CustomColumnSort(this, e);
                if (e.Handled) return order == ColumnSortOrder.Descending ? -e.Result : e.Result;
            }
            if (column.SortMode == ColumnSortMode.DisplayText) return string.Compare(column.GetDisplayText(v1), column.GetDisplayText(v2), StringComparison.CurrentCulture);
            return CriteriaOperator.Compare(v1, v2);
        }

        private object GetUnboundOrBound(GridColumn column, int listSourceRow)
        {
            return column.UnboundType != UnboundColumnType.Bound ? GetUnboundValue(listSourceRow, column.FieldName, null, true) : dataController.GetListSourceRowValue(listSourceRow, column.FieldName);
        }

        internal virtual void OnColumnHeaderClick(GridColumn column)
        {
            if (column == null || !CanSortColumn(column)) return;
            OnBeforeMouseSortColumn();
            column.SortOrder = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
        }

        protected virtual void OnBeforeMouseSortColumn() { }
        public virtual bool CanSortColumn(GridColumn column) { return column != null && column.OptionsColumn.AllowSort != DefaultBoolean.False; }
        public virtual bool CanResizeColumn(GridColumn column) { return column != null && column.OptionsColumn.AllowSize; }

        // Selection
        public int[] GetSelectedRows() { return selectedRows.OrderBy(r => r).ToArray(); }
        public bool IsRowSelected(int rowHandle) { return selectedRows.Contains(rowHandle); }
        public void SelectRow(int rowHandle) { if (IsValidRowHandle(rowHandle) && selectedRows.Add(rowHandle)) OnSelectionChanged(new DevExpress.Data.SelectionChangedEventArgs(CollectionChangeAction.Add, rowHandle)); }
        public void UnselectRow(int rowHandle) { if (selectedRows.Remove(rowHandle)) OnSelectionChanged(new DevExpress.Data.SelectionChangedEventArgs(CollectionChangeAction.Remove, rowHandle)); }
        public void SelectRange(int startRowHandle, int endRowHandle) { BeginSelection(); for (int r = Math.Min(startRowHandle, endRowHandle); r <= Math.Max(startRowHandle, endRowHandle); r++) SelectRow(r); EndSelection(); }
        public virtual void SelectAll() { BeginSelection(); for (int r = 0; r < RowCount; r++) selectedRows.Add(r); EndSelection(); }
        public void ClearSelection() { if (selectedRows.Count == 0) return; selectedRows.Clear(); OnSelectionChanged(new DevExpress.Data.SelectionChangedEventArgs()); }
        public void BeginSelection() { selectionLock++; }
        public void EndSelection() { if (selectionLock > 0 && --selectionLock == 0) OnSelectionChanged(new DevExpress.Data.SelectionChangedEventArgs()); }

        internal void SetSelection(IEnumerable<int> rows)
        {
            selectedRows.Clear();
            foreach (int r in rows) if (IsValidRowHandle(r)) selectedRows.Add(r);
            OnSelectionChanged(new DevExpress.Data.SelectionChangedEventArgs());
        }

        protected virtual void OnSelectionChanged(DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (selectionLock > 0) return;
            SelectionChanged?.Invoke(this, e);
            GridControl?.RefreshDisplay();
        }

        public void DeleteSelectedRows()
        {
            IList list = dataController.ListSource;
            if (list == null || list.IsReadOnly || list.IsFixedSize) return;
            foreach (int index in GetSelectedRows().Select(GetDataSourceRowIndex).Where(i => i >= 0).OrderByDescending(i => i).ToList()) list.RemoveAt(index);
            selectedRows.Clear();
            dataController.RefreshData();
        }

        public void DeleteRow(int rowHandle) { int i = GetDataSourceRowIndex(rowHandle); IList list = dataController.ListSource; if (i >= 0 && list != null && !list.IsFixedSize) { list.RemoveAt(i); dataController.RefreshData(); } }
        public void MoveFirst() { FocusedRowHandle = 0; }
        public void MoveLast() { FocusedRowHandle = RowCount - 1; }
        public void MoveNext() { FocusedRowHandle = focusedRowHandle + 1; }
        public void MovePrev() { FocusedRowHandle = focusedRowHandle - 1; }

        // Column errors
        public void SetColumnError(GridColumn column, string errorText) { if (column == null) { if (string.IsNullOrEmpty(errorText)) columnErrors.Clear(); return; } if (string.IsNullOrEmpty(errorText)) columnErrors.Remove(column); else columnErrors[column] = errorText; }
        public string GetColumnError(GridColumn column) { string e; return column != null && columnErrors.TryGetValue(column, out e) ? e : string.Empty; }
        public void ClearColumnErrors() { columnErrors.Clear(); }

        // Editing
        public virtual bool CanShowEditor
        {
            get
            {
                GridColumn c = focusedColumn;
                return Editable && c != null && IsValidRowHandle(focusedRowHandle) && c.OptionsColumn.AllowEdit && !c.OptionsColumn.ReadOnly && c.OptionsColumn.AllowFocus;
            }
        }

        /// <summary>Opens the focused cell's in-place editor (its column's repository item) over the cell.</summary>
        public virtual void ShowEditor()
        {
            if (activeEditor != null || !CanShowEditor) return;
            var q = new CancelEventArgs();
            ShowingEditor?.Invoke(this, q);
            if (q.Cancel) return;
            RepositoryItem item = GetRowCellRepositoryItem(focusedRowHandle, focusedColumn);
            BaseEdit editor = item.CreateEditor();
            editingRow = focusedRowHandle;
            editingColumn = focusedColumn;
            editor.EditValue = GetRowCellValue(editingRow, editingColumn);
            editor.IsModified = false;
            UpdateEditor(item, new UpdateEditorInfoArgs(false, GridControl?.GetCellBounds(editingRow, editingColumn) ?? Rectangle.Empty, editingColumn.AppearanceCell, editor.EditValue, null));
            activeEditor = editor;
            editor.EditValueChanging += (s, e) => OnActiveEditor_ValueChanging(s, e);
            editor.MouseDown += (s, e) => OnActiveEditor_MouseDown(s, e);
            editor.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { CloseEditor(); e.Handled = true; } else if (e.KeyCode == Keys.Escape) { HideEditor(); e.Handled = true; } };
            if (GridControl != null)
            {
                editor.Bounds = GridControl.GetCellBounds(editingRow, editingColumn);
                GridControl.Controls.Add(editor);
                editor.BringToFront();
                editor.Focus();
            }
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        protected virtual RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column) { return column.RealColumnEdit; }
        protected virtual void UpdateEditor(RepositoryItem ritem, UpdateEditorInfoArgs args) { }
        protected virtual void OnActiveEditor_ValueChanging(object sender, ChangingEventArgs e) { }
        protected virtual void OnActiveEditor_MouseDown(object sender, MouseEventArgs e) { }
        protected virtual object ExtractEditingValue(GridColumn column, object editingValue) { return editingValue; }

        /// <summary>Checks the editor's value with ValidatingEditor; a refused value raises InvalidValueException.</summary>
        public virtual bool ValidateEditor()
        {
            if (activeEditor == null) return true;
            if (!activeEditor.IsModified) return true;
            if (!activeEditor.DoValidate()) return RaiseInvalid(activeEditor.ErrorText, null, activeEditor.EditValue);
            var e = new BaseContainerValidateEditorEventArgs(ExtractEditingValue(editingColumn, activeEditor.EditValue));
            RaiseValidatingEditor(e);
            if (!e.Valid) return RaiseInvalid(e.ErrorText, null, e.Value);
            try { SetRowCellValueCore(editingRow, editingColumn, e.Value, true); }
            catch (Exception ex) { return RaiseInvalid(ex.Message, ex, e.Value); }
            activeEditor.IsModified = false;
            return true;
        }

        protected virtual void RaiseValidatingEditor(BaseContainerValidateEditorEventArgs e) { ValidatingEditor?.Invoke(this, e); }

        private bool RaiseInvalid(string errorText, Exception ex, object value)
        {
            var e = new InvalidValueExceptionEventArgs(string.IsNullOrEmpty(errorText) ? Localizer.Active.GetLocalizedString(StringId.InvalidValueText) : errorText, new EditorValueException(ex, errorText), value);
            InvalidValueException?.Invoke(this, e);
            if (e.ExceptionMode == ExceptionMode.DisplayError && activeEditor != null) activeEditor.ErrorText = e.ErrorText;
            else if (e.ExceptionMode == ExceptionMode.Ignore) HideEditor();
            else if (e.ExceptionMode == ExceptionMode.ThrowException) throw ex ?? new HideException();
            return false;
        }

        public bool CloseEditor() { if (!ValidateEditor()) return false; HideEditor(); return true; }
        public bool PostEditor() { return ValidateEditor(); }
        public bool UpdateCurrentRow() { return CloseEditor(); }

        public void HideEditor()
        {
            if (activeEditor == null) return;
            BaseEdit e = activeEditor;
            activeEditor = null;
            e.Parent?.Controls.Remove(e);
            e.Dispose();
            HiddenEditor?.Invoke(this, EventArgs.Empty);
            GridControl?.Focus();
        }

        /// <summary>
        /// The body is empty, so nothing is shown; in DevExpress this opens the view's column
        /// customization form.
        /// </summary>
        public void ColumnsCustomization() { }
        public void BestFitColumns() { foreach (GridColumn c in VisibleColumns) c.BestFit(); }

        internal virtual void BestFitColumn(GridColumn column)
        {
            Font font = GridControl?.Font ?? SystemFonts.DefaultFont;
            int width = TextRenderer.MeasureText(column.GetCaption(), font).Width + 16;
            for (int r = 0; r < Math.Min(RowCount, 1000); r++) width = Math.Max(width, TextRenderer.MeasureText(GetRowCellDisplayText(r, column) ?? string.Empty, font).Width + 8);
            column.Width = width;
        }

        internal virtual void OnMouseDownCore(MouseEventArgs e) { RaiseMouseDown(DXMouseEventArgs.GetMouseArgs(e)); }
        internal virtual void OnMouseUpCore(MouseEventArgs e) { RaiseMouseUp(DXMouseEventArgs.GetMouseArgs(e)); }
        /// <summary>
        /// The editor opens only on double click or on F2 or Enter, with
        /// OptionsBehavior.EditorShowMode ignored; in DevExpress that setting chooses which mouse
        /// action, such as a single click, opens the in-place editor.
        /// </summary>
        internal virtual void OnDoubleClickCore(EventArgs e) { RaiseDoubleClick(e); if (activeEditor == null) ShowEditor(); }
        internal virtual void OnKeyPressCore(KeyPressEventArgs e) { RaiseKeyPress(e); }

        internal virtual void OnKeyDownCore(KeyEventArgs e)
        {
            RaiseKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter) { ShowEditor(); e.Handled = activeEditor != null; }
        }
    }

    /// <summary>The view's active filter (its column filters and filter criteria); Clear removes them.</summary>
    public class ViewFilter
    {
        private readonly ColumnView view;
        internal ViewFilter(ColumnView view) { this.view = view; }
        public void Clear() { view.ClearColumnsFilter(); }
        public CriteriaOperator Criteria { get { return view.ActiveFilterCriteria; } }
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view) { View = view; }
        public BaseView View { get; private set; }
        public GraphicsInfo GInfo { get; } = GraphicsInfo.Default;
        public Rectangle Bounds { get { return View.GridControl?.ClientRectangle ?? Rectangle.Empty; } }
    }
}

namespace DevExpress.XtraGrid.Views.Base.Handler
{
    public class BaseViewHandler
    {
        public BaseViewHandler(BaseView view) { View = view; }
        public BaseView View { get; private set; }
    }
}
