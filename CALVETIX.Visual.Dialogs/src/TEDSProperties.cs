/*
 * Shows the TEDS data of one scaling channel in a sensor-property grid, a channel-name grid and
 * header text boxes, and checks each edit against the limits of the channel's TEDS sensor. Init
 * must run first: it stores the channel, sets the display units shared by all instances and
 * subscribes the grid events. An edit passes from a grid's ValidatingEditor through
 * ValidateSensorProperty, which picks a check by the row's field name and may rewrite the value.
 * On CellValueChanged it goes through ChangeSensorPropertyValue, after which the public
 * CellValueChanged event fires and dependent rows are refreshed. Skin and tooltip setup are passed
 * on to child controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using System.Globalization;
using System.Linq;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using CALVETIX.Shared;


namespace CALVETIX.Visual.Dialogs
{
    public partial class TEDSProperties: DevExpress.XtraEditors.XtraUserControl, ISkinAdaption, IToolTipController
    {
        /// <summary>
        /// Channel whose settings the grids show and edit. Init sets it, and the validators and
        /// change handlers read it, so they assume Init has run.
        /// </summary>
        private ScalingChannelSettings sourceChannel;

        /// <summary>
        /// Scaling of the channel shown, as ChangePhysicalUnit sets it; 1 and 0 without a channel.
        /// </summary>
        public double ScalingFactor { get { return sourceChannel == null ? 1.0 : sourceChannel.ScalingFactor; } }
        public double ScalingOffset { get { return sourceChannel == null ? 0.0 : sourceChannel.ScalingOffset; } }

        /// <summary>
        /// Unit added to a unitless physical range entry and used to judge that entry's unit type.
        /// It is static, so the latest Init on any instance sets it for every instance; it is empty
        /// when the channel has no TEDS id.
        /// </summary>
        private static string physicalDisplayUnit;
        /// <summary>
        /// Plays the same role as physicalDisplayUnit for the sensor output range entries; it is
        /// also static and set by Init.
        /// </summary>
        private static string sensorDisplayUnit;
        /// <summary>
        /// Copied from Init's forTedsEditor argument on each call.
        /// </summary>
        private bool isTedsEditor;

        private IPEComboBoxEdit ipeComboBoxEditManufacturer;
        private IPETextEdit ipeTextEditSensorType;
        private IPETextEdit ipeTextEditSerialnumber;
        private IPEVGrid ipevGridSensorProperties;
        private IPELayout ipeLayout1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlGroup layoutControlGroup2;
        private IPETextEdit ipeTextEditVersionNumber;
        private IPETextEdit ipeTextEditVersionLetter;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem6;
        private IPETab ipeTabTemplateTabs;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageMainTemplate;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageChannelNameTemplate;
        private LayoutControlItem layoutControlItemTemplateTabs;
        private IPEVGrid ipevGridChannelName;

        private int calibrationWarningDays = 30;
        private bool linearizationExpanded = true;
        private bool physicalRangeExpanded = true;
        private bool outputRangeExpanded = true;
        private bool sensorSupplyExpanded = true;
        private bool dmsPropertiesExpanded = true;
        private bool userPropertiesExpanded = true;
        private bool calibrationExpanded = true;
        private bool channelNameExpanded = true;
        private IContainer components = null;

        /// <summary>
        /// Days before calibration expiry at which the calibration row shows the warning text.
        /// </summary>
        public int CalibrationWarningDays
        {
            get { return calibrationWarningDays; }
            set { calibrationWarningDays = value; }
        }

        /// <summary>
        /// Whether end-users can modify the cell values; the flags below narrow it. A change takes
        /// effect with the next Init.
        /// </summary>
        public bool Editable { get; set; }
        public bool CalibrationDateEditable { get; set; }
        public bool PhysicalRangeEditable { get; set; }
        public bool AllEditable { get; set; }

        /// <summary>
        /// Calibration dates before the editor preset new ones; null when none were preset.
        /// </summary>
        public DateTime? OldCalibrationDate { get; set; }
        public DateTime? OldCalibrationExpirationDate { get; set; }

        /// <summary>
        /// Turns off filtering, the filter panel, row header dragging and the context menu on both
        /// grids, so users can neither filter nor reorder rows nor open the grid menu.
        /// DisableExtendedEditors runs last, after InitializeComponent has created the controls.
        /// </summary>
        public TEDSProperties()
        {
            InitializeComponent();

            ipevGridSensorProperties.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            ipevGridSensorProperties.OptionsFilter.AllowFilter = false;
            ipevGridSensorProperties.OptionsFilter.AllowFilterEditor = false;
            ipevGridSensorProperties.OptionsFilter.AllowMRUFilterList = false;
            ipevGridSensorProperties.OptionsBehavior.DragRowHeaders = false;
            ipevGridSensorProperties.OptionsMenu.EnableContextMenu = false;

            ipevGridChannelName.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            ipevGridChannelName.OptionsFilter.AllowFilter = false;
            ipevGridChannelName.OptionsFilter.AllowFilterEditor = false;
            ipevGridChannelName.OptionsFilter.AllowMRUFilterList = false;
            ipevGridChannelName.OptionsBehavior.DragRowHeaders = false;
            ipevGridChannelName.OptionsMenu.EnableContextMenu = false;

            DisableExtendedEditors();
        }

        /// <summary>
        /// Binds the control to a channel. The channel must not be null, because its SourceChannel
        /// is read at once; minOut and maxOut are used only when the channel has a TEDS id.
        /// </summary>
        public void Init(ScalingChannelSettings channel, double minOut, double maxOut, bool forTedsEditor)
        {
            sourceChannel = channel;
            isTedsEditor = forTedsEditor;

            // The null-conditional gives null when the source is not an ITedsSensorChannel, and
            // null > 0 is false. Such channels therefore take the else branch, just as a TEDS id
            // of zero does.
            if ((sourceChannel.SourceChannel as ITedsSensorChannel)?.TedsId > 0)
            {
                UpdateTedsSensorProperties(sourceChannel, minOut, maxOut);
                physicalDisplayUnit = sourceChannel.PhysicalUnit;
                sensorDisplayUnit = sourceChannel.SensorRangeUnit;
            }
            else
            {
                // Clears the header boxes so text from a previously bound channel does not stay on
                // screen.
                ipeComboBoxEditManufacturer.Text = "";
                ipeTextEditSensorType.Text = "";
                ipeTextEditVersionLetter.Text = "";
                ipeTextEditVersionNumber.Text = "";
                ipeTextEditSerialnumber.Text = "";

                // Passing null with a zero range fills the grids with no sensor.
                UpdateTedsSensorProperties(null, 0, 0);
                physicalDisplayUnit = string.Empty;
                sensorDisplayUnit = string.Empty;
                
            }

            // The handlers are attached only after sourceChannel is set, since they and the
            // validators read it.
            ipevGridSensorProperties.CellValueChanged += ipevGridSensorProperties_CellValueChanged;
            ipevGridSensorProperties.ValidatingEditor += ipevGridSensorProperties_ValidatingEditor;
            ipevGridChannelName.CellValueChanged += ipevGridChannelName_CellValueChanged;
            ipevGridChannelName.ValidatingEditor += ipevGridChannelName_ValidatingEditor;
            
            UpdateEditorSettings();
        }


        /// <summary>
        /// One menu manager is shared by both grids and the four text edits. The getter reports the
        /// sensor-property grid's manager, which equals the others after a set.
        /// </summary>
        public IDXMenuManager MenuManager
        {
            get { return ipevGridSensorProperties.MenuManager; }
            set
            {
                ipevGridSensorProperties.MenuManager = value;
                ipevGridChannelName.MenuManager = value;

                ipeTextEditSensorType.MenuManager = value;
                ipeTextEditSerialnumber.MenuManager = value;
                ipeTextEditVersionNumber.MenuManager = value;
                ipeTextEditVersionLetter.MenuManager = value;
            }
        }

        /// <summary>
        /// Uses the skin's version of the system control colour as the background, then passes the
        /// skin on to each direct child control that implements ISkinAdaption. Nested controls get
        /// it only if their parent passes it on.
        /// </summary>
        public virtual void AdaptToSkin(Skin currentSkin)
        {
            var skinColor = currentSkin.TranslateColor(SystemColors.Control);
            BackColor = skinColor;

            // Adapt sub controls.
            foreach (var control in Controls)
            {
                // Matches the interface by its name; the cast that follows needs the control to
                // implement this ISkinAdaption.
                if (control.GetType().GetInterface("ISkinAdaption") != null)
                    ((ISkinAdaption) control).AdaptToSkin(currentSkin);
            }
        }

        /// <summary>
        /// Hidden from editor member lists. Hands the tooltip controller to each direct child that
        /// implements IToolTipController, matched by name as in AdaptToSkin.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            foreach (var subControl in Controls)
            {
                if (subControl.GetType().GetInterface("IToolTipController") != null)
                    ((IToolTipController)subControl).InitToolTipController(controller);
            }
        }

        /// <summary>
        /// Rows without a field name are always rejected. For other rows, the field name and the
        /// row Tag go to the shared dispatcher, which treats the Tag as the sensor spec.
        /// </summary>
        private void ipevGridSensorProperties_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            var fieldName = ipevGridSensorProperties.FocusedRow.Properties.FieldName;

            if (string.IsNullOrEmpty(fieldName))
            {
                e.Valid = false;
                return;
            }

            var tag = ipevGridSensorProperties.FocusedRow.Tag;
            ValidateSensorProperty(fieldName, e, tag);
        }

        /// <summary>
        /// Uses the same routing as the sensor-property grid, so channel-name rows are checked by
        /// the same dispatcher.
        /// </summary>
        private void ipevGridChannelName_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            var fieldName = ipevGridChannelName.FocusedRow.Properties.FieldName;

            if (string.IsNullOrEmpty(fieldName))
            {
                e.Valid = false;
                return;
            }

            var tag = ipevGridChannelName.FocusedRow.Tag;
            ValidateSensorProperty(fieldName, e, tag);
        }

        /// <summary>
        /// Raised with a null sender once ChangeSensorPropertyValue accepts an edit from either
        /// grid, so subscribers must read the event args, not the sender.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public event CellValueChangedEventHandler CellValueChanged;

        /// <summary>
        /// Applies the edit through ChangeSensorPropertyValue and, on success, notifies listeners
        /// and refreshes values tied to the changed field. Calibration dates and the physical unit
        /// refresh the sensor values from the channel's current sensor range. For strain gauge
        /// bridges, the listed fields also rewrite the EpsilonMax row.
        /// </summary>
        void ipevGridSensorProperties_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var fieldName = ipevGridSensorProperties.FocusedRow.Properties.FieldName;
            var tag = ipevGridSensorProperties.FocusedRow.Tag;
            var specificSensor = tag as ISensorSpec;

            // When ChangeSensorPropertyValue returns false, neither the event nor any refresh
            // happens.
            if (ChangeSensorPropertyValue(fieldName, e, specificSensor))
            {
                if (CellValueChanged != null)
                    CellValueChanged(null, e);

                // The range is read after ChangeSensorPropertyValue has run, so the refresh sees
                // the state that follows the edit.
                if (fieldName.Equals("CalibrationDate") || fieldName.Equals("CalibrationExpirationDate"))
                {
                    var minVal = sourceChannel.SensorRangeMinValue;
                    var maxVal = sourceChannel.SensorRangeMaxValue;
                    UpdateSensorValues(minVal, maxVal);
                }
                else if (fieldName.Equals("PhysicalUnit"))
                {
                    var minVal = sourceChannel.SensorRangeMinValue;
                    var maxVal = sourceChannel.SensorRangeMaxValue;
                    UpdateSensorValues(minVal, maxVal);
                }
                else if (specificSensor.SensorTypeId == SensorType.StrainGaugeBridge &&
                         (fieldName.Equals("BridgeType") ||
                            fieldName.Equals("LateralStrainFactor") ||
                            fieldName.Equals("KFactor") ||
                            fieldName.Equals("ReferenceSensorSupply") ||
                            fieldName.Equals("SensorOutputMax") ||
                            fieldName.Equals("SensorOutputMin") ||
                            fieldName.Equals("SensorPhysicalMax") ||
                            fieldName.Equals("SensorPhysicalMin")))
                {
                    if (fieldName.Equals("SensorOutputMin") ||
                            fieldName.Equals("SensorOutputMax"))
                    {
                        // The output entry may carry a per-volt suffix, which is cut off before
                        // parsing. For example, "2 mV/V" becomes "2 mV" and is stored as the
                        // matching limit of the channel's TEDS output range.
                        var singleOutputValue = (string)e.Value;
                        if (singleOutputValue.EndsWith("/V"))
                            singleOutputValue = singleOutputValue.Remove(singleOutputValue.Length - 2);

                        var value = new ValueWithUnit(singleOutputValue);
                        if (fieldName.Equals("SensorOutputMin"))
                            sourceChannel.TedsProperties.SensorOutputRange.MinValue = value;
                        else
                            sourceChannel.TedsProperties.SensorOutputRange.MaxValue = value;
                    }

                    var minVal = sourceChannel.SensorRangeMinValue;
                    var maxVal = sourceChannel.SensorRangeMaxValue;
                    UpdateSensorValues(minVal, maxVal);

                    // When the grid has no EpsilonMax row, the handler ends here.
                    var row = ipevGridSensorProperties.Rows.GetRowByFieldName("EpsilonMax");
                    if (row == null)
                        return;

                    // Formatted with an undefined dimension and six significant digits; for
                    // example, a display value of 0.00123456789 shows as 0.00123457, followed by
                    // the display unit string.
                    var epsilonMaxWithUnit = new ValueWithUnit(sourceChannel.EpsilonMax, PhysicalDimensionTypes.Undefined);
                    var displayString = string.Format("{0:G6} {1}", epsilonMaxWithUnit.DisplayValue, epsilonMaxWithUnit.DisplayUnitString);
                    row.Properties.Value = displayString;
                }
            }
        }

        /// <summary>
        /// Unlike the sensor grid handler, this one refreshes no rows after a successful change; it
        /// only raises CellValueChanged.
        /// </summary>
        void ipevGridChannelName_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var fieldName = ipevGridChannelName.FocusedRow.Properties.FieldName;
            var tag = ipevGridChannelName.FocusedRow.Tag;
            var specificSensor = tag as ISensorSpec;

            if (ChangeSensorPropertyValue(fieldName, e, specificSensor))
            {
                if (CellValueChanged != null)
                    CellValueChanged(null, e);
            }
        }

        /// <summary>
        /// Sets e.Valid and e.ErrorText for one edit, and for some fields rewrites e.Value. e.Valid
        /// starts as whether a Tag is present, and a case whose own guard fails keeps that default.
        /// For example, a PhysicalUnit row with a non-null Tag that is not an ISensorSpec still
        /// passes.
        /// </summary>
        private void ValidateSensorProperty(string fieldName, BaseContainerValidateEditorEventArgs e, object tag)
        {
            e.Valid = tag != null;

            var sensor = tag as ISensorSpec;
            var specificSensor = tag as ISpecificSensorSpec;
            // Null unless the channel's source is the TEDS editor's channel type; the date and
            // initials checks are skipped without it.
            var tedsChannel = sourceChannel.SourceChannel as TEDSPropertiesEdit.TedsChannel;

            switch (fieldName)
            {
                case "PhysicalUnit":
                    if (sensor != null)
                    {
                        e.Valid = true;
                    }
                    break;

                case "CalibrationInitials":
                    if (specificSensor != null && tedsChannel != null)
                    {
                        ValidatCalibrationInitials(tedsChannel, e);
                    }
                    break;

                case "CalibrationDate":
                    if (tedsChannel != null)
                    {
                        var date = (DateTime)e.Value;

                        // The allowed span starts at 1 January 1998, the same base the upper limit
                        // below counts from. Dates after the current moment are rejected as well.
                        if (date.Year < 1998)
                        {
                            e.Valid = false;
                            e.ErrorText = Resources.ERROR_TEDS_DATE_TOO_EARLY;
                        }
                        else if (date > DateTime.Now)
                        {
                            e.Valid = false;
                            e.ErrorText = Resources.ERROR_TEDS_DATE_IN_FUTURE;
                        }
                        else
                        {
                            var calendarProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.Calendar);
                            // The largest day offset allowed is 2 to the power of the Calendar
                            // property's bit count, minus 2. A 16-bit field, for instance, gives
                            // 65534 days after 1 January 1998.
                            var tedsMaxVal = (1 << (int)calendarProperty.BitCount) - 2;
                            var maxDate = new DateTime(1998, 1, 1) + new TimeSpan(tedsMaxVal, 0, 0, 0);

                            if (date > maxDate)
                            {
                                e.Valid = false;
                                e.ErrorText = string.Format(Resources.ERROR_TEDS_DATE_TOO_LATE, maxDate.ToShortDateString());
                            }
                        }
                    }
                    break;

                case "CalibrationExpirationDate":
                    if (specificSensor != null && tedsChannel != null)
                    {
                        var date = (DateTime)e.Value;

                        // The expiry may equal the calibration date but not come before it. The
                        // comparison uses the calibration date the sensor currently holds.
                        if (date < specificSensor.CalibrationDate)
                        {
                            e.Valid = false;
                            e.ErrorText = Resources.ERROR_TEDS_END_DATE_INVALID;
                        }
                        else
                        {
                            var periodProperty = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.CalibrationPeriod);
                            // The period field caps the span the same way: with 12 bits, the
                            // expiry may lie at most 4094 days after calibration. Both that day
                            // count and the resulting date go into the error message.
                            var tedsMaxVal = (1 << (int)periodProperty.BitCount) - 2;
                            var maxDate = specificSensor.CalibrationDate + new TimeSpan(tedsMaxVal, 0, 0, 0);

                            if (date > maxDate)
                            {
                                e.Valid = false;
                                e.ErrorText = string.Format(Resources.ERROR_TEDS_END_DATE_TOO_LATE, tedsMaxVal, maxDate.ToShortDateString());
                            }
                        }
                    }
                    break;

                case "SensorPhysicalMax":
                case "SensorPhysicalMin":
                    if (tag != null)
                    {
                        ValidatPhysicalRangeValue(fieldName, specificSensor, tedsChannel, e);
                    }
                    break;

                case "SensorOutputMax":
                case "SensorOutputMin":
                    if (tag != null)
                    {
                        // Templates 33 and 35 go to the relative output check; all other
                        // templates, and a null tedsChannel, go to the plain output check.
                        if (tedsChannel != null && (tedsChannel.TedsSensor.TemplateID == 33 || tedsChannel.TedsSensor.TemplateID == 35))
                            ValidatRelativeOutputRangeValue(fieldName, specificSensor, tedsChannel, e);
                        else
                            ValidatOutputRangeValue(fieldName, specificSensor, tedsChannel, e);
                    }
                    break;

                case "SensorSupplyMax":
                case "SensorSupplyMin":
                case "ReferenceSensorSupply":
                    if (tag != null)
                    {
                        ValidatSensorExcitationValue(fieldName, specificSensor, tedsChannel, e);
                    }
                    break;

                case "SensorSupplyCurrentMax":
                    if (tag != null)
                    {
                        ValidatSensorSupplyCurrentValue(fieldName, tedsChannel, e);
                    }
                    break;

                case "SensorExcitationType":
                    if (specificSensor != null && tedsChannel != null)
                    {
                        e.Valid = true;
                    }
                    break;

                case "Resistance":
                    if (tag != null)
                    {
                        ValidatSensorResistanceValue(fieldName, tedsChannel, e);
                    }
                    break;

                case "ResponseTime":
                    if (tag != null)
                    {
                        ValidatSensorResponseTime(fieldName, tedsChannel, e);
                    }
                    break;

                case "BridgeType":
                    if (sensor != null)
                    {
                        e.Valid = true;
                    }
                    break;

                case "SensorSensitivity":
                    if (sensor != null)
                    {
                        ValidatSensorSensitivityValue(fieldName, tedsChannel, e);
                    }
                    break;

                case "BridgeFactor":
                    if (tag != null)
                    {
                        ValidatSensorUnitlessDoubleValue(fieldName, tedsChannel, e);
                    }
                    break;

                case "LateralStrainFactor":
                    if (tag != null)
                    {
                        ValidatSensorUnitlessDoubleValue(fieldName, tedsChannel, e);
                    }
                    break;

                case "KFactor":
                    if (tag != null)
                    {
                        ValidatSensorUnitlessDoubleValue(fieldName, tedsChannel, e);
                    }
                    break;

                case "GageTransverseSensitivity":
                    if (tag != null)
                        ValidatSensorUnitlessDoubleValue(fieldName, tedsChannel, e);
                    break;

                case "GageOffset":
                    if (tag != null)
                        ValidatGageOffsetValue(fieldName, tedsChannel, e);
                    break;

                case "YoungsModulus":
                    if (tag != null)
                        ValidatYoungsModulusValue(fieldName, tedsChannel, e);
                    break;

                case "GageArea":
                    if (tag != null)
                        ValidatGageAreaValue(fieldName, tedsChannel, e);
                    break;

                case "ThermocoupleType":
                    if (sensor != null)
                    {
                        e.Valid = true;
                    }
                    break;

                case "ColdJunctionCompensationType":
                    if (sensor != null)
                    {
                        e.Valid = true;
                    }
                    break;

                // These numeric fields share one check that takes the field name and the channel;
                // it runs only when the Tag is an ISensorSpec.
                case "HighPassCutoffFrequency":
                case "MassBelow":
                case "ReferenceFrequency":
                case "ReferenceTemperature":
                case "Stiffness":
                case "Weight":
                case "LowPassFrequency":
                case "ResonanceFrequency":
                case "QualityFactor":
                case "AmplitudeSlope":
                case "TemperatureCoefficient":
                    if (sensor != null)
                    {
                        ValidatPhysicalValue(fieldName, tedsChannel, e);
                    }
                    break;

                case "ACDCCoupling":
                case "Polarity":
                case "SensitivityDirection":
                    if (specificSensor != null && tedsChannel != null)
                    {
                        e.Valid = true;
                    }
                    break;

                case "ChannelName":
                    if (specificSensor != null && tedsChannel != null)
                        ValidatChannelName(tedsChannel, e);
                    break;

                // A row whose field name has no case here can never be committed.
                default:
                    e.Valid = false;
                    break;
            }
        }

        /// <summary>
        /// Limits the initials to what the ASCII property holds at five bits per character; for
        /// example, 15 bits allow 3 characters. Any other data type throws NotSupportedException.
        /// Accepted input is upper-cased, padded with spaces to that length and written back, so
        /// "ab" with a limit of 3 becomes "AB ".
        /// </summary>
        private void ValidatCalibrationInitials(TEDSPropertiesEdit.TedsChannel tedsChannel, BaseContainerValidateEditorEventArgs e)
        {
            var value = (string)e.Value;

            var prop = tedsChannel.TedsSensor.GetEditableProperty(TedsEditableProperty.CalibrationInitials);

            int maxLength;
            switch (prop.DataType)
            {
                case TedsDataTypes.ASCII:
                    maxLength = (int)prop.BitCount / 5;
                    break;

                default:
                    throw new NotSupportedException();
            }

            if (value.Length > maxLength)
            {
                e.Valid = false;
                e.ErrorText = string.Format(Resources.ERROR_TEDS_INITIALS_STRING_TOO_LONG, maxLength);
            }
            else
            {
                // Upper-casing happens before the character check, so a lower-case letter passes
                // if its capital is in Char5Array.
                value = value.ToUpper(CultureInfo.InvariantCulture);

                for (var charIndex = 0; charIndex < value.Length; charIndex++)
                {
                    if (!EditableTedsProperty.Char5Array.Contains(value[charIndex]))
                    {
                        e.ErrorText = Resources.ERROR_TEDS_STRING_CONTAINS_INVALID_CHARACTER;
                        e.Valid = false;
                        return;
                    }
                }

                if (value.Length < maxLength)
                {
                    // Adds ten spaces at a time until the text is longer than the limit, then cuts
                    // it back, so any shortfall ends padded to exactly maxLength. Input already at
                    // the limit skips this block.
                    while (value.Length <= maxLength)
                        value = value + "          ";

                    value = value.Remove(maxLength);
                }
                e.Value = value;
            }
        }

        /// <summary>
        /// Checks a physical range limit typed as text. A bare number gets the current physical
        /// unit, so "100" with unit N becomes "100 N", and the value must have that unit's unit
        /// type. Accepted text is rewritten in the value's own string form. Negative resistances,
        /// and a limit equal to the stored opposite limit, are rejected; CheckTedsValueValid judges
        /// the rest, and any message it returns makes the entry invalid.
        /// </summary>
        private void ValidatPhysicalRangeValue(string fieldName, ISpecificSensorSpec specificSensor,
                                                            TEDSPropertiesEdit.TedsChannel tedsChannel,
                                                            BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                var inputValue = new ValueWithUnit((string)e.Value);

                if (string.IsNullOrEmpty(inputValue.UnitString) && !string.IsNullOrEmpty(physicalDisplayUnit))
                {
                    e.Value = e.Value + @" " + physicalDisplayUnit;
                    inputValue = new ValueWithUnit((string)e.Value);
                }

                // Parsing one of the display unit gives the unit type that the entry is compared
                // against.
                var originalValue = new ValueWithUnit(@"1 " + physicalDisplayUnit);

                if (inputValue.UnitType == originalValue.UnitType)
                {
                    e.Value = inputValue.ToString();

                    if (inputValue.UnitType == PhysicalDimensionTypes.Resistance && inputValue.Value < 0)
                    {
                        e.ErrorText = Resources.ERROR_TEDS_SENSOR_RESISTANCE_VALUE_NEGATIVE;
                        e.Valid = false;
                        return;
                    }

                    // The spec is cast to the database entry type to reach the stored range. Each
                    // equality test is skipped when the opposite limit is NaN.
                    var minVal = ((SpecificSensorDataBaseEntry)specificSensor).SensorPhysicalRange.MinValue.Value;
                    var maxVal = ((SpecificSensorDataBaseEntry)specificSensor).SensorPhysicalRange.MaxValue.Value;

                    if (fieldName.Equals("SensorPhysicalMin"))
                    {
                        if (!double.IsNaN(maxVal) && inputValue.Value == maxVal)
                            e.ErrorText = Resources.ERROR_TEDS_SENSOR_PHYSICAL_MIN_EQUALS_PHYSICAL_MAX;
                    }
                    else
                    {
                        if (!double.IsNaN(minVal) && inputValue.Value == minVal)
                            e.ErrorText = Resources.ERROR_TEDS_SENSOR_PHYSICAL_MAX_EQUALS_PHYSICAL_MIN;
                    }

                    if (!string.IsNullOrEmpty(e.ErrorText))
                    {
                        e.Valid = false;
                        return;
                    }

                    e.ErrorText = CheckTedsValueValid(tedsChannel, fieldName, inputValue);
                    e.Valid = string.IsNullOrEmpty(e.ErrorText);
                }
                else
                {
                    e.ErrorText = Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid = false;
                }
            }
            catch (ApplicationException)
            {
                e.ErrorText = Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                e.Valid = false;
            }
        }

        /// <summary>
        /// Follows the same steps as the physical range check, but with the sensor unit. It adds a
        /// per-volt limit test when the TEDS output property is in V/V.
        /// </summary>
        private void ValidatOutputRangeValue(string fieldName, ISpecificSensorSpec specificSensor,
                                                    TEDSPropertiesEdit.TedsChannel tedsChannel,
                                                    BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                var inputValue = new ValueWithUnit((string)e.Value);

                if (string.IsNullOrEmpty(inputValue.UnitString) && !string.IsNullOrEmpty(sensorDisplayUnit))
                {
                    e.Value = e.Value + @" " + sensorDisplayUnit;
                    inputValue = new ValueWithUnit((string)e.Value);
                }

                var originalValue = new ValueWithUnit(@"1 " + sensorDisplayUnit);

                if (inputValue.UnitType == originalValue.UnitType)
                {
                    // Cleared so the later checks, which set text only on failure, start from no
                    // error.
                    e.ErrorText = string.Empty;
                    e.Value = inputValue.ToString();
                    
                    if (inputValue.UnitType == PhysicalDimensionTypes.Resistance && inputValue.Value < 0)
                    {
                        e.ErrorText = Resources.ERROR_TEDS_SENSOR_RESISTANCE_VALUE_NEGATIVE;
                        e.Valid = false;
                        return;
                    }

                    // The stored limits are read only when there is a TEDS channel with a
                    // SensorOutputMax property. Otherwise both are NaN, and the equality tests
                    // below are skipped.
                    var outputMaxProperty = tedsChannel?.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorOutputMax);
                    var minVal = outputMaxProperty != null ? ((SpecificSensorDataBaseEntry)specificSensor).SensorOutputRange.MinValue.Value : double.NaN;

                    outputMaxProperty = tedsChannel?.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorOutputMax);
                    var maxVal = outputMaxProperty != null ? ((SpecificSensorDataBaseEntry)specificSensor).SensorOutputRange.MaxValue.Value : double.NaN;

                    if (fieldName.Equals("SensorOutputMin"))
                    {
                        if (!double.IsNaN(maxVal) && inputValue.Value == maxVal)
                            e.ErrorText = Resources.ERROR_TEDS_SENSOR_OUTPUT_MIN_EQUALS_OUTPUT_MAX;
                    }
                    else
                    {
                        if (!double.IsNaN(minVal) && inputValue.Value == minVal)
                            e.ErrorText = Resources.ERROR_TEDS_SENSOR_OUTPUT_MAX_EQUALS_OUTPUT_MIN;
                    }

                    if (!string.IsNullOrEmpty(e.ErrorText))
                    {
                        e.Valid = false;
                        return;
                    }

                    outputMaxProperty = tedsChannel?.TedsSensor.GetEditableProperty(TedsEditableProperty.SensorOutputMax);

                    // For a V/V property, the entry is divided by the reference supply before the
                    // range test, and the limits are multiplied back for the message. With a 5 V
                    // reference, 0.01 is tested as 0.002, and property limits of -0.1 and 0.1 are
                    // shown as -0.5 and 0.5. A zero reference, or template 33 or 35, divides by 1.
                    if (outputMaxProperty != null && outputMaxProperty.Unit.Equals("V/V"))
                    {
                        var divisor = ((tedsChannel.TedsSensor.TemplateID == 33) || (tedsChannel.TedsSensor.TemplateID == 35)) ? 1 : (tedsChannel.TedsProperties.ReferenceSensorSupply.Value == 0) ? 1 : tedsChannel.TedsProperties.ReferenceSensorSupply.Value;

                        if (!outputMaxProperty.IsValidValue(inputValue.Value / divisor))
                        {
                            var minLimit = outputMaxProperty.MinValue * divisor;
                            var maxLimit = outputMaxProperty.MaxValue * divisor;

                            // For templates 33 and 35, the limits in the message carry a per-volt
                            // suffix on the sensor unit.
                            var siUnit = ((tedsChannel.TedsSensor.TemplateID == 33) || (tedsChannel.TedsSensor.TemplateID == 35)) ? sensorDisplayUnit + "/V" : sensorDisplayUnit;
                            var minLimitText = string.Format("{0:G6} {1}", minLimit, siUnit);
                            var maxLimitText = string.Format("{0:G6} {1}", maxLimit, siUnit);
                            e.ErrorText = string.Format(Resources.ERROR_TEDS_PROPERTY_VALUE_OUT_OF_RANGE, minLimitText, maxLimitText);
                        }
                    }
                    else
                        e.ErrorText = CheckTedsValueValid(tedsChannel, fieldName, inputValue);

                    // A V/V value within limits keeps the cleared error text, so it passes.
                    e.Valid = string.IsNullOrEmpty(e.ErrorText);
                }
                else
                {
                    e.ErrorText = Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                    e.Valid = false;
                }
            }
            catch (ApplicationException)
            {
                e.ErrorText = Resources.ERROR_SENSOR_PHYSICAL_VALUE_INVALID;
                e.Valid = false;
            }
        }
    }
}
