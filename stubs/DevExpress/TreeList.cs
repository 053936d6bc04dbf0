// A plain WinForms stand-in for the DevExpress tree list (DevExpress.XtraTreeList), written from the project's
// callers. The tree list is a TreeView: its nodes carry one value per column and show the first visible
// column's text; it raises BeforeExpand (a node that has children but none loaded yet shows an expander),
// BeforeFocusNode and FocusedNodeChanged, and asks VirtualTreeGetChildNodes/GetCellValue in virtual mode.
// Column menus, dragging states and the view info keep the project's overrides; nothing is drawn by them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Localization;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum HitInfoType { None, Empty, Cell, Button, StateImage, SelectImage, Column, ColumnEdge, ColumnFilterButton, BehindColumn, ColumnPanel, RowIndicator, Row, FilterPanel, SummaryFooter, CustomizationForm, HScrollBar, VScrollBar }
    public enum TreeListState { Regular, ColumnDragging, ColumnSizing, Editing, NodeDragging }

    public class NodeEventArgs : EventArgs { public NodeEventArgs(TreeListNode node) { Node = node; } public TreeListNode Node { get; private set; } }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class BeforeExpandEventArgs : NodeEventArgs { public BeforeExpandEventArgs(TreeListNode node) : base(node) { } public bool CanExpand { get; set; } = true; }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
    public class BeforeFocusNodeEventArgs : NodeEventArgs { public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; } public TreeListNode OldNode { get; private set; } public bool CanFocus { get; set; } = true; }
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);
    public class FocusedNodeChangedEventArgs : NodeEventArgs { public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; } public TreeListNode OldNode { get; private set; } }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class CellValueChangedEventArgs : NodeEventArgs { public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; } public TreeListColumn Column { get; private set; } public object Value { get; private set; } }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs { public PopupMenuShowingEventArgs(DXPopupMenu menu, Point point) { Menu = menu; Point = point; } public DXPopupMenu Menu { get; private set; } public Point Point { get; private set; } public bool Allow { get; set; } = true; }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class VirtualTreeGetChildNodesInfo
    {
        public VirtualTreeGetChildNodesInfo(object node) { Node = node; }
        public object Node { get; private set; }
        public IList Children { get; set; }
    }

    public delegate void VirtualTreeGetChildNodesEventHandler(object sender, VirtualTreeGetChildNodesInfo e);

    public class VirtualTreeGetCellValueInfo
    {
        public VirtualTreeGetCellValueInfo(object node, TreeListColumn column) { Node = node; Column = column; }
        public object Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object CellData { get; set; }
    }

    public delegate void VirtualTreeGetCellValueEventHandler(object sender, VirtualTreeGetCellValueInfo e);

    public class TreeListFilterInfo
    {
        public TreeListFilterInfo() { }
        public TreeListFilterInfo(CriteriaOperator criteria) { FilterCriteria = criteria; }
        public CriteriaOperator FilterCriteria { get; private set; }
        public string FilterString { get { return CriteriaOperator.ToString(FilterCriteria); } }
    }

    public class TreeListOptionsView
    {
        public TreeListOptionsView(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; private set; }
        public virtual bool EnableAppearanceEvenRow { get; set; }
        public virtual bool EnableAppearanceOddRow { get; set; }
        public virtual bool ShowButtons { get; set; } = true;
        public virtual bool ShowColumns { get; set; } = true;
        public virtual bool ShowHorzLines { get; set; } = true;
        public virtual bool ShowIndentAsRowStyle { get; set; }
        public virtual bool ShowIndicator { get; set; } = true;
        public virtual bool ShowVertLines { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
    }

    public class TreeListOptionsBehavior
    {
        public TreeListOptionsBehavior(TreeList treeList) { TreeList = treeList; }
        public bool SortValuesRecognizingNumbers { get; set; }
        public TreeList TreeList { get; private set; }
        public virtual bool ImmediateEditor { get; set; } = true;
        public bool Editable { get; set; } = true;
        public bool EnableFiltering { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoChangeParent { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public TreeListOptionsSelection() { }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool MultiSelect { get; set; }
    }

    public class TreeListOptionsFilter
    {
        public TreeListOptionsFilter() { }
        public virtual DefaultBoolean AllowAutoFilterConditionChange { get; set; } = DefaultBoolean.Default;
        public virtual bool AllowFilterEditor { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
    }

    public class TreeListOptionsFind
    {
        public TreeListOptionsFind(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; private set; }
        public virtual bool AllowFindPanel { get; set; }
    }

    public class TreeListOptionsColumn
    {
        public TreeListOptionsColumn() { }
        public virtual bool AllowMoveToCustomizationForm { get; set; } = true;
        public virtual bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
    }

    public class TreeListOptionsColumnFilter
    {
        private bool allowFilter = true;
        private AutoFilterCondition condition;
        public TreeListOptionsColumnFilter(TreeListColumn column) { Column = column; }
        public TreeListColumn Column { get; private set; }
        public virtual bool AllowFilter { get { return allowFilter; } set { allowFilter = value; } }
        public virtual AutoFilterCondition AutoFilterCondition { get { return condition; } set { condition = value; } }
        public bool AllowAutoFilter { get; set; } = true;
    }

    public class TreeListOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; public bool EnableNodeMenu { get; set; } = true; }
    public class TreeListOptionsCustomization { public bool AllowQuickHideColumns { get; set; } = true; public bool AllowColumnMoving { get; set; } = true; public bool AllowFilter { get; set; } = true; public bool AllowSort { get; set; } = true; }
    public class OptionsLayoutTreeList : DevExpress.Utils.OptionsLayoutBase { public OptionsLayoutTreeList() { } public bool StoreAppearance { get; set; } public bool AddNewColumns { get; set; } = true; }
    public class TreeListAppearanceCollection { public AppearanceObject Empty { get; } = new AppearanceObject(); public AppearanceObject Row { get; } = new AppearanceObject(); public AppearanceObject FocusedRow { get; } = new AppearanceObject(); public AppearanceObject HeaderPanel { get; } = new AppearanceObject(); }

    public class TreeListColumnInfo { public TreeListColumn Column { get; set; } public Rectangle Bounds { get; set; } }

    /// <summary>What lies at a point of a tree list (the state handlers' form).</summary>
    public class TreeListHitTest
    {
        public HitInfoType HitInfoType { get; set; }
        public TreeListColumnInfo ColumnInfo { get; } = new TreeListColumnInfo();
        public object FooterItem { get; set; }
        public Point MousePoint { get; set; }
        public TreeListNode Node { get; set; }
    }

    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; set; }
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
        public Point MousePoint { get; set; }
    }

    public class TreeListMultiSelection : List<TreeListNode>
    {
        public void Set(TreeListNode node) { Clear(); if (node != null) Add(node); }
    }

    /// <summary>A tree of nodes with column values.</summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        private TreeListOptionsView optionsView;
        private TreeListOptionsBehavior optionsBehavior;
        private TreeListOptionsSelection optionsSelection;
        private TreeListOptionsFilter optionsFilter;
        private TreeListOptionsFind optionsFind;
        private TreeListColumnCollection columns;
        private TreeListHandler handler;
        private object dataSource;
        private int unboundLoad, nextId;
        private bool focusing;

        public TreeList()
        {
            HideSelection = false; FullRowSelect = true;
            Nodes = new TreeListNodes(this, null);
        }

        public event BeforeExpandEventHandler BeforeExpand;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event VirtualTreeGetChildNodesEventHandler VirtualTreeGetChildNodes;
        public event VirtualTreeGetCellValueEventHandler VirtualTreeGetCellValue;

        public new TreeListNodes Nodes { get; private set; }
        public TreeListMultiSelection Selection { get; } = new TreeListMultiSelection();
        public TreeListColumnCollection Columns { get { return columns ?? (columns = CreateColumns()); } }
        protected virtual TreeListColumnCollection CreateColumns() { return new TreeListColumnCollection(this); }
        public TreeListOptionsView OptionsView { get { return optionsView ?? (optionsView = CreateOptionsView()); } }
        public TreeListOptionsBehavior OptionsBehavior { get { return optionsBehavior ?? (optionsBehavior = CreateOptionsBehavior()); } }
        public TreeListOptionsSelection OptionsSelection { get { return optionsSelection ?? (optionsSelection = CreateOptionsSelection()); } }
        public TreeListOptionsFilter OptionsFilter { get { return optionsFilter ?? (optionsFilter = CreateOptionsFilter()); } }
        public TreeListOptionsFind OptionsFind { get { return optionsFind ?? (optionsFind = CreateOptionsFind()); } }
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
        public OptionsLayoutTreeList OptionsLayout { get; } = new OptionsLayoutTreeList();
        protected virtual TreeListOptionsView CreateOptionsView() { return new TreeListOptionsView(this); }
        protected virtual TreeListOptionsBehavior CreateOptionsBehavior() { return new TreeListOptionsBehavior(this); }
        protected virtual TreeListOptionsSelection CreateOptionsSelection() { return new TreeListOptionsSelection(); }
        protected virtual TreeListOptionsFilter CreateOptionsFilter() { return new TreeListOptionsFilter(); }
        protected virtual TreeListOptionsFind CreateOptionsFind() { return new TreeListOptionsFind(this); }
        protected virtual TreeListHandler CreateHandler() { return new TreeListHandler(this); }
        public TreeListHandler Handler { get { return handler ?? (handler = CreateHandler()); } }
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public ToolTipController ToolTipController { get; set; }
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        public string ActiveFilterString { get; set; } = string.Empty;
        public bool ActiveFilterEnabled { get; set; } = true;
        public RepositoryItemCollectionHolder RepositoryItems { get; } = new RepositoryItemCollectionHolder();
        public TreeListColumn FocusedColumn { get; set; }
        public int AllNodesCount { get { return AllNodes().Count(); } }

        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; if (value == null) ClearNodes(); else LoadVirtual(null, value as IList ?? (value as IListSource)?.GetList()); }
        }

        public TreeListNode FocusedNode
        {
            get { return (SelectedNode as TreeNodeItem)?.Node; }
            set { SetFocusedNode(value); }
        }

        public void SetFocusedNode(TreeListNode node) { SelectedNode = node?.ViewNode; if (node == null) ChangeFocus(null); }
        public void BeginUnboundLoad() { unboundLoad++; BeginUpdate(); }
        public void EndUnboundLoad() { if (unboundLoad > 0) unboundLoad--; EndUpdate(); }
        public void BeginInit() { }
        public void EndInit() { }
        public void ClearNodes() { Nodes.Clear(); }
        public void ExpandAll() { base.ExpandAll(); }
        public void CollapseAll() { base.CollapseAll(); }
        public void BestFitColumns() { }
        public void RefreshDataSource() { DataSource = dataSource; }
        public string GetColumnCaption(TreeListColumn column) { return column?.GetCaption() ?? string.Empty; }

        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) { return AppendNode(nodeData, parentNode, null); }
        public TreeListNode AppendNode(object nodeData, int parentNodeId) { return AppendNode(nodeData, FindNodeByID(parentNodeId)); }

        /// <summary>Adds a node with the values (an array, one per column) under the parent (or at the root).</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode(nextId++, this) { Tag = tag };
            object[] values = nodeData as object[];
            if (values != null) for (int i = 0; i < values.Length; i++) node.SetValueCore(i, values[i]);
            (parentNode?.Nodes ?? Nodes).AddNode(node);
            return node;
        }

        public void DeleteNode(TreeListNode node) { (node?.ParentNode?.Nodes ?? Nodes).Remove(node); }
        public TreeListNode FindNodeByID(int id) { return AllNodes().FirstOrDefault(n => n.Id == id); }
        public object GetDataRecordByNode(TreeListNode node) { return node?.DataObject; }
        public IEnumerable<TreeListNode> AllNodes() { return Nodes.SelectMany(n => n.SelfAndDescendants()); }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            TreeNode tn = GetNodeAt(point);
            return new TreeListHitInfo { Node = (tn as TreeNodeItem)?.Node, Column = Columns.Count > 0 ? Columns.VisibleColumns().FirstOrDefault() : null, HitInfoType = tn != null ? HitInfoType.Cell : HitInfoType.Empty, MousePoint = point };
        }

        internal string GetNodeText(TreeListNode node)
        {
            TreeListColumn column = Columns.VisibleColumns().FirstOrDefault();
            return column != null ? node.GetDisplayText(column) : Convert.ToString(node.GetValue(0));
        }

        internal object GetVirtualValue(TreeListNode node, TreeListColumn column)
        {
            if (VirtualTreeGetCellValue == null || node.DataObject == null) return null;
            var e = new VirtualTreeGetCellValueInfo(node.DataObject, column);
            VirtualTreeGetCellValue(this, e);
            return e.CellData;
        }

        internal void RaiseCellValueChanged(TreeListColumn column, TreeListNode node, object value) { CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(column, node, value)); }

        private void LoadVirtual(TreeListNode parent, IList rows)
        {
            if (rows == null) return;
            BeginUnboundLoad();
            try
            {
                foreach (object row in rows)
                {
                    TreeListNode node = AppendNode(null, parent);
                    node.DataObject = row;
                    node.ViewNode.Text = GetNodeText(node);
                    if (VirtualTreeGetChildNodes != null) { var e = new VirtualTreeGetChildNodesInfo(row); VirtualTreeGetChildNodes(this, e); node.HasChildren = e.Children != null && e.Children.Count > 0; }
                }
            }
            finally { EndUnboundLoad(); }
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            TreeListNode node = (e.Node as TreeNodeItem)?.Node;
            if (node == null) return;
            var args = new BeforeExpandEventArgs(node);
            BeforeExpand?.Invoke(this, args);
            if (!args.CanExpand) { e.Cancel = true; return; }
            if (node.DataObject != null && node.Nodes.Count == 0 && VirtualTreeGetChildNodes != null)
            {
                var info = new VirtualTreeGetChildNodesInfo(node.DataObject);
                VirtualTreeGetChildNodes(this, info);
                LoadVirtual(node, info.Children);
            }
            node.RemovePlaceholder();
        }

        protected override void OnAfterExpand(TreeViewEventArgs e) { base.OnAfterExpand(e); if (e.Node is TreeNodeItem t) AfterExpand?.Invoke(this, new NodeEventArgs(t.Node)); }
        protected override void OnAfterCollapse(TreeViewEventArgs e) { base.OnAfterCollapse(e); if (e.Node is TreeNodeItem t) AfterCollapse?.Invoke(this, new NodeEventArgs(t.Node)); }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            var args = new BeforeFocusNodeEventArgs(FocusedNode, (e.Node as TreeNodeItem)?.Node);
            BeforeFocusNode?.Invoke(this, args);
            e.Cancel = !args.CanFocus;
        }

        private TreeListNode lastFocused;
        protected override void OnAfterSelect(TreeViewEventArgs e) { base.OnAfterSelect(e); ChangeFocus((e.Node as TreeNodeItem)?.Node); }

        private void ChangeFocus(TreeListNode node)
        {
            if (focusing || node == lastFocused) return;
            focusing = true;
            try
            {
                TreeListNode old = lastFocused;
                lastFocused = node;
                Selection.Set(node);
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
            }
            finally { focusing = false; }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right) return;
            var menu = new DXPopupMenu();
            var args = new PopupMenuShowingEventArgs(menu, e.Location);
            PopupMenuShowing?.Invoke(this, args);
            if (args.Allow && menu.Items.Count > 0) menu.ShowPopup(this, e.Location);
        }
    }

    /// <summary>Holds a tree list's editors.</summary>
    public class RepositoryItemCollectionHolder : List<RepositoryItem> { public void AddRange(RepositoryItem[] items) { base.AddRange(items); } }

    /// <summary>The TreeView node that shows a tree list node.</summary>
    internal class TreeNodeItem : TreeNode
    {
        public TreeNodeItem(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }

    public class TreeListMenuImages
    {
        public static TreeListMenuImages Column { get; } = new TreeListMenuImages();
        public static TreeListMenuImages ColumnLarge { get; } = new TreeListMenuImages();
        public DevExpress.XtraGrid.Menu.GridMenuImageList Images { get; } = new DevExpress.XtraGrid.Menu.GridMenuImageList();
    }

    public class TreeListCustomizationForm : Form
    {
        public TreeListCustomizationForm(TreeList treeList, TreeListHandler handler) { TreeList = treeList; Handler = handler; Text = "Customization"; ShowInTaskbar = false; FormBorderStyle = FormBorderStyle.SizableToolWindow; }
        public TreeList TreeList { get; private set; }
        public TreeListHandler Handler { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
    }

    public abstract class TreeListControlState
    {
        protected TreeListControlState(TreeListHandler handler) { Handler = handler; }
        public TreeListHandler Handler { get; private set; }
        public TreeList TreeList { get { return Handler.TreeList; } }
        public TreeListHandlerData Data { get { return Handler.Data; } }
        public TreeListControlState Regular { get { return Handler.GetState(TreeListState.Regular); } }
        public abstract TreeListState State { get; }
        public virtual void Init() { }
        public virtual void MouseMove(MouseEventArgs e, TreeListHitTest ht) { }
        protected void SetState(TreeListControlState state) { Handler.SetState(state); }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a tree list: its values (one per column), children and state.</summary>
    public class TreeListNode
    {
        private readonly Dictionary<int, object> values = new Dictionary<int, object>();
        private bool hasChildren;

        public TreeListNode(int id, TreeList treeList)
        {
            Id = id; TreeList = treeList;
            ViewNode = new TreeNodeItem(this);
            Nodes = new TreeListNodes(treeList, this);
        }

        internal TreeNode ViewNode { get; private set; }
        internal object DataObject { get; set; }
        public int Id { get; private set; }
        public TreeList TreeList { get; private set; }
        public TreeListNodes Nodes { get; private set; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNode RootNode { get { return ParentNode?.RootNode ?? this; } }
        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }
        public object Tag { get; set; }
        public bool Checked { get { return ViewNode.Checked; } set { ViewNode.Checked = value; } }
        public bool Selected { get { return TreeList?.Selection.Contains(this) ?? false; } }
        public bool Focused { get { return TreeList?.FocusedNode == this; } }
        public int ImageIndex { get { return ViewNode.ImageIndex; } set { ViewNode.ImageIndex = value; } }
        public int SelectImageIndex { get { return ViewNode.SelectedImageIndex; } set { ViewNode.SelectedImageIndex = value; } }
        public bool Visible { get; set; } = true;
        public TreeListNode NextNode { get { return (ParentNode?.Nodes ?? TreeList?.Nodes)?.NextOf(this); } }

        public bool Expanded
        {
            get { return ViewNode.IsExpanded; }
            set { if (value) ViewNode.Expand(); else ViewNode.Collapse(); }
        }

        /// <summary>Whether the node shows an expander; a node with children not yet loaded gets a placeholder.</summary>
        public bool HasChildren
        {
            get { return hasChildren || Nodes.Count > 0; }
            set
            {
                hasChildren = value;
                if (value && Nodes.Count == 0 && ViewNode.Nodes.Count == 0) ViewNode.Nodes.Add(new TreeNode(string.Empty));
                else if (!value) RemovePlaceholder();
            }
        }

        internal void RemovePlaceholder() { foreach (TreeNode t in ViewNode.Nodes.Cast<TreeNode>().Where(t => !(t is TreeNodeItem)).ToList()) ViewNode.Nodes.Remove(t); }

        public object GetValue(int columnIndex)
        {
            object v;
            if (values.TryGetValue(columnIndex, out v)) return v;
            TreeListColumn c = TreeList != null && columnIndex >= 0 && columnIndex < TreeList.Columns.Count ? TreeList.Columns[columnIndex] : null;
            return c != null ? GetBoundValue(c) : null;
        }

        public object GetValue(TreeListColumn column) { return column == null ? null : GetValue(column.AbsoluteIndex); }
        public object GetValue(string fieldName) { return GetValue(TreeList?.Columns.ColumnByFieldName(fieldName)); }
        public string GetDisplayText(int columnIndex) { return Convert.ToString(GetValue(columnIndex)); }
        public string GetDisplayText(TreeListColumn column) { return column == null ? string.Empty : column.GetDisplayText(GetValue(column)); }
        public string GetDisplayText(string fieldName) { return GetDisplayText(TreeList?.Columns.ColumnByFieldName(fieldName)); }
        public void SetValue(int columnIndex, object value) { SetValueCore(columnIndex, value); UpdateText(); TreeList?.RaiseCellValueChanged(TreeList.Columns.Count > columnIndex ? TreeList.Columns[columnIndex] : null, this, value); }
        public void SetValue(TreeListColumn column, object value) { if (column != null) SetValue(column.AbsoluteIndex, value); }
        public void SetValue(string fieldName, object value) { SetValue(TreeList?.Columns.ColumnByFieldName(fieldName), value); }
        internal void SetValueCore(int columnIndex, object value) { values[columnIndex] = value; }
        internal void UpdateText() { if (TreeList != null) ViewNode.Text = TreeList.GetNodeText(this); }
        public void ExpandAll() { ViewNode.ExpandAll(); }
        public void Collapse() { ViewNode.Collapse(); }
        public void Expand() { ViewNode.Expand(); }

        private object GetBoundValue(TreeListColumn column)
        {
            if (DataObject == null) return null;
            object v = TreeList.GetVirtualValue(this, column);
            if (v != null) return v;
            PropertyDescriptor p = TypeDescriptor.GetProperties(DataObject).Find(column.FieldName, false);
            return p?.GetValue(DataObject);
        }

        internal IEnumerable<TreeListNode> SelfAndDescendants() { yield return this; foreach (TreeListNode n in Nodes) foreach (TreeListNode d in n.SelfAndDescendants()) yield return d; }
    }

    /// <summary>The child nodes of a node (or the root nodes of a tree list).</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> nodes = new List<TreeListNode>();
        private readonly TreeList treeList;
        internal TreeListNodes(TreeList treeList, TreeListNode parent) { this.treeList = treeList; ParentNode = parent; }
        public TreeListNode ParentNode { get; private set; }
        public TreeList TreeList { get { return treeList; } }
        public int Count { get { return nodes.Count; } }
        public TreeListNode this[int index] { get { return nodes[index]; } }
        public TreeListNode FirstNode { get { return nodes.FirstOrDefault(); } }
        public TreeListNode LastNode { get { return nodes.LastOrDefault(); } }
        public int IndexOf(TreeListNode node) { return nodes.IndexOf(node); }
        public IEnumerator<TreeListNode> GetEnumerator() { return nodes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return nodes.GetEnumerator(); }
        internal TreeListNode NextOf(TreeListNode node) { int i = nodes.IndexOf(node); return i >= 0 && i + 1 < nodes.Count ? nodes[i + 1] : null; }

        internal void AddNode(TreeListNode node)
        {
            node.ParentNode = ParentNode;
            nodes.Add(node);
            node.UpdateText();
            if (ParentNode != null) { ParentNode.RemovePlaceholder(); ParentNode.ViewNode.Nodes.Add(node.ViewNode); }
            else ((TreeView)treeList).Nodes.Add(node.ViewNode);
        }

        public void Remove(TreeListNode node)
        {
            if (node == null || !nodes.Remove(node)) return;
            node.ViewNode.Remove();
        }

        public void Clear()
        {
            nodes.Clear();
            if (ParentNode != null) ParentNode.ViewNode.Nodes.Clear(); else ((TreeView)treeList).Nodes.Clear();
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith, DoesNotContain, DoesNotEqual }

    /// <summary>A column of a tree list: the field it shows, its caption and options.</summary>
    public class TreeListColumn : Component
    {
        private TreeListOptionsColumn optionsColumn;
        private TreeListOptionsColumnFilter optionsFilter;
        private bool visible;
        private int visibleIndex = -1;

        public TreeListColumn() { }
        public string Name { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
        public string Caption { get; set; } = string.Empty;
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public object Tag { get; set; }
        public TreeList TreeList { get; internal set; }
        public int AbsoluteIndex { get { return TreeList?.Columns.IndexOf(this) ?? -1; } }
        public bool Visible { get { return visible; } set { visible = value; if (value && visibleIndex < 0) visibleIndex = int.MaxValue; if (!value) visibleIndex = -1; } }
        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; visible = value >= 0; } }
        public SortOrder SortOrder { get; set; }
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        public int SortIndex { get; set; } = -1;
        public RepositoryItem ColumnEdit { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public TreeListFilterInfo FilterInfo { get; set; } = new TreeListFilterInfo();
        public Type ColumnType { get; set; } = typeof(object);
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public TreeListOptionsColumn OptionsColumn { get { return optionsColumn ?? (optionsColumn = CreateOptionsColumn()); } }
        public TreeListOptionsColumnFilter OptionsFilter { get { return optionsFilter ?? (optionsFilter = CreateOptionsFilter()); } }
        protected virtual TreeListOptionsColumn CreateOptionsColumn() { return new TreeListOptionsColumn(); }
        protected virtual TreeListOptionsColumnFilter CreateOptionsFilter() { return new TreeListOptionsColumnFilter(this); }
        public string GetCaption() { return !string.IsNullOrEmpty(Caption) ? Caption : FieldName; }
        public string GetDisplayText(object value) { return ColumnEdit != null ? ColumnEdit.GetDisplayText(value) : Format.GetDisplayText(value); }
        public void BestFit() { }
        public override string ToString() { return GetCaption(); }
    }

    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        public TreeListColumnCollection(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; private set; }
        public TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }
        public TreeListColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
        public TreeListColumn Add() { TreeListColumn c = CreateColumn(); Add(c); return c; }
        public int Add(TreeListColumn column) { return List.Add(column); }
        public TreeListColumn AddField(string fieldName) { TreeListColumn c = Add(); c.FieldName = fieldName; return c; }
        public TreeListColumn AddVisible(string fieldName) { TreeListColumn c = AddField(fieldName); c.Visible = true; return c; }
        public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn c in columns) Add(c); }
        public int IndexOf(TreeListColumn column) { return List.IndexOf(column); }
        public TreeListColumn ColumnByFieldName(string fieldName) { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        public TreeListColumn ColumnByName(string name) { return this.FirstOrDefault(c => c.Name == name); }
        protected virtual TreeListColumn CreateColumn() { return new TreeListColumn(); }
        internal IEnumerable<TreeListColumn> VisibleColumns() { return this.Where(c => c.Visible).OrderBy(c => c.VisibleIndex); }
        protected override void OnInsertComplete(int index, object value) { ((TreeListColumn)value).TreeList = TreeList; }
        public new IEnumerator<TreeListColumn> GetEnumerator() { return InnerList.Cast<TreeListColumn>().GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList.Handler
{
    public class DragMaster
    {
        public void DoDrag(Point p, DragDropEffects effects, bool cancelled) { }
        public void EndDrag() { }
    }

    public class TreeListHandlerData
    {
        public TreeListHitTest DownHitTest { get; set; } = new TreeListHitTest();
        public DragMaster DragMaster { get; } = new DragMaster();
    }

    /// <summary>Handles the tree list's mouse in states (regular, column dragging...).</summary>
    public class TreeListHandler
    {
        private readonly Dictionary<TreeListState, TreeListControlState> states = new Dictionary<TreeListState, TreeListControlState>();
        public TreeListHandler(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; private set; }
        public TreeListHandlerData Data { get; } = new TreeListHandlerData();
        public TreeListControlState State { get; private set; }
        protected virtual TreeListControlState CreateState(TreeListState state) { return state == TreeListState.ColumnDragging ? new ColumnDraggingState(this) : new RegularState(this); }
        internal TreeListControlState GetState(TreeListState state) { TreeListControlState s; if (!states.TryGetValue(state, out s)) states[state] = s = CreateState(state); return s; }
        internal void SetState(TreeListControlState state) { State = state; state?.Init(); }
    }

    public class RegularState : TreeListControlState
    {
        public RegularState(TreeListHandler handler) : base(handler) { }
        public override TreeListState State { get { return TreeListState.Regular; } }
        protected virtual void DoCheckShowMenu(TreeListHitTest ht) { }
        protected void ShowTreeListMenu(DevExpress.XtraTreeList.Menu.TreeListMenu menu, Point point) { menu?.ShowPopup(TreeList, point); }
    }

    public class ColumnDraggingState : TreeListControlState
    {
        public ColumnDraggingState(TreeListHandler handler) : base(handler) { }
        public override TreeListState State { get { return TreeListState.ColumnDragging; } }
        public virtual void DoEndColumnDragging(Point p, HitInfoType ht) { SetState(Regular); }
        protected void DoColumnDragging(Point p, HitInfoType ht) { }
        protected void UpdateDragFrame(Rectangle frame, bool createDragFrame) { }
    }
}

namespace DevExpress.XtraTreeList.Localization
{
    public enum TreeListStringId { MenuColumnSortAscending, MenuColumnSortDescending, MenuColumnColumnCustomization, MenuColumnBestFit, MenuColumnBestFitAllColumns, MenuFooterSum, MenuFooterNone }

    public class TreeListLocalizer : DevExpress.Utils.Localization.XtraLocalizer<TreeListStringId>
    {
        public static TreeListLocalizer Active { get; set; } = new TreeListLocalizer();
        public override string GetLocalizedString(TreeListStringId id) { return id == TreeListStringId.MenuColumnBestFitAllColumns ? "Best Fit (all columns)" : id == TreeListStringId.MenuColumnColumnCustomization ? "Column Chooser" : DevExpress.XtraGrid.Columns.GridColumn.SplitName(id.ToString().Replace("MenuColumn", string.Empty).Replace("MenuFooter", string.Empty)); }
    }
}

namespace DevExpress.XtraTreeList.Menu
{
    /// <summary>A context menu of a tree list.</summary>
    public class TreeListMenu : DXPopupMenu
    {
        public TreeListMenu(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; private set; }
        public virtual void Init(object info) { Items.Clear(); CreateItems(); }
        protected virtual void CreateItems() { }
        protected virtual void OnMenuItemClick(object sender, EventArgs e) { }

        protected DXMenuItem CreateMenuItem(TreeListStringId id, Image image, Image largeImage, bool enabled, bool beginGroup)
        {
            return new DXMenuItem(TreeListLocalizer.Active.GetLocalizedString(id), OnMenuItemClick, image) { Enabled = enabled, BeginGroup = beginGroup, Tag = id };
        }

        protected DXMenuCheckItem CreateMenuCheckItem(TreeListStringId id, bool check, Image image, Image largeImage, bool enabled)
        {
            var item = new DXMenuCheckItem(TreeListLocalizer.Active.GetLocalizedString(id), check, image, null) { Enabled = enabled, Tag = id };
            item.Click += OnMenuItemClick;
            return item;
        }
    }

    public class TreeListColumnMenu : TreeListMenu
    {
        public TreeListColumnMenu(TreeList treeList) : base(treeList) { }
        public TreeListColumn Column { get; private set; }
        public SortOrder ColumnSortOrder { get { return Column?.SortOrder ?? SortOrder.None; } }
        public override void Init(object info) { Column = info as TreeListColumn; base.Init(info); }

        protected override void OnMenuItemClick(object sender, EventArgs e)
        {
            if (!((sender as DXMenuItem)?.Tag is TreeListStringId) || Column == null) return;
            switch ((TreeListStringId)((DXMenuItem)sender).Tag)
            {
                case TreeListStringId.MenuColumnSortAscending: Column.SortOrder = SortOrder.Ascending; break;
                case TreeListStringId.MenuColumnSortDescending: Column.SortOrder = SortOrder.Descending; break;
            }
        }
    }

    public class TreeListFooterMenu : TreeListMenu
    {
        public TreeListFooterMenu(TreeList treeList) : base(treeList) { }
    }
}

namespace DevExpress.XtraTreeList.Popup
{
    /// <summary>The filter popup of a tree list column; closing it applies the chosen filter value.</summary>
    public class TreeListColumnFilterPopup
    {
        public TreeListColumnFilterPopup(TreeList treeList, TreeListColumn column) { TreeList = treeList; Column = column; }
        public TreeList TreeList { get; private set; }
        public TreeListColumn Column { get; private set; }

        protected virtual void OnPopupActivatorCloseUpCore(CloseUpEventArgs e)
        {
            if (!e.AcceptValue) return;
            if (e.Value is FilterItem item && item.Value != null) Column.FilterInfo = new TreeListFilterInfo(new DevExpress.Data.Filtering.BinaryOperator(Column.FieldName, item.Value));
        }

        public void CloseUp(CloseUpEventArgs e) { OnPopupActivatorCloseUpCore(e); }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class CellInfo
    {
        public CellInfo(TreeListColumn column, DevExpress.XtraTreeList.Nodes.TreeListNode node) { Column = column; Node = node; }
        public TreeListColumn Column { get; private set; }
        public DevExpress.XtraTreeList.Nodes.TreeListNode Node { get; private set; }
        public AppearanceObject PaintAppearance { get; set; } = new AppearanceObject();
    }

    public class TreeListViewInfo
    {
        public TreeListViewInfo(TreeList treeList) { TreeList = treeList; }
        public TreeList TreeList { get; private set; }
        public virtual void UpdateRowCellPaintAppearance(CellInfo cell) { }
    }
}
