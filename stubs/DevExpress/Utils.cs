// A plain WinForms stand-in for DevExpress.Utils (appearances, formats, images, tool tips, menus,
// serializing attributes), written from the project's callers in parts 038, 039 and 032.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.ToolTip.ViewInfo;

namespace DevExpress.Utils
{
    /// <summary>
    /// Imitates DevExpress.Utils types with plain WinForms and System.Drawing: text options become
    /// a GDI+ StringFormat, the tool tip controller shows its text through a WinForms ToolTip, and
    /// popup menus are rebuilt as a ContextMenuStrip each time they are shown. The XML serializer
    /// reads and writes simple public properties and a few grid column values by reflection and
    /// type converters. Painting helpers hand back plain brushes and pens, and the object painters
    /// draw nothing.
    /// </summary>
    public enum DefaultBoolean { True = 0, False = 1, Default = 2 }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum HKeyPrefix { Default, None, Show, Hide }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }
    public enum Locations { Default, Left, Top, Right, Bottom }
    public enum ToolTipLocation { Default, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }
    public enum ToolTipIconSize { Small, Large }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
    public enum ToolTipAnchor { Default, Object, Cursor }

    /// <summary>Text layout options of an appearance.</summary>
    public class TextOptions
    {
        public static readonly TextOptions DefaultOptionsMultiLine = new TextOptions { WordWrap = WordWrap.Wrap };
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
        public HKeyPrefix HotkeyPrefix { get; set; }
        public void Assign(TextOptions o) { HAlignment = o.HAlignment; VAlignment = o.VAlignment; WordWrap = o.WordWrap; Trimming = o.Trimming; HotkeyPrefix = o.HotkeyPrefix; }

        public StringFormat GetStringFormat()
        {
            var f = new StringFormat();
            f.Alignment = HAlignment == HorzAlignment.Center ? StringAlignment.Center : HAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            f.LineAlignment = VAlignment == VertAlignment.Center ? StringAlignment.Center : VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near;
            if (WordWrap == WordWrap.NoWrap) f.FormatFlags |= StringFormatFlags.NoWrap;
            if (Trimming == Trimming.EllipsisCharacter) f.Trimming = StringTrimming.EllipsisCharacter;
            else if (Trimming == Trimming.EllipsisWord) f.Trimming = StringTrimming.EllipsisWord;
            else if (Trimming == Trimming.EllipsisPath) f.Trimming = StringTrimming.EllipsisPath;
            return f;
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseImage { get; set; }
        public bool UseImageAlign { get; set; }
    }

    /// <summary>Colours, font and text options of one painted element; the values are kept and copied.</summary>
    public class AppearanceObject : IDisposable
    {
        private Font font;
        private Color foreColor, backColor;
        public static Font DefaultFont { get; set; } = SystemFonts.DefaultFont;
        public event EventHandler Changed;
        public AppearanceObject() { TextOptions = new TextOptions(); Options = new AppearanceOptions(); }
        public AppearanceObject(string name) : this() { Name = name; }
        public string Name { get; set; }
        public Font Font { get { return font ?? DefaultFont; } set { font = value; Options.UseFont = value != null; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = !value.IsEmpty; OnChanged(); } }
        public Color BackColor2 { get; set; }
        public Color BorderColor { get; set; }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
        public Image Image { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public TextOptions TextOptions { get; private set; }
        public AppearanceOptions Options { get; private set; }
        public Font GetFont() { return Font; }
        public Color GetForeColor() { return ForeColor; }
        public Color GetBackColor() { return BackColor; }
        public StringFormat GetStringFormat() { return TextOptions.GetStringFormat(); }
        public StringFormat GetStringFormat(TextOptions options) { return (options ?? TextOptions).GetStringFormat(); }
        public SizeF CalcTextSize(GraphicsCache cache, StringFormat format, string text, int width) { return CalcTextSize(cache?.Graphics, format, text, width); }

        public SizeF CalcTextSize(Graphics g, StringFormat format, string text, int width)
        {
            if (g != null) return g.MeasureString(text ?? string.Empty, Font, width, format);
            using (var bmp = new Bitmap(1, 1)) using (Graphics mg = Graphics.FromImage(bmp)) return mg.MeasureString(text ?? string.Empty, Font, width, format);
        }

        public void Assign(AppearanceObject o)
        {
            if (o == null) return;
            font = o.font; foreColor = o.foreColor; backColor = o.backColor; BackColor2 = o.BackColor2; BorderColor = o.BorderColor; Image = o.Image; ImageAlign = o.ImageAlign;
            TextOptions.Assign(o.TextOptions);
            OnChanged();
        }

        public void Reset() { font = null; foreColor = backColor = Color.Empty; TextOptions = new TextOptions(); Options = new AppearanceOptions(); OnChanged(); }
        public void Dispose() { }
        protected virtual void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class SerializableAppearanceObject : AppearanceObject { }

    public class AppearanceDefault
    {
        public AppearanceDefault() { }
        public AppearanceDefault(Color foreColor, Color backColor) { ForeColor = foreColor; BackColor = backColor; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; }
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceDefaultInfo
    {
        public AppearanceDefaultInfo(string name, AppearanceDefault defaultAppearance) { Name = name; DefaultAppearance = defaultAppearance; }
        public string Name { get; private set; }
        public AppearanceDefault DefaultAppearance { get; private set; }
    }

    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = string.Empty;
        public IFormatProvider Format { get; set; }
        public bool IsEmpty { get { return FormatType == FormatType.None && string.IsNullOrEmpty(FormatString); } }
        public void Assign(FormatInfo info) { if (info == null) return; FormatType = info.FormatType; FormatString = info.FormatString; Format = info.Format; }

        public virtual string GetDisplayText(object val)
        {
            if (val == null || val is DBNull) return string.Empty;
            if (FormatType != FormatType.None && !string.IsNullOrEmpty(FormatString) && val is IFormattable)
                return FormatString.Contains("{") ? string.Format(Format, FormatString, val) : ((IFormattable)val).ToString(FormatString, Format);
            return val.ToString();
        }
    }

    public static class MouseButtonsExtensions
    {
        public static bool IsLeft(this MouseButtons buttons) { return (buttons & MouseButtons.Left) != 0; }
        public static bool IsRight(this MouseButtons buttons) { return (buttons & MouseButtons.Right) != 0; }
    }

    public class HideException : Exception
    {
        public HideException() : base(string.Empty) { }
    }

    public class LayoutAllowEventArgs : EventArgs
    {
        public LayoutAllowEventArgs(string previousVersion) { PreviousVersion = previousVersion; Allow = true; }
        public string PreviousVersion { get; private set; }
        public bool Allow { get; set; }
    }

    public delegate void LayoutAllowEventHandler(object sender, LayoutAllowEventArgs e);

    public class OptionsLayoutBase
    {
        public string LayoutVersion { get; set; } = string.Empty;
        public virtual void Assign(OptionsLayoutBase options) { if (options != null) LayoutVersion = options.LayoutVersion; }
    }

    public class KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; private set; }
        public bool IsExist { get { return Key != Keys.None; } }
        public override string ToString() { return IsExist ? new KeysConverter().ConvertToString(Key) : string.Empty; }
    }

    /// <summary>Mouse arguments that a handler can mark as handled.</summary>
    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e) { return e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta); }
    }

    /// <summary>A list of images of one size.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageList list = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public Size ImageSize { get { return list.ImageSize; } set { list.ImageSize = value; } }
        public ImageList.ImageCollection Images { get { return list.Images; } }
        public ImageList ImageList { get { return list; } }
        private ImageCollectionStreamer stream;

        /// <summary>The images as the forms' resources store them; setting it puts them into the collection.</summary>
        public ImageCollectionStreamer ImageStream
        {
            get { return stream; }
            set { stream = value; list.Images.Clear(); if (value != null) foreach (Image i in value.Images) list.Images.Add(i); }
        }
        public Color TransparentColor { get { return list.TransparentColor; } set { list.TransparentColor = value; } }
        public void AddImage(Image image) { list.Images.Add(image); }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Stream form of an image collection, as stored by the forms' resources.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        private readonly List<Image> images = new List<Image>();
        public ImageCollectionStreamer(ImageCollection collection) { if (collection != null) foreach (Image i in collection.Images) images.Add(i); }
        internal List<Image> Images { get { return images; } }
    }

    public class ToolTipItemBase
    {
        public string Text { get; set; }
        public Image Image { get; set; }
        public bool AllowHtmlText { get; set; }
    }

    public class ToolTipItem : ToolTipItemBase { }
    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : ToolTipItemBase { }

    public class ToolTipItemCollection : List<ToolTipItemBase>
    {
        public ToolTipItem Add(string text) { var item = new ToolTipItem { Text = text }; Add(item); return item; }
        public ToolTipTitleItem AddTitle(string text) { var item = new ToolTipTitleItem { Text = text }; Add(item); return item; }
    }

    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public int MaxWidth { get; set; }
        public bool AllowHtmlText { get; set; }
        public override string ToString() { return string.Join(Environment.NewLine, Items.ConvertAll(i => i.Text ?? string.Empty)); }
    }

    /// <summary>What a tool tip shows for one object under the mouse.</summary>
    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public bool AllowHtmlText { get; set; }
        public ToolTipIconType IconType { get; set; }
        public int Interval { get; set; } = -1;
        public Point ToolTipPosition { get; set; } = new Point(-10000, -10000);
        public bool ImmediateToolTip { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        {
            SelectedControl = control; SelectedObject = selectedObject; Info = info; ControlMousePosition = controlMousePosition;
        }

        public Control SelectedControl { get; private set; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; private set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public ToolTipControllerShowEventArgs() { }
        public Control SelectedControl { get; set; }
        public object SelectedObject { get; set; }
        public string ToolTip { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipIconType IconType { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public bool Rounded { get; set; }
        public int RoundRadius { get; set; }
        public bool ShowBeak { get; set; }
        public bool Show { get; set; } = true;
        public AppearanceObject Appearance { get; set; }
        internal ToolTipControllerShowEventArgs Clone() { return (ToolTipControllerShowEventArgs)MemberwiseClone(); }
    }

    public class ToolTipControllerCalcSizeEventArgs : EventArgs { public Size Size { get; set; } public bool ShowInfo { get; set; } }
    public class ToolTipControllerCustomDrawEventArgs : EventArgs { public bool Handled { get; set; } }
    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);
    public delegate void ToolTipControllerCalcSizeEventHandler(object sender, ToolTipControllerCalcSizeEventArgs e);
    public delegate void ToolTipControllerCustomDrawEventHandler(object sender, ToolTipControllerCustomDrawEventArgs e);

    /// <summary>
    /// Shows hints over the controls attached to it: on a mouse hover it asks GetActiveObjectInfo what to show,
    /// raises BeforeShow and shows the text in a WinForms ToolTip.
    /// </summary>
    public class ToolTipController : Component
    {
        private static ToolTipController defaultController;
        private readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();
        private readonly HashSet<Control> controls = new HashSet<Control>();
        private Timer autoPopTimer;

        public ToolTipController() { Appearance = new AppearanceObject(); AppearanceTitle = new AppearanceObject(); }
        public ToolTipController(IContainer container) : this() { container?.Add(this); }

        public static ToolTipController DefaultController { get { return defaultController ?? (defaultController = new ToolTipController()); } }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public event ToolTipControllerBeforeShowEventHandler BeforeShow { add { beforeShow += value; } remove { beforeShow -= value; } }
        /// <summary>
        /// CalcSize and CustomDraw are never raised in this stub, unlike the library, which raises
        /// them while it sizes and paints its own tip window.
        /// </summary>
        public event ToolTipControllerCalcSizeEventHandler CalcSize;
        public event ToolTipControllerCustomDrawEventHandler CustomDraw;
        public event EventHandler Hide;
        private ToolTipControllerBeforeShowEventHandler beforeShow;

        public bool Active { get; set; } = true;
        /// <summary>
        /// Appearance, AppearanceTitle and the shape and icon settings below (Rounded, RoundRadius,
        /// ShowBeak, IconType, IconSize) do not change the shown tip here, because a WinForms
        /// ToolTip draws it; the library paints its own tip window with them.
        /// </summary>
        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceTitle { get; private set; }
        public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
        public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
        public int ReshowDelay { get { return tip.ReshowDelay; } set { tip.ReshowDelay = value; } }
        public ToolTipIconSize IconSize { get; set; }
        public ToolTipIconType IconType { get; set; }
        public bool Rounded { get; set; }
        public int RoundRadius { get; set; } = 7;
        public bool ShowBeak { get; set; }
        public bool ShowShadow { get; set; } = true;
        public bool AllowHtmlText { get; set; }
        public bool KeepWhileHovered { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipAnchor ToolTipAnchor { get; set; }
        public ImageList ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public ToolTipType CurrentToolTipType { get { return ToolTipType; } }
        public ToolTipControllerShowEventArgs CurrentShowArgs { get; private set; }
        protected internal bool IsHintShown { get; private set; }

        public ToolTipControllerShowEventArgs CloneCurrentShowArgs() { return CurrentShowArgs != null ? CurrentShowArgs.Clone() : CreateShowArgs(); }
        public ToolTipControllerShowEventArgs CreateShowArgs() { return new ToolTipControllerShowEventArgs { ToolTipLocation = ToolTipLocation, ToolTipType = ToolTipType, Rounded = Rounded, RoundRadius = RoundRadius, ShowBeak = ShowBeak, AllowHtmlText = AllowHtmlText ? DefaultBoolean.True : DefaultBoolean.Default }; }
        protected virtual ToolTipViewInfoBase CreateViewInfo() { return new ToolTipViewInfo(); }

        /// <summary>Lets the controller show hints over the control.</summary>
        public void SetToolTipController(Control control) { AddClientControl(control); }

        public void AddClientControl(Control control)
        {
            if (control == null || !controls.Add(control)) return;
            control.MouseHover += (s, e) => OnControlHover(control);
            control.MouseLeave += (s, e) => { if (!KeepWhileHovered) HideHint(); };
        }

        public void RemoveClientControl(Control control) { controls.Remove(control); }

        public void ShowHint(string text) { ShowHint(text, null, ToolTipLocation); }
        public void ShowHint(string text, Control control) { ShowHint(text, control, ToolTipLocation); }
        public void ShowHint(string text, string title) { var e = CreateShowArgs(); e.ToolTip = text; e.Title = title; ShowHint(e); }
        public void ShowHint(string text, string title, Point location) { var e = CreateShowArgs(); e.ToolTip = text; e.Title = title; ShowHint(e, location); }
        public void ShowHint(string text, Control control, ToolTipLocation location) { var e = CreateShowArgs(); e.ToolTip = text; e.SelectedControl = control; e.ToolTipLocation = location; ShowHint(e); }
        public void ShowHint(ToolTipControlInfo info) { var e = CreateShowArgs(); e.ToolTip = info.Text; e.Title = info.Title; e.SuperTip = info.SuperTip; e.SelectedObject = info.Object; ShowHint(e); }
        public void ShowHint(ToolTipControllerShowEventArgs e) { ShowHint(e, Cursor.Position); }

        public virtual void ShowHint(ToolTipControllerShowEventArgs e, Point screenLocation)
        {
            if (!Active || e == null) return;
            beforeShow?.Invoke(this, e);
            if (!e.Show) return;
            CurrentShowArgs = e;
            string text = e.SuperTip != null ? e.SuperTip.ToString() : e.ToolTip;
            if (string.IsNullOrEmpty(text)) { HideHint(); return; }
            Control owner = e.SelectedControl ?? Form.ActiveForm;
            if (owner == null || !owner.IsHandleCreated) return;
            tip.ToolTipTitle = e.Title ?? string.Empty;
            Point p = e.SelectedControl != null ? new Point(e.SelectedControl.Width, e.SelectedControl.Height) : owner.PointToClient(screenLocation);
            tip.Show(text, owner, p, AutoPopDelay > 0 ? AutoPopDelay : 5000);
            IsHintShown = true;
            if (autoPopTimer == null) { autoPopTimer = new Timer(); autoPopTimer.Tick += (s, a) => { autoPopTimer.Stop(); OnAutoPopTimerTick(s, a); }; }
            autoPopTimer.Interval = AutoPopDelay > 0 ? AutoPopDelay : 5000;
            autoPopTimer.Start();
        }

        public virtual void HideHint()
        {
            autoPopTimer?.Stop();
            foreach (Control c in controls) if (!c.IsDisposed) tip.Hide(c);
            if (CurrentShowArgs?.SelectedControl != null && !CurrentShowArgs.SelectedControl.IsDisposed) tip.Hide(CurrentShowArgs.SelectedControl);
            if (IsHintShown) Hide?.Invoke(this, EventArgs.Empty);
            IsHintShown = false;
        }

        protected virtual void OnAutoPopTimerTick(object sender, EventArgs e) { HideHint(); }

        private void OnControlHover(Control control)
        {
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control, null, null, control.PointToClient(Cursor.Position));
            GetActiveObjectInfo?.Invoke(this, args);
            if (args.Info == null) return;
            var e = CreateShowArgs();
            e.SelectedControl = control; e.SelectedObject = args.Info.Object; e.ToolTip = args.Info.Text; e.Title = args.Info.Title; e.SuperTip = args.Info.SuperTip;
            ShowHint(e, Cursor.Position);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { tip.Dispose(); autoPopTimer?.Dispose(); }
            base.Dispose(disposing);
        }
    }

}

namespace DevExpress.Utils.ToolTip.ViewInfo
{
    public class ToolTipViewInfoBase { }

    /// <summary>Measures a tool tip.</summary>
    public class ToolTipViewInfo : ToolTipViewInfoBase
    {
        protected virtual Size CalcTextSize(string text, AppearanceObject appearance) { return Size.Ceiling(appearance.CalcTextSize((Graphics)null, appearance.GetStringFormat(), text, GetWorkingArea(Point.Empty).Width)); }
        protected Rectangle GetWorkingArea(Point point) { return Screen.FromPoint(point).WorkingArea; }
    }
}

namespace DevExpress.Utils.Drawing
{
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }

    /// <summary>Graphics with its pens and brushes.</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(PaintEventArgs e) : this(e.Graphics) { }
        public Graphics Graphics { get; private set; }
        public DevExpress.Utils.Paint.XPaint Paint { get { return DevExpress.Utils.Paint.XPaint.Graphics; } }
        /// <summary>
        /// Each call makes a new brush (GetPen a new pen), and the empty Dispose below frees none
        /// of them, unlike the library's cache, which keeps one brush or pen per colour and
        /// releases them when the cache is disposed.
        /// </summary>
        public Brush GetSolidBrush(Color color) { return new SolidBrush(color); }
        public Pen GetPen(Color color) { return new Pen(color); }
        public Font GetFont(Font font, FontStyle style) { return new Font(font, style); }
        public void FillRectangle(Brush brush, Rectangle rect) { Graphics.FillRectangle(brush, rect); }
        public void FillRectangle(Color color, Rectangle rect) { using (var b = new SolidBrush(color)) Graphics.FillRectangle(b, rect); }
        public void DrawString(string text, Font font, Brush brush, Rectangle rect, StringFormat format) { Graphics.DrawString(text, font, brush, rect, format); }
        public void Dispose() { }
    }

    /// <summary>A shared graphics for measuring.</summary>
    public class GraphicsInfo
    {
        public static readonly GraphicsInfo Default = new GraphicsInfo();
        private Bitmap bitmap;
        private int count;
        public Graphics Graphics { get; private set; }
        public GraphicsCache Cache { get; private set; }

        public Graphics AddGraphics(Graphics g)
        {
            if (count++ == 0)
            {
                if (g == null) { bitmap = new Bitmap(1, 1); g = Graphics.FromImage(bitmap); }
                Graphics = g; Cache = new GraphicsCache(g);
            }
            return Graphics;
        }

        public void ReleaseGraphics()
        {
            if (count == 0 || --count > 0) return;
            if (bitmap != null) { Graphics.Dispose(); bitmap.Dispose(); bitmap = null; }
            Graphics = null; Cache = null;
        }
    }

    public class ObjectInfoArgs
    {
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(GraphicsCache cache) { Cache = cache; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics { get { return Cache?.Graphics; } }
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
    }

    public class ObjectPainter
    {
        /// <summary>
        /// Draws nothing in this stub, so the header, indicator and skin painters here leave their
        /// bounds unpainted, whereas the library's painters draw the element.
        /// </summary>
        public virtual void DrawObject(ObjectInfoArgs e) { }
    }

    public class StyleObjectInfoArgs : ObjectInfoArgs { public AppearanceObject Appearance { get; set; } = new AppearanceObject(); }
    public class HeaderObjectInfoArgs : StyleObjectInfoArgs { public string Caption { get; set; } }
    public class IndicatorObjectInfoArgs : StyleObjectInfoArgs { public string DisplayText { get; set; } public int ImageIndex { get; set; } = -1; }

    public class HeaderObjectPainter : ObjectPainter { }
    public class IndicatorObjectPainter : ObjectPainter { }

    /// <summary>Header painter of a skin; it hands out the skin element it draws.</summary>
    public class SkinHeaderObjectPainter : HeaderObjectPainter
    {
        /// <summary>
        /// The provider is ignored and the element is a new one named after the part, whereas the
        /// library takes the element from the provider's current skin.
        /// </summary>
        public SkinHeaderObjectPainter(DevExpress.Skins.ISkinProvider provider) { Element = new DevExpress.Skins.SkinElement("Header"); }
        public DevExpress.Skins.SkinElement Element { get; private set; }
    }

    public class SkinIndicatorObjectPainter : IndicatorObjectPainter
    {
        public SkinIndicatorObjectPainter(DevExpress.Skins.ISkinProvider provider) { Element = new DevExpress.Skins.SkinElement("Indicator"); }
        public DevExpress.Skins.SkinElement Element { get; private set; }
    }

    /// <summary>Draws a skin element turned by an angle.</summary>
    public class RotateObjectPaintHelper
    {
        public void DrawRotated(GraphicsCache cache, ObjectInfoArgs info, ObjectPainter painter, float angle, bool allowPixelOffset)
        {
            if (cache?.Graphics == null || painter == null) return;
            System.Drawing.Drawing2D.Matrix old = cache.Graphics.Transform;
            Rectangle b = info.Bounds;
            cache.Graphics.TranslateTransform(b.X + b.Width / 2f, b.Y + b.Height / 2f);
            cache.Graphics.RotateTransform(angle);
            cache.Graphics.TranslateTransform(-(b.X + b.Width / 2f), -(b.Y + b.Height / 2f));
            info.Cache = cache;
            painter.DrawObject(info);
            cache.Graphics.Transform = old;
        }
    }
}

namespace DevExpress.Utils.Paint
{
    public class XPaint
    {
        public static XPaint Graphics { get; } = new XPaint();
        public virtual void DrawImage(System.Drawing.Graphics g, Image image, Rectangle destRect, Rectangle srcRect, bool enabled) { if (image != null) g.DrawImage(image, destRect, srcRect, GraphicsUnit.Pixel); }
        public virtual void FillRectangle(System.Drawing.Graphics g, Brush brush, Rectangle rect) { g.FillRectangle(brush, rect); }
    }
}

namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager { }

    /// <summary>One entry of a popup menu.</summary>
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Tag { get; set; }
        public Keys Shortcut { get; set; }
        public event EventHandler Click;
        public void PerformClick() { if (Enabled) OnClick(); }
        protected virtual void OnClick() { Click?.Invoke(this, EventArgs.Empty); }

        internal virtual ToolStripItem CreateToolStripItem()
        {
            var item = new ToolStripMenuItem(Caption, Image) { Enabled = Enabled, Visible = Visible, Tag = this };
            item.Click += (s, e) => PerformClick();
            return item;
        }
    }

    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption, null, image) { Checked = check; if (checkedChanged != null) CheckedChanged += checkedChanged; }
        public bool Checked { get; set; }
        public event EventHandler CheckedChanged;
        protected override void OnClick() { Checked = !Checked; CheckedChanged?.Invoke(this, EventArgs.Empty); base.OnClick(); }
        internal override ToolStripItem CreateToolStripItem() { var item = (ToolStripMenuItem)base.CreateToolStripItem(); item.Checked = Checked; return item; }
    }

    public class DXMenuItemCollection : List<DXMenuItem> { }

    /// <summary>A menu of items, shown as a WinForms context menu strip.</summary>
    public class DXPopupMenu : DXMenuItem
    {
        public DXPopupMenu() { }
        /// <summary>
        /// The handler is dropped here, while the library's constructor attaches it to the menu's
        /// BeforePopup event, which this stub does not have.
        /// </summary>
        public DXPopupMenu(EventHandler beforePopup) { }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
        public MenuViewType MenuViewType { get; set; }

        public void ShowPopup(Control control, Point pos)
        {
            var strip = new ContextMenuStrip();
            foreach (DXMenuItem item in Items)
            {
                if (item.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
                strip.Items.Add(item.CreateToolStripItem());
            }
            strip.Show(control, pos);
        }

        internal override ToolStripItem CreateToolStripItem()
        {
            var item = (ToolStripMenuItem)base.CreateToolStripItem();
            foreach (DXMenuItem sub in Items) item.DropDownItems.Add(sub.CreateToolStripItem());
            return item;
        }
    }

    public enum MenuViewType { Menu, RibbonMiniToolbar }
}

namespace DevExpress.Utils.Localization
{
    /// <summary>Texts of a library part by id; the stand-in gives each id's name.</summary>
    public class XtraLocalizer<T> where T : struct
    {
        public virtual string GetLocalizedString(T id) { return id.ToString(); }
    }
}

namespace DevExpress.Utils.Serializing
{
    public enum XtraSerializationVisibility { Hidden, Visible, Content, Collection, SimpleCollection, Reference, NameCollection }
    [Flags] public enum XtraSerializationFlags { None = 0, DefaultValue = 1, Cached = 2, UseAssign = 4, AutoScaleX = 8, AutoScaleY = 16, DeserializeCollectionItemBeforeCallSetIndex = 32, LoadOnly = 64, SuppressDefaultValue = 128 }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializableProperty : Attribute
    {
        public XtraSerializableProperty() { }
        public XtraSerializableProperty(XtraSerializationVisibility visibility) { Visibility = visibility; }
        public XtraSerializableProperty(XtraSerializationFlags flags) { Flags = flags; }
        public XtraSerializableProperty(int order) { Order = order; }
        public XtraSerializableProperty(XtraSerializationVisibility visibility, bool useCreateItem) : this(visibility) { }
        public XtraSerializableProperty(XtraSerializationVisibility visibility, XtraSerializationFlags flags) : this(visibility) { Flags = flags; }
        public XtraSerializableProperty(bool collection, bool useCreateItem, bool useFindItem) { }
        public XtraSerializableProperty(XtraSerializationVisibility visibility, bool useCreateItem, bool useFindItem) : this(visibility) { }
        public XtraSerializationVisibility Visibility { get; private set; } = XtraSerializationVisibility.Visible;
        public XtraSerializationFlags Flags { get; private set; }
        public int Order { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyId : Attribute
    {
        public XtraSerializablePropertyId(int id) { Id = id; }
        public int Id { get; private set; }
    }

    public class XtraObjectInfo
    {
        public XtraObjectInfo(string name, object instance) { Name = name; Instance = instance; }
        public string Name { get; private set; }
        public object Instance { get; private set; }
    }

    public abstract class XtraSerializer
    {
        public abstract void SerializeObjects(XtraObjectInfo[] objects, System.IO.Stream stream, string appName);
        public abstract void DeserializeObjects(XtraObjectInfo[] objects, System.IO.Stream stream, string appName);
        public virtual void SerializeObjects(XtraObjectInfo[] objects, string path, string appName) { using (var s = System.IO.File.Create(path)) SerializeObjects(objects, s, appName); }
        public virtual void DeserializeObjects(XtraObjectInfo[] objects, string path, string appName) { using (var s = System.IO.File.OpenRead(path)) DeserializeObjects(objects, s, appName); }
        // The layout options say which parts are stored; the stand-in stores and restores all of them.
        public void SerializeObjects(XtraObjectInfo[] objects, string path, string appName, OptionsLayoutBase options) { SerializeObjects(objects, path, appName); }
        public void DeserializeObjects(XtraObjectInfo[] objects, string path, string appName, OptionsLayoutBase options) { DeserializeObjects(objects, path, appName); }
    }

    /// <summary>
    /// Writes and reads the simple public read/write properties of objects as XML, and a column view's columns
    /// (width, sort order, group index, visible index), found again by name.
    /// </summary>
    public class XmlXtraSerializer : XtraSerializer
    {
        private static readonly List<System.Reflection.PropertyInfo> ColumnProperties =
            new[] { "Width", "SortOrder", "GroupIndex", "VisibleIndex" }.Select(typeof(DevExpress.XtraGrid.Columns.GridColumn).GetProperty).ToList();

        public override void SerializeObjects(XtraObjectInfo[] objects, System.IO.Stream stream, string appName)
        {
            var root = new System.Xml.Linq.XElement("XtraSerializer", new System.Xml.Linq.XAttribute("application", appName ?? string.Empty));
            foreach (XtraObjectInfo info in objects)
            {
                var e = new System.Xml.Linq.XElement("object", new System.Xml.Linq.XAttribute("name", info.Name));
                Write(e, info.Instance, Stored(info.Instance.GetType()));
                // Left to right, so that each column read back goes to its index among those already placed.
                if (info.Instance is DevExpress.XtraGrid.Views.Base.ColumnView view)
                    foreach (var column in view.Columns.OrderBy(c => c.VisibleIndex))
                    {
                        var c = new System.Xml.Linq.XElement("column", new System.Xml.Linq.XAttribute("name", column.Name));
                        Write(c, column, ColumnProperties);
                        e.Add(c);
                    }
                root.Add(e);
            }
            new System.Xml.Linq.XDocument(root).Save(stream);
        }

        public override void DeserializeObjects(XtraObjectInfo[] objects, System.IO.Stream stream, string appName)
        {
            var doc = System.Xml.Linq.XDocument.Load(stream);
            foreach (XtraObjectInfo info in objects)
                foreach (var e in doc.Root.Elements("object"))
                    if ((string)e.Attribute("name") == info.Name)
                    {
                        Read(e, info.Instance, Stored(info.Instance.GetType()));
                        if (info.Instance is DevExpress.XtraGrid.Views.Base.ColumnView view)
                            foreach (var c in e.Elements("column"))
                            {
                                var column = view.Columns.FirstOrDefault(col => col.Name == (string)c.Attribute("name"));
                                if (column != null) Read(c, column, ColumnProperties);
                            }
                    }
        }

        /// <summary>
        /// The properties stored of a type; a property that a derived type hides is stored once, the most derived one.
        /// As the library does, a type that marks the properties it stores keeps only those (a form keeps its layout,
        /// not its Visible state); the stand-in's own types mark none and keep all.
        /// </summary>
        private static List<System.Reflection.PropertyInfo> Stored(Type type)
        {
            var stored = type.GetProperties().GroupBy(p => p.Name).Select(g => g.Aggregate((a, b) => b.DeclaringType.IsSubclassOf(a.DeclaringType) ? b : a))
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType)).ToList();
            if (stored.Exists(p => p.IsDefined(typeof(XtraSerializableProperty), true)))
                stored = stored.FindAll(p => p.IsDefined(typeof(XtraSerializableProperty), true));
            return stored;
        }

        private static void Write(System.Xml.Linq.XElement e, object instance, List<System.Reflection.PropertyInfo> properties)
        {
            foreach (var p in properties)
                e.Add(new System.Xml.Linq.XElement("property", new System.Xml.Linq.XAttribute("name", p.Name), TypeDescriptor.GetConverter(p.PropertyType).ConvertToInvariantString(p.GetValue(instance, null))));
        }

        private static void Read(System.Xml.Linq.XElement e, object instance, List<System.Reflection.PropertyInfo> stored)
        {
            foreach (var pe in e.Elements("property"))
            {
                var p = stored.Find(s => s.Name == (string)pe.Attribute("name"));
                if (p != null) p.SetValue(instance, TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString(pe.Value), null);
            }
        }

        private static bool IsSimple(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Color) || t == typeof(Size) || t == typeof(Point); }
    }
}

namespace DevExpress.Accessibility
{
    public class BaseAccessible { }
    public class BaseEditAccessible : BaseAccessible { }
    public class TextEditAccessible : BaseEditAccessible { }
    public class ButtonEditAccessible : TextEditAccessible { }
    public class PopupEditAccessible : ButtonEditAccessible { }
}
