/*
 * Hosts an editor for polynomial linearisation: a grid of named coefficients bound to a
 * BindingSource of PolynomData rows, a plot of the resulting curve, and value/unit labels for the
 * sensor X range and the curve's Y extremes. The constructor builds the layout, puts the plot into
 * its panel and gives plot, look-and-feel and binding source to a ScalingPolynomDiagram that does
 * the computing. Grid edits, an assigned coefficient array or a new sensor range each call the
 * diagram's PolynomDataChanged; UpdateYMinMax then copies YMin/YMax into the labels and raises
 * SettingsChanged. The remaining members re-declare inherited properties to hide them from
 * designers and replace inherited events with throwing ones.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using CALVETIX.Shared.Base;
using CALVETIX.Visual.Controls;
using NPlot;


namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// This class implementes the user interface for polynomial linearization.
    /// </summary>
    public partial class PolynomLinearisation : XtraUserControl, ISkinAdaption, IToolTipController
    {
        /// <summary>
        /// PlotControl contains the polynomial plot diagram.
        /// </summary>
        private readonly PlotControlOnlineBase polynomPlotDiagram;

        /// <summary>
        /// the polynom diagram
        /// </summary>
        private readonly ScalingPolynomDiagram polynomDiagram;

        /// <summary>
        /// Holds whatever measurement was last passed to Init, null included; nothing else in this
        /// class assigns it.
        /// </summary>
        private SampleMeasurement sampleMeasurement;

        /// <summary>
        /// min value of sensor
        /// </summary>
        private double sensorMin;

        /// <summary>
        /// max value of sensor
        /// </summary>
        private double sensorMax;

        /// <summary>
        /// Raised only from UpdateYMinMax, so subscribers hear of each committed coefficient edit,
        /// coefficient assignment and sensor range change after the Y labels already show the new
        /// extremes. The sender is this control and the arguments carry no data.
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// The constructor. 
        /// </summary>
        /// <remarks>
        /// The component parameters are initialized.
        /// The plot control for polynomial linearization is created and connected
        /// to the polynom data of the coefficient table.
        /// </remarks>
        public PolynomLinearisation()
        {
            // Has to run first: it creates polynomPlotDiagramPanel and polynomDataBindingSource,
            // which the next steps use, and it wires the grid view's CellValueChanged to the
            // handler below.
            InitializeComponent();

            // The plot is created in code rather than by the designer, with legend, title and
            // tracking switched off and the grid on. Dock Fill makes it take the panel's whole
            // client area, so its size follows the layout item holding the panel (328 by 234 in
            // the designer layout).
            polynomPlotDiagram = new PlotControlOnlineBase()
            {
                BackColor = SystemColors.Control,
                GridColor = Color.LightGray,
                HasLegend = false,
                HasTitle = false,
                InformationBoxVisible = false,
                InformationTextForTooSmallDiagram = "",
                IsDirty = false,
                IsGridActive = true,
                LegendPosition = LegendPosition.Floating,
                Name = "polynomPlotDiagram",
                PlotBackColor = Color.White,
                PlotBackImage = null,
                SuspendAutoscale = false,
                TabStop = false,
                Title = "",
                TrackingAxis = TrackingAxis.Off,
                Dock = DockStyle.Fill
            };
            // The plot becomes a child of the panel, not of this control, so loops over
            // this.Controls never reach it; AdaptToSkin colours and redraws it directly for that
            // reason.
            polynomPlotDiagramPanel.Controls.Add(polynomPlotDiagram);

            // Built last because it needs the plot to draw into and the binding source whose
            // PolynomData rows supply the coefficients. This is the only assignment of the
            // readonly field.
            polynomDiagram = new ScalingPolynomDiagram(polynomPlotDiagram, LookAndFeel,
                this.polynomDataBindingSource);
        }

        /// <summary>
        /// Customize <see cref="PolynomLinearisation"/> on loading.
        /// </summary>
        /// <param name="e">The mad event arguments.</param>
        /// <remarks>
        /// Overriden for changing the minimum, maximum size of Textfields depend on LookAndFeel Touch or Mouse.
        /// </remarks>
        protected override void OnLoad(EventArgs e)
        {
            // The base load processing runs before the sensor-min label is resized below.
            base.OnLoad(e);

            // A 2048 by 2048 proposal is large enough that the bounds do not limit the measured
            // width of the short sample strings.
            Size big = new Size(2048, 2048);
            // The sample is a negative number in exponent form with a sign, six digits and a
            // two-digit exponent, so the label can show such a value without truncation. Measuring
            // with Appearance.Font ties the width to the control's current appearance font.
            var textSize = TextRenderer.MeasureText("-1.23456e-78", Appearance.Font, big, TextFormatFlags.Default);
            // Eight capital M characters, among the widest glyphs in common fonts, reserve room
            // for the unit text shown beside the value.
            var unitSize = TextRenderer.MeasureText("MMMMMMMM", Appearance.Font, big, TextFormatFlags.Default);
            // The as-cast gives null when the default look-and-feel header painter is not a skin
            // painter, which selects the fixed fallback margins below.
            DevExpress.Utils.Drawing.SkinHeaderObjectPainter skinHeaderObjectPainter =
                        WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as DevExpress.Utils.Drawing.SkinHeaderObjectPainter;
            // With a skin painter, the horizontal content margin of the header skin element is
            // used, taking the touch variant when Touch UI mode is on. Without one, 20 pixels are
            // used in touch mode and 10 otherwise.
            int ValueUnitLabelLeftRightMargins = skinHeaderObjectPainter != null
                    ? WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True
                        ? skinHeaderObjectPainter.Element.ActualInfo.TouchContentMargins.Width
                        : skinHeaderObjectPainter.Element.ActualInfo.ContentMargins.Width
                    : WindowsFormsSettings.TouchUIMode == DevExpress.LookAndFeel.TouchUIMode.True ? 20 : 10;
            // Width is value text plus margins plus unit text plus 2 pixels for the border. For
            // example a 70-pixel value, 10-pixel margins and a 64-pixel unit give 70 + 10 + 64 + 2
            // = 146 pixels.
            int minWidth = textSize.Width + ValueUnitLabelLeftRightMargins + unitSize.Width + 2; // border

            // Only the sensor-min label gets limits here; its minimum keeps the height it already
            // had and takes the computed width.
            polynomSensorMin.MinimumSize = new Size(minWidth, polynomSensorMin.MinimumSize.Height);
            // Equal minimum and maximum widths pin the label's width, while a maximum height of 0
            // means no height limit in Windows Forms.
            polynomSensorMin.MaximumSize = new Size(minWidth, 0);
        }

        /// <summary>
        /// Initializes the specified source measurement.
        /// </summary>
        /// <param name="measurementSource">The source measurement.</param>
        public void Init(SampleMeasurement measurementSource)
        {
            // Only the reference is stored; there is no null check and the diagram is not touched,
            // so Init and SetSensorRange can be called in either order.
            sampleMeasurement = measurementSource;
        }

        /// <summary>
        /// Set the X-axis of the Diagram to the range of the chosen sensor channel.
        /// </summary>
        /// <param name="min">Minimum range of the channel (electrical)</param>
        /// <param name="max">Maximum range of the channel (electrical)</param>
        /// <param name="unit">Physical unit</param>
        public void SetSensorRange(double min, double max, string unit)
        {
            // Without a diagram nothing is stored, and sensorMin, sensorMax and the labels keep
            // their earlier values.
            if (polynomDiagram == null)
                return;

            // Chained assignment: the diagram's XMin receives min and sensorMin gets that same
            // min, not a value read back from the XMin getter; the next line does the same for
            // max. Nothing checks that min is below max, and equal values pass through unchanged.
            sensorMin = polynomDiagram.XMin = min;
            sensorMax = polynomDiagram.XMax = max;

            // The labels first get the values with the unit passed in; UpdateXMinMax below writes
            // them again from the diagram's XMin/XMax, so what the diagram holds is what is
            // finally shown.
            this.polynomSensorMin.SetValueWithUnit(new ValueWithUnit(min, unit));
            this.polynomSensorMax.SetValueWithUnit(new ValueWithUnit(max, unit));
            // Setting the unit before PolynomDataChanged lets the recomputation see the new range
            // and unit together.
            polynomDiagram.Unit = unit;

            // Recomputes the curve over the new X range; the YMin and YMax read by UpdateYMinMax
            // come from this state.
            polynomDiagram.PolynomDataChanged();

            // X labels are refreshed first, then the Y refresh raises SettingsChanged, so
            // subscribers see both ranges already updated.
            this.UpdateXMinMax();
            this.UpdateYMinMax();
        }

        /// <summary>
        /// Adapt all contents of the <see cref="PolynomLinearisation"/> to the current skin.
        /// </summary>
        /// <see cref="ISkinAdaption.AdaptToSkin"/>
        public virtual void AdaptToSkin(Skin currentSkin)
        {
            // TranslateColor maps the system control colour into the current skin's palette; the
            // same colour goes to this control and to the plot below, so the plot background
            // matches its surroundings.
            var color = currentSkin.TranslateColor(SystemColors.Control);
            this.BackColor = color;

            // Only direct children are visited; after InitializeComponent that is ipeLayout1
            // alone, so controls nested in the layout are adapted only if the layout passes the
            // call on.
            foreach (var childControl in this.Controls)
            {
                // The interface is found by its simple name through reflection rather than with an
                // is test; a match is then cast and called.
                if (childControl.GetType().GetInterface("ISkinAdaption") != null)
                {
                    ((ISkinAdaption)childControl).AdaptToSkin(currentSkin);
                }
            }

            // The plot lives inside polynomPlotDiagramPanel, which the loop never visits, so its
            // background is set here and DrawAll repaints it with the new colour.
            this.polynomPlotDiagram.BackColor = color;
            this.polynomPlotDiagram.DrawAll();
        }

        /// <summary>
        /// Initializes the tool tip controller.
        /// </summary>
        /// <param name="controller">The <see cref="IPEToolTipController"/>.</param>
        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            // As in AdaptToSkin, only the direct children in this.Controls are visited, so the
            // plot inside the panel does not get the controller.
            foreach (var control in this.Controls)
            {

                // Same by-name interface lookup; each matching child receives the one shared
                // controller instance.
                if (control.GetType().GetInterface("IToolTipController") != null)
                {
                    ((IToolTipController)control).InitToolTipController(controller);
                }
            }
        }

        /// <summary>
        /// Returns <c>True</c> if the current table is valid.
        /// </summary>
        internal bool IsTableValid 
        {
            get
            {
                // An empty coefficient table, Length 0, makes the table invalid before the diagram
                // is asked anything.
                if (this.PolynomCoefficients.Length < 1)
                    return false;

                // Strict monotonicity is decided by the diagram from its current state; a curve
                // that fails it makes the table invalid even when coefficients exist.
                if(!polynomDiagram.StrictlyMonotonic)
                    return false;

                // Reached only with at least one coefficient and a strictly monotonic curve.
                return true;
            }
        }

        /// <summary>
        /// Gets or sets the polynom coefficients.
        /// </summary>
        /// <exclude/>
        [Browsable(false)]
        public double[] PolynomCoefficients
        {
            get
            {
                // Returns null, not an empty array, when the binding source is absent.
                if (this.polynomDataBindingSource == null)
                    return null;

                // One entry per binding-source row in row order, so row i supplies
                // coefficients[i]. Each row is cast to PolynomData, the type the designer sets as
                // the data source; an empty table gives an empty array, which IsTableValid
                // rejects.
                double[] coefficients = new double[polynomDataBindingSource.Count];
                for (int i = 0; i < coefficients.Length; i++)
                {
                    coefficients[i] = ((PolynomData)polynomDataBindingSource[i]).Coefficient;
                }
                // A new array on every read; writing into it changes neither the grid nor the
                // diagram, so changes have to go through the setter.
                return coefficients;
            }
            set
            {
                // Without a diagram the assignment is ignored and no event is raised.
                if (polynomDiagram == null)
                    return;

                // The array goes to the diagram, which holds the same binding source the getter
                // reads from; recomputing and refreshing the Y labels follow, and UpdateYMinMax
                // raises SettingsChanged.
                polynomDiagram.SetPolynomCoefficients(value);
                polynomDiagram.PolynomDataChanged();
                this.UpdateYMinMax();
            }
        }

        /// <summary>
        /// Wired to polynomGridView.CellValueChanged in InitializeComponent. Only the Coefficient
        /// column is editable, the Name column being read-only and unfocusable, so this runs after
        /// a coefficient edit is committed.
        /// </summary>
        private void ipeGridViewPolynomData_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (polynomDiagram == null)
                return;
            // Recomputes from the bound rows, then shows the new Y extremes and raises
            // SettingsChanged, the same sequence as the coefficient setter.
            polynomDiagram.PolynomDataChanged();
            this.UpdateYMinMax();            
        }

        /// <summary>
        /// Updates the Left- and RightScale to fit the Minimum and Maximum Scale of the Diagram.
        /// </summary>
        public void UpdateYMinMax()
        {
            // Without a diagram the Y labels keep their values and SettingsChanged is not raised.
            if (polynomDiagram == null)
                return;

            // Value is set directly without a unit; these two labels have ValueScalesWithUnit
            // false in the designer and get their unit from PhysicalUnit.
            polynomMinY.Value = polynomDiagram.YMin;
            polynomMaxY.Value = polynomDiagram.YMax;

            // Raised on every call, including calls from other classes through this public method,
            // whether or not the extremes actually changed.
            if (SettingsChanged != null)
                SettingsChanged(this, new EventArgs());
        }

        /// <summary>
        /// Rewrites the sensor labels from the diagram's XMin/XMax while keeping each label's
        /// current unit, so the labels mirror whatever range the diagram holds.
        /// </summary>
        private void UpdateXMinMax()
        {
            if (polynomDiagram == null)
                return;

            this.polynomSensorMin.SetValueWithUnit(new ValueWithUnit(polynomDiagram.XMin, polynomSensorMin.Unit));
            this.polynomSensorMax.SetValueWithUnit(new ValueWithUnit(polynomDiagram.XMax, polynomSensorMax.Unit));
        }

        /// <exclude/>
        /// <summary>
        /// Gets the Container of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public IContainer Container
        { // hide this property
            // Re-declared only to carry attributes that hide it from the property grid and
            // IntelliSense; the getter returns the base value unchanged, and as a hiding member it
            // is bypassed by code that holds a base-type reference.
            get { return base.Container; }
        }

        /// <exclude/>
        /// <summary>
        /// Gets or sets the site of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override ISite Site
        { // hide this property
            // Being an override, it is also reached when a container sets Site through a Component
            // reference; both accessors pass straight to the base.
            get { return base.Site; }
            set { base.Site = value; }
        }

        /// <summary>
        /// Gets the accessible default action description of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public string AccessibleDefaultActionDescription
        {
            // Hidden rather than overridden, so its attributes take effect only where the static
            // type is PolynomLinearisation; the value itself is the base control's.
            get { return base.AccessibleDefaultActionDescription; }
            set { base.AccessibleDefaultActionDescription = value; }
        }

        /// <summary>
        /// Gets the description of the accessible object associated with a control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public string AccessibleDescription
        {
            // Same pass-through pattern as the neighbouring accessibility members; reads and
            // writes go straight to the base value.
            get { return base.AccessibleDescription; }
            set { base.AccessibleDescription = value; }
        }

        /// <summary>
        /// Gets the accessible description of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public string AccessibleName
        {
            // Stores and returns the base control's accessible name without change.
            get { return base.AccessibleName; }
            set { base.AccessibleName = value; }
        }

        /// <summary>
        /// Gets the accessible role of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public AccessibleRole AccessibleRole
        {
            // Pass-through to the base role; nothing in this class sets it.
            get { return base.AccessibleRole; }
            set { base.AccessibleRole = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="PolynomLinearisation"/> can allow drag-and drop operations and events.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override bool AllowDrop
        {
            // An override, so AllowDrop set through any reference lands here; the drag events
            // re-declared further down throw when subscribed through this type.
            get { return base.AllowDrop; }
            set { base.AllowDrop = value; }
        }

        /// <summary>
        /// Gets the location of the auto-scroll position.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Point AutoScrollOffset
        {
            // Pass-through to the base auto-scroll offset.
            get { return base.AutoScrollOffset; }
            set { base.AutoScrollOffset = value; }
        }

        /// <summary>
        /// Gets the background color of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Color BackColor
        {
            // AdaptToSkin writes the skin-translated colour here; as an override it also receives
            // colours set through a Control reference.
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        /// <summary>
        /// Gets the background image of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Image BackgroundImage
        {
            // Pass-through; AdaptToSkin changes only the colour, not the background image.
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// Gets the background image layout of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override ImageLayout BackgroundImageLayout
        {
            // Pass-through to the base image layout.
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        /// <summary>
        /// Gets the binding context of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override BindingContext BindingContext
        {
            // Pass-through; binding of the coefficient grid goes through polynomDataBindingSource,
            // which the designer assigns as the grid's data source.
            get { return base.BindingContext; }
            set { base.BindingContext = value; }
        }

        /// <summary>
        /// Gets a value indicating whether control can receive focus.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool CanFocus
        {
            // Read-only pass-through; the base computes it from the control's current state.
            get { return base.CanFocus; }
        }

        /// <summary>
        /// Gets a value indicating whether the control value indicating whether control can be selected.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool CanSelect
        {
            // Read-only pass-through to the base.
            get { return base.CanSelect; }
        }

        /// <summary>
        /// Gets a value indicating whether the mouse bas been captured.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool Capture
        {
            // Setting true routes mouse input to this control until capture is released; the value
            // is the base control's.
            get { return base.Capture; }
            set { base.Capture = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the validation is performed if the <see cref="PolynomLinearisation"/> has focus.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool CausesValidation
        {
            // Pass-through to the base flag that decides whether focusing this control triggers
            // validation of others.
            get { return base.CausesValidation; }
            set { base.CausesValidation = value; }
        }

        /// <summary>
        /// Gets the client rectangle.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public Rectangle ClientRectangle
        {
            // Read-only pass-through to the base client area.
            get { return base.ClientRectangle; }
        }

        /// <summary>
        /// Gets the size of the client area.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public Size ClientSize
        {
            // Setting it resizes the control; the layout control filling it arranges the plot,
            // labels and grid anew.
            get { return base.ClientSize; }
            set { base.ClientSize = value; }
        }

        /// <summary>
        /// Gets the name of the company as contained in the assembly manifest.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public string CompanyName
        {
            // Read-only pass-through to the base value.
            get { return base.CompanyName; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="PolynomLinearisation"/> has the input focus.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool ContainsFocus
        {
            // In Windows Forms this is also true when a child such as the coefficient grid holds
            // the focus.
            get { return base.ContainsFocus; }
        }

        /// <summary>
        /// Gets the associated context menu.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override ContextMenu ContextMenu
        {
            // Pass-through to the base context menu.
            get { return base.ContextMenu; }
            set { base.ContextMenu = value; }
        }

        /// <summary>
        /// Gets the associated <see cref="ContextMenuStrip"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override ContextMenuStrip ContextMenuStrip
        {
            // Pass-through to the base context menu strip.
            get { return base.ContextMenuStrip; }
            set { base.ContextMenuStrip = value; }
        }

        /// <summary>
        /// Gets the collection of controls contained within the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public System.Windows.Forms.Control.ControlCollection Controls
        {
            // AdaptToSkin and InitToolTipController iterate this collection; it is the base
            // collection, which holds ipeLayout1 after InitializeComponent.
            get { return base.Controls; }
        }

        /// <summary>
        /// Gets a value indicating whether the control has been created..
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool Created
        {
            // Read-only pass-through to the base.
            get { return base.Created; }
        }

        /// <summary>
        /// Gets the cursor that is displayed when the mouse points to the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Cursor Cursor
        {
            // Pass-through; setting a cursor here does not touch the cursor of the embedded plot.
            get { return base.Cursor; }
            set { base.Cursor = value; }
        }

        /// <summary>
        /// Gets the collection of data-binding objects for . this <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public ControlBindingsCollection DataBindings
        {
            // Bindings of this control's own properties; the coefficient rows are bound separately
            // through the BindingSource.
            get { return base.DataBindings; }
        }

        /// <summary>
        /// Gets the display rectangle.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Rectangle DisplayRectangle
        {
            // Read-only pass-through to the base display area.
            get { return base.DisplayRectangle; }
        }

        /// <summary>
        /// Gets a value indicating whether the object is in the process of being disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool Disposing
        {
            // Read-only pass-through; true only while base disposal is running.
            get { return base.Disposing; }
        }

        /// <summary>
        /// Gets the font of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Font Font
        {
            // The sensor label width is computed only in OnLoad, so a font set later is not
            // re-measured there.
            get { return base.Font; }
            set { base.Font = value; }
        }

        /// <summary>
        /// Gets the foreground color of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Color ForeColor
        {
            // Pass-through to the base text colour.
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        /// <summary>
        /// Gets the window handle that the <see cref="PolynomLinearisation"/> is bound to.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public IntPtr Handle
        {
            // Reading the base Handle creates the window handle when it does not exist yet, so
            // even a plain read can have that effect.
            get { return base.Handle; }
        }

        /// <summary>
        /// Gets a value indicating whether this control has one or more child controls.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool HasChildren
        {
            // True once InitializeComponent has added ipeLayout1.
            get { return base.HasChildren; }
        }

        /// <summary>
        /// Gets the IME (Input Method Editor) mode supported by this control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public ImeMode ImeMode
        {
            // Pass-through to the base input method mode.
            get { return base.ImeMode; }
            set { base.ImeMode = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the control is visible to accessibility applications.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool IsAccessible
        {
            // Pass-through to the base accessibility flag.
            get { return base.IsAccessible; }
            set { base.IsAccessible = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the control has been disposed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool IsDisposed
        {
            // Read-only pass-through; true after the control has been disposed.
            get { return base.IsDisposed; }
        }

        /// <summary>
        /// Gets a value indicating whether the control's handle has been created.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool IsHandleCreated
        {
            // Unlike Handle, reading this never creates the window handle.
            get { return base.IsHandleCreated; }
        }

        /// <summary>
        /// Gets a value indicating whether the control is mirrored.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool IsMirrored
        {
            // Read-only pass-through to the base.
            get { return base.IsMirrored; }
        }

        /// <summary>
        /// Gets the layout engine of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            // Override that returns the base layout engine unchanged.
            get { return base.LayoutEngine; }
        }

        /// <summary>
        /// Gets the name of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public string Name
        {
            // InitializeComponent sets this to the class name; the plot created in the constructor
            // carries its own separate name.
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// Gets or sets the padding of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public Padding Padding
        {
            // Pass-through; the layout control inside is docked by the designer resources and
            // fills the remaining area.
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        /// <summary>
        /// Gets preferred size of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public Size PreferredSize
        {
            // Read-only pass-through; the base computes the preferred size on each read.
            get { return base.PreferredSize; }
        }

        /// <summary>
        /// Gets product name of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public string ProductName
        {
            // Read-only pass-through to the base value.
            get { return base.ProductName; }
        }

        /// <summary>
        /// Gets product version of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public string ProductVersion
        {
            // Read-only pass-through to the base value.
            get { return base.ProductVersion; }
        }

        /// <summary>
        /// Gets a value indicating whether this control window handle is in the process of recreating.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool RecreatingHandle
        {
            // Read-only pass-through; true only while the base recreates the window handle.
            get { return base.RecreatingHandle; }
        }

        /// <summary>
        /// Gets or sets the window region of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public Region Region
        {
            // Setting a region changes the window shape of this control and hence what part of the
            // layout is visible.
            get { return base.Region; }
            set { base.Region = value; }
        }

        /// <summary>
        /// Gets or sets the reading order for the controls.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override RightToLeft RightToLeft
        {
            // Override passing straight to the base reading order.
            get { return base.RightToLeft; }
            set { base.RightToLeft = value; }

        }

        /// <summary>
        /// Gets or set the data that associated with the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public object Tag
        {
            // Pass-through slot for caller data; nothing in this class reads or writes it.
            get { return base.Tag; }
            set { base.Tag = value; }
        }

        /// <summary>
        /// Gets the top level contorl for the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public Control TopLevelControl
        {
            // Read-only pass-through; null until the control sits inside a top-level window.
            get { return base.TopLevelControl; }
        }

        /// <summary>
        /// Gets a Value indicating whether the Wait Cursor is shown.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public bool UseWaitCursor
        {
            // Pass-through to the base wait-cursor flag.
            get { return base.UseWaitCursor; }
            set { base.UseWaitCursor = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="PolynomLinearisation"/> is displayed.
        /// </summary>
        /// <exclude/>
        public new bool Visible
        {
            // Unlike its neighbours it has no hiding attributes, so it stays visible to designers
            // and IntelliSense; being declared with new, calls through a Control reference use the
            // base property, which yields the same value.
            get { return base.Visible; }
            set { base.Visible = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="PolynomLinearisation"/> sizes it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override bool AutoSize
        {
            // Override passing straight to the base.
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        /// <summary>
        /// Gets or sets a value defining the behavior of the automatic resizing feature of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public AutoSizeMode AutoSizeMode
        {
            // Pass-through to the base sizing mode.
            get { return base.AutoSizeMode; }
            set { base.AutoSizeMode = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="PolynomLinearisation"/> performs validation when the associated control loses focus.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override AutoValidate AutoValidate
        {
            // Override passing straight to the base validation mode.
            get { return base.AutoValidate; }
            set { base.AutoValidate = value; }
        }

        /// <summary>
        /// Gets the border style of the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public BorderStyle BorderStyle
        {
            // Pass-through to the base border style; the plot panel has its own NoBorder style
            // from the designer.
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        /// <summary>
        /// Gets the <see cref="DevExpress.Utils.AppearanceObject"/> used by the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public AppearanceObject Appearance
        {
            // OnLoad takes the font for measuring the sample texts from this appearance object.
            get { return base.Appearance; }
        }

        /// <summary>
        /// Gets the <see cref="DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel"/> used by the <see cref="PolynomLinearisation"/>.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel
        {
            // The constructor hands this look-and-feel to the ScalingPolynomDiagram.
            get { return base.LookAndFeel; }
        }

        /// <summary>
        /// Sets the physical unit of the Y range and the diagram.
        /// </summary>
        /// <exclude/>
        [Browsable(false)]
        public string PhysicalUnit
        {
            // Write-only: there is no getter, so callers have to keep the unit themselves.
            set
            {
                // Without a diagram neither labels nor diagram receive the unit.
                if (polynomDiagram == null)
                    return;
                // Only the Y labels get the physical unit; the sensor X labels keep the unit given
                // to SetSensorRange.
                polynomMinY.Unit = value;
                polynomMaxY.Unit = value;
                // This setter neither calls PolynomDataChanged nor raises SettingsChanged.
                polynomDiagram.PhysUnit = value;
                
            }
        }

        #region unsupported events

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BackColorChanged
        {
            // Both accessors throw System.Exception, so += and -= on this event through a
            // PolynomLinearisation reference fail at once, removal without an earlier add
            // included. Being declared new, it does not stop the base class raising its own event,
            // and subscriptions through a Control reference reach that base event. The same holds
            // for every event in this region.
            add { throw new Exception("The PolynomLinearisation does not support the BackColorChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the BackColorChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageChanged
        {
            // Same throwing pattern; the BackgroundImage property above stays settable.
            add { throw new Exception("The PolynomLinearisation does not support the BackgroundImageChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the BackgroundImageChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageLayoutChanged
        {
            // Same throwing pattern as the other re-declared events.
            add { throw new Exception("The PolynomLinearisation does not support the BackgroundImageLayoutChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the BackgroundImageLayoutChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BindingContextChanged
        {
            // Refused only for subscriptions through this type; the base still handles
            // binding-context changes internally.
            add { throw new Exception("The PolynomLinearisation does not support the BindingContextChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the BindingContextChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler CausesValidationChanged
        {
            // The CausesValidation property above still works; only this notification is refused.
            add { throw new Exception("The PolynomLinearisation does not support the CausesValidationChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the CausesValidationChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event UICuesEventHandler ChangeUICues
        {
            // Same throwing pattern, with the UI-cues handler type of the base event.
            add { throw new Exception("The PolynomLinearisation does not support the ChangeUICues Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the ChangeUICues Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Click
        {
            // Clicks over child controls such as the grid go to those children's own events, which
            // this declaration does not affect.
            add { throw new Exception("The PolynomLinearisation does not support the Click Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Click Event."); }
        }


        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ClientSizeChanged
        {
            // Same throwing pattern; ClientSize can still be read and set.
            add { throw new Exception("The PolynomLinearisation does not support the ClientSizeChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the ClientSizeChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuChanged
        {
            // Same throwing pattern for the context menu notification.
            add { throw new Exception("The PolynomLinearisation does not support the ContextMenuChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the ContextMenuChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuStripChanged
        {
            // Same throwing pattern for the context menu strip notification.
            add { throw new Exception("The PolynomLinearisation does not support the ContextMenuStripChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the ContextMenuStripChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlAdded
        {
            // The constructor adds the plot to the panel, not to this control, so that addition
            // would not raise this control's event anyway.
            add { throw new Exception("The PolynomLinearisation does not support the ControlAdded Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the ControlAdded Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlRemoved
        {
            // Same throwing pattern as ControlAdded.
            add { throw new Exception("The PolynomLinearisation does not support the ControlRemoved Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the ControlRemoved Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler CursorChanged
        {
            // Same throwing pattern; Cursor itself stays usable.
            add { throw new Exception("The PolynomLinearisation does not support the CursorChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the CursorChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler DockChanged
        {
            // Same throwing pattern for dock changes.
            add { throw new Exception("The PolynomLinearisation does not support the DockChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the DockChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler DoubleClick
        {
            // Double clicks inside the grid go to the grid view, not to this declaration.
            add { throw new Exception("The PolynomLinearisation does not support the DoubleClick Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the DoubleClick Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event DragEventHandler DragDrop
        {
            // AllowDrop stays settable above, but drop handlers cannot be attached through this
            // type.
            add { throw new Exception("The PolynomLinearisation does not support the DragDrop Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the DragDrop Event."); }

        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event DragEventHandler DragEnter
        {
            // Same throwing pattern as DragDrop.
            add { throw new Exception("The PolynomLinearisation does not support the DragEnter Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the DragEnter Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler DragLeave
        {
            // Same throwing pattern as DragDrop.
            add { throw new Exception("The PolynomLinearisation does not support the DragLeave Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the DragLeave Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event DragEventHandler DragOver
        {
            // Same throwing pattern as DragDrop.
            add { throw new Exception("The PolynomLinearisation does not support the DragOver Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the DragOver Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler EnabledChanged
        {
            // Same throwing pattern for enabled-state notifications.
            add { throw new Exception("The PolynomLinearisation does not support the EnabledChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the EnabledChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Enter
        {
            // Focus entering this control cannot be observed through this type.
            add { throw new Exception("The PolynomLinearisation does not support the Enter Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Enter Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler FontChanged
        {
            // Same throwing pattern; OnLoad does not react to font changes either.
            add { throw new Exception("The PolynomLinearisation does not support the FontChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the FontChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ForeColorChanged
        {
            // Same throwing pattern for the text colour notification.
            add { throw new Exception("The PolynomLinearisation does not support the ForeColorChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the ForeColorChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event GiveFeedbackEventHandler GiveFeedback
        {
            // Same throwing pattern, part of the drag-and-drop set.
            add { throw new Exception("The PolynomLinearisation does not support the GiveFeedback Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the GiveFeedback Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler GotFocus
        {
            // Same throwing pattern for focus notifications.
            add { throw new Exception("The PolynomLinearisation does not support the GotFocus Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the GotFocus Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler HandleCreated
        {
            // Reading Handle can still create the handle; only this notification is refused.
            add { throw new Exception("The PolynomLinearisation does not support the HandleCreated Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the HandleCreated Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler HandleDestroyed
        {
            // Same throwing pattern for handle destruction.
            add { throw new Exception("The PolynomLinearisation does not support the HandleDestroyed Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the HandleDestroyed Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event HelpEventHandler HelpRequested
        {
            // Same throwing pattern for help requests.
            add { throw new Exception("The PolynomLinearisation does not support the HelpRequested Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the HelpRequested Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ImeModeChanged
        {
            // Same throwing pattern; ImeMode above stays settable.
            add { throw new Exception("The PolynomLinearisation does not support the ImeModeChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the ImeModeChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event InvalidateEventHandler Invalidated
        {
            // Same throwing pattern for invalidation notifications.
            add { throw new Exception("The PolynomLinearisation does not support the Invalidated Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Invalidated Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyDown
        {
            // Keys typed into the grid editor are handled by the grid; this declaration only
            // refuses subscriptions on this control.
            add { throw new Exception("The PolynomLinearisation does not support the KeyDown Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the KeyDown Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event KeyPressEventHandler KeyPress
        {
            // Same throwing pattern as KeyDown.
            add { throw new Exception("The PolynomLinearisation does not support the KeyPress Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the KeyPress Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyUp
        {
            // Same throwing pattern as KeyDown.
            add { throw new Exception("The PolynomLinearisation does not support the KeyUp Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the KeyUp Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event LayoutEventHandler Layout
        {
            // The layout control still arranges its items; only subscribing to this control's
            // Layout event is refused.
            add { throw new Exception("The PolynomLinearisation does not support the Layout Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Layout Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Leave
        {
            // Same throwing pattern as Enter.
            add { throw new Exception("The PolynomLinearisation does not support the Leave Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Leave Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler LocationChanged
        {
            // Same throwing pattern for location changes.
            add { throw new Exception("The PolynomLinearisation does not support the LocationChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the LocationChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler LostFocus
        {
            // Same throwing pattern as GotFocus.
            add { throw new Exception("The PolynomLinearisation does not support the LostFocus Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the LostFocus Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MarginChanged
        {
            // Same throwing pattern for margin changes.
            add { throw new Exception("The PolynomLinearisation does not support the MarginChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the MarginChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseCaptureChanged
        {
            // Capture above stays settable; its change notification is refused.
            add { throw new Exception("The PolynomLinearisation does not support the MouseCaptureChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the MouseCaptureChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseClick
        {
            // Mouse events on child controls such as the plot or the grid are raised on those
            // children and are unaffected.
            add { throw new Exception("The PolynomLinearisation does not support the MouseClick Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the MouseClick Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDoubleClick
        {
            // Same throwing pattern as MouseClick.
            add { throw new Exception("The PolynomLinearisation does not support the MouseDoubleClick Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the MouseDoubleClick Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDown
        {
            // Same throwing pattern as MouseClick.
            add { throw new Exception("The PolynomLinearisation does not support the MouseDown Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the MouseDown Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseEnter
        {
            // Same throwing pattern for mouse hover tracking.
            add { throw new Exception("The PolynomLinearisation does not support the MouseEnter Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the MouseEnter Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseHover
        {
            // Same throwing pattern for mouse hover tracking.
            add { throw new Exception("The PolynomLinearisation does not support the MouseHover Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the MouseHover Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseLeave
        {
            // Same throwing pattern for mouse hover tracking.
            add { throw new Exception("The PolynomLinearisation does not support the MouseLeave Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the MouseLeave Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseMove
        {
            // Same throwing pattern as MouseClick.
            add { throw new Exception("The PolynomLinearisation does not support the MouseMove Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the MouseMove Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseUp
        {
            // Same throwing pattern as MouseClick.
            add { throw new Exception("The PolynomLinearisation does not support the MouseUp Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the MouseUp Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseWheel
        {
            // Same throwing pattern; wheel input over the grid goes to the grid.
            add { throw new Exception("The PolynomLinearisation does not support the MouseWheel Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the MouseWheel Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Move
        {
            // Same throwing pattern as LocationChanged.
            add { throw new Exception("The PolynomLinearisation does not support the Move Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Move Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler PaddingChanged
        {
            // Padding above stays settable; its notification is refused.
            add { throw new Exception("The PolynomLinearisation does not support the PaddingChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the PaddingChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event PaintEventHandler Paint
        {
            // Painting still happens in the base and child controls; only handlers attached
            // through this type are refused.
            add { throw new Exception("The PolynomLinearisation does not support the Paint Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Paint Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ParentChanged
        {
            // Same throwing pattern for parent changes.
            add { throw new Exception("The PolynomLinearisation does not support the ParentChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the ParentChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event PreviewKeyDownEventHandler PreviewKeyDown
        {
            // Same throwing pattern as KeyDown.
            add { throw new Exception("The PolynomLinearisation does not support the PreviewKeyDown Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the PreviewKeyDown Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp
        {
            // Same throwing pattern for accessibility help queries.
            add { throw new Exception("The PolynomLinearisation does not support the QueryAccessibilityHelp Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the QueryAccessibilityHelp Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event QueryContinueDragEventHandler QueryContinueDrag
        {
            // Same throwing pattern, part of the drag-and-drop set.
            add { throw new Exception("The PolynomLinearisation does not support the QueryContinueDrag Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the QueryContinueDrag Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler RegionChanged
        {
            // Region above stays settable; its notification is refused.
            add { throw new Exception("The PolynomLinearisation does not support the RegionChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the RegionChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Resize
        {
            // Resizing still lays out the inner controls; only subscriptions through this type
            // throw.
            add { throw new Exception("The PolynomLinearisation does not support the Resize Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Resize Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler RightToLeftChanged
        {
            // Same throwing pattern as the RightToLeft property notification.
            add { throw new Exception("The PolynomLinearisation does not support the RightToLeftChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the RightToLeftChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler StyleChanged
        {
            // Same throwing pattern for style changes.
            add { throw new Exception("The PolynomLinearisation does not support the StyleChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the StyleChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler SystemColorsChanged
        {
            // Skin colours arrive through AdaptToSkin, not through this event.
            add { throw new Exception("The PolynomLinearisation does not support the SystemColorsChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the SystemColorsChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler TabIndexChanged
        {
            // Same throwing pattern for tab order changes.
            add { throw new Exception("The PolynomLinearisation does not support the TabIndexChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the TabIndexChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler TabStopChanged
        {
            // Same throwing pattern for tab stop changes.
            add { throw new Exception("The PolynomLinearisation does not support the TabStopChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the TabStopChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler TextChanged
        {
            // Same throwing pattern for text changes.
            add { throw new Exception("The PolynomLinearisation does not support the TextChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the TextChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Validated
        {
            // Same throwing pattern; CausesValidation above stays settable.
            add { throw new Exception("The PolynomLinearisation does not support the Validated Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Validated Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event CancelEventHandler Validating
        {
            // Same throwing pattern; IsTableValid is the check this class offers for the
            // coefficient table.
            add { throw new Exception("The PolynomLinearisation does not support the Validating Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Validating Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler VisibleChanged
        {
            // Visible above stays usable and browsable; its change notification is refused.
            add { throw new Exception("The PolynomLinearisation does not support the VisibleChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the VisibleChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event ScrollEventHandler Scroll
        {
            // Same throwing pattern, with the scroll handler type of the base event.
            add { throw new Exception("The PolynomLinearisation does not support the Scroll Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Scroll Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler AutoSizeChanged
        {
            // Same throwing pattern as the AutoSize property notification.
            add { throw new Exception("The PolynomLinearisation does not support the AutoSizeChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the AutoSizeChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler AutoValidateChanged
        {
            // Same throwing pattern as the AutoValidate property notification.
            add { throw new Exception("The PolynomLinearisation does not support the AutoValidateChanged Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the AutoValidateChanged Event."); }
        }

        /// <exclude/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Load
        {
            // OnLoad above still runs when the control loads; only subscribing to Load through
            // this type throws, so a Load handler wired on this control in InitializeComponent
            // would make the constructor throw.
            add { throw new Exception("The PolynomLinearisation does not support the Load Event."); }
            remove { throw new Exception("The PolynomLinearisation does not support the Load Event."); }
        }

        #endregion
    }
}
