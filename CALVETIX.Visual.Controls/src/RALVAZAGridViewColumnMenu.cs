/*
 * Builds the right-click column menu for the custom grid view and carries out its commands.
 * CreateItems lays out the items in groups: expand and collapse, sorting, customization and best
 * fit, then filtering. OnMenuItemClick runs after any external click subscriber has had the chance
 * to handle the item. It then dispatches on the GridStringId stored in the item's Tag. Two filter
 * toggles share one id and are told apart through the filterRowItem field set during CreateItems.
 */
using System;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace CALVETIX.Visual.Controls
{
    public class RALVAZAGridViewColumnMenu : GridViewColumnMenu
    {
        /// <summary>
        /// Indexes into GridMenuImages.GroupPanel.Images.
        /// </summary>
        const int MenuGroupPanelFullExpand = 0;
        const int MenuGroupPanelFullCollapse = 1;

        /// <summary>
        /// Indexes into GridMenuImages.Column.Images; only some of them are used below.
        /// </summary>
        const int MenuColumnClearSorting = 0;
        const int MenuColumnSortAscending = 1;
        const int MenuColumnSortDescending = 2;
        const int MenuColumnGroup = 3;
        const int MenuColumnGroupBox = 4;
        const int MenuColumnColumnCustomization = 5;
        const int MenuColumnBestFit = 6;
        const int MenuColumnClearFilter = 7;
        const int MenuColumnFilterEditor = 8;
        const int MenuColumnBestFitAllColumns = 9;
        const int MenuColumnFilter = 10;

        // The filter-row toggle; the per-column filter toggle shares its id.
        private DXMenuItem filterRowItem;

        public RALVAZAGridViewColumnMenu(IPEGridView view)
            : base(view)
        {
        }

        /// <summary>
        /// True when the menu's column is currently grouped, i.e. its group index is not -1.
        /// </summary>
        private bool IsGroupColumn
        {
            get
            {
                return this.GroupIndex != -1;
            }
        }

        /// <summary>
        /// The last bool passed to CreateMenuItem and CreateMenuCheckItem marks an item that starts
        /// a new group (a separator above it). pred carries whether the next added item should
        /// start one.
        /// </summary>
        protected override void CreateItems()
        {
            this.Items.Clear();
            bool pred = false;

            if (Column != null)
            {
                if (IsGroupColumn)
                {
                    // Expand and collapse are shown for a grouped column, but enabled only while
                    // at least one grouping exists.
                    Items.Add(CreateMenuItem(GridStringId.MenuColumnExpandAll, GridMenuImages.GroupPanel.Images[MenuGroupPanelFullExpand], View.SortInfo.GroupCount > 0));
                    Items.Add(CreateMenuItem(GridStringId.MenuColumnCollapseAll, GridMenuImages.GroupPanel.Images[MenuGroupPanelFullCollapse], View.SortInfo.GroupCount > 0));
                }

                // For a grouped column the sort items begin a new group, separating them from
                // expand and collapse.
                Items.Add(CreateMenuCheckItem(GridStringId.MenuColumnSortAscending, this.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending,
                    GridMenuImages.Column.Images[MenuColumnSortAscending], View.CanSortColumn(Column), IsGroupColumn));
                Items.Add(CreateMenuCheckItem(GridStringId.MenuColumnSortDescending, this.SortOrder == DevExpress.Data.ColumnSortOrder.Descending,
                    GridMenuImages.Column.Images[MenuColumnSortDescending], View.CanSortColumn(Column), false));
                // Clearing the sort is enabled only for a sortable, ungrouped column that is
                // currently sorted.
                Items.Add(CreateMenuItem(GridStringId.MenuColumnClearSorting, GridMenuImages.Column.Images[MenuColumnClearSorting],
                    View.CanSortColumn(Column) && Column.GroupIndex == -1 && Column.SortOrder != DevExpress.Data.ColumnSortOrder.None));
                // Because pred is true, the customization or best-fit item that follows begins a
                // new group.
                pred = true;
            }

            if (View.OptionsCustomization.AllowColumnMoving)
            {
                Items.Add(CreateMenuItem(GridStringId.MenuColumnColumnCustomization, GridMenuImages.Column.Images[MenuColumnColumnCustomization],
                    true, pred));
                pred = true;
            }

            if (Column != null)
            {
                Items.Add(CreateMenuItem(GridStringId.MenuColumnBestFit, GridMenuImages.Column.Images[MenuColumnBestFit],
                    View.CanResizeColumn(Column), pred));

                // Best Fit All is left out for a banded view with automatic column width.
                // Otherwise it is added when resizing is allowed, and enabled only if some column
                // is visible.
                if (!(this.View is BandedGridView && this.View.OptionsView.ColumnAutoWidth))
                {
                    if (this.View.OptionsCustomization.AllowColumnResizing)
                    {
                        Items.Add(
                            CreateMenuItem(GridStringId.MenuColumnBestFitAllColumns, null, this.View.VisibleColumns.Count > 0, pred)
                            );
                    }
                }

                pred = true;
            }
            else if (!(this.View is BandedGridView && this.View.OptionsView.ColumnAutoWidth))
            {
                if (this.View.OptionsCustomization.AllowColumnResizing)
                {
                    Items.Add(
                        CreateMenuItem(GridStringId.MenuColumnBestFitAllColumns, null, this.View.VisibleColumns.Count > 0, pred)
                        );
                    pred = true;
                }
            }

            // Both filter toggles reuse the FilterClearFilter id. The click handler tells them
            // apart by the item kept in filterRowItem.
            if (this.View is IPEGridView && ((IPEGridView)this.View).OptionsView.UserCanHideFilterRow)
            {
                // The item reference is kept so OnMenuItemClick can tell this filter-row toggle
                // from the per-column toggle with the same id. It is checked while the auto filter
                // row is shown.
                this.Items.Add(filterRowItem = CreateMenuCheckItem(GridStringId.FilterClearFilter, this.View.OptionsView.ShowAutoFilterRow, GridMenuImages.Column.Images[MenuColumnFilter], true, pred));
                // Setting pred false keeps the filter items that follow in the same group as this
                // toggle.
                pred = false;
            }

            if (Column != null)
            {
                // The per-column filter toggle appears only when the grid control's Tag equals
                // "Design" and filtering is allowed. It always starts a new group and is checked
                // while the column allows filtering.
                if (object.Equals(this.View.GridControl.Tag, "Design") && View.OptionsCustomization.AllowFilter)
                {
                    this.Items.Add(CreateMenuCheckItem(GridStringId.FilterClearFilter, this.Column.OptionsFilter.AllowFilter, GridMenuImages.Column.Images[MenuColumnFilter], true, true));
                    pred = false;
                }

                // Clear Filter is enabled only when filtering is allowed and the column has an
                // active filter.
                this.Items.Add(CreateMenuItem(GridStringId.FilterClearFilterAll, GridMenuImages.Column.Images[MenuColumnClearFilter],
                    View.OptionsCustomization.AllowFilter && Column.FilterInfo.Type != ColumnFilterType.None, pred));
                pred = false;
            }

            // The filter editor item is decided by the DevExpress helper, and is considered even
            // when Column is null.
            if (DevExpress.XtraGrid.FilterEditor.GridCriteriaHelper.IsAllowFilterEditorForColumn(View, Column))
            {
                Items.Add(CreateMenuItem(GridStringId.EditFilterString, GridMenuImages.Column.Images[MenuColumnFilterEditor], true, pred));
            }
        }

        /// <summary>
        /// A true result from RaiseClickEvent means a subscriber handled the item, so the built-in
        /// action below is skipped.
        /// </summary>
        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            DXMenuItem item = sender as DXMenuItem;

            if (RaiseClickEvent(sender, new GridMenuItemClickEventArgs(Column, null, null,
                    DevExpress.Data.SummaryItemType.Custom, string.Empty, this.MenuType, item)))
            {
                return;
            }

            // Items whose Tag is not a GridStringId are ignored, as are all items when the menu
            // has no view.
            if (!(item.Tag is GridStringId) || View == null) return;
            switch ((GridStringId)item.Tag)
            {
                case GridStringId.MenuColumnExpandAll:
                    View.ExpandAllGroups();
                    break;
                case GridStringId.MenuColumnCollapseAll:
                    View.CollapseAllGroups();
                    break;
                case GridStringId.MenuColumnSortAscending:
                    if (Column != null) Column.SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
                    break;
                case GridStringId.MenuColumnSortDescending:
                    if (Column != null) Column.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                    break;
                case GridStringId.MenuColumnClearSorting:
                    if (Column != null) Column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
                    break;
                case GridStringId.MenuColumnUnGroup:
                    if (Column != null) Column.UnGroup();
                    break;
                case GridStringId.MenuColumnGroup:
                    if (Column != null) Column.Group();
                    break;
                case GridStringId.MenuColumnColumnCustomization:
                    View.ColumnsCustomization();
                    break;
                case GridStringId.MenuColumnBestFit:
                    if (Column != null) Column.BestFit();
                    break;
                case GridStringId.FilterClearFilter:
                    // Toggling the filter row flips its visibility and sets ActiveFilterEnabled to
                    // match. Each IPEGridColumn gets its ColumnFilterEnabled set the same way.
                    // When the row is turned off, every such column's filter is also cleared, so
                    // no hidden filter keeps restricting the rows. Columns of other types are left
                    // untouched.
                    if (item == filterRowItem)
                    {
                        this.View.OptionsView.ShowAutoFilterRow = !this.View.OptionsView.ShowAutoFilterRow;
                        this.View.ActiveFilterEnabled = this.View.OptionsView.ShowAutoFilterRow;
                        foreach (GridColumn col in this.View.Columns)
                        {
                            IPEGridColumn ralvazaCol = col as IPEGridColumn;
                            if (ralvazaCol != null)
                            {
                                ralvazaCol.ColumnFilterEnabled = this.View.OptionsView.ShowAutoFilterRow;
                                if (!this.View.ActiveFilterEnabled)
                                {
                                    ralvazaCol.FilterInfo = ColumnFilterInfo.Empty;
                                }
                            }
                        }
                        // Relayout so the added or removed filter row is drawn.
                        View.LayoutChanged();
                    }
                    else
                    {
                        if (Column != null)
                        {
                            // Any other item with this id is the per-column toggle, which flips
                            // whether the column may be filtered.
                            Column.OptionsFilter.AllowFilter = !Column.OptionsFilter.AllowFilter;
                            View.LayoutChanged();
                        }
                    }

                    break;
                case GridStringId.FilterClearFilterAll:
                    if (Column != null) Column.FilterInfo = ColumnFilterInfo.Empty;
                    break;
                case GridStringId.MenuColumnBestFitAllColumns:
                    View.BestFitColumns();
                    break;
                case GridStringId.MenuColumnShowGroupPanel:
                    View.OptionsView.ShowGroupPanel = !View.OptionsView.ShowGroupPanel;
                    break;
                case GridStringId.EditFilterString:
                    View.ShowFilterEditor(Column);
                    break;
            }
        }
    }
}
