/*
 * Customizes a DevExpress TreeList through subclasses of its option classes, column collection,
 * input handler, column menu and customization form. Most option subclasses override properties
 * only to forward to base with new designer attributes, while some constructors also change
 * starting values. IPETreeListHandler swaps in its own regular and column-dragging states. The
 * regular state opens IPETreeListColumnMenu on header clicks. The dragging state reads
 * AllowMoveToCustomizationForm, which IPETreeListOptionsColumn turns off by default, to decide
 * what happens when a header is dragged off the header panel.
 */
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraTreeList.Handler;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using CALVETIX.Visual.Controls;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Each override forwards to base unchanged, so only its attributes differ from the base.
    /// DefaultValue affects only designer serialization and property-grid reset, not the starting
    /// value, which still comes from TreeListOptionsView.
    /// </summary>
    public class IpeTreeListOptionsView : TreeListOptionsView
    {
        /// <summary>
        /// Initializes a new instance of the IpeTreeListOptionsView class with specific settings.
        /// </summary>
        /// <param name="list">A TreeList object that owns the IpeTreeListOptionsView.</param>
        public IpeTreeListOptionsView(TreeList list)
            : base(list)
        {
        }

        [XtraSerializableProperty]
        [Description("Gets or sets whether even nodes are painted using the appearance settings provided by the TreeListAppearanceCollection.EvenRow property."), DefaultValue(true)]
        public override bool EnableAppearanceEvenRow
        {
            get
            {
                return base.EnableAppearanceEvenRow;
            }
            set
            {
                base.EnableAppearanceEvenRow = value;
            }
        }
        [XtraSerializableProperty]
        [Description("Gets or sets whether odd nodes are painted using the appearance settings provided by the TreeListAppearanceCollection.OddRow property."), DefaultValue(true)]
        public override bool EnableAppearanceOddRow
        {
            get
            {
                return base.EnableAppearanceOddRow;
            }
            set
            {
                base.EnableAppearanceOddRow = value;
            }
        }
        [XtraSerializableProperty]
        [Description("Gets or sets whether the expand buttons are displayed."), DefaultValue(true)]
        public override bool ShowButtons
        {
            get
            {
                return base.ShowButtons;
            }
            set
            {
                base.ShowButtons = value;
            }
        }
        [XtraSerializableProperty]
        [Description("Gets or sets whether column headers are displayed."), DefaultValue(false)]
        public override bool ShowColumns
        {
            get
            {
                return base.ShowColumns;
            }
            set
            {
                base.ShowColumns = value;
            }
        }
        [XtraSerializableProperty]
        [Description("Gets or sets whether horizontal lines are displayed."), DefaultValue(false)]
        public override bool ShowHorzLines
        {
            get
            {
                return base.ShowHorzLines;
            }
            set
            {
                base.ShowHorzLines = value;
            }
        }
        [XtraSerializableProperty]
        [Description("Gets or sets whether tree indents are painted using the appearance settings of their corresponding nodes."), DefaultValue(true)]
        public override bool ShowIndentAsRowStyle
        {
            get
            {
                return base.ShowIndentAsRowStyle;
            }
            set
            {
                base.ShowIndentAsRowStyle = value;
            }
        }
        [XtraSerializableProperty]
        [Description("Gets or sets whether the node indicator panel is displayed."), DefaultValue(false)]
        public override bool ShowIndicator
        {
            get
            {
                return base.ShowIndicator;
            }
            set
            {
                base.ShowIndicator = value;
            }
        }
        [XtraSerializableProperty]
        [Description("Gets or sets whether vertical lines are displayed."), DefaultValue(false)]
        public override bool ShowVertLines
        {
            get
            {
                return base.ShowVertLines;
            }
            set
            {
                base.ShowVertLines = value;
            }
        }
    }

    public class IpeTreeListOptionsBehavior : TreeListOptionsBehavior
    {
        
        
        /// <summary>
        /// Backing field for SortValuesRecognizingNumbers; its false start matches that property's
        /// DefaultValue(false).
        /// </summary>
        private bool sortNumeric = false;


        #region publics

        /// <summary>
        /// The initializer sets true so the runtime start matches DefaultValue(true) and the
        /// designer writes nothing for an unchanged value.
        /// </summary>
        [Description("Specifies whether the context menu for collaps/expand is available.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public bool AllowCollapseExpand { get; set; } = true;

        [Description("Specifies whether the top level elements in the tree are collapsed by the collaps all function.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public bool CollapseTopLevelItemsOnCollapseAll { get; set; } = true;

        #endregion

        /// <summary>
        /// Initializes a new instance of the IpeTreeListOptionsBehavior class with the specified settings.
        /// </summary>
        /// <param name="treeList">An IPETreeList object that owns the IpeTreeListOptionsBehavior.</param>
        public IpeTreeListOptionsBehavior(IPETreeList treeList)
            : base(treeList)
        {
        }

        [XtraSerializableProperty]
        [Description("Gets or sets whether an in-place editor is automatically activated when a cell is clicked."), DefaultValue(false)]
        public override bool ImmediateEditor
        {
            get
            {
                return base.ImmediateEditor;
            }
            set
            {
                base.ImmediateEditor = value;
            }
        }

        /// <summary>
        /// A plain get/set over sortNumeric with no side effect when changed.
        /// </summary>
        [Description("Specifies whether column values are sorted alphabethically or alphabetically recognizing numeric values. Only Columns with SortMode set to Custom will be sorted in this special way.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public bool SortValuesRecognizingNumbers
        {
            get
            {
                return this.sortNumeric;
            }
            set
            {
                this.sortNumeric = value;
            }
        }
      
    }

    public class IpeTreeListOptionsSelection : TreeListOptionsSelection
    {
        public IpeTreeListOptionsSelection()
            : base()
        { }
    }

    /// <summary>
    /// Option values that differ from the base are set in the constructor so that they match the
    /// DefaultValue attributes below.
    /// </summary>
    public class IpeTreeListOptionsFilter : TreeListOptionsFilter
    {
        /// <summary>
        /// Initializes a new instance of the IpeTreeListOptionsFilter class.
        /// </summary>
        public IpeTreeListOptionsFilter()
            : base()
        {
            AllowAutoFilterConditionChange = DevExpress.Utils.DefaultBoolean.False;
            SupportCSVFileFilter = false;
        }

        [DefaultValue(DefaultBoolean.False)]
        public override DefaultBoolean AllowAutoFilterConditionChange
        {
            get
            {
                return base.AllowAutoFilterConditionChange;
            }
            set
            {
                base.AllowAutoFilterConditionChange = value;
            }
        }

        /// <summary>
        /// Unlike the other overrides, this is an auto-property. It keeps its own value, starts
        /// false, and does not forward to base. It is also hidden from both the property grid and
        /// IntelliSense.
        /// </summary>
        [XtraSerializableProperty]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Description("Gets or sets whether the filter editor can be used."), DefaultValue(false)]
        public override bool AllowFilterEditor
        {
            get;
            set;
        }

        #region Filter by Value From File Support

        [XtraSerializableProperty]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets whether the tree list supports a CSV-file filter.")]
        public bool SupportCSVFileFilter { get; set; }

        
        #endregion Filter by Value From File Support
    }

    /// <summary>
    /// The find panel is turned on at construction, and the property's DefaultValue(true) matches
    /// that. The property is Browsable but EditorBrowsable Never, so it shows in the property grid
    /// but not in IntelliSense.
    /// </summary>
    public class IpeTreeListOptionsFind : TreeListOptionsFind
    {
        /// <summary>
        /// Initializes a new instance of the TreeListOptionsFind class.
        /// </summary>
        /// <param name="list">An object that owns TreeListOptionsFind.</param>
        public IpeTreeListOptionsFind(TreeList list)
            : base(list)
        {
            base.AllowFindPanel = true;
        }

        [XtraSerializableProperty]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(true)]
        [Description("Gets or sets whether the search panel can be used."), DefaultValue(true)]
        public override bool AllowFindPanel
        {
            get
            {
                return base.AllowFindPanel;
            }

            set
            {
                base.AllowFindPanel = value;
            }
        }
    }

    public class IPETreeListColumnCollection : TreeListColumnCollection
    {
        public IPETreeListColumnCollection(IPETreeList owner) :
            base(owner)
        { }

        /// <summary>
        /// Columns created through this collection are IPETreeListColumn instances rather than the
        /// plain TreeListColumn.
        /// </summary>
        protected override TreeListColumn CreateColumn()
        {
            return new IPETreeListColumn();
        }
    }

    /// <summary>
    /// Provides the base class for IPETreeList Column operation settings.
    /// </summary>

    public class IPETreeListOptionsColumn : TreeListOptionsColumn
    {
        /// <summary>
        /// New columns start hidden from the customization form and cannot be dragged onto it.
        /// IPEColumnDraggingState reads AllowMoveToCustomizationForm when a drag starts.
        /// </summary>
        public IPETreeListOptionsColumn()
            : base()
        {
            AllowMoveToCustomizationForm = false;
            ShowInCustomizationForm = false;
        }

        [DefaultValue(false)]
        public override bool AllowMoveToCustomizationForm
        {
            get
            {
                return base.AllowMoveToCustomizationForm;
            }
            set
            {
                base.AllowMoveToCustomizationForm = value;
            }
        }

        [DefaultValue(false)]
        public override bool ShowInCustomizationForm
        {
            get
            {
                return base.ShowInCustomizationForm;
            }
            set
            {
                base.ShowInCustomizationForm = value;
            }
        }

        [Description("Specifies whether column values are sorted by their physical values or as strings with numbers. Only Columns with SortMode set to Custom will be sorted in this special way when SortValuesRecognizingNumbers of the grid view is set to true.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public bool SortValuesByPhysicalUnit { get; set; }
    }

    /// <summary>
    /// Provides options for the IPE TreeList column filtering.
    /// </summary>
    public class IPETreeListOptionsColumnFilter : TreeListOptionsColumnFilter
    {
        /// <summary>
        /// Initializes a new instance of the IPETreeListOptionsColumnFilter class.
        /// </summary>
        /// <param name="col"></param>
        public IPETreeListOptionsColumnFilter(TreeListColumn col)
            : base(col)
        {
            // Auto-filter rows match by substring by default, which the DefaultValue(Contains)
            // below mirrors.
            AutoFilterCondition = AutoFilterCondition.Contains;
        }

        /// <summary>
        /// An auto-property with its own storage that starts false, so filtering is off for a new
        /// column until it is set.
        /// </summary>
        [XtraSerializableProperty]
        [Description("Gets or sets whether the filter can be used."), DefaultValue(false)]
        public override bool AllowFilter { get; set; }

        [XtraSerializableProperty]
        [DefaultValue(AutoFilterCondition.Contains)]
        public override AutoFilterCondition AutoFilterCondition
        {
            get
            {
                return base.AutoFilterCondition;
            }
            set
            {
                base.AutoFilterCondition = value;
            }
        }

        #region Filter by Value From File Support

        [XtraSerializableProperty]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Options")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets whether the tree list column supports a CSV-file filter.")]
        public bool SupportCSVFileFilter { get; set; }

        #endregion Filter by Value From File Support
    }

    public class IpeOptionsLayoutTreeList : OptionsLayoutTreeList
    {
        /// <summary>
        /// StoreColumnCaptions is a new property on this class, not an override, and starts false.
        /// </summary>
        public IpeOptionsLayoutTreeList()
        {
            StoreColumnCaptions = false;
        }
        public bool StoreColumnCaptions { get; set; }
    }

    public class IPETreeListHandler : TreeListHandler
    {
        public IPETreeListHandler(TreeList treeList)
            : base(treeList)
        { }

        /// <summary>
        /// Only the Regular and ColumnDragging states are replaced; every other TreeListState is
        /// created by the base handler.
        /// </summary>
        protected override TreeListControlState CreateState(TreeListState state)
        {
            switch (state)
            {
                case TreeListState.Regular: return new IPERegularState(this);
                case TreeListState.ColumnDragging: return new IPEColumnDraggingState(this);
                default:
                    return base.CreateState(state);
            }
        }

        public class IPERegularState : RegularState
        {
            public IPERegularState(TreeListHandler handler)
                : base(handler)
            { }

            /// <summary>
            /// Column and footer checks run in this order, so when both apply the footer menu
            /// replaces the column menu. When neither applies, menu stays null and is still passed
            /// to ShowTreeListMenu.
            /// </summary>
            protected override void DoCheckShowMenu(TreeListHitTest ht)
            {
                TreeListMenu menu = null;
                if (TreeList.OptionsMenu.EnableColumnMenu)
                {
                    // For BehindColumn, ht.ColumnInfo.Column can be null;
                    // IPETreeListColumnMenu.CreateItems checks Column for null and then leaves out
                    // its column-specific items.
                    if (ht.HitInfoType == HitInfoType.BehindColumn || ht.HitInfoType == HitInfoType.Column)
                    {
                        menu = new IPETreeListColumnMenu(TreeList);
                        menu.Init(ht.ColumnInfo.Column);
                    }
                }
                if (TreeList.OptionsMenu.EnableFooterMenu && ht.FooterItem != null)
                {
                    menu = new TreeListFooterMenu(TreeList);
                    menu.Init(ht);
                }
                ShowTreeListMenu(menu, ht.MousePoint);
            }
        }

        //The code to override the ColumnDraggingState: 
        public class IPEColumnDraggingState : ColumnDraggingState
        {
            /// <summary>
            /// Captured once in Init at the start of a drag, so changing the column option mid-drag
            /// has no effect.
            /// </summary>
            bool pressedColumnCanBeRemoved;
            public IPEColumnDraggingState(TreeListHandler handler)
                : base(handler)
            {
            }

            public override void Init()
            {
                base.Init();
                // Data.DownHitTest is the hit test from the mouse press, so this refers to the
                // header the drag started on. The null check covers presses that hit no column.
                pressedColumnCanBeRemoved = Data.DownHitTest.ColumnInfo.Column != null &&
                    Data.DownHitTest.ColumnInfo.Column.OptionsColumn.AllowMoveToCustomizationForm;
            }

            /// <summary>
            /// If the left button is no longer down, dragging is abandoned and the Regular state
            /// returns. Otherwise the cursor may be off the header targets. If the column can be
            /// removed and quick hide is allowed or the cursor is over the form, the hit is
            /// rewritten to CustomizationForm. If not, the drag frame is cleared and control passes
            /// to DragMaster.DoDrag as a Move. Example: with the default IPETreeListOptionsColumn,
            /// AllowMoveToCustomizationForm is false, so dragging below the headers always takes
            /// the DoDrag branch.
            /// </summary>
            public override void MouseMove(MouseEventArgs e, TreeListHitTest ht)
            {
                Point p = new Point(e.X, e.Y);
                if (!e.Button.IsLeft())
                {
                    SetState(Regular);
                    return;
                }
                if (ht.HitInfoType != HitInfoType.Column && ht.HitInfoType != HitInfoType.ColumnEdge && ht.HitInfoType != HitInfoType.ColumnFilterButton)
                {
                    if (pressedColumnCanBeRemoved && (TreeList.OptionsCustomization.AllowQuickHideColumns || ht.HitInfoType == HitInfoType.CustomizationForm))
                        ht.HitInfoType = HitInfoType.CustomizationForm;
                    else
                    {
                        bool createDragFrame = false;
                        // Passing Rectangle.Empty with createDragFrame false clears the frame
                        // without making a new one.
                        UpdateDragFrame(Rectangle.Empty, createDragFrame);
                        Data.DragMaster.DoDrag(TreeList.PointToScreen(p), DragDropEffects.Move, true);
                        return;
                    }
                }
                DoColumnDragging(p, ht.HitInfoType);
            }

            /// <summary>
            /// Same target test as MouseMove. On a drop that is neither a header target nor an
            /// allowed customization-form drop, the drag is ended, the frame cleared and Regular
            /// restored. base.DoEndColumnDragging is not called on that path.
            /// </summary>
            public override void DoEndColumnDragging(Point p, HitInfoType ht)
            {
                if (ht != HitInfoType.Column && ht != HitInfoType.ColumnEdge && ht != HitInfoType.ColumnFilterButton)
                {
                    if (pressedColumnCanBeRemoved && (TreeList.OptionsCustomization.AllowQuickHideColumns ||
                        ht == HitInfoType.CustomizationForm))
                        ht = HitInfoType.CustomizationForm;
                    else
                    {
                        Data.DragMaster.EndDrag();
                        bool createDragFrame = false;     //it has no meaning at that state but it already forglets to create dragging frame
                        UpdateDragFrame(Rectangle.Empty, createDragFrame);
                        SetState(Regular);
                        return;
                    }
                }
                base.DoEndColumnDragging(p, ht);
            }
        }
    }

    public class IPETreeListColumnMenu : TreeListColumnMenu
    {
        /// <summary>
        /// Positions in the TreeListMenuImages.Column and ColumnLarge image lists, used as indices
        /// into both. CreateItems uses only the sort ascending, sort descending, column
        /// customization and best fit entries.
        /// </summary>
        internal const int MenuColumnClearSorting = 0;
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

        public IPETreeListColumnMenu(TreeList treeList)
            : base(treeList)
        {
        }

        /// <summary>
        /// Builds a reduced header menu instead of the base one. Items.Clear comes first, so items
        /// from an earlier build are not carried over.
        /// </summary>
        protected override void CreateItems()
        {
            Items.Clear();
            if (Column != null)
            {
                // Each sort item is checked when it matches the column's current sort order, and
                // is enabled only when the column's AllowSort is set.
                Items.Add(CreateMenuCheckItem(TreeListStringId.MenuColumnSortAscending, ColumnSortOrder == SortOrder.Ascending,
                    TreeListMenuImages.Column.Images[MenuColumnSortAscending], TreeListMenuImages.ColumnLarge.Images[MenuColumnSortAscending], Column.OptionsColumn.AllowSort));
                Items.Add(CreateMenuCheckItem(TreeListStringId.MenuColumnSortDescending, ColumnSortOrder == SortOrder.Descending,
                    TreeListMenuImages.Column.Images[MenuColumnSortDescending], TreeListMenuImages.ColumnLarge.Images[MenuColumnSortDescending], Column.OptionsColumn.AllowSort));
            }

            // Column customization is always added and always enabled, whether or not a column was
            // hit.
            Items.Add(CreateMenuItem(TreeListStringId.MenuColumnColumnCustomization,
                TreeListMenuImages.Column.Images[MenuColumnColumnCustomization], TreeListMenuImages.ColumnLarge.Images[MenuColumnColumnCustomization], true, true));

            // firstGroup stays true only when no column-specific best fit item comes before "best
            // fit all columns", and it is passed as that item's last argument. Example:
            // right-clicking behind the columns gives two items, column customization and best fit
            // all columns, with firstGroup true. Over a column, five items are built and
            // firstGroup is false.
            bool firstGroup = true;
            if (Column != null)
            {
                Items.Add(CreateMenuItem(TreeListStringId.MenuColumnBestFit,
                    TreeListMenuImages.Column.Images[MenuColumnBestFit], TreeListMenuImages.ColumnLarge.Images[MenuColumnBestFit], Column.OptionsColumn.AllowSize, true));
                firstGroup = false;
            }
            Items.Add(CreateMenuItem(TreeListStringId.MenuColumnBestFitAllColumns, null, null, true, firstGroup));
        }
    }

    /// <summary>
    /// Customization form whose background follows the tree list, and then the skin once
    /// AdaptToSkin is called.
    /// </summary>
    class IPETreeListCustomizationForm : TreeListCustomizationForm, ISkinAdaption
    {
        public IPETreeListCustomizationForm(TreeList list, TreeListHandler handler) :
            base(list, handler)
        {
            // The starting background copies the tree list's Empty appearance color, so the form
            // matches the list's empty area until a skin is applied.
            Appearance.BackColor = list.Appearance.Empty.BackColor;
        }
        public void AdaptToSkin(Skin currentSkin)
        {
            // The skin name is set first, and then the background is set to the skin's translation
            // of SystemColors.ControlLight. This replaces the color taken in the constructor.
            LookAndFeel.SkinName = currentSkin.Name;
            Appearance.BackColor = currentSkin.TranslateColor(SystemColors.ControlLight);
        }
    }
}
