/*
 * Edits how an active sensor channel is scaled: a sensitivity entered as a product over a
 * reference physical value, an offset whose text holds 1000 times the value used in the formulas,
 * a desired physical range and the physical unit. From these it derives a linear ScalingFactor and
 * ScalingOffset. Init loads a ScalingChannelSettings, and UpdateSensorValues recomputes the
 * read-only optimum, measurement and accuracy labels from the edit boxes plus the limits pushed in
 * through Accuracy, MeasurementMax and MeasurementMin, then raises SettingsChanged. The edit
 * handlers keep the sensitivity fields, SensorPhysicalMin/Max and the box texts in step and raise
 * SensorPropertiesChanged unless skipSensorPropertiesChanged is set, which ChangePhysicalUnit does
 * while it rewrites several values at once. A long list of inherited members and events is
 * re-declared to hide it, and the re-declared events throw when subscribed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Types;


namespace CALVETIX.Visual.Dialogs
{
    public partial class ActiveSensorSettings : XtraUserControl, ISkinAdaption, IToolTipController, IScalingSettings, ISensorChannelSettings
    {
        /// <summary>
        /// Raised at the end of every UpdateSensorValues call, including calls made while
        /// skipSensorPropertiesChanged is set, so listeners also see it during ChangePhysicalUnit.
        /// </summary>
        public event EventHandler SettingsChanged;

        /// <summary>
        /// Sensitivity per one unit of the reference value. The sensitivity box shows it multiplied
        /// by sensorSensitivityPhysicalReferenceValue, so 1000 with reference 1 shows "1000". The
        /// constructor sets it again through SetSensorSensitivity.
        /// </summary>
        private double sensorSensitivity = 1000;
        /// <summary>
        /// Reference physical value that the displayed sensitivity refers to. ChangePhysicalUnit
        /// and sensitivityPhysicalValue_Validated change it while keeping the displayed product
        /// unchanged.
        /// </summary>
        private double sensorSensitivityPhysicalReferenceValue = 1;
        /// <summary>
        /// True only inside ChangePhysicalUnit's try block. While it is set, the edit and selection
        /// handlers fired by that method's text writes don't raise SensorPropertiesChanged, so a
        /// single event is raised at the end instead of several.
        /// </summary>
        private bool skipSensorPropertiesChanged;

        /// <summary>
        /// Equals (outputFactor / SensorSensitivity) divided by the ratio of the accuracy unit's
        /// base factor to the desired unit's base factor. With outputFactor 1000, sensitivity 1000
        /// and the same unit on both labels, the ratio is 1 and the factor is 1; a sensitivity of
        /// 500 gives 2. It is recomputed on every read from the current texts and fields.
        /// </summary>
        [Browsable(false)]
        public double ScalingFactor
        {
            get
            {
                // Base factor rule shared with ScalingOffset and UpdateSensorValues: if a 1-unit
                // ValueWithUnit has no Offset, its Value is used, otherwise its DisplayUnitFactor.
                // The three places should keep applying the same rule.
                ValueWithUnit desiredVoltageNumber = new ValueWithUnit(1, desiredMinUnit.Text);
                double desiredVoltageBaseFactor = desiredVoltageNumber.Offset == 0 ? desiredVoltageNumber.Value : desiredVoltageNumber.DisplayUnitFactor;

                ValueWithUnit accuracyNumber = new ValueWithUnit(1, accuracy.Unit);
                double accuracyBaseFactor = accuracyNumber.Offset == 0 ? accuracyNumber.Value : accuracyNumber.DisplayUnitFactor;

                return (outputFactor / SensorSensitivity) / (accuracyBaseFactor / desiredVoltageBaseFactor);
            }
        }

        /// <summary>
        /// Offset paired with ScalingFactor. The offset text is divided by 1000, negated and
        /// multiplied by ScalingFactor, so text "50" with factor 1 gives -0.05.
        /// </summary>
        [Browsable(false)]
        public double ScalingOffset
        {
            get
            {
                double baseOffset = -Convert.ToDouble(offsetVoltage.Text) / 1000 * ScalingFactor;
                // When the desired-unit label and the accuracy unit match, no unit offset
                // correction applies and the scaled offset is returned as it is.
                if (desiredMinUnit.Text == accuracy.Unit) return baseOffset;

                ValueWithUnit dMinNumber = new ValueWithUnit(1, desiredMinUnit.Text);
                ValueWithUnit accuracyNumber = new ValueWithUnit(1, accuracy.Unit);
                double accuracyBaseFactor = accuracyNumber.Offset == 0 ? accuracyNumber.Value : accuracyNumber.DisplayUnitFactor;

                // When they differ, the difference of the two units' Offset values, divided by the
                // accuracy unit's base factor, is added to the scaled offset.
                return (dMinNumber.Offset - accuracyNumber.Offset) / accuracyBaseFactor + baseOffset;
            }
            // Writes value times 1000 as the offset text, so 0.05 becomes "50".
            internal set
            {
                offsetVoltage.Text = (value * 1000).ToString();
            }

        }

        /// <summary>
        /// Set to 1000 when SensitivityUnit's selection is "mV" and to 1 otherwise. It pairs with
        /// SensorSensitivity in every formula, as outputFactor / SensorSensitivity or its inverse,
        /// so with both at 1000 the gain is 1.
        /// </summary>
        private double outputFactor = 1000;
        /// <summary>
        /// Sensitivity per reference unit, as the formulas use it. The private setter also
        /// refreshes the displayed product, while SetSensorSensitivity writes the field directly
        /// and updates both boxes.
        /// </summary>
        [Browsable(false)]
        public double SensorSensitivity
        {
            get
            {
                return sensorSensitivity;
            }
            private set
            {
                sensorSensitivity = value;
                sensitivity.Text = (sensorSensitivity * SensorSensitivityPhysicalReferenceValue).ToString();
            }
        }

        /// <summary>
        /// SensorSupply, SensorSupplySymetric, SensorIsRatiometric and UnipolarSensorSupplySymetric
        /// return fixed answers to ISensorChannelSettings for this control. None of them depends on
        /// the edit boxes.
        /// </summary>
        [Browsable(false)]
        public double SensorSupply => 0;

        [Browsable(false)]
        public bool SensorSupplySymetric => true;

        /// <summary>
        /// SensorPhysicalMax and SensorPhysicalMin are the physical range reported through
        /// ISensorChannelSettings. The constructor sets them to 0..1, Init copies them from the
        /// channel, and the desired-range handlers and ChangePhysicalUnit rewrite them. They are
        /// plain auto-properties, so writing them changes no text box.
        /// </summary>
        [Browsable(false)]
        public double SensorPhysicalMax { get; set; }
        [Browsable(false)]
        public double SensorPhysicalMin { get; set; }
        public bool SensorIsRatiometric => false;
        /// <summary>
        /// Read-only view of the reference field, used as the divisor in
        /// sensitivity_EditValueChanged.
        /// </summary>
        public double SensorSensitivityPhysicalReferenceValue => sensorSensitivityPhysicalReferenceValue;
        [Browsable(false)]
        public bool UnipolarSensorSupplySymetric => false;


        /// <summary>
        /// Unit string last passed in by Init or by the PhysicalUnit setter.
        /// </summary>
        private string sourceChannelPhysicalUnit = String.Empty;
        /// <summary>
        /// Defaults to 1, while freePhysicalMin defaults to 0.
        /// </summary>
        private double freePhysicalMax = 1;

        private double freePhysicalMin;
        /// <summary>
        /// The setter writes both the field and desiredMinValue's text. OptimumRangeMin and
        /// desiredMin_Validated read the text back, not the field, so after the user types the two
        /// can differ.
        /// </summary>
        private double FreePhysicalMin
        {
            get => freePhysicalMin;
            set
            {
                freePhysicalMin = value;
                desiredMinValue.Text = value.ToString();
            }
        }
        /// <summary>
        /// The setter writes both the field and desiredMaxValue's text. OptimumRangeMax and
        /// desiredMax_Validated read the text, not the field.
        /// </summary>
        private double FreePhysicalMax
        {
            get => freePhysicalMax;
            set
            {
                freePhysicalMax = value;
                desiredMaxValue.Text = value.ToString();
            }
        }

        /// <summary>
        /// The product shown in the sensitivity box, computed from the fields.
        /// sensitivityPhysicalValue_Validated uses it to keep that product fixed when the reference
        /// value changes.
        /// </summary>
        private double ReferenceSensitivity => sensorSensitivity * sensorSensitivityPhysicalReferenceValue;

        /// <summary>
        /// After the designer builds the controls, the constructor applies a range of 0..1 and a
        /// sensitivity of 1000 per reference 1. UpdateSensorValues is not called here, so the
        /// derived labels keep their designer value of 0 until Init or a unit change runs it.
        /// </summary>
        public ActiveSensorSettings()
        {
            InitializeComponent();
            SensorPhysicalMax = 1.0;
            SensorPhysicalMin = 0.0;
            SetSensorSensitivity(1000, 1);
        }

        /// <summary>
        /// Set once in OnLoad and never reset. It gates the sizing done in OnLayout.
        /// </summary>
        private bool isLoaded;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            isLoaded = true;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // Layout passes that come before OnLoad, such as those during InitializeComponent,
            // skip the sizing. The sizing measures text with Appearance.Font and reads skin
            // metrics.
            if (!isLoaded) return;

            SetControlMinSizes();
        }

        /// <summary>
        /// Sets minimum widths from measured text so that units and numbers fit under the current
        /// font, skin and touch mode. It also clamps the height of the five result rows and pads
        /// the unit labels so their text lines up with the sensitivity editor. It runs on every
        /// layout after load. Math.Max stops the sensitivity and unit controls from shrinking on
        /// repeated calls, while optimumRangeMax and measurementMax get their minimum width set
        /// outright each time.
        /// </summary>
        private void SetControlMinSizes()
        {
            // Sample unit strings measured to size SensitivityUnit. The width comes from these
            // samples, not from the combo's actual items.
            List<string> unitConversionfactors = new List<string>() { "µV/V", "mV/V", "V/V", "mA/A", "A/A", "µA/A" };

            Size maxSize = new Size(2048, 2048);

            // Room for the drop-down button and the borders: 24 px normally, 52 px in touch mode.
            int padding = 20 + (WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 32 : 4);

            Size tmpSize;

            int maxWidth = padding;
            foreach (var unit in unitConversionfactors)
            {
                tmpSize = TextRenderer.MeasureText(unit, Appearance.Font, maxSize, TextFormatFlags.Default);
                // If "µV/V" measures 30 px, its candidate is 54 px. The widest sample wins, and
                // the padding alone is the floor.
                maxWidth = Math.Max(tmpSize.Width + padding, maxWidth);
            }
            SensitivityUnit.MinimumSize = new Size(Math.Max(SensitivityUnit.MinimumSize.Width, maxWidth), SensitivityUnit.MinimumSize.Height);

            // Eight wide characters set a fixed unit width. It is shared by the unit combo (plus
            // padding), the three unit labels and the UnitDisplayWidth of the five value labels.
            tmpSize = TextRenderer.MeasureText("MMMMMMMM", Appearance.Font, maxSize, TextFormatFlags.Default);
            maxWidth = tmpSize.Width;
            sensorPhysicalUnitList.MinimumSize = new Size(Math.Max(sensorPhysicalUnitList.MinimumSize.Width, maxWidth + padding), sensorPhysicalUnitList.MinimumSize.Height);
            desiredMinUnit.MinimumSize = new Size(Math.Max(desiredMinUnit.MinimumSize.Width, maxWidth), desiredMinUnit.MinimumSize.Height);
            desiredMaxUnit.MinimumSize = new Size(Math.Max(desiredMaxUnit.MinimumSize.Width, maxWidth), desiredMaxUnit.MinimumSize.Height);
            offsetVoltageUnitLabel.MinimumSize = new Size(Math.Max(offsetVoltageUnitLabel.MinimumSize.Width, maxWidth), offsetVoltageUnitLabel.MinimumSize.Height);

            // The width of a long signed exponent number sets the numeric part of the widths
            // below.
            Size checkInUnitSize = TextRenderer.MeasureText("-1.234e-56", Appearance.Font, maxSize, TextFormatFlags.Default);

            var skinHeader = WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as SkinHeaderObjectPainter;
            // Horizontal content margins come from the current skin's header element when the
            // header painter is a SkinHeaderObjectPainter, using the touch variant in touch mode.
            // Otherwise the margin is 10 px, or 20 px in touch mode.
            var skinXMargins = skinHeader is not null ? (WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? skinHeader.Element.ActualInfo.TouchContentMargins.Width : skinHeader.Element.ActualInfo.ContentMargins.Width) : (WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 20 : 10);

            sensitivity.MinimumSize = new Size(Math.Max(checkInUnitSize.Width + skinXMargins, sensitivity.MinimumSize.Width), sensitivity.MinimumSize.Height);
            // A value label needs the number width, the margins, the unit width and 2 px more. For
            // example, 60 + 10 + 70 + 2 = 142 px.
            maxWidth = checkInUnitSize.Width + skinXMargins + tmpSize.Width + 2;
            optimumRangeMax.MinimumSize = new Size(maxWidth, optimumRangeMax.MinimumSize.Height);
            optimumRangeMax.UnitDisplayWidth = tmpSize.Width; optimumRangeMin.UnitDisplayWidth = tmpSize.Width;
            measurementMax.MinimumSize = new Size(maxWidth, measurementMax.MinimumSize.Height);
            measurementMax.UnitDisplayWidth = tmpSize.Width; measurementMin.UnitDisplayWidth = tmpSize.Width;
            accuracy.UnitDisplayWidth = tmpSize.Width;

            // Each result row's maximum height is pinned to its minimum height, so the layout
            // cannot stretch these rows vertically.
            layoutControlItem11.MaxSize = new Size(layoutControlItem11.MaxSize.Width, layoutControlItem11.MinSize.Height);
            layoutControlItem12.MaxSize = new Size(layoutControlItem12.MaxSize.Width, layoutControlItem12.MinSize.Height);
            layoutControlItem13.MaxSize = new Size(layoutControlItem13.MaxSize.Width, layoutControlItem13.MinSize.Height);
            layoutControlItem14.MaxSize = new Size(layoutControlItem14.MaxSize.Width, layoutControlItem14.MinSize.Height);
            layoutControlItem15.MaxSize = new Size(layoutControlItem15.MaxSize.Width, layoutControlItem15.MinSize.Height);


            // The gap between the editor height and the text height is split between top and
            // bottom, with the odd pixel going to the bottom. A 20 px editor with 13 px text gives
            // 3 above and 4 below. A negative gap clamps both to 0, because -7 / 2 = -3 and -3 +
            // (-1) = -4.
            int paddingOffset = sensitivity.Size.Height - checkInUnitSize.Height;
            var paddingTop = Math.Max(paddingOffset / 2, 0);
            var paddingBottom = Math.Max(paddingOffset / 2 + paddingOffset % 2, 0);
            ipeLabelDevider.Padding = new Padding(ipeLabelDevider.Padding.Left, paddingTop, ipeLabelDevider.Padding.Right, paddingBottom);
            desiredMinUnit.Padding = new Padding(desiredMinUnit.Padding.Left, paddingTop, desiredMinUnit.Padding.Right, paddingBottom);
            desiredMaxUnit.Padding = new Padding(desiredMaxUnit.Padding.Left, paddingTop, desiredMaxUnit.Padding.Right, paddingBottom);
            offsetVoltageUnitLabel.Padding = new Padding(offsetVoltageUnitLabel.Padding.Left, paddingTop, offsetVoltageUnitLabel.Padding.Right, paddingBottom);
        }

        /// <summary>
        /// Loads a channel. An unmodified channel takes its sensor values from its SourceChannel,
        /// cast to ISensorChannelSettings, while a modified channel supplies them itself. In both
        /// cases the offset and the free range are derived from the channel's own scaling and from
        /// its SourceChannel's FreeSensorMin/Max.
        /// </summary>
        public void Init(ScalingChannelSettings channel)
        {
            sourceChannel = channel;
            ISensorChannelSettings sensorSettings = !channel.Modified ? (ISensorChannelSettings)sourceChannel.SourceChannel : channel;
            SetSensorSensitivity(sensorSettings.SensorSensitivity, sensorSettings.SensorSensitivityPhysicalReferenceValue);
            SensorPhysicalMax = sensorSettings.SensorPhysicalMax;
            SensorPhysicalMin = sensorSettings.SensorPhysicalMin;

            // Inverse of the scaling: the offset text is -ScalingOffset / ScalingFactor × 1000.
            // ScalingOffset -0.05 with factor 1 gives "50".
            double offsetVoltageValue = (-channel.ScalingOffset / channel.ScalingFactor) * 1000;
            offsetVoltage.Text = offsetVoltageValue.ToString();
            double offsetPhysical = offsetVoltageValue / 1000;
            // Converts the free range back into desired physical values. With offset 0.05,
            // FreeSensorMin 1.05 and sensitivity 1000, this is (1.05 - 0.05) × 1000 / 1000 = 1.
            double minValue = (sourceChannel.SourceChannel.FreeSensorMin - offsetPhysical) * 1000 / SensorSensitivity;
            double maxValue = (sourceChannel.SourceChannel.FreeSensorMax - offsetPhysical) * 1000 / SensorSensitivity;
            // Writes the desired min and max boxes. SensorPhysicalMin/Max, set above, are separate
            // and stay as copied from the channel.
            FreePhysicalMin = minValue;
            FreePhysicalMax = maxValue;

            sourceChannelPhysicalUnit = sourceChannel.PhysicalUnit;
            // PhysicalSensorUnit, unlike PhysicalUnit, doesn't recompute, so UpdateSensorValues
            // runs once, on the next line, after every text is in place.
            PhysicalSensorUnit = sourceChannel.PhysicalUnit;
            UpdateSensorValues();
        }

        /// <summary>
        /// Uses the skin's translation of SystemColors.Control as the background, then passes the
        /// skin to each direct child that implements ISkinAdaption, found by interface name.
        /// Controls inside ipeLayout1 are reached only if that child passes the skin on.
        /// </summary>
        public virtual void AdaptToSkin(Skin currentSkin)
        {
            Color backColor = currentSkin.TranslateColor(SystemColors.Control);
            BackColor = backColor;
            foreach (Control control in Controls)
            {
                if (control.GetType().GetInterface("ISkinAdaption") != null) ((ISkinAdaption)control).AdaptToSkin(currentSkin);
            }
        }

        /// <summary>
        /// Passes the controller to each direct child that implements IToolTipController, matched
        /// by interface name as in AdaptToSkin.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            foreach (Control control in Controls)
            {
                if (control.GetType().GetInterface("IToolTipController") != null) ((IToolTipController)control).InitToolTipController(controller);
            }
        }


        /// <summary>
        /// Write-only. Puts the unit on the unit combo text, both desired-unit labels and the
        /// measurement and accuracy value labels, rebuilds the combo items for that unit's
        /// dimension, then recomputes the results and raises SettingsChanged. The text is set
        /// before the items are rebuilt, which is the reverse of the order in PhysicalSensorUnit.
        /// </summary>
        [Browsable(false)]
        public string PhysicalUnit
        {
            set
            {
                sourceChannelPhysicalUnit = value;
                // The chained assignment is evaluated right to left, so every target receives
                // value.
                sensorPhysicalUnitList.Text = desiredMaxUnit.Text = desiredMinUnit.Text = measurementMax.Unit = measurementMin.Unit = accuracy.Unit = value;
                ValueWithUnit convertInput = new ValueWithUnit(1, value);
                AddAvailableUnits(sensorPhysicalUnitList, convertInput.UnitType);
                UpdateSensorValues();
            }
        }

        /// <summary>
        /// Write-only. Spreads the same unit to the same controls without recomputing anything, and
        /// rebuilds the combo list before setting its text.
        /// </summary>
        [Browsable(false)]
        public string PhysicalSensorUnit
        {
            set
            {
                ValueWithUnit convertInput = new ValueWithUnit(1, value);
                AddAvailableUnits(sensorPhysicalUnitList, convertInput.UnitType);
                sensorPhysicalUnitList.Text = desiredMaxUnit.Text = desiredMinUnit.Text = measurementMax.Unit = measurementMin.Unit = accuracy.Unit = value;
            }

        }

        [Browsable(false)]
        public double OptimumRangeMax
        {
            get
            {
                double desiredMax = Convert.ToDouble(desiredMaxValue.Text);
                double offsetVoltageValue = Convert.ToDouble(offsetVoltage.Text) / 1000;
                return (SensorSensitivity / outputFactor) * desiredMax + offsetVoltageValue;
            }

        }
        /// <summary>
        /// Same as OptimumRangeMax but for the desired min: with the same settings, a desired min
        /// of 0 gives 0.05.
        /// </summary>
        [Browsable(false)]
        public double OptimumRangeMin
        {
            get
            {
                double desiredMin = Convert.ToDouble(desiredMinValue.Text);
                double offsetVoltageValue = Convert.ToDouble(offsetVoltage.Text) / 1000;
                return (SensorSensitivity / outputFactor) * desiredMin + offsetVoltageValue;
            }

        }

        /// <summary>
        /// Stored by the write-only Accuracy setter. Setting it recomputes nothing, so the accuracy
        /// label changes only on the next UpdateSensorValues call.
        /// </summary>
        private double measurementAccuracy;
        [Browsable(false)]
        public double Accuracy
        {
            set
            {
                measurementAccuracy = value;
            }
        }

        /// <summary>
        /// Upper measurement limit, stored by MeasurementMax. It is mapped to physical units in
        /// UpdateSensorValues and compared with OptimumRangeMax in measurementMax_Validating.
        /// </summary>
        private double measurementLimitMax;
        [Browsable(false)]
        public double MeasurementMax
        {
            set
            {
                measurementLimitMax = value;
            }
        }

        /// <summary>
        /// Lower measurement limit, stored by MeasurementMin. It is compared with OptimumRangeMin
        /// in measurementMin_Validating.
        /// </summary>
        private double measurementLimitMin;
        [Browsable(false)]
        public double MeasurementMin
        {
            set
            {
                measurementLimitMin = value;
            }
        }

        /// <summary>
        /// Always clears the list first. NONE or UNKNOWN leaves it empty, and a null unit list from
        /// the converter also leaves it empty.
        /// </summary>
        private void AddAvailableUnits(IPEComboBoxEdit comboBox, PhysicalDimensionTypes unitType)
        {
            comboBox.Items.Clear();
            if (unitType == PhysicalDimensionTypes.NONE || unitType == PhysicalDimensionTypes.UNKNOWN) return;
            List<UnitDefinition> availableDisplayUnits = UnitConverter.Units(unitType);

            if (availableDisplayUnits != null)
            {
                foreach (var display in availableDisplayUnits)
                {
                    comboBox.Items.Add(display.Name);
                    foreach (var variant in display.DisplayVariants)
                    {
                        // A definition's own Name is added without a check, but a variant name is
                        // added only if it isn't listed yet, so a variant shared by several
                        // definitions appears once.
                        if (!comboBox.Items.Contains(variant.Name)) comboBox.Items.Add(variant.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Both fields are set before any text is written. If writing the sensitivity text raises
        /// sensitivity_EditValueChanged, that handler divides by the new reference and arrives at
        /// the same sensitivity. The box shows the product, so 1 with reference 1000 shows "1000".
        /// </summary>
        internal void SetSensorSensitivity(double sensitivityValue, double referenceValue)
        {
            sensorSensitivity = sensitivityValue;
            sensorSensitivityPhysicalReferenceValue = referenceValue;
            sensitivity.Text = (sensorSensitivity * sensorSensitivityPhysicalReferenceValue).ToString();
            sensitivityPhysicalValue.Text = sensorSensitivityPhysicalReferenceValue.ToString();
        }

        /// <summary>
        /// Recomputes every read-only result label from the current texts and stored limits, then
        /// raises SettingsChanged. A non-numeric offset or desired text throws partway through,
        /// leaving the labels written before that point updated.
        /// </summary>
        internal void UpdateSensorValues()
        {
            optimumRangeMax.Value = OptimumRangeMax;
            optimumRangeMin.Value = OptimumRangeMin;

            // Local gain outputFactor / SensorSensitivity, which shadows the field: 1000 / 1000 =
            // 1, or 1000 / 500 = 2.
            double outputFactor = this.outputFactor / SensorSensitivity;

            double offsetValue = Convert.ToDouble(offsetVoltage.Text) / 1000;

            // Maps the measurement limits back to physical values. A limit of 10.05 with offset
            // 0.05 and gain 1 gives 10. Both results are tagged with desiredMinUnit.Text.
            double MeasurementValueMax = outputFactor * (measurementLimitMax - offsetValue);
            double MeasurementValueMin = outputFactor * (measurementLimitMin - offsetValue);

            ValueWithUnit measuredValueMax = new ValueWithUnit(MeasurementValueMax, desiredMinUnit.Text);
            ValueWithUnit measuredValueMin = new ValueWithUnit(MeasurementValueMin, desiredMinUnit.Text);

            measurementMax.Value = measuredValueMax.Value;
            measurementMin.Value = measuredValueMin.Value;

            ValueWithUnit dMinNumber = new ValueWithUnit(1, desiredMinUnit.Text);
            double dMinBaseFactor = dMinNumber.Offset == 0 ? dMinNumber.Value : dMinNumber.DisplayUnitFactor;
            ValueWithUnit accuracyNumber = new ValueWithUnit(1, accuracy.Unit);
            double reqAccBaseFactor = accuracyNumber.Offset == 0 ? accuracyNumber.Value : accuracyNumber.DisplayUnitFactor;

            // Converts the accuracy into the accuracy label's unit: gain times the stored
            // accuracy, made positive, then rescaled by the desired unit's base factor over the
            // accuracy unit's, using the same Offset rule as ScalingFactor. Gain 1, accuracy 0.001
            // and equal units give 0.001.
            double calcAccValue = Math.Abs(outputFactor * measurementAccuracy) * dMinBaseFactor / reqAccBaseFactor;

            ValueWithUnit calculatedAccuracy = new ValueWithUnit(calcAccValue, accuracy.Unit);

            accuracy.Value = calculatedAccuracy.Value;

            // Raised on every call, whatever skipSensorPropertiesChanged holds.
            SettingsChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Validating helper for the text boxes; the sender must be an IPETextEdit. On a parse
        /// failure it puts the exception message into ErrorText and cancels the validation. On
        /// success it leaves ErrorText as it was.
        /// </summary>
        private bool ValidateIsNumeric(object sender, CancelEventArgs e)
        {
            IPETextEdit editField = sender as IPETextEdit;
            bool isNumeric = false;
            try
            {
                double test = Convert.ToDouble(editField.Text);
                isNumeric = true;
            }
            catch (Exception exc)
            {
                editField.ErrorText = exc.Message;
                e.Cancel = true;
            }
            return isNumeric;
        }

        /// <summary>
        /// Non-cancelling counterpart for change and Validated handlers. Success clears ErrorText
        /// and failure shows the message, and callers return early on false.
        /// </summary>
        private bool EditValueIsNumeric(object sender, EventArgs e)
        {
            IPETextEdit editField = sender as IPETextEdit;
            bool isNumeric = false;
            try
            {
                double test = Convert.ToDouble(editField.Text);
                editField.ErrorText = null;
                isNumeric = true;
            }
            catch (Exception exc)
            {
                editField.ErrorText = exc.Message;
            }
            return isNumeric;
        }

        /// <summary>
        /// The typed text is the product, so the field becomes text / reference: "500" with
        /// reference 1 gives 500. No result label is recomputed here. A zero or negative entry
        /// reaches the field before sensitivity_Validating refuses it.
        /// </summary>
        private void sensitivity_EditValueChanged(object sender, EventArgs e)
        {
            if (!EditValueIsNumeric(sender, e)) return;

            double newSensorSensitivity = Convert.ToDouble(sensitivity.Text);
            sensorSensitivity = newSensorSensitivity / SensorSensitivityPhysicalReferenceValue;

            if (SensorPropertiesChanged is not null && !skipSensorPropertiesChanged) SensorPropertiesChanged(this, new EventArgs());
        }

        private void sensitivity_Validating(object sender, CancelEventArgs e)
        {
            if (!ValidateIsNumeric(sender, e)) return;

            double newSensorSensitivity = Convert.ToDouble(sensitivity.Text);
            // Zero and negative sensitivities are refused, because every formula divides by the
            // sensitivity or scales with it.
            if (newSensorSensitivity <= 0)
            {
                sensitivity.ErrorText = Dialogs.Properties.Resources.ERROR_TEXT_INVALID_SENSITIVITY_ACTIVE_SENSOR;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The reference value must be positive, because sensitivityPhysicalValue_Validated divides
        /// by it.
        /// </summary>
        private void sensitivityPhysicalValue_Validating(object sender, CancelEventArgs e)
        {
            if (!ValidateIsNumeric(sender, e)) return;

            double newSensorSensitivity = Convert.ToDouble(sensitivityPhysicalValue.Text);
            if (newSensorSensitivity <= 0)
            {
                sensitivityPhysicalValue.ErrorText = Dialogs.Properties.Resources.ERROR_TEXT_INVALID_SENSITIVITY_ACTIVE_SENSOR;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Changing the reference keeps the displayed product. A product of 1000 with a new
        /// reference of 10 gives sensitivity 100 and reference 10, and the sensitivity box still
        /// shows "1000".
        /// </summary>
        private void sensitivityPhysicalValue_Validated(object sender, EventArgs e)
        {
            if (!EditValueIsNumeric(sender, e)) return;

            var currentSensitivityReferenceValue = Convert.ToDouble(sensitivityPhysicalValue.Text);
            SetSensorSensitivity(ReferenceSensitivity / currentSensitivityReferenceValue, currentSensitivityReferenceValue);

            if (SensorPropertiesChanged is not null && !skipSensorPropertiesChanged) SensorPropertiesChanged(this, new EventArgs());
        }

        /// <summary>
        /// Copies the accepted max into SensorPhysicalMax. If min is then at or above max, min
        /// moves down by as much as max fell, keeping the old span: old max 10, min 5 and new max 4
        /// give an offset of 6 and a new min of -1. A null OldEditValue converts to 0.
        /// </summary>
        private void desiredMax_Validated(object sender, EventArgs e)
        {
            if (!EditValueIsNumeric(sender, e)) return;

            SensorPhysicalMax = Convert.ToDouble(desiredMaxValue.Text);
            if (SensorPhysicalMin >= SensorPhysicalMax)
            {
                var oldValue = Convert.ToDouble(desiredMaxValue.OldEditValue);
                var offset = oldValue - SensorPhysicalMax;
                SensorPhysicalMin -= offset;
            }

            if (SensorPropertiesChanged is not null && !skipSensorPropertiesChanged) SensorPropertiesChanged(this, new EventArgs());
        }

        /// <summary>
        /// Refuses non-numeric text by cancelling, with the parse exception's message as ErrorText.
        /// </summary>
        private void desiredMax_Validating(object sender, CancelEventArgs e)
        {
            if (!ValidateIsNumeric(sender, e)) return;

            try
            {
                double test = Convert.ToDouble(desiredMaxValue.Text);
            }
            catch (Exception ex)
            {
                desiredMaxValue.ErrorText = ex.Message;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Mirror of desiredMax_Validated. Old min 0, max 5 and new min 8 give an offset of -8, so
        /// max becomes 13 and the span of 5 is kept.
        /// </summary>
        private void desiredMin_Validated(object sender, EventArgs e)
        {
            if (!EditValueIsNumeric(sender, e)) return;

            SensorPhysicalMin = Convert.ToDouble(desiredMinValue.Text);
            if (SensorPhysicalMin >= SensorPhysicalMax)
            {
                var oldValue = Convert.ToDouble(desiredMinValue.OldEditValue);
                var offset = oldValue - SensorPhysicalMin;
                SensorPhysicalMax -= offset;
            }

            if (SensorPropertiesChanged is not null && !skipSensorPropertiesChanged) SensorPropertiesChanged(this, new EventArgs());
        }

        /// <summary>
        /// Refuses non-numeric text by cancelling, with the parse exception's message as ErrorText.
        /// </summary>
        private void desiredMin_Validating(object sender, CancelEventArgs e)
        {
            if (!ValidateIsNumeric(sender, e)) return;

            try
            {
                double test = Convert.ToDouble(desiredMinValue.Text);
            }
            catch (Exception ex)
            {
                desiredMinValue.ErrorText = ex.Message;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Refuses when the stored measurement max lies below the optimum max by more than a
        /// relative 1e-7 (written as 10E-8). A limit of 10 against an optimum of 10.05 gives 0.05 /
        /// 10.05 ≈ 0.005, which fails. A limit at or above the optimum always passes.
        /// </summary>
        private void measurementMax_Validating(object sender, CancelEventArgs e)
        {
            double optimumRangeMax = OptimumRangeMax;

            if (measurementLimitMax < optimumRangeMax)
            {
                // With an optimum of 0 and a negative limit, this division yields infinity, which
                // also fails the check.
                double deviation = Math.Abs(measurementLimitMax - optimumRangeMax) / Math.Abs(optimumRangeMax);
                if (deviation > 10E-8)
                {
                    measurementMax.ErrorText = Dialogs.Properties.Resources.ERROR_TEXT_REQUESTED_MEASUREMENT_RANGE_NOT_SUPPORTED;
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Mirror of measurementMax_Validating for the lower end: a limit above the optimum min by
        /// more than a relative 1e-7 fails. A limit of 0.1 against an optimum of 0.05 gives 0.05 /
        /// 0.05 = 1 and fails.
        /// </summary>
        private void measurementMin_Validating(object sender, CancelEventArgs e)
        {
            double optimumRangeMin = OptimumRangeMin;

            if (measurementLimitMin > optimumRangeMin)
            {
                double deviation = Math.Abs(measurementLimitMin - optimumRangeMin) / Math.Abs(optimumRangeMin);
                if (deviation > 10E-8)
                {
                    measurementMin.ErrorText = Dialogs.Properties.Resources.ERROR_TEXT_REQUESTED_MEASUREMENT_RANGE_NOT_SUPPORTED;
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The accuracy must not exceed a thousandth of the optimum span. Optimum values of 10.05
        /// and 0.05 allow up to 0.01, so 0.02 fails. The raw stored values are compared, without
        /// the unit conversion applied for display.
        /// </summary>
        private void accuracy_Validating(object sender, CancelEventArgs e)
        {
            if (measurementAccuracy > Math.Abs(OptimumRangeMax - OptimumRangeMin) / 1000)
            {
                accuracy.ErrorText = Dialogs.Properties.Resources.ERROR_TEXT_ACCURACY_INSUFFICIENT;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Only the two desired-unit labels follow the new selection. The measurement and accuracy
        /// labels keep their units, and UpdateSensorValues converts between the two.
        /// </summary>
        private void sensorPhysicalUnitList_SelectedIndexChanged(object sender, EventArgs e)
        {
            string newUnit = sensorPhysicalUnitList.SelectedItem as string;

            desiredMaxUnit.Text = desiredMinUnit.Text = newUnit;

            UpdateSensorValues();

            if (SensorPropertiesChanged is not null && !skipSensorPropertiesChanged) SensorPropertiesChanged(this, new EventArgs());
        }

        /// <summary>
        /// Raised after user edits of the sensitivity, the reference, the desired range, the offset
        /// or either unit list, unless skipSensorPropertiesChanged is set. ChangePhysicalUnit
        /// raises it once on its own.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public event EventHandler SensorPropertiesChanged;
        /// <summary>
        /// Set by Init, which reads its SourceChannel, scaling and PhysicalUnit.
        /// </summary>
        private ScalingChannelSettings sourceChannel;

        /// <summary>
        /// Only an exact "mV" selects a factor of 1000; any other item, or no selection, gives 1.
        /// The item texts come from the resources.
        /// </summary>
        private void SensitivityUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            string newUnit = SensitivityUnit.SelectedItem as string;

            if (newUnit == "mV") outputFactor = 1000;
            else outputFactor = 1;

            UpdateSensorValues();

            if (SensorPropertiesChanged is not null && !skipSensorPropertiesChanged) SensorPropertiesChanged(this, new EventArgs());
        }

        /// <summary>
        /// Refuses non-numeric offset text by cancelling, with the parse exception's message as
        /// ErrorText.
        /// </summary>
        private void offsetVoltage_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double test = Convert.ToDouble(offsetVoltage.Text);
            }
            catch (Exception ex)
            {
                offsetVoltage.ErrorText = ex.Message;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// For numeric text it clears ErrorText and raises SensorPropertiesChanged. Non-numeric
        /// text is ignored here, leaving ErrorText and the event for validation. No result label is
        /// recomputed.
        /// </summary>
        private void offsetVoltage_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                double test = Convert.ToDouble(offsetVoltage.Text);
                offsetVoltage.ErrorText = string.Empty;
                if (SensorPropertiesChanged is not null && !skipSensorPropertiesChanged) SensorPropertiesChanged(this, new EventArgs());
            }
            catch
            {

            }
        }

        /// <summary>
        /// Converts the range into the given unit and adjusts the sensitivity so the displayed
        /// product stays the same. The sensitivity is divided, and the reference multiplied, by the
        /// ratio of the current desired unit's DisplayUnitFactor to the new one's. With a ratio of
        /// 1000, sensitivity 1000 at reference 1 becomes 1 at reference 1000, still shown as
        /// "1000".
        /// </summary>
        public void ChangePhysicalUnit(string unit)
        {
            double minValue = SensorPhysicalMin;

            // Min and max are each converted from their own label's unit with ValueAs, before
            // PhysicalUnit overwrites those labels.
            double sensorMin = new ValueWithUnit(minValue, desiredMinUnit.Text).ValueAs(unit);
            double sensorMax = new ValueWithUnit(SensorPhysicalMax, desiredMaxUnit.Text).ValueAs(unit);

            ValueWithUnit targetUnit = new ValueWithUnit(1, unit);
            ValueWithUnit currentUnit = new ValueWithUnit(1, desiredMinUnit.Text);
            double conversionFactor = currentUnit.DisplayUnitFactor / targetUnit.DisplayUnitFactor;
            try
            {
                // The text writes below fire the edit handlers, and the flag stops each of them
                // from raising SensorPropertiesChanged. The finally block clears the flag even if
                // a step throws. SettingsChanged is still raised through PhysicalUnit.
                skipSensorPropertiesChanged = true;
                SetSensorSensitivity(SensorSensitivity / conversionFactor, sensorSensitivityPhysicalReferenceValue * conversionFactor);
                SensorPhysicalMin = sensorMin;
                SensorPhysicalMax = sensorMax;
                PhysicalUnit = unit;
            }
            finally
            {
                skipSensorPropertiesChanged = false;
            }

            // One notification once all values agree. An exception in the try block skips it.
            if (SensorPropertiesChanged is not null) SensorPropertiesChanged(this, new EventArgs());
        }

        /// <summary>
        /// From here on, inherited members are re-declared only to hide them from the designer
        /// property grid and IntelliSense and to keep them out of coverage, and each one passes
        /// through to base. Hiding with new applies only when the object is used through the
        /// ActiveSensorSettings type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new IContainer Container => base.Container;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override ISite Site { get => base.Site; set => base.Site = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string AccessibleDefaultActionDescription { get => base.AccessibleDefaultActionDescription; set => base.AccessibleDefaultActionDescription = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string AccessibleDescription { get => base.AccessibleDescription; set => base.AccessibleDescription = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string AccessibleName { get => base.AccessibleName; set => base.AccessibleName = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new AccessibleRole AccessibleRole { get => base.AccessibleRole; set => base.AccessibleRole = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override bool AllowDrop { get => base.AllowDrop; set => base.AllowDrop = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Point AutoScrollOffset { get => base.AutoScrollOffset; set => base.AutoScrollOffset = value; }

        /// <summary>
        /// AdaptToSkin writes through this override, which stores the colour on the base control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Color BackColor { get => base.BackColor; set => base.BackColor = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Image BackgroundImage { get => base.BackgroundImage; set => base.BackgroundImage = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override System.Windows.Forms.ImageLayout BackgroundImageLayout { get => base.BackgroundImageLayout; set => base.BackgroundImageLayout = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override BindingContext BindingContext { get => base.BindingContext; set => base.BindingContext = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool CanFocus => base.CanFocus;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool CanSelect => base.CanSelect;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool Capture { get => base.Capture; set => base.Capture = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool CausesValidation { get => base.CausesValidation; set => base.CausesValidation = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Rectangle ClientRectangle => base.ClientRectangle;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Size ClientSize { get => base.ClientSize; set => base.ClientSize = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string CompanyName => base.CompanyName;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool ContainsFocus => base.ContainsFocus;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override ContextMenu ContextMenu { get => base.ContextMenu; set => base.ContextMenu = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override ContextMenuStrip ContextMenuStrip { get => base.ContextMenuStrip; set => base.ContextMenuStrip = value; }

        /// <summary>
        /// AdaptToSkin and InitToolTipController iterate this collection, which is the base
        /// collection that the designer fills with ipeLayout1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Control.ControlCollection Controls => base.Controls;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool Created => base.Created;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Cursor Cursor { get => base.Cursor; set => base.Cursor = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new ControlBindingsCollection DataBindings => base.DataBindings;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Rectangle DisplayRectangle => base.DisplayRectangle;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool Disposing => base.Disposing;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Font Font { get => base.Font; set => base.Font = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override Color ForeColor { get => base.ForeColor; set => base.ForeColor = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new IntPtr Handle => base.Handle;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool HasChildren => base.HasChildren;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new ImeMode ImeMode { get => base.ImeMode; set => base.ImeMode = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool IsAccessible { get => base.IsAccessible; set => base.IsAccessible = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool IsDisposed => base.IsDisposed;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool IsHandleCreated => base.IsHandleCreated;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool IsMirrored => base.IsMirrored;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine => base.LayoutEngine;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string Name { get => base.Name; set => base.Name = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Padding Padding { get => base.Padding; set => base.Padding = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Size PreferredSize => base.PreferredSize;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string ProductName => base.ProductName;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new string ProductVersion => base.ProductVersion;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool RecreatingHandle => base.RecreatingHandle;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Region Region { get => base.Region; set => base.Region = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override RightToLeft RightToLeft { get => base.RightToLeft; set => base.RightToLeft = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new object Tag { get => base.Tag; set => base.Tag = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new Control TopLevelControl => base.TopLevelControl;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new bool UseWaitCursor { get => base.UseWaitCursor; set => base.UseWaitCursor = value; }

        /// <summary>
        /// Visible is re-declared without the hiding attributes, so it stays visible in the
        /// property grid and IntelliSense.
        /// </summary>
        public new bool Visible { get => base.Visible; set => base.Visible = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override bool AutoSize { get => base.AutoSize; set => base.AutoSize = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new AutoSizeMode AutoSizeMode { get => base.AutoSizeMode; set => base.AutoSizeMode = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override AutoValidate AutoValidate { get => base.AutoValidate; set => base.AutoValidate = value; }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new BorderStyle BorderStyle { get => base.BorderStyle; set => base.BorderStyle = value; }

        /// <summary>
        /// SetControlMinSizes reads Appearance.Font through this property to measure text.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new DevExpress.Utils.AppearanceObject Appearance => base.Appearance;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel => base.LookAndFeel;

        /// <summary>
        /// From here on, each re-declared event throws Exception on both add and remove, so
        /// subscribing through the ActiveSensorSettings type fails at once. Subscribing through a
        /// Control reference reaches the base event instead. BackColor can still be changed by
        /// AdaptToSkin; only this subscription is refused.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler BackColorChanged { add { throw new Exception("The ActiveSensorSettings does not support the BackColorChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the BackColorChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageChanged { add { throw new Exception("The ActiveSensorSettings does not support the BackgroundImageChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the BackgroundImageChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageLayoutChanged { add { throw new Exception("The ActiveSensorSettings does not support the BackgroundImageLayoutChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the BackgroundImageLayoutChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler BindingContextChanged { add { throw new Exception("The ActiveSensorSettings does not support the BindingContextChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the BindingContextChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler CausesValidationChanged { add { throw new Exception("The ActiveSensorSettings does not support the CausesValidationChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the CausesValidationChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event UICuesEventHandler ChangeUICues { add { throw new Exception("The ActiveSensorSettings does not support the ChangeUICues Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the ChangeUICues Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Click { add { throw new Exception("The ActiveSensorSettings does not support the Click Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Click Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ClientSizeChanged { add { throw new Exception("The ActiveSensorSettings does not support the ClientSizeChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the ClientSizeChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuChanged { add { throw new Exception("The ActiveSensorSettings does not support the ContextMenuChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the ContextMenuChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuStripChanged { add { throw new Exception("The ActiveSensorSettings does not support the ContextMenuStripChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the ContextMenuStripChanged Event."); } }

        /// <summary>
        /// Children are still added through Controls.Add in the designer code; only subscribing to
        /// the event is refused.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlAdded { add { throw new Exception("The ActiveSensorSettings does not support the ControlAdded Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the ControlAdded Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlRemoved { add { throw new Exception("The ActiveSensorSettings does not support the ControlRemoved Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the ControlRemoved Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler CursorChanged { add { throw new Exception("The ActiveSensorSettings does not support the CursorChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the CursorChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler DockChanged { add { throw new Exception("The ActiveSensorSettings does not support the DockChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the DockChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler DoubleClick { add { throw new Exception("The ActiveSensorSettings does not support the DoubleClick Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the DoubleClick Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event DragEventHandler DragDrop { add { throw new Exception("The ActiveSensorSettings does not support the DragDrop Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the DragDrop Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event DragEventHandler DragEnter { add { throw new Exception("The ActiveSensorSettings does not support the DragEnter Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the DragEnter Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler DragLeave { add { throw new Exception("The ActiveSensorSettings does not support the DragLeave Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the DragLeave Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event DragEventHandler DragOver { add { throw new Exception("The ActiveSensorSettings does not support the DragOver Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the DragOver Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler EnabledChanged { add { throw new Exception("The ActiveSensorSettings does not support the EnabledChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the EnabledChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Enter { add { throw new Exception("The ActiveSensorSettings does not support the Enter Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Enter Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler FontChanged { add { throw new Exception("The ActiveSensorSettings does not support the FontChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the FontChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ForeColorChanged { add { throw new Exception("The ActiveSensorSettings does not support the ForeColorChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the ForeColorChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event GiveFeedbackEventHandler GiveFeedback { add { throw new Exception("The ActiveSensorSettings does not support the GiveFeedback Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the GiveFeedback Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler GotFocus { add { throw new Exception("The ActiveSensorSettings does not support the GotFocus Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the GotFocus Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler HandleCreated { add { throw new Exception("The ActiveSensorSettings does not support the HandleCreated Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the HandleCreated Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler HandleDestroyed { add { throw new Exception("The ActiveSensorSettings does not support the HandleDestroyed Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the HandleDestroyed Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event HelpEventHandler HelpRequested { add { throw new Exception("The ActiveSensorSettings does not support the HelpRequested Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the HelpRequested Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ImeModeChanged { add { throw new Exception("The ActiveSensorSettings does not support the ImeModeChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the ImeModeChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event InvalidateEventHandler Invalidated { add { throw new Exception("The ActiveSensorSettings does not support the Invalidated Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Invalidated Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyDown { add { throw new Exception("The ActiveSensorSettings does not support the KeyDown Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the KeyDown Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event KeyPressEventHandler KeyPress { add { throw new Exception("The ActiveSensorSettings does not support the KeyPress Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the KeyPress Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyUp { add { throw new Exception("The ActiveSensorSettings does not support the KeyUp Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the KeyUp Event."); } }

        /// <summary>
        /// OnLayout, and with it SetControlMinSizes, still runs because it is an override rather
        /// than a subscription to this event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event LayoutEventHandler Layout { add { throw new Exception("The ActiveSensorSettings does not support the Layout Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Layout Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Leave { add { throw new Exception("The ActiveSensorSettings does not support the Leave Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Leave Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler LocationChanged { add { throw new Exception("The ActiveSensorSettings does not support the LocationChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the LocationChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler LostFocus { add { throw new Exception("The ActiveSensorSettings does not support the LostFocus Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the LostFocus Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler MarginChanged { add { throw new Exception("The ActiveSensorSettings does not support the MarginChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the MarginChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler MouseCaptureChanged { add { throw new Exception("The ActiveSensorSettings does not support the MouseCaptureChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the MouseCaptureChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseClick { add { throw new Exception("The ActiveSensorSettings does not support the MouseClick Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the MouseClick Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDoubleClick { add { throw new Exception("The ActiveSensorSettings does not support the MouseDoubleClick Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the MouseDoubleClick Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDown { add { throw new Exception("The ActiveSensorSettings does not support the MouseDown Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the MouseDown Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler MouseEnter { add { throw new Exception("The ActiveSensorSettings does not support the MouseEnter Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the MouseEnter Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler MouseHover { add { throw new Exception("The ActiveSensorSettings does not support the MouseHover Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the MouseHover Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler MouseLeave { add { throw new Exception("The ActiveSensorSettings does not support the MouseLeave Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the MouseLeave Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseMove { add { throw new Exception("The ActiveSensorSettings does not support the MouseMove Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the MouseMove Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseUp { add { throw new Exception("The ActiveSensorSettings does not support the MouseUp Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the MouseUp Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseWheel { add { throw new Exception("The ActiveSensorSettings does not support the MouseWheel Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the MouseWheel Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Move { add { throw new Exception("The ActiveSensorSettings does not support the Move Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Move Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler PaddingChanged { add { throw new Exception("The ActiveSensorSettings does not support the PaddingChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the PaddingChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event PaintEventHandler Paint { add { throw new Exception("The ActiveSensorSettings does not support the Paint Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Paint Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler ParentChanged { add { throw new Exception("The ActiveSensorSettings does not support the ParentChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the ParentChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event PreviewKeyDownEventHandler PreviewKeyDown { add { throw new Exception("The ActiveSensorSettings does not support the PreviewKeyDown Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the PreviewKeyDown Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp { add { throw new Exception("The ActiveSensorSettings does not support the QueryAccessibilityHelp Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the QueryAccessibilityHelp Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event QueryContinueDragEventHandler QueryContinueDrag { add { throw new Exception("The ActiveSensorSettings does not support the QueryContinueDrag Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the QueryContinueDrag Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler RegionChanged { add { throw new Exception("The ActiveSensorSettings does not support the RegionChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the RegionChanged Event."); } }

        /// <summary>
        /// Resizing still lays the control out through OnLayout; only a Resize subscription through
        /// this type is refused.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Resize { add { throw new Exception("The ActiveSensorSettings does not support the Resize Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Resize Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler RightToLeftChanged { add { throw new Exception("The ActiveSensorSettings does not support the RightToLeftChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the RightToLeftChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler StyleChanged { add { throw new Exception("The ActiveSensorSettings does not support the StyleChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the StyleChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler SystemColorsChanged { add { throw new Exception("The ActiveSensorSettings does not support the SystemColorsChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the SystemColorsChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler TabIndexChanged { add { throw new Exception("The ActiveSensorSettings does not support the TabIndexChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the TabIndexChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler TabStopChanged { add { throw new Exception("The ActiveSensorSettings does not support the TabStopChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the TabStopChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler TextChanged { add { throw new Exception("The ActiveSensorSettings does not support the TextChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the TextChanged Event."); } }

        /// <summary>
        /// The child editors keep their own Validated events, to which the handlers above are
        /// attached; only this control's event is blocked.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Validated { add { throw new Exception("The ActiveSensorSettings does not support the Validated Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Validated Event."); } }

        /// <summary>
        /// The same applies to Validating: the editors' own Validating events still reach the
        /// handlers above.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event CancelEventHandler Validating { add { throw new Exception("The ActiveSensorSettings does not support the Validating Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Validating Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler VisibleChanged { add { throw new Exception("The ActiveSensorSettings does not support the VisibleChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the VisibleChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event ScrollEventHandler Scroll { add { throw new Exception("The ActiveSensorSettings does not support the Scroll Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Scroll Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler AutoSizeChanged { add { throw new Exception("The ActiveSensorSettings does not support the AutoSizeChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the AutoSizeChanged Event."); } }

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler AutoValidateChanged { add { throw new Exception("The ActiveSensorSettings does not support the AutoValidateChanged Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the AutoValidateChanged Event."); } }

        /// <summary>
        /// OnLoad, which sets isLoaded, is unaffected because it overrides the method instead of
        /// subscribing to the event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false), ExcludeFromCodeCoverage]
        public new event EventHandler Load { add { throw new Exception("The ActiveSensorSettings does not support the Load Event."); } remove { throw new Exception("The ActiveSensorSettings does not support the Load Event."); } }
    }
}
