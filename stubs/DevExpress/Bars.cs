// A plain WinForms stand-in for DevExpress.XtraBars (bar manager, menus and docking), written from the
// project's callers. A bar manager shows its bars as WinForms menu/tool strips in its top dock control and a
// popup menu as a ContextMenuStrip; clicking an item raises ItemClick. A dock manager docks its panels to its
// form as plain panels and keeps the values the project sets; layouts are saved and restored as panel lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking.Helpers;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Imitates the DevExpress bar, menu and docking classes on plain WinForms controls. A bar
    /// manager rebuilds the strip items of all its bars whenever an item's caption, state or image,
    /// a link list, a bar or the form changes, except between BeginInit and EndInit. A click
    /// reaches the item's own ItemClick first and then its manager's. A dock manager keeps its
    /// panels in flat collections, maps each panel's docking style onto Control.Dock, and tracks
    /// hidden panels through the visibility setter. Layouts are written in an XML shape of this
    /// stub's own.
    /// </summary>
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum MenuDrawMode { Default, SmallImagesText, LargeImagesText, LargeImagesTextDescription }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>A keyboard shortcut of a bar item: one key combination, or two in sequence.</summary>
    public class BarShortcut
    {
        public static readonly BarShortcut Empty = new BarShortcut(Keys.None);
        public BarShortcut(Keys key) { Key = key; }
        public BarShortcut(Keys key, Keys secondKey) : this(key) { SecondKey = secondKey; }
        public Keys Key { get; private set; }
        public Keys SecondKey { get; private set; }
        public bool IsExist { get { return Key != Keys.None; } }
        public override string ToString() { var c = new KeysConverter(); return !IsExist ? string.Empty : SecondKey == Keys.None ? c.ConvertToString(Key) : c.ConvertToString(Key) + ", " + c.ConvertToString(SecondKey); }
    }

    /// <summary>A command of bars and menus.</summary>
    public class BarItem : Component
    {
        private string caption = string.Empty;
        private bool enabled = true;
        private BarItemVisibility visibility;
        private Image glyph;

        public event ItemClickEventHandler ItemClick;
        public BarManager Manager { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Id { get; set; }
        public object Tag { get; set; }
        public string Hint { get; set; }
        public string Caption { get { return caption; } set { caption = value ?? string.Empty; Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Changed(); } }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Changed(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; Changed(); } }
        public Image LargeGlyph { get; set; }
        public int ImageIndex { get; set; } = -1;
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarShortcut ItemShortcut { get; set; } = BarShortcut.Empty;
        public DefaultBoolean ShowItemShortcut { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonItemStyles RibbonStyle { get; set; }
        public Font Font { get { return SystemFonts.MenuFont; } }
        public int LargeWidth { get; set; }
        public int SmallWithTextWidth { get; set; }
        public bool IsLargeImageExist { get { return LargeGlyph != null; } }

        public void PerformClick() { if (enabled) OnClick(null); }
        protected virtual void OnClick(BarItemLink link) { ItemClick?.Invoke(this, new ItemClickEventArgs(this, link)); Manager?.RaiseItemClick(this, link); }
        protected void Changed() { Manager?.UpdateBars(); }

        internal virtual ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            Image image = glyph ?? (ImageIndex >= 0 ? Manager?.GetImage(ImageIndex) : null);
            // The item's Hint is never shown: DevExpress shows it as a tooltip on hover. In this
            // stub an item becomes a plain ToolStripButton or ToolStripMenuItem that carries only
            // its caption, image, enabled state, visibility and shortcut text.
            ToolStripItem item = inMenu ? new ToolStripMenuItem(caption, image) : new ToolStripButton(caption, image) { DisplayStyle = PaintStyle == BarItemPaintStyle.Standard && image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.ImageAndText };
            item.Enabled = enabled;
            item.Visible = visibility != BarItemVisibility.Never && visibility != BarItemVisibility.OnlyInCustomizing;
            item.Click += (s, e) => OnClick(link);
            if (item is ToolStripMenuItem mi && ItemShortcut.IsExist)
            {
                mi.ShortcutKeyDisplayString = ItemShortcut.ToString();
                mi.ShowShortcutKeys = ShowItemShortcut != DefaultBoolean.False;
            }
            return item;
        }
    }

    public class BarButtonItem : BarItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) : this(manager, caption, -1) { }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) { Manager = manager; Caption = caption; ImageIndex = imageIndex; manager?.Items.Add(this); }
        /// <summary>
        /// ButtonStyle and Down are only stored here and never reach the strip item. DevExpress
        /// draws a Check-style button as pressed while Down is true, but this stub shows no checked
        /// state.
        /// </summary>
        public BarButtonStyle ButtonStyle { get; set; }
        public bool Down { get; set; }
    }

    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

    /// <summary>A bar item that opens a sub menu of its links.</summary>
    public class BarSubItem : BarItem
    {
        public BarSubItem() { ItemLinks = new BarItemLinkCollection(this); }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public MenuDrawMode MenuDrawMode { get; set; }

        internal override ToolStripItem CreateStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripItem item = base.CreateStripItem(link, true);
            var menu = (ToolStripMenuItem)item;
            foreach (ToolStripItem sub in ItemLinks.CreateStripItems(true)) menu.DropDownItems.Add(sub);
            return item;
        }
    }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; set; }
        public string Caption { get { return Item.Caption; } }
    }

    /// <summary>Links to the items a bar or menu shows.</summary>
    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> links = new List<BarItemLink>();
        private readonly object owner;
        internal BarItemLinkCollection(object owner) { this.owner = owner; }
        public int Count { get { return links.Count; } }
        public BarItemLink this[int index] { get { return links[index]; } }
        public BarItemLink Add(BarItem item) { return Add(item, false); }
        public BarItemLink Add(BarItem item, bool beginGroup) { var l = new BarItemLink(item) { BeginGroup = beginGroup }; links.Add(l); Changed(); return l; }
        public void Remove(BarItemLink link) { links.Remove(link); Changed(); }
        public void Clear() { links.Clear(); Changed(); }
        public IEnumerator<BarItemLink> GetEnumerator() { return links.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return links.GetEnumerator(); }
        private void Changed() { ((owner as Bar)?.Manager ?? (owner as BarItem)?.Manager)?.UpdateBars(); }

        internal List<ToolStripItem> CreateStripItems(bool inMenu)
        {
            var items = new List<ToolStripItem>();
            foreach (BarItemLink l in links.Where(l => l.Item != null))
            {
                if (l.BeginGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                items.Add(l.Item.CreateStripItem(l, inMenu));
            }
            return items;
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) : this(item) { BeginGroup = beginGroup; }
        public BarItem Item { get; private set; }
        public bool BeginGroup { get; private set; }
    }

    public class LinksInfo : List<LinkPersistInfo>
    {
        public void AddRange(LinkPersistInfo[] infos) { base.AddRange(infos); }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DisableClose { get; set; }
        public bool DisableCustomization { get; set; }
        public bool DrawBorder { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
        public bool MultiLine { get; set; }
    }

    /// <summary>A tool bar or main menu of a bar manager.</summary>
    public class Bar
    {
        private bool visible = true;
        public Bar() { ItemLinks = new BarItemLinkCollection(this); }
        public Bar(BarManager manager, string name) : this() { Manager = manager; BarName = name; }
        public BarManager Manager { get; internal set; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        /// <summary>
        /// LinksPersistInfo is only kept in this stub and is never read, for bars and for sub items
        /// alike. DevExpress builds the links from it, so here only links added through ItemLinks
        /// show up in a bar or menu.
        /// </summary>
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public string BarName { get; set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public BarOptions OptionsBar { get; } = new BarOptions();
        public bool Visible { get { return visible; } set { visible = value; Manager?.UpdateBars(); } }
    }

    public class Bars : CollectionBase
    {
        private readonly BarManager manager;
        internal Bars(BarManager manager) { this.manager = manager; }
        public Bar this[int index] { get { return (Bar)List[index]; } }
        public int Add(Bar bar) { return List.Add(bar); }
        public void AddRange(Bar[] bars) { foreach (Bar b in bars) Add(b); }
        protected override void OnInsertComplete(int index, object value) { ((Bar)value).Manager = manager; manager.UpdateBars(); }
    }

    public class BarItems : CollectionBase
    {
        private readonly BarManager manager;
        internal BarItems(BarManager manager) { this.manager = manager; }
        public BarItem this[int index] { get { return (BarItem)List[index]; } }
        public int Add(BarItem item) { return List.Contains(item) ? List.IndexOf(item) : List.Add(item); }
        public void AddRange(BarItem[] items) { foreach (BarItem i in items) Add(i); }
        protected override void OnInsertComplete(int index, object value) { var i = (BarItem)value; if (i.Manager == null) i.Manager = manager; }
    }

    public class BarDockControls : CollectionBase
    {
        private readonly BarManager manager;
        internal BarDockControls(BarManager manager) { this.manager = manager; }
        public BarDockControl this[int index] { get { return (BarDockControl)List[index]; } }
        public int Add(BarDockControl control) { return List.Add(control); }

        protected override void OnInsertComplete(int index, object value)
        {
            var c = (BarDockControl)value;
            c.Manager = manager;
            if (c.Dock == DockStyle.None) c.Dock = index == 0 ? DockStyle.Top : index == 1 ? DockStyle.Bottom : index == 2 ? DockStyle.Left : DockStyle.Right;
            manager.UpdateBars();
        }
    }

    /// <summary>The strip along one side of a form where bars dock.</summary>
    public class BarDockControl : Panel
    {
        public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
        public BarManager Manager { get; set; }
        public BarDockStyle DockStyle { get { return Dock == System.Windows.Forms.DockStyle.Top ? BarDockStyle.Top : Dock == System.Windows.Forms.DockStyle.Bottom ? BarDockStyle.Bottom : Dock == System.Windows.Forms.DockStyle.Left ? BarDockStyle.Left : Dock == System.Windows.Forms.DockStyle.Right ? BarDockStyle.Right : BarDockStyle.None; } }
    }

    public class DockingProperties { public DevExpress.XtraBars.Docking2010.Views.DockingViewStyle ViewStyle { get; set; } }
    public class BarPaintStyle { public DevExpress.XtraBars.Docking.Paint.DockElementsPainter ElementsPainter { get; } = new DevExpress.XtraBars.Docking.Paint.DockElementsPainter(); }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public static BarAndDockingController Default { get; } = new BarAndDockingController();
        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container?.Add(this); }
        public DockingProperties PropertiesDocking { get; } = new DockingProperties();
        public BarPaintStyle PaintStyle { get; } = new BarPaintStyle();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Keeps the items, bars and dock controls of a form.</summary>
    public class BarManager : Component, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
    {
        private Control form;
        private int initCount;
        private readonly Dictionary<Bar, ToolStrip> strips = new Dictionary<Bar, ToolStrip>();

        public BarManager() { Bars = new Bars(this); Items = new BarItems(this); DockControls = new BarDockControls(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }

        public event ItemClickEventHandler ItemClick;
        public Bars Bars { get; private set; }
        public BarItems Items { get; private set; }
        public BarDockControls DockControls { get; private set; }
        public BarAndDockingController Controller { get; set; }
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowItemAnimatedHighlighting { get; set; } = true;
        public bool AllowMoveBarOnToolbar { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool DockingEnabled { get; set; } = true;
        public bool UseAltKeyForMenu { get; set; } = true;
        public bool UseF10KeyForMenu { get; set; } = true;
        public Control Form { get { return form; } set { form = value; UpdateBars(); } }
        public void BeginInit() { initCount++; }
        public void EndInit() { if (initCount > 0 && --initCount == 0) UpdateBars(); }
        internal void RaiseItemClick(BarItem item, BarItemLink link) { ItemClick?.Invoke(this, new ItemClickEventArgs(item, link)); }

        internal Image GetImage(int index)
        {
            if (Images is ImageCollection ic && index < ic.Images.Count) return ic.Images[index];
            if (Images is ImageList il && index < il.Images.Count) return il.Images[index];
            return null;
        }

        /// <summary>Shows the visible bars as strips in the dock control of their side.</summary>
        internal void UpdateBars()
        {
            if (initCount > 0) return;
            foreach (Bar bar in Bars)
            {
                BarDockControl dock = DockControls.Cast<BarDockControl>().FirstOrDefault(d => d.DockStyle == bar.DockStyle);
                ToolStrip strip;
                if (!strips.TryGetValue(bar, out strip))
                {
                    // A bar whose side has no dock control yet gets no strip. A strip, once made,
                    // stays in the dock control it was first put in, so changing the bar's
                    // DockStyle later does not move it, whereas DevExpress moves the bar to its
                    // new side. Every strip also docks Top inside its dock control, so bars on the
                    // left or right side are laid out horizontally rather than vertically.
                    if (dock == null) continue;
                    strip = bar == MainMenu ? new MenuStrip() : new ToolStrip();
                    strip.Dock = DockStyle.Top;
                    strip.GripStyle = ToolStripGripStyle.Hidden;
                    strips[bar] = strip;
                    dock.Controls.Add(strip);
                }
                strip.Items.Clear();
                foreach (ToolStripItem item in bar.ItemLinks.CreateStripItems(bar == MainMenu)) strip.Items.Add(item);
                strip.Visible = bar.Visible;
            }
        }
    }

    /// <summary>A context menu of bar items, shown as a ContextMenuStrip.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public string Name { get; set; }
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private ContextMenuStrip strip;
        public PopupMenu() { ItemLinks = new BarItemLinkCollection(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public event CancelEventHandler BeforePopup;
        public event EventHandler CloseUp;
        public BarManager Manager { get; set; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public bool Visible { get { return strip != null && strip.Visible; } }

        public void ShowPopup(Point screenPoint)
        {
            var e = new CancelEventArgs();
            BeforePopup?.Invoke(this, e);
            if (e.Cancel) return;
            HidePopup();
            strip = new ContextMenuStrip();
            foreach (ToolStripItem item in ItemLinks.CreateStripItems(true)) strip.Items.Add(item);
            strip.Closed += (s, a) => CloseUp?.Invoke(this, EventArgs.Empty);
            strip.Show(screenPoint);
        }

        public void ShowPopup(BarManager manager, Point screenPoint) { Manager = manager; ShowPopup(screenPoint); }
        public void HidePopup() { if (strip != null) { strip.Close(); strip.Dispose(); strip = null; } }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

    /// <summary>A ribbon: a tool strip of its items.</summary>
    public class RibbonControl : ToolStrip
    {
        public DevExpress.XtraBars.BarItems Items { get; } = new DevExpress.XtraBars.BarManager().Items;
    }

    public class RibbonStatusBar : StatusStrip
    {
        public RibbonControl Ribbon { get; set; }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public enum DockingViewStyle { Default, Classic, Light }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }

    public class DockPanelOptions
    {
        public DockPanelOptions() { }
        public DockPanelOptions(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; private set; }
        public virtual bool AllowDockAsTabbedDocument { get; set; } = true;
        public virtual bool AllowDockBottom { get; set; } = true;
        public virtual bool AllowDockFill { get; set; } = true;
        public virtual bool AllowDockLeft { get; set; } = true;
        public virtual bool AllowDockRight { get; set; } = true;
        public virtual bool AllowDockTop { get; set; } = true;
        public virtual bool AllowFloating { get; set; } = true;
        public virtual bool FloatOnDblClick { get; set; } = true;
        public virtual bool ShowAutoHideButton { get; set; } = true;
        public virtual bool ShowCloseButton { get; set; } = true;
        public virtual bool ShowMaximizeButton { get; set; } = true;
    }

    public class DockingOptions
    {
        public DockingOptions() { }
        public virtual bool ShowAutoHideButton { get; set; } = true;
        public virtual bool ShowCloseButton { get; set; } = true;
        public virtual bool ShowMaximizeButton { get; set; } = true;
        public bool ShowCaptionOnMouseHover { get; set; }
        public bool FloatOnDblClick { get; set; } = true;
        public bool HideImmediatelyOnAutoHide { get; set; }
    }

    public class LayoutSerializationOptions
    {
        public LayoutSerializationOptions() { }
        public virtual bool RestoreDockPanelsText { get; set; } = true;
    }

    public class DockPanelCollection : CollectionBase, IEnumerable<DockPanel>
    {
        public DockPanel this[int index] { get { return (DockPanel)List[index]; } }
        public DockPanel this[string name] { get { return this.FirstOrDefault(p => p.Name == name); } }
        public int Add(DockPanel panel) { return List.Contains(panel) ? List.IndexOf(panel) : List.Add(panel); }
        public void Remove(DockPanel panel) { List.Remove(panel); }
        public bool Contains(DockPanel panel) { return List.Contains(panel); }
        public int IndexOf(DockPanel panel) { return List.IndexOf(panel); }
        public new IEnumerator<DockPanel> GetEnumerator() { return InnerList.Cast<DockPanel>().GetEnumerator(); }
    }

    public class ReadOnlyPanelCollection : DockPanelCollection { }
    public class AutoHideContainerCollection : CollectionBase { }

    public class DockPanelEventArgs : EventArgs { public DockPanelEventArgs(DockPanel panel) { Panel = panel; } public DockPanel Panel { get; private set; } }
    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);
    public class DockPanelCancelEventArgs : DockPanelEventArgs { public DockPanelCancelEventArgs(DockPanel panel) : base(panel) { } public bool Cancel { get; set; } }
    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);

    public class DockingEventArgs : DockPanelCancelEventArgs
    {
        public DockingEventArgs(DockPanel panel, DockPanel targetPanel, Point point, DockingStyle dock) : base(panel) { TargetPanel = targetPanel; Point = point; Dock = dock; }
        public DockPanel TargetPanel { get; private set; }
        public Point Point { get; private set; }
        public DockingStyle Dock { get; private set; }
    }

    public delegate void DockingEventHandler(object sender, DockingEventArgs e);
    public class EndDockingEventArgs : DockPanelEventArgs { public EndDockingEventArgs(DockPanel panel, bool canceled) : base(panel) { Canceled = canceled; } public bool Canceled { get; private set; } }
    public delegate void EndDockingEventHandler(object sender, EndDockingEventArgs e);
    public class VisibilityChangedEventArgs : DockPanelEventArgs { public VisibilityChangedEventArgs(DockPanel panel, DockVisibility visibility, DockVisibility oldVisibility) : base(panel) { Visibility = visibility; OldVisibility = oldVisibility; } public DockVisibility Visibility { get; private set; } public DockVisibility OldVisibility { get; private set; } }
    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);
    public class ActivePanelChangedEventArgs : DockPanelEventArgs { public ActivePanelChangedEventArgs(DockPanel panel, DockPanel oldPanel) : base(panel) { OldPanel = oldPanel; } public DockPanel OldPanel { get; private set; } }
    public delegate void ActivePanelChangedEventHandler(object sender, ActivePanelChangedEventArgs e);
    public class StartSizingEventArgs : DockPanelCancelEventArgs { public StartSizingEventArgs(DockPanel panel) : base(panel) { } }
    public delegate void StartSizingEventHandler(object sender, StartSizingEventArgs e);
    public class EndSizingEventArgs : DockPanelEventArgs { public EndSizingEventArgs(DockPanel panel) : base(panel) { } }
    public delegate void EndSizingEventHandler(object sender, EndSizingEventArgs e);
    public class TabsPositionChangedEventArgs : DockPanelEventArgs { public TabsPositionChangedEventArgs(DockPanel panel) : base(panel) { } }
    public delegate void TabsPositionChangedEventHandler(object sender, TabsPositionChangedEventArgs e);
    public class AutoHideContainerEventArgs : EventArgs { }
    public delegate void AutoHideContainerEventHandler(object sender, AutoHideContainerEventArgs e);

    public class PopupMenuShowingEventArgs : CancelEventArgs
    {
        public PopupMenuShowingEventArgs(DockPanel panel, DevExpress.Utils.Menu.DXPopupMenu menu) { Panel = panel; Menu = menu; }
        public DockPanel Panel { get; private set; }
        public DevExpress.Utils.Menu.DXPopupMenu Menu { get; private set; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class ControlContainer : Panel { }

    /// <summary>A panel docked to a side of its manager's form.</summary>
    public class DockPanel : Panel
    {
        private DockVisibility visibility;
        private DockingStyle dock = DockingStyle.Float;

        public DockPanel() : this(true, DockingStyle.Float, null) { }

        public DockPanel(bool createControlContainer, DockingStyle dock, DockManager dockManager)
        {
            DockManager = dockManager;
            Options = new DockPanelOptions(this);
            if (createControlContainer) { ControlContainer = new ControlContainer { Dock = System.Windows.Forms.DockStyle.Fill }; Controls.Add(ControlContainer); }
            Dock = dock;
        }

        public DockManager DockManager { get; internal set; }
        public DockPanelOptions Options { get; protected set; }
        public ControlContainer ControlContainer { get; private set; }
        public DockPanel ParentPanel { get; internal set; }
        public DockPanel RootPanel { get { return ParentPanel?.RootPanel ?? this; } }
        public bool Tabbed { get; set; }
        public Guid ID { get; set; } = Guid.NewGuid();
        public int Index { get { return DockManager?.Panels.IndexOf(this) ?? -1; } }
        public DockingStyle SavedDock { get; set; }
        public Size FloatSize { get; set; }
        public Point FloatLocation { get; set; }
        public Size OriginalSize { get; set; }
        public string Hint { get; set; }

        public new DockingStyle Dock
        {
            get { return dock; }
            set
            {
                dock = value;
                base.Dock = value == DockingStyle.Top ? System.Windows.Forms.DockStyle.Top : value == DockingStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : value == DockingStyle.Left ? System.Windows.Forms.DockStyle.Left : value == DockingStyle.Right ? System.Windows.Forms.DockStyle.Right : value == DockingStyle.Fill ? System.Windows.Forms.DockStyle.Fill : System.Windows.Forms.DockStyle.None;
            }
        }

        public DockVisibility Visibility
        {
            get { return visibility; }
            // AutoHide counts as visible here, so such a panel stays fully shown. DevExpress
            // collapses it to a tab at the edge of the form instead.
            set { DockVisibility old = visibility; visibility = value; Visible = value != DockVisibility.Hidden; DockManager?.RaiseVisibilityChanged(new VisibilityChangedEventArgs(this, value, old)); }
        }

        public void DockTo(DockingStyle dockStyle) { DockTo(dockStyle, -1); }
        /// <summary>
        /// The index is ignored here. DevExpress places the panel at that position among the panels
        /// on that side, while this stub only sets the dock and clears ParentPanel.
        /// </summary>
        public void DockTo(DockingStyle dockStyle, int index) { Dock = dockStyle; ParentPanel = null; }
        public void DockTo(DockPanel panel) { ParentPanel = panel; Dock = DockingStyle.Fill; if (Parent != panel) panel.Controls.Add(this); }
        /// <summary>
        /// DevExpress joins the two panels in a tab container. This stub only nests the panel so
        /// that it fills the target and sets the target's Tabbed flag, so no tabs appear.
        /// </summary>
        public void DockAsTab(DockPanel panel) { DockTo(panel); panel.Tabbed = true; }
        /// <summary>
        /// No floating window is made here. DockingStyle.Float maps to DockStyle.None, so the panel
        /// stays where it is inside its parent, whereas DevExpress moves it into a floating window.
        /// </summary>
        public void MakeFloat() { Dock = DockingStyle.Float; }
        public void HideImmediately() { Visibility = DockVisibility.Hidden; }
        public new void Show() { Visibility = DockVisibility.Visible; }
        public new void Hide() { Visibility = DockVisibility.Hidden; }
        public void Close() { Hide(); }
        public DockPanel AddPanel() { DockPanel p = DockManager?.AddPanel(DockingStyle.Fill) ?? new DockPanel(); p.DockTo(this); return p; }

        public ViewInfo.HitInfo GetHitInfo(Point ptClient) { return new ViewInfo.HitInfo { HitPoint = ptClient, Bounds = ClientRectangle }; }
    }

    /// <summary>Docks panels to a form and keeps their layout.</summary>
    public class DockManager : Component, ISupportInitialize
    {
        private ContainerControl form;
        private DockPanel activePanel;
        private DockingOptions dockingOptions;
        private LayoutSerializationOptions serializationOptions;
        private DockLayoutManager layoutManager;
        private StringUniqueCollection topZIndexControls;
        private int updateCount;

        public DockManager() { }
        public DockManager(IContainer container) { container?.Add(this); }
        public DockManager(ContainerControl form) { Form = form; }

        /// <summary>
        /// This stub has no mouse docking, sizing or closing. ClosingPanel, ClosedPanel,
        /// StartSizing, EndSizing and TabsPositionChanged are therefore never raised, and Docking,
        /// EndDocking and PopupMenuShowing are raised only when code calls their Raise methods.
        /// DevExpress raises all of them as the user works with the panels.
        /// </summary>
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event EndDockingEventHandler EndDocking;
        public event DockingEventHandler Docking;
        public event VisibilityChangedEventHandler VisibilityChanged;
        public event ActivePanelChangedEventHandler ActivePanelChanged;
        public event DockPanelEventHandler RegisterDockPanel;
        public event DockPanelEventHandler UnregisterDockPanel;
        public event DockPanelCancelEventHandler ClosingPanel;
        public event DockPanelEventHandler ClosedPanel;
        public event StartSizingEventHandler StartSizing;
        public event EndSizingEventHandler EndSizing;
        public event TabsPositionChangedEventHandler TabsPositionChanged;

        public ReadOnlyPanelCollection Panels { get; } = new ReadOnlyPanelCollection();
        public DockPanelCollection HiddenPanels { get; } = new DockPanelCollection();
        public DockPanelCollection RootPanels { get; } = new DockPanelCollection();
        public AutoHideContainerCollection AutoHideContainers { get; } = new AutoHideContainerCollection();
        public int Count { get { return Panels.Count; } }
        public ContainerControl Form { get { return form; } set { form = value; foreach (DockPanel p in RootPanels) if (p.Parent == null) form?.Controls.Add(p); } }
        public BarAndDockingController Controller { get; set; }
        public DockMode DockMode { get; set; }
        public int DockModeVS2005FadeFramesCount { get; set; } = 1;
        public int DockModeVS2005FadeSpeed { get; set; } = 5000;
        public virtual int AutoHideSpeed { get; set; } = 1;
        public virtual string LayoutVersion { get; set; } = string.Empty;
        public virtual ToolTipController ToolTipController { get; set; }
        public virtual bool ValidateFloatFormChildrenOnDeactivate { get; set; } = true;
        public bool IsDeserializing { get; private set; }
        public bool IsInitialized { get; private set; } = true;
        public DockingOptions DockingOptions { get { return dockingOptions ?? (dockingOptions = CreateDockingOptions()); } }
        public LayoutSerializationOptions SerializationOptions { get { return serializationOptions ?? (serializationOptions = CreateSerializationOptions()); } }
        public DockLayoutManager LayoutManager { get { return layoutManager ?? (layoutManager = CreateLayoutManager()); } }
        public StringUniqueCollection TopZIndexControls { get { return topZIndexControls ?? (topZIndexControls = CreateTopZIndexControls()); } }
        protected virtual DockingOptions CreateDockingOptions() { return new DockingOptions(); }
        protected virtual LayoutSerializationOptions CreateSerializationOptions() { return new LayoutSerializationOptions(); }
        protected virtual DockLayoutManager CreateLayoutManager() { return new DockLayoutManager(this); }
        protected virtual StringUniqueCollection CreateTopZIndexControls() { return new StringUniqueCollection(); }
        protected virtual void CreateVs2005DockStyleVisualizers() { }

        public DockPanel ActivePanel
        {
            get { return activePanel; }
            set { if (activePanel == value) return; DockPanel old = activePanel; activePanel = value; OnActivePanelChanged(value, old); }
        }

        public int ActivePanelID { get { return activePanel?.Index ?? -1; } set { ActivePanel = value >= 0 && value < Panels.Count ? Panels[value] : null; } }

        protected virtual void OnActivePanelChanged(DockPanel newPanel, DockPanel oldPanel) { ActivePanelChanged?.Invoke(this, new ActivePanelChangedEventArgs(newPanel, oldPanel)); }
        protected virtual DockPanel CreateDockPanel(DockingStyle dock, bool createControlContainer) { return new DockPanel(createControlContainer, dock, this); }

        public DockPanel AddPanel(DockingStyle dock)
        {
            DockPanel panel = CreateDockPanel(dock, true);
            panel.DockManager = this;
            panel.Name = "dockPanel" + (Panels.Count + 1);
            Panels.Add(panel);
            RootPanels.Add(panel);
            form?.Controls.Add(panel);
            RegisterDockPanel?.Invoke(this, new DockPanelEventArgs(panel));
            return panel;
        }

        public DockPanel AddPanel(Point floatLocation) { DockPanel p = AddPanel(DockingStyle.Float); p.FloatLocation = floatLocation; return p; }

        public void RemovePanel(DockPanel panel)
        {
            if (panel == null) return;
            Panels.Remove(panel); RootPanels.Remove(panel); HiddenPanels.Remove(panel);
            panel.Parent?.Controls.Remove(panel);
            UnregisterDockPanel?.Invoke(this, new DockPanelEventArgs(panel));
        }

        public DockPanel GetDockPanelAtPos(Point ptScreen) { return Panels.FirstOrDefault(p => p.Visible && p.RectangleToScreen(p.ClientRectangle).Contains(ptScreen)); }
        public virtual void BeginUpdate() { updateCount++; }
        /// <summary>
        /// The count is only kept here, and nothing is held back or redrawn on the last EndUpdate.
        /// DevExpress suspends layout updates between BeginUpdate and EndUpdate.
        /// </summary>
        public virtual void EndUpdate() { if (updateCount > 0) updateCount--; }
        public virtual void Clear() { foreach (DockPanel p in Panels.ToList()) RemovePanel(p); }
        public void BeginInit() { IsInitialized = false; }
        public virtual void EndInit() { IsInitialized = true; }
        public virtual void ForceInitialize() { IsInitialized = true; }

        internal void RaiseVisibilityChanged(VisibilityChangedEventArgs e)
        {
            if (e.Visibility == DockVisibility.Hidden) HiddenPanels.Add(e.Panel); else HiddenPanels.Remove(e.Panel);
            VisibilityChanged?.Invoke(this, e);
        }

        protected internal bool RaiseDocking(DockingEventArgs e) { Docking?.Invoke(this, e); return !e.Cancel; }
        protected internal void RaiseEndDocking(EndDockingEventArgs e) { EndDocking?.Invoke(this, e); }
        protected internal bool RaisePopupMenuShowing(PopupMenuShowingEventArgs e) { PopupMenuShowing?.Invoke(this, e); return !e.Cancel; }

        // Layout: the panels' names, texts, docks, sizes and visibility as XML.
        public virtual void SaveLayoutToStream(Stream stream)
        {
            // The XML written here has this stub's own shape: a DockLayout root with one Panel
            // element per panel, holding its name, text, dock, size and visibility. It is not the
            // DevExpress layout format, so a layout saved by either one cannot be restored by the
            // other.
            var root = new System.Xml.Linq.XElement("DockLayout", new System.Xml.Linq.XAttribute("version", LayoutVersion ?? string.Empty));
            foreach (DockPanel p in Panels)
                root.Add(new System.Xml.Linq.XElement("Panel", new System.Xml.Linq.XAttribute("name", p.Name), new System.Xml.Linq.XAttribute("text", p.Text ?? string.Empty),
                    new System.Xml.Linq.XAttribute("dock", p.Dock), new System.Xml.Linq.XAttribute("width", p.Width), new System.Xml.Linq.XAttribute("height", p.Height), new System.Xml.Linq.XAttribute("visibility", p.Visibility)));
            new System.Xml.Linq.XDocument(root).Save(stream);
        }

        public virtual void RestoreLayoutFromStream(Stream stream)
        {
            IsDeserializing = true;
            try
            {
                System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(stream);
                foreach (System.Xml.Linq.XElement e in doc.Root.Elements("Panel"))
                {
                    DockPanel p = Panels[(string)e.Attribute("name")];
                    if (p == null) continue;
                    if (SerializationOptions.RestoreDockPanelsText) p.Text = (string)e.Attribute("text");
                    p.Dock = (DockingStyle)Enum.Parse(typeof(DockingStyle), (string)e.Attribute("dock"));
                    p.Size = new Size((int)e.Attribute("width"), (int)e.Attribute("height"));
                    p.Visibility = (DockVisibility)Enum.Parse(typeof(DockVisibility), (string)e.Attribute("visibility"));
                }
            }
            finally { IsDeserializing = false; }
        }

        public virtual void SaveLayoutToXml(string xmlFile) { using (FileStream s = File.Create(xmlFile)) SaveLayoutToStream(s); }
        public virtual void RestoreLayoutFromXml(string xmlFile) { using (FileStream s = File.OpenRead(xmlFile)) RestoreLayoutFromStream(s); }
        public virtual void SaveToXml(string xmlFile) { SaveLayoutToXml(xmlFile); }
        public virtual void RestoreFromXml(string xmlFile) { RestoreLayoutFromXml(xmlFile); }
        public virtual void SaveToStream(Stream stream) { SaveLayoutToStream(stream); }
        public virtual void RestoreFromStream(Stream stream) { RestoreLayoutFromStream(stream); }

        public virtual bool SaveLayoutToRegistry(string path)
        {
            using (var s = new MemoryStream()) { SaveLayoutToStream(s); Microsoft.Win32.Registry.CurrentUser.CreateSubKey(path)?.SetValue("Layout", s.ToArray()); }
            return true;
        }

        public virtual void RestoreLayoutFromRegistry(string path)
        {
            var data = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path)?.GetValue("Layout") as byte[];
            if (data != null) using (var s = new MemoryStream(data)) RestoreLayoutFromStream(s);
        }

        public virtual bool SaveToRegistry(string path) { return SaveLayoutToRegistry(path); }
        public virtual void RestoreFromRegistry(string path) { RestoreLayoutFromRegistry(path); }
    }
}

namespace DevExpress.XtraBars.Docking.Helpers
{
    public enum DockMode { Standard, VS2005 }
    public class StringUniqueCollection : List<string> { public new void Add(string item) { if (!Contains(item)) base.Add(item); } }

    public class CaptionMouseHoverHelper
    {
        public CaptionMouseHoverHelper(DockLayoutManager layoutManager) { LayoutManager = layoutManager; }
        public DockLayoutManager LayoutManager { get; private set; }
        public Point HotPos { get; protected set; }
        public DockPanel HoverPanel { get; set; }
        public virtual bool CanShowCaption(DockPanel panel) { return panel != null; }
        public void EnableMouseHoving(bool enable) { }
    }

    public class DockLayoutManager
    {
        private CaptionMouseHoverHelper hoverHelper;
        public DockLayoutManager(DockManager dockManager) { DockManager = dockManager; }
        public DockManager DockManager { get; private set; }
        public CaptionMouseHoverHelper CaptionMouseHoverHelper { get { return hoverHelper ?? (hoverHelper = CreateCaptionMouseHoverHelper()); } }
        protected virtual CaptionMouseHoverHelper CreateCaptionMouseHoverHelper() { return new CaptionMouseHoverHelper(this); }
    }
}

namespace DevExpress.XtraBars.Docking.ViewInfo
{
    public class HitInfo
    {
        public Point HitPoint { get; set; }
        public Rectangle Bounds { get; set; }
    }
}

namespace DevExpress.XtraBars.Docking.Paint
{
    public class WindowPainter { public int CaptionButtonInterval { get { return 2; } } }

    public class DockElementsPainter
    {
        public Size ButtonSize { get { return new Size(16, 16); } }
        public WindowPainter WindowPainter { get; } = new WindowPainter();
    }
}
