/*
 * Provides a button editor whose value is a set of color ranges, shown as a horizontal gradient
 * instead of text. Setting EditValue checks the entry count and stores the same object in the
 * control, in the repository item's NewColorRanges and in the painter. Clicking the ellipsis
 * button copies the ranges into IPEColorRangesEditForm; on OK the copy's entries are written back
 * into the existing value object, and IsModified and EditValueChanged are set and raised by hand.
 * IPEColorRangeHelper renders the gradient bitmaps, and CustomCursors loads cursors from byte
 * resources through a temporary file, one cursor per property on first access.
 */
using DevExpress.Accessibility;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Types;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Color range editor, based on the XtraEditors.ButtonEdit.
    /// </summary>
    public class IPEColorRangeEdit : ButtonEdit, ISkinAdaption, IToolTipController, IToolTipConfig
    {
        /// <summary>
        /// The EditValue setter rejects a non-null color range holding fewer entries than this.
        /// </summary>
        internal const int MinColorEntries = 2;

        /// <summary>
        /// Registers the editor with the DevExpress registry before the first instance exists; the
        /// repository item's static constructor does the same, so touching either type first
        /// triggers it.
        /// </summary>
        static IPEColorRangeEdit()
        {
            IPERepositoryItemColorRangeEdit.RegisterColorRangeEdit();
        }

        /// <summary>
        /// Kept here so the getter returns a value even when no tool tip controller has been
        /// assigned.
        /// </summary>
        private ToolTipDelay toolTipPopupSpeed = ToolTipDelay.Normal;

        /// <summary>
        /// Constructor.
        /// </summary>
        public IPEColorRangeEdit()
        {
            // The text box is hidden because the painter paints a gradient over the mask box area
            // and suppresses text drawing.
            Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            // Routed to Properties, where -1 means automatic digit count.
            MaxDisplayDigits = -1;
            // Takes the read-only text color from the default look-and-feel skin at construction
            // time.
            AdaptToSkin(CommonSkins.GetSkin(UserLookAndFeel.Default));
        }

        /// <summary>
        /// Sets the current skin to use.
        /// </summary>
        public void AdaptToSkin(Skin currentSkin)
        {
            // Only the read-only foreground color follows the skin; GrayText is mapped through the
            // skin's color translation.
            Properties.AppearanceReadOnly.ForeColor = currentSkin.TranslateColor(SystemColors.GrayText);
        }

        /// <summary>
        /// The ToolTipDelay setter casts ToolTipController to IPEToolTipController, so any
        /// controller assigned to this control must be of that type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            ToolTipController = controller;
        }

        /// <summary>
        ///  Gets or sets how fast the tool tip for the color range preview appears upon mouse hovering over the control.
        /// </summary>
        [DefaultValue(ToolTipDelay.Normal)]
        [Browsable(false)]
        public ToolTipDelay ToolTipDelay
        {
            get { return this.toolTipPopupSpeed; }
            // Stores the delay and forwards it to the controller only when one is already set.
            set
            {
                this.toolTipPopupSpeed = value;
                // update tool tip component if available
                if (ToolTipController != null)
                {
                    ((IPEToolTipController)ToolTipController).ToolTipDelay = value;
                }
            }
        }

        #region Overrides, Wrappers -> Remoting

        /// <summary>
        /// Returns the registered name so DevExpress pairs this control with
        /// IPERepositoryItemColorRangeEdit and its painter.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string EditorTypeName
        {
            get { return IPERepositoryItemColorRangeEdit.ColorRangeEditName; }
        }

        /// <summary>
        /// Typed view of base.Properties; null if the repository item is of another type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new IPERepositoryItemColorRangeEdit Properties
        {
            get { return base.Properties as IPERepositoryItemColorRangeEdit; }
        }

        public override object EditValue
        {
            get { return base.EditValue; }
            // Any value that is not IColorRanges, for example a string, is stored as null. A range
            // with one entry throws. The value object itself, not a copy, goes to base.EditValue
            // and NewColorRanges, which is what lets the button handler later refill it in place.
            set
            {
                var colorRanges = value as IColorRanges;
                if (colorRanges != null && colorRanges.Count < MinColorEntries)
                {
                    throw new ArgumentException("INTERNAL ERROR: A color range must contain at least two colors.");
                }
                
                base.EditValue = colorRanges;
                Properties.NewColorRanges = colorRanges;
                Properties.UpdateColorRange();
            }
        }

        /// <summary>
        /// Delegates to the repository item, which throws above 9 and maps any negative value to
        /// -1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(-1)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets the maximum number of decimal digits displayed for the color range limits. Allowed value are -1 up to 9, where -1 means automatic.")]
        public int MaxDisplayDigits
        {
            get { return Properties.MaxDisplayDigits; }
            set { Properties.MaxDisplayDigits = value; }
        }

        #endregion
    }

    /// <summary>
    /// Repository item of the <see cref="IPEColorRangeEdit"/>.
    /// </summary>
    [UserRepositoryItem("RegisterColorRangeEdit")]
    public class IPERepositoryItemColorRangeEdit : RepositoryItemButtonEdit
    {
        /// <summary>
        /// Holds the same object as the control's EditValue after the setter runs; the ellipsis
        /// handler does nothing while this is null, and Assign resets it.
        /// </summary>
        internal IColorRanges NewColorRanges;

        /// <summary>
        /// Key under which the editor is registered and by which EditorTypeName matches control and
        /// repository item.
        /// </summary>
        public const string ColorRangeEditName = "IPEColorRangeEdit";

        static IPERepositoryItemColorRangeEdit()
        {
            RegisterColorRangeEdit();
        }

        /// <summary>
        /// -1 means automatic; non-negative values up to 9 are explicit digit counts.
        /// </summary>
        private int maxDisplayDigits = -1;

        /// <summary>
        /// Constructor.
        /// </summary>
        public IPERepositoryItemColorRangeEdit()
        {
            // Creates the single ellipsis button before the handler is attached; the handler
            // ignores every other button kind.
            SetupButton();
            ButtonClick += RepositoryItemColorRangeEditButtonClick;
        }

        public override string EditorTypeName
        {
            get { return ColorRangeEditName; }
        }

        #region RegisterColorRangeEdit

        /// <summary>
        /// Adds one EditorClassInfo that binds the name to the control type, this repository type,
        /// ButtonEditViewInfo, a new painter instance and PopupEditAccessible, with no toolbox
        /// image.
        /// </summary>
        public static void RegisterColorRangeEdit()
        {
            Image img = null;
            EditorRegistrationInfo.Default.Editors.Add(
               new EditorClassInfo(ColorRangeEditName, 
                                   typeof(IPEColorRangeEdit),
                                   typeof(IPERepositoryItemColorRangeEdit), 
                                   typeof(ButtonEditViewInfo),
                                   new IPERepositoryItemColorRangeEditPainter(), true,
                                   img, typeof(PopupEditAccessible)));
        }
        
        #endregion

        #region Overrides, Wrappers -> Remoting

        /// <summary>
        /// Wrapped in BeginUpdate/EndUpdate, and the finally block ends the update even on the
        /// early return or an exception. NewColorRanges is cleared and not copied from the source,
        /// so the target has no ranges until its control's EditValue is set. When the source is of
        /// this type the button is rebuilt, leaving exactly one ellipsis button, and the digit
        /// count is copied.
        /// </summary>
        public override void Assign(RepositoryItem item)
        {
            BeginUpdate();
            try
            {
                NewColorRanges = null;
                base.Assign(item);
                var src = item as IPERepositoryItemColorRangeEdit;
                if (src == null)
                    return;
                SetupButton();
                MaxDisplayDigits = src.MaxDisplayDigits;
            }
            finally
            {
                EndUpdate();
            }
        }

        #endregion

        #region ReadOnly & Enabled

        /// <summary>
        /// This is a StandardItem which is defined also readonly and disabled.
        /// </summary>
        public override bool ReadOnly
        {
            get { return base.ReadOnly; }
            set 
            { 
                // The base value is set first so EnDisableButton reads the new state.
                base.ReadOnly = value;
                EnDisableButton();
            }
        }

        public override bool Enabled
        {
            get { return base.Enabled; }
            set 
            { 
                // The base value is set first so EnDisableButton reads the new state.
                base.Enabled = value; 
                EnDisableButton();
            }
        }

        /// <summary>
        /// Only the first button is touched. It is enabled only when the item is enabled and not
        /// read-only; for example ReadOnly true with Enabled true disables it.
        /// </summary>
        private void EnDisableButton()
        {
            if (Buttons != null && Buttons.Count > 0)
                Buttons[0].Enabled = !ReadOnly && Enabled;

        }
        #endregion
        
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        [DefaultValue(-1)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Gets or sets the maximum number of decimal digits displayed for the color range limits. Allowed value are -1 up to 9, where -1 means automatic.")]
        public int MaxDisplayDigits
        {
            get { return maxDisplayDigits; }
            set
            {
                // Values above 9 throw; below zero, e.g. -5, become -1; 0 to 9 are kept as given.
                if (value > 9)
                {
                    throw new ArgumentOutOfRangeException();
                }
                maxDisplayDigits = value >= 0 ? value : -1;
            }
        }

        /// <summary>
        /// Opens the dialog only for the ellipsis button, an IPEColorRangeEdit sender, a non-null
        /// NewColorRanges and a writable editor.
        /// </summary>
        private void RepositoryItemColorRangeEditButtonClick(object sender, ButtonPressedEventArgs e)
        {
            if (e.Button.Kind != ButtonPredefines.Ellipsis)
            {
                return;
            }
            var edit = sender as IPEColorRangeEdit;
            if (edit == null)
            {
                return;
            }

            var item = edit.Properties;
            if (item.NewColorRanges == null)
            {
                return;
            }
            if (edit.Properties.ReadOnly)
            {
                return;
            }
            // Bound for range starts passed to the dialog: a start below -infinityAbs is replaced
            // by -infinityAbs, one above infinityAbs by infinityAbs, and the rest are copied
            // unchanged.
            var infinityAbs = 8.988465674311579E+307;
            // The dialog edits this copy, so cancelling leaves the editor's value untouched.
            var colorRanges = new ColorRanges{InterpolationMode = item.NewColorRanges.InterpolationMode};
            foreach (var colorRange in item.NewColorRanges)
            {
                if (colorRange.RangeStart < -infinityAbs)
                {
                    colorRanges.Add(-infinityAbs, colorRange.Color); 
                    continue;
                }
                if (colorRange.RangeStart > infinityAbs)
                {
                    colorRanges.Add(infinityAbs, colorRange.Color);
                    continue;
                }

                colorRanges.Add(colorRange.RangeStart, colorRange.Color);
            }

            // The dialog gets the default skin, the item's digit setting and, when the editor sits
            // on a Form, that form's icon.
            var value = new IPEColorRangesEditForm {ColorRanges = colorRanges};
            value.AdaptToSkin(CommonSkins.GetSkin(UserLookAndFeel.Default));
            value.MaxDisplayDigits = item.MaxDisplayDigits;
            var form = edit.TopLevelControl as Form;
            if (form != null)
            {
                value.Icon = form.Icon;
            }

            // Any result other than OK discards the dialog's changes.
            if (value.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The current EditValue object is refilled in place: interpolation mode first, then
            // all entries cleared and re-added from the dialog. Because the EditValue setter is
            // not called, IsModified and EditValueChanged are set and raised here directly.
            var number = edit.EditValue as IColorRanges;
            number.InterpolationMode = value.ColorRanges.InterpolationMode;
            number.Clear();
            foreach (var colorRange in value.ColorRanges)
            {
                number.Add(colorRange.RangeStart, colorRange.Color);
            }
            edit.IsModified = true;
            RaiseEditValueChanged(new EventArgs());
        }
 
        /// <summary>
        /// Removes all buttons and adds one ellipsis button whose enabled state follows the current
        /// ReadOnly and Enabled values.
        /// </summary>
        private void SetupButton()
        {
            Buttons.Clear();
            var value = new EditorButton(ButtonPredefines.Ellipsis)
            {
                Enabled = !ReadOnly && Enabled
            };
            Buttons.Add(value);
        }

        /// <summary>
        /// Passes NewColorRanges to the painter only when Painter is this item's painter type;
        /// otherwise nothing happens.
        /// </summary>
        internal void UpdateColorRange()
        {
            var painter = Painter as IPERepositoryItemColorRangeEditPainter;
            if (painter == null)
            {
                return;
            }
            painter.UpdateColorRange(NewColorRanges);
        }
    }

    /// <summary>
    /// Paints the editor's mask box area as a color gradient and draws no text.
    /// </summary>
    public class IPERepositoryItemColorRangeEditPainter : ButtonEditPainter
    {
        /// <summary>
        /// Set through UpdateColorRange; the drawing below takes its ranges from the view's
        /// EditValue.
        /// </summary>
        private IColorRanges colorRange;

        /// <summary>
        /// The base content is drawn first so the gradient is painted on top of it.
        /// </summary>
        protected override void DrawContent(ControlGraphicsInfoArgs info)
        {
            base.DrawContent(info);
            DrawColorRange(info);
        }

        /// <summary>
        /// Left empty so no text is drawn over the gradient.
        /// </summary>
        protected override void DrawText(ControlGraphicsInfoArgs info)
        {
        } //do not draw as id isEdit

        /// <summary>
        /// The mask box is first filled with the background color, then the gradient from
        /// view.EditValue is drawn into the same rectangle. A view that is not ButtonEditViewInfo
        /// draws nothing extra.
        /// </summary>
        private void DrawColorRange(ControlGraphicsInfoArgs info)
        {
            var view = info.ViewInfo as ButtonEditViewInfo;
            if (view == null)
            {
                return;
            }
            var brush = new SolidBrush(info.ViewInfo.PaintAppearance.BackColor);
            info.Cache.Paint.FillRectangle(info.Graphics, brush, view.MaskBoxRect);
            brush.Dispose();
            IPEColorRangeHelper.DrawGradient(info.Cache.Paint, info.Graphics, view.EditValue as IColorRanges, view.MaskBoxRect);
        }

        /// <summary>
        /// Stores the reference only; nothing is redrawn here.
        /// </summary>
        internal void UpdateColorRange(IColorRanges range)
        {
            colorRange = range;
        }
    }

    /// <summary>
    /// Builds gradient bitmaps from color ranges, with optional solid end bands for values outside
    /// the range.
    /// </summary>
    public static class IPEColorRangeHelper
    {
        /// <summary>
        /// Returns null for an empty rectangle, a white bitmap for null or no entries, and a solid
        /// bitmap for one entry. Otherwise it paints a band of the first color on the left and of
        /// the last color on the right, and one vertical line per pixel column in between, each
        /// colored by GetColorForValue at evenly spaced values from MinValue upward.
        /// </summary>
        public static Bitmap CreateGradientBitmap(IColorRanges selectedColorRange, Rectangle rect, int valueOutOfRangeSize)
        {
            if (rect.Width < 1 || rect.Height < 1)
            {
                return null;
            }

            var gradientBitmap = new Bitmap(rect.Width, rect.Height);
            var graphicsImageContainer = Graphics.FromImage(gradientBitmap);
            Brush recBrush;

            if (selectedColorRange == null || selectedColorRange.Count < 1)
            {
                recBrush = new SolidBrush((Color.White));
                graphicsImageContainer.FillRectangle(recBrush, 0, 0, gradientBitmap.Width, gradientBitmap.Height);
                recBrush.Dispose();
                graphicsImageContainer.Dispose();
                return gradientBitmap;
            }
         if (selectedColorRange.Count == 1)
            {
                recBrush = new SolidBrush(selectedColorRange[0].Color);
                graphicsImageContainer.FillRectangle(recBrush, 0, 0, gradientBitmap.Width, gradientBitmap.Height);
                recBrush.Dispose();
                graphicsImageContainer.Dispose();
            return gradientBitmap;
         }
 
            // The band is capped at a tenth of the width. Example: width 30 and size 4 gives 40 >
            // 30, so the band becomes 3; a width of 5 gives 0 and no bands.
            if ((valueOutOfRangeSize * 10) > rect.Width)
            {
                valueOutOfRangeSize = rect.Width / 10;
            }
            if (valueOutOfRangeSize > 0)
            {
                recBrush = new SolidBrush(selectedColorRange[0].Color);
                graphicsImageContainer.FillRectangle(recBrush, 0, 0, valueOutOfRangeSize, gradientBitmap.Height);
                recBrush.Dispose();
            }
            // Step per column over the width left between the bands. Example: width 30, band 3,
            // MinValue 0, MaxValue 48 gives 48 / 24 = 2, so columns sample 0, 2, ..., 46. Since 2
            // * (width / 10) is below the width, the divisor stays positive for any width of at
            // least 1.
            var xDelta = (selectedColorRange.MaxValue - selectedColorRange.MinValue) /
                (gradientBitmap.Width - (2 * valueOutOfRangeSize));

            for (var x = 0; x < gradientBitmap.Width - (2 * valueOutOfRangeSize); x++)
            {
                var pen = new Pen(selectedColorRange.GetColorForValue(selectedColorRange.MinValue + (xDelta * x)));
                graphicsImageContainer.DrawLine(pen, new Point(x + valueOutOfRangeSize, 0), new Point(x + valueOutOfRangeSize, gradientBitmap.Height));
                pen.Dispose();
            }

            if (valueOutOfRangeSize > 0)
            {
                recBrush = new SolidBrush(selectedColorRange[selectedColorRange.Count - 1].Color);
                graphicsImageContainer.FillRectangle(recBrush, gradientBitmap.Width - valueOutOfRangeSize, 0, valueOutOfRangeSize, gradientBitmap.Height);
                recBrush.Dispose();
            }
            graphicsImageContainer.Dispose();
            return gradientBitmap;
        }

        /// <summary>
        /// Same scheme along the height: forward runs from MinValue at the top to MaxValue at the
        /// bottom, otherwise from MaxValue down. The top and bottom band colors swap accordingly,
        /// and the band is capped at a tenth of the height.
        /// </summary>
        public static Bitmap CreateGradientBitmapVertical(IColorRanges selectedColorRange, Rectangle rect, int valueOutOfRangeSize, bool forward)
        {
            if (rect.Width < 1 || rect.Height < 1)
            {
                return null;
            }

            var gradientBitmap = new Bitmap(rect.Width, rect.Height);
            var graphicsImageContainer = Graphics.FromImage(gradientBitmap);
            Brush recBrush;
            
            if (selectedColorRange == null || selectedColorRange.Count < 1)
            {
                recBrush = new SolidBrush((Color.White));
                graphicsImageContainer.FillRectangle(recBrush, 0, 0, gradientBitmap.Width, gradientBitmap.Height);
                return gradientBitmap;
            }
            if (selectedColorRange.Count == 1)
            {
                recBrush = new SolidBrush(selectedColorRange[0].Color);
                graphicsImageContainer.FillRectangle(recBrush, 0, 0, gradientBitmap.Width, gradientBitmap.Height);
                return gradientBitmap;
            }
            if ((valueOutOfRangeSize * 10) > rect.Height)
            {
                valueOutOfRangeSize = rect.Height / 10;
            }

            if (valueOutOfRangeSize > 0)
            {
                // The top band takes the first entry's color when forward, the last one's
                // otherwise.
                var index = forward ? 0 : selectedColorRange.Count - 1;
                recBrush = new SolidBrush(selectedColorRange[index].Color);
                graphicsImageContainer.FillRectangle(recBrush, 0, 0, gradientBitmap.Width, valueOutOfRangeSize);
            }
            var yDelta = (selectedColorRange.MaxValue - selectedColorRange.MinValue) /
                (gradientBitmap.Height - (2 * valueOutOfRangeSize));

            for (var y = 0; y < gradientBitmap.Height - (2 * valueOutOfRangeSize); y++)
            {
                // When not forward, row 0 samples MaxValue and each later row steps down by
                // yDelta.
                var rangeValue = forward ? selectedColorRange.MinValue + (yDelta * y) : selectedColorRange.MaxValue - (yDelta * y);
                var pen = new Pen(selectedColorRange.GetColorForValue(rangeValue));
                graphicsImageContainer.DrawLine(pen, new Point(0, y + valueOutOfRangeSize), new Point(gradientBitmap.Width, y + valueOutOfRangeSize));
            }

            if (valueOutOfRangeSize > 0)
            {
                // The bottom band mirrors the top: the last color when forward, the first
                // otherwise.
                var index = forward ? selectedColorRange.Count - 1 : 0;
                recBrush = new SolidBrush(selectedColorRange[index].Color);
                graphicsImageContainer.FillRectangle(recBrush, 0, gradientBitmap.Height - valueOutOfRangeSize, gradientBitmap.Width, valueOutOfRangeSize);
            }
            return gradientBitmap;
        }

        /// <summary>
        /// Rejects the same empty rectangles as CreateGradientBitmap, so the bitmap below is never
        /// null. The bitmap is built at the target size with a 4-pixel end band, drawn without
        /// scaling and disposed afterwards.
        /// </summary>
        internal static void DrawGradient(XPaint painter, Graphics graphics, IColorRanges colorRange, Rectangle destRect)
        {
            if (destRect.Width < 1 || destRect.Height < 1)
            {
                return;
            }
            
            var srcBitmap = CreateGradientBitmap(colorRange, destRect, 4);
            var source = new Rectangle(Point.Empty, srcBitmap.Size);
            painter.DrawImage(graphics, srcBitmap, destRect, source, true);
            srcBitmap.Dispose();
        }
    }

    /// <summary>
    /// Cursors loaded from embedded resources.
    /// </summary>
    public class CustomCursors
    {
        [DllImport("user32.dll")]
        private static extern IntPtr LoadCursorFromFile(String str);

        /// <summary>
        /// Each cursor field stays null until its property is first read, after which the loaded
        /// cursor is reused.
        /// </summary>
        private static Cursor cursorMoveHover;
        private static Cursor cursorMoveDrag;
        private static Cursor cursorStretchHover;
        private static Cursor cursorStretchDrag;
        private static Cursor cursorVerticalStretchHover;
        private static Cursor cursorHorizontalStretchHover;

        /// <summary>
        /// Used by LoadCursor to load a cursor from the temporary file at a requested size of 24 by
        /// 24.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr LoadImage(IntPtr hinst, string lpszName, uint uType, int cxDesired, int cyDesired, uint fuLoad);
        /// <summary>
        /// Each cursor property loads its resource bytes through LoadCursor on the first read and
        /// returns the cached cursor afterwards.
        /// </summary>
        public static Cursor MoveHover
        {
            get
            {
                if (cursorMoveHover == null)
                    cursorMoveHover = LoadCursor(ResourcePublic.MoveHover);
                return cursorMoveHover;
            }
        }

        /// <summary>
        /// Loaded from ResourcePublic.MoveDrag on the first read.
        /// </summary>
        public static Cursor MoveDrag
        {
            get
            {
                if (cursorMoveDrag == null)
                    cursorMoveDrag = LoadCursor(ResourcePublic.MoveDrag);
                return cursorMoveDrag;
            }
        }

        /// <summary>
        /// Loaded from ResourcePublic.StretchHover on the first read.
        /// </summary>
        public static Cursor StretchHover
        {
            get
            {
                if (cursorStretchHover == null)
                    cursorStretchHover = LoadCursor(ResourcePublic.StretchHover);
                return cursorStretchHover;
            }
        }

        /// <summary>
        /// Loaded from ResourcePublic.StretchDrag on the first read.
        /// </summary>
        public static Cursor StretchDrag
        {
            get
            {
                if (cursorStretchDrag == null)
                    cursorStretchDrag = LoadCursor(ResourcePublic.StretchDrag);
                return cursorStretchDrag;
            }
        }

        /// <summary>
        /// Loaded from ResourcePublic.VerticalStretchHover on the first read.
        /// </summary>
        public static Cursor VerticalStretchHover
        {
            get
            {
                if (cursorVerticalStretchHover == null)
                    cursorVerticalStretchHover = LoadCursor(ResourcePublic.VerticalStretchHover);
                return cursorVerticalStretchHover;
            }
        }

        /// <summary>
        /// Loaded from ResourcePublic.HorizontalStretchHover on the first read.
        /// </summary>
        public static Cursor HorizontalStretchHover
        {
            get
            {
                if (cursorHorizontalStretchHover == null)
                    cursorHorizontalStretchHover = LoadCursor(ResourcePublic.HorizontalStretchHover);
                return cursorHorizontalStretchHover;
            }
        }

        /// <summary>
        /// Loads the cursor from the given resource content.
        /// </summary>
        /// <param name="resource">Content of the cursor file.</param>
        /// <returns>A Cursor.</returns>
        /// <seealso cref="Cursor"/>
        private static Cursor LoadCursor(byte[] resource)
        {
            // Create the temp file.
            var file = System.IO.Path.GetTempFileName();

            // Write the content of the resource to the temp file.
            System.IO.File.WriteAllBytes(file, resource);
            // Load the cursor from the temp file.
            var cursor = new Cursor(CustomCursors.LoadImage(IntPtr.Zero, file, 1, 24, 24, 16));

            // Delete the temp file.
            System.IO.File.Delete(file);

            // Return the cursor.
            return cursor;
        }
    }
}
