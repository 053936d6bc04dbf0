/*
 * Edits a linear scaling between raw sensor values and physical values in three interchangeable
 * layouts: physical limits for the device range, two free input points with their physical
 * outputs, and a direct factor and offset. One Scaling2Point instance holds all the numbers. Each
 * edit handler parses its text, converting units for physical fields, and writes the model. It
 * then rewrites the read-only summary of range, physical limits, factor and offset, raises
 * SettingsChanged and redraws an NPlot diagram. The ScalingMode setter picks the layout by
 * visibility and rewrites its texts from the model, so text writes feed back into the change
 * handlers, which guard against re-applying unchanged values. Init must run before the sample
 * buttons are used, and SetPhysicalUnit and SetSensorRange supply the units that parsing and
 * display depend on; most inherited members and events are re-declared to hide them, and hidden
 * events throw when subscribed.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using NPlot;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace CALVETIX.Visual.Dialogs {
	/// <summary>
	/// This control displays the 2 Point scaling, the simple scaling page and 
	/// the offset / factor page.
	/// </summary>
	public class ScalingSettings : XtraUserControl, ISkinAdaption, IToolTipController, IScalingSettings {
		/// <summary>
		/// The one model behind all three modes. Being readonly, the instance is never replaced:
		/// InitScaling and every edit handler change its values in place, and every display, the
		/// summary labels and the diagram read back from this same object.
		/// </summary>
		private readonly Scaling2Point scaling2Point = new Scaling2Point(0.0, 0.0);

		/// <summary>
		/// Starts as Scaling2Point, so a control shown before any ScalingMode assignment gets the
		/// simple layout from the VisibleChanged handler. InitScaling re-applies whatever mode is
		/// stored here, so it survives a reload of the values.
		/// </summary>
		private ScalingCalculator.ScalingCalculatorTabs selectedScalingMode = ScalingCalculator.ScalingCalculatorTabs.Scaling2Point;
		/// <summary>
		/// Get or set the scaling Mode.
		/// </summary>
		[Browsable (false)]
		internal ScalingCalculator.ScalingCalculatorTabs ScalingMode    {
            get 
            { 
                // The mode is read back from which layout is visible, not from
                // selectedScalingMode. The simple layout is tested first, so if more than one is
                // visible (as in design mode) the result is Scaling2Point. If none is visible the
                // result is UNKNOWN.
                if (ipeLayoutSimpleScaling.Visible) return ScalingCalculator.ScalingCalculatorTabs.Scaling2Point;
                else if (ipeLayout2PointScaling.Visible) return ScalingCalculator.ScalingCalculatorTabs.Scaling2PointFree;
                else if (ipeLayoutFactorOffset.Visible) return ScalingCalculator.ScalingCalculatorTabs.ScalingFactorOffset;
                else return ScalingCalculator.ScalingCalculatorTabs.UNKNOWN;
            }
			set {
                // The requested mode is stored even when it is UNKNOWN. PhysicalMinValue,
                // PhysicalMaxValue and the VisibleChanged handler read this field, not the
                // visibility-based getter.
                selectedScalingMode = value;
                // Exactly one layout is made visible before its edit texts are refreshed, so the
                // getter reports the same mode afterwards. An unmatched value hides all three
                // layouts.
                switch (value) {
                    case ScalingCalculator.ScalingCalculatorTabs.Scaling2Point:
                        ipeLayoutSimpleScaling.Visible = true;
                        ipeLayout2PointScaling.Visible = false;
                        ipeLayoutFactorOffset.Visible = false;
                        // A changed simple text raises OutputPhysMinSimple_EditValueChanged or its
                        // Max twin. Each parses the text back into requestedUnit and writes the
                        // model only if the parsed value differs, so repeating this refresh does
                        // not keep recomputing the scaling.
                        UpdateOutputPhysEditTexts();
                        break;
                    case ScalingCalculator.ScalingCalculatorTabs.Scaling2PointFree:
                        ipeLayout2PointScaling.Visible = true;
                        ipeLayoutSimpleScaling.Visible = false;
                        ipeLayoutFactorOffset.Visible = false;
                        // Fills the free-mode physical outputs and the raw input points. The raw
                        // texts pass through InputMin and InputMax validation in their change
                        // handlers before they can reach the model again.
                        UpdateFreeOutputPhysEditTexts();
                        break;
                    case ScalingCalculator.ScalingCalculatorTabs.ScalingFactorOffset:
                        ipeLayoutFactorOffset.Visible = true;
                        ipeLayoutSimpleScaling.Visible = false;
                        ipeLayout2PointScaling.Visible = false;
                        // A changed Faktor or Offset text raises its change handler, which has no
                        // equality guard. It re-applies the parsed value to the model and rebuilds
                        // the summary once more for that edit.
                        UpdateFactorOutputPhysEditTexts();
                        break;
                    // Any other value, UNKNOWN included, leaves no layout visible, and the getter
                    // then reports UNKNOWN until a known mode is assigned.
                    default:
                        ipeLayoutSimpleScaling.Visible = false;
                        ipeLayout2PointScaling.Visible = false;
                        ipeLayoutFactorOffset.Visible = false;
                        break;
                }
                // The read-only summary and the diagram are refreshed for every mode, including
                // UNKNOWN, so they always reflect the current scaling2Point values.
                UpdateScaling2PointSensorInformation();
                UpdateScaling2PointDisplay();
			}
		}

        /// <summary>
        /// Expected dimension of physical entries. While it stays UNKNOWN, TextToUnitValue converts
        /// any parsed unit straight to requestedUnit and the Validating handlers accept any unit.
        /// Only SetPhysicalUnit changes it.
        /// </summary>
        private PhysicalDimensionTypes unitType = PhysicalDimensionTypes.UNKNOWN;
        /// <summary>
        /// Unit appended to every physical display text and the target unit for parsed physical
        /// entries. The display and parsing helpers read it at call time, so it has to be set
        /// before texts are refreshed.
        /// </summary>
        private string requestedUnit = string.Empty;

        private ScalingChannelSettings dataSource;
        /// <summary>
        /// Decides whether MeasuredValueChangedHandler enables the sample buttons. It is false
        /// until Init passes true, so handler calls made before Init leave the buttons disabled.
        /// </summary>
        private bool canAcquireData = false;

        /// <summary>
        /// Created in the constructor rather than by the designer and placed inside
        /// scalingDiagramPanel. AdaptToSkin sets its back color and redraws it directly, since it
        /// is not reached through the skin loop.
        /// </summary>
        private readonly PlotControlOnlineBase scalingDiagram;
        /// <summary>
        /// Draws the scaling into scalingDiagram. UpdateScaling2PointDisplay feeds it the device
        /// and physical limits, SetSensorRange its Unit and SetPhysicalUnit its PhysUnit.
        /// </summary>
        private readonly Scaling2PointDiagram scaling2PointDiagram;

        /// <summary>
        /// Holds a delegate bound to MeasuredValueChangedHandler. Invoking it re-enables the two
        /// sample buttons according to canAcquireData after DisableSampleMeasurement turned them
        /// off.
        /// </summary>
        internal MeasuredValueChangedDelegate MeasuredValueChanged;
        /// <summary>
        /// Source of the value copied by the sample buttons. Its Value is read at click time, so
        /// each click takes whatever value the measurement holds at that moment.
        /// </summary>
        private SampleMeasurement scalingSampleMeasurement;

        /// <summary>
        /// Set once in OnLoad and never reset. Until then OnLayout skips sizing, and the
        /// ScalingFactor and ScalingOffset setters update only the model, not the edit texts.
        /// </summary>
        private bool isLoaded;

		/// <summary>
		/// The control constructor.
		/// </summary>
		public ScalingSettings() {
			// Runs first because the lines below add the diagram to scalingDiagramPanel and style
			// sensorFaktor and sensorOffset, all of which it creates.
			InitializeComponent();

			// The plot is configured in code: legend, title and information box are off and the
			// grid is on, with a white plot area on the system control color.
			this.scalingDiagram = new PlotControlOnlineBase();
            this.scalingDiagram.BackColor = System.Drawing.SystemColors.Control;
            this.scalingDiagram.GridColor = System.Drawing.Color.LightGray;
            this.scalingDiagram.HasLegend = false;
            this.scalingDiagram.HasTitle = false;
            this.scalingDiagram.InformationBoxVisible = false;
            this.scalingDiagram.InformationTextForTooSmallDiagram = "";
            this.scalingDiagram.IsDirty = false;
            this.scalingDiagram.IsGridActive = true;
            this.scalingDiagram.LegendPosition = NPlot.LegendPosition.InsideTopLeft;
            this.scalingDiagram.Name = "scalingDiagram";
            this.scalingDiagram.PlotBackColor = System.Drawing.Color.White;
            this.scalingDiagram.PlotBackImage = null;
            // TabStop false keeps keyboard navigation on the edit fields and off the plot.
            this.scalingDiagram.TabStop = false;
            this.scalingDiagram.Title = "";
            this.scalingDiagram.TrackingAxis = NPlot.TrackingAxis.XAxis;
            // Dock Fill lets the plot follow the panel, whose size the layout control sets.
            this.scalingDiagram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scalingDiagramPanel.Controls.Add(this.scalingDiagram);

            // Must follow the plot setup, because the wrapper receives the finished plot together
            // with this control's LookAndFeel.
            this.scaling2PointDiagram = new Scaling2PointDiagram(this.scalingDiagram, this.LookAndFeel);

            // Bound here so the delegate exists as soon as the control is constructed, before Init
            // is called.
            this.MeasuredValueChanged = new MeasuredValueChangedDelegate(MeasuredValueChangedHandler);

            // Only the two read-only summary editors get the warning icon, default colors and no
            // border; the editable fields keep their designer styling.
            SetTextEditProperties(sensorFaktor);
            SetTextEditProperties(sensorOffset);
		}

        /// <summary>
        /// Used once per summary editor from the constructor. The colors set here are plain system
        /// colors; AdaptToSkin later replaces them with skin-translated ones through the same
        /// SetTextEditSkinColors.
        /// </summary>
        private void SetTextEditProperties(IPETextEdit edit)
        {
            // The warning icon replaces the default error icon, matching the summary validators
            // for factor and offset, which set error text without cancelling.
            edit.ErrorIcon = global::CALVETIX.Visual.Dialogs.Properties.Resources.MessageWarning16;
            SetTextEditSkinColors(edit, SystemColors.ControlText, SystemColors.GrayText);
            edit.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        }

        protected override void OnLoad(EventArgs e)
        {
            // Base OnLoad runs before any measuring, and isLoaded is set only after the first
            // sizing has completed.
            base.OnLoad(e);
            // The first sizing runs here directly, because OnLayout has skipped every pass up to
            // now.
            SetControlMinMaxSizes();
            // From now on every layout pass resizes, and the factor and offset setters also write
            // their edit texts.
            isLoaded = true;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Layout events arrive during InitializeComponent, before the font and skin are final.
            // Sizing is skipped until OnLoad has run once.
            if (!isLoaded) return;
            // Suspending layout stops the size changes made below from raising nested layout
            // passes while this pass is still running.
            SuspendLayout();
            try
            {
                SetControlMinMaxSizes();
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Measures text in the control's font and fixes widths and heights from it, then computes
        /// the control's minimum size from the layout groups' minimum sizes. Because it runs on
        /// every layout pass after load, a changed font or skin takes effect on the next pass.
        /// </summary>
        private void SetControlMinMaxSizes()
        {
            // The large proposed size lets MeasureText return the natural single-line width
            // without wrapping.
            Size proposedSize = new Size(2048, 2048);

            // This sample stands for the widest number expected in a value field: a sign, six
            // significant digits and a two-digit exponent, as produced by G6.
            Size textSize = TextRenderer.MeasureText("-1.23456e-78", Appearance.Font, proposedSize, TextFormatFlags.Default);
            // Eight wide capitals reserve room for the longest unit text the labels should show
            // without clipping.
            Size unitSize = TextRenderer.MeasureText("MMMMMMMM", Appearance.Font, proposedSize, TextFormatFlags.Default);
            // The as-cast yields null when the default look and feel has no skin header painter,
            // which selects the fixed fallback gap below.
            SkinHeaderObjectPainter headerObjectPainter = WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as SkinHeaderObjectPainter;
            // The gap between number and unit follows the skin's header content margin. Without a
            // skin painter it falls back to 20 px in touch mode and 10 px otherwise.
            int spaceGap = headerObjectPainter != null ? (WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? headerObjectPainter.Element.ActualInfo.TouchContentMargins.Width : headerObjectPainter.Element.ActualInfo.ContentMargins.Width) : (WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 20 : 10);

            // Worked example: text 70 + gap 10 + unit 60 + 2 = 142 px. Setting the same minimum
            // and maximum pins each value label to exactly this width, so the four labels line up.
            int width = textSize.Width + spaceGap + unitSize.Width + 2;

            // First group first line
            this.sensorRangeMin.MinimumSize = new Size(width, this.sensorRangeMin.MinimumSize.Height);
            this.sensorRangeMin.MaximumSize = new Size(width, this.sensorRangeMin.MaximumSize.Height);
            // The label gets the same measured unit width that was added into its total width, so
            // the value part keeps the rest.
            this.sensorRangeMin.UnitDisplayWidth = unitSize.Width;


            this.sensorRangeMax.MinimumSize = new Size(width, this.sensorRangeMax.MinimumSize.Height);
            this.sensorRangeMax.MaximumSize = new Size(width, this.sensorRangeMax.MaximumSize.Height);
            this.sensorRangeMax.UnitDisplayWidth = unitSize.Width;

            // The physical limit labels share the range labels' width, so value and unit columns
            // align across both summary groups.
            this.sensorPhysMin.MinimumSize = new Size(width, this.sensorPhysMin.MinimumSize.Height);
            this.sensorPhysMin.MaximumSize = new Size(width, this.sensorPhysMin.MaximumSize.Height);
            this.sensorPhysMin.UnitDisplayWidth = unitSize.Width;

            this.sensorPhysMax.MinimumSize = new Size(width, this.sensorPhysMax.MinimumSize.Height);
            this.sensorPhysMax.MaximumSize = new Size(width, this.sensorPhysMax.MaximumSize.Height);
            this.sensorPhysMax.UnitDisplayWidth = unitSize.Width;

            // First group second line
            width -= unitSize.Width + 2;
            // The factor and offset fields show no unit. They use the label width minus the unit
            // column and its 2 px, which is 142 - 62 = 80 px in the example above.
            this.sensorFaktor.MinimumSize = new Size(width, this.sensorFaktor.MinimumSize.Height);
            this.sensorFaktor.MaximumSize = new Size(width, this.sensorFaktor.MaximumSize.Height);

            this.sensorOffset.MinimumSize = new Size(width, this.sensorOffset.MinimumSize.Height);
            this.sensorOffset.MaximumSize = new Size(width, this.sensorOffset.MaximumSize.Height);

            // Calculate Height of buttons based on maximal text heights
            int height = Math.Max(ipeButtonSetMinimum.PreferredSize.Height, InputMin.PreferredSize.Height);

            // Edits and unit labels get only a minimum height, while the sample buttons get equal
            // minimum and maximum heights, so each button is pinned to the taller of its own and
            // the input edit's preferred height.
            this.InputMin.MinimumSize = new Size(this.InputMin.MinimumSize.Width, height);
            // The unit labels are at least the measured unit width, matching the unit column of
            // the summary labels.
            this.freeSensorMinUnitLabel.MinimumSize = new Size(unitSize.Width, height);
            this.ipeButtonSetMinimum.MinimumSize = new Size(this.ipeButtonSetMinimum.MinimumSize.Width, height);
            this.ipeButtonSetMinimum.MaximumSize = new Size(this.ipeButtonSetMinimum.MaximumSize.Width, height);
            this.InputMax.MinimumSize = new Size(this.InputMax.MinimumSize.Width, height);
            this.freeSensorMaxUnitLabel.MinimumSize = new Size(unitSize.Width, height);
            this.ipeButtonSetMaximum.MinimumSize = new Size(this.ipeButtonSetMaximum.MinimumSize.Width, height);
            this.ipeButtonSetMaximum.MaximumSize = new Size(this.ipeButtonSetMaximum.MaximumSize.Width, height);
            // The physical output edits take the same minimum height, so the input and output
            // columns of the free layout line up row by row.
            this.OutputPhysMin.MinimumSize = new Size(this.OutputPhysMin.MinimumSize.Width, height);
            this.OutputPhysMax.MinimumSize = new Size(this.OutputPhysMax.MinimumSize.Width, height);

            // Get the number of controls to be displayed at same time horizontaly
            int width2 = layoutControlGroup10.MinSize.Width + layoutControlGroup11.MinSize.Width;
            // The panel holding the three mode layouts must be wide enough for the input group and
            // the output group side by side.
            this.ipePanel1.MinimumSize = new Size(width2, layoutControlGroup10.MinSize.Height);
            // A zero maximum width means no width limit in Windows Forms. Only the height is fixed
            // to the input group's minimum height.
            this.ipePanel1.MaximumSize = new Size(0, layoutControlGroup10.MinSize.Height);

            // Calculate minimal Width for 2 Point scaling tab:
            width = Math.Max(width2, layoutControlGroup2.MinSize.Width + scalingDiagramPanel.MinimumSize.Width);

            // Calculate minimal height for 2 Point scaling tab:
            int height2 = layoutControlItem8.MinSize.Height + Math.Max(layoutControlGroup2.MinSize.Height + layoutControlGroup3.MinSize.Height + layoutControlGroup4.MinSize.Height + emptySpaceItem1.MinSize.Height, layoutControlItem1.MinSize.Height);

            // Example: input group 300 plus output group 280 gives 580; summary group 204 plus
            // diagram panel 200 gives 404, so the minimum width is 580. The height is the panel
            // row plus the taller of the stacked summary groups and the diagram item.
            this.MinimumSize = new Size(width, height2);
        }

        /// <summary>
        /// Invoked through the MeasuredValueChanged delegate; it only sets Enabled and does not
        /// read the measurement itself.
        /// </summary>
        private void MeasuredValueChangedHandler()
        {
            // The sample buttons are re-enabled only if Init allowed data acquisition. After a
            // button is used, DisableSampleMeasurement turns them off until the next measured
            // value arrives.
            ipeButtonSetMinimum.Enabled = canAcquireData;
            ipeButtonSetMaximum.Enabled = canAcquireData;
        }

        [ExcludeFromCodeCoverage]
        private void ScalingSettings_VisibleChanged(object sender, EventArgs e) {
            // Hiding the control changes nothing; the layouts are re-applied only when it becomes
            // visible.
            if (Visible) {
                // In the designer all three layouts are shown, so each can be edited.
                if (DesignMode) {
                    ipeLayoutSimpleScaling.Visible = true;
                    ipeLayout2PointScaling.Visible = true;
                    ipeLayoutFactorOffset.Visible = true;
                } else {
                    // This re-applies visibility from the stored mode each time the control is
                    // shown. It does not refresh the edit texts; the ScalingMode setter does that.
                    switch (selectedScalingMode) {
                        // Unlike the ScalingMode setter, an UNKNOWN stored mode matches no case
                        // here and leaves the current layout visibility unchanged.
                        case ScalingCalculator.ScalingCalculatorTabs.Scaling2Point:
                            ipeLayoutSimpleScaling.Visible = true;
                            ipeLayout2PointScaling.Visible = false;
                            ipeLayoutFactorOffset.Visible = false;
                            break;
                        case ScalingCalculator.ScalingCalculatorTabs.Scaling2PointFree:
                            ipeLayout2PointScaling.Visible = true;
                            ipeLayoutSimpleScaling.Visible = false;
                            ipeLayoutFactorOffset.Visible = false;
                            break;
                        case ScalingCalculator.ScalingCalculatorTabs.ScalingFactorOffset:
                            ipeLayoutFactorOffset.Visible = true;
                            ipeLayoutSimpleScaling.Visible = false;
                            ipeLayout2PointScaling.Visible = false;
                            break;
                    }
                }
            }
        }

		/// <summary>
		/// This only stores references. It must run before a sample button is clicked, because the
		/// click handlers read scalingSampleMeasurement without a null check.
		/// </summary>
		internal void Init(ScalingChannelSettings source, SampleMeasurement measurementSource, bool canReadData) {
			// Replaces any earlier references, so calling Init again rebinds the control to
			// another source and measurement.
			this.dataSource = source;
            this.scalingSampleMeasurement = measurementSource;
            // The new flag takes effect at the next MeasuredValueChanged call; the buttons'
            // current Enabled state is left as it is.
            this.canAcquireData = canReadData;
		}

        /// <summary>
        /// Initializes the parameters in the control. This can be used without an remoting interface
        /// </summary>
        /// <param name="sensorMin">minimum value sensor</param>
        /// <param name="sensorMax">maximum value sensor</param>
        /// <param name="factor">factor</param>
        /// <param name="offset">offset</param>
        /// <param name="freeSensorMin">free sensor minimum</param>
        /// <param name="freeSensorMax">free sensor maximum</param>
        public void InitScaling(double sensorMin, double sensorMax, double factor, double offset, double freeSensorMin, double freeSensorMax) {
            // Factor and offset go through the public setters, which also rewrite the Faktor and
            // Offset edits once the control has loaded.
            ScalingFactor = factor;
            ScalingOffset = offset;
            // The device range and the free input points are handed to the model in one call,
            // after factor and offset have been set.
            scaling2Point.InitScaling(sensorMin, sensorMax, freeSensorMin, freeSensorMax);
            // Re-assigning the stored mode is not a no-op. The setter rewrites the edit texts of
            // the selected layout from the values just set and redraws the diagram. The stored
            // field is used because the visibility-based getter yields UNKNOWN while not shown.
            ScalingMode = selectedScalingMode;
        }

		/// <summary>
		/// Get or set the scaling factor.
		/// </summary>
		[Browsable (false)]
		public double ScalingFactor {
			// Reads the model directly, so the result can be NaN when the factor field was cleared
			// or never set.
			get { return this.scaling2Point.Faktor; }
			set {
                // Once loaded, a changed text written below raises Faktor_EditValueChanged, which
                // parses it back into the model and rebuilds the summary.
                this.scaling2Point.Faktor = value;
                // Before OnLoad only the model is updated. The Faktor edit is filled later by
                // UpdateFactorOutputPhysEditTexts when the factor/offset mode is applied.
                if (!isLoaded) return;
				// NaN is shown as an empty field rather than the text "NaN". Faktor_Validating
				// accepts an empty field.
				Faktor.Text = (!double.IsNaN(value)) ? value.ToString() : string.Empty;
			}
		}

		/// <summary>
		/// Get or set the scaling offset.
		/// </summary>
		[Browsable (false)]
		public double ScalingOffset {
			// Same source as ScalingFactor; NaN when the offset field was cleared or never set.
			get { return this.scaling2Point.Offset; }
			set {
                // Once loaded, a changed Offset text written below raises Offset_EditValueChanged,
                // which parses it back into the model.
                this.scaling2Point.Offset = value;
                // Same load guard as ScalingFactor. NaN is shown as an empty field.
                if (!isLoaded) return;
				Offset.Text = (!double.IsNaN(value)) ? value.ToString() : string.Empty;
			}
		}

		/// <summary>
		/// Get the free sensor min.
		/// </summary>
		[Browsable (false)]
		public double FreeSensorMin {
			// The raw lower input point edited in InputMin; PhysicalMinValue scales it in free
			// mode.
			get { return this.scaling2Point.ValueMin; }
		}

		/// <summary>
		/// Get the free sensor max.
		/// </summary>
		[Browsable (false)]
		public double FreeSensorMax {
			// The raw upper input point edited in InputMax; PhysicalMaxValue scales it in free
			// mode.
			get { return this.scaling2Point.ValueMax; }
		}

        #region hidden base members

        /// <summary>
        /// Each member in this region only forwards to the base. Browsable(false) and
        /// EditorBrowsable(Never) keep it out of the designer's property grid and IntelliSense.
        /// Members declared with new are hidden only when the control is used through a
        /// ScalingSettings reference; a Control or XtraUserControl reference still reaches the base
        /// member directly.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new IContainer Container { get { return base.Container; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override ISite Site { get { return base.Site; } set { base.Site = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string AccessibleDefaultActionDescription { get { return base.AccessibleDefaultActionDescription; } set { base.AccessibleDefaultActionDescription = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string AccessibleDescription { get { return base.AccessibleDescription; } set { base.AccessibleDescription = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string AccessibleName { get { return base.AccessibleName; } set { base.AccessibleName = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new AccessibleRole AccessibleRole { get { return base.AccessibleRole; } set { base.AccessibleRole = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override bool AllowDrop { get { return base.AllowDrop; } set { base.AllowDrop = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Point AutoScrollOffset { get { return base.AutoScrollOffset; } set { base.AutoScrollOffset = value; } }

        /// <summary>
        /// AdaptToSkin writes the translated back color through this override, which passes it
        /// straight to the base.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Image BackgroundImage { get { return base.BackgroundImage; } set { base.BackgroundImage = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override ImageLayout BackgroundImageLayout { get { return base.BackgroundImageLayout; } set { base.BackgroundImageLayout = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override BindingContext BindingContext { get { return base.BindingContext; } set { base.BindingContext = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool CanFocus { get { return base.CanFocus; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool CanSelect { get { return base.CanSelect; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool Capture { get { return base.Capture; } set { base.Capture = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool CausesValidation { get { return base.CausesValidation; } set { base.CausesValidation = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Rectangle ClientRectangle { get { return base.ClientRectangle; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Size ClientSize { get { return base.ClientSize; } set { base.ClientSize = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string CompanyName { get { return base.CompanyName; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool ContainsFocus { get { return base.ContainsFocus; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override ContextMenu ContextMenu { get { return base.ContextMenu; } set { base.ContextMenu = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override ContextMenuStrip ContextMenuStrip { get { return base.ContextMenuStrip; } set { base.ContextMenuStrip = value; } }

        /// <summary>
        /// AdaptToSkin and InitToolTipController iterate this property; it returns the base
        /// collection, so they see the real children.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Control.ControlCollection Controls { get { return base.Controls; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool Created { get { return base.Created; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Cursor Cursor { get { return base.Cursor; } set { base.Cursor = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new ControlBindingsCollection DataBindings { get { return base.DataBindings; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Rectangle DisplayRectangle { get { return base.DisplayRectangle; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool Disposing { get { return base.Disposing; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Font Font { get { return base.Font; } set { base.Font = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Color ForeColor { get { return base.ForeColor; } set { base.ForeColor = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new IntPtr Handle { get { return base.Handle; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool HasChildren { get { return base.HasChildren; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new ImeMode ImeMode { get { return base.ImeMode; } set { base.ImeMode = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool IsAccessible { get { return base.IsAccessible; } set { base.IsAccessible = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool IsDisposed { get { return base.IsDisposed; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool IsHandleCreated { get { return base.IsHandleCreated; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool IsMirrored { get { return base.IsMirrored; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine { get { return base.LayoutEngine; } }

        /// <summary>
        /// InitializeComponent assigns the control's name through this forwarding property.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string Name { get { return base.Name; } set { base.Name = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new System.Windows.Forms.Padding Padding { get { return base.Padding; } set { base.Padding = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Size PreferredSize { get { return base.PreferredSize; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string ProductName { get { return base.ProductName; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string ProductVersion { get { return base.ProductVersion; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool RecreatingHandle { get { return base.RecreatingHandle; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Region Region { get { return base.Region; } set { base.Region = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override RightToLeft RightToLeft { get { return base.RightToLeft; } set { base.RightToLeft = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new object Tag { get { return base.Tag; } set { base.Tag = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Control TopLevelControl { get { return base.TopLevelControl; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool UseWaitCursor { get { return base.UseWaitCursor; } set { base.UseWaitCursor = value; } }

        /// <summary>
        /// Visible is re-declared without the hiding attributes, so it stays usable from code and
        /// the designer while the other base members are hidden.
        /// </summary>
        public new bool Visible { get { return base.Visible; } set { base.Visible = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override bool AutoSize { get { return base.AutoSize; } set { base.AutoSize = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new AutoSizeMode AutoSizeMode { get { return base.AutoSizeMode; } set { base.AutoSizeMode = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override AutoValidate AutoValidate { get { return base.AutoValidate; } set { base.AutoValidate = value; } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new System.Windows.Forms.BorderStyle BorderStyle { get { return base.BorderStyle; } set { base.BorderStyle = value; } }

        /// <summary>
        /// SetControlMinMaxSizes measures text with Appearance.Font through this property, which
        /// returns the base appearance object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new AppearanceObject Appearance { get { return base.Appearance; } }

        /// <summary>
        /// The constructor passes this look and feel to Scaling2PointDiagram; it is the base
        /// container look and feel.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel { get { return base.LookAndFeel; } }

        /// <summary>
        /// Builds the exception raised when a not supported event is subscribed.
        /// </summary>
        /// <param name="eventName">name of the event</param>
        /// <returns>Exception</returns>
        private static Exception UnsupportedEvent(string eventName) {
            // Every hidden event below throws on both subscribe and unsubscribe, so any attempt to
            // attach a handler fails immediately instead of being silently ignored.
            return new Exception(string.Format("The ScalingSettings does not support the {0} Event.", eventName));
        }

        /// <summary>
        /// The event accessors throw on add and remove, so even a += inside this class fails.
        /// Events left unhidden, such as VisibleChanged, which InitializeComponent subscribes, work
        /// as usual, and through a base-type reference the base events are reached and can be
        /// subscribed.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler BackColorChanged { add { throw UnsupportedEvent("BackColorChanged"); } remove { throw UnsupportedEvent("BackColorChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageChanged { add { throw UnsupportedEvent("BackgroundImageChanged"); } remove { throw UnsupportedEvent("BackgroundImageChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageLayoutChanged { add { throw UnsupportedEvent("BackgroundImageLayoutChanged"); } remove { throw UnsupportedEvent("BackgroundImageLayoutChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler BindingContextChanged { add { throw UnsupportedEvent("BindingContextChanged"); } remove { throw UnsupportedEvent("BindingContextChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler CausesValidationChanged { add { throw UnsupportedEvent("CausesValidationChanged"); } remove { throw UnsupportedEvent("CausesValidationChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event UICuesEventHandler ChangeUICues { add { throw UnsupportedEvent("ChangeUICues"); } remove { throw UnsupportedEvent("ChangeUICues"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Click { add { throw UnsupportedEvent("Click"); } remove { throw UnsupportedEvent("Click"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ClientSizeChanged { add { throw UnsupportedEvent("ClientSizeChanged"); } remove { throw UnsupportedEvent("ClientSizeChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuChanged { add { throw UnsupportedEvent("ContextMenuChanged"); } remove { throw UnsupportedEvent("ContextMenuChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuStripChanged { add { throw UnsupportedEvent("ContextMenuStripChanged"); } remove { throw UnsupportedEvent("ContextMenuStripChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlAdded { add { throw UnsupportedEvent("ControlAdded"); } remove { throw UnsupportedEvent("ControlAdded"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlRemoved { add { throw UnsupportedEvent("ControlRemoved"); } remove { throw UnsupportedEvent("ControlRemoved"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler CursorChanged { add { throw UnsupportedEvent("CursorChanged"); } remove { throw UnsupportedEvent("CursorChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler DockChanged { add { throw UnsupportedEvent("DockChanged"); } remove { throw UnsupportedEvent("DockChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler DoubleClick { add { throw UnsupportedEvent("DoubleClick"); } remove { throw UnsupportedEvent("DoubleClick"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event DragEventHandler DragDrop { add { throw UnsupportedEvent("DragDrop"); } remove { throw UnsupportedEvent("DragDrop"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event DragEventHandler DragEnter { add { throw UnsupportedEvent("DragEnter"); } remove { throw UnsupportedEvent("DragEnter"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler DragLeave { add { throw UnsupportedEvent("DragLeave"); } remove { throw UnsupportedEvent("DragLeave"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event DragEventHandler DragOver { add { throw UnsupportedEvent("DragOver"); } remove { throw UnsupportedEvent("DragOver"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler EnabledChanged { add { throw UnsupportedEvent("EnabledChanged"); } remove { throw UnsupportedEvent("EnabledChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Enter { add { throw UnsupportedEvent("Enter"); } remove { throw UnsupportedEvent("Enter"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler FontChanged { add { throw UnsupportedEvent("FontChanged"); } remove { throw UnsupportedEvent("FontChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ForeColorChanged { add { throw UnsupportedEvent("ForeColorChanged"); } remove { throw UnsupportedEvent("ForeColorChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event GiveFeedbackEventHandler GiveFeedback { add { throw UnsupportedEvent("GiveFeedback"); } remove { throw UnsupportedEvent("GiveFeedback"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler GotFocus { add { throw UnsupportedEvent("GotFocus"); } remove { throw UnsupportedEvent("GotFocus"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler HandleCreated { add { throw UnsupportedEvent("HandleCreated"); } remove { throw UnsupportedEvent("HandleCreated"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler HandleDestroyed { add { throw UnsupportedEvent("HandleDestroyed"); } remove { throw UnsupportedEvent("HandleDestroyed"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event HelpEventHandler HelpRequested { add { throw UnsupportedEvent("HelpRequested"); } remove { throw UnsupportedEvent("HelpRequested"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ImeModeChanged { add { throw UnsupportedEvent("ImeModeChanged"); } remove { throw UnsupportedEvent("ImeModeChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event InvalidateEventHandler Invalidated { add { throw UnsupportedEvent("Invalidated"); } remove { throw UnsupportedEvent("Invalidated"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyDown { add { throw UnsupportedEvent("KeyDown"); } remove { throw UnsupportedEvent("KeyDown"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event KeyPressEventHandler KeyPress { add { throw UnsupportedEvent("KeyPress"); } remove { throw UnsupportedEvent("KeyPress"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyUp { add { throw UnsupportedEvent("KeyUp"); } remove { throw UnsupportedEvent("KeyUp"); } }

        /// <summary>
        /// Layout is hidden, so layout work goes through the OnLayout override, which this event
        /// declaration does not affect.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event LayoutEventHandler Layout { add { throw UnsupportedEvent("Layout"); } remove { throw UnsupportedEvent("Layout"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Leave { add { throw UnsupportedEvent("Leave"); } remove { throw UnsupportedEvent("Leave"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler LocationChanged { add { throw UnsupportedEvent("LocationChanged"); } remove { throw UnsupportedEvent("LocationChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler LostFocus { add { throw UnsupportedEvent("LostFocus"); } remove { throw UnsupportedEvent("LostFocus"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler MarginChanged { add { throw UnsupportedEvent("MarginChanged"); } remove { throw UnsupportedEvent("MarginChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler MouseCaptureChanged { add { throw UnsupportedEvent("MouseCaptureChanged"); } remove { throw UnsupportedEvent("MouseCaptureChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseClick { add { throw UnsupportedEvent("MouseClick"); } remove { throw UnsupportedEvent("MouseClick"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDoubleClick { add { throw UnsupportedEvent("MouseDoubleClick"); } remove { throw UnsupportedEvent("MouseDoubleClick"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDown { add { throw UnsupportedEvent("MouseDown"); } remove { throw UnsupportedEvent("MouseDown"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler MouseEnter { add { throw UnsupportedEvent("MouseEnter"); } remove { throw UnsupportedEvent("MouseEnter"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler MouseHover { add { throw UnsupportedEvent("MouseHover"); } remove { throw UnsupportedEvent("MouseHover"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler MouseLeave { add { throw UnsupportedEvent("MouseLeave"); } remove { throw UnsupportedEvent("MouseLeave"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseMove { add { throw UnsupportedEvent("MouseMove"); } remove { throw UnsupportedEvent("MouseMove"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseUp { add { throw UnsupportedEvent("MouseUp"); } remove { throw UnsupportedEvent("MouseUp"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseWheel { add { throw UnsupportedEvent("MouseWheel"); } remove { throw UnsupportedEvent("MouseWheel"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Move { add { throw UnsupportedEvent("Move"); } remove { throw UnsupportedEvent("Move"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler PaddingChanged { add { throw UnsupportedEvent("PaddingChanged"); } remove { throw UnsupportedEvent("PaddingChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event PaintEventHandler Paint { add { throw UnsupportedEvent("Paint"); } remove { throw UnsupportedEvent("Paint"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ParentChanged { add { throw UnsupportedEvent("ParentChanged"); } remove { throw UnsupportedEvent("ParentChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event PreviewKeyDownEventHandler PreviewKeyDown { add { throw UnsupportedEvent("PreviewKeyDown"); } remove { throw UnsupportedEvent("PreviewKeyDown"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp { add { throw UnsupportedEvent("QueryAccessibilityHelp"); } remove { throw UnsupportedEvent("QueryAccessibilityHelp"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event QueryContinueDragEventHandler QueryContinueDrag { add { throw UnsupportedEvent("QueryContinueDrag"); } remove { throw UnsupportedEvent("QueryContinueDrag"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler RegionChanged { add { throw UnsupportedEvent("RegionChanged"); } remove { throw UnsupportedEvent("RegionChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Resize { add { throw UnsupportedEvent("Resize"); } remove { throw UnsupportedEvent("Resize"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler RightToLeftChanged { add { throw UnsupportedEvent("RightToLeftChanged"); } remove { throw UnsupportedEvent("RightToLeftChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler StyleChanged { add { throw UnsupportedEvent("StyleChanged"); } remove { throw UnsupportedEvent("StyleChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler SystemColorsChanged { add { throw UnsupportedEvent("SystemColorsChanged"); } remove { throw UnsupportedEvent("SystemColorsChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler TabIndexChanged { add { throw UnsupportedEvent("TabIndexChanged"); } remove { throw UnsupportedEvent("TabIndexChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler TabStopChanged { add { throw UnsupportedEvent("TabStopChanged"); } remove { throw UnsupportedEvent("TabStopChanged"); } }

        /// <summary>
        /// Hiding this control's text event does not touch the child edits, whose EditValueChanged
        /// and Validating events the designer subscribes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler TextChanged { add { throw UnsupportedEvent("TextChanged"); } remove { throw UnsupportedEvent("TextChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Validated { add { throw UnsupportedEvent("Validated"); } remove { throw UnsupportedEvent("Validated"); } }

        /// <summary>
        /// Validating of this control is hidden; the per-field Validating handlers belong to the
        /// child edits and labels and are unaffected.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event CancelEventHandler Validating { add { throw UnsupportedEvent("Validating"); } remove { throw UnsupportedEvent("Validating"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event ScrollEventHandler Scroll { add { throw UnsupportedEvent("Scroll"); } remove { throw UnsupportedEvent("Scroll"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler AutoSizeChanged { add { throw UnsupportedEvent("AutoSizeChanged"); } remove { throw UnsupportedEvent("AutoSizeChanged"); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler AutoValidateChanged { add { throw UnsupportedEvent("AutoValidateChanged"); } remove { throw UnsupportedEvent("AutoValidateChanged"); } }

        /// <summary>
        /// With Load hidden, the load-time sizing lives in the OnLoad override; subscribing to Load
        /// from this class would throw.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Load { add { throw UnsupportedEvent("Load"); } remove { throw UnsupportedEvent("Load"); } }

        #endregion hidden base members

		#region skin support
		/// <summary>
		/// Adpats the control to the given skin.
		/// </summary> 
		/// <param name="currentSkin">the skin to apply to the control</param> 
		public virtual void AdaptToSkin(Skin currentSkin) {
			// The system control color is mapped through the skin so the control background
			// matches the skin's control color.
			Color controlBackColor = currentSkin.TranslateColor(SystemColors.Control);
			this.BackColor = controlBackColor;

			// In the designer setup ipeLayout1 is the only direct child, so the skin reaches the
			// fields only if it forwards the call.
			foreach (Control control in this.Controls) {
				// Children are matched by interface name, so a child implementing any interface
				// called ISkinAdaption is cast. The cast would throw if that interface is not this
				// ISkinAdaption.
				if (control.GetType().GetInterface("ISkinAdaption") != null)
					((ISkinAdaption)control).AdaptToSkin(currentSkin);
			}

            // Adapt the diagram control
			this.scalingDiagram.BackColor = controlBackColor;
			// The diagram is drawn by NPlot outside the skin system. It needs the translated back
			// color and an explicit redraw.
			this.scalingDiagram.DrawAll();

            // Read-only text uses the skin's control text color and disabled text the skin's gray
            // text color.
            Color enabledTextColor = currentSkin.TranslateColor(SystemColors.ControlText);
            Color disabledTextColor = currentSkin.TranslateColor(SystemColors.GrayText);

            // The two summary fields are read-only editors. Their read-only and disabled fore
            // colors are re-translated so they stay readable under the new skin.
            SetTextEditSkinColors(sensorFaktor, enabledTextColor, disabledTextColor);
            SetTextEditSkinColors(sensorOffset, enabledTextColor, disabledTextColor);
        }

        /// <summary>
        /// The UseForeColor flags are needed; without them the appearance objects keep the editor's
        /// default colors and the assigned fore colors are ignored.
        /// </summary>
        private void SetTextEditSkinColors(IPETextEdit edit, Color enabledTextColor, Color disabledTextColor)
        {
            edit.Properties.AppearanceReadOnly.ForeColor = enabledTextColor;
            edit.Properties.AppearanceDisabled.ForeColor = disabledTextColor;
            edit.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            edit.Properties.AppearanceDisabled.Options.UseForeColor = true;
        }

        #endregion skin support

        /// <summary>
        /// Internal control function.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
		    foreach (Control control in this.Controls) {
			    // Tooltip controllers are passed only to direct children that implement
			    // IToolTipController. Nested controls are reached only if those children forward
			    // it.
			    if (control.GetType().GetInterface("IToolTipController") != null)
				    ((IToolTipController)control).InitToolTipController(controller);
            }
        }

        /// <summary>
        /// Update sensor specific data.
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// Set the physical unit of the scaling controls.
        /// </summary>
        /// <param name="type">type of physical unit</param>
        /// <param name="unit">Unit for display</param>
        public void SetPhysicalUnit(PhysicalDimensionTypes type, string unit) {
            // Stored first because every refresh below formats with requestedUnit and parses with
            // unitType.
            this.requestedUnit = unit;
            this.unitType = type;
            // Only the physical labels take the dimension type. The sensor range labels keep the
            // unit passed to SetSensorRange.
            this.sensorPhysMin.PhysicalDimension = this.sensorPhysMax.PhysicalDimension = this.unitType;
            // The stored numbers are not converted: a physical minimum of 1 shown as 1 V is shown
            // as 1 mV after switching to mV. ChangePhysicalUnit is the method that converts the
            // model values.
            this.sensorPhysMin.Unit = this.sensorPhysMax.Unit = this.scaling2PointDiagram.PhysUnit = unit;
            // All three mode layouts are refreshed, not just the visible one, so switching modes
            // later shows values in the new unit.
            UpdateOutputPhysEditTexts();
            // Each changed text write feeds back through its change handler, which parses it with
            // the new unit and dimension and leaves the model as it is when the parsed number
            // equals the stored one.
            UpdateFreeOutputPhysEditTexts();
            UpdateScaling2PointSensorInformation();
            UpdateFactorOutputPhysEditTexts();
            // The diagram redraw comes last, so it draws with the new physical unit.
            UpdateScaling2PointDisplay();
        }

        /// <summary>
        /// Set the sensor range on the scaling controls.
        /// </summary>
        /// <param name="min">minimum value of the sensor</param>
        /// <param name="max">maximum value of the sensor</param>
        /// <param name="unit">unit for display</param>
        public void SetSensorRange(double min, double max, string unit) {
            // The range labels keep this unit until the next call; SetPhysicalUnit does not touch
            // them.
            this.sensorRangeMin.Unit = this.sensorRangeMax.Unit = unit;
            // Example: SetSensorRange(0, 10, "V") shows 0 V and 10 V in the range labels.
            this.sensorRangeMin.Value = new ValueWithUnit(min, unit).Value;
            this.sensorRangeMax.Value = new ValueWithUnit(max, unit).Value;
            // The model gets the raw min and max. The labels above receive the value read back
            // through ValueWithUnit with the same unit.
            this.scaling2Point.SetDeviceMinMax(min, max);
            // UNKNOWN is treated like simple scaling, so the simple output fields still get texts
            // when no layout is visible yet.
            switch (ScalingMode) {
                case ScalingCalculator.ScalingCalculatorTabs.UNKNOWN:
                case ScalingCalculator.ScalingCalculatorTabs.Scaling2Point:
                    UpdateOutputPhysEditTexts();
                    break;
                case ScalingCalculator.ScalingCalculatorTabs.Scaling2PointFree:
                    UpdateFreeOutputPhysEditTexts();
                    break;
                case ScalingCalculator.ScalingCalculatorTabs.ScalingFactorOffset:
                    UpdateFactorOutputPhysEditTexts();
                    break;
            }
            // The free-mode raw inputs are in sensor units, so their unit labels and the diagram's
            // Unit take this unit while physical fields keep requestedUnit.
            this.scaling2PointDiagram.Unit = this.freeSensorMinUnitLabel.Text = this.freeSensorMaxUnitLabel.Text = unit;
            // Rebuilding the summary here also raises SettingsChanged for the new range.
            UpdateScaling2PointSensorInformation();
            UpdateScaling2PointDisplay();
        }

        /// <summary>
        /// Update the scaling sensor controls in the scaling2 point tab after an user input. Factor, Offset, sensor min 
        /// and max are updated.
        /// </summary>
        private void UpdateScaling2PointSensorInformation() {
            // Both sensor range labels are converted with the unit of sensorRangeMin.
            // SetSensorRange always gives both labels the same unit.
            this.sensorRangeMin.Value = new ValueWithUnit(this.scaling2Point.DeviceMin, this.sensorRangeMin.Unit).Value;
            this.sensorRangeMax.Value = new ValueWithUnit(this.scaling2Point.DeviceMax, this.sensorRangeMin.Unit).Value;
            // The physical limit labels are built in requestedUnit, matching the units assigned to
            // them by SetPhysicalUnit.
            this.sensorPhysMin.Value = new ValueWithUnit(this.scaling2Point.PhysMin, requestedUnit).Value;
            this.sensorPhysMax.Value = new ValueWithUnit(this.scaling2Point.PhysMax, requestedUnit).Value;
            // A NaN factor clears the field instead of formatting NaN; other values are passed
            // with a G6 pattern to the editor's own formatting helper.
            if (double.IsNaN(ScalingFactor)) this.sensorFaktor.Text = string.Empty;
            else this.sensorFaktor.SetOptimalNumericValueRepresentation("{0:G6}", ScalingFactor);
            // The summary fields are read-only and never edited by the user. Marking them modified
            // forces DoValidate to run the Validating handlers, which attach the warning text.
            this.sensorFaktor.IsModified = true;
            this.sensorFaktor.DoValidate();
            // Offset follows the same NaN rule as the factor.
            if (double.IsNaN(ScalingOffset)) this.sensorOffset.Text = string.Empty;
            else this.sensorOffset.SetOptimalNumericValueRepresentation("{0:G6}", ScalingOffset);
            this.sensorOffset.IsModified = true;
            this.sensorOffset.DoValidate();
            // This is raised after every model change from any edit, and also from SetPhysicalUnit
            // and SetSensorRange.
            if (SettingsChanged != null) SettingsChanged(this, new EventArgs());
        }

        [ExcludeFromCodeCoverage]
        private void sensorPhysMin_Validating(object sender, CancelEventArgs e)
        {
            // Cancelling keeps the error shown on the label while the physical minimum is
            // infinite, for example when the sampled input points coincide.
            if (double.IsInfinity(scaling2Point.PhysMin)) {
                // The same resource message is used for the maximum, so both labels show identical
                // text for an infinite limit.
                sensorPhysMin.ErrorText = Properties.Resources.ERROR_PHYS_INFINITY;
                e.Cancel = true;
            }
		}

        [ExcludeFromCodeCoverage]
        private void sensorPhysMax_Validating(object sender, CancelEventArgs e)
        {
			// Same check as the minimum, against the model's PhysMax.
			if (double.IsInfinity(scaling2Point.PhysMax)) {
                sensorPhysMax.ErrorText = Properties.Resources.ERROR_PHYS_INFINITY;
                e.Cancel = true;
			}
		}

        [ExcludeFromCodeCoverage]
        private void sensorFaktor_Validating(object sender, CancelEventArgs e)
        {
			// A factor of zero or infinity only sets the warning text. Validation is not
			// cancelled, so focus is not held on the read-only field.
			if (double.IsInfinity(scaling2Point.Faktor) || scaling2Point.Faktor == 0) {
                // The check reads the model, not the field text, so a zero factor is flagged
                // however it arose, from any of the three modes.
                sensorFaktor.ErrorText = Properties.Resources.ERROR_FACTOR_INVALID;
            }
		}

        [ExcludeFromCodeCoverage]
        private void sensorOffset_Validating(object sender, CancelEventArgs e)
        {
			// Only an infinite offset is flagged. A NaN offset is shown as an empty field by
			// UpdateScaling2PointSensorInformation instead.
			if (double.IsInfinity(scaling2Point.Offset)) {
                sensorOffset.ErrorText = Properties.Resources.ERROR_OFFSET_INFINITY;
			}
		}

        /// <summary>
        /// Disables the Sample measurement set buttons.
        /// </summary>
        public void DisableSampleMeasurement()
        {
            // Chained assignment disables both buttons together; only MeasuredValueChangedHandler
            // turns them back on.
            this.ipeButtonSetMinimum.Enabled = this.ipeButtonSetMaximum.Enabled = false;
        }

        #region 2 Point scaling

        /// <summary>
        /// Build the display value with unit as string representation. It formats the value as 
        /// G9 and appends the unit. If value is NaN string empty string is returned.
        /// </summary>
        /// <param name="val">Value to be displayed</param>
        /// <param name="requestedUnit">requested unit</param>
        /// <returns>string</returns>
        public static string DisplayValueWithUnit(double val, string requestedUnit) {
            // G9 keeps up to nine significant digits. For example, 0.1 with unit "V" gives "0.1
            // V", and 1234567891 gives "1.23456789E+09 V".
            if (double.IsNaN(val)) return string.Empty;
            else return string.Format("{0:G9} {1}", val, requestedUnit);
        }

        /// <summary>
        /// Build the display value with unit as string representation. It formats the value as 
        /// G9 and appends the unit. If value is NaN empty string is returned. If the val is 
        /// already converted requestedUnit and val must be the same.
        /// </summary>
        /// <param name="val">Value to be displayed</param>
        /// <param name="requestedUnit">requested unit</param>
        /// <returns>string</returns>
        public static string DisplayValueWithUnit(ValueWithUnit val, string requestedUnit) {
            // The value is converted to requestedUnit before formatting. An incompatible unit
            // makes ValueAs fail or yield NaN, depending on ValueWithUnit.
            if (double.IsNaN(val.Value)) return string.Empty;
            else return DisplayValueWithUnit(val.ValueAs(requestedUnit), requestedUnit);
        }

        /// <summary>
        /// Update the setup of the scaling2 point diagram.
        /// </summary>
        private void UpdateScaling2PointDisplay() {
            // The null check matters because the ScalingMode setter and SetPhysicalUnit may run
            // before the constructor has created the diagram.
            if (scaling2PointDiagram != null) {
                 // In free mode the diagram still gets the device range and the physical range
                 // derived for it, not the raw input points.
                 this.scaling2PointDiagram.UpdateScaling(this.scaling2Point.DeviceMin, this.scaling2Point.DeviceMax, this.scaling2Point.PhysMin, this.scaling2Point.PhysMax);
            }
        }

        /// <summary>
        /// Build the display string from a ValueWithUnit.
        /// </summary>
        /// <param name="val">ValueWithUnit</param>
        /// <returns>string</returns>
        private string Value2DisplayString(ValueWithUnit val) {
            // Converts into requestedUnit before formatting; used by the Validating handlers to
            // rewrite entries that had a unit added.
            return DisplayValueWithUnit(val, this.requestedUnit);
        }

        /// <summary>
        /// Build the display string for a value. The given value is considered requestedUnit.
        /// <param name="val">value</param>
        /// <returns>string</returns>
        /// </summary>
        private string DisplayValueString(double val) {
            // No conversion happens here; the value must already be in requestedUnit. Example: 2.5
            // with unit bar gives 2.5 bar.
            return DisplayValueWithUnit(val, this.requestedUnit);
        }

        /// <summary>
        /// Update the output physical display edit controls in the Simple Scaling Tab.
        /// </summary>
        private void UpdateOutputPhysEditTexts() {
            // Both texts feed back into OutputPhysMinSimple_EditValueChanged and its Max twin,
            // which parse them and write the model only on a different value.
            this.OutputPhysMinSimple.Text = DisplayValueString(this.scaling2Point.PhysMin);
            this.OutputPhysMaxSimple.Text = DisplayValueString(this.scaling2Point.PhysMax);
        }

        /// <summary>
        /// Converts the string representation to an value with unit. As the user may not give 
        /// a unit the requested unit of the controller must be added manually. unitSet is set 
        /// to true if the unit has to be added.
        /// </summary>
        /// <param name="text">string representation of value</param>
        /// <param name="unitSet">True is unit has not be set as its not given in text</param>
        /// <returns>ValueWithUnit</returns>
        private ValueWithUnit GetValueWithUnit(string text, out bool unitSet) {
            // Defaults to false, so a text that carries its own unit is left as typed by the
            // Validating handlers.
            unitSet = false;
            // The first parse takes the text as typed; an empty UnitString on the result marks an
            // entry without unit.
            ValueWithUnit vwu = new ValueWithUnit(text);

            // A plain number such as "5" has no unit. It is re-parsed as "5 <requestedUnit>" with
            // the panel's dimension type, so later conversion has a unit to work with.
            if (vwu.UnitString == string.Empty)
            {
                // Example: "5" with requestedUnit mV is parsed again as "5 mV", with unitType as
                // the dimension.
                vwu = new ValueWithUnit(text + " " + requestedUnit, this.unitType);
                unitSet = true;
            }
            return vwu;
        }

        /// <summary>
        /// Converts the text to a double value with the unit conversion.
        /// If the text has no unit a unit is added.
        /// If the units are not compatible NaN is returned.
        /// </summary>
        /// <param name="text">string representation</param>
        /// <param name="inUnitType">Unit type</param>
        /// <param name="unit">Unit string </param>
        /// <returns>double: The unit represented double value</returns>
        private double TextToUnitValue(string text, PhysicalDimensionTypes inUnitType, string unit) {
            // An empty field means "not set" and becomes NaN. It is never treated as zero.
            if (string.IsNullOrEmpty(text)) return double.NaN;
            bool unitSet;
            ValueWithUnit vwu = GetValueWithUnit(text, out unitSet);
            // With no expected dimension, the value is converted directly to the target unit
            // without a type check.
            if (inUnitType == PhysicalDimensionTypes.UNKNOWN)
            {
                // Example: with UNKNOWN expected, "500 mV" and target unit V gives 0.5.
                return vwu.ValueAs(unit);
            }
            else if (vwu.UnitType != inUnitType && (vwu.UnitType != PhysicalDimensionTypes.Undefined || inUnitType != PhysicalDimensionTypes.UNKNOWN) && (vwu.UnitType != PhysicalDimensionTypes.UNKNOWN || inUnitType != PhysicalDimensionTypes.Undefined)) {
                return double.NaN;
            }
            // Matching dimensions reach the conversion into the target unit.
            return vwu.ValueAs(unit);
        }

        /// <summary>
        /// The text of the OutputPhysMinSimple display has changed. Set the physical minimum
        /// value in the scaling of the data source.
        /// </summary>
        private void OutputPhysMinSimple_EditValueChanged(object sender, EventArgs e) {
            // The empty catch leaves the model unchanged when parsing or conversion throws; the
            // Validating handler is where such text gets an error message.
            try {
                double val = TextToUnitValue(this.OutputPhysMinSimple.Text, this.unitType, this.requestedUnit);
                // The comparison prevents re-entrant updates when the text is rewritten with the
                // same value. NaN never equals NaN, so an empty or invalid field re-applies NaN
                // and refreshes everything on each change.
                if (scaling2Point.PhysMin != val) {
                    // The model is written first, so the summary and diagram below read the new
                    // physical minimum.
                    scaling2Point.PhysMin = val;
                    UpdateScaling2PointSensorInformation();
                    UpdateScaling2PointDisplay();
                }
            } catch {
            }
        }

        /// <summary>
        /// Validate the text of the OutputPhysMinSimple as an value with possible
        /// unit or numerical value without unit. If there is no unit the unit is 
        /// added to the text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void OutputPhysMinSimple_Validating(object sender, CancelEventArgs e) {
            bool unitSet;

            try {
                // An empty field passes; the change handler turns it into NaN.
                if (string.IsNullOrEmpty(this.OutputPhysMinSimple.Text))
                    return;

                // It is allowed to enter no unit - In this case the unit is added again.
                ValueWithUnit vwu = GetValueWithUnit(this.OutputPhysMinSimple.Text, out unitSet);
                // A unit of another dimension is rejected only when the panel has a known
                // dimension. With UNKNOWN or UNDEFINED, any unit passes.
                if (vwu.UnitType != unitType && (unitType != PhysicalDimensionTypes.UNKNOWN) 
                        && (unitType != PhysicalDimensionTypes.Undefined)) {
                    // Cancelling keeps focus in the field until the entry is corrected.
                    this.OutputPhysMinSimple.ErrorText = CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                    e.Cancel = true;
                } else if (unitSet) {
                    // The text is rewritten only when the unit was added. An entry that already
                    // has a unit is left as the user typed it.
                    this.OutputPhysMinSimple.Text = Value2DisplayString(vwu);
                }
            } catch (Exception exc) {
                // Parse errors from ValueWithUnit are shown with their own message.
                this.OutputPhysMinSimple.ErrorText = exc.Message;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The text of the OutputPhysMaxSimple display has changed. Set the physical maximum
        /// value in the scaling of the data source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void OutputPhysMaxSimple_EditValueChanged(object sender, EventArgs e) {
            try {				
                double val = TextToUnitValue(this.OutputPhysMaxSimple.Text, this.unitType, this.requestedUnit);
				// Same rule as the minimum: equal values are skipped, NaN always re-applies.
				if (scaling2Point.PhysMax != val) {
					// Written before the refreshes so they read the new maximum.
					scaling2Point.PhysMax = val;
                    UpdateScaling2PointSensorInformation();
	                UpdateScaling2PointDisplay();
				}
            } catch {
            }
	    }

        /// <summary>
        /// Validate the text of the OutputPhysMaxSimple as an value with possible
        /// unit or numerical value without unit. If there is no unit the unit is 
        /// added to the text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void OutputPhysMaxSimple_Validating(object sender, CancelEventArgs e) {
            bool unitSet;
            
            try {
                if (string.IsNullOrEmpty(this.OutputPhysMaxSimple.Text))
                    return;

                // It is allowed to enter no unit - In this case the unit is added again.
                ValueWithUnit vwu = GetValueWithUnit(this.OutputPhysMaxSimple.Text, out unitSet);
                // Same dimension rule as OutputPhysMinSimple_Validating.
                if (vwu.UnitType != unitType && (unitType != PhysicalDimensionTypes.UNKNOWN)
                        && (unitType != PhysicalDimensionTypes.Undefined)) {
                    this.OutputPhysMaxSimple.ErrorText = CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                    e.Cancel = true;
                } else if (unitSet) {
                    // Only a unit-less entry is rewritten, for example 7 becoming 7 mV when
                    // requestedUnit is mV.
                    this.OutputPhysMaxSimple.Text = Value2DisplayString(vwu);
                }
            } catch (Exception exc) {
                this.OutputPhysMaxSimple.ErrorText = exc.Message;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Converts a string representation to an double value.
        /// </summary>
        /// <param name="text">string representation</param>
        /// <returns>double</returns>
        private static double TextToNumericValue(string text) {
            // Empty text maps to NaN, matching the cleared-field rule of the physical fields.
            if (string.IsNullOrEmpty(text)) return double.NaN;
            double val;
            // A null format provider means the current culture decides the decimal separator, so
            // "1,5" and "1.5" parse differently by locale. Unparsable text gives NaN, not an
            // exception.
            if (double.TryParse(text, NumberStyles.Float, null, out val))
                return val;
            return double.NaN;
        }

        /// <summary>
        /// Update the display in the unit based 2 Point scaling tab.
        /// The min max of the device and the physical min max have to be 
        /// displayed.
        /// </summary>
        private void UpdateFreeOutputPhysEditTexts() {
            // OutMin and OutMax are shown in requestedUnit, formatted G9 with the unit appended.
            this.OutputPhysMin.Text = DisplayValueString(this.scaling2Point.OutMin);
            this.OutputPhysMax.Text = DisplayValueString(this.scaling2Point.OutMax);
            // Raw input values have no unit and are shown as plain G9 numbers. The unit is shown
            // by the separate labels set in SetSensorRange.
            this.InputMin.Text = !double.IsNaN(this.scaling2Point.ValueMin) ? this.scaling2Point.ValueMin.ToString("G9") : string.Empty;
            this.InputMax.Text = !double.IsNaN(this.scaling2Point.ValueMax) ? this.scaling2Point.ValueMax.ToString("G9") : string.Empty;
        }

        /// <summary>
        /// The text in the InputMin edit control changed. Check the validateion
        /// of the input. If the input is not correct (no double) no converion takes place
        /// else update the sensor information and redraw the diagram.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void InputMin_EditValueChanged(object sender, EventArgs e) {
            // The value is taken over only if validation passes. Invalid text leaves the previous
            // model value unchanged.
            if (InputMin.DoValidate()) {
                // Only reached after validation, so the text is empty or parses; an empty field
                // yields NaN.
                double val = TextToNumericValue(this.InputMin.Text);
                // NaN never equals NaN, so clearing the field re-applies NaN on every change.
                if (scaling2Point.ValueMin != val) {
                    // Model first, then summary and diagram, as in the other change handlers.
                    scaling2Point.ValueMin = val;
                    UpdateScaling2PointSensorInformation();
                    UpdateScaling2PointDisplay();
                }
            }
        }

        /// <summary>
        /// Validate the text to give numerical double values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void InputMin_Validating(object sender, CancelEventArgs e) {
            // Empty input passes and later means an unset input point.
            if (string.IsNullOrEmpty(this.InputMin.Text))
                return;
            double val;
            // This uses the same parsing as TextToNumericValue (Float style, current culture), so
            // any text accepted here converts without loss of meaning.
            if (!double.TryParse(this.InputMin.Text, NumberStyles.Float, null, out val)) {
                this.InputMin.ErrorText = CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Manages the text changed event of the InputMax edit control. Updates the data source 
        /// with the new min value and the dispay of the double based scaling diagram.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void InputMax_EditValueChanged(object sender, EventArgs e) {
            // Same flow as InputMin_EditValueChanged: validate, parse, compare, then write and
            // refresh.
            if (InputMax.DoValidate()) {
                double val = TextToNumericValue(this.InputMax.Text);
                if (scaling2Point.ValueMax != val) {
                    scaling2Point.ValueMax = val;
                    UpdateScaling2PointSensorInformation();
                    UpdateScaling2PointDisplay();
                }
            }
        }

        /// <summary>
        /// Validation of the InputMax text control. Its a numerical value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void InputMax_Validating(object sender, CancelEventArgs e) {
            if (string.IsNullOrEmpty(this.InputMax.Text))
                return;
            double val;
            // Same parsing rules as InputMin_Validating.
            if (!double.TryParse(this.InputMax.Text, NumberStyles.Float, null, out val)) {
                this.InputMax.ErrorText = CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Manages the edit value changed on the OuputPhysMinEdit control (unit based 2 Point scaling description tab).
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void OutputPhysMin_EditValueChanged(object sender, EventArgs e) {
            try {
                // Typed text is converted into requestedUnit; example: 250 mV with requestedUnit V
                // stores 0.25.
                double val = TextToUnitValue(this.OutputPhysMin.Text, this.unitType, this.requestedUnit);
                // Same guard as in the simple mode. NaN re-applies on every change.
                if (scaling2Point.OutMin != val) {
                    scaling2Point.OutMin = val;
                    UpdateScaling2PointSensorInformation();
                    UpdateScaling2PointDisplay();
                }
            } catch {
            }
        }

        /// <summary>
        /// Validates the physic min output controls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void OutputPhysMin_Validating(object sender, CancelEventArgs e) {
            bool unitSet;

            try {
                // An empty output passes and becomes NaN in the change handler.
                if (string.IsNullOrEmpty(this.OutputPhysMin.Text))
                    return;

                // It is allowed to enter no unit - In this case the unit is added again.
                ValueWithUnit vwu = GetValueWithUnit(this.OutputPhysMin.Text, out unitSet);

                if (vwu.UnitType != unitType && (unitType != PhysicalDimensionTypes.UNKNOWN)
                        && (unitType != PhysicalDimensionTypes.Undefined)) {
                    // Cancelled with the conversion message only when the panel dimension is known
                    // and the parsed one differs.
                    this.OutputPhysMin.ErrorText = CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                    e.Cancel = true;
                } else if (unitSet) {
                    // A unit-less entry is rewritten with requestedUnit through
                    // Value2DisplayString.
                    this.OutputPhysMin.Text = Value2DisplayString(vwu);
                }
            } catch (Exception exc) {
                // Exceptions from parsing show their own message and keep focus in the field.
                this.OutputPhysMin.ErrorText = exc.Message;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Manages the text changed event on the OuputPhysMinMax control (unit based 2 Point scaling description tab).
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void OutputPhysMax_EditValueChanged(object sender, EventArgs e) {
            try {
                // Mirror of OutputPhysMin_EditValueChanged for the upper output point.
                double val = TextToUnitValue(this.OutputPhysMax.Text, this.unitType, this.requestedUnit);
                if (scaling2Point.OutMax != val) {
                    scaling2Point.OutMax = val;
                    UpdateScaling2PointSensorInformation();
                    UpdateScaling2PointDisplay();
                }
            } catch {
            }
        }

        /// <summary>
        /// Validates the physic max output controls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void OutputPhysMax_Validating(object sender, CancelEventArgs e) {
            bool unitSet;

            try {
                if (string.IsNullOrEmpty(this.OutputPhysMax.Text))
                    return;

                // It is allowed to enter no unit - In this case the unit is added again.
                ValueWithUnit vwu = GetValueWithUnit(this.OutputPhysMax.Text, out unitSet);

                if (vwu.UnitType != unitType && (unitType != PhysicalDimensionTypes.UNKNOWN)
                        && (unitType != PhysicalDimensionTypes.Undefined)) {
                    this.OutputPhysMax.ErrorText = CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                    e.Cancel = true;
                } else if (unitSet) {
                    this.OutputPhysMax.Text = Value2DisplayString(vwu);
                }
            } catch (Exception exc) {
                this.OutputPhysMax.ErrorText = exc.Message;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Build the increment trigger button, set the actual value in to the edit field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void ipeButtonSetMaximum_Click(object sender, EventArgs e) {
            // The sample is copied as text. This raises InputMax_EditValueChanged, which validates
            // it and updates the model before focus moves on.
            this.InputMax.Text = (!double.IsNaN(scalingSampleMeasurement.Value)) ? scalingSampleMeasurement.Value.ToString("G9") : string.Empty;
            // Focus jumps to the matching physical output, so the user can enter the physical
            // value for the point just sampled.
            this.OutputPhysMax.Focus();
            // One click takes one sample. The buttons stay disabled until MeasuredValueChanged
            // re-enables them.
            DisableSampleMeasurement();
        }

        /// <summary>
        /// Build the decrement trigger button, set the actual value into the edit field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void ipeButtonSetMinimum_Click(object sender, EventArgs e) {
            // A NaN sample clears InputMin, which sets the model's ValueMin to NaN through the
            // change handler.
            this.InputMin.Text = (!double.IsNaN(scalingSampleMeasurement.Value)) ? scalingSampleMeasurement.Value.ToString("G9") : string.Empty;
            this.OutputPhysMin.Focus();
            DisableSampleMeasurement();
        }

        #endregion  2 Point Scaling
        #region factor / offset scaling

        /// <summary>
        /// Update the factor offset display according to the stored values.
        /// </summary>
        private void UpdateFactorOutputPhysEditTexts() {
            // Uses the default ToString instead of G9, so the full round-trip precision of the
            // stored double is shown for direct editing.
            this.Faktor.Text = !double.IsNaN(ScalingFactor) ? ScalingFactor.ToString() : string.Empty;
            // A changed Offset text raises Offset_EditValueChanged, which validates and re-applies
            // the value.
            this.Offset.Text = !double.IsNaN(ScalingOffset) ? ScalingOffset.ToString() : string.Empty;
        }

        /// <summary>
        /// The text of the Faktor edit has been changed by user. Update the physical outputs.
        /// </summary>
        private void Faktor_EditValueChanged(object sender, EventArgs e) {
            // A cancelled validation leaves the model's factor as it was.
            if (Faktor.DoValidate()) {
                // No equality guard here. Every validated change re-applies the factor and
                // refreshes all dependent displays.
                scaling2Point.Faktor = TextToNumericValue(this.Faktor.Text);
                // Rebuilds the summary from the new factor and raises SettingsChanged.
                UpdateScaling2PointSensorInformation();
                UpdateScaling2PointDisplay();
            }
        }

        /// <summary>
        /// Validate the string of the Faktor edit. Its a numerical value and not infinity or 
        /// NaN and not equal zero.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void Faktor_Validating(object sender, CancelEventArgs e) {
            // An empty factor passes and becomes NaN in the change handler; the summary field then
            // shows blank.
            if (string.IsNullOrEmpty(this.Faktor.Text))
                return;

            double val;
            // Current-culture parsing, as in TextToNumericValue, so accepted text converts to the
            // same number there.
            if (!double.TryParse(this.Faktor.Text, NumberStyles.Float, null, out val)) {
                this.Faktor.ErrorText = CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                e.Cancel = true;
            } else if (double.IsInfinity(val) || double.IsNaN(val) || val == 0) {
                // Example: 0 or the culture's NaN symbol parse fine but get the except-zero
                // message and keep focus in the field.
                this.Faktor.ErrorText = CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED_EXCEPT_ZERO;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Manage the text changed event of the offset edit. 
        /// </summary>
        private void Offset_EditValueChanged(object sender, EventArgs e) {
            // Same flow as Faktor_EditValueChanged, without an equality check.
            if (Offset.DoValidate()) {
                scaling2Point.Offset = TextToNumericValue(this.Offset.Text);
                UpdateScaling2PointSensorInformation();
                UpdateScaling2PointDisplay();
            }
        }

        /// <summary>
        /// Validate the offset edit text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void Offset_Validating(object sender, CancelEventArgs e) {
            // An empty offset passes and becomes NaN.
            if (string.IsNullOrEmpty(this.Offset.Text))
                return;

            double val;
            if (!double.TryParse(this.Offset.Text, NumberStyles.Float, null, out val)) {
                this.Offset.ErrorText = CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                e.Cancel = true;
            } else if (double.IsInfinity(val) || double.IsNaN(val)) {
                // Unlike the factor, zero is a valid offset; only infinite and NaN values are
                // rejected, with the plain numeric message.
                this.Offset.ErrorText = CALVETIX.Visual.Dialogs.Properties.Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Call it before SetPhysicalUnit: it converts from requestedUnit, which must still hold
        /// the old unit. SetPhysicalUnit then stores the new unit and relabels without converting
        /// again.
        /// </summary>
        public void ChangePhysicalUnit(string unit) {
            double min = scaling2Point.PhysMin;
            double max = scaling2Point.PhysMax;

            // Both limits are assumed to be stored in requestedUnit. For example, 1 in "V"
            // converted to "mV" becomes 1000.
            ValueWithUnit vmin = new ValueWithUnit(min, requestedUnit);
            ValueWithUnit vmax = new ValueWithUnit(max, requestedUnit);
            double conMin = vmin.ValueAs(unit);
            double conMax = vmax.ValueAs(unit);

            scaling2Point.PhysMin = conMin;
            scaling2Point.PhysMax = conMax;

            // Only the model and the diagram change here. The edit texts and the requestedUnit
            // field are not updated in this method.
            UpdateScaling2PointDisplay();
        }

        /// <summary>
        /// A NaN factor or offset makes the result NaN, since the value is computed arithmetically
        /// from them.
        /// </summary>
        internal double PhysicalMinValue
        {
            get
            {
                // The mode is taken from the stored selectedScalingMode field, not the visible
                // layout. In free mode the sampled input minimum is scaled, otherwise the device
                // minimum. Example: factor 2, offset 1, device minimum 0 gives 2·0 + 1 = 1.
                return ((selectedScalingMode == ScalingCalculator.ScalingCalculatorTabs.Scaling2PointFree))
                    ? ScalingFactor * FreeSensorMin + ScalingOffset : ScalingFactor * scaling2Point.DeviceMin
                    + ScalingOffset;
            }
        }

        internal double PhysicalMaxValue
        {
            get
            {
                // Same rule for the maximum. Factor 2, offset 1, device maximum 10 gives 2·10 + 1
                // = 21.
                return ((selectedScalingMode == ScalingCalculator.ScalingCalculatorTabs.Scaling2PointFree))
                    ? ScalingFactor * FreeSensorMax + ScalingOffset : ScalingFactor * scaling2Point.DeviceMax
                    + ScalingOffset;
            }
        }

        #endregion factor / offset scaling

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is the designer's container for non-visual components; child controls
            // such as the diagram are disposed by base.Dispose through the Controls hierarchy.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Hosts scalingDiagram, which the constructor adds at run time; its MinimumSize width
        /// counts toward the control's minimum width.
        /// </summary>
        private IPEPanel scalingDiagramPanel;
        /// <summary>
        /// Read-only, with no tab stop; shows the model's offset and is validated only to attach
        /// the infinity warning.
        /// </summary>
        private IPETextEdit sensorOffset;
        /// <summary>
        /// Read-only summary of the factor; its Validating handler flags zero or infinite factors.
        /// </summary>
        private IPETextEdit sensorFaktor;
        /// <summary>
        /// Simple-mode physical value for the device minimum, typed with or without unit.
        /// </summary>
        private IPETextEdit OutputPhysMinSimple;
        /// <summary>
        /// Shows the sensor unit next to InputMax; set by SetSensorRange.
        /// </summary>
        private IPELabel freeSensorMaxUnitLabel;
        /// <summary>
        /// Raw upper input point in free mode, a plain number without unit.
        /// </summary>
        private IPETextEdit InputMax;
        private IPELabel freeSensorMinUnitLabel;
        /// <summary>
        /// Raw lower input point; the minimum sample button writes into it.
        /// </summary>
        private IPETextEdit InputMin;
        /// <summary>
        /// The sample buttons copy the current measurement into InputMin or InputMax and then
        /// disable themselves.
        /// </summary>
        private IPEButton ipeButtonSetMinimum;
        private IPEButton ipeButtonSetMaximum;
        /// <summary>
        /// Factor/offset mode editors; both accept plain numbers only, without units.
        /// </summary>
        private IPETextEdit Offset;
        private IPETextEdit Faktor;
        private IPETextEdit OutputPhysMaxSimple;
        /// <summary>
        /// Free-mode physical values for the two input points, typed with or without unit.
        /// </summary>
        private IPETextEdit OutputPhysMin;
        private IPETextEdit OutputPhysMax;
        /// <summary>
        /// Summary labels of the model's physical limits, shown in requestedUnit.
        /// </summary>
        private IPEValueUnitLabel sensorPhysMax;
        private IPEValueUnitLabel sensorPhysMin;
        /// <summary>
        /// Summary labels of the device range, shown in the sensor unit.
        /// </summary>
        private IPEValueUnitLabel sensorRangeMin;
        private IPEValueUnitLabel sensorRangeMax;
        /// <summary>
        /// Root layout; in InitializeComponent it is the only control added directly to this
        /// control.
        /// </summary>
        private IPELayout ipeLayout1;
        /// <summary>
        /// Holds the three mode layouts on top of each other; the ScalingMode setter shows one of
        /// them by visibility.
        /// </summary>
        private IPEPanel ipePanel1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        /// <summary>
        /// Layout item of the diagram panel; its minimum height competes with the summary stack in
        /// the control's minimum height.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Layout of the simple mode; its visibility is what the ScalingMode getter tests first.
        /// </summary>
        private IPELayout ipeLayoutSimpleScaling;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private IPELayout ipeLayout2PointScaling;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private IPELayout ipeLayoutFactorOffset;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        /// <summary>
        /// Input group of the free mode; its minimum width plus layoutControlGroup11's gives the
        /// panel's minimum width.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        /// <summary>
        /// Output group of the free mode, placed right of the input group.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        /// <summary>
        /// First of three stacked summary groups; their minimum heights plus emptySpaceItem1 form
        /// one candidate for the minimum height.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Holds ipePanel1 below the diagram; its minimum height is added to the control's minimum
        /// height.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScalingSettings));
            this.scalingDiagramPanel = new IPEPanel();
            this.Offset = new IPETextEdit();
            this.ipeLayoutFactorOffset = new IPELayout();
            this.Faktor = new IPETextEdit();
            this.layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup9 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.sensorPhysMax = new IPEValueUnitLabel();
            this.sensorPhysMin = new IPEValueUnitLabel();
            this.sensorOffset = new IPETextEdit();
            this.ipeLayout1 = new IPELayout();
            this.ipePanel1 = new IPEPanel();
            this.ipeLayout2PointScaling = new IPELayout();
            this.OutputPhysMax = new IPETextEdit();
            this.OutputPhysMin = new IPETextEdit();
            this.ipeButtonSetMaximum = new IPEButton();
            this.ipeButtonSetMinimum = new IPEButton();
            this.freeSensorMaxUnitLabel = new IPELabel();
            this.InputMax = new IPETextEdit();
            this.freeSensorMinUnitLabel = new IPELabel();
            this.InputMin = new IPETextEdit();
            this.layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup10 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup11 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ipeLayoutSimpleScaling = new IPELayout();
            this.OutputPhysMaxSimple = new IPETextEdit();
            this.OutputPhysMinSimple = new IPETextEdit();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.sensorFaktor = new IPETextEdit();
            this.sensorRangeMax = new IPEValueUnitLabel();
            this.sensorRangeMin = new IPEValueUnitLabel();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.scalingDiagramPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Offset.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayoutFactorOffset)).BeginInit();
            this.ipeLayoutFactorOffset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Faktor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensorOffset.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipePanel1)).BeginInit();
            this.ipePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout2PointScaling)).BeginInit();
            this.ipeLayout2PointScaling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputMax.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputMin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayoutSimpleScaling)).BeginInit();
            this.ipeLayoutSimpleScaling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMaxSimple.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMinSimple.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensorFaktor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            this.SuspendLayout();
            // 
            // scalingDiagramPanel
            // 
            this.scalingDiagramPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.scalingDiagramPanel, "scalingDiagramPanel");
            this.scalingDiagramPanel.Name = "scalingDiagramPanel";
            // 
            // Offset
            // 
            resources.ApplyResources(this.Offset, "Offset");
            this.Offset.Name = "Offset";
            this.Offset.Properties.Appearance.Options.UseTextOptions = true;
            this.Offset.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Offset.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.Offset.Properties.ValidateOnEnterKey = true;
            this.Offset.StyleController = this.ipeLayoutFactorOffset;
            this.Offset.Validating += new System.ComponentModel.CancelEventHandler(this.Offset_Validating);
            this.Offset.EditValueChanged += new System.EventHandler(this.Offset_EditValueChanged);
            // 
            // ipeLayoutFactorOffset
            // 
            this.ipeLayoutFactorOffset.Controls.Add(this.Offset);
            this.ipeLayoutFactorOffset.Controls.Add(this.Faktor);
            resources.ApplyResources(this.ipeLayoutFactorOffset, "ipeLayoutFactorOffset");
            this.ipeLayoutFactorOffset.Name = "ipeLayoutFactorOffset";
            this.ipeLayoutFactorOffset.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1194, 371, 542, 494);
            this.ipeLayoutFactorOffset.Root = this.layoutControlGroup8;
            // 
            // Faktor
            // 
            resources.ApplyResources(this.Faktor, "Faktor");
            this.Faktor.Name = "Faktor";
            this.Faktor.Properties.Appearance.Options.UseTextOptions = true;
            this.Faktor.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.Faktor.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.Faktor.Properties.ValidateOnEnterKey = true;
            this.Faktor.StyleController = this.ipeLayoutFactorOffset;
            this.Faktor.Validating += new System.ComponentModel.CancelEventHandler(this.Faktor_Validating);
            this.Faktor.EditValueChanged += new System.EventHandler(this.Faktor_EditValueChanged);
            // 
            // layoutControlGroup8
            // 
            this.layoutControlGroup8.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup8.GroupBordersVisible = false;
            this.layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup9,
            this.emptySpaceItem2});
            this.layoutControlGroup8.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup8.Name = "Root";
            this.layoutControlGroup8.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup8.Size = new System.Drawing.Size(600, 73);
            this.layoutControlGroup8.TextVisible = false;
            // 
            // layoutControlGroup9
            // 
            this.layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11,
            this.layoutControlItem12});
            this.layoutControlGroup9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup9.Name = "layoutControlGroup9";
            this.layoutControlGroup9.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup9.Size = new System.Drawing.Size(300, 73);
            this.layoutControlGroup9.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            resources.ApplyResources(this.layoutControlGroup9, "layoutControlGroup9");
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem11.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem11.Control = this.Faktor;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            this.layoutControlItem11.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
            this.layoutControlItem11.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem12.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem12.Control = this.Offset;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
            this.layoutControlItem12.Size = new System.Drawing.Size(298, 28);
            resources.ApplyResources(this.layoutControlItem12, "layoutControlItem12");
            this.layoutControlItem12.TextSize = new System.Drawing.Size(35, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(300, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(300, 73);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // sensorPhysMax
            // 
            this.sensorPhysMax.AllowDisplayVariants = false;
            resources.ApplyResources(this.sensorPhysMax, "sensorPhysMax");
            this.sensorPhysMax.DisplayFormat = "{0:G6}";
            this.sensorPhysMax.ErrorText = "";
            this.sensorPhysMax.Name = "sensorPhysMax";
            this.sensorPhysMax.Unit = "V";
            this.sensorPhysMax.UnitDisplayWidth = 58;
            this.sensorPhysMax.Value = 1D;
            this.sensorPhysMax.Validating += new System.ComponentModel.CancelEventHandler(this.sensorPhysMax_Validating);
            // 
            // sensorPhysMin
            // 
            this.sensorPhysMin.AllowDisplayVariants = false;
            resources.ApplyResources(this.sensorPhysMin, "sensorPhysMin");
            this.sensorPhysMin.DisplayFormat = "{0:G6}";
            this.sensorPhysMin.ErrorText = "";
            this.sensorPhysMin.Name = "sensorPhysMin";
            this.sensorPhysMin.Unit = "V";
            this.sensorPhysMin.UnitDisplayWidth = 58;
            this.sensorPhysMin.Value = 1D;
            this.sensorPhysMin.Validating += new System.ComponentModel.CancelEventHandler(this.sensorPhysMin_Validating);
            // 
            // sensorOffset
            // 
            resources.ApplyResources(this.sensorOffset, "sensorOffset");
            this.sensorOffset.Name = "sensorOffset";
            this.sensorOffset.Properties.Appearance.Options.UseTextOptions = true;
            this.sensorOffset.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.sensorOffset.Properties.ReadOnly = true;
            this.sensorOffset.StyleController = this.ipeLayout1;
            this.sensorOffset.TabStop = false;
            this.sensorOffset.Validating += new System.ComponentModel.CancelEventHandler(this.sensorOffset_Validating);
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.Controls.Add(this.ipePanel1);
            this.ipeLayout1.Controls.Add(this.sensorOffset);
            this.ipeLayout1.Controls.Add(this.sensorFaktor);
            this.ipeLayout1.Controls.Add(this.sensorPhysMax);
            this.ipeLayout1.Controls.Add(this.sensorPhysMin);
            this.ipeLayout1.Controls.Add(this.sensorRangeMax);
            this.ipeLayout1.Controls.Add(this.sensorRangeMin);
            this.ipeLayout1.Controls.Add(this.scalingDiagramPanel);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1070, 142, 480, 557);
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipePanel1
            // 
            this.ipePanel1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ipePanel1.Controls.Add(this.ipeLayout2PointScaling);
            this.ipePanel1.Controls.Add(this.ipeLayoutFactorOffset);
            this.ipePanel1.Controls.Add(this.ipeLayoutSimpleScaling);
            resources.ApplyResources(this.ipePanel1, "ipePanel1");
            this.ipePanel1.Name = "ipePanel1";
            // 
            // ipeLayout2PointScaling
            // 
            this.ipeLayout2PointScaling.Controls.Add(this.OutputPhysMax);
            this.ipeLayout2PointScaling.Controls.Add(this.OutputPhysMin);
            this.ipeLayout2PointScaling.Controls.Add(this.ipeButtonSetMaximum);
            this.ipeLayout2PointScaling.Controls.Add(this.ipeButtonSetMinimum);
            this.ipeLayout2PointScaling.Controls.Add(this.freeSensorMaxUnitLabel);
            this.ipeLayout2PointScaling.Controls.Add(this.InputMax);
            this.ipeLayout2PointScaling.Controls.Add(this.freeSensorMinUnitLabel);
            this.ipeLayout2PointScaling.Controls.Add(this.InputMin);
            resources.ApplyResources(this.ipeLayout2PointScaling, "ipeLayout2PointScaling");
            this.ipeLayout2PointScaling.Name = "ipeLayout2PointScaling";
            this.ipeLayout2PointScaling.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-760, 182, 374, 568);
            this.ipeLayout2PointScaling.Root = this.layoutControlGroup7;
            // 
            // OutputPhysMax
            // 
            resources.ApplyResources(this.OutputPhysMax, "OutputPhysMax");
            this.OutputPhysMax.Name = "OutputPhysMax";
            this.OutputPhysMax.Properties.Appearance.Options.UseTextOptions = true;
            this.OutputPhysMax.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.OutputPhysMax.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.OutputPhysMax.Properties.ValidateOnEnterKey = true;
            this.OutputPhysMax.StyleController = this.ipeLayout2PointScaling;
            this.OutputPhysMax.Validating += new System.ComponentModel.CancelEventHandler(this.OutputPhysMax_Validating);
            this.OutputPhysMax.EditValueChanged += new System.EventHandler(this.OutputPhysMax_EditValueChanged);
            // 
            // OutputPhysMin
            // 
            resources.ApplyResources(this.OutputPhysMin, "OutputPhysMin");
            this.OutputPhysMin.Name = "OutputPhysMin";
            this.OutputPhysMin.Properties.Appearance.Options.UseTextOptions = true;
            this.OutputPhysMin.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.OutputPhysMin.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.OutputPhysMin.Properties.ValidateOnEnterKey = true;
            this.OutputPhysMin.StyleController = this.ipeLayout2PointScaling;
            this.OutputPhysMin.Validating += new System.ComponentModel.CancelEventHandler(this.OutputPhysMin_Validating);
            this.OutputPhysMin.EditValueChanged += new System.EventHandler(this.OutputPhysMin_EditValueChanged);
            // 
            // ipeButtonSetMaximum
            // 
            resources.ApplyResources(this.ipeButtonSetMaximum, "ipeButtonSetMaximum");
            this.ipeButtonSetMaximum.Image = global::CALVETIX.Visual.Dialogs.Properties.Resources.AdoptValue16;
            this.ipeButtonSetMaximum.Name = "ipeButtonSetMaximum";
            this.ipeButtonSetMaximum.StyleController = this.ipeLayout2PointScaling;
            this.ipeButtonSetMaximum.Click += new System.EventHandler(this.ipeButtonSetMaximum_Click);
            // 
            // ipeButtonSetMinimum
            // 
            resources.ApplyResources(this.ipeButtonSetMinimum, "ipeButtonSetMinimum");
            this.ipeButtonSetMinimum.Image = global::CALVETIX.Visual.Dialogs.Properties.Resources.AdoptValue16;
            this.ipeButtonSetMinimum.Name = "ipeButtonSetMinimum";
            this.ipeButtonSetMinimum.StyleController = this.ipeLayout2PointScaling;
            this.ipeButtonSetMinimum.Click += new System.EventHandler(this.ipeButtonSetMinimum_Click);
            // 
            // freeSensorMaxUnitLabel
            // 
            this.freeSensorMaxUnitLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.freeSensorMaxUnitLabel.Appearance.Options.UseImageAlign = true;
            resources.ApplyResources(this.freeSensorMaxUnitLabel, "freeSensorMaxUnitLabel");
            this.freeSensorMaxUnitLabel.Name = "freeSensorMaxUnitLabel";
            this.freeSensorMaxUnitLabel.StyleController = this.ipeLayout2PointScaling;
            // 
            // InputMax
            // 
            resources.ApplyResources(this.InputMax, "InputMax");
            this.InputMax.Name = "InputMax";
            this.InputMax.Properties.Appearance.Options.UseTextOptions = true;
            this.InputMax.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.InputMax.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.InputMax.Properties.ValidateOnEnterKey = true;
            this.InputMax.StyleController = this.ipeLayout2PointScaling;
            this.InputMax.Validating += new System.ComponentModel.CancelEventHandler(this.InputMax_Validating);
            this.InputMax.EditValueChanged += new System.EventHandler(this.InputMax_EditValueChanged);
            // 
            // freeSensorMinUnitLabel
            // 
            this.freeSensorMinUnitLabel.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.freeSensorMinUnitLabel.Appearance.Options.UseImageAlign = true;
            resources.ApplyResources(this.freeSensorMinUnitLabel, "freeSensorMinUnitLabel");
            this.freeSensorMinUnitLabel.Name = "freeSensorMinUnitLabel";
            this.freeSensorMinUnitLabel.StyleController = this.ipeLayout2PointScaling;
            // 
            // InputMin
            // 
            resources.ApplyResources(this.InputMin, "InputMin");
            this.InputMin.Name = "InputMin";
            this.InputMin.Properties.Appearance.Options.UseTextOptions = true;
            this.InputMin.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.InputMin.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.InputMin.Properties.ValidateOnEnterKey = true;
            this.InputMin.StyleController = this.ipeLayout2PointScaling;
            this.InputMin.Validating += new System.ComponentModel.CancelEventHandler(this.InputMin_Validating);
            this.InputMin.EditValueChanged += new System.EventHandler(this.InputMin_EditValueChanged);
            // 
            // layoutControlGroup7
            // 
            this.layoutControlGroup7.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup7.GroupBordersVisible = false;
            this.layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup10,
            this.layoutControlGroup11});
            this.layoutControlGroup7.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup7.Name = "Root";
            this.layoutControlGroup7.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup7.Size = new System.Drawing.Size(600, 73);
            this.layoutControlGroup7.TextVisible = false;
            // 
            // layoutControlGroup10
            // 
            this.layoutControlGroup10.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem17,
            this.layoutControlItem18});
            this.layoutControlGroup10.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup10.Name = "layoutControlGroup10";
            this.layoutControlGroup10.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup10.Size = new System.Drawing.Size(300, 73);
            this.layoutControlGroup10.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 2, 0, 0);
            resources.ApplyResources(this.layoutControlGroup10, "layoutControlGroup10");
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem13.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem13.Control = this.InputMin;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
            this.layoutControlItem13.Size = new System.Drawing.Size(195, 24);
            resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
            this.layoutControlItem13.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.freeSensorMinUnitLabel;
            this.layoutControlItem14.Location = new System.Drawing.Point(195, 0);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(71, 24);
            this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem14.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.ipeButtonSetMinimum;
            this.layoutControlItem15.Location = new System.Drawing.Point(266, 0);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(30, 26);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem16.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem16.Control = this.InputMax;
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
            this.layoutControlItem16.Size = new System.Drawing.Size(195, 28);
            resources.ApplyResources(this.layoutControlItem16, "layoutControlItem16");
            this.layoutControlItem16.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.freeSensorMaxUnitLabel;
            this.layoutControlItem17.Location = new System.Drawing.Point(195, 24);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(71, 28);
            this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem17.TextVisible = false;
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.ipeButtonSetMaximum;
            this.layoutControlItem18.Location = new System.Drawing.Point(266, 26);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Size = new System.Drawing.Size(30, 26);
            this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem18.TextVisible = false;
            // 
            // layoutControlGroup11
            // 
            this.layoutControlGroup11.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem19,
            this.layoutControlItem20});
            this.layoutControlGroup11.Location = new System.Drawing.Point(300, 0);
            this.layoutControlGroup11.Name = "layoutControlGroup11";
            this.layoutControlGroup11.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup11.Size = new System.Drawing.Size(300, 73);
            this.layoutControlGroup11.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 0, 0, 0);
            resources.ApplyResources(this.layoutControlGroup11, "layoutControlGroup11");
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem19.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem19.Control = this.OutputPhysMin;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip4");
            this.layoutControlItem19.Size = new System.Drawing.Size(296, 24);
            resources.ApplyResources(this.layoutControlItem19, "layoutControlItem19");
            this.layoutControlItem19.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem20.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem20.Control = this.OutputPhysMax;
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip5");
            this.layoutControlItem20.Size = new System.Drawing.Size(296, 28);
            resources.ApplyResources(this.layoutControlItem20, "layoutControlItem20");
            this.layoutControlItem20.TextSize = new System.Drawing.Size(24, 13);
            // 
            // ipeLayoutSimpleScaling
            // 
            this.ipeLayoutSimpleScaling.Controls.Add(this.OutputPhysMaxSimple);
            this.ipeLayoutSimpleScaling.Controls.Add(this.OutputPhysMinSimple);
            resources.ApplyResources(this.ipeLayoutSimpleScaling, "ipeLayoutSimpleScaling");
            this.ipeLayoutSimpleScaling.Name = "ipeLayoutSimpleScaling";
            this.ipeLayoutSimpleScaling.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(-1469, 575, 411, 350);
            this.ipeLayoutSimpleScaling.Root = this.layoutControlGroup5;
            // 
            // OutputPhysMaxSimple
            // 
            resources.ApplyResources(this.OutputPhysMaxSimple, "OutputPhysMaxSimple");
            this.OutputPhysMaxSimple.Name = "OutputPhysMaxSimple";
            this.OutputPhysMaxSimple.Properties.Appearance.Options.UseTextOptions = true;
            this.OutputPhysMaxSimple.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.OutputPhysMaxSimple.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.OutputPhysMaxSimple.Properties.ValidateOnEnterKey = true;
            this.OutputPhysMaxSimple.StyleController = this.ipeLayoutSimpleScaling;
            this.OutputPhysMaxSimple.Validating += new System.ComponentModel.CancelEventHandler(this.OutputPhysMaxSimple_Validating);
            this.OutputPhysMaxSimple.EditValueChanged += new System.EventHandler(this.OutputPhysMaxSimple_EditValueChanged);
            // 
            // OutputPhysMinSimple
            // 
            resources.ApplyResources(this.OutputPhysMinSimple, "OutputPhysMinSimple");
            this.OutputPhysMinSimple.Name = "OutputPhysMinSimple";
            this.OutputPhysMinSimple.Properties.Appearance.Options.UseTextOptions = true;
            this.OutputPhysMinSimple.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.OutputPhysMinSimple.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.OutputPhysMinSimple.Properties.ValidateOnEnterKey = true;
            this.OutputPhysMinSimple.StyleController = this.ipeLayoutSimpleScaling;
            this.OutputPhysMinSimple.Validating += new System.ComponentModel.CancelEventHandler(this.OutputPhysMinSimple_Validating);
            this.OutputPhysMinSimple.EditValueChanged += new System.EventHandler(this.OutputPhysMinSimple_EditValueChanged);
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup5.GroupBordersVisible = false;
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup6,
            this.emptySpaceItem3});
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup5.Name = "Root";
            this.layoutControlGroup5.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup5.Size = new System.Drawing.Size(600, 73);
            this.layoutControlGroup5.TextVisible = false;
            // 
            // layoutControlGroup6
            // 
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem9,
            this.layoutControlItem10});
            this.layoutControlGroup6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup6.Name = "layoutControlGroup6";
            this.layoutControlGroup6.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup6.Size = new System.Drawing.Size(300, 73);
            this.layoutControlGroup6.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            resources.ApplyResources(this.layoutControlGroup6, "layoutControlGroup6");
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem9.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem9.Control = this.OutputPhysMinSimple;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip6");
            this.layoutControlItem9.Size = new System.Drawing.Size(298, 24);
            resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
            this.layoutControlItem9.TextSize = new System.Drawing.Size(24, 13);
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem10.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem10.Control = this.OutputPhysMaxSimple;
            this.layoutControlItem10.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip7");
            this.layoutControlItem10.Size = new System.Drawing.Size(298, 28);
            resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
            this.layoutControlItem10.TextSize = new System.Drawing.Size(24, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(300, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(300, 73);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // sensorFaktor
            // 
            resources.ApplyResources(this.sensorFaktor, "sensorFaktor");
            this.sensorFaktor.Name = "sensorFaktor";
            this.sensorFaktor.Properties.Appearance.Options.UseTextOptions = true;
            this.sensorFaktor.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.sensorFaktor.Properties.ReadOnly = true;
            this.sensorFaktor.StyleController = this.ipeLayout1;
            this.sensorFaktor.TabStop = false;
            this.sensorFaktor.Validating += new System.ComponentModel.CancelEventHandler(this.sensorFaktor_Validating);
            // 
            // sensorRangeMax
            // 
            this.sensorRangeMax.AllowDisplayVariants = false;
            resources.ApplyResources(this.sensorRangeMax, "sensorRangeMax");
            this.sensorRangeMax.DisplayFormat = "{0:G6}";
            this.sensorRangeMax.ErrorText = "";
            this.sensorRangeMax.Name = "sensorRangeMax";
            this.sensorRangeMax.Unit = "V";
            this.sensorRangeMax.UnitDisplayWidth = 58;
            this.sensorRangeMax.Value = 1D;
            // 
            // sensorRangeMin
            // 
            this.sensorRangeMin.AllowDisplayVariants = false;
            resources.ApplyResources(this.sensorRangeMin, "sensorRangeMin");
            this.sensorRangeMin.DisplayFormat = "{0:G6}";
            this.sensorRangeMin.ErrorText = "";
            this.sensorRangeMin.Name = "sensorRangeMin";
            this.sensorRangeMin.Unit = "V";
            this.sensorRangeMin.UnitDisplayWidth = 58;
            this.sensorRangeMin.Value = 1D;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlGroup2,
            this.layoutControlGroup3,
            this.layoutControlGroup4,
            this.emptySpaceItem1,
            this.layoutControlItem8});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(600, 464);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.scalingDiagramPanel;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(396, 385);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.layoutControlItem3});
            this.layoutControlGroup2.Location = new System.Drawing.Point(396, 0);
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup2.Size = new System.Drawing.Size(204, 73);
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem2.Control = this.sensorRangeMin;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip8");
            this.layoutControlItem2.Size = new System.Drawing.Size(198, 24);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem3.Control = this.sensorRangeMax;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip9");
            this.layoutControlItem3.Size = new System.Drawing.Size(198, 24);
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlGroup3
            // 
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem5});
            this.layoutControlGroup3.Location = new System.Drawing.Point(396, 73);
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(204, 73);
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem4.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem4.Control = this.sensorPhysMin;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip10");
            this.layoutControlItem4.Size = new System.Drawing.Size(198, 24);
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem5.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem5.Control = this.sensorPhysMax;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip11");
            this.layoutControlItem5.Size = new System.Drawing.Size(198, 24);
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlGroup4
            // 
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem7});
            this.layoutControlGroup4.Location = new System.Drawing.Point(396, 146);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup4.Size = new System.Drawing.Size(204, 73);
            resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem6.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem6.Control = this.sensorFaktor;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip12");
            this.layoutControlItem6.Size = new System.Drawing.Size(198, 24);
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.TextSize = new System.Drawing.Size(35, 13);
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem7.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.layoutControlItem7.Control = this.sensorOffset;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip13");
            this.layoutControlItem7.Size = new System.Drawing.Size(198, 24);
            resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
            this.layoutControlItem7.TextSize = new System.Drawing.Size(35, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(396, 219);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(204, 166);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.ipePanel1;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 385);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem8.Size = new System.Drawing.Size(600, 79);
            this.layoutControlItem8.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem8.TextVisible = false;
            // 
            // ScalingSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeLayout1);
            this.Name = "ScalingSettings";
            this.VisibleChanged += new System.EventHandler(this.ScalingSettings_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.scalingDiagramPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Offset.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayoutFactorOffset)).EndInit();
            this.ipeLayoutFactorOffset.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Faktor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensorOffset.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipePanel1)).EndInit();
            this.ipePanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout2PointScaling)).EndInit();
            this.ipeLayout2PointScaling.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputMax.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InputMin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayoutSimpleScaling)).EndInit();
            this.ipeLayoutSimpleScaling.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMaxSimple.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.OutputPhysMinSimple.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sensorFaktor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Delegate to update data on measured values.
        /// </summary>
        internal delegate void MeasuredValueChangedDelegate();
    }
}
