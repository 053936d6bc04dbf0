/*
 * Edits a verbal table that maps integer sensor values to display texts, next to a read-only view
 * of the channel's two-point scaling. The grid is bound to verbalTableBindingSource, which holds
 * one VTabRangeEntry per integer value, each covering [SensorMin, SensorMin + 1). Init or the
 * VerbalTable setter expands stored ranges into these rows; grid handlers validate each edit,
 * reject duplicate or out-of-range values and keep the rows sorted; the VerbalTable getter exports
 * the rows again. The scaling side keeps its state in scaling2Point: SetSensorRange,
 * SetPhysicalUnit, ChangePhysicalUnit, the ScalingFactor and ScalingOffset setters and the
 * physical min/max edit boxes change it, and then UpdateScaling2PointSensorInformation copies it
 * to every label. Code that rewrites the binding source sets updatingDataSource so the grid
 * handlers stand aside, and isLoaded holds back display refreshes until OnLoad has run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Dialogs.Properties;
using DevExpress.XtraEditors.Controls;
using CALVETIX.Acquisition.Model;
using DevExpress.XtraGrid.Views.Base;
using CALVETIX.Shared.Base;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid;
using System.Globalization;
using static CALVETIX.Visual.Dialogs.ScalingSettings;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Panel managing a verbal table and used in the ChannelSettingsDialog.
    /// </summary>
    public partial class VerbalTableIntPanel : DevExpress.XtraEditors.XtraUserControl, ISkinAdaption, IToolTipController
    {
        /// <summary>
        /// Settings object handed to Init. Init reads its VerbalTable, DefaultText, ScalingFactor
        /// and ScalingOffset and nothing here writes back to it, so callers read results through
        /// VerbalTable, DefaultText and the scaling accessors instead.
        /// </summary>
        private ScalingChannelSettings dataSource = null;
        /// <summary>
        /// Holds the two-point scaling state (device range, physical range, factor, offset) that
        /// every label and edit box on the right side is refreshed from. The field is readonly, so
        /// all changes go through its members rather than by replacing the object.
        /// </summary>
        private readonly Scaling2Point scaling2Point = new Scaling2Point(0, 0);
        /// <summary>
        /// True while this class itself clears, refills or prunes the binding source. The grid's
        /// ValidatingEditor, BeforeLeaveRow and FocusedRowChanged handlers return early while it is
        /// set, so programmatic rewrites don't trigger per-row validation or a nested re-sort.
        /// Every writer resets it in a finally block.
        /// </summary>
        private bool updatingDataSource = false;
        /// <summary>
        /// Stays false until OnLoad runs. The ScalingFactor and ScalingOffset setters only refresh
        /// the display once it is true.
        /// </summary>
        private bool isLoaded = false;
        /// <summary>
        /// Label for the upper sensor range limit; InitializeComponent creates it, configures it
        /// and adds it to the layout.
        /// </summary>
        private IPEValueUnitLabel sensorRangeMax;
        /// <summary>
        /// Physical dimension used to parse and check the physical min/max edit boxes; it stays
        /// NONE until SetPhysicalUnit is called.
        /// </summary>
        private PhysicalDimensionTypes unitType = PhysicalDimensionTypes.NONE;
        /// <summary>
        /// Unit in which physical values are displayed and into which typed values are converted.
        /// It stays empty until SetPhysicalUnit, and ChangePhysicalUnit does nothing while it is
        /// empty.
        /// </summary>
        private string requestedUnit = string.Empty;

        /// <summary>
        /// Initializes a new instance of the VerbalTableIntPanel class.
        /// </summary>
        public VerbalTableIntPanel()
        {
            // Must run first, because every statement below touches controls that it creates.
            InitializeComponent();

            // Lets the grid's new-item row at the bottom append fresh VTabRangeEntry objects to
            // the binding source.
            verbalTableBindingSource.AllowNew = true;
            // Binds the grid to the same binding source that the designer assigns, so the grid
            // shows exactly the rows this class adds, removes and reorders.
            ipeGridVerbalTable.DataSource = verbalTableBindingSource;

            // Only the factor and offset boxes get this styling; both are read-only displays
            // filled by UpdateScaling2PointSensorInformation and are skipped by tab navigation.
            SetTextEditProperties(sensorFaktor);
            SetTextEditProperties(sensorOffset);
        }

        /// <summary>
        /// Styles a read-only result box: a warning icon for validation errors, no border, and text
        /// colors from SystemColors until AdaptToSkin replaces them with skin-translated colors.
        /// </summary>
        private void SetTextEditProperties(IPETextEdit edit)
        {
            edit.ErrorIcon = Resources.MessageWarning16;
            SetTextEditSkinColors(edit, SystemColors.ControlText, SystemColors.GrayText);
            edit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.UserControl.Load" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Calls the base first, then marks the panel as loaded, so that later ScalingFactor
            // and ScalingOffset assignments refresh the labels immediately.
            base.OnLoad(e);
            isLoaded = true;

            // The 2048 bound only keeps the measurement from wrapping. The two sample strings give
            // the width of a long signed exponent number and of a wide unit text in the panel's
            // font.
            Size maxSize = new Size(2048, 2048);
            Size maxDigits = TextRenderer.MeasureText("-1.23456e-78", Appearance.Font, maxSize, TextFormatFlags.Default);
            Size unit = TextRenderer.MeasureText("MMMMMMMM", Appearance.Font, maxSize, TextFormatFlags.Default);
            // The cast yields a painter only when the default look and feel paints headers with a
            // skin; otherwise it gives null and fixed margins are used below.
            DevExpress.Utils.Drawing.SkinHeaderObjectPainter painter = DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as DevExpress.Utils.Drawing.SkinHeaderObjectPainter;
            // Takes the horizontal content margin of the skin's header element, using the touch
            // variant in touch UI mode. Without a skin painter it falls back to 20 pixels in touch
            // mode and 10 otherwise.
            int contentMargin = painter != null
                ? DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True
                    ? painter.Element.ActualInfo.TouchContentMargins.Width
                    : painter.Element.ActualInfo.ContentMargins.Width
                : DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 20 : 10;
            // Example: a number 70 px wide, a margin of 10, a unit 60 px wide and the 2 px gap
            // give 142 px.
            int defaultWidth = maxDigits.Width + contentMargin + unit.Width + 2 /* GAP */;
            // Only the lower sensor range label is pinned to this width. Its minimum keeps the
            // current height, and a maximum height of 0 leaves the height unbounded, so the
            // label's layout column can neither shrink below nor grow past the measured width.
            sensorRangeMin.MinimumSize = new Size(defaultWidth, sensorRangeMin.MinimumSize.Height);
            sensorRangeMin.MaximumSize = new Size(defaultWidth, 0);
        }

        /// <summary>
        /// Initializes the panel to display the given verbal table.
        /// </summary>
        /// <param name="source">The source to display.</param>
        /// <param name="sensorMin">Sensor range min.</param>
        /// <param name="sensorMax">Sensor range max.</param>
        internal void Init(ScalingChannelSettings source, double sensorMin, double sensorMax)
        {
            // The source is kept before the refill. BeginDataUpdate lets the grid refresh once at
            // the end, and the flag keeps the grid handlers from validating or sorting rows while
            // they are added.
            dataSource = source;
            ipeGridViewVerbalTable.BeginDataUpdate();
            this.updatingDataSource = true;
            try
            {
                // Clearing first means a repeated Init replaces the rows instead of appending to
                // them.
                verbalTableBindingSource.Clear();
                // Stored ranges are expanded to one row per integer value; ConvertVTabRangeToVTab
                // shows the rules.
                IEnumerable<VTabRangeEntry> vTable = ConvertVTabRangeToVTab(dataSource.VerbalTable);
                foreach (VTabRangeEntry entry in vTable)
                    verbalTableBindingSource.Add(entry);

                // A null DefaultText means no default text, which gives an unchecked box and an
                // empty edit. Any non-null string, even an empty one, checks the box.
                ipeCheckEditUseDefaultText.Checked = dataSource.DefaultText != null;
                ipeTextEditDefaultText.Text = dataSource.DefaultText ?? string.Empty;
            }
            finally
            {
                // Reset in finally, so an exception during conversion leaves neither grid updates
                // suspended nor the handlers silenced.
                this.updatingDataSource = false;
                ipeGridViewVerbalTable.EndDataUpdate();
            }

            // Scaling is set after the table, using the source's factor and offset with the given
            // sensor range; InitScaling refreshes the labels whether or not the panel has loaded
            // yet.
            InitScaling(sensorMin, sensorMax, dataSource.ScalingFactor, dataSource.ScalingOffset);
        }

        /// <summary>
        /// Expands ranges into unit-wide rows. Example: (2, 5, "A") on an empty list gives rows 2,
        /// 3 and 4. A following (4.4, 6, "B") rounds to 4, which lies inside the last row's end of
        /// 5, so only row 5 "B" is added. The parts of an entry that overlap earlier rows are
        /// dropped, and an entry lying wholly below the last end adds nothing.
        /// </summary>
        private IEnumerable<VTabRangeEntry> ConvertVTabRangeToVTab(IEnumerable<IVTabRangeEntry> vTabRange)
        {
            List<VTabRangeEntry> list = new List<VTabRangeEntry>();
            // Null input gives an empty list, so Init and the VerbalTable setter then simply clear
            // the grid.
            if (vTabRange == null)
                return list;

            foreach (IVTabRangeEntry entry in vTabRange)
            {
                // The lower bound is rounded half away from zero, so 2.5 becomes 3 and -2.5
                // becomes -3.
                double sensorMin = Math.Round(entry.SensorMin, MidpointRounding.AwayFromZero);
                // The row at the rounded start is only added when the list is empty or the start
                // is at or past the end of the last row; the check is against the last row only,
                // not against all earlier ones.
                if (list.Count < 1 || list[list.Count - 1].SensorMax <= sensorMin)
                {
                    VTabRangeEntry newEntry = new VTabRangeEntry(sensorMin, sensorMin + 1, entry.DisplayText);
                    list.Add(newEntry);
                }
                // Filling continues from the end of the last row, whether that row was just added
                // or came from an earlier entry.
                sensorMin = list[list.Count - 1].SensorMax;
                // The upper bound is not rounded and acts as an exclusive limit. With SensorMax
                // 4.5 after a row at 2, rows 3 and 4 are added (4.5 - 4 > 0) and 5 is not. An
                // entry with SensorMin equal to SensorMax still yields its one starting row.
                while (entry.SensorMax - sensorMin > 0)
                {
                    VTabRangeEntry newEntry = new VTabRangeEntry(sensorMin, sensorMin + 1, entry.DisplayText);
                    list.Add(newEntry);
                    sensorMin = sensorMin + 1;
                }
            }

            return list;
        }

        /// <summary>
        /// Derives the physical ends as sensor * factor + offset. Example: sensor range 0..10 with
        /// factor 2 and offset 1 gives a physical range of 1..21.
        /// </summary>
        private void InitScaling(double sensorMin, double sensorMax, double factor, double offset)
        {
            // Goes through the properties, so after load the labels refresh at once; before load
            // only scaling2Point changes.
            ScalingFactor = factor;
            ScalingOffset = offset;
            double physMin = sensorMin * factor + offset;
            double physMax = sensorMax * factor + offset;

            // Hands both calibration points to scaling2Point, which then holds the device range
            // and the physical range together.
            scaling2Point.InitScaling(sensorMin, sensorMax, physMin, physMax);

            // Refreshes unconditionally, because the property setters above skip the refresh while
            // isLoaded is false.
            UpdateScaling2PointSensorInformation();
        }

        /// <summary>
        /// Adapts the appearance of the control to the new skin.
        /// </summary>
        /// <param name="currentSkin">The new current skin.</param>
        public virtual void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
        {
            // The background follows the skin's translated control color.
            BackColor = currentSkin.TranslateColor(SystemColors.Control);
            // Only direct children are visited, which here is the layout control that
            // InitializeComponent adds. GetInterface looks the interface up by its simple name.
            foreach (Control control in Controls)
            {
                if (control.GetType().GetInterface("ISkinAdaption") != null)
                    ((ISkinAdaption)control).AdaptToSkin(currentSkin);
            }
            // The read-only factor and offset boxes were first colored with raw SystemColors; here
            // the skin-translated values replace them.
            Color currentTextColor = currentSkin.TranslateColor(SystemColors.ControlText);
            Color currentTextColorDisabled = currentSkin.TranslateColor(SystemColors.GrayText);

            SetTextEditSkinColors(sensorFaktor, currentTextColor, currentTextColorDisabled);
            SetTextEditSkinColors(sensorOffset, currentTextColor, currentTextColorDisabled);
        }

        /// <summary>
        /// Read-only boxes get the normal text color so they don't look disabled, and disabled ones
        /// get the gray text color. The UseForeColor flags are what make these appearance colors
        /// take effect.
        /// </summary>
        private void SetTextEditSkinColors(IPETextEdit edit, System.Drawing.Color enabledTextColor, System.Drawing.Color disabledTextColor)
        {
            edit.Properties.AppearanceReadOnly.ForeColor = enabledTextColor;
            edit.Properties.AppearanceDisabled.ForeColor = disabledTextColor;
            edit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            edit.Properties.AppearanceDisabled.Options.UseForeColor = true;
        }

        /// <summary>
        /// Initializes the specified controllers tool tip.
        /// </summary>
        /// <param name="controller">The controller.</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            // Same pattern as AdaptToSkin: the controller is passed on to direct children that
            // implement the interface, found by name.
            foreach (Control control in Controls)
            {
                if (control.GetType().GetInterface("IToolTipController") != null)
                    ((IToolTipController)control).InitToolTipController(controller);
            }
        }

        /// <summary>
        /// Gets/sets the current scalingFactor.
        /// </summary>
        [Browsable(false)]
        public double ScalingFactor
        {
            // The factor lives only in scaling2Point; the panel keeps no copy of its own.
            get { return scaling2Point.Faktor; }
            set
            {
                scaling2Point.Faktor = value;
                // Before load only the stored value changes. Init ends with an unconditional
                // refresh through InitScaling, so the labels still show the value.
                if (!isLoaded)
                    return;

                UpdateScaling2PointSensorInformation();
            }
        }

        /// <summary>
        /// Gets/sets the current scalingOffset.
        /// </summary>
        [Browsable(false)]
        public double ScalingOffset
        {
            // The offset likewise lives only in scaling2Point.
            get { return scaling2Point.Offset; }
            set
            {
                scaling2Point.Offset = value;
                // Same load gate as the factor setter.
                if (!isLoaded)
                    return;

                UpdateScaling2PointSensorInformation();
            }
        }

        /// <summary>
        /// Gets/sets the verbal table.
        /// </summary>
        [Browsable(false)]
        public IVTabRangeEntry[] VerbalTable
        {
            get
            {
                // Exports each row as [SensorMin, SensorMin + 1) whatever SensorMax it holds, in
                // the grid's current order and with one entry per row. Rows 2, 3 and 4 all saying
                // "A" come back as three separate entries, not merged into one.
                List<IVTabRangeEntry> vTable = new List<IVTabRangeEntry>();

                foreach (IVTabRangeEntry entry in verbalTableBindingSource)
                    vTable.Add(new VTabRangeEntry(entry.SensorMin, entry.SensorMin + 1, entry.DisplayText));

                return vTable.ToArray();
            }
            set
            {
                // Same refill as Init, but it leaves the default text and the scaling untouched.
                ipeGridViewVerbalTable.BeginDataUpdate();
                this.updatingDataSource = true;
                try
                {
                    // Clearing first makes the setter replace the table rather than extend it.
                    verbalTableBindingSource.Clear();
                    IEnumerable<VTabRangeEntry> vTable = ConvertVTabRangeToVTab(value);
                    foreach (VTabRangeEntry entry in vTable)
                        verbalTableBindingSource.Add(entry);
                }
                finally
                {
                    // Reset in finally so a failing conversion doesn't leave the grid handlers
                    // disabled.
                    this.updatingDataSource = false;
                    ipeGridViewVerbalTable.EndDataUpdate();
                }
            }
        }

        /// <summary>
        /// Gets/sets the default text.
        /// </summary>
        public string DefaultText
        {
            get 
            {
                // Unchecked gives null even when the box still holds text; checked with an empty
                // box gives an empty string, not null.
                return ipeCheckEditUseDefaultText.Checked ? ipeTextEditDefaultText.Text : null;
            }
            set
            {
                // Null unchecks the box but leaves the earlier text in it; the CheckedChanged
                // handler then only disables the edit.
                ipeCheckEditUseDefaultText.Checked = (value != null);
                if (ipeCheckEditUseDefaultText.Checked)
                    ipeTextEditDefaultText.Text = value;
            }
        }

        #region Not supported

        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new System.ComponentModel.IContainer Container { get { return base.Container; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override System.ComponentModel.ISite Site { get { return base.Site; } set { base.Site = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new string AccessibleDefaultActionDescription { get { return base.AccessibleDefaultActionDescription; } set { base.AccessibleDefaultActionDescription = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new string AccessibleDescription { get { return base.AccessibleDescription; } set { base.AccessibleDescription = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new string AccessibleName { get { return base.AccessibleName; } set { base.AccessibleName = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new AccessibleRole AccessibleRole { get { return base.AccessibleRole; } set { base.AccessibleRole = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override bool AllowDrop { get { return base.AllowDrop; } set { base.AllowDrop = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override System.Drawing.Point AutoScrollOffset { get { return base.AutoScrollOffset; } set { base.AutoScrollOffset = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override System.Drawing.Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override System.Drawing.Image BackgroundImage { get { return base.BackgroundImage; } set { base.BackgroundImage = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override System.Windows.Forms.ImageLayout BackgroundImageLayout { get { return base.BackgroundImageLayout; } set { base.BackgroundImageLayout = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override System.Windows.Forms.BindingContext BindingContext { get { return base.BindingContext; } set { base.BindingContext = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool CanFocus { get { return base.CanFocus; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool CanSelect { get { return base.CanSelect; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool Capture { get { return base.Capture; } set { base.Capture = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool CausesValidation { get { return base.CausesValidation; } set { base.CausesValidation = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new System.Drawing.Rectangle ClientRectangle { get { return base.ClientRectangle; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new System.Drawing.Size ClientSize { get { return base.ClientSize; } set { base.ClientSize = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new string CompanyName { get { return base.CompanyName; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool ContainsFocus { get { return base.ContainsFocus; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override ContextMenu ContextMenu { get { return base.ContextMenu; } set { base.ContextMenu = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override ContextMenuStrip ContextMenuStrip { get { return base.ContextMenuStrip; } set { base.ContextMenuStrip = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new System.Windows.Forms.Control.ControlCollection Controls { get { return base.Controls; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool Created { get { return base.Created; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override Cursor Cursor { get { return base.Cursor; } set { base.Cursor = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new System.Windows.Forms.ControlBindingsCollection DataBindings { get { return base.DataBindings; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override System.Drawing.Rectangle DisplayRectangle { get { return base.DisplayRectangle; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool Disposing { get { return base.Disposing; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override System.Drawing.Font Font { get { return base.Font; } set { base.Font = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override System.Drawing.Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new IntPtr Handle { get { return base.Handle; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool HasChildren { get { return base.HasChildren; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new System.Windows.Forms.ImeMode ImeMode { get { return base.ImeMode; } set { base.ImeMode = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool IsAccessible { get { return base.IsAccessible; } set { base.IsAccessible = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool IsDisposed { get { return base.IsDisposed; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool IsHandleCreated { get { return base.IsHandleCreated; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool IsMirrored { get { return base.IsMirrored; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine { get { return base.LayoutEngine; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new string Name { get { return base.Name; } set { base.Name = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new System.Windows.Forms.Padding Padding { get { return base.Padding; } set { base.Padding = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new System.Drawing.Size PreferredSize { get { return base.PreferredSize; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new string ProductName { get { return base.ProductName; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new string ProductVersion { get { return base.ProductVersion; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool RecreatingHandle { get { return base.RecreatingHandle; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new System.Drawing.Region Region { get { return base.Region; } set { base.Region = value;} }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override System.Windows.Forms.RightToLeft RightToLeft { get { return base.RightToLeft; } set { base.RightToLeft = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new object Tag { get { return base.Tag; } set { base.Tag = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new Control TopLevelControl { get { return base.TopLevelControl; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new bool UseWaitCursor { get { return base.UseWaitCursor; } set { base.UseWaitCursor = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        public new bool Visible { get { return base.Visible; } set { base.Visible = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new AutoSizeMode AutoSizeMode { get { return base.AutoSizeMode; } set { base.AutoSizeMode = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override AutoValidate AutoValidate { get { return base.AutoValidate; } set { base.AutoValidate = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new BorderStyle BorderStyle { get { return base.BorderStyle; } set { base.BorderStyle = value; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public new DevExpress.Utils.AppearanceObject Appearance { get { return base.Appearance; } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)] 
        [ExcludeFromCodeCoverage]
        public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel { get { return base.LookAndFeel; } }

        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BackColorChanged { add { throw new Exception("The ScalingSettings does not support the BackColorChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the BackColorChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageChanged { add { throw new Exception("The ScalingSettings does not support the BackgroundImageChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the BackgroundImageChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageLayoutChanged { add { throw new Exception("The ScalingSettings does not support the BackgroundImageLayoutChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the BackgroundImageLayoutChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BindingContextChanged { add { throw new Exception("The ScalingSettings does not support the BindingContextChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the BindingContextChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler CausesValidationChanged { add { throw new Exception("The ScalingSettings does not support the CausesValidationChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the CausesValidationChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event UICuesEventHandler ChangeUICues { add { throw new Exception("The ScalingSettings does not support the ChangeUICues Event."); } remove { throw new Exception("The ScalingSettings does not support the ChangeUICues Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Click { add { throw new Exception("The ScalingSettings does not support the Click Event."); } remove { throw new Exception("The ScalingSettings does not support the Click Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ClientSizeChanged { add { throw new Exception("The ScalingSettings does not support the ClientSizeChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the ClientSizeChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuChanged { add { throw new Exception("The ScalingSettings does not support the ContextMenuChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the ContextMenuChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuStripChanged { add { throw new Exception("The ScalingSettings does not support the ContextMenuStripChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the ContextMenuStripChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlAdded { add { throw new Exception("The ScalingSettings does not support the ControlAdded Event."); } remove { throw new Exception("The ScalingSettings does not support the ControlAdded Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlRemoved { add { throw new Exception("The ScalingSettings does not support the ControlRemoved Event."); } remove { throw new Exception("The ScalingSettings does not support the ControlRemoved Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler CursorChanged { add { throw new Exception("The ScalingSettings does not support the CursorChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the CursorChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler DockChanged { add { throw new Exception("The ScalingSettings does not support the DockChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the DockChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler DoubleClick { add { throw new Exception("The ScalingSettings does not support the DoubleClick Event."); } remove { throw new Exception("The ScalingSettings does not support the DoubleClick Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event DragEventHandler DragDrop { add { throw new Exception("The ScalingSettings does not support the DragDrop Event."); } remove { throw new Exception("The ScalingSettings does not support the DragDrop Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event DragEventHandler DragEnter { add { throw new Exception("The ScalingSettings does not support the DragEnter Event."); } remove { throw new Exception("The ScalingSettings does not support the DragEnter Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler DragLeave { add { throw new Exception("The ScalingSettings does not support the DragLeave Event."); } remove { throw new Exception("The ScalingSettings does not support the DragLeave Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event DragEventHandler DragOver { add { throw new Exception("The ScalingSettings does not support the DragOver Event."); } remove { throw new Exception("The ScalingSettings does not support the DragOver Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler EnabledChanged { add { throw new Exception("The ScalingSettings does not support the EnabledChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the EnabledChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Enter { add { throw new Exception("The ScalingSettings does not support the Enter Event."); } remove { throw new Exception("The ScalingSettings does not support the Enter Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler FontChanged { add { throw new Exception("The ScalingSettings does not support the FontChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the FontChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ForeColorChanged { add { throw new Exception("The ScalingSettings does not support the ForeColorChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the ForeColorChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event GiveFeedbackEventHandler GiveFeedback { add { throw new Exception("The ScalingSettings does not support the GiveFeedback Event."); } remove { throw new Exception("The ScalingSettings does not support the GiveFeedback Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler GotFocus { add { throw new Exception("The ScalingSettings does not support the GotFocus Event."); } remove { throw new Exception("The ScalingSettings does not support the GotFocus Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler HandleCreated { add { throw new Exception("The ScalingSettings does not support the HandleCreated Event."); } remove { throw new Exception("The ScalingSettings does not support the HandleCreated Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler HandleDestroyed { add { throw new Exception("The ScalingSettings does not support the HandleDestroyed Event."); } remove { throw new Exception("The ScalingSettings does not support the HandleDestroyed Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event HelpEventHandler HelpRequested { add { throw new Exception("The ScalingSettings does not support the HelpRequested Event."); } remove { throw new Exception("The ScalingSettings does not support the HelpRequested Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ImeModeChanged { add { throw new Exception("The ScalingSettings does not support the ImeModeChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the ImeModeChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event InvalidateEventHandler Invalidated { add { throw new Exception("The ScalingSettings does not support the Invalidated Event."); } remove { throw new Exception("The ScalingSettings does not support the Invalidated Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyDown { add { throw new Exception("The ScalingSettings does not support the KeyDown Event."); } remove { throw new Exception("The ScalingSettings does not support the KeyDown Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event KeyPressEventHandler KeyPress { add { throw new Exception("The ScalingSettings does not support the KeyPress Event."); } remove { throw new Exception("The ScalingSettings does not support the KeyPress Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyUp { add { throw new Exception("The ScalingSettings does not support the KeyUp Event."); } remove { throw new Exception("The ScalingSettings does not support the KeyUp Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event LayoutEventHandler Layout { add { throw new Exception("The ScalingSettings does not support the Layout Event."); } remove { throw new Exception("The ScalingSettings does not support the Layout Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Leave { add { throw new Exception("The ScalingSettings does not support the Leave Event."); } remove { throw new Exception("The ScalingSettings does not support the Leave Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler LocationChanged { add { throw new Exception("The ScalingSettings does not support the LocationChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the LocationChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler LostFocus { add { throw new Exception("The ScalingSettings does not support the LostFocus Event."); } remove { throw new Exception("The ScalingSettings does not support the LostFocus Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MarginChanged { add { throw new Exception("The ScalingSettings does not support the MarginChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the MarginChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseCaptureChanged { add { throw new Exception("The ScalingSettings does not support the MouseCaptureChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the MouseCaptureChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseClick { add { throw new Exception("The ScalingSettings does not support the MouseClick Event."); } remove { throw new Exception("The ScalingSettings does not support the MouseClick Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDoubleClick { add { throw new Exception("The ScalingSettings does not support the MouseDoubleClick Event."); } remove { throw new Exception("The ScalingSettings does not support the MouseDoubleClick Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDown { add { throw new Exception("The ScalingSettings does not support the MouseDown Event."); } remove { throw new Exception("The ScalingSettings does not support the MouseDown Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseEnter { add { throw new Exception("The ScalingSettings does not support the MouseEnter Event."); } remove { throw new Exception("The ScalingSettings does not support the MouseEnter Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseHover { add { throw new Exception("The ScalingSettings does not support the MouseHover Event."); } remove { throw new Exception("The ScalingSettings does not support the MouseHover Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseLeave { add { throw new Exception("The ScalingSettings does not support the MouseLeave Event."); } remove { throw new Exception("The ScalingSettings does not support the MouseLeave Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseMove { add { throw new Exception("The ScalingSettings does not support the MouseMove Event."); } remove { throw new Exception("The ScalingSettings does not support the MouseMove Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseUp { add { throw new Exception("The ScalingSettings does not support the MouseUp Event."); } remove { throw new Exception("The ScalingSettings does not support the MouseUp Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseWheel { add { throw new Exception("The ScalingSettings does not support the MouseWheel Event."); } remove { throw new Exception("The ScalingSettings does not support the MouseWheel Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Move { add { throw new Exception("The ScalingSettings does not support the Move Event."); } remove { throw new Exception("The ScalingSettings does not support the Move Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler PaddingChanged { add { throw new Exception("The ScalingSettings does not support the PaddingChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the PaddingChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event PaintEventHandler Paint { add { throw new Exception("The ScalingSettings does not support the Paint Event."); } remove { throw new Exception("The ScalingSettings does not support the Paint Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ParentChanged { add { throw new Exception("The ScalingSettings does not support the ParentChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the ParentChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event PreviewKeyDownEventHandler PreviewKeyDown { add { throw new Exception("The ScalingSettings does not support the PreviewKeyDown Event."); } remove { throw new Exception("The ScalingSettings does not support the PreviewKeyDown Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp { add { throw new Exception("The ScalingSettings does not support the QueryAccessibilityHelp Event."); } remove { throw new Exception("The ScalingSettings does not support the QueryAccessibilityHelp Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event QueryContinueDragEventHandler QueryContinueDrag { add { throw new Exception("The ScalingSettings does not support the QueryContinueDrag Event."); } remove { throw new Exception("The ScalingSettings does not support the QueryContinueDrag Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler RegionChanged { add { throw new Exception("The ScalingSettings does not support the RegionChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the RegionChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Resize { add { throw new Exception("The ScalingSettings does not support the Resize Event."); } remove { throw new Exception("The ScalingSettings does not support the Resize Event."); } }
        /// <summary>
        /// Adding or removing a handler for RightToLeftChanged throws a plain Exception at run
        /// time, like every hidden event in this region, so any subscription fails where it is
        /// attached.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler RightToLeftChanged { add { throw new Exception("The ScalingSettings does not support the RightToLeftChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the RightToLeftChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler StyleChanged { add { throw new Exception("The ScalingSettings does not support the StyleChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the StyleChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler SystemColorsChanged { add { throw new Exception("The ScalingSettings does not support the SystemColorsChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the SystemColorsChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler TabIndexChanged { add { throw new Exception("The ScalingSettings does not support the TabIndexChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the TabIndexChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler TabStopChanged { add { throw new Exception("The ScalingSettings does not support the TabStopChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the TabStopChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler TextChanged { add { throw new Exception("The ScalingSettings does not support the TextChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the TextChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Validated { add { throw new Exception("The ScalingSettings does not support the Validated Event."); } remove { throw new Exception("The ScalingSettings does not support the Validated Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event ScrollEventHandler Scroll { add { throw new Exception("The ScalingSettings does not support the Scroll Event."); } remove { throw new Exception("The ScalingSettings does not support the Scroll Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler AutoSizeChanged { add { throw new Exception("The ScalingSettings does not support the AutoSizeChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the AutoSizeChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler AutoValidateChanged { add { throw new Exception("The ScalingSettings does not support the AutoValidateChanged Event."); } remove { throw new Exception("The ScalingSettings does not support the AutoValidateChanged Event."); } }
        /// <summary>
        /// Not supported.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Load { add { throw new Exception("The ScalingSettings does not support the Load Event."); } remove { throw new Exception("The ScalingSettings does not support the Load Event."); } }

        #endregion

        /// <summary>
        /// Occurs when [verbal table properties changed].
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public event EventHandler VerbalTablePropertiesChanged;

        /// <summary>
        /// Sets the physical unit.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="unit">The unit.</param>
        public void SetPhysicalUnit(PhysicalDimensionTypes type, string unit)
        {
            // The unit is stored before the refresh, because UpdateScaling2PointSensorInformation
            // formats the physical labels and edit boxes in requestedUnit.
            requestedUnit = unit;
            unitType = type;
            // Both physical labels always share one dimension and one unit.
            sensorPhysMin.PhysicalDimension = sensorPhysMax.PhysicalDimension = unitType;
            sensorPhysMin.Unit = sensorPhysMax.Unit = unit;
            UpdateScaling2PointSensorInformation();
        }

        /// <summary>
        /// Sets the sensor range.
        /// </summary>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        /// <param name="unit">The unit.</param>
        public void SetSensorRange(double min, double max, string unit)
        {
            // The old limits are read before the labels are overwritten; they decide below whether
            // rows must be pruned.
            double oldMin = SensorRangeMinValue;
            double oldMax = SensorRangeMaxValue;

            // The new limits go into the labels together with the given unit.
            sensorRangeMin.SetValueWithUnit(new ValueWithUnit(min, unit));
            sensorRangeMax.SetValueWithUnit(new ValueWithUnit(max, unit));

            // Rows are pruned only when the range narrows on at least one side; widening the range
            // keeps every row.
            if (min > oldMin || max < oldMax)
            {
                ipeGridViewVerbalTable.BeginDataUpdate();
                this.updatingDataSource = true;
                try
                {
                    // Walks backwards, so RemoveAt never shifts an index that has not been visited
                    // yet.
                    for (int i = verbalTableBindingSource.Count; i > 0; i--)
                    {
                        double sensorMin = ((IVTabRangeEntry)verbalTableBindingSource[i - 1]).SensorMin;
                        // Example: with min 2 and max 5, the rows 0 to 7 lose 0 and 1 (since 1 + 1
                        // <= 2) and 6 and 7 (since they are > 5). Rows 2 to 5 stay, and 5 stays
                        // because the upper test is strict.
                        double sensorMax = sensorMin + 1; // Isn't sensor max but is used to define the range of the entry

                        if (sensorMin > max)
                            verbalTableBindingSource.RemoveAt(i - 1);
                        else if (sensorMax <= min)
                            verbalTableBindingSource.RemoveAt(i - 1);
                    }
                }
                finally
                {
                    // Reset in finally so the grid resumes updates even if a removal throws.
                    this.updatingDataSource = false;
                    ipeGridViewVerbalTable.EndDataUpdate();
                }
            }

            // scaling2Point gets the new device range after the pruning, and the refresh then
            // shows it together with the resulting physical values.
            scaling2Point.SetDeviceMinMax(min, max);
            UpdateScaling2PointSensorInformation();
        }

        private double SensorRangeMinValue
        {
            get
            {
                // Reads the label's number by passing it through ValueWithUnit in the label's own
                // unit.
                ValueWithUnit vu = new ValueWithUnit(1, sensorRangeMin.Unit) { Value = sensorRangeMin.Value };
                return vu.ValueAs(sensorRangeMin.Unit);
            }
            set
            {
                // Writes by building a ValueWithUnit in the label's unit and storing its Value.
                ValueWithUnit vu = new ValueWithUnit(value, sensorRangeMin.Unit);
                sensorRangeMin.Value = vu.Value;
            }
        }

        private double SensorRangeMaxValue
        {
            get
            {
                // Same round trip for the upper limit label.
                ValueWithUnit vu = new ValueWithUnit(1, sensorRangeMax.Unit) { Value = sensorRangeMax.Value };
                return vu.ValueAs(sensorRangeMax.Unit);
            }
            set
            {
                // Same write path for the upper limit label.
                ValueWithUnit vu = new ValueWithUnit(value, sensorRangeMax.Unit);
                sensorRangeMax.Value = vu.Value;
            }
        }

        /// <summary>
        /// Copies the whole of scaling2Point into the display. Every change to scaling, unit or
        /// sensor range calls this method, so the labels and boxes never hold state of their own.
        /// </summary>
        private void UpdateScaling2PointSensorInformation()
        {
            // Writes the device range back through the helper properties, so the range labels
            // follow scaling2Point even after SetDeviceMinMax.
            SensorRangeMinValue = scaling2Point.DeviceMin;
            SensorRangeMaxValue = scaling2Point.DeviceMax;
            // Physical ends are stored in requestedUnit.
            sensorPhysMin.Value = new ValueWithUnit(scaling2Point.PhysMin, requestedUnit).Value;
            sensorPhysMax.Value = new ValueWithUnit(scaling2Point.PhysMax, requestedUnit).Value;
            // G4 keeps four significant digits, so 1234.567 shows as "1235" and 0.000123456 as
            // "0.0001235". NaN shows as an empty box.
            sensorFaktor.Text = double.IsNaN(ScalingFactor) ? string.Empty : ScalingFactor.ToString("G4");
            // Marking the box modified and validating it re-runs validation on the programmatic
            // text, so the error icon matches the new value.
            sensorFaktor.IsModified = true;
            sensorFaktor.DoValidate();
            sensorOffset.Text = double.IsNaN(ScalingOffset) ? string.Empty : ScalingOffset.ToString("G4");
            sensorOffset.IsModified = true;
            sensorOffset.DoValidate();
            // Setting these texts raises EditValueChanged. The handlers write a parsed value back
            // into scaling2Point only when it differs from the stored one by more than 1e-7
            // relative.
            OutputPhysMinSimple.Text = DisplayValueString(scaling2Point.PhysMin);
            OutputPhysMaxSimple.Text = DisplayValueString(scaling2Point.PhysMax);
        }

        /// <summary>
        /// Both helpers format in requestedUnit through DisplayValueWithUnit, which comes in from
        /// the static ScalingSettings import.
        /// </summary>
        private string Value2DisplayString(ValueWithUnit val)
        {
            return DisplayValueWithUnit(val, requestedUnit);
        }

        private string DisplayValueString(double val)
        {
            return DisplayValueWithUnit(val, requestedUnit);
        }

        /// <summary>
        /// Parses typed text in the current dimension. When the text carries no unit, it is parsed
        /// again with requestedUnit appended, so "5" with requestedUnit "mV" is read as "5 mV" and
        /// unitSet reports that the unit was added.
        /// </summary>
        private ValueWithUnit GetValueWithUnit(string text, out bool unitSet)
        {
            unitSet = false;
            ValueWithUnit vu = new ValueWithUnit(text, unitType);
            if (vu.UnitString == string.Empty)
            {
                vu = new ValueWithUnit(text + " " + requestedUnit, unitType);
                unitSet = true;
            }
            return vu;
        }

        /// <summary>
        /// Returns the parsed value converted to the given unit. Empty text or a dimension that
        /// cannot be converted gives NaN. Undefined and NONE count as compatible with each
        /// other.
        /// </summary>
        private double TextToUnitValue(string text, PhysicalDimensionTypes inUnitType, string unit)
        {
            // Empty or null text gives NaN, which the callers treat as "no change".
            if (string.IsNullOrEmpty(text))
                return double.NaN;
            bool unitSet;
            ValueWithUnit vuPhysMin = GetValueWithUnit(text, out unitSet);
            // The parsed dimension must match the expected one; Undefined and NONE are let through
            // against each other. All callers pass the unitType field, so both halves of the test
            // refer to the same dimension.
            if (vuPhysMin.UnitType != inUnitType &&
                !(vuPhysMin.UnitType == PhysicalDimensionTypes.Undefined && unitType == PhysicalDimensionTypes.NONE) &&
                !(vuPhysMin.UnitType == PhysicalDimensionTypes.NONE && unitType == PhysicalDimensionTypes.Undefined))
                return double.NaN;
            // Converts into the requested display unit.
            return vuPhysMin.ValueAs(unit);
        }

        private void OutputPhysMinSimple_EditValueChanged(object sender, EventArgs e)
        {
            // Parse failures are swallowed here; the Validating handler for the same box reports
            // them to the user.
            try
            {
                // Typed text is converted into requestedUnit before it is compared with the stored
                // value.
                double physMin = TextToUnitValue(OutputPhysMinSimple.Text, unitType, requestedUnit);
                double delta = scaling2Point.PhysMin - physMin;
                // Relative comparison. With a stored 10, typing 10.0000005 gives a ratio of 5e-8
                // and is ignored, while 10.01 gives about 1e-3 and is applied. Both zero gives
                // compV 0 and nothing happens. NaN from empty or incompatible text makes Math.Max
                // return NaN, and NaN > 0 is false, so the stored value stays.
                double compV = Math.Max(Math.Abs(scaling2Point.PhysMin), Math.Abs(physMin));
                if (compV > 0 && Math.Abs(delta / compV) > 0.0000001d)
                {
                    // The new value goes into scaling2Point, and the refresh then updates factor,
                    // offset and labels from it.
                    scaling2Point.PhysMin = physMin;
                    UpdateScaling2PointSensorInformation();
                    // Raised only after a real change has been stored and displayed, so
                    // subscribers read consistent values.
                    if (VerbalTablePropertiesChanged != null)
                        VerbalTablePropertiesChanged(this, new EventArgs());
                }
            }
            catch { }
        }

        /// <summary>
        /// Empty text passes, and incompatible dimensions or parse errors cancel validation with an
        /// error text, which keeps focus in the box.
        /// </summary>
        private void OutputPhysMinSimple_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(OutputPhysMinSimple.Text))
                    return;
                bool unitSet;
                ValueWithUnit vuPhysMin = GetValueWithUnit(OutputPhysMinSimple.Text, out unitSet);
                // Same dimension rule as TextToUnitValue, with Undefined and NONE let through
                // against each other.
                if (vuPhysMin.UnitType != unitType &&
                    !(vuPhysMin.UnitType == PhysicalDimensionTypes.Undefined && unitType == PhysicalDimensionTypes.NONE) &&
                    !(vuPhysMin.UnitType == PhysicalDimensionTypes.NONE && unitType == PhysicalDimensionTypes.Undefined))
                {
                    OutputPhysMinSimple.ErrorText = Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                    e.Cancel = true;
                    return;
                }
                // When the unit was added implicitly, the text is rewritten as the formatted value
                // with its unit; that raises EditValueChanged again with the same value.
                if (unitSet)
                {
                    OutputPhysMinSimple.Text = Value2DisplayString(vuPhysMin);
                }
            }
            catch (Exception ex)
            {
                // Parse errors from ValueWithUnit show their own message and cancel validation.
                OutputPhysMinSimple.ErrorText = ex.Message;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Mirror of the minimum handler for the upper physical end, with the same 1e-7 relative
        /// threshold and the same NaN behavior.
        /// </summary>
        private void OutputPhysMaxSimple_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                double physMax = TextToUnitValue(OutputPhysMaxSimple.Text, unitType, requestedUnit);
                double delta = scaling2Point.PhysMax - physMax;
                double compV = Math.Max(Math.Abs(scaling2Point.PhysMax), Math.Abs(physMax));
                if (compV > 0 && Math.Abs(delta / compV) > 0.0000001d)
                {
                    scaling2Point.PhysMax = physMax;
                    UpdateScaling2PointSensorInformation();
                    if (VerbalTablePropertiesChanged != null)
                        VerbalTablePropertiesChanged(this, new EventArgs());
                }
            }
            catch { }
        }

        /// <summary>
        /// Mirror of the minimum validation for the upper physical end.
        /// </summary>
        private void OutputPhysMaxSimple_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(OutputPhysMaxSimple.Text))
                    return;
                bool unitSet;
                ValueWithUnit vuPhysMax = GetValueWithUnit(OutputPhysMaxSimple.Text, out unitSet);
                if (vuPhysMax.UnitType != unitType &&
                    !(vuPhysMax.UnitType == PhysicalDimensionTypes.Undefined && unitType == PhysicalDimensionTypes.NONE) &&
                    !(vuPhysMax.UnitType == PhysicalDimensionTypes.NONE && unitType == PhysicalDimensionTypes.Undefined))
                {
                    OutputPhysMaxSimple.ErrorText = Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                    e.Cancel = true;
                    return;
                }
                if (unitSet)
                {
                    OutputPhysMaxSimple.Text = Value2DisplayString(vuPhysMax);
                }
            }
            catch (Exception ex)
            {
                OutputPhysMaxSimple.ErrorText = ex.Message;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Checks the focused row only. The active editor must validate, the lower limit must be
        /// finite and must not equal any other row's value; on success the rows are re-sorted.
        /// Returns false with errorText set otherwise.
        /// </summary>
        private bool ValidateVTableEntries(out string errorText)
        {
            int focusedRowHandle = ipeGridViewVerbalTable.FocusedRowHandle;
            int lineIndex = ipeGridViewVerbalTable.GetDataSourceRowIndex(focusedRowHandle);

            // No data row is focused (for example on the new-item row), so there is nothing to
            // check.
            if (lineIndex < 0)
            {
                errorText = string.Empty;
                return true;
            }

            // A pending cell edit is validated first, so an invalid text is reported before the
            // stored row is examined.
            if (ipeGridViewVerbalTable.ActiveEditor != null)
            {
                if (!ipeGridViewVerbalTable.ActiveEditor.DoValidate())
                {
                    errorText = ipeGridViewVerbalTable.ActiveEditor.ErrorText;
                    return false;
                }
            }

            VTabRangeEntry changedEntry = (VTabRangeEntry)verbalTableBindingSource[lineIndex];

            // NaN or infinity in the lower limit moves focus to that column and reports that a
            // number is expected.
            if (double.IsNaN(changedEntry.SensorMin) || double.IsInfinity(changedEntry.SensorMin))
            {
                ipeGridViewVerbalTable.FocusedColumn = ipeGridColumnRangeLowerLimit;
                errorText = SetErrorText(Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED);
                return false;
            }

            for (int i = 0; i < verbalTableBindingSource.Count; i++)
            {
                if (i == lineIndex)
                    continue;
                VTabRangeEntry entry = (VTabRangeEntry)verbalTableBindingSource[i];
                // Midpoint test: the changed row's value plus 0.5 falling strictly inside another
                // row's range counts as a duplicate. Changed 3 against row [3,4): 3.5 lies in
                // (3,4), which is rejected. Against [2,3): 3.5 < 3 fails, which is accepted.
                if ((changedEntry.SensorMin + 0.5 > entry.SensorMin) &&
                    (changedEntry.SensorMin + 0.5 < entry.SensorMax))
                {
                    ipeGridViewVerbalTable.FocusedColumn = ipeGridColumnRangeLowerLimit;
                    errorText = SetErrorText(Resources.ERROR_TEXT_VALUE_IS_NOT_ALLOWED_TO_BE_DEFINED_TWICE);
                    return false;
                }
            }

            errorText = string.Empty;
            // The sort happens only once the focused row has proven unique, because
            // SortRangeEntries keys rows by their lower limit.
            SortRangeEntries(focusedRowHandle);
            return true;
        }

        /// <summary>
        /// Opens an editor in the focused cell, which the callers have just set to the lower-limit
        /// column, so the error shows on that cell. It returns the text for the caller's out
        /// parameter.
        /// </summary>
        private string SetErrorText(string errorText)
        {
            ipeGridViewVerbalTable.ShowEditor();
            if (ipeGridViewVerbalTable.ActiveEditor != null)
                ipeGridViewVerbalTable.ActiveEditor.ErrorText = errorText;

            return errorText;
        }

        #region event handlers

        private void ipeGridViewVerbalTable_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // Programmatic rewrites of the binding source are not validated.
            if (this.updatingDataSource)
                return;

            // The repository item name of the active editor tells which column is being edited;
            // without an editor it is empty and neither branch below applies.
            string editor = ipeGridViewVerbalTable.ActiveEditor != null
                ? ipeGridViewVerbalTable.ActiveEditor.Properties.Name
                : string.Empty;

            if (!string.IsNullOrEmpty(editor))
            {
                // The editor's own validation runs first; its error text is handed on to the grid.
                if (!ipeGridViewVerbalTable.ActiveEditor.DoValidate())
                {
                    e.ErrorText = ipeGridViewVerbalTable.ActiveEditor.ErrorText;
                    e.Valid = false;
                    return;
                }
            }

            int focusedRowHandle = ipeGridViewVerbalTable.FocusedRowHandle;
            int lineIndex = ipeGridViewVerbalTable.GetDataSourceRowIndex(focusedRowHandle);

            // No data-source row yet, so there is nothing to write the value into.
            if (lineIndex < 0)
                return;

            VTabRangeEntry changedEntry = (VTabRangeEntry)verbalTableBindingSource[lineIndex];

            if (editor.Equals(repositoryItemTextEditText.Name))
            {
                // Text cell: the value is stored on the row object directly; a non-string value
                // becomes null.
                changedEntry.DisplayText = e.Value as string;
            }
            else if (editor.Equals(repositoryItemTextEditValue.Name))
            {
                double idxMin;
                // Value cell: the input must parse as an integer, see GetDoubleEditValue.
                e.Valid = GetDoubleEditValue(e.Value, out idxMin);
                e.ErrorText = e.Valid ? string.Empty : Resources.ERROR_TEXT_NUMERIC_INTEGER_VALUE_EXPECTED;

                if (!e.Valid)
                    return;

                // The limits are inclusive. With a sensor range of 0 to 10, 11 is rejected and 10
                // is accepted, which gives a row [10,11).
                if (idxMin < SensorRangeMinValue)
                {
                    e.Valid = false;
                    e.ErrorText = string.Format(Resources.ERROR_TEXT_VALUE_BELOW_SENSOR_MIN, SensorRangeMinValue);
                }
                else if (idxMin > SensorRangeMaxValue)
                {
                    e.Valid = false;
                    e.ErrorText = string.Format(Resources.ERROR_TEXT_VALUE_ABOVE_SENSOR_MAX, SensorRangeMaxValue);
                }
                else
                {
                    // The row always spans exactly one unit starting at the entered value.
                    changedEntry.SensorMin = idxMin;
                    changedEntry.SensorMax = idxMin + 1;
                }
            }
        }

        /// <summary>
        /// Parses with NumberStyles.Integer in the current culture, so "-2" and " 7 " parse while
        /// "3.5" or "1e3" fail. A null value counts as valid and gives 0.
        /// </summary>
        private bool GetDoubleEditValue(Object value, out double editValue)
        {
            editValue = 0;
            bool valid = true;
            if (value != null)
                valid = double.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.CurrentCulture, out editValue);

            // Rejects non-finite results, whatever path produced them.
            if (double.IsNaN(editValue) || double.IsInfinity(editValue))
                valid = false;

            return valid;
        }

        private void ipeGridViewVerbalTable_DeleteSelection(object sender, EventArgs e)
        {
            // Row handles come from the grid's selection, which may include the new-item row.
            int selCount = ipeGridViewVerbalTable.GetSelectedRows().Length;
            if (selCount > 0)
            {
                // A selection made only of the new-item row is ignored when that row has no
                // data-source index, so there is nothing to delete.
                if (selCount == 1 &&
                    ipeGridViewVerbalTable.GetSelectedRows()[0] == ColumnView.NewItemRowHandle)
                {
                    int lineIndex = ipeGridViewVerbalTable.GetDataSourceRowIndex(ColumnView.NewItemRowHandle);
                    if (lineIndex < 0)
                        return;
                }

                ipeGridViewVerbalTable.BeginDataUpdate();
                this.updatingDataSource = true;
                try
                {
                    // Runs from the last selected handle to the first; each handle is mapped to
                    // its data-source index right before removal, while the flag keeps the grid
                    // handlers out of the way.
                    for (int i = selCount - 1; i >= 0; i--)
                    {
                        int rowHandle = ipeGridViewVerbalTable.GetSelectedRows()[i];
                        int lineIndex = ipeGridViewVerbalTable.GetDataSourceRowIndex(rowHandle);

                        verbalTableBindingSource.RemoveAt(lineIndex);
                    }
                }
                finally
                {
                    // Reset in finally so a failed removal doesn't leave grid updates suspended.
                    this.updatingDataSource = false;
                    ipeGridViewVerbalTable.EndDataUpdate();
                }
            }
        }

        private void ipeGridViewVerbalTable_PopupMenuShowing(object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e)
        {
            // Only a right-click on a data row's indicator area, not on a cell, gets the menu; the
            // new-item row has a negative handle and is excluded.
            if (e.HitInfo.InRow && !e.HitInfo.InRowCell && e.HitInfo.RowHandle >= 0)
            {
                DXMenuItem item = new DXMenuItem()
                {
                    Caption = Resources.CONTEXT_MENU_ENTRY_DELETE_ROW,
                    Image = Resources.Delete16
                };
                // The menu item reuses the delete handler, so it removes every selected row, not
                // just the clicked one.
                item.Click += new EventHandler(ipeGridViewVerbalTable_DeleteSelection);
                e.Menu.Items.Add(item);
            }
        }

        private void ipeGridViewVerbalTable_BeforeLeaveRow(object sender, DevExpress.XtraGrid.Views.Base.RowAllowEventArgs e)
        {
            // Programmatic rewrites move rows freely, so leaving a row is not checked during them.
            if (this.updatingDataSource)
                return;

            try
            {
                // The pending cell edit must commit before the row is checked; a HideException
                // from the editor also blocks leaving.
                if (!ipeGridViewVerbalTable.ValidateEditor())
                {
                    e.Allow = false;
                    return;
                }
            }
            catch (DevExpress.Utils.HideException)
            {
                e.Allow = false;
                return;
            }

            string errorText;
            // The user may leave the row only when its lower limit is finite and unique; success
            // also re-sorts the rows.
            e.Allow = ValidateVTableEntries(out errorText);
        }

        private void ipeGridViewVerbalTable_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // A negative previous handle (the new-item row or no focus before) means no committed
            // row was left, so there is nothing to sort.
            if (e.PrevFocusedRowHandle < 0)
                return;

            if (this.updatingDataSource)
                return;

            // Sorting keeps the focus on the newly focused row handle.
            SortRangeEntries(e.FocusedRowHandle);
        }

        /// <summary>
        /// Normalizes every row to one unit and reorders the binding source by lower limit, and
        /// only rebuilds it when the order actually changes. SortedList.Add throws
        /// ArgumentException on a duplicate key, so lower limits must be distinct when this runs;
        /// ValidateVTableEntries checks the focused row against all others before calling it.
        /// </summary>
        private void SortRangeEntries(int handle)
        {
            bool recreationNecessary = false;
            SortedList<double, VTabRangeEntry> newSortOrder = new SortedList<double, VTabRangeEntry>();
            foreach (Object value in verbalTableBindingSource)
            {
                VTabRangeEntry entry = (VTabRangeEntry)value;
                // Every row's upper limit is reset to SensorMin + 1, so any stored SensorMax is
                // replaced by the one-unit range.
                entry.SensorMax = entry.SensorMin + 1; // Isn't sensor max but is used to define the range of the entry
                newSortOrder.Add(entry.SensorMin, entry);
            }
            // Example: [1, 5, 3] sorts to [1, 3, 5]; position 1 holds 5 instead of 3, so a rebuild
            // is needed. An already sorted table causes no rebuild and no focus jump.
            for (int i = 0; i < verbalTableBindingSource.Count; i++)
            {
                VTabRangeEntry entry = (VTabRangeEntry)verbalTableBindingSource[i];
                if (entry.SensorMin != newSortOrder.Values[i].SensorMin)
                {
                    recreationNecessary = true;
                    break;
                }
            }
            if (recreationNecessary)
            {
                ipeGridViewVerbalTable.BeginDataUpdate();
                this.updatingDataSource = true;
                try
                {
                    // The rebuild runs under BeginDataUpdate and the flag, so the grid redraws
                    // once and its handlers stay idle.
                    verbalTableBindingSource.Clear();
                    foreach (KeyValuePair<double, VTabRangeEntry> entry in newSortOrder)
                        verbalTableBindingSource.Add(entry.Value);
                }
                finally
                {
                    this.updatingDataSource = false;
                    ipeGridViewVerbalTable.EndDataUpdate();
                }

                // Re-focuses the given row handle, that is the same grid position, which after a
                // reorder can hold a different entry.
                ipeGridViewVerbalTable.FocusedRowHandle = handle;
            }
        }

        private void ipeCheckEditUseDefaultText_CheckedChanged(object sender, EventArgs e)
        {
            // The default text can only be edited while the check box is on; DefaultText returns
            // null while it is off.
            ipeTextEditDefaultText.Enabled = ipeCheckEditUseDefaultText.Checked;
        }

        /// <summary>
        /// Validates the panel in a fixed order: the physical minimum, then the physical maximum,
        /// then the focused table row. The first failure cancels, so focus stays on that control.
        /// </summary>
        private void VerbalTablePanel_Validating(object sender, CancelEventArgs e)
        {
            if (!OutputPhysMinSimple.DoValidate())
            {
                e.Cancel = true;
                return;
            }

            if (!OutputPhysMaxSimple.DoValidate())
            {
                e.Cancel = true;
                return;
            }

            string errorText;
            e.Cancel = !ValidateVTableEntries(out errorText);
        }

        private void ipeGridVerbalTable_Leave(object sender, EventArgs e)
        {
            // When the cell edit fails and no editor is left open, focus is pulled back to the
            // grid so the invalid row stays reachable; an open editor already keeps the focus and
            // shows the error.
            if (!ipeGridViewVerbalTable.ValidateEditor())
            {
                if (ipeGridViewVerbalTable.ActiveEditor == null)
                    ipeGridVerbalTable.Focus();
                return;
            }

            string errorText;
            // A row that fails the table check is handled the same way.
            if (!ValidateVTableEntries(out errorText))
            {
                if (ipeGridViewVerbalTable.ActiveEditor == null)
                    ipeGridVerbalTable.Focus();
                return;
            }
        }

        #endregion event handlers

        /// <summary>
        /// Changes the physical unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        public void ChangePhysicalUnit(string unit)
        {
            // Without a current unit there is nothing to convert from, so the call is ignored;
            // SetPhysicalUnit must come first.
            if (string.IsNullOrEmpty(requestedUnit))
                return;

            // Both physical ends are converted from the old unit to the new one before
            // requestedUnit is overwritten, because the conversion needs the old unit.
            scaling2Point.PhysMin = new ValueWithUnit(scaling2Point.PhysMin, requestedUnit).ValueAs(unit);
            scaling2Point.PhysMax = new ValueWithUnit(scaling2Point.PhysMax, requestedUnit).ValueAs(unit);
            requestedUnit = unit;
            // The refresh then shows the converted values in the new unit.
            UpdateScaling2PointSensorInformation();
        }

        /// <summary>
        /// Physical minimum as held by scaling2Point, in requestedUnit.
        /// </summary>
        internal double PhysicalMinValue
        {
            get { return scaling2Point.PhysMin; }
        }

        /// <summary>
        /// Physical maximum as held by scaling2Point, in requestedUnit.
        /// </summary>
        internal double PhysicalMaxValue
        {
            get { return scaling2Point.PhysMax; }
        }

        internal bool IsTableValid
        {
            get
            {
                // Opens and commits any pending cell edit first, so a half-typed value counts in
                // the check.
                ipeGridViewVerbalTable.ShowEditor();
                if (!ipeGridViewVerbalTable.ValidateEditor())
                    return false;

                // The rows must be ascending and must not overlap: each needs SensorMin <
                // SensorMax and must start at or after the previous row's end. [2,3),[3,4) passes,
                // while [2,3),[2,3) fails because 2 < 3. Starting at double.MinValue lets the
                // first row pass, and an empty table is valid.
                double lastMax = double.MinValue;
                for (int i = 0; i < verbalTableBindingSource.Count; i++)
                {
                    IVTabRangeEntry entry = (IVTabRangeEntry)verbalTableBindingSource[i];
                    if (entry.SensorMin >= entry.SensorMax)
                        return false;
                    if (entry.SensorMin < lastMax)
                        return false;
                    lastMax = entry.SensorMax;
                }
                return true;
            }
        }
    }
}
