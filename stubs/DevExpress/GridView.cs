// A plain stand-in for DevExpress.XtraGrid.Views.Grid (the grid view, its options, hit information, menus,
// painters and customization form), written from the project's callers. On top of the column view it finds
// what lies under the mouse (CalcHitInfo) and raises PopupMenuShowing for a right click through its handler;
// the rest keeps the values the project sets.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Customization;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Mimics the grid view of the DevExpress grid on top of a WinForms DataGridView, which the
    /// owning grid control exposes as GridView. CalcHitInfo turns a DataGridView hit test into a
    /// GridHitInfo. On a right mouse-up, GridView hands that hit info to GridHandler.CheckShowMenu,
    /// which picks a column, row or user menu. DoShowGridMenu then raises PopupMenuShowing and
    /// shows the menu only if the event leaves it allowed and with items. Most other members only
    /// keep the values set on them, or return fixed values.
    /// </summary>
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum RowVisibleState { Hidden, Visible, Partially }
    public enum GroupDrawMode { Default, Standard, Office2003, Office }
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }
    public enum GridState { Normal, Editing, Sizing, RowSizing, ColumnDown, ColumnDragging, ColumnFilterDown, Selection, IncrementalSearch, Scrolling, ColumnSizing, Unknown }
    [Flags] public enum ScrollStyleFlags { None = 0, LiveHorzScroll = 1, LiveVertScroll = 2 }

    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        public DevExpress.Utils.DefaultBoolean AllowAddRows { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowDeleteRows { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool SmartVertScrollBar { get; set; } = true;
        public bool AllowPixelScrolling { get; set; }
    }

    public class GridOptionsCustomization
    {
        public GridOptionsCustomization() { }
        public virtual bool AllowGroup { get; set; } = true;
        public virtual bool AllowRowSizing { get; set; }
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class GridOptionsDetail { public bool EnableMasterViewMode { get; set; } = true; public bool ShowDetailTabs { get; set; } = true; }
    public class GridOptionsHint { public bool ShowCellHints { get; set; } = true; public bool ShowColumnHeaderHints { get; set; } = true; }
    public class GridOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; public bool EnableGroupPanelMenu { get; set; } = true; public bool EnableContextMenu { get; set; } }
    public class GridOptionsNavigation { public bool AutoFocusNewRow { get; set; } public bool EnterMoveNextColumn { get; set; } }
    public class GridOptionsPrint { public bool PrintHeader { get; set; } = true; public bool PrintFooter { get; set; } = true; }

    public class GridOptionsFilter : ColumnViewOptionsFilter
    {
        public bool AllowFilterIncrementalSearch { get; set; }
    }

    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        public GridOptionsSelection() { }
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public virtual bool EnableAppearanceFocusedCell { get; set; } = true;
        public virtual bool UseIndicatorForSelection { get; set; } = true;
        public bool InvertSelection { get; set; }
    }

    /// <summary>Display options of a grid view; the stand-in honours ShowColumnHeaders and ShowIndicator.</summary>
    public class GridOptionsView : ColumnViewOptionsView
    {
        public GridOptionsView() { }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowGroupedColumns { get; set; }
        public virtual bool AllowCellMerge { get; set; }
        public virtual bool AutoCalcPreviewLineCount { get; set; }
        public virtual bool ColumnAutoWidth { get; set; } = true;
        public virtual bool EnableAppearanceEvenRow { get; set; }
        public virtual bool EnableAppearanceOddRow { get; set; }
        public virtual GroupDrawMode GroupDrawMode { get; set; }
        public virtual FilterButtonShowMode HeaderFilterButtonShowMode { get; set; }
        public virtual bool RowAutoHeight { get; set; }
        public virtual bool ShowAutoFilterRow { get; set; }
        public virtual bool ShowChildrenInGroupPanel { get; set; }
        public virtual bool ShowColumnHeaders { get; set; } = true;
        public virtual bool ShowDetailButtons { get; set; } = true;
        public virtual bool ShowFooter { get; set; }
        public virtual bool ShowGroupPanel { get; set; } = true;
        public virtual DefaultBoolean ShowHorizontalLines { get; set; }
        public virtual bool ShowIndicator { get; set; } = true;
        public virtual bool ShowPreview { get; set; }
        public virtual DefaultBoolean ShowPreviewRowLines { get; set; }
        public virtual DefaultBoolean ShowVerticalLines { get; set; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject { ForeColor = SystemColors.HighlightText };
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject RowSeparator { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
    }

    public class GridViewPrintAppearances : GridViewAppearances { }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, bool allow) { MenuType = menuType; Menu = menu; HitInfo = hitInfo; Allow = allow; }
        public GridMenuType MenuType { get; private set; }
        public GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; private set; }
        public bool Allow { get; set; }
        public Point Point { get { return HitInfo?.HitPoint ?? Point.Empty; } }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class RowIndicatorCustomDrawEventArgs : RowObjectCustomDrawEventArgs
    {
        public RowIndicatorCustomDrawEventArgs(GraphicsCache cache, int rowHandle, IndicatorObjectInfoArgs info) : base(cache, rowHandle, info, info?.Appearance) { }
        public new IndicatorObjectInfoArgs Info { get { return (IndicatorObjectInfoArgs)base.Info; } }
    }

    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);

    public class CustomFilterDialogEventArgs : EventArgs
    {
        public CustomFilterDialogEventArgs(GridColumn column, ColumnFilterInfo filterInfo) { Column = column; FilterInfo = filterInfo; }
        public GridColumn Column { get; private set; }
        public ColumnFilterInfo FilterInfo { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void CustomFilterDialogEventHandler(object sender, CustomFilterDialogEventArgs e);

    public class FilterPopupListBoxEventArgs : EventArgs
    {
        public FilterPopupListBoxEventArgs(GridColumn column, RepositoryItemComboBox comboBox) { Column = column; ComboBox = comboBox; }
        public GridColumn Column { get; private set; }
        public RepositoryItemComboBox ComboBox { get; private set; }
    }

    public delegate void FilterPopupListBoxEventHandler(object sender, FilterPopupListBoxEventArgs e);

    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem) { RowHandle = rowHandle; Column = column; RepositoryItem = repositoryItem; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public RepositoryItem RepositoryItem { get; set; }
    }

    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class GridMenuItemClickEventArgs : EventArgs
    {
        public GridMenuItemClickEventArgs(GridColumn column, GridSummaryItem summaryItem, string summaryFormat, SummaryItemType summaryType, string summaryFieldName, GridMenuType menuType, DXMenuItem dxMenuItem)
        {
            Column = column; SummaryItem = summaryItem; SummaryFormat = summaryFormat; SummaryType = summaryType; SummaryFieldName = summaryFieldName; MenuType = menuType; DXMenuItem = dxMenuItem;
        }

        public GridColumn Column { get; private set; }
        public GridSummaryItem SummaryItem { get; private set; }
        public string SummaryFormat { get; private set; }
        public SummaryItemType SummaryType { get; private set; }
        public string SummaryFieldName { get; private set; }
        public GridMenuType MenuType { get; private set; }
        public DXMenuItem DXMenuItem { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void GridMenuItemClickEventHandler(object sender, GridMenuItemClickEventArgs e);

    public class RowStyleEventArgs : RowEventArgs { public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) : base(rowHandle) { Appearance = appearance; } public AppearanceObject Appearance { get; private set; } }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public class RowCellStyleEventArgs : RowStyleEventArgs { public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance) : base(rowHandle, appearance) { Column = column; } public GridColumn Column { get; private set; } }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowHeightEventArgs : RowEventArgs { public RowHeightEventArgs(int rowHandle, int rowHeight) : base(rowHandle) { RowHeight = rowHeight; } public int RowHeight { get; set; } }
    public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);
    public class RowCellAlignmentEventArgs : RowEventArgs { public RowCellAlignmentEventArgs(int rowHandle, GridColumn column) : base(rowHandle) { Column = column; } public GridColumn Column { get; private set; } public HorzAlignment HorzAlignment { get; set; } }
    public delegate void RowCellAlignmentEventHandler(object sender, RowCellAlignmentEventArgs e);
    public class CellMergeEventArgs : EventArgs { public GridColumn Column { get; set; } public bool Merge { get; set; } public bool Handled { get; set; } }
    public delegate void CellMergeEventHandler(object sender, CellMergeEventArgs e);
    public class ColumnHeaderCustomDrawEventArgs : CustomDrawObjectEventArgs { public ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, GridColumn column, ObjectInfoArgs info) : base(cache, info, null) { Column = column; } public GridColumn Column { get; private set; } }
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
    public class FooterCellCustomDrawEventArgs : CustomDrawObjectEventArgs { public FooterCellCustomDrawEventArgs(GraphicsCache cache, int rowHandle, GridColumn column, ObjectInfoArgs info) : base(cache, info, null) { RowHandle = rowHandle; Column = column; } public int RowHandle { get; private set; } public GridColumn Column { get; private set; } }
    public delegate void FooterCellCustomDrawEventHandler(object sender, FooterCellCustomDrawEventArgs e);
    public class GroupLevelStyleEventArgs : EventArgs { public int Level { get; set; } public AppearanceObject LevelAppearance { get; } = new AppearanceObject(); }
    public delegate void GroupLevelStyleEventHandler(object sender, GroupLevelStyleEventArgs e);
    public class InitNewRowEventArgs : RowEventArgs { public InitNewRowEventArgs(int rowHandle) : base(rowHandle) { } }
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
    public class CustomMasterRowEventArgs : RowEventArgs { public CustomMasterRowEventArgs(int rowHandle, int relationIndex) : base(rowHandle) { RelationIndex = relationIndex; } public int RelationIndex { get; private set; } }
    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
    public class MasterRowCanExpandEventArgs : CustomMasterRowEventArgs { public MasterRowCanExpandEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { } public bool Allow { get; set; } = true; }
    public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);
    public class MasterRowEmptyEventArgs : CustomMasterRowEventArgs { public MasterRowEmptyEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { } public bool IsEmpty { get; set; } }
    public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);
    public class MasterRowGetChildListEventArgs : CustomMasterRowEventArgs { public MasterRowGetChildListEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { } public System.Collections.IList ChildList { get; set; } }
    public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);
    public class MasterRowGetLevelDefaultViewEventArgs : CustomMasterRowEventArgs { public MasterRowGetLevelDefaultViewEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { } public BaseView DefaultView { get; set; } }
    public delegate void MasterRowGetLevelDefaultViewEventHandler(object sender, MasterRowGetLevelDefaultViewEventArgs e);
    public class MasterRowGetRelationCountEventArgs : RowEventArgs { public MasterRowGetRelationCountEventArgs(int rowHandle) : base(rowHandle) { } public int RelationCount { get; set; } }
    public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);
    public class MasterRowGetRelationNameEventArgs : CustomMasterRowEventArgs { public MasterRowGetRelationNameEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { } public string RelationName { get; set; } }
    public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);
    public class DragObjectDropEventArgs : EventArgs { public object DragObject { get; set; } }
    public delegate void DragObjectDropEventHandler(object sender, DragObjectDropEventArgs e);
    public class DragObjectOverEventArgs : DragObjectDropEventArgs { }
    public delegate void DragObjectOverEventHandler(object sender, DragObjectOverEventArgs e);
    public class DragObjectStartEventArgs : DragObjectDropEventArgs { public bool Allow { get; set; } = true; }
    public delegate void DragObjectStartEventHandler(object sender, DragObjectStartEventArgs e);
    public class FilterControlEventArgs : EventArgs { public bool ShowFilterEditor { get; set; } = true; }
    public delegate void FilterControlEventHandler(object sender, FilterControlEventArgs e);

    /// <summary>The grid view: rows in a table with a column header, indicator and group panel.</summary>
    public class GridView : ColumnView
    {
        private GridOptionsCustomization optionsCustomization;
        private GridOptionsDetail optionsDetail;
        private int indicatorWidth = -1, columnPanelRowHeight = -1, detailHeight = 350, fixedLineWidth = 2, footerPanelHeight = -1, levelIndent = -1, previewIndent = -1, rowSeparatorHeight;
        private int defaultRelationIndex;
        private DrawFocusRectStyle focusRectStyle = DrawFocusRectStyle.CellFocus;
        private GridViewInfo viewInfo;
        private GridPainter painter;
        private DevExpress.XtraGrid.Views.Grid.Handler.GridHandler handler;
        private CustomizationForm customizationForm;

        public GridView() : this(null) { }
        public GridView(GridControl ownerGrid) : base(ownerGrid) { }

        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CustomRowCellEditEventHandler CustomRowCellEditForEditing;
        public event CustomFilterDialogEventHandler CustomFilterDialog;
        public event FilterPopupListBoxEventHandler ShowFilterPopupListBox;
        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event GridMenuItemClickEventHandler GridMenuItemClick;

        protected override BaseInfoRegistrator CreateBaseInfo() { return new GridInfoRegistrator(); }
        protected override string ViewName { get { return "GridView"; } }
        public new GridOptionsBehavior OptionsBehavior { get { return (GridOptionsBehavior)base.OptionsBehavior; } }
        public new GridOptionsSelection OptionsSelection { get { return (GridOptionsSelection)base.OptionsSelection; } }
        public new GridOptionsView OptionsView { get { return (GridOptionsView)base.OptionsView; } }
        public new GridOptionsFilter OptionsFilter { get { return (GridOptionsFilter)base.OptionsFilter; } }
        public new DevExpress.XtraGrid.OptionsLayoutGrid OptionsLayout { get { return base.OptionsLayout as DevExpress.XtraGrid.OptionsLayoutGrid; } }
        public GridOptionsCustomization OptionsCustomization { get { return optionsCustomization ?? (optionsCustomization = CreateOptionsCustomization()); } }
        public GridOptionsDetail OptionsDetail { get { return optionsDetail ?? (optionsDetail = CreateOptionsDetail()); } }
        public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        protected override ColumnViewOptionsBehavior CreateOptionsBehavior() { return new GridOptionsBehavior(); }
        protected override ColumnViewOptionsSelection CreateOptionsSelection() { return new GridOptionsSelection(); }
        protected override ColumnViewOptionsView CreateOptionsView() { return new GridOptionsView(); }
        protected override ColumnViewOptionsFilter CreateOptionsFilter() { return new GridOptionsFilter(); }
        protected override OptionsLayoutBase CreateOptionsLayout() { return new DevExpress.XtraGrid.OptionsLayoutGrid(); }
        protected virtual GridOptionsCustomization CreateOptionsCustomization() { return new GridOptionsCustomization(); }
        protected virtual GridOptionsDetail CreateOptionsDetail() { return new GridOptionsDetail(); }

        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        /// <summary>
        /// Returns the same object as Appearance. In DevExpress, PaintAppearance is the appearance
        /// actually used for painting, merged from Appearance and the current skin.
        /// </summary>
        public GridViewAppearances PaintAppearance { get { return Appearance; } }
        public GridViewPrintAppearances AppearancePrint { get; } = new GridViewPrintAppearances();
        public GridViewInfo ViewInfo { get { return viewInfo ?? (viewInfo = BaseInfo.CreateViewInfo(this) as GridViewInfo); } }
        public GridPainter Painter { get { return painter ?? (painter = BaseInfo.CreatePainter(this) as GridPainter); } }
        public DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo GetViewInfo() { return ViewInfo; }
        protected DevExpress.XtraGrid.Views.Grid.Handler.GridHandler Handler { get { return handler ?? (handler = BaseInfo.CreateHandler(this) as DevExpress.XtraGrid.Views.Grid.Handler.GridHandler); } }
        public object ViewController { get { return DataController; } }

        public virtual int IndicatorWidth { get { return indicatorWidth; } set { indicatorWidth = value; } }
        public virtual int ColumnPanelRowHeight { get { return columnPanelRowHeight; } set { columnPanelRowHeight = value; } }
        public virtual int DetailHeight { get { return detailHeight; } set { detailHeight = value; } }
        public virtual DevExpress.XtraTab.TabHeaderLocation DetailTabHeaderLocation { get; set; }
        public virtual int FixedLineWidth { get { return fixedLineWidth; } set { fixedLineWidth = value; } }
        public virtual DrawFocusRectStyle FocusRectStyle { get { return focusRectStyle; } set { focusRectStyle = value; } }
        public virtual int FooterPanelHeight { get { return footerPanelHeight; } set { footerPanelHeight = value; } }
        public virtual int LevelIndent { get { return levelIndent; } set { levelIndent = value; } }
        public virtual int PreviewIndent { get { return previewIndent; } set { previewIndent = value; } }
        public virtual int RowSeparatorHeight { get { return rowSeparatorHeight; } set { rowSeparatorHeight = value; } }
        public virtual int DefaultRelationIndex { get { return defaultRelationIndex; } set { defaultRelationIndex = value; } }
        public virtual StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();
        public virtual GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
        public virtual bool IsCellSelect { get { return IsMultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect; } }
        public virtual bool IsDraggingState { get { return false; } }
        public virtual bool IsSizingState { get { return false; } }
        public virtual int LinkCount { get { return 0; } }
        /// <summary>
        /// Only Editing or Normal can come back here. DevExpress also reports states such as
        /// sizing, column dragging and scrolling.
        /// </summary>
        public virtual GridState State { get { return IsEditing ? GridState.Editing : GridState.Normal; } }
        public GroupSummarySortInfoCollection GroupSummarySortInfo { get; } = new GroupSummarySortInfoCollection();
        public string ChildGridLevelName { get; set; } = string.Empty;
        public string GroupPanelText { get; set; } = string.Empty;
        public string GroupFormat { get; set; } = "{0}: [#image]{1} {2}";
        public int GroupRowHeight { get; set; } = -1;
        public int HorzScrollStep { get; set; } = 3;
        public ScrollVisibility HorzScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public ScrollVisibility VertScrollVisibility { get; set; } = ScrollVisibility.Auto;
        public bool IsShowDetailButtons { get { return false; } }
        public int LeftCoord { get; set; }
        public GridColumn PressedColumn { get { return null; } }
        public string PreviewFieldName { get; set; } = string.Empty;
        public int PreviewLineCount { get; set; } = -1;
        public int PrevTopRowIndex { get { return 0; } }
        public int RowHeight { get; set; } = -1;
        public ScrollStyleFlags ScrollStyle { get; set; }
        public int TopRowIndex { get; set; }
        public string VertScrollTipFieldName { get; set; } = string.Empty;
        public int BestFitMaxRowCount { get; set; } = -1;
        public Rectangle CustomizationFormBounds { get; set; }
        public CustomizationForm CustomizationForm { get { return customizationForm; } }
        protected virtual CustomizationForm CreateCustomizationForm() { return new CustomizationForm(this); }
        public new void ColumnsCustomization() { if (customizationForm == null || customizationForm.IsDisposed) customizationForm = CreateCustomizationForm(); customizationForm.Show(GridControl?.FindForm()); }
        public void DestroyCustomization() { customizationForm?.Close(); customizationForm = null; }
        public virtual void CopyToClipboard()
        {
            var sb = new System.Text.StringBuilder();
            foreach (int row in GetSelectedRows()) sb.AppendLine(string.Join("\t", VisibleColumns.Cast<GridColumn>().Select(c => GetRowCellDisplayText(row, c))));
            if (sb.Length > 0) Clipboard.SetText(sb.ToString());
        }

        public void InitializeNew() { }
        public int GetColumnMinWidth(GridColumn column) { return column.MinWidth; }
        public int GetColumnMaxWidth(GridColumn column) { return column.MaxWidth; }
        protected virtual List<IDataColumnInfo> GetFindToColumnsCollection() { return Columns.Cast<IDataColumnInfo>().ToList(); }
        public void MakeRowVisible(int rowHandle) { MakeRowVisible(rowHandle, false); }
        /// <summary>
        /// The invalidate argument is ignored. The row is brought into view by making it the
        /// DataGridView's first displayed scrolling row, and only when its handle is below that
        /// control's RowCount.
        /// </summary>
        public void MakeRowVisible(int rowHandle, bool invalidate) { if (GridControl != null && IsValidRowHandle(rowHandle) && rowHandle < GridControl.GridView.RowCount) GridControl.GridView.FirstDisplayedScrollingRowIndex = rowHandle; }
        /// <summary>
        /// Any valid handle counts as Visible, even when the row is scrolled out of view.
        /// DevExpress gives Hidden or Partially for such rows.
        /// </summary>
        public RowVisibleState IsRowVisible(int rowHandle) { return IsValidRowHandle(rowHandle) ? RowVisibleState.Visible : RowVisibleState.Hidden; }
        /// <summary>
        /// GetChildRowCount, GetRowLevel, GetRowExpanded and GetGroupRowDisplayText return 0, 0,
        /// false and an empty string here, whatever the row. In DevExpress they describe the group
        /// row, its depth and its expanded state.
        /// </summary>
        public int GetChildRowCount(int rowHandle) { return 0; }
        public int GetRowLevel(int rowHandle) { return 0; }
        public bool GetRowExpanded(int rowHandle) { return false; }
        /// <summary>
        /// Expanding and collapsing group rows does nothing in this stub. DevExpress changes the
        /// expanded state of the group rows.
        /// </summary>
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void CollapseGroupRow(int rowHandle) { }
        public string GetGroupRowDisplayText(int rowHandle) { return string.Empty; }
        public string GetGroupRowDisplayText(int rowHandle, bool includeSummaries) { return GetGroupRowDisplayText(rowHandle); }
        /// <summary>
        /// Empty here, whereas DevExpress opens the filter editor dialog.
        /// </summary>
        public void ShowFilterEditor(GridColumn defaultColumn) { }
        public void ShowEditorByMouse() { ShowEditor(); }
        /// <summary>
        /// Both overloads select the whole row and ignore the column. In DevExpress cell-select
        /// mode, only the given cell is selected.
        /// </summary>
        public void SelectCell(int rowHandle, GridColumn column) { SelectRow(rowHandle); }
        public void SelectCell(GridCell cell) { SelectRow(cell.RowHandle); }
        /// <summary>
        /// Answers for the whole row, so every column of a selected row counts as selected.
        /// </summary>
        public bool IsCellSelected(int rowHandle, GridColumn column) { return IsRowSelected(rowHandle); }
        public GridCell[] GetSelectedCells() { return GetSelectedRows().SelectMany(r => VisibleColumns.Cast<GridColumn>().Select(c => new GridCell(r, c))).ToArray(); }
        public GridCellInfo GetCellInfo(GridCell cell) { return new GridCellInfo(cell.RowHandle, cell.Column, GetRowCellValue(cell.RowHandle, cell.Column), GetRowCellRepositoryItem(cell.RowHandle, cell.Column)); }
        public GridCellInfo GetCellInfo(GridHitInfo hitInfo) { return hitInfo != null && hitInfo.InRowCell && hitInfo.Column != null ? GetCellInfo(new GridCell(hitInfo.RowHandle, hitInfo.Column)) : null; }
        protected virtual void SelectCellAnchorRangeCore(GridCell start, GridCell end, bool clearSelection, Rectangle prevSelection) { if (clearSelection) ClearSelection(); SelectRange(start.RowHandle, end.RowHandle); }
        protected virtual void VisualSelectRowsCore(GridCell start, GridCell end, bool controlPressed, bool cells) { if (!controlPressed) ClearSelection(); SelectRange(start.RowHandle, end.RowHandle); }

        protected override RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column)
        {
            // Both events are raised on every lookup. In DevExpress, CustomRowCellEditForEditing
            // is raised only when a cell editor is about to be activated. A handler on either one
            // can replace the item, and a null result falls back to the column's editor.
            var e = new CustomRowCellEditEventArgs(rowHandle, column, column.RealColumnEdit);
            CustomRowCellEdit?.Invoke(this, e);
            CustomRowCellEditForEditing?.Invoke(this, e);
            return e.RepositoryItem ?? column.RealColumnEdit;
        }

        /// <summary>What lies at a point of the grid control.</summary>
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var info = new GridHitInfo { HitPoint = pt, View = this };
            if (GridControl == null) return info;
            DataGridView.HitTestInfo hit = GridControl.HitTest(pt);
            info.Column = GridControl.ColumnAt(hit.ColumnIndex);
            switch (hit.Type)
            {
                case DataGridViewHitTestType.Cell: info.HitTest = GridHitTest.RowCell; info.RowHandle = hit.RowIndex; break;
                case DataGridViewHitTestType.RowHeader: info.HitTest = GridHitTest.RowIndicator; info.RowHandle = hit.RowIndex; break;
                case DataGridViewHitTestType.ColumnHeader: info.HitTest = GridHitTest.Column; break;
                case DataGridViewHitTestType.TopLeftHeader: info.HitTest = GridHitTest.ColumnPanel; break;
                // Every other DataGridView hit type, including space outside the cells, maps to
                // EmptyRow. DevExpress also reports None, group panel, footer and scroll bar hits.
                default: info.HitTest = GridHitTest.EmptyRow; break;
            }
            return info;
        }

        public GridHitInfo CalcHitInfo(int x, int y) { return CalcHitInfo(new Point(x, y)); }

        public void DoShowGridMenu(GridViewMenu menu, GridHitInfo hitInfo) { DoShowGridMenu(new PopupMenuShowingEventArgs(menu?.MenuType ?? GridMenuType.User, menu, hitInfo, true)); }
        public void DoShowGridMenu(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, bool allow) { DoShowGridMenu(new PopupMenuShowingEventArgs(menuType, menu, hitInfo, allow)); }

        /// <summary>Raises PopupMenuShowing and shows the menu if it is allowed and has items.</summary>
        public void DoShowGridMenu(PopupMenuShowingEventArgs e)
        {
            RaisePopupMenuShowing(e);
            if (e.Allow && e.Menu != null && e.Menu.Items.Count > 0 && GridControl != null) e.Menu.ShowPopup(GridControl, e.Point);
        }

        protected virtual void RaisePopupMenuShowing(PopupMenuShowingEventArgs e) { PopupMenuShowing?.Invoke(this, e); }
        protected internal virtual bool RaiseGridMenuItemClick(GridMenuItemClickEventArgs e) { GridMenuItemClick?.Invoke(this, e); return e.Handled; }

        internal override void OnMouseDownCore(MouseEventArgs e)
        {
            base.OnMouseDownCore(e);
            Handler.DownPointHitInfo = CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Left && Handler.DownPointHitInfo.InRowCell && IsRowSelected(Handler.DownPointHitInfo.RowHandle) && OptionsBehavior.EditorShowMode == EditorShowMode.MouseDown) ShowEditor();
        }

        internal override void OnMouseUpCore(MouseEventArgs e)
        {
            base.OnMouseUpCore(e);
            if (e.Button == MouseButtons.Right) Handler.CheckShowMenu(CalcHitInfo(e.Location));
        }

        public virtual void DrawIndicator(GraphicsCache cache, int rowHandle, IndicatorObjectInfoArgs info) { CustomDrawRowIndicator?.Invoke(this, new RowIndicatorCustomDrawEventArgs(cache, rowHandle, info)); }
        protected internal void RaiseCustomFilterDialog(CustomFilterDialogEventArgs e) { CustomFilterDialog?.Invoke(this, e); }
        protected internal void RaiseShowFilterPopupListBox(FilterPopupListBoxEventArgs e) { ShowFilterPopupListBox?.Invoke(this, e); }
        protected internal void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e) { CustomDrawCell?.Invoke(this, e); }
        internal bool HasCustomDrawCell { get { return CustomDrawCell != null; } }
        protected internal void RaiseCustomDrawGroupRow(RowObjectCustomDrawEventArgs e) { CustomDrawGroupRow?.Invoke(this, e); }
        protected internal void RaiseRowStyle(RowStyleEventArgs e) { RowStyle?.Invoke(this, e); }
        protected internal void RaiseRowCellStyle(RowCellStyleEventArgs e) { RowCellStyle?.Invoke(this, e); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnEdge, ColumnButton, ColumnPanel, ColumnFilterButton, RowCell, RowIndicator, RowEdge, Row, RowPreview, GroupPanel, GroupPanelColumn, EmptyRow, Footer, FilterPanel, VScrollBar, HScrollBar }

    /// <summary>What lies at a point of a grid view.</summary>
    public class GridHitInfo
    {
        public Point HitPoint { get; set; }
        public GridHitTest HitTest { get; set; }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public GridView View { get; set; }
        public bool IsValid { get { return HitTest != GridHitTest.None; } }
        public bool InRow { get { return HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.Row || HitTest == GridHitTest.RowPreview; } }
        public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
        public bool InColumn { get { return HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnEdge || HitTest == GridHitTest.ColumnFilterButton; } }
        public bool InColumnPanel { get { return InColumn || HitTest == GridHitTest.ColumnPanel; } }
        public bool InGroupColumn { get { return HitTest == GridHitTest.GroupPanelColumn; } }
        public bool InGroupPanel { get { return HitTest == GridHitTest.GroupPanel || InGroupColumn; } }
        public bool InFilterPanel { get { return HitTest == GridHitTest.FilterPanel; } }
    }

    public class GridColumnInfoArgs : HeaderObjectInfoArgs { public GridColumn Column { get; set; } }

    public class GridColumnsInfo : List<GridColumnInfoArgs>
    {
        public GridColumnInfoArgs LastColumnInfo { get { return Count > 0 ? this[Count - 1] : null; } }
    }

    public class GridCellInfo
    {
        public GridCellInfo(int rowHandle, GridColumn column, object cellValue, RepositoryItem editor) { RowHandle = rowHandle; Column = column; CellValue = cellValue; Editor = editor; ViewInfo = editor is RepositoryItemTextEdit ? new DevExpress.XtraEditors.ViewInfo.TextEditViewInfo(editor) : editor != null ? new DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo(editor) : null; }
        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo ViewInfo { get; private set; }
        public RepositoryItem Editor { get; private set; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; set; }
        public Rectangle Bounds { get; set; }
    }

    public class GridGroupRowInfo : DevExpress.Utils.Drawing.ObjectInfoArgs { public string GroupText { get; set; } public string GroupValueText { get; set; } public int RowHandle { get; set; } }

    public class GridViewRects
    {
        public Rectangle ColumnPanel { get; set; }
        public Rectangle GroupPanel { get; set; }
        public Rectangle ViewCaption { get; set; }
        public int IndicatorWidth { get; set; }
    }

    public class GridGroupPanelInfo
    {
        internal GridGroupPanelInfo(GridViewInfo viewInfo) { ViewInfo = viewInfo; }
        public GridViewInfo ViewInfo { get; private set; }
    }

    /// <summary>Sizes of a grid view, measured from its columns and rows.</summary>
    public class GridViewInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo
    {
        public GridViewInfo(GridView view) : base(view) { GroupPanel = new GridGroupPanelInfo(this); }
        public new GridView View { get { return (GridView)base.View; } }
        public GridGroupPanelInfo GroupPanel { get; private set; }
        public GridViewAppearances PaintAppearance { get { return View.PaintAppearance; } }
        public GridPainter Painter { get { return View.Painter; } }
        /// <summary>The column header row and the row height are those the grid control's DataGridView draws.</summary>
        public GridViewRects ViewRects { get { DataGridView grid = View.GridControl?.GridView; return new GridViewRects { ColumnPanel = grid == null ? Rectangle.Empty : new Rectangle(0, 0, grid.Width, grid.ColumnHeadersHeight) }; } }
        public int MinRowHeight { get { return View.GridControl?.GridView.RowTemplate.Height ?? SystemFonts.DefaultFont.Height + 9; } }

        public GridColumnsInfo ColumnsInfo
        {
            get { var info = new GridColumnsInfo(); foreach (GridColumn c in View.VisibleColumns) info.Add(new GridColumnInfoArgs { Column = c, Caption = c.GetCaption() }); return info; }
        }

        public void RecalcColumnWidthes() { View.LayoutChanged(); }
        public virtual int CalcColumnBestWidth(GridColumn column)
        {
            Font font = View.GridControl?.Font ?? SystemFonts.DefaultFont;
            int width = TextRenderer.MeasureText(column.GetCaption(), font).Width + 16;
            for (int r = 0; r < Math.Min(View.RowCount, 1000); r++) width = Math.Max(width, TextRenderer.MeasureText(View.GetRowCellDisplayText(r, column) ?? string.Empty, font).Width + 8);
            return width;
        }

        /// <summary>
        /// Every argument except min is ignored. For example, with min 0 and a row template height
        /// of 22, the result is 22.
        /// </summary>
        public virtual int CalcRowHeight(Graphics graphics, int rowHandle, int rowVisibleIndex, int min, int level, bool useCache, GridColumnsInfo columns) { return Math.Max(min, MinRowHeight); }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    public class GridViewDrawArgs : ObjectInfoArgs
    {
        public GridViewDrawArgs(GraphicsCache cache, GridViewInfo viewInfo, Rectangle bounds) : base(cache) { ViewInfo = viewInfo; Bounds = bounds; }
        public GridViewInfo ViewInfo { get; private set; }
    }

    public class GridElementsPainter
    {
        public ObjectPainter Indicator { get { return DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel.Painter.Indicator; } }
        public ObjectPainter Column { get { return DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel.Painter.Header; } }
    }

    /// <summary>Paints a grid view; the stand-in's grid control paints itself, so only the elements are handed out.</summary>
    public class GridPainter : BaseViewPainter
    {
        public GridPainter(GridView view) : base(view) { }
        public GridElementsPainter ElementsPainter { get; } = new GridElementsPainter();
        protected virtual void DrawRowCell(GridViewDrawArgs e, GridCellInfo cell) { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    /// <summary>Handles a grid view's mouse: a right click asks for the context menu.</summary>
    public class GridHandler : DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler
    {
        public GridHandler(GridView view) : base(view) { }
        public new GridView View { get { return (GridView)base.View; } }
        public GridHitInfo DownPointHitInfo { get; internal set; } = new GridHitInfo();

        internal void CheckShowMenu(GridHitInfo hitInfo) { DownPointHitInfo = hitInfo; DoCheckShowMenu(); }

        protected virtual void DoCheckShowMenu()
        {
            GridHitInfo hit = DownPointHitInfo;
            if (hit.InColumnPanel && View.OptionsMenu.EnableColumnMenu)
            {
                var menu = new GridViewColumnMenu(View);
                // The stub's column menu creates no items. Because DoShowGridMenu requires at
                // least one item, it is shown only if a PopupMenuShowing handler adds items. The
                // DevExpress column menu comes with sorting and grouping items.
                menu.Init(hit.Column);
                View.DoShowGridMenu(menu, hit);
            }
            else if (hit.InRow) View.DoShowGridMenu(GridMenuType.Row, new GridViewMenu(View), hit, true);
            else View.DoShowGridMenu(GridMenuType.User, new GridViewMenu(View), hit, true);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Customization
{
    /// <summary>The column chooser: a list of the hidden columns.</summary>
    public class CustomizationForm : Form
    {
        public CustomizationForm(GridView view)
        {
            View = view;
            Text = "Customization"; FormBorderStyle = FormBorderStyle.SizableToolWindow; ShowInTaskbar = false; Size = new Size(200, 300);
            ActiveListBox = CreateCustomizationListBox();
            ActiveListBox.Dock = DockStyle.Fill;
            Controls.Add(ActiveListBox);
            foreach (GridColumn c in view.Columns) if (!c.Visible && c.OptionsColumn.ShowInCustomizationForm) ActiveListBox.Items.Add(c);
        }

        public GridView View { get; private set; }
        public DevExpress.XtraEditors.Customization.CustomizationListBoxBase ActiveListBox { get; private set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        protected virtual DevExpress.XtraEditors.Customization.CustomizationListBoxBase CreateCustomizationListBox() { return new ColumnCustomizationListBox(this); }
    }

    public class ColumnCustomizationListBox : DevExpress.XtraEditors.Customization.CustomizationListBoxBase
    {
        public ColumnCustomizationListBox(CustomizationForm form) { CustomizationForm = form; }
        public CustomizationForm CustomizationForm { get; private set; }
        protected virtual void ShowItemMenu(object item) { }
        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); if (e.Button == MouseButtons.Right && SelectedItem != null) ShowItemMenu(SelectedItem); }
    }
}

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>A context menu of a grid view.</summary>
    public class GridViewMenu : DXPopupMenu
    {
        public GridViewMenu(GridView view) { View = view; }
        public GridView View { get; private set; }
        public GridMenuType MenuType { get; protected set; } = GridMenuType.User;
        public virtual void Init(object info) { Items.Clear(); CreateItems(); }
        protected virtual void CreateItems() { }
        protected virtual void OnMenuItemClick(object sender, EventArgs e) { }

        protected DXMenuItem CreateMenuItem(GridStringId id, Image image, bool enabled) { return CreateMenuItem(id, image, enabled, false); }

        protected DXMenuItem CreateMenuItem(GridStringId id, Image image, bool enabled, bool beginGroup)
        {
            return new DXMenuItem(GridLocalizer.Active.GetLocalizedString(id), OnMenuItemClick, image) { Enabled = enabled, BeginGroup = beginGroup, Tag = id };
        }

        protected DXMenuCheckItem CreateMenuCheckItem(GridStringId id, bool check, Image image, bool enabled, bool beginGroup)
        {
            var item = new DXMenuCheckItem(GridLocalizer.Active.GetLocalizedString(id), check, image, null) { Enabled = enabled, BeginGroup = beginGroup, Tag = id };
            item.Click += OnMenuItemClick;
            return item;
        }

        protected bool RaiseClickEvent(object sender, GridMenuItemClickEventArgs e) { return View.RaiseGridMenuItemClick(e); }
    }

    /// <summary>The context menu of a column header.</summary>
    public class GridViewColumnMenu : GridViewMenu
    {
        public GridViewColumnMenu(GridView view) : base(view) { MenuType = GridMenuType.Column; }
        public GridColumn Column { get; private set; }
        public int GroupIndex { get { return Column?.GroupIndex ?? -1; } }
        public ColumnSortOrder SortOrder { get { return Column?.SortOrder ?? ColumnSortOrder.None; } }
        public override void Init(object info) { Column = info as GridColumn; base.Init(info); }
        public void Init(GridColumn column) { Init((object)column); }
    }

    /// <summary>The images of the grid menus (blank: the stand-in has no image resources).</summary>
    public class GridMenuImages
    {
        public static GridMenuImages Column { get; } = new GridMenuImages();
        public static GridMenuImages GroupPanel { get; } = new GridMenuImages();
        public GridMenuImageList Images { get; } = new GridMenuImageList();
    }

    /// <summary>
    /// Every index gives null here, whereas DevExpress supplies the menu images.
    /// </summary>
    public class GridMenuImageList { public Image this[int index] { get { return null; } } }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridView : GridView
    {
        public BandedGridView() { }
        public BandedGridView(GridControl grid) : base(grid) { }
    }
}

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Left, Right, Bottom }
}
