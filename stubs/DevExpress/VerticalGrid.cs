// A plain WinForms stand-in for the DevExpress vertical grid and property grid (DevExpress.XtraVerticalGrid),
// written from the project's callers. The grid shows its rows (captions and the focused record's values) in a
// two-column DataGridView; values come from the data source by field name, or from CustomUnboundData, and an
// edited value is written back and raises CellValueChanged. The property grid makes a row per browsable
// property of its selected objects when it has none.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>
    /// Keeps a flat list of the visible rows, walking expanded child rows depth-first, and feeds it
    /// to a virtual-mode DataGridView whose first column shows captions and whose second shows the
    /// focused record's display text. RefreshRows rebuilds that list. It waits while a BeginUpdate
    /// count is open, and a call made during a rebuild runs once that rebuild ends. Reads go
    /// through GetCellValue, and edits come back through CellValuePushed into SetCellValue.
    /// SetCellValue turns a string into the old value's type and runs ValidatingEditor. It then
    /// raises CellValueChanging, writes to the record's property, the CustomUnboundData handler or
    /// the row's own Value, and raises CellValueChanged.
    /// </summary>
    public enum FindPanelVisibility { Default, Always, Never }
    public enum PropertySort { NoSort, Alphabetical, Categorized }
    public enum LayoutViewStyle { BandsView, SingleRecordView, MultiRecordView }
    public enum ScrollVisibility { Auto, Both, Horizontal, Never, Vertical }
    public enum PGridScrollVisibility { Auto, Both, Horizontal, None, Vertical }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedCell, ShowForFocusedRecord, ShowForFocusedRow, ShowOnlyInEditor }
    public enum HitInfoTypeEnum { None, HeaderCell, ValueCell, Row, Empty }

    public class VGridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool ResizeHeaderPanel { get; set; } = true;
        public bool ResizeRowValues { get; set; } = true;
        public bool DragRowHeaders { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;
        public bool UseEnterAsTab { get; set; }
    }

    public class PGridOptionsBehavior : VGridOptionsBehavior
    {
        public PGridOptionsBehavior() { }
        public PropertySort PropertySort { get; set; } = PropertySort.Categorized;
    }

    public class VGridOptionsView
    {
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool ShowRootCategories { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public int MinRowAutoHeight { get; set; }
        public bool AutoScaleBands { get; set; }
        public int FixedLineWidth { get; set; } = 2;
    }

    public class PGridOptionsView : VGridOptionsView { public PGridOptionsView() { } }
    public class VGridOptionsFind { public virtual FindPanelVisibility Visibility { get; set; } }
    public class VGridOptionsLayout : OptionsLayoutBase
    {
        public bool StoreAppearance { get; set; }
        public bool StoreDataSettings { get; set; } = true;
        public bool StoreVisualOptions { get; set; } = true;
        public DevExpress.XtraGrid.OptionsColumnLayout Columns { get; } = new DevExpress.XtraGrid.OptionsColumnLayout();
    }
    public class VGridOptionsMenu { public bool EnableContextMenu { get; set; } = true; }
    public class VGridOptionsFilter { public bool AllowFilter { get; set; } = true; public bool AllowFilterEditor { get; set; } = true; public bool AllowMRUFilterList { get; set; } = true; }
    public class VGridOptionsRow { public bool AllowFocus { get; set; } = true; public bool AllowSize { get; set; } = true; public bool AllowMove { get; set; } = true; public bool ShowInCustomizationForm { get; set; } = true; public bool DblClickExpanding { get; set; } = true; }

    public class VGridAppearanceCollection
    {
        public AppearanceObject RowHeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject RecordValue { get; } = new AppearanceObject();
        public AppearanceObject ModifiedRecordValue { get; } = new AppearanceObject();
        public AppearanceObject ModifiedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRecord { get; } = new AppearanceObject();
        public AppearanceObject Category { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject ReadOnlyRecordValue { get; } = new AppearanceObject();
        public AppearanceObject DisabledRecordValue { get; } = new AppearanceObject();
    }

    /// <summary>What lies at a point of a vertical grid.</summary>
    public class VGridHitInfo
    {
        public BaseRow Row { get; set; }
        public int RecordIndex { get; set; } = -1;
        public int CellIndex { get; set; }
        public int BandIndex { get; set; }
        public HitInfoTypeEnum HitInfoType { get; set; }
        public Point PtMouse { get; set; }
    }

    /// <summary>Rows of a vertical grid (or child rows of a row).</summary>
    public class VGridRows : CollectionBase, IEnumerable<BaseRow>
    {
        private readonly VGridControl grid;
        private readonly BaseRow parent;
        internal VGridRows(VGridControl grid, BaseRow parent) { this.grid = grid; this.parent = parent; }
        public BaseRow this[int index] { get { return (BaseRow)List[index]; } }
        public BaseRow this[string name] { get { return this.FirstOrDefault(r => r.Name == name); } }
        public int Add(BaseRow row) { return List.Add(row); }
        public void AddRange(BaseRow[] rows) { foreach (BaseRow r in rows) Add(r); }
        public void Remove(BaseRow row) { List.Remove(row); }
        public int IndexOf(BaseRow row) { return List.IndexOf(row); }
        public BaseRow GetRowByFieldName(string fieldName) { return AllRows().FirstOrDefault(r => r.Properties.FieldName == fieldName); }
        internal IEnumerable<BaseRow> AllRows() { foreach (BaseRow r in this) { yield return r; foreach (BaseRow c in r.ChildRows.AllRows()) yield return c; } }
        protected override void OnInsertComplete(int index, object value) { var r = (BaseRow)value; r.ParentRow = parent; if (grid != null) r.Grid = grid; Grid?.RefreshRows(); }
        protected override void OnRemoveComplete(int index, object value) { Grid?.RefreshRows(); }
        protected override void OnClearComplete() { Grid?.RefreshRows(); }
        private VGridControl Grid { get { return grid ?? parent?.Grid; } }
        public new IEnumerator<BaseRow> GetEnumerator() { return InnerList.Cast<BaseRow>().GetEnumerator(); }
    }

    /// <summary>A grid of rows: one row per field, the focused record's values beside the captions.</summary>
    public class VGridControl : UserControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private readonly DataGridView view;
        private object dataSource;
        private int focusedRecord, updateCount;
        private bool syncing;
        private readonly List<BaseRow> shownRows = new List<BaseRow>();

        public VGridControl()
        {
            Rows = new VGridRows(this, null);
            view = new DataGridView
            {
                Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
                RowHeadersVisible = false, ColumnHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false,
                BackgroundColor = SystemColors.Window, EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2,
            };
            view.Columns.Add(new DataGridViewTextBoxColumn { ReadOnly = true, Width = 120 });
            view.Columns.Add(new DataGridViewTextBoxColumn { AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            Controls.Add(view);
            view.CellValueNeeded += (s, e) => { if (e.RowIndex < shownRows.Count) e.Value = e.ColumnIndex == 0 ? shownRows[e.RowIndex].Properties.Caption : GetDisplayText(shownRows[e.RowIndex]); };
            view.CellValuePushed += (s, e) => { if (e.ColumnIndex == 1 && e.RowIndex < shownRows.Count) SetCellValue(shownRows[e.RowIndex], focusedRecord, e.Value); };
            view.CellBeginEdit += (s, e) => { BaseRow r = e.RowIndex < shownRows.Count ? shownRows[e.RowIndex] : null; e.Cancel = r == null || r is CategoryRow || r.Properties.ReadOnly || !OptionsBehavior.Editable; };
            view.CurrentCellChanged += (s, e) => { if (!syncing && view.CurrentCell != null && view.CurrentCell.RowIndex < shownRows.Count) FocusedRow = shownRows[view.CurrentCell.RowIndex]; };
            view.MouseDown += (s, e) => OnMouseDown(e);
            view.MouseUp += (s, e) => OnMouseUp(e);
            view.KeyDown += (s, e) => OnKeyDown(e);
        }

        public event Events.CellValueChangedEventHandler CellValueChanged;
        public event Events.CellValueChangedEventHandler CellValueChanging;
        public event CustomDataEventHandler CustomUnboundData;
        /// <summary>
        /// The stub never raises these two draw events while painting; only
        /// RaiseCustomDrawRowHeaderCell and RaiseCustomDrawRowValueCell fire them, whereas
        /// DevExpress raises them for each header and value cell it paints.
        /// </summary>
        public event CustomDrawRowHeaderCellEventHandler CustomDrawRowHeaderCell;
        public event CustomDrawRowValueCellEventHandler CustomDrawRowValueCell;
        public event Events.FocusedRowChangedEventHandler FocusedRowChanged;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event InvalidValueExceptionEventHandler InvalidValueException;

        public VGridRows Rows { get; private set; }
        /// <summary>
        /// Of all the option objects, the stub reads only OptionsBehavior.Editable, to cancel
        /// edits; view, find, layout, filter and menu settings are stored but change nothing on
        /// screen, unlike DevExpress, which applies them.
        /// </summary>
        public VGridOptionsBehavior OptionsBehavior { get { return optionsBehavior ?? (optionsBehavior = CreateOptionsBehavior()); } }
        public VGridOptionsView OptionsView { get { return optionsView ?? (optionsView = CreateOptionsView()); } }
        public VGridOptionsFind OptionsFind { get { return optionsFind ?? (optionsFind = CreateOptionsFind()); } }
        public VGridOptionsLayout OptionsLayout { get { return optionsLayout ?? (optionsLayout = CreateOptionsLayout()); } }
        public VGridOptionsFilter OptionsFilter { get; } = new VGridOptionsFilter();
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        private VGridOptionsBehavior optionsBehavior;
        private VGridOptionsView optionsView;
        private VGridOptionsFind optionsFind;
        private VGridOptionsLayout optionsLayout;
        protected virtual VGridOptionsBehavior CreateOptionsBehavior() { return new VGridOptionsBehavior(); }
        protected virtual VGridOptionsView CreateOptionsView() { return new VGridOptionsView(); }
        protected virtual VGridOptionsFind CreateOptionsFind() { return new VGridOptionsFind(); }
        protected virtual VGridOptionsLayout CreateOptionsLayout() { return new VGridOptionsLayout(); }
        public VGridAppearanceCollection Appearance { get; } = new VGridAppearanceCollection();
        public ViewInfo.BaseViewInfo ViewInfo { get { return new ViewInfo.BaseViewInfo(this); } }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public ToolTipController ToolTipController { get; set; }
        public ScrollVisibility ScrollVisibility { get; set; }
        public new BorderStyles BorderStyle { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        /// <summary>
        /// LayoutStyle and RecordWidth are stored but ignored: the stub always shows a single
        /// record, the focused one, in a fill-width column, whereas DevExpress can show several
        /// records side by side at the given width.
        /// </summary>
        public LayoutViewStyle LayoutStyle { get; set; }
        public Rectangle CustomizationFormBounds { get; set; }
        public int RecordWidth { get; set; } = 100;
        public int RowHeaderWidth { get { return view.Columns[0].Width; } set { view.Columns[0].Width = Math.Max(5, value); } }
        public BaseRow FocusedRow { get { return focusedRow; } set { if (focusedRow == value) return; BaseRow old = focusedRow; focusedRow = value; FocusedRowChanged?.Invoke(this, new Events.FocusedRowChangedEventArgs(value, old)); } }
        private BaseRow focusedRow;
        public int FocusedRecord { get { return focusedRecord; } set { focusedRecord = Math.Max(0, value); RefreshRows(); } }
        public int RecordCount { get { return List?.Count ?? 0; } }
        public bool IsEditorFocused { get { return view.IsCurrentCellInEditMode; } }

        public object DataSource { get { return dataSource; } set { dataSource = value; focusedRecord = 0; RefreshRows(); } }
        protected IList List { get { return (dataSource as IListSource)?.GetList() ?? dataSource as IList ?? (dataSource != null ? new[] { dataSource } : null); } }

        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) RefreshRows(); }
        public void BeginDataUpdate() { BeginUpdate(); }
        public void EndDataUpdate() { EndUpdate(); }
        public VGridOptionsMenu OptionsMenu { get; } = new VGridOptionsMenu();
        public void CloseEditor() { view.EndEdit(); }
        /// <summary>
        /// Unlike DevExpress, where PostEditor saves the edited value and leaves the editor open,
        /// this ends the edit just as CloseEditor does.
        /// </summary>
        public void PostEditor() { view.EndEdit(); }
        public void UpdateFocusedRecord() { view.EndEdit(); }
        /// <summary>
        /// Does nothing in this stub; in DevExpress it resizes the grid's headers and records to
        /// fit their content.
        /// </summary>
        public void BestFit() { }
        public void ExpandAllRows() { foreach (BaseRow r in Rows.AllRows()) r.Expanded = true; }
        public override void Refresh() { RefreshRows(); base.Refresh(); }

        public VGridHitInfo CalcHitInfo(Point point)
        {
            DataGridView.HitTestInfo hit = view.HitTest(point.X, point.Y);
            BaseRow row = hit.RowIndex >= 0 && hit.RowIndex < shownRows.Count ? shownRows[hit.RowIndex] : null;
            return new VGridHitInfo { Row = row, RecordIndex = row != null ? focusedRecord : -1, CellIndex = 0, HitInfoType = row == null ? HitInfoTypeEnum.Empty : hit.ColumnIndex == 0 ? HitInfoTypeEnum.HeaderCell : HitInfoTypeEnum.ValueCell, PtMouse = point };
        }

        /// <summary>A row's value in a record: from the data source by field name, or from CustomUnboundData.</summary>
        public object GetCellValue(BaseRow row, int recordIndex)
        {
            if (row == null || row is CategoryRow) return null;
            if (row.Properties.UnboundType != UnboundColumnType.Bound || string.IsNullOrEmpty(row.Properties.FieldName) && CustomUnboundData != null)
            {
                var e = new CustomDataEventArgs(row, row.Properties, recordIndex, true, row.Properties.Value);
                CustomUnboundData?.Invoke(this, e);
                return e.Value;
            }
            object record = GetRecordObject(recordIndex);
            PropertyDescriptor p = record != null && !string.IsNullOrEmpty(row.Properties.FieldName) ? TypeDescriptor.GetProperties(record).Find(row.Properties.FieldName, false) : null;
            return p != null ? p.GetValue(record) : row.Properties.Value;
        }

        public void SetCellValue(BaseRow row, int recordIndex, object value)
        {
            if (row == null || row is CategoryRow) return;
            object typed = value;
            object old = GetCellValue(row, recordIndex);
            if (value is string s && old != null && !(old is string)) { try { typed = TypeDescriptor.GetConverter(old.GetType()).ConvertFromString(s); } catch (Exception) { typed = value; } }
            var valid = new BaseContainerValidateEditorEventArgs(typed);
            ValidatingEditor?.Invoke(this, valid);
            if (!valid.Valid) { InvalidValueException?.Invoke(this, new InvalidValueExceptionEventArgs(valid.ErrorText, null, typed)); return; }
            typed = valid.Value;
            CellValueChanging?.Invoke(this, new Events.CellValueChangedEventArgs(row, recordIndex, 0, typed));
            object record = GetRecordObject(recordIndex);
            PropertyDescriptor p = record != null && !string.IsNullOrEmpty(row.Properties.FieldName) && row.Properties.UnboundType == UnboundColumnType.Bound ? TypeDescriptor.GetProperties(record).Find(row.Properties.FieldName, false) : null;
            if (p != null && !p.IsReadOnly) p.SetValue(record, typed);
            else if (CustomUnboundData != null) CustomUnboundData(this, new CustomDataEventArgs(row, row.Properties, recordIndex, false, typed));
            else row.Properties.Value = typed;
            CellValueChanged?.Invoke(this, new Events.CellValueChangedEventArgs(row, recordIndex, 0, typed));
            view.Invalidate();
        }

        protected virtual object GetRecordObject(int recordIndex) { IList list = List; return list != null && recordIndex >= 0 && recordIndex < list.Count ? list[recordIndex] : null; }
        private string GetDisplayText(BaseRow row) { object v = GetCellValue(row, focusedRecord); return row.Properties.RowEdit != null ? row.Properties.RowEdit.GetDisplayText(v) : row.Properties.Format.GetDisplayText(v); }

        internal void RefreshRows()
        {
            if (updateCount > 0) return;
            // A refresh asked for while the rows are being set (from the view's events) runs after it.
            if (syncing) { refreshPending = true; return; }
            syncing = true;
            try
            {
                shownRows.Clear();
                AddShown(Rows);
                view.RowCount = 0;
                view.RowCount = shownRows.Count;
                for (int i = 0; i < shownRows.Count; i++) if (shownRows[i] is CategoryRow) { view.Rows[i].DefaultCellStyle.Font = new Font(Font, FontStyle.Bold); view.Rows[i].ReadOnly = true; }
                view.Invalidate();
            }
            finally { syncing = false; }
            if (refreshPending) { refreshPending = false; RefreshRows(); }
        }
        private bool refreshPending;

        private void AddShown(IEnumerable<BaseRow> rows)
        {
            foreach (BaseRow r in rows)
            {
                if (!r.Visible) continue;
                shownRows.Add(r);
                if (r.Expanded) AddShown(r.ChildRows);
            }
        }

        protected internal void RaiseCustomDrawRowHeaderCell(CustomDrawRowHeaderCellEventArgs e) { CustomDrawRowHeaderCell?.Invoke(this, e); }
        protected internal void RaiseCustomDrawRowValueCell(CustomDrawRowValueCellEventArgs e) { CustomDrawRowValueCell?.Invoke(this, e); }
    }

    /// <summary>A vertical grid over the properties of its selected objects.</summary>
    public class PropertyGridControl : VGridControl
    {
        private object[] selectedObjects = new object[0];
        public new PGridOptionsBehavior OptionsBehavior { get { return (PGridOptionsBehavior)base.OptionsBehavior; } }
        public new PGridOptionsView OptionsView { get { return (PGridOptionsView)base.OptionsView; } }
        protected override VGridOptionsBehavior CreateOptionsBehavior() { return new PGridOptionsBehavior(); }
        protected override VGridOptionsView CreateOptionsView() { return new PGridOptionsView(); }
        public object SelectedObject { get { return selectedObjects.FirstOrDefault(); } set { SelectedObjects = value == null ? new object[0] : new[] { value }; } }

        public object[] SelectedObjects
        {
            get { return selectedObjects; }
            set
            {
                selectedObjects = value ?? new object[0];
                if (Rows.Count == 0 && selectedObjects.Length > 0)
                {
                    BeginUpdate();
                    try
                    {
                        foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(selectedObjects[0]))
                            if (p.IsBrowsable) Rows.Add(new EditorRow { Name = "row" + p.Name, Properties = { FieldName = p.Name, Caption = p.DisplayName, ReadOnly = p.IsReadOnly } });
                    }
                    finally { EndUpdate(); }
                }
                DataSource = selectedObjects;
            }
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    /// <summary>The settings of a row: caption, field, editor, value.</summary>
    public class RowProperties
    {
        public string Caption { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public RepositoryItem RowEdit { get; set; }
        public bool ReadOnly { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public object Value { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public int ImageIndex { get; set; } = -1;
        public string ToolTip { get; set; }
        public RowOptionsFilter OptionsFilter { get; } = new RowOptionsFilter();
    }

    public class RowOptionsFilter { public bool AllowFilter { get; set; } = true; }
    public class CategoryRowProperties : RowProperties { }

    public class BaseRow
    {
        private bool visible = true, expanded = true;
        protected BaseRow() { ChildRows = new VGridRows(null, this); }
        public string Name { get; set; } = string.Empty;
        public object Tag { get; set; }
        public virtual RowProperties Properties { get; } = new RowProperties();
        public VGridRows ChildRows { get; private set; }
        public BaseRow ParentRow { get; internal set; }
        public VGridOptionsRow OptionsRow { get; } = new VGridOptionsRow();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public int Height { get; set; } = -1;
        public int Index { get { return (ParentRow?.ChildRows ?? Grid?.Rows)?.IndexOf(this) ?? -1; } }
        public VGridControl Grid { get { return ParentRow?.Grid ?? grid; } internal set { grid = value; } }
        private VGridControl grid;
        public bool Visible { get { return visible; } set { visible = value; Grid?.RefreshRows(); } }
        public bool Expanded { get { return expanded; } set { expanded = value; Grid?.RefreshRows(); } }
        public bool HasChildren { get { return ChildRows.Count > 0; } }
    }

    public class EditorRow : BaseRow
    {
        public EditorRow() { }
        public EditorRow(string fieldName) { Properties.FieldName = fieldName; }
    }

    public class CategoryRow : BaseRow
    {
        public CategoryRow() { }
        public CategoryRow(string caption) { Properties.Caption = caption; }
        protected virtual bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id) { return true; }
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(BaseRow row, int recordIndex, int cellIndex, object value) { Row = row; RecordIndex = recordIndex; CellIndex = cellIndex; Value = value; }
        public BaseRow Row { get; private set; }
        public int RecordIndex { get; private set; }
        public int CellIndex { get; private set; }
        public object Value { get; private set; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CustomDataEventArgs : EventArgs
    {
        public CustomDataEventArgs(BaseRow row, RowProperties rowProperties, int listSourceRowIndex, bool isGetData, object value) { Row = row; RowProperties = rowProperties; ListSourceRowIndex = listSourceRowIndex; IsGetData = isGetData; Value = value; }
        public BaseRow Row { get; private set; }
        public RowProperties RowProperties { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public bool IsGetData { get; private set; }
        public bool IsSetData { get { return !IsGetData; } }
        public object Value { get; set; }
    }

    public delegate void CustomDataEventHandler(object sender, CustomDataEventArgs e);

    public class CustomDrawRowHeaderCellEventArgs : EventArgs
    {
        public CustomDrawRowHeaderCellEventArgs(BaseRow row, GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) { Row = row; Cache = cache; Bounds = bounds; Appearance = appearance; }
        public BaseRow Row { get; private set; }
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public string Caption { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawRowHeaderCellEventHandler(object sender, CustomDrawRowHeaderCellEventArgs e);

    public class CustomDrawRowValueCellEventArgs : EventArgs
    {
        public CustomDrawRowValueCellEventArgs(BaseRow row, int recordIndex, object cellValue, GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) { Row = row; RecordIndex = recordIndex; CellValue = cellValue; Cache = cache; Bounds = bounds; Appearance = appearance; }
        public BaseRow Row { get; private set; }
        public int RecordIndex { get; private set; }
        public object CellValue { get; private set; }
        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public string CellText { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void CustomDrawRowValueCellEventHandler(object sender, CustomDrawRowValueCellEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(BaseRow row, BaseRow oldRow) { Row = row; OldRow = oldRow; }
        public BaseRow Row { get; private set; }
        public BaseRow OldRow { get; private set; }
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
}

namespace DevExpress.XtraVerticalGrid.ViewInfo
{
    public class BaseViewInfo
    {
        public BaseViewInfo(VGridControl grid) { Grid = grid; }
        public VGridControl Grid { get; private set; }
        public VGridAppearanceCollection PaintAppearance { get { return Grid.Appearance; } }
        public ScrollInfo Scroller { get { return new ScrollInfo(Grid); } }
    }

    /// <summary>The grid's scroll bars; they are the rows view's own, so an update redraws the grid.</summary>
    public class ScrollInfo
    {
        private readonly VGridControl grid;
        public ScrollInfo(VGridControl grid) { this.grid = grid; }
        public void Update() { grid.Invalidate(true); }
    }
}

namespace DevExpress.XtraVerticalGrid.Painters
{
    public class PaintEventHelper
    {
        public PaintEventHelper(VGridControl grid) { Grid = grid; }
        public VGridControl Grid { get; private set; }
    }

    /// <summary>Paints a vertical grid's cells; the stand-in's grid shows text cells, so nothing more is drawn.</summary>
    public class VGridPainter
    {
        public VGridPainter(PaintEventHelper eventHelper) { EventHelper = eventHelper; }
        public PaintEventHelper EventHelper { get; private set; }
        protected virtual void DrawRowValueCellCore(CustomDrawRowValueCellEventArgs e, DevExpress.XtraEditors.Drawing.BaseEditPainter pb, DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo bvi, ViewInfo.BaseViewInfo vi) { }
    }
}
