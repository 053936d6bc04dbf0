// A plain WinForms stand-in for the DevExpress layout control (DevExpress.XtraLayout), written from the
// project's callers. The layout control places its items plainly where the designer put them: each item's
// control in the item's bounds (less its spacing, padding and caption), with the caption as a label as wide as its
// text (the widest caption of its column in its group, unless the item sets a CustomSize); a group without a text shows
// no caption; a tabbed group shows a TabControl header and only the items of its selected page; hidden items hide
// their controls. An item holding a button keeps its designer's size (a longer text is cut in the button); any other
// item never gets smaller than its caption and its control's MinimumSize (an editor keeps its buttons and a text
// field of eight digits): it grows, the items of its group below it (or right of it in its rows)
// move by as much, its groups grow with it, and an item's MinSize and the layout control's PreferredSize are the grown sizes.
// A layout control larger than its grown root shares the extra room out, in each group, to the spans between the items'
// edges that only items able to grow cover (not those whose control or item sets a maximum, nor the height of a button
// or a one-line editor); one smaller than its grown root takes the missing room from the same spans, no more than they
// hold (past that it cuts its right and bottom off); tab pages fill their tabbed group; a control kept smaller by its
// MaximumSize is placed by its item's ControlAlignment.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

    /// <summary>Item padding or spacing: left, right, top, bottom.</summary>
    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int All { get { return Left == Right && Right == Top && Top == Bottom ? Left : -1; } set { Left = Right = Top = Bottom = value; } }
        public int Width { get { return Left + Right; } }
        public int Height { get { return Top + Bottom; } }
        public int Horizontal { get { return Width; } }
        public int Vertical { get { return Height; } }
        public Size Size { get { return new Size(Width, Height); } }
        public static readonly Padding Empty = new Padding(0);
    }
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize, UseParentOptions2 }
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }

    public class BaseLayoutItemOptionsToolTip
    {
        public string ToolTip { get; set; } = string.Empty;
        public string ToolTipTitle { get; set; } = string.Empty;
        public ToolTipIconType ToolTipIconType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public bool ShowAlways { get; set; }
    }

    public class OptionsItemText
    {
        public int TextToControlDistance { get; set; } = 5;
        public TextAlignModeGroup TextAlignMode { get; set; }
    }

    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
        public bool ShowPropertyGrid { get; set; }
        public bool AllowHandleDeleteKey { get; set; }
    }

    public class OptionsPrintControl
    {
        public AppearanceObject AppearanceGroupCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
    }

    public class OptionsView
    {
        public bool UseDefaultDragAndDropRendering { get; set; } = true;
        public bool DrawItemBorders { get; set; }
        public bool AllowHotTrack { get; set; }
        public bool ShareLookAndFeelWithChildren { get; set; } = true;
    }

    /// <summary>An item of a layout: where it stands (in its group) and how it looks.</summary>
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private LayoutVisibility visibility;
        private string text;
        private Point location;
        private Size size = new Size(100, 24);

        public event EventHandler Click;
        public string Name { get; set; } = string.Empty;
        public string Text { get { return text ?? string.Empty; } set { text = value; Changed(); } }
        public string CustomizationFormText { get; set; } = string.Empty;
        public Point Location { get { return location; } set { location = value; Changed(); } }
        public Size Size { get { return size; } set { size = value; Changed(); } }
        public int Width { get { return size.Width; } set { Size = new Size(value, size.Height); } }
        public int Height { get { return size.Height; } set { Size = new Size(size.Width, value); } }
        public int X { get { return location.X; } }
        public int Y { get { return location.Y; } }
        public Rectangle Bounds { get { return new Rectangle(location, size); } }
        private Size minSize;
        /// <summary>The item never gets smaller than the designer drew it, unless the code sets a minimum of its own; in a layout it is as large as its content needs.</summary>
        public Size MinSize { get { return !minSize.IsEmpty ? minSize : Owner?.Grown(this) ?? size; } set { minSize = value; } }
        public Size MaxSize { get; set; }
        /// <summary>An item's control keeps 2 pixels to each side, as the designer's item sizes count (a 22-pixel button in a 26-pixel item).</summary>
        public Utils.Padding Padding { get; set; } = new Utils.Padding(2, 2, 2, 2);
        public Utils.Padding Spacing { get; set; }
        public LayoutVisibility Visibility { get { return visibility; } set { visibility = value; Changed(); } }
        public bool Visible { get { return visibility != LayoutVisibility.Never && visibility != LayoutVisibility.OnlyInCustomization; } }
        public bool TextVisible { get; set; } = true;
        private Size textSize;
        /// <summary>The caption's size: as set where the item's TextAlignMode is CustomSize, else as its layout measures it.</summary>
        public Size TextSize { get { return TextAlignMode == TextAlignModeItem.CustomSize || Owner == null ? textSize : Owner.TextSizeOf(this); } set { textSize = value; } }
        public Locations TextLocation { get; set; }
        public TextAlignModeItem TextAlignMode { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public BaseLayoutItemOptionsToolTip OptionsToolTip { get; } = new BaseLayoutItemOptionsToolTip();
        public bool AllowHotTrack { get; set; } = true;
        public bool AllowHide { get; set; } = true;
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public double BestFitWeight { get; set; } = 100;
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public LayoutControlGroup Parent { get; internal set; }
        public LayoutControl Owner { get { BaseLayoutItem i = this; while (i.Parent != null) i = i.Parent; return (i as LayoutControlGroup)?.OwnerControl; } }
        public bool IsGroup { get { return this is LayoutGroup; } }
        protected void Changed() { Owner?.PerformLayoutItems(); }
        protected internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }
        public override string ToString() { return Text; }
    }

    /// <summary>An item that shows a control.</summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        private Control control;
        public Control Control { get { return control; } set { control = value; Changed(); } }
        public ContentAlignment ControlAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public bool FillControlToClientArea { get; set; } = true;
        public bool TrimClientAreaToControl { get; set; } = true;
        public bool ContentVisible { get; set; } = true;
        public ImageList Images { get; set; }
        public int ImageIndex { get; set; } = -1;
    }

    public class LayoutItem : LayoutControlItem { }
    public class EmptySpaceItem : BaseLayoutItem { public EmptySpaceItem() { TextVisible = false; } }
    public class SimpleSeparator : BaseLayoutItem { public SimpleSeparator() { TextVisible = false; } }
    public class SimpleLabelItem : BaseLayoutItem { }
    public class SplitterItem : BaseLayoutItem { }

    /// <summary>Items of a group.</summary>
    public class LayoutGroupItemCollection : CollectionBase, IEnumerable<BaseLayoutItem>
    {
        private readonly LayoutGroup owner;
        internal LayoutGroupItemCollection(LayoutGroup owner) { this.owner = owner; }
        public BaseLayoutItem this[int index] { get { return (BaseLayoutItem)List[index]; } }
        public int Add(BaseLayoutItem item) { return List.Add(item); }
        public void AddRange(BaseLayoutItem[] items) { foreach (BaseLayoutItem i in items) Add(i); }
        public void Remove(BaseLayoutItem item) { List.Remove(item); }
        public int IndexOf(BaseLayoutItem item) { return List.IndexOf(item); }
        public bool Contains(BaseLayoutItem item) { return List.Contains(item); }
        public BaseLayoutItem FindByName(string name) { return this.FirstOrDefault(i => i.Name == name); }
        protected override void OnInsertComplete(int index, object value) { ((BaseLayoutItem)value).Parent = owner as LayoutControlGroup; owner.Owner?.PerformLayoutItems(); }
        public new IEnumerator<BaseLayoutItem> GetEnumerator() { return InnerList.Cast<BaseLayoutItem>().GetEnumerator(); }
    }

    public class LayoutGroup : BaseLayoutItem
    {
        public LayoutGroup() { Items = new LayoutGroupItemCollection(this); }
        public LayoutGroupItemCollection Items { get; private set; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; } = DefaultBoolean.Default;
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public bool AllowCustomizeChildren { get; set; } = true;
        public bool ExpandButtonVisible { get; set; }
        public bool Expanded { get; set; } = true;
        public LayoutControlItem AddItem(string text, Control control) { var i = new LayoutControlItem { Text = text, Control = control }; Items.Add(i); return i; }
        public LayoutControlGroup AddGroup(string text) { var g = new LayoutControlGroup { Text = text }; Items.Add(g); return g; }
    }

    public class LayoutControlGroup : LayoutGroup
    {
        public LayoutControl OwnerControl { get; internal set; }
    }

    /// <summary>Pages of a tabbed group.</summary>
    public class TabbedGroupPagesCollection : CollectionBase, IEnumerable<BaseLayoutItem>
    {
        private readonly TabbedGroup owner;
        internal TabbedGroupPagesCollection(TabbedGroup owner) { this.owner = owner; }
        public LayoutGroup this[int index] { get { return (LayoutGroup)List[index]; } }
        public int Add(LayoutGroup page) { return List.Add(page); }
        public void AddRange(BaseLayoutItem[] pages) { foreach (BaseLayoutItem p in pages) List.Add(p); }
        public int IndexOf(BaseLayoutItem page) { return List.IndexOf(page); }
        public new IEnumerator<BaseLayoutItem> GetEnumerator() { return InnerList.Cast<BaseLayoutItem>().GetEnumerator(); }
        protected override void OnInsertComplete(int index, object value) { owner.Owner?.PerformLayoutItems(); }
    }

    public class LayoutTabPageChangedEventArgs : EventArgs
    {
        public LayoutTabPageChangedEventArgs(LayoutGroup prevPage, LayoutGroup page) { PrevPage = prevPage; Page = page; }
        public LayoutGroup PrevPage { get; private set; }
        public LayoutGroup Page { get; private set; }
    }

    public delegate void LayoutTabPageChangedEventHandler(object sender, LayoutTabPageChangedEventArgs e);

    public class TabbedGroup : BaseLayoutItem
    {
        private int selectedIndex;
        public TabbedGroup() { TabPages = new TabbedGroupPagesCollection(this); }
        public event LayoutTabPageChangedEventHandler SelectedPageChanged;
        public TabbedGroupPagesCollection TabPages { get; private set; }
        public LayoutGroup SelectedTabPage { get { return selectedIndex >= 0 && selectedIndex < TabPages.Count ? TabPages[selectedIndex] : null; } set { int i = TabPages.IndexOf(value); if (i >= 0 || TabPages.Count == 0) SelectedTabPageIndex = Math.Max(0, i); } }

        public int SelectedTabPageIndex
        {
            get { return selectedIndex; }
            set
            {
                if (selectedIndex == value) return;
                LayoutGroup prev = SelectedTabPage;
                selectedIndex = value;
                Changed();
                SelectedPageChanged?.Invoke(this, new LayoutTabPageChangedEventArgs(prev, SelectedTabPage));
            }
        }
    }

    public class TabbedControlGroup : TabbedGroup { }

    /// <summary>A control that places controls by its layout items.</summary>
    public class LayoutControl : ContainerControl, IStyleController, ISupportInitialize
    {
        private LayoutControlGroup root;
        private int updateCount;
        private readonly Dictionary<BaseLayoutItem, Control> captions = new Dictionary<BaseLayoutItem, Control>();
        private Dictionary<BaseLayoutItem, Size> grown; // the items' grown sizes, worked out once in a layout pass (nothing they depend on changes in it)

        public LayoutControl() { Root = new LayoutControlGroup { Name = "Root", TextVisible = false, GroupBordersVisible = false }; }

        public LayoutControlGroup Root
        {
            get { return root; }
            set { if (root != null) root.OwnerControl = null; root = value; if (root != null) root.OwnerControl = this; PerformLayoutItems(); }
        }

        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsPrintControl OptionsPrint { get; } = new OptionsPrintControl();
        public OptionsView OptionsView { get; } = new OptionsView();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public bool AllowCustomization { get; set; } = true;
        public bool AllowCustomizationMenu { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);

        public void BeginInit() { BeginUpdate(); }
        public void EndInit() { EndUpdate(); }
        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (updateCount > 0 && --updateCount == 0) PerformLayoutItems(); }
        public void BestFit() { PerformLayoutItems(); }

        public LayoutControlItem GetItemByControl(Control control) { return AllItems(root).OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control); }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            PerformLayoutItems();
        }

        public override Size GetPreferredSize(Size proposedSize) { return root == null ? base.GetPreferredSize(proposedSize) : Grown(root); }

        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (e.Control is BaseEdit be && be.StyleController == null) be.StyleController = this; }

        private static IEnumerable<BaseLayoutItem> AllItems(BaseLayoutItem item)
        {
            if (item == null) yield break;
            yield return item;
            var group = item as LayoutGroup;
            if (group != null) foreach (BaseLayoutItem i in group.Items) foreach (BaseLayoutItem s in AllItems(i)) yield return s;
            var tabbed = item as TabbedGroup;
            if (tabbed != null) foreach (BaseLayoutItem p in tabbed.TabPages) foreach (BaseLayoutItem s in AllItems(p)) yield return s;
        }

        /// <summary>Places every item's control (and caption) where the layout says.</summary>
        internal void PerformLayoutItems()
        {
            if (updateCount > 0 || root == null || !IsHandleCreated && Controls.Count == 0) return;
            SuspendLayout();
            grown = new Dictionary<BaseLayoutItem, Size>();
            try { Arrange(root, new Rectangle(root.Location, ClientSize - (Size)root.Location), true); }
            finally { grown = null; ResumeLayout(false); }
        }

        private void Arrange(BaseLayoutItem item, Rectangle bounds, bool shown)
        {
            bool visible = shown && item.Visible;
            if (item is LayoutControlItem ci)
            {
                Rectangle r = Rectangle.FromLTRB(bounds.Left + item.Spacing.Left + item.Padding.Left, bounds.Top + item.Spacing.Top + item.Padding.Top, bounds.Right - item.Spacing.Right - item.Padding.Right, bounds.Bottom - item.Spacing.Bottom - item.Padding.Bottom);
                Label label = Caption(item, visible && item.TextVisible && !string.IsNullOrEmpty(item.Text));
                if (label != null && label.Visible)
                {
                    Size room = CaptionRoom(item);
                    if (item.TextLocation == Locations.Top)
                        label.Bounds = new Rectangle(r.Left, r.Top, r.Width, room.Height - item.TextToControlDistance);
                    else
                        label.Bounds = new Rectangle(r.Left, r.Top + Math.Min(0, r.Height - label.PreferredHeight) / 2, room.Width - item.TextToControlDistance, Math.Max(r.Height, label.PreferredHeight));
                    r = Rectangle.FromLTRB(r.Left + room.Width, r.Top + room.Height, r.Right, r.Bottom);
                }
                if (ci.Control != null)
                {
                    if (ci.Control.Parent != this) Controls.Add(ci.Control);
                    Size max = ci.Control.MaximumSize, size = new Size(max.Width > 0 ? Math.Min(max.Width, r.Width) : r.Width, max.Height > 0 ? Math.Min(max.Height, r.Height) : r.Height);
                    int align = (int)ci.ControlAlignment, column = (align & 0x111) != 0 ? 0 : (align & 0x222) != 0 ? 1 : 2, row = align < 0x10 ? 0 : align < 0x100 ? 1 : 2;
                    ci.Control.Bounds = new Rectangle(r.X + (r.Width - size.Width) * column / 2, r.Y + (r.Height - size.Height) * row / 2, size.Width, size.Height);
                    ci.Control.Visible = visible && ci.ContentVisible;
                }
                return;
            }
            if (item is TabbedGroup tabbed)
            {
                TabControl header = TabHeader(tabbed, visible);
                if (visible) { header.Bounds = bounds; header.SendToBack(); }
                Rectangle display = visible ? header.DisplayRectangle : Rectangle.Empty;
                for (int i = 0; i < tabbed.TabPages.Count; i++)
                    Arrange(tabbed.TabPages[i], new Rectangle(new Point(bounds.X + display.X, bounds.Y + display.Y), bounds.Size - tabbed.Size + tabbed.TabPages[i].Size), visible && i == tabbed.SelectedTabPageIndex);
                return;
            }
            if (item is LayoutGroup group)
            {
                bool page = group.Parent == null && group != root; // a tab page shows its text on its tab only
                Caption(item, visible && !page && group.GroupBordersVisible && group.TextVisible && !string.IsNullOrEmpty(group.Text));
                int top = !page && group.GroupBordersVisible && group.TextVisible ? Font.Height + 6 : 0;
                var inner = new Point(bounds.X + (group.GroupBordersVisible ? group.Padding.Left : 0), bounds.Y + top + (group.GroupBordersVisible ? group.Padding.Top : 0));
                if (captions.TryGetValue(item, out Control c) && c.Visible) c.Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, Font.Height + 4);
                foreach (KeyValuePair<BaseLayoutItem, Rectangle> p in Stretched(group, bounds.Size - Grown(group))) Arrange(p.Key, new Rectangle(inner + (Size)p.Value.Location, p.Value.Size), visible);
            }
        }

        /// <summary>The room a caption takes beside (left) or above (top) its item's control.</summary>
        private Size CaptionRoom(BaseLayoutItem item)
        {
            Size text = item.TextSize;
            if (item.TextLocation == Locations.Top) return new Size(0, (text.Height > 0 ? text.Height : Font.Height) + item.TextToControlDistance);
            return new Size((text.Width > 0 ? text.Width : TextRenderer.MeasureText(item.Text, Font).Width) + item.TextToControlDistance, 0);
        }

        /// <summary>A caption is as wide as its text, widened to the widest caption left of a control in its column of its group, so that their controls line up.</summary>
        internal Size TextSizeOf(BaseLayoutItem item)
        {
            int width;
            if (item.TextLocation != Locations.Top && item.Parent != null)
                width = item.Parent.Items.OfType<LayoutControlItem>().Where(i => i.X == item.X && i.Visible && i.TextVisible && i.TextLocation != Locations.Top && i.TextAlignMode != TextAlignModeItem.CustomSize)
                    .Select(i => TextRenderer.MeasureText(i.Text, Font).Width).DefaultIfEmpty(0).Max();
            else
                width = TextRenderer.MeasureText(item.Text, Font).Width;
            return new Size(width, Font.Height);
        }

        /// <summary>The least size of an item's control: its MinimumSize, for an editor room for its buttons and a text field of a few characters, for a check editor its box.</summary>
        private Size MinSizeOf(Control control)
        {
            int least = control is CheckEdit ? control.Font.Height : 0;
            if (control is TextEdit)
                least = TextRenderer.MeasureText("00000000", control.Font).Width + ((control as ButtonEdit)?.Properties.Buttons.Cast<DevExpress.XtraEditors.Controls.EditorButton>().Where(b => b.Visible).Sum(ButtonEdit.ShownWidth) ?? 0);
            return Max(control.MinimumSize, new Size(least, 0));
        }

        /// <summary>The item's size, grown where its control (or a control of its group) needs more than the designer gave.</summary>
        internal Size Grown(BaseLayoutItem item)
        {
            Size size;
            if (grown != null && grown.TryGetValue(item, out size)) return size;
            var grow = Size.Empty;
            if (!item.Visible) return item.Size;
            if (item is LayoutControlItem ci && ci.Control != null && !(ci.Control is SimpleButton))
                grow = MinSizeOf(ci.Control) + item.Spacing.Size + item.Padding.Size + (item.TextVisible && !string.IsNullOrEmpty(item.Text) ? CaptionRoom(item) : Size.Empty) - item.Size;
            foreach (BaseLayoutItem p in (item as TabbedGroup)?.TabPages ?? Enumerable.Empty<BaseLayoutItem>()) grow = Max(grow, Grown(p) - p.Size);
            if (item is LayoutGroup group) foreach (KeyValuePair<BaseLayoutItem, Rectangle> p in Placed(group)) grow = Max(grow, new Size(p.Value.Right - p.Key.Bounds.Right, p.Value.Bottom - p.Key.Bounds.Bottom));
            size = item.Size + Max(grow, Size.Empty);
            if (grown != null) grown[item] = size;
            return size;
        }

        /// <summary>Each item of the group, grown and moved by the growth (and moves) of the items that end above it or left of it in its rows.</summary>
        private Dictionary<BaseLayoutItem, Rectangle> Placed(LayoutGroup group)
        {
            var grow = group.Items.ToDictionary(i => i, i => Grown(i) - i.Size);
            var dx = new Dictionary<BaseLayoutItem, int>();
            var dy = new Dictionary<BaseLayoutItem, int>();
            foreach (BaseLayoutItem c in group.Items.OrderBy(i => i.X)) dx[c] = dx.Keys.Where(d => d.Bounds.Right <= c.X && d.Y < c.Bounds.Bottom && c.Y < d.Bounds.Bottom).Select(d => dx[d] + grow[d].Width).DefaultIfEmpty(0).Max();
            foreach (BaseLayoutItem c in group.Items.OrderBy(i => i.Y)) dy[c] = dy.Keys.Where(d => d.Bounds.Bottom <= c.Y).Select(d => dy[d] + grow[d].Height).DefaultIfEmpty(0).Max();
            return group.Items.ToDictionary(i => i, i => new Rectangle(i.X + dx[i], i.Y + dy[i], i.Width + grow[i].Width, i.Height + grow[i].Height));
        }

        /// <summary>The placed items of the group, with the extra room shared out to the spans (between the items' edges) that take it, in proportion to their lengths; missing room (a negative extra) is taken from the same spans, no more than they hold.</summary>
        private Dictionary<BaseLayoutItem, Rectangle> Stretched(LayoutGroup group, Size extra)
        {
            Dictionary<BaseLayoutItem, Rectangle> placed = Placed(group);
            List<(int a, int b)> xs = extra.Width != 0 ? Spans(placed, true) : new List<(int, int)>(), ys = extra.Height != 0 ? Spans(placed, false) : new List<(int, int)>();
            extra = new Size(Math.Max(extra.Width, -xs.Sum(s => s.b - s.a)), Math.Max(extra.Height, -ys.Sum(s => s.b - s.a)));
            Func<List<(int a, int b)>, int, int, int> moved = (spans, room, edge) => spans.Count == 0 ? edge : edge + room * spans.Where(s => s.b <= edge).Sum(s => s.b - s.a) / spans.Sum(s => s.b - s.a);
            return placed.ToDictionary(p => p.Key, p => Rectangle.FromLTRB(moved(xs, extra.Width, p.Value.Left), moved(ys, extra.Height, p.Value.Top), moved(xs, extra.Width, p.Value.Right), moved(ys, extra.Height, p.Value.Bottom)));
        }

        /// <summary>The spans between the items' edges, across the group, that take extra room: those that visible items cover, all of which can grow.</summary>
        private List<(int a, int b)> Spans(Dictionary<BaseLayoutItem, Rectangle> placed, bool across)
        {
            Func<Rectangle, int> start = r => across ? r.Left : r.Top, end = r => across ? r.Right : r.Bottom;
            var shown = placed.Where(p => p.Key.Visible).ToList();
            var growable = new HashSet<BaseLayoutItem>(shown.Select(p => p.Key).Where(i => CanGrow(i, across)));
            int[] edges = shown.SelectMany(p => new[] { start(p.Value), end(p.Value) }).Distinct().OrderBy(e => e).ToArray();
            return edges.Zip(edges.Skip(1), (a, b) => (a, b)).Where(s =>
            {
                var over = shown.Where(p => start(p.Value) <= s.a && end(p.Value) >= s.b).ToList();
                return over.Count > 0 && over.All(p => growable.Contains(p.Key));
            }).ToList();
        }

        /// <summary>An item can grow across (or down) unless it or its control has a maximum that way, or it is a button or an editor of one line's height; a group can where some span of it can.</summary>
        private bool CanGrow(BaseLayoutItem item, bool across)
        {
            Func<Size, int> way = s => across ? s.Width : s.Height;
            if (way(item.MaxSize) > 0) return false;
            if (item is LayoutControlItem ci && ci.Control != null) return way(ci.Control.MaximumSize) == 0 && (across || !(ci.Control is ButtonBase || ci.Control is BaseEdit edit && !(edit is MemoEdit) && edit.Properties.AutoHeight));
            if (item is TabbedGroup tabbed) return tabbed.TabPages.Any(p => CanGrow(p, across));
            return !(item is LayoutGroup group) || Spans(Placed(group), across).Count > 0;
        }

        private static Size Max(Size a, Size b) { return new Size(Math.Max(a.Width, b.Width), Math.Max(a.Height, b.Height)); }

        private Label Caption(BaseLayoutItem item, bool visible)
        {
            Control c;
            if (!captions.TryGetValue(item, out c))
            {
                if (!visible) return null;
                c = new Label { AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };
                captions[item] = c;
                Controls.Add(c);
            }
            c.Text = item.Text;
            c.Visible = visible;
            return c as Label;
        }

        private TabControl TabHeader(TabbedGroup tabbed, bool visible)
        {
            Control c;
            if (!captions.TryGetValue(tabbed, out c))
            {
                var tabs = new TabControl();
                tabs.SelectedIndexChanged += (s, e) => tabbed.SelectedTabPageIndex = tabs.SelectedIndex;
                captions[tabbed] = c = tabs;
                Controls.Add(tabs);
            }
            var header = (TabControl)c;
            if (header.TabPages.Count != tabbed.TabPages.Count)
            {
                header.TabPages.Clear();
                foreach (BaseLayoutItem p in tabbed.TabPages) header.TabPages.Add(p.Text);
            }
            if (header.SelectedIndex != tabbed.SelectedTabPageIndex && tabbed.SelectedTabPageIndex < header.TabPages.Count) header.SelectedIndex = tabbed.SelectedTabPageIndex;
            header.Visible = visible;
            return header;
        }
    }
}

namespace DevExpress.XtraTab
{
    /// <summary>A page of a tab control.</summary>
    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { }
        public XtraTabPage(string text) : base(text) { }
        public bool PageVisible { get; set; } = true;
        public bool PageEnabled { get { return Enabled; } set { Enabled = value; } }
        public Image Image { get; set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
    }

    /// <summary>The pages of a tab control, as tab pages of this library.</summary>
    public class XtraTabPageCollection : System.Collections.IEnumerable
    {
        private readonly TabControl.TabPageCollection pages;
        internal XtraTabPageCollection(TabControl.TabPageCollection pages) { this.pages = pages; }
        public XtraTabPage this[int index] { get { return (XtraTabPage)pages[index]; } }
        public int Count { get { return pages.Count; } }
        public void Add(XtraTabPage page) { pages.Add(page); }
        public void AddRange(XtraTabPage[] pages) { this.pages.AddRange(pages); }
        public System.Collections.IEnumerator GetEnumerator() { return pages.GetEnumerator(); }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
        public new XtraTabPageCollection TabPages { get { return new XtraTabPageCollection(base.TabPages); } }

        /// <summary>False hides the tab headers (the pages are chosen by code).</summary>
        public DevExpress.Utils.DefaultBoolean ShowTabHeader
        {
            get { return showTabHeader; }
            set { showTabHeader = value; if (value == DevExpress.Utils.DefaultBoolean.False) { Appearance = TabAppearance.FlatButtons; ItemSize = new Size(0, 1); SizeMode = TabSizeMode.Fixed; } }
        }

        private DevExpress.Utils.DefaultBoolean showTabHeader = DevExpress.Utils.DefaultBoolean.Default;
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
    }
}

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, SmallIconsText, LargeIconsText, SmallIconsList, LargeIconsList, ControlContainer }

    /// <summary>The panel a nav bar group shows.</summary>
    public class NavBarGroupControlContainer : Panel { }

    /// <summary>A group of a nav bar: a caption and its container.</summary>
    public class NavBarGroup
    {
        public NavBarGroup() { }
        public NavBarGroup(string caption) { Caption = caption; }
        public string Caption { get; set; } = string.Empty;
        public string Hint { get; set; } = string.Empty;
        public NavBarGroupControlContainer ControlContainer { get; set; }
        public bool Expanded { get; set; }
        public int GroupClientHeight { get; set; } = 100;
        public NavBarGroupStyle GroupStyle { get; set; }
        public object Tag { get; set; }
        public NavBarControl NavBar { get; internal set; }
    }

    public class NavBarGroupCollection : CollectionBase, IEnumerable<NavBarGroup>
    {
        private readonly NavBarControl owner;
        internal NavBarGroupCollection(NavBarControl owner) { this.owner = owner; }
        public NavBarGroup this[int index] { get { return (NavBarGroup)List[index]; } }
        public NavBarGroup Add() { var g = new NavBarGroup(); Add(g); return g; }
        public int Add(NavBarGroup group) { return List.Add(group); }
        public void AddRange(NavBarGroup[] groups) { foreach (NavBarGroup g in groups) Add(g); }
        public int IndexOf(NavBarGroup group) { return List.IndexOf(group); }
        protected override void OnInsertComplete(int index, object value) { ((NavBarGroup)value).NavBar = owner; owner.ArrangeGroups(); }
        public new IEnumerator<NavBarGroup> GetEnumerator() { return InnerList.Cast<NavBarGroup>().GetEnumerator(); }
    }

    public class NavBarHitInfo
    {
        public NavBarGroup Group { get; set; }
        public bool InGroupCaption { get; set; }
    }

    public class NavPaneOptions { public bool ShowOverflowPanel { get; set; } = true; public bool AllowOptionsMenuItem { get; set; } = true; public bool ShowExpandButton { get; set; } = true; public int ExpandedWidth { get; set; } = 200; }

    /// <summary>A stack of groups: a caption button per group and the active group's container below.</summary>
    public class NavBarControl : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
        private NavBarGroup activeGroup;
        private readonly List<Button> buttons = new List<Button>();
        public NavBarControl() { Groups = new NavBarGroupCollection(this); }
        public event EventHandler ActiveGroupChanged;
        public NavBarGroupCollection Groups { get; private set; }
        public NavPaneOptions OptionsNavPane { get; } = new NavPaneOptions();
        public string ContentButtonHint { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public NavBarGroup ActiveGroup { get { return activeGroup; } set { activeGroup = value; ArrangeGroups(); ActiveGroupChanged?.Invoke(this, EventArgs.Empty); } }

        public NavBarHitInfo CalcHitInfo(Point point)
        {
            foreach (Button b in buttons) if (b.Bounds.Contains(point)) return new NavBarHitInfo { Group = (NavBarGroup)b.Tag, InGroupCaption = true };
            return new NavBarHitInfo { Group = activeGroup };
        }

        internal void ArrangeGroups()
        {
            foreach (Button b in buttons) { Controls.Remove(b); b.Dispose(); }
            buttons.Clear();
            int y = 0;
            foreach (NavBarGroup g in Groups)
            {
                var b = new Button { Text = g.Caption, Bounds = new Rectangle(0, y, Width, 24), Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top, Tag = g };
                b.Click += (s, e) => ActiveGroup = (NavBarGroup)((Button)s).Tag;
                buttons.Add(b);
                Controls.Add(b);
                y += b.Height;
                if (g.ControlContainer == null) continue;
                if (g.ControlContainer.Parent != this) Controls.Add(g.ControlContainer);
                g.ControlContainer.Visible = g == activeGroup || g.Expanded;
                if (!g.ControlContainer.Visible) continue;
                g.ControlContainer.Bounds = new Rectangle(0, y, Width, g.GroupClientHeight);
                y += g.GroupClientHeight;
            }
        }
    }
}

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht, WordML, OpenDocument, ePub, Doc }
}
