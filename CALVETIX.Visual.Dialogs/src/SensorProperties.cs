/*
 * Shows a sensor's description in two DevExpress vertical grids on a tab control. The first grid
 * is built when the control loads, on the first tab. The second grid, on the second tab, holds
 * serial number, calibration and linearization rows, and its tab is hidden when the grid has no
 * rows. Setting Sensor rebuilds both grids from scratch, after saving which categories were
 * expanded, so a rebuild keeps the user's layout. The static Add...Information builders can fill
 * any IPEVGrid and take a forTedsEditor flag; several of them record rows in static fields that
 * the bridge type and thermocouple type combo handlers later rewrite. Edits go through
 * ValidatingEditor into ValidateSensorProperty and through CellValueChanged into
 * ChangeSensorPropertyValue, which writes into the object kept in the row's Tag and then re-raises
 * the event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Events;
using CALVETIX.Visual.Controls;
using DevExpress.XtraVerticalGrid.Rows;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Shared.SensorDatabase;
using DevExpress.XtraEditors.Controls;
using CALVETIX.Visual.Dialogs.Properties;
using DevExpress.XtraVerticalGrid;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.Skins;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;

namespace CALVETIX.Visual.Dialogs
{
    public partial class SensorProperties : DevExpress.XtraEditors.XtraUserControl, CALVETIX.Visual.Controls.ISkinAdaption, CALVETIX.Visual.Controls.IToolTipController
    {
        #region ** interface **
        /// <summary>
        /// Write-only. Each assignment clears and rebuilds both grids from the given spec, and null
        /// empties them and hides the second tab. Before the Load handler has created the general
        /// grid, an assignment returns at once and the value is not kept for later.
        /// </summary>
        public CALVETIX.Shared.SensorDatabase.ISensorSpec Sensor
        {
            // The value is not stored in a field; the grids built from it are the only record.
            // Later edits reach the sensor through the Tag of each row.
            set { UpdateSensorProperties(value); }
        }

        /// <summary>
        /// Binds the list to the second grid only. The general grid is not given a data source here
        /// and shows only the unbound rows that the builders create.
        /// </summary>
        public List<IBaseSensor> DataSource
        {
            set { ipeVGridSpecificSensorProperties.DataSource = value; }
        }

        /// <summary>
        /// Number of days before expiry at which the calibration row switches to the warning text.
        /// It is read only while the calibration category is built, so a change shows on the next
        /// Sensor assignment. The default is 30.
        /// </summary>
        public int CalibrationWarningDays
        {
            get { return calibrationWarningDays; }
            set { calibrationWarningDays = value; }
        }

        /// <summary>
        /// Shows or hides the second tab page. UpdateSpecificSensorProperties sets it after every
        /// rebuild from whether that grid has rows, replacing any value set from outside.
        /// </summary>
        public bool SensorSpecificPropertiesVisible
        {
            set { xtraTabPageSensorSpecific.PageVisible = value; }
        }

        /// <summary>
        /// Reads and writes the Editable option of the second grid. The builders also read it when
        /// a sensor is set and pass it on as the per-row editable flag, so rows already built keep
        /// their focus and read-only settings until the next Sensor assignment.
        /// </summary>
        [DefaultValue(false),
        EditorBrowsable(EditorBrowsableState.Always),
        Browsable(true),
        Description("Determines whether end-users can modify the View's cell values.")]
        public bool Editable
        {
            // The second grid's option doubles as the flag for the whole control; the general
            // grid's own option is not touched.
            get { return ipeVGridSpecificSensorProperties.OptionsBehavior.Editable; }
            set { ipeVGridSpecificSensorProperties.OptionsBehavior.Editable = value; }
        }


        #endregion //interface

        #region ** private members **
        /// <summary>
        /// The general grid. It is created in SetupSensorPropertiesVGrid, not in
        /// InitializeComponent, and stays null until Load, which UpdateSensorProperties checks
        /// before doing anything.
        /// </summary>
        private IPEVGrid ipevGridSensorProperties;
        /// <summary>
        /// Last skin passed to AdaptToSkin. It is kept so that a skin applied before Load can be
        /// applied again once the general grid exists.
        /// </summary>
        private Skin actualSkin = null;
        /// <summary>
        /// Default warning window in days; see CalibrationWarningDays.
        /// </summary>
        int calibrationWarningDays = 30;
        /// <summary>
        /// Expanded state of each category. Before a rebuild the flags are read back from the old
        /// category rows, and the new rows start with them, so collapsing a category survives a
        /// Sensor change. Each flag starts true, so first display shows every category open.
        /// </summary>
        bool linearizationExpanded = true;
        bool physicalRangeExpanded = true;
        bool outputRangeExpanded = true;
        bool sensorSupplyExpanded = true;
        bool dmsPropertiesExpanded = true;
        bool userPropertiesExpanded = true;
        bool calibrationExpanded = true;
        bool linearizationOverrideExpanded = true;

        /// <summary>
        /// Rows of the most recently built grid that the combo handlers rewrite. They are static,
        /// so all instances and all grids filled by these builders share them, and the last builder
        /// call decides which rows the handlers touch.
        /// </summary>
        static BaseRow physicalMinRow;
        static BaseRow physicalMaxRow;
        static BaseRow sensorMinRow;
        static BaseRow sensorMaxRow;
        static BaseRow bridgeFactorRow;
        static BaseRow lateralStrainFactorRow;
        static BaseRow maxStrainRow;
        /// <summary>
        /// Re-entrancy flags for the two combo handlers. Each handler sets the combo's SelectedItem
        /// at its end, which raises SelectedIndexChanged again; the flag makes that nested call
        /// return at once.
        /// </summary>
        static bool bridgeTypeEdit_SelectedIndexChanging = false;
        static bool thermocoupleTypeEdit_SelectedIndexChanging = false;

        #endregion

        /// <summary>
        /// Maps user property descriptions, as found in UserProperties keys, to property names. Two
        /// descriptions map to ResponseTime. An empty name means no property, and
        /// AddAdditionalInformation then shows the entry as a plain display-only row.
        /// </summary>
        static readonly Dictionary<string, string> userPropertyDescriptions2PropertyName = new Dictionary<string, string>()
        {
            { "AC or DC Coupling", "ACDCCoupling" },
            { "Transducer Response Time", "ResponseTime" },
            { "Response Time", "ResponseTime" },
            { "High pass cut-off frequency (F hp)", "HighPassCutoffFrequency" },
            { "Transducer weight", "Weight" },
            { "Sensitivity direction (x,y,z)", "SensitivityDirection" },
            { "Stiffness of transducer", "Stiffness" },
            { "Mass below gage", "MassBelow" },
            { "Polarity (Sign)", "Polarity" },
            { "Reference frequency (F ref)", "ReferenceFrequency" },
            { "Reference temperature (T ref)", "ReferenceTemperature" },
            { "Measurement location ID", "" },
            { "Low pass cut-off frequency (F lp)", "LowPassFrequency" },
            { "Resonance frequency (F res)", "ResonanceFrequency" },
            { "Quality factor @ F res (Q)", "QualityFactor" },
            { "Amplitude slope (a)", "AmplitudeSlope" },
            { "Temperature coefficient (b)", "TemperatureCoefficient" },
            { "Transverse Sensitivity", "GageTransverseSensitivity" },
            { "Gage bridge offset", "GageOffset" },
            { "Young's Modulus", "YoungsModulus" },
            { "Area of each gage element", "GageArea" },
            { "Thermocouple Type", "ThermocoupleType" },
            { "Cold Junction Compensation", "ColdJunctionCompensationType" }
        };

        /// <summary>
        /// Localized captions keyed by property name. The one entry keyed by a description,
        /// Transducer Response Time, lets that description keep its own caption although it shares
        /// the ResponseTime property name with Response Time.
        /// </summary>
        static readonly Dictionary<string, string> propertyName2PropertyCaption = new Dictionary<string, string>()
        {
            { "ACDCCoupling", Properties.Resources.SENSOR_ACDC_COUPLING },
            { "ResponseTime", Properties.Resources.SENSOR_RESPONSE_TIME },
            { "Transducer Response Time", Properties.Resources.SENSOR_TRANSDUCER_RESPONSE_TIME },
            { "HighPassCutoffFrequency", Properties.Resources.SENSOR_HIGH_PASS_CUTOFF_FREQUENCY },
            { "Weight", Properties.Resources.SENSOR_WEIGHT },
            { "SensitivityDirection", Properties.Resources.SENSOR_SENSITIVITY_DIRECTION },
            { "Stiffness", Properties.Resources.SENSOR_STIFFNESS },
            { "MassBelow", Properties.Resources.SENSOR_MASS_BELOW },
            { "Polarity", Properties.Resources.SENSOR_POLARITY },
            { "ReferenceFrequency", Properties.Resources.SENSOR_REFERENCE_FREQUENCY },
            { "ReferenceTemperature", Properties.Resources.SENSOR_REFERENCE_TEMPERATURE },
            { "LowPassFrequency", Properties.Resources.SENSOR_LOW_PASS_CUTOFF_FREQUENCY },
            { "ResonanceFrequency", Properties.Resources.SENSOR_RESONANCE_FREQUENCY },
            { "QualityFactor", Properties.Resources.SENSOR_QUALITY_FACTOR },
            { "AmplitudeSlope", Properties.Resources.SENSOR_AMPLITUDE_SLOPE },
            { "TemperatureCoefficient", Properties.Resources.SENSOR_TEMPERATURE_COEFFICIENT },
            { "GageTransverseSensitivity", Properties.Resources.SENSOR_GAGE_TRANSVERSE_SENSITIVITY },
            { "GageOffset", Properties.Resources.SENSOR_GAGE_OFFSET },
            { "YoungsModulus", Properties.Resources.SENSOR_YOUNGS_MODULUS },
            { "GageArea", Properties.Resources.SENSOR_GAGE_AREA },
            { "ThermocoupleType", Properties.Resources.SENSOR_THERMOCOUPLE_TYPE },
            { "ColdJunctionCompensationType", Properties.Resources.SENSOR_COLD_JUNCTION_COMENSATION_TYPE }
        };

        /// <summary>
        /// Tooltips keyed by the user property description, not by property name.
        /// AddAdditionalInformation falls back to the description text itself when a key is
        /// missing.
        /// </summary>
        static readonly Dictionary<string, string> userPropertyDescriptions2PropertyToolTip = new Dictionary<string, string>()
        {
            { "AC or DC Coupling", Properties.Resources.TOOLTIP_TEDS_ACDC_COUPLING},
            { "Transducer Response Time", Properties.Resources.TOOLTIP_TEDS_TRANSDUCER_RESPONSE_TIME},
            { "Response Time", Properties.Resources.TOOLTIP_TEDS_RESPONSE_TIME},
            { "High pass cut-off frequency (F hp)", Properties.Resources.TOOLTIP_TEDS_HIGH_PASS_CUTOFF_FREQUENCY},
            { "Transducer weight", Properties.Resources.TOOLTIP_TEDS_WEIGHT},
            { "Sensitivity direction (x,y,z)", Properties.Resources.TOOLTIP_TEDS_SENSITIVITY_DIRECTION},
            { "Stiffness of transducer", Properties.Resources.TOOLTIP_TEDS_STIFFNESS},
            { "Mass below gage", Properties.Resources.TOOLTIP_TEDS_MASS_BELOW},
            { "Polarity (Sign)", Properties.Resources.TOOLTIP_TEDS_POLARITY},
            { "Reference frequency (F ref)", Properties.Resources.TOOLTIP_TEDS_RESONANCE_FREQUENCY},
            { "Reference temperature (T ref)", Properties.Resources.TOOLTIP_TEDS_REFERENCE_TEMPERATURE},
            { "Measurement location ID", Properties.Resources.TOOLTIP_TEDS_MEASUREMENT_LOCATION_ID},
            { "Low pass cut-off frequency (F lp)", Properties.Resources.TOOLTIP_TEDS_LOW_PASS_CUTOFF_FREQUENCY},
            { "Resonance frequency (F res)", Properties.Resources.TOOLTIP_TEDS_RESONANCE_FREQUENCY},
            { "Quality factor @ F res (Q)", Properties.Resources.TOOLTIP_TEDS_QUALITY_FACTOR},
            { "Amplitude slope (a)", Properties.Resources.TOOLTIP_TEDS_AMPLITUDE_SLOPE},
            { "Temperature coefficient (b)", Properties.Resources.TOOLTIP_TEDS_TEMPERATURE_COEFFICIENT},
            { "Transverse Sensitivity", Properties.Resources.TOOLTIP_TEDS_GAGE_TRANSVERSE_SENSITIVITY},
            { "Gage bridge offset", Properties.Resources.TOOLTIP_TEDS_GAGE_OFFSET},
            { "Young's Modulus", Properties.Resources.TOOLTIP_TEDS_YOUNGS_MODULUS},
            { "Area of each gage element", Properties.Resources.TOOLTIP_TEDS_GAGE_AREA },
            { "Thermocouple Type", Properties.Resources.TOOLTIP_TEDS_SENSOR_THERMOCOUPLE_TYPE },
            { "ColdJunctionCompensationType", Properties.Resources.TOOLTIP_TEDS_SENSOR_COLD_JUNCTION_COMENSATION }
        };

        /// <summary>
        /// Creates only the controls set up in InitializeComponent; the general grid is added later
        /// by the Load handler.
        /// </summary>
        public SensorProperties()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load is where the general grid is created; Sensor assignments made before this event
        /// have no effect.
        /// </summary>
        private void SensorProperties_Load(object sender, EventArgs e)
        {
            SetupSensorPropertiesVGrid();
        }

        /// <summary>
        /// Creates the general grid, docks it in the first tab page and turns off filtering, row
        /// header dragging and context menus on both grids, so users cannot filter or reorder the
        /// rows the builders create. Its CellValueChanged and ValidatingEditor events are wired to
        /// handlers that route edits to the object in each row's Tag.
        /// </summary>
        private void SetupSensorPropertiesVGrid()
        {
            this.ipevGridSensorProperties = new CALVETIX.Visual.Controls.IPEVGrid();
            this.ipevGridSensorProperties.Appearance.RowHeaderPanel.Options.UseTextOptions = true;
            this.ipevGridSensorProperties.Appearance.RowHeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ipevGridSensorProperties.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipevGridSensorProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            // SingleRecordView fits the unbound rows, which carry one value each.
            this.ipevGridSensorProperties.LayoutStyle = DevExpress.XtraVerticalGrid.LayoutViewStyle.SingleRecordView;
            this.ipevGridSensorProperties.TabIndex = 0;
            this.ipevGridSensorProperties.Name = "ipevGridSensorProperties";
            // These handlers read the focused row, not the event's row, to find the field name and
            // target object.
            this.ipevGridSensorProperties.CellValueChanged += new CellValueChangedEventHandler(ipevGridSensorProperties_CellValueChanged);
            this.ipevGridSensorProperties.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(ipevGridSensorProperties_ValidatingEditor);
            this.ipevGridSensorProperties.OptionsView.ShowFilterPanelMode = DevExpress.XtraVerticalGrid.ShowFilterPanelMode.Never;
            this.ipevGridSensorProperties.OptionsFilter.AllowFilter = false;
            this.ipevGridSensorProperties.OptionsFilter.AllowFilterEditor = false;
            this.ipevGridSensorProperties.OptionsFilter.AllowMRUFilterList = false;
            this.ipevGridSensorProperties.OptionsBehavior.DragRowHeaders = false;
            this.ipevGridSensorProperties.OptionsMenu.EnableContextMenu = false;
            // The grid joins the first tab page only now, so the first tab is empty until Load has
            // run.
            this.xtraTabPageSensorProperties.Controls.Add(ipevGridSensorProperties);

            // The second grid comes from InitializeComponent and only gets the filter and menu
            // settings here, matching the general grid.
            this.ipeVGridSpecificSensorProperties.OptionsView.ShowFilterPanelMode = DevExpress.XtraVerticalGrid.ShowFilterPanelMode.Never;
            this.ipeVGridSpecificSensorProperties.OptionsFilter.AllowFilter = false;
            this.ipeVGridSpecificSensorProperties.OptionsFilter.AllowFilterEditor = false;
            this.ipeVGridSpecificSensorProperties.OptionsFilter.AllowMRUFilterList = false;
            this.ipeVGridSpecificSensorProperties.OptionsBehavior.DragRowHeaders = false;
            this.ipeVGridSpecificSensorProperties.OptionsMenu.EnableContextMenu = false;

            // Reapplies a skin that arrived before the grid existed.
            if (actualSkin != null)
                AdaptToSkin(actualSkin);
        }

        /// <summary>
        /// Stores the skin for reapplication after Load, sets the background to the skin's version
        /// of the Control system color, and forwards the skin to direct child controls. Nested
        /// controls receive it only if their parent forwards it in turn.
        /// </summary>
        public virtual void AdaptToSkin(Skin currentSkin)
        {
            actualSkin = currentSkin;
            // TranslateColor maps the system color into the skin's palette, so the background
            // follows the skin and not the operating system.
            Color color = currentSkin.TranslateColor(SystemColors.Control);
            this.BackColor = color;
            foreach (Control ctrl in this.Controls)
            {
                // The interface is found by its simple name. Any interface called ISkinAdaption
                // matches, but the cast that follows needs the one from CALVETIX.Visual.Controls.
                if (ctrl.GetType().GetInterface("ISkinAdaption") != null)
                    ((ISkinAdaption)ctrl).AdaptToSkin(currentSkin);
            }
        }

        /// <summary>
        /// Hidden from IntelliSense. Forwards the tooltip controller to direct children found to
        /// implement IToolTipController by simple interface name, casting to the
        /// CALVETIX.Visual.Controls type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            foreach (Control ctrl in this.Controls)
            {
                if (ctrl.GetType().GetInterface("IToolTipController") != null)
                    ((CALVETIX.Visual.Controls.IToolTipController)ctrl).InitToolTipController(controller);
            }
        }

        #region private Methods


        /// <summary>
        /// Shared by every row factory. A row with AllowFocus false cannot be focused, so its
        /// editor does not open; that is how non-editable rows stay unchanged in the general grid,
        /// where ReadOnly is not set. Resizing and per-row filtering are turned off for all rows.
        /// </summary>
        private static void SetupCommonRowProperties(BaseRow row, string caption, bool editable)
        {
            row.OptionsRow.AllowSize = false;
            row.Properties.OptionsFilter.AllowFilter = false;
            row.Properties.Caption = caption;
            row.OptionsRow.AllowFocus = editable;
        }

        /// <summary>
        /// Returns a new category row on each call, as a string unbound row with focus disabled.
        /// </summary>
        private static CategoryRow CreateCategory(string caption)
        {
            IpeCategoryRow category = new IpeCategoryRow();
            SetupCommonRowProperties(category, caption, false);
            category.Properties.UnboundType = DevExpress.Data.UnboundColumnType.String;
            return category;
        }

        /// <summary>
        /// Display-only row. Focus is always disabled and neither FieldName nor Tag is set, so the
        /// validation handlers would reject it for its empty field name. The third argument is a
        /// read-only flag, not an editable flag; callers that pass forTedsEditor here make the row
        /// read-only exactly in a TEDS editor.
        /// </summary>
        internal static BaseRow CreateRow(string caption, string propValue, bool isReadOnly)
        {
            EditorRow row = new EditorRow();
            SetupCommonRowProperties(row, caption, false);
            row.Properties.Value = propValue;
            row.Properties.UnboundType = DevExpress.Data.UnboundColumnType.String;
            row.Properties.ReadOnly = isReadOnly;
            return row;
        }

        /// <summary>
        /// Row bound by name: FieldName selects the case in ValidateSensorProperty and
        /// ChangeSensorPropertyValue, and Tag holds the object those methods write to.
        /// </summary>
        private static BaseRow CreateRow(string caption, string propValue, string propName, object client, bool editable,
            bool forTedsEditor)
        {
            EditorRow row = new EditorRow();
            SetupCommonRowProperties(row, caption, editable);
            row.Properties.Value = propValue;
            row.Properties.UnboundType = DevExpress.Data.UnboundColumnType.String;
            row.Properties.FieldName = propName;
            // ReadOnly is !editable && forTedsEditor. With editable false and forTedsEditor true
            // the row is read-only; with editable false and forTedsEditor false it is only
            // unfocusable; with editable true it is never read-only.
            row.Properties.ReadOnly = !editable && forTedsEditor;
            row.Tag = client;
            return row;
        }

        /// <summary>
        /// Date row whose shape depends on editability; the field name and Tag are set the same way
        /// as in the plain row factory.
        /// </summary>
        private static BaseRow CreateDateRow(string caption, DateTime propValue, string propName, object client, bool editable,
            bool forTedsEditor)
        {
            EditorRow row = new EditorRow();
            SetupCommonRowProperties(row, caption, editable);

            // Editable rows hold a DateTime with a date editor that refuses empty input, so the
            // user cannot clear the date and ChangeSensorPropertyValue receives a date for
            // Convert.ToDateTime.
            if (editable)
            {
                row.Properties.Value = propValue;
                row.Properties.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;
                RepositoryItemDateEdit item = new RepositoryItemDateEdit();
                item.AllowNullInput = DefaultBoolean.False;
                row.Properties.RowEdit = item;
            }
            else
            {
                // Display rows hold the short date string of the current culture, so the value is
                // text, not a DateTime.
                row.Properties.Value = propValue.ToShortDateString();
                row.Properties.UnboundType = DevExpress.Data.UnboundColumnType.String;
            }
            row.Properties.FieldName = propName;
            row.Properties.ReadOnly = !editable && forTedsEditor;
            row.Tag = client;
            return row;
        }

        /// <summary>
        /// Numeric row whose value is stored as text. G6 keeps six significant digits and a unit
        /// follows after a space when given: 1234.5678 with "bar" gives "1234.57 bar", and
        /// 0.000012345 without a unit gives "1.2345E-05". Edits therefore come back as text that
        /// ValidateSensorProperty parses.
        /// </summary>
        private static BaseRow CreatePhysicalNumberRow(string caption, double propValue, string unit, string propName, object client, bool editable,
            bool forTedsEditor)
        {
            string val = string.IsNullOrEmpty(unit) ? string.Format("{0:G6}", propValue) : string.Format("{0:G6} {1}", propValue, unit);
            EditorRow row = new EditorRow();
            SetupCommonRowProperties(row, caption, editable);
            row.Properties.Value = val;
            row.Properties.UnboundType = DevExpress.Data.UnboundColumnType.String;
            row.Properties.FieldName = propName;
            row.Properties.ReadOnly = !editable && forTedsEditor;
            row.Tag = client;
            // The tooltip is picked by field name; any other field name gets no tooltip from this
            // factory.
            switch(propName)
            {
                case "SensorPhysicalMin":
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_PHYSICAL_MIN;
                    break;
                case "SensorPhysicalMax":
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_PHYSICAL_MAX;
                    break;

                case "SensorOutputMin":
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_MIN;
                    break;
                case "SensorOutputMax":
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_MAX;
                    break;

                case "SensorSupplyMin":
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_SUPPLY_MIN;
                    break;
                case "SensorSupplyMax":
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_SUPPLY_MAX;
                    break;
                case "ReferenceSensorSupply":
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_SUPPLY_REF;
                    break;
                case "SensorSupplyCurrentMax":
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_SUPPLY_CURERNT_MAX;
                    break;

                case "Resistance":
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_OUTPUT_IMPEDANCE;
                    break;

                case "SensorSensitivity":
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_SENSITIVITY;
                    break;
            }

            return row;
        }

        /// <summary>
        /// Boolean row shown with a check editor; FieldName and Tag are set as in the other
        /// factories.
        /// </summary>
        private static EditorRow CreateBooleanRow(string caption, bool propValue, string propName, object client, bool editable,
            bool forTedsEditor)
        {
            EditorRow row = new EditorRow();
            SetupCommonRowProperties(row, caption, editable);
            row.Properties.Value = propValue;
            row.Properties.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            row.Properties.FieldName = propName;
            row.Properties.ReadOnly = !editable && forTedsEditor;
            // ReadOnly can only be true when forTedsEditor is true, so inside this branch the
            // replacement check edit is always disabled and does not highlight on hover. Otherwise
            // the grid's default editor for a Boolean row is used.
            if (row.Properties.ReadOnly == true)
            {
                RepositoryItemCheckEdit item = new RepositoryItemCheckEdit();
                item.HotTrackWhenReadOnly = false;
                item.ReadOnly = true;
                item.Enabled = !forTedsEditor;
                row.Properties.RowEdit = item;
            }
            row.Tag = client;
            return row;
        }

        /// <summary>
        /// Rebuilds the second grid. The expanded states of the calibration and linearization
        /// categories are read from the old rows by caption before clearing, so those captions must
        /// stay distinct. Only an ISpecificSensorSpec gets rows; for null or a plain spec the grid
        /// stays empty and the tab is hidden at the end.
        /// </summary>
        private void UpdateSpecificSensorProperties(ISensorSpec sens)
        {
            // Only category rows have child rows here, so this reads the expanded state of
            // categories alone.
            foreach (BaseRow row in this.ipeVGridSpecificSensorProperties.Rows)
            {
                if (row.ChildRows.Count > 0)
                {
                    if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_CALIBRATION))
                        calibrationExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION))
                        linearizationOverrideExpanded = row.Expanded;
                }
            }

            this.ipeVGridSpecificSensorProperties.Rows.Clear();
            // The as cast turns null and non-specific specs into null, which skips every builder
            // below.
            ISpecificSensorSpec specSensProp = sens as ISpecificSensorSpec;
            if (specSensProp != null)
            {
                CategoryRow cat = null;
                string title;
                // The general category here holds only the serial number and appears only when
                // that number is non-empty. The serial row is editable when Editable is set;
                // ValidateSensorProperty then refuses changes for a sensor with a TEDS id.
                if (!string.IsNullOrEmpty(specSensProp.SensorSerialNumber))
                {
                    title = Properties.Resources.SENSOR_CATEGORY_CAPTION;
                    cat = CreateCategory(title);
                    if (cat != null)
                    {
                        cat.Expanded = true;
                        ipeVGridSpecificSensorProperties.Rows.Add(cat);
                        title = Properties.Resources.SENSOR_SERIAL_NUMBER_CAPTION;
                        cat.ChildRows.Add(CreateRow(title, specSensProp.SensorSerialNumber, "SensorSerialNumber", specSensProp, this.Editable, false));
                    }
                }

                // Passing forTedsEditor false means non-editable calibration rows are unfocusable
                // rather than read-only.
                AddCalibrationInformation(specSensProp, ipeVGridSpecificSensorProperties, false, this.Editable, calibrationExpanded, calibrationWarningDays);

                string polynomType = string.Empty;
                // When both a multipoint table and a polynomial exist, the multipoint table wins
                // and the coefficients are not shown.
                bool hasMultipoint = specSensProp.LinearizationValues != null && specSensProp.LinearizationValues.Length > 0;
                bool hasPolynomLinearization = specSensProp.PolynomCoefficients != null && specSensProp.PolynomCoefficients.Length != 0;
                if (hasMultipoint) polynomType = Properties.Resources.SENSOR_LINEARIZATION_MULTIPOINT;
                else if (hasPolynomLinearization) polynomType = Properties.Resources.SENSOR_LINEARIZATION_POLYNOM;
                if (!string.IsNullOrEmpty(polynomType))
                {
                    title = Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION;
                    cat = CreateCategory(title);
                    if (cat != null)
                    {
                        // The linearization category keeps its saved expanded state; the serial
                        // category above always opens expanded.
                        cat.Expanded = linearizationOverrideExpanded;
                        ipeVGridSpecificSensorProperties.Rows.Add(cat);
                        title = Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION;
                        cat.ChildRows.Add(CreateRow(title, polynomType, false));
                        if (hasMultipoint)
                        {
                            // Length counts every cell of the two-dimensional table, so halving it
                            // gives the number of point pairs for a two-column table: a 4x2 table
                            // has Length 8 and yields four rows. Each row reads "x unit = y unit",
                            // with the unit names taken from the physical and output range maxima.
                            for (int i = 0; i < specSensProp.LinearizationValues.Length / 2; ++i)
                            {
                                string linearizationValue = specSensProp.LinearizationValues[i, 0].ToString() + " " + UnitConverter.UnitName(sens.SensorPhysicalRange.MaxValue.UnitType, 0) + " = " +
                                    specSensProp.LinearizationValues[i, 1].ToString() + " " + UnitConverter.UnitName(sens.SensorOutputRange.MaxValue.UnitType, 0);
                                cat.ChildRows.Add(CreateRow(i.ToString(), linearizationValue, false));
                            }
                        }
                        else if (hasPolynomLinearization)
                        {
                            // One row per coefficient, captioned by its index: coefficients 0.1
                            // and 2 give the rows "a0 = 0.1" and "a1 = 2".
                            for (int i = 0; i < specSensProp.PolynomCoefficients.Length; ++i)
                            {
                                string polynomValue = "a" + i.ToString() + " = " + specSensProp.PolynomCoefficients[i].ToString();
                                cat.ChildRows.Add(CreateRow(i.ToString(), polynomValue, false));
                            }
                        }
                    }
                }
            }
            // The tab shows exactly when at least one category was added above.
            this.SensorSpecificPropertiesVisible = ipeVGridSpecificSensorProperties.Rows.Count > 0;
        }

        /// <summary>
        /// Adds a calibration category to any grid; rangeExpanded sets its initial state. The
        /// validity row is display-only; the date and initials rows follow the editable and
        /// forTedsEditor rules of their factories.
        /// </summary>
        internal static void AddCalibrationInformation(ISpecificSensorSpec specSensProp, IPEVGrid propertyGrid, bool forTedsEditor, bool editable, bool rangeExpanded,
            int calibrationWarningDays)
        {
            // A calibration date before 1900, including a default DateTime whose year is 1, counts
            // as no calibration and adds nothing.
            if (specSensProp.CalibrationDate.Year < 1900)
                return;

            string caption = Properties.Resources.SENSOR_CALIBRATION;
            CategoryRow category = CreateCategory(caption);

            if (category == null)
                return;

            category.Expanded = rangeExpanded;
            propertyGrid.Rows.Add(category);

            // Valid needs three things: expiry after today, not a future calibration date with an
            // equal expiry, and a calibration date at most one year ahead. Calibrated today and
            // expiring in 20 days is valid; calibration and expiry both next week is invalid;
            // expiry today is invalid because the comparison is strict.
            bool calibrationIsValid = specSensProp.CalibrationExpirationDate.Date > DateTime.Now.Date
                && !(specSensProp.CalibrationDate.Date > DateTime.Now.Date && specSensProp.CalibrationExpirationDate == specSensProp.CalibrationDate)
                && specSensProp.CalibrationDate.Date <= DateTime.Now.Date.AddYears(1);

            string calibrationValidity;
            if (calibrationIsValid)
            {
                // Days truncates toward zero, so 20 days and 5 hours counts as 20. With 30 warning
                // days, expiry in 20 days gives the warning text with the expiry date, and expiry
                // in 90 days gives the plain valid text.
                if (specSensProp.CalibrationExpirationDate.Subtract(DateTime.Now).Days <= calibrationWarningDays)
                    calibrationValidity = string.Format(Properties.Resources.SENSOR_CALIBRATION_VALID_WARNING, 
                        specSensProp.CalibrationExpirationDate.ToShortDateString());
                else
                    calibrationValidity = Properties.Resources.SENSOR_CALIBRATION_VALID;
            }
            else
            {
                calibrationValidity = Properties.Resources.SENSOR_CALIBRATION_INVALID;
            }
            caption = Properties.Resources.SENSOR_CALIBRATION;
            var calibrationValidRow = CreateRow(caption, calibrationValidity, false);
            // Only the invalid state is shown in red; the warning text keeps the normal color.
            if (!calibrationIsValid)
            {
                calibrationValidRow.Appearance.ForeColor = Color.Red;
                calibrationValidRow.Appearance.Options.UseForeColor = true;
            }
            category.ChildRows.Add(calibrationValidRow);

            caption = Properties.Resources.SENSOR_CALIBRATION_DATE;
            // The tooltip is only set on editable rows; display rows carry no tooltip.
            EditorRow row = (EditorRow)CreateDateRow(caption, specSensProp.CalibrationDate, "CalibrationDate", specSensProp, editable, forTedsEditor);
            if (editable) row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_CALIBRATION_DATE;
            category.ChildRows.Add(row);

            // The expiry row is skipped when it equals the calibration date, but an editable grid
            // always shows it so a separate expiry can be entered. The non-short-circuit |
            // evaluates both operands; for these bool values the result is the same as with ||.
            if (specSensProp.CalibrationExpirationDate != specSensProp.CalibrationDate | editable)
            {
                caption = Properties.Resources.SENSOR_CALIBRATION_EXPIRATION_DATE;
                EditorRow r = (EditorRow)CreateDateRow(caption, specSensProp.CalibrationExpirationDate, "CalibrationExpirationDate", specSensProp, editable, forTedsEditor);
                if (editable) r.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_CALIBRATION_EXPIRATION_DATE;
                category.ChildRows.Add(r);
            }

            // Initials appear only when non-empty, so an empty value cannot be edited in from this
            // grid.
            if (!string.IsNullOrEmpty(specSensProp.CalibrationInitials))
            {
                caption = Properties.Resources.SENSOR_CALIBRATION_INITIALS;
                EditorRow r = (EditorRow)CreateRow(caption, specSensProp.CalibrationInitials, "CalibrationInitials", specSensProp, editable, forTedsEditor);
                if (editable) r.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_CALIBRATION_INITIALS;
                category.ChildRows.Add(r);
            }
        }

        /// <summary>
        /// Shorthand used by the general grid. It reaches the next overload with editable false, so
        /// only the category and the dimension name row are added, with no unit row and no minimum
        /// or maximum.
        /// </summary>
        internal static void AddPhysicalRangeInformation(ISensorSpec sens, IPEVGrid propertyGrid, bool rangeExpanded)
        {
            AddPhysicalRangeInformation(sens, propertyGrid, rangeExpanded, sens.SensorPhysicalUnit, false, false, null);
        }

        /// <summary>
        /// Adds the physical category with a dimension name row and, when editable, a unit row.
        /// Returns the category so the caller can append the limit rows.
        /// </summary>
        internal static CategoryRow AddPhysicalRangeInformation(ISensorSpec sens, IPEVGrid propertyGrid, bool rangeExpanded, string physicalDisplayUnit, bool forTedsEditor, bool editable, Dictionary<uint, string> supportedTedsUnits)
        {
            string caption = Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION;
            CategoryRow category = CreateCategory(caption);

            if (category == null)
                return null;

            category.Expanded = rangeExpanded;
            propertyGrid.Rows.Add(category);

            caption = Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION;
            // The three-argument CreateRow takes forTedsEditor as its read-only flag.
            category.ChildRows.Add(CreateRow(caption, UnitConverter.PhysicalDimensionName(sens.SensorPhysicalRange.MinValue.UnitType), forTedsEditor));

            if (editable)
            {
                // A null display unit becomes empty, so without a TEDS unit table the list below
                // always holds one entry.
                string display = string.IsNullOrEmpty(physicalDisplayUnit) ? string.Empty : physicalDisplayUnit;
                List<string> displayUnits = new List<string>();
                if (supportedTedsUnits != null)
                {
                    double scal;
                    int prefix;
                    string unitString = display;
                    // Parses the display unit together with any prefix. The list is built only
                    // when the returned prefix is non-negative; otherwise it stays empty and the
                    // unit row ends up read-only.
                    uint unit = UnitConverter.FindUnitWithPraefix(ref unitString, out scal, out prefix);
                    if (prefix >= 0)
                    {
                        // The bits of the unit code above the low 16 are cast to the physical
                        // dimension. Every unit of that dimension is offered if its name is among
                        // the supported TEDS unit names, and so is each display variant with a
                        // different, not yet listed, supported name.
                        var dim =
                            (PhysicalDimensionTypes)(unit >> 16);
                        var units = UnitConverter.Units(dim);
                        foreach (var u in units)
                        {
                            if (supportedTedsUnits.ContainsValue(u.Name))
                                displayUnits.Add(u.Name);
                            foreach (var v in u.DisplayVariants)
                            {
                                if (v.Name.Equals(u.Name))
                                    continue;
                                if (displayUnits.Contains(v.Name))
                                    continue;
                                if (supportedTedsUnits.ContainsValue(v.Name))
                                    displayUnits.Add(v.Name);
                            }
                        }
                    }
                }
                else
                {
                    displayUnits.Add(display);
                }
                // Overwrites the editable argument. With no TEDS table the list holds only the
                // current unit, so the row is never a combo; with two supported units it becomes a
                // combo offering both.
                editable = displayUnits.Count > 1;

                caption = Properties.Resources.SENSOR_PHYSICAL_UNIT_CAPTION;
                EditorRow row =
                    (EditorRow)CreateRow(caption, display, "PhysicalUnit", sens, editable,
                        forTedsEditor);
                // The combo disables typing, so only listed units can be chosen.
                if (editable)
                {
                    RepositoryItemComboBox item = new RepositoryItemComboBox();
                    foreach (string v in displayUnits)
                        item.Items.Add(v);
                    item.TextEditStyle = TextEditStyles.DisableTextEditor;
                    row.Properties.RowEdit = item;
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_PHYSICAL_UNIT;
                }
                else
                {
                    // A single choice becomes a read-only text editor that keeps the normal look
                    // instead of the grey read-only style.
                    RepositoryItemTextEdit item = new RepositoryItemTextEdit();
                    item.UseReadOnlyAppearance = false;
                    item.ReadOnly = true;
                    row.Properties.RowEdit = item;
                }
                category.ChildRows.Add(row);
            }
            return category;
        }

        internal static void AddPhysicalRangeInformation(ISensorSpec sens, IPEVGrid propertyGrid, bool rangeExpanded,
            string physicalDisplayUnit, bool forTedsEditor, bool editable, bool physicalRangeEditabel, Dictionary<uint, string> supportedTedsUnits)
        {
            // Adds the physical limits to the category from the previous overload. The values are
            // converted into the display unit before formatting, and the rows are stored in the
            // static fields so a thermocouple type change can refill them. The limits are editable
            // only when both editable and physicalRangeEditabel are true.
            CategoryRow category = AddPhysicalRangeInformation(sens, propertyGrid, rangeExpanded, physicalDisplayUnit, forTedsEditor, editable, supportedTedsUnits);

            string title = Properties.Resources.SENSOR_MINIMUM_CAPTION;
            double val = sens.SensorPhysicalRange.MinValue.ValueAs(physicalDisplayUnit);
            physicalMinRow = (EditorRow)CreatePhysicalNumberRow(title, val, physicalDisplayUnit, "SensorPhysicalMin", sens, editable && physicalRangeEditabel, forTedsEditor);
            category.ChildRows.Add(physicalMinRow);

            title = Properties.Resources.SENSOR_MAXIMUM_CAPTION;
            val = sens.SensorPhysicalRange.MaxValue.ValueAs(physicalDisplayUnit);
            physicalMaxRow = (EditorRow)CreatePhysicalNumberRow(title, val, physicalDisplayUnit, "SensorPhysicalMax", sens, editable && physicalRangeEditabel, forTedsEditor);
            category.ChildRows.Add(physicalMaxRow);
        }

        /// <summary>
        /// Adds the output category with a sensitivity row instead of limits, and returns it.
        /// </summary>
        internal static CategoryRow AddSensitivityInformation(ISensorSpec sens, IPEVGrid propertyGrid, bool editable, bool rangeExpanded, string physicalUnit, bool forTedsEditor)
        {
            // Clears the static output rows, so UpdateThermoCoupleSensorAndPhysicalRange does
            // nothing until AddElectricalOutputRangeInformation runs again.
            sensorMinRow = null;
            sensorMaxRow = null;

            string caption = Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION;
            CategoryRow category = CreateCategory(caption);

            if (category == null)
                return null;

            category.Expanded = rangeExpanded;
            propertyGrid.Rows.Add(category);

            caption = Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION;
            category.ChildRows.Add(CreateRow(caption, sens.SensorOutputRange.PhysicalDimensionName, forTedsEditor));
            caption = Properties.Resources.SENSOR_PHYSICAL_UNIT_CAPTION;
            string maxUnit = sens.SensorOutputUnit;
            category.ChildRows.Add(CreateRow(caption, maxUnit, "SensorUnit", sens, false, forTedsEditor));

            caption = Properties.Resources.SENSOR_SENSITIVITY;
            // Sensitivity is the reciprocal of the scaling factor: a factor of 500 gives 0.002,
            // and a factor of zero gives double infinity rather than an exception.
            double sensitivityVal = 1 / sens.ScalingFactor;
            // A physical unit containing a slash is put in parentheses: output "mV" with physical
            // "m/s" gives "mV/(m/s)", and with physical "N" gives "mV/N".
            string sensitivityUnit = physicalUnit.Contains("/") ? maxUnit + "/(" + physicalUnit + ")" : maxUnit + "/" + physicalUnit;
            EditorRow row = (EditorRow)CreatePhysicalNumberRow(caption, sensitivityVal, sensitivityUnit, "SensorSensitivity", sens, editable, forTedsEditor);
            category.ChildRows.Add(row);

            return category;
        }

        /// <summary>
        /// Same output category as AddElectricalOutputRangeInformation, but each limit gets a
        /// per-volt suffix, so a limit of 2 in "mV" shows as "2 mV/V". The limit rows are not kept;
        /// the static output rows are cleared instead.
        /// </summary>
        internal static CategoryRow AddRelativeElectricalOutputRangeInformation(ISensorSpec sens, IPEVGrid propertyGrid, bool editable, bool rangeExpanded, bool forTedsEditor)
        {
            sensorMinRow = null;
            sensorMaxRow = null;

            string caption = Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION;
            CategoryRow category = CreateCategory(caption);

            if (category == null)
                return null;

            category.Expanded = rangeExpanded;
            propertyGrid.Rows.Add(category);

            caption = Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION;
            category.ChildRows.Add(CreateRow(caption, sens.SensorOutputRange.PhysicalDimensionName, forTedsEditor));
            caption = Properties.Resources.SENSOR_MINIMUM_CAPTION;
            string minUnit;
            // A zero limit is shown in the sensor's output unit and a nonzero limit in its own
            // display unit; ValueAs converts into the chosen unit so number and unit agree.
            if (sens.SensorOutputRange.MinValue.Value != 0d)
                minUnit = sens.SensorOutputRange.MinValue.DisplayUnitString;
            else
                minUnit = sens.SensorOutputUnit;
            double minVal = sens.SensorOutputRange.MinValue.ValueAs(minUnit);
            EditorRow row = (EditorRow)CreatePhysicalNumberRow(caption, minVal, minUnit + "/V", "SensorOutputMin", sens, editable, forTedsEditor);
            category.ChildRows.Add(row);

            caption = Properties.Resources.SENSOR_MAXIMUM_CAPTION;
            if (sens.SensorOutputRange.MaxValue.Value != 0d)
                minUnit = sens.SensorOutputRange.MaxValue.DisplayUnitString;
            else
                minUnit = sens.SensorOutputUnit;
            double maxVal = sens.SensorOutputRange.MaxValue.ValueAs(minUnit);
            row = (EditorRow)CreatePhysicalNumberRow(caption, maxVal, minUnit + "/V", "SensorOutputMax", sens, editable, forTedsEditor);
            category.ChildRows.Add(row);

            return category;
        }

        /// <summary>
        /// Adds the output category with the dimension name and both limits, storing the limit rows
        /// in the static fields that UpdateThermoCoupleSensorAndPhysicalRange needs.
        /// </summary>
        internal static CategoryRow AddElectricalOutputRangeInformation(ISensorSpec sens, IPEVGrid propertyGrid, bool editable, bool rangeExpanded, bool forTedsEditor)
        {
            string caption = Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION;
            CategoryRow category = CreateCategory(caption);

            if (category == null)
                return null;

            category.Expanded = rangeExpanded;
            propertyGrid.Rows.Add(category);

            caption = Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION;
            category.ChildRows.Add(CreateRow(caption, sens.SensorOutputRange.PhysicalDimensionName, forTedsEditor));
            caption = Properties.Resources.SENSOR_MINIMUM_CAPTION;
            string minUnit;
            // A zero limit is shown in the sensor's output unit and a nonzero one in its own
            // display unit; ValueAs converts into the chosen unit.
            if (sens.SensorOutputRange.MinValue.Value != 0d)
                minUnit = sens.SensorOutputRange.MinValue.DisplayUnitString;
            else
                minUnit = sens.SensorOutputUnit;
            double minVal = sens.SensorOutputRange.MinValue.ValueAs(minUnit);
            sensorMinRow = (EditorRow)CreatePhysicalNumberRow(caption, minVal, minUnit, "SensorOutputMin", sens, editable, forTedsEditor);
            category.ChildRows.Add(sensorMinRow);

            caption = Properties.Resources.SENSOR_MAXIMUM_CAPTION;
            // minUnit is reused to hold the maximum's unit.
            if (sens.SensorOutputRange.MaxValue.Value != 0d)
                minUnit = sens.SensorOutputRange.MaxValue.DisplayUnitString;
            else
                minUnit = sens.SensorOutputUnit;
            double maxVal = sens.SensorOutputRange.MaxValue.ValueAs(minUnit);
            sensorMaxRow = (EditorRow)CreatePhysicalNumberRow(caption, maxVal, minUnit, "SensorOutputMax", sens, editable, forTedsEditor);
            category.ChildRows.Add(sensorMaxRow);

            return category;
        }

        /// <summary>
        /// Adds the supply category. An editable call with a TEDS spec builds one row per editable
        /// TEDS supply property; any other call shows a read-only summary.
        /// </summary>
        internal static void AddSensorSupplyInformation(ISensorSpec sens, IPEVGrid propertyGrid, bool editable, IEditableTedsSensor tedsSensSpec,
            bool referenceSupplySpecified, bool rangeExpanded, bool forTedsEditor)
        {
            if (sens.SensorSupply == null)
                return;

            // A supply range with both limits at zero counts as unspecified and adds no category.
            if (sens.SensorSupply.MaxValue.Value == 0d && sens.SensorSupply.MinValue.Value == 0d) // not specified!
                return;

            string caption = Properties.Resources.SENSOR_SUPPLY_CAPTION;
            CategoryRow category = CreateCategory(caption);

            if (category == null)
                return;

            category.Expanded = rangeExpanded;
            propertyGrid.Rows.Add(category);

            if (editable && tedsSensSpec != null)
            {
                IEditableTedsProperty min = tedsSensSpec.GetEditableProperty(TedsEditableProperty.SensorSupplyMin);
                IEditableTedsProperty max = tedsSensSpec.GetEditableProperty(TedsEditableProperty.SensorSupplyMax);
                // With neither limit editable in the TEDS data, the range is shown as a single
                // read-only row formatted with G6.
                if (min == null && max == null)
                {
                    caption = Properties.Resources.SENSOR_SUPPLY_Voltage_CAPTION;
                    category.ChildRows.Add(CreateRow(caption, sens.SensorSupply.FormatValue("{0:G6}"), "SensorSupply", sens, false, forTedsEditor));
                }
                else
                {
                    if (min != null)
                    {
                        string unit = sens.SensorSupply.MinValue.DisplayUnitString;
                        double val = (double)sens.SensorSupply.MinValue.ValueAs(unit);
                        caption = Properties.Resources.SENSOR_SUPPLY_MIN_CAPTION;
                        // Each editable limit becomes its own numeric row in its display unit.
                        BaseRow r = CreatePhysicalNumberRow(caption, val, unit, "SensorSupplyMin", sens, editable, forTedsEditor);
                        category.ChildRows.Add(r);
                    }

                    if (max != null)
                    {
                        string unit = sens.SensorSupply.MaxValue.DisplayUnitString;
                        double val = (double)sens.SensorSupply.MaxValue.ValueAs(unit);
                        caption = Properties.Resources.SENSOR_SUPPLY_MAX_CAPTION;
                        BaseRow r = CreatePhysicalNumberRow(caption, val, unit, "SensorSupplyMax", sens, editable, forTedsEditor);
                        category.ChildRows.Add(r);
                    }
                }

                // Here the reference supply is shown whenever the caller says it is specified and
                // it exists, even if it equals the range.
                if (referenceSupplySpecified && sens.ReferenceSensorSupply != null)
                {
                    string unit = sens.ReferenceSensorSupply.DisplayUnitString;
                    double val = (double)sens.ReferenceSensorSupply.ValueAs(unit);
                    caption = Properties.Resources.SENSOR_OUTPUT_REFERENCE_SUPPLY;
                    BaseRow r = CreatePhysicalNumberRow(caption, val, unit, "ReferenceSensorSupply", sens, editable, forTedsEditor);
                    category.ChildRows.Add(r);
                }

                // The current limit becomes an editable numeric row only if the TEDS data has an
                // editable property for it; otherwise it is a formatted read-only row.
                if (sens.SensorSupplyCurrentMax != null && tedsSensSpec.SensorSupplyCurrentMax != null)
                {
                    IEditableTedsProperty tedsMax = tedsSensSpec.GetEditableProperty(TedsEditableProperty.SensorSupplyCurrentMax);
                    caption = Properties.Resources.SENSOR_SUPPLY_CURRENT_MAX_CAPTION;
                    string unit = sens.SensorSupplyCurrentMax.DisplayUnitString;
                    double val = (double)sens.SensorSupplyCurrentMax.ValueAs(unit);
                    BaseRow r = tedsMax != null ? CreatePhysicalNumberRow(caption, val, unit, "SensorSupplyCurrentMax", sens, editable, forTedsEditor) :
                        CreateRow(caption, string.Format("{0:G6} {1}", val, unit), "SensorSupplyCurrentMax", sens, false, forTedsEditor);
                    category.ChildRows.Add(r);
                }

                // The choices follow the property's bit count: 0 bits gives a non-editable row, 1
                // bit offers DC and Bipolar DC, and 2 or more bits also offer AC (rms). Values
                // outside the three known types show as DC. This branch casts the spec to
                // SpecificSensorDataBaseEntry to read the type.
                IEditableTedsProperty excitationType = tedsSensSpec.GetEditableProperty(TedsEditableProperty.SensorExcitationType);
                if (excitationType != null)
                {
                    caption = Properties.Resources.SENSOR_EXCITATION_TYPE_CAPTION;
                    string type;
                    switch (((SpecificSensorDataBaseEntry)sens).ExcitationType)
                    {
                        case TedsSensorExcitationType.DC:
                            type = "DC"; break;
                        case TedsSensorExcitationType.BipolarDC:
                            type = "Bipolar DC"; break;
                        case TedsSensorExcitationType.ACrms:
                            type = "AC (rms)"; break;
                        default:
                            type = "DC"; break;
                    }
                    BaseRow row = CreateRow(caption, type, "SensorExcitationType", sens, excitationType.BitCount != 0, forTedsEditor);
                    if (excitationType.BitCount != 0)
                    {
                        RepositoryItemComboBox item = new RepositoryItemComboBox();
                        item.Items.Add("DC");
                        item.Items.Add("Bipolar DC");
                        if (excitationType.BitCount > 1) item.Items.Add("AC (rms)");
                        item.TextEditStyle = TextEditStyles.DisableTextEditor;
                        row.Properties.RowEdit = item;
                    }
                    row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_EXCITATION_TYPE;
                    category.ChildRows.Add(row);
                }
            }
            else
            {
                caption = Properties.Resources.SENSOR_SUPPLY_Voltage_CAPTION;
                // The summary row shows the whole range as G6 text and is never editable.
                category.ChildRows.Add(CreateRow(caption, sens.SensorSupply.FormatValue("{0:G6}"), "SensorSupply", sens, false, forTedsEditor));

                if (sens.ReferenceSensorSupply != null)
                {
                    // absMax cannot be zero here, because the both-zero case returned above.
                    double absMax = Math.Max(Math.Abs(sens.SensorSupply.MinValue.Value),
                        Math.Abs(sens.SensorSupply.MaxValue.Value));
                    // The reference row is shown only when the range is not a single value or the
                    // reference differs from a limit by more than a millionth of absMax. Min 10,
                    // max 10 and reference 10 give no row; min 5 and max 10 give 5 / 10 = 0.5,
                    // which adds the row.
                    if ((Math.Abs(sens.SensorSupply.MaxValue.Value - sens.SensorSupply.MinValue.Value) / absMax) > 0.000001d
                        || (Math.Abs(sens.ReferenceSensorSupply.Value - sens.SensorSupply.MinValue.Value) / absMax) > 0.000001d
                         || (Math.Abs(sens.SensorSupply.MaxValue.Value - sens.ReferenceSensorSupply.Value) / absMax) > 0.000001d
                        )
                    {
                        caption = Properties.Resources.SENSOR_OUTPUT_REFERENCE_SUPPLY;
                        string value = string.Format("{0:G6} {1}", sens.ReferenceSensorSupply.DisplayValue, sens.ReferenceSensorSupply.DisplayUnitString);
                        category.ChildRows.Add(CreateRow(caption, value, "ReferenceSensorSupply", sens, editable, forTedsEditor));
                    }
                }

                if (sens.SensorSupplyCurrentMax != null)
                {
                    caption = Properties.Resources.SENSOR_SUPPLY_CURRENT_MAX_CAPTION;
                    // A current limit of zero or less counts as unspecified and adds no row.
                    if (sens.SensorSupplyCurrentMax.Value > 0.0d)
                    {
                        string value = string.Format("{0:G6} {1}", sens.SensorSupplyCurrentMax.DisplayValue, sens.SensorSupplyCurrentMax.DisplayUnitString);
                        category.ChildRows.Add(CreateRow(caption, value, "SensorSupplyCurrentMax", sens, editable, forTedsEditor));
                    }
                }

                // Only TEDS specs carry an excitation type. It is shown with a read-only text
                // editor that keeps the normal look.
                ISpecificTedsSensorSpec tedsSens = sens as ISpecificTedsSensorSpec;
                if (tedsSens != null)
                {
                    caption = Properties.Resources.SENSOR_EXCITATION_TYPE_CAPTION;
                    string type;
                    switch (tedsSens.ExcitationType)
                    {
                        case TedsSensorExcitationType.DC:
                            type = "DC"; break;
                        case TedsSensorExcitationType.BipolarDC:
                            type = "Bipolar DC"; break;
                        case TedsSensorExcitationType.ACrms:
                            type = "AC (rms)"; break;
                        default:
                            type = "DC"; break;
                    }
                    BaseRow row = CreateRow(caption, type, "SensorExcitationType", sens, false, forTedsEditor);
                    RepositoryItemTextEdit item = new RepositoryItemTextEdit();
                    item.UseReadOnlyAppearance = false;
                    item.ReadOnly = true;
                    row.Properties.RowEdit = item;
                    category.ChildRows.Add(row);
                }
            }
        }

        /// <summary>
        /// Adds strain gauge properties, but only for the two strain gauge types and only with a
        /// positive resistance. In an editable TEDS call the bridge type is a combo whose handler
        /// rewrites the bridge factor, lateral strain factor and max strain rows kept in the static
        /// fields.
        /// </summary>
        internal static void AddDmsInformation(ISensorSpec sens, IEditableTedsSensor tedsSensSpec, IPEVGrid propertyGrid, bool editable, bool rangeExpanded, bool forTedsEditor)
        {
            if(sens.SensorTypeId!=SensorType.StrainGauge && sens.SensorTypeId != SensorType.StrainGaugeBridge)
                return;

            if (sens.Resistance <= 0d)
                return;

            string caption = Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION;
            CategoryRow category = CreateCategory(caption);

            if (category == null)
                return;

            category.Expanded = rangeExpanded;
            propertyGrid.Rows.Add(category);

            IEditableTedsProperty bridgeTypeProp = tedsSensSpec != null ? tedsSensSpec.GetEditableProperty(TedsEditableProperty.Bridge) : null;
            string bridgeType = BridgeTypeExtension.GetBridgeTypeName(sens.BridgeType);
            caption = Properties.Resources.SENSOR_DMS_PROPERTIES_BRIDGE_TYPE;
            // An unknown bridge type shows as empty, so the combo starts with no selection. The
            // row is focusable only if the TEDS property has a nonzero bit count.
            if (bridgeTypeProp != null && editable)
            {
                if (sens.BridgeType == BridgeType.Unknown)
                    bridgeType = string.Empty;

                BaseRow row = CreateRow(caption, bridgeType, "BridgeType", sens, bridgeTypeProp.BitCount != 0, forTedsEditor);
                RepositoryItemComboBox item = new RepositoryItemComboBox();
                // Plain strain gauges offer six bridge layouts; the other type offers quarter,
                // half and full bridge only.
                if (sens.SensorTypeId == SensorType.StrainGauge)
                {
                    item.Items.Add(BridgeTypeExtension.GetBridgeTypeName(BridgeType.QuarterBridge));
                    item.Items.Add(BridgeTypeExtension.GetBridgeTypeName(BridgeType.HalfBridge));
                    item.Items.Add(BridgeTypeExtension.GetBridgeTypeName(BridgeType.HalfBridge1x1));
                    item.Items.Add(BridgeTypeExtension.GetBridgeTypeName(BridgeType.FullBridge));
                    item.Items.Add(BridgeTypeExtension.GetBridgeTypeName(BridgeType.FullBridge2x2l));
                    item.Items.Add(BridgeTypeExtension.GetBridgeTypeName(BridgeType.FullBridge2x2nl));
                }
                else//piezoresistive
                {
                    item.Items.Add(BridgeTypeExtension.GetBridgeTypeName(BridgeType.QuarterBridge));
                    item.Items.Add(BridgeTypeExtension.GetBridgeTypeName(BridgeType.HalfBridge));
                    item.Items.Add(BridgeTypeExtension.GetBridgeTypeName(BridgeType.FullBridge));
                }
                item.TextEditStyle = TextEditStyles.DisableTextEditor;
                // The handler is static and finds its target rows through the static fields, not
                // through this grid.
                item.SelectedIndexChanged += new EventHandler(BridgeTypeEdit_SelectedIndexChanged);
                row.Properties.RowEdit = item;
                row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_BRIDGE_TYPE;
                category.ChildRows.Add(row);
            }
            else
                category.ChildRows.Add(CreateRow(caption, bridgeType, "BridgeType", sens, false, forTedsEditor));

            // The factor rows appear unless this is a TEDS strain gauge bridge; in that case the
            // static rows are cleared, so the combo handler skips its factor updates.
            if (tedsSensSpec == null || sens.SensorTypeId != SensorType.StrainGaugeBridge)
            {
                caption = Properties.Resources.SENSOR_DMS_BRIDGE_FACTOR_CAPTION;
                bridgeFactorRow = CreateRow(caption, string.Format("{0:G6}", sens.BridgeFactor), "BridgeFactor", sens, false, forTedsEditor);
                // The bridge factor row is built unfocusable and then opened only for an unknown
                // bridge type, the same rule as the combo handler's default case.
                bridgeFactorRow.OptionsRow.AllowFocus = (sens.BridgeType == BridgeType.Unknown) ? true : false;
                bridgeFactorRow.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_BRIDGE_FACTOR;
                category.ChildRows.Add(bridgeFactorRow);

                // The lateral strain factor row is shown when the grid is editable or the factor
                // is nonzero. It is focusable except for quarter, half and full bridges, which the
                // combo handler also locks at 0; the layouts it opens get 0.3.
                if (editable || sens.LateralStrainFactor != 0)
                {
                    caption = Properties.Resources.SENSOR_DMS_LATERAL_STRAIN_FACTOR_CAPTION;
                    bool allowFocus = !(sens.BridgeType == BridgeType.QuarterBridge | sens.BridgeType == BridgeType.HalfBridge |
                        sens.BridgeType == BridgeType.FullBridge);
                    lateralStrainFactorRow = CreateRow(caption, string.Format("{0:G6}", sens.LateralStrainFactor), "LateralStrainFactor", sens, allowFocus, forTedsEditor);
                    lateralStrainFactorRow.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_BRIDGE_LATERAL_STRAIN_FACTOR;
                    category.ChildRows.Add(lateralStrainFactorRow);
                }
                else
                    lateralStrainFactorRow = null;

                caption = Properties.Resources.SENSOR_DMS_KFACTOR_CAPTION;
                // The K factor follows the editable flag directly, unlike the two factors above.
                BaseRow kFactorRow = CreateRow(caption, string.Format("{0:G6}", sens.KFactor), "KFactor", sens, editable, forTedsEditor);
                kFactorRow.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_BRIDGE_K_FACTOR;
                category.ChildRows.Add(kFactorRow);
            }
            else
            {
                bridgeFactorRow = null;
                lateralStrainFactorRow = null;
                maxStrainRow = null;
            }

            caption = Properties.Resources.SENSOR_DMS_RESISTANCE_CAPTION;
            // The resistance is wrapped as a resistance value, so it is shown in the display unit
            // and scaling chosen for that dimension.
            ValueWithUnit resVal = new ValueWithUnit(sens.Resistance, PhysicalDimensionTypes.Resistance);
            string value = string.Format("{0:G6} {1}", resVal.DisplayValue, resVal.DisplayUnitString);
            BaseRow resistanceRow = CreateRow(caption, value, "Resistance", sens, editable, forTedsEditor);
            resistanceRow.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_BRIDGE_RESISTANCE;
            category.ChildRows.Add(resistanceRow);

            // Max strain applies only to StrainGauge; the bridge type stops after the resistance
            // row.
            if (sens.SensorTypeId != SensorType.StrainGauge)
                return;

            // max strain only exist on DMS
            if (tedsSensSpec == null)
            {
                // Without TEDS data a stored max strain of zero means nothing to show; otherwise
                // the stored value is shown read-only. With TEDS data the value is computed
                // instead.
                if (sens.EpsilonMax == 0d)
                    return;

                caption = Properties.Resources.SENSOR_DMS_MAX_STRAIN_CAPTION;
                ValueWithUnit maxVal = new ValueWithUnit(sens.EpsilonMax, PhysicalDimensionTypes.Strain);
                string maxValue = string.Format("{0:G6} {1}", maxVal.DisplayValue, maxVal.DisplayUnitString);
                maxStrainRow = CreateRow(caption, maxValue, "EpsilonMax", sens, false, forTedsEditor);
                maxStrainRow.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_BRIDGE_EPXILON_MAX;

                category.ChildRows.Add(maxStrainRow);
            }
            else
            {
                UpdateMaxStrain(category, tedsSensSpec, sens, forTedsEditor);
            }
        }

        /// <summary>
        /// Computes max strain from the sensor's factors and supply and writes it back into the
        /// base database entry, so building the grid changes the stored EpsilonMax. It needs a
        /// SpecificTedsSensorDataBaseEntry whose BaseSensor is a SensorDataBaseEntry; otherwise it
        /// adds no row.
        /// </summary>
        private static void UpdateMaxStrain(CategoryRow newCategory, IEditableTedsSensor tedsSensSpec, ISensorSpec sens, bool forTedsEditor)
        {
            SpecificTedsSensorDataBaseEntry tedsSens = tedsSensSpec as SpecificTedsSensorDataBaseEntry;
            if (tedsSens == null)
                return;

            SensorDataBaseEntry sensEntry = tedsSens.BaseSensor as SensorDataBaseEntry;
            if (sensEntry == null)
                return;

            double supply;
            // The supply is the absolute reference supply when the TEDS data marks it specified,
            // else the larger absolute range limit: a range of -5 to 5 gives 5, and 0 to 10 gives
            // 10.
            if (tedsSensSpec.ReferenceSensorSupplySpecified)
                supply = Math.Abs(sens.ReferenceSensorSupply.Value);
            else
                supply = Math.Max(Math.Abs(sens.SensorSupply.MaxValue.Value), Math.Abs(sens.SensorSupply.MinValue.Value));
            double epsilonMax = GetEpsilonMax(sens.KFactor, sens.BridgeFactor, sens.LateralStrainFactor, sens.SensorOutputRange.MaxValue.Value, supply);
            sensEntry.EpsilonMax = epsilonMax;

            string caption = Properties.Resources.SENSOR_DMS_MAX_STRAIN_CAPTION;
            ValueWithUnit maxVal = new ValueWithUnit(epsilonMax, PhysicalDimensionTypes.Strain);
            string value = string.Format("{0:G6} {1}", maxVal.DisplayValue, maxVal.DisplayUnitString);
            maxStrainRow = CreateRow(caption, value, "EpsilonMax", sens, false, forTedsEditor);
            maxStrainRow.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_BRIDGE_EPXILON_MAX;
            newCategory.ChildRows.Add(maxStrainRow);
        }

        /// <summary>
        /// Builds a strain model with a symmetric supply and the given factors, then asks it for
        /// the strain at full output. outputMax is multiplied by the supply first, so outputMax
        /// 0.002 and supply 5 pass 0.01 to Epsilon.
        /// </summary>
        private static double GetEpsilonMax(double kFactor, double bridgeFactor, double lateralStrainFactor, double outputMax, double supply)
        {
            DMSSensor sensor = new DMSSensor()
            {
                KFactor = kFactor,
                Supply = supply,
                SupplySymetric = true,
                BridgeFactor = bridgeFactor,
                LateralStrainFactor = lateralStrainFactor,
            };
            return sensor.Epsilon(outputMax * supply);
        }

        /// <summary>
        /// Handles a bridge type choice in a combo built by AddDmsInformation. It works only
        /// through the static rows, so it updates whichever grid built them last.
        /// </summary>
        private static void BridgeTypeEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bridgeTypeEdit_SelectedIndexChanging)
                return;
            bridgeTypeEdit_SelectedIndexChanging = true;
            try
            {
                ComboBoxEdit editor = sender as ComboBoxEdit;
                if (editor == null)
                    return;
                // The displayed name is parsed back into the enum, and the switch below works on
                // that value.
                var bridgeType = BridgeTypeExtension.GetBridgeType(editor.SelectedItem.ToString());

                // Skipped when the factor rows were not built, as for a TEDS strain gauge bridge
                // or a grid without the lateral strain row.
                if (bridgeFactorRow != null && lateralStrainFactorRow != null)
                {
                    int factor;
                    double manualFactor;
                    // Each layout sets a fixed bridge factor and lateral strain factor and locks
                    // or opens the rows. FullBridge gives 4 and 0 with both rows locked;
                    // HalfBridge1x1 gives 1 and 0.3 with the lateral row open. The default case,
                    // including Unknown, opens the bridge factor row and uses -1 to mean no fixed
                    // factor.
                    switch (bridgeType)
                    {
                        case BridgeType.QuarterBridge:
                            bridgeFactorRow.OptionsRow.AllowFocus = false;
                            lateralStrainFactorRow.OptionsRow.AllowFocus = false;
                            factor = 1;
                            manualFactor = 0;
                            break;
                        case BridgeType.HalfBridge:
                            bridgeFactorRow.OptionsRow.AllowFocus = false;
                            lateralStrainFactorRow.OptionsRow.AllowFocus = false;
                            factor = 2;
                            manualFactor = 0;
                            break;
                        case BridgeType.HalfBridge1x1:
                            bridgeFactorRow.OptionsRow.AllowFocus = false;
                            lateralStrainFactorRow.OptionsRow.AllowFocus = true;
                            factor = 1;
                            manualFactor = 0.3;
                            break;
                        case BridgeType.FullBridge:
                            bridgeFactorRow.OptionsRow.AllowFocus = false;
                            lateralStrainFactorRow.OptionsRow.AllowFocus = false;
                            factor = 4;
                            manualFactor = 0;
                            break;
                        case BridgeType.FullBridge2x2l:
                            bridgeFactorRow.OptionsRow.AllowFocus = false;
                            lateralStrainFactorRow.OptionsRow.AllowFocus = true;
                            factor = 2;
                            manualFactor = 0.3d;
                            break;
                        case BridgeType.FullBridge2x2nl:
                            bridgeFactorRow.OptionsRow.AllowFocus = false;
                            lateralStrainFactorRow.OptionsRow.AllowFocus = true;
                            factor = 2;
                            manualFactor = 0.3d;
                            break;
                        default:
                            bridgeFactorRow.OptionsRow.AllowFocus = true;
                            lateralStrainFactorRow.OptionsRow.AllowFocus = false;
                            factor = -1;
                            manualFactor = 0d;
                            break;
                    }

                    // A factor of -1 leaves the current bridge factor text in place; the lateral
                    // value is always rewritten, to 0 in the default case.
                    if (factor > 0)
                        bridgeFactorRow.Properties.Value = factor.ToString();
                    lateralStrainFactorRow.Properties.Value = manualFactor.ToString();

                    // Max strain is recomputed only if its row exists, using the new factors, the
                    // sensor's K factor and output maximum, and the absolute reference supply.
                    if (maxStrainRow != null)
                    {
                        // The editor's parent is taken as the grid and its focused row's Tag as
                        // the sensor; if either is missing, the max strain cell keeps its old
                        // text.
                        IPEVGrid grid = editor.Parent as IPEVGrid;
                        object tag = grid?.FocusedRow.Tag;
                        ISensorSpec sens = tag as ISensorSpec;
                        if (sens != null)
                        {
                            double epsilonMax = GetEpsilonMax(sens.KFactor, factor, manualFactor, sens.SensorOutputRange.MaxValue.Value, Math.Abs(sens.ReferenceSensorSupply.Value));
                            ValueWithUnit val = new ValueWithUnit(epsilonMax, PhysicalDimensionTypes.Strain);
                            maxStrainRow.Properties.Value = string.Format("{0:G6} {1}", val.DisplayValue, val.DisplayUnitString);
                        }
                    }
                }

                // Re-selects the canonical name of the parsed type; the nested event this raises
                // returns at once because of the guard flag.
                editor.SelectedItem = BridgeTypeExtension.GetBridgeTypeName(bridgeType);
            }
            finally
            {
                // Cleared in finally, so an early return or an exception does not leave the
                // handler disabled.
                bridgeTypeEdit_SelectedIndexChanging = false;
            }
        }

        /// <summary>
        /// Adds the linearization category to any grid when there is a multipoint table or a
        /// polynomial; multipoint takes precedence. All rows are display-only, whatever editable
        /// is.
        /// </summary>
        internal static void AddLinearizationInformation(ISensorSpec sens, IPEVGrid propertyGrid, bool editable, bool rangeExpanded)
        {
            string polynomType = string.Empty;
            bool hasMultipoint = sens.LinearizationValues != null && sens.LinearizationValues.Length > 0;
            bool hasPolynomLinearization = sens.PolynomCoefficients != null && sens.PolynomCoefficients.Length != 0;
            if (!hasMultipoint && !hasPolynomLinearization)
                return;

            if (hasMultipoint) polynomType = Properties.Resources.SENSOR_LINEARIZATION_MULTIPOINT;
            else if (hasPolynomLinearization) polynomType = Properties.Resources.SENSOR_LINEARIZATION_POLYNOM;

            string caption = Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION;
            CategoryRow category = CreateCategory(caption);

            if (category == null)
                return;

            category.Expanded = rangeExpanded;
            propertyGrid.Rows.Add(category);

            caption = Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION;
            category.ChildRows.Add(CreateRow(caption, polynomType, false));
            if (hasMultipoint)
            {
                // Halving Length gives the number of rows of a two-column table: a 3x2 table
                // yields three rows.
                for (int i = 0; i < sens.LinearizationValues.Length / 2; ++i)
                {
                    string linearizationValue = sens.LinearizationValues[i, 0].ToString() + " " + UnitConverter.UnitName(sens.SensorPhysicalRange.MaxValue.UnitType, 0) + " = " +
                        sens.LinearizationValues[i, 1].ToString() + " " + UnitConverter.UnitName(sens.SensorOutputRange.MaxValue.UnitType, 0);
                    category.ChildRows.Add(CreateRow(i.ToString(), linearizationValue, false));
                }
            }
            else if (hasPolynomLinearization)
            {
                for (int i = 0; i < sens.PolynomCoefficients.Length; ++i)
                {
                    string polynomValue = "a" + i.ToString() + " = " + sens.PolynomCoefficients[i].ToString();
                    category.ChildRows.Add(CreateRow(i.ToString(), polynomValue, false));
                }
            }
        }

        /// <summary>
        /// Adds thermocouple properties for temperature sensors with a positive resistance. In an
        /// editable TEDS call the type is a combo whose handler refills the physical and output
        /// range rows.
        /// </summary>
        internal static void AddThermoCoupleInformation(ISensorSpec sens, IEditableTedsSensor tedsSensSpec, IPEVGrid propertyGrid, bool editable, bool rangeExpanded, bool forTedsEditor)
        {
            if (sens.SensorTypeId != SensorType.TemperatureSensor)
                return;

            if (sens.Resistance <= 0d)
                return;

            string caption = Properties.Resources.SENSOR_THERMOCOUPLE_PROPERTIES_CAPTION;
            CategoryRow category = CreateCategory(caption);

            if (category == null)
                return;

            category.Expanded = rangeExpanded;
            propertyGrid.Rows.Add(category);

            IEditableTedsProperty thermocoupleTypeProp = tedsSensSpec != null ? tedsSensSpec.GetEditableProperty(TedsEditableProperty.ThermocoupleType) : null;
            string thermocoupleType = ThermocoupleTypeExtension.GetThermocoupleTypeName(sens.ThermocoupleType);
            caption = Properties.Resources.SENSOR_THERMOCOUPLE_TYPE;
            if (thermocoupleTypeProp != null && editable)
            {
                // An invalid type shows as empty, so the combo starts with no selection.
                if (sens.ThermocoupleType == ThermocoupleType.Invalid)
                    thermocoupleType = string.Empty;

                // The row is focusable only if the TEDS property has a nonzero bit count.
                BaseRow row = CreateRow(caption, thermocoupleType, "ThermocoupleType", sens, thermocoupleTypeProp.BitCount != 0, forTedsEditor);
                RepositoryItemComboBox item = new RepositoryItemComboBox();
                if (sens.SensorTypeId == SensorType.TemperatureSensor)
                {
                    item.Items.Add(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.None));
                    item.Items.Add(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.E));
                    item.Items.Add(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.J));
                    item.Items.Add(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.K));
                    item.Items.Add(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.N));
                    item.Items.Add(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.R));
                    item.Items.Add(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.S));
                    item.Items.Add(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.T));
                    item.Items.Add(ThermocoupleTypeExtension.GetThermocoupleTypeName(ThermocoupleType.B));
                    // Ten drop-down rows fit all nine types without scrolling.
                    item.DropDownRows = 10;
                }
                item.TextEditStyle = TextEditStyles.DisableTextEditor;
                // The handler is static and finds its target rows through the static fields.
                item.SelectedIndexChanged += new EventHandler(ThermocoupleTypeEdit_SelectedIndexChanged);
                row.Properties.RowEdit = item;
                row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_THERMOCOUPLE_TYPE;
                category.ChildRows.Add(row);
            }
            else
                category.ChildRows.Add(CreateRow(caption, thermocoupleType, "ThermocoupleType", sens, false, forTedsEditor));

            IEditableTedsProperty compensationTypeProp = tedsSensSpec != null ? tedsSensSpec.GetEditableProperty(TedsEditableProperty.ColdJunctionCompensationType) : null;
            bool coldJunctionCompensation = sens.ColdJunctionCompensation;
            caption = Properties.Resources.SENSOR_COLD_JUNCTION_COMENSATION_TYPE;
            // Built with editable false, so in a TEDS editor it is a disabled read-only check box,
            // and elsewhere an unfocusable one.
            var row1 = CreateBooleanRow(caption, coldJunctionCompensation, "ColdJunctionCompensationType", sens, false, forTedsEditor);
            row1.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_COLD_JUNCTION_COMENSATION;
            category.ChildRows.Add(row1);
        }

        /// <summary>
        /// Handles a thermocouple type choice; the guard stops the nested event raised when the
        /// canonical name is re-selected.
        /// </summary>
        private static void ThermocoupleTypeEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (thermocoupleTypeEdit_SelectedIndexChanging)
                return;
            thermocoupleTypeEdit_SelectedIndexChanging = true;
            try
            {
                ComboBoxEdit editor = sender as ComboBoxEdit;
                if (editor == null)
                    return;
                var thermocoupleType = ThermocoupleTypeExtension.GetThermocoupleType(editor.SelectedItem.ToString());

                // Updates the range rows before the name is re-selected, so the nested event
                // cannot run this a second time.
                UpdateThermoCoupleSensorAndPhysicalRange(thermocoupleType);

                editor.SelectedItem = ThermocoupleTypeExtension.GetThermocoupleTypeName(thermocoupleType);
            }
            finally
            {
                thermocoupleTypeEdit_SelectedIndexChanging = false;
            }
        }

        /// <summary>
        /// Refills or unlocks the static range rows for a thermocouple type, but only when all four
        /// rows exist. Custom or invalid types open the rows and keep their values for manual
        /// input; any other type writes the ranges from TedsParser and locks the rows.
        /// </summary>
        private static void UpdateThermoCoupleSensorAndPhysicalRange(ThermocoupleType thermocoupleType)
        {
            if (physicalMinRow != null && physicalMaxRow != null && sensorMinRow != null && sensorMaxRow != null)
            {
                string physicalMin;
                string physicalMax;
                string sensorMin;
                string sensorMax;

                if (thermocoupleType == ThermocoupleType.CustomUserDefined || thermocoupleType == ThermocoupleType.Invalid)
                {
                    physicalMin = "";
                    physicalMax = "";
                    sensorMin = "";
                    sensorMax = "";
                }
                else
                {
                    // Each limit is written as the ToString text of the TedsParser range value for
                    // the type.
                    physicalMin = TedsParser.ThermocouplePhysicalRange(thermocoupleType).MinValue.ToString();
                    physicalMax = TedsParser.ThermocouplePhysicalRange(thermocoupleType).MaxValue.ToString();
                    sensorMin = TedsParser.ThermocoupleSensorRange(thermocoupleType).MinValue.ToString();
                    sensorMax = TedsParser.ThermocoupleSensorRange(thermocoupleType).MaxValue.ToString();
                }

                var allow = thermocoupleType == ThermocoupleType.CustomUserDefined || thermocoupleType == ThermocoupleType.Invalid;
                physicalMinRow.OptionsRow.AllowFocus = allow;
                physicalMaxRow.OptionsRow.AllowFocus = allow;
                sensorMinRow.OptionsRow.AllowFocus = allow;
                sensorMaxRow.OptionsRow.AllowFocus = allow;

                // For custom and invalid types the empty strings above are not written, so the
                // user's values stay.
                if (!allow)
                {
                    physicalMinRow.Properties.Value = physicalMin;
                    physicalMaxRow.Properties.Value = physicalMax;
                    sensorMinRow.Properties.Value = sensorMin;
                    sensorMaxRow.Properties.Value = sensorMax;
                }
            }
        }

        /// <summary>
        /// Adds a user properties category for an impedance row and the UserProperties entries. The
        /// impedance appears only for types other than strain gauges with a positive resistance.
        /// With no entries and no impedance, nothing is added.
        /// </summary>
        internal static void AddAdditionalInformation(ISensorSpec sens, SpecificTedsSensorDataBaseEntry tedsSensSpec, IPEVGrid propertyGrid, bool editable, bool rangeExpanded, bool forTedsEditor)
        {
            bool useResistance = false;
            if(sens.SensorTypeId!=SensorType.StrainGauge && sens.SensorTypeId != SensorType.StrainGaugeBridge)
            {
                if (sens.Resistance > 0d)
                    useResistance = true;
            }

            if ((sens.UserProperties == null || sens.UserProperties.Count < 1) && !useResistance)
                return;

            string caption = Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION;
            CategoryRow category = CreateCategory(caption);

            if (category == null)
                return;

            category.Expanded = rangeExpanded;
            propertyGrid.Rows.Add(category);

            if (useResistance)
            {
                caption = Properties.Resources.SENSOR_IMPEDANCE_CAPTION;
                ValueWithUnit val = new ValueWithUnit(sens.Resistance, PhysicalDimensionTypes.Resistance);
                // Editable impedance is a numeric row in its display value and unit; otherwise it
                // is a G6 string row.
                if (editable)
                {
                    EditorRow row = (EditorRow)CreatePhysicalNumberRow(caption, val.DisplayValue, val.DisplayUnitString, "Resistance", sens, editable, forTedsEditor);
                    category.ChildRows.Add(row);
                }
                else
                {
                    string value = string.Format("{0:G6} {1}", val.DisplayValue, val.DisplayUnitString);
                    category.ChildRows.Add(CreateRow(caption, value, "Resistance", sens, false, forTedsEditor));
                }
            }

            if (sens.UserProperties != null)
            {
                foreach (KeyValuePair<string, string> pair in sens.UserProperties)
                {
                    string propertyName = string.Empty;
                    // Unknown descriptions, and Measurement location ID, which maps to an empty
                    // name, become display-only rows; there the third argument is the read-only
                    // flag.
                    if (userPropertyDescriptions2PropertyName.ContainsKey(pair.Key))
                        propertyName = userPropertyDescriptions2PropertyName[pair.Key];

                    if (string.IsNullOrEmpty(propertyName))
                    {
                        EditorRow row = (EditorRow)CreateRow(pair.Key, pair.Value, forTedsEditor);
                        if (userPropertyDescriptions2PropertyToolTip.ContainsKey(pair.Key)) row.Properties.ToolTip = userPropertyDescriptions2PropertyToolTip[pair.Key];
                        category.ChildRows.Add(row);
                    }
                    else
                    {
                        // A known property is editable only if the grid is editable and the TEDS
                        // spec exposes an editable property of that kind; without a TEDS spec it
                        // stays display-only.
                        TedsEditableProperty prop = TEDSProperties.Propertyname2PropertyEnum(propertyName);
                        IEditableTedsProperty edTedsProp = (tedsSensSpec != null && prop != TedsEditableProperty.Invalid) ? tedsSensSpec.GetEditableProperty(prop) : null;
                        bool userEditable = editable && edTedsProp != null;
                        // The caption is looked up by property name, except that Transducer
                        // Response Time uses its own key. "Response Time" gives
                        // SENSOR_RESPONSE_TIME, while "Transducer Response Time", which also maps
                        // to ResponseTime, gives SENSOR_TRANSDUCER_RESPONSE_TIME. Names without a
                        // caption show the description.
                        string description = propertyName2PropertyCaption.ContainsKey(propertyName) ? (pair.Key.Equals("Transducer Response Time") ? propertyName2PropertyCaption[pair.Key] : propertyName2PropertyCaption[propertyName]) : pair.Key;
                        // The value is trimmed before display, so leading or trailing spaces in
                        // the stored entry are not shown.
                        EditorRow row = (EditorRow)CreateRow(description, pair.Value.Trim(), propertyName, sens, userEditable, forTedsEditor);
                        string toolTip = userPropertyDescriptions2PropertyToolTip.ContainsKey(pair.Key) ? userPropertyDescriptions2PropertyToolTip[pair.Key] : pair.Key;
                        // Tooltips are shown on editable rows only.
                        if (userEditable) 
                        {
                            row.Properties.ToolTip = toolTip;
                        }

                        // Three properties get a fixed-choice combo when editable; the others keep
                        // the default text editor.
                        switch (propertyName)
                        {
                            case "ACDCCoupling":
                                if (userEditable)
                                {
                                    RepositoryItemComboBox item = new RepositoryItemComboBox();
                                    item.Items.Add("DC");
                                    item.Items.Add("AC");
                                    item.TextEditStyle = TextEditStyles.DisableTextEditor;
                                    row.Properties.RowEdit = item;
                                }
                                break;
                            case "SensitivityDirection":
                                if (userEditable)
                                {
                                    RepositoryItemComboBox item = new RepositoryItemComboBox();
                                    item.Items.Add("x");
                                    item.Items.Add("y");
                                    item.Items.Add("z");
                                    item.TextEditStyle = TextEditStyles.DisableTextEditor;
                                    row.Properties.RowEdit = item;
                                }

                                break;
                            case "Polarity":
                                if (userEditable)
                                {
                                    RepositoryItemComboBox item = new RepositoryItemComboBox();
                                    item.Items.Add("Positive");
                                    item.Items.Add("Negative");
                                    item.TextEditStyle = TextEditStyles.DisableTextEditor;
                                    row.Properties.RowEdit = item;
                                }
                                break;
                        }
                        category.ChildRows.Add(row);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a channel name category and reports whether it did. The editable row reads the name
        /// from the TEDS spec; the display row reads it from the sensor and needs it non-empty.
        /// With neither, the category is dropped before it reaches the grid and the method returns
        /// false.
        /// </summary>
        internal static bool AddChannelNameInformation(ISensorSpec sens, SpecificTedsSensorDataBaseEntry tedsSensSpec, IPEVGrid propertyGrid, bool editable, bool rangeExpanded, bool forTedsEditor)
        {
            string caption = Properties.Resources.SENSOR_CHANNEL_NAME_CAPTION;
            CategoryRow category = CreateCategory(caption);

            if (category == null)
                return false;

            IEditableTedsProperty channelNameProp = tedsSensSpec != null ? (tedsSensSpec).GetEditableProperty(TedsEditableProperty.ChannelName) : null;
            caption = Properties.Resources.SENSOR_CHANNEL_NAME_CAPTION;
            if (channelNameProp != null && editable)
            {
                BaseRow row = CreateRow(caption, tedsSensSpec.ChannelName, "ChannelName", sens, editable, forTedsEditor);
                row.Properties.ToolTip = Properties.Resources.TOOLTIP_TEDS_SENSOR_CHANNEL_NAME;
                category.ChildRows.Add(row);
            }
            else if (!string.IsNullOrEmpty(sens.ChannelName))
                category.ChildRows.Add(CreateRow(caption, sens.ChannelName, "ChannelName", sens, false, forTedsEditor));
            else
                return false;

            // The category joins the grid only after a child row was added, unlike the other
            // builders.
            category.Expanded = rangeExpanded;
            propertyGrid.Rows.Add(category);
            return true;
        }

        /// <summary>
        /// Rebuilds the general grid, then the second one. Category expanded states are saved by
        /// caption before the rows are cleared.
        /// </summary>
        private void UpdateSensorProperties(ISensorSpec sens)
        {
            if(ipevGridSensorProperties==null)
                return;

            // Categories not found in the old grid keep their previous flag.
            foreach (BaseRow row in this.ipevGridSensorProperties.Rows)
            {
                if (row.ChildRows.Count > 0)
                {
                    if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_PHYSICAL_UNIT_TYPE_CAPTION))
                        physicalRangeExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_OUTPUT_UNIT_TYPE_CAPTION))
                        outputRangeExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_SUPPLY_CAPTION))
                        sensorSupplyExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_DMS_PROPERTIES_CAPTION))
                        dmsPropertiesExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_LINEARIZATION_TYPE_CAPTION))
                        linearizationExpanded = row.Expanded;
                    else if (row.Properties.Caption.Equals(Properties.Resources.SENSOR_USER_PROPERTIES_CAPTION))
                        userPropertiesExpanded = row.Expanded;
                }
            }

            this.ipevGridSensorProperties.Rows.Clear();

            // A null sensor still goes through UpdateSpecificSensorProperties, which empties the
            // second grid and hides its tab.
            if (sens == null)
            {
                UpdateSpecificSensorProperties(sens);
                return;
            }

            CategoryRow cat;
            string caption = Properties.Resources.SENSOR_CATEGORY_CAPTION;
            cat = CreateCategory(caption);

            if (cat != null)
            {
                // The general category is always expanded, so its state is not saved.
                cat.Expanded = true;
                ipevGridSensorProperties.Rows.Add(cat);

                if (!string.IsNullOrEmpty(sens.Manufacturer))
                {
                    caption = Properties.Resources.SENSOR_MANUFACTURER;
                    cat.ChildRows.Add(CreateRow(caption, sens.Manufacturer, "Manufacturer", sens, this.Editable, false));
                }

                caption = Properties.Resources.SENSOR_NAME_CAPTION;
                cat.ChildRows.Add(CreateRow(caption, sens.SensorName, "SensorName", sens, this.Editable, false));

                caption = Properties.Resources.SENSOR_TYPE_CAPTION;
                cat.ChildRows.Add(CreateRow(caption, sens.SensorTypeName, "SensorTypeName", sens, this.Editable, false));
            }

            // This overload adds only the dimension name, with no unit row or limits.
            AddPhysicalRangeInformation(sens, ipevGridSensorProperties, physicalRangeExpanded);

            // The general grid uses the absolute output range builder, so the static output rows
            // now point into it. For an output proportional to supply, the flag and the reference
            // supply are appended; the reference supply must then be non-null.
            CategoryRow category = AddElectricalOutputRangeInformation(sens, ipevGridSensorProperties, this.Editable, outputRangeExpanded, false);
            if (category != null && sens.OutputProportionalToSupply)
            {
                caption = Properties.Resources.SENSOR_OUTPUT_PROPORTIONAL_TO_SUPPLY;
                category.ChildRows.Add(CreateRow(caption, sens.OutputProportionalToSupply.ToString(), "OutputProportionalToSupply", sens, this.Editable, false));

                caption = Properties.Resources.SENSOR_OUTPUT_REFERENCE_SUPPLY;
                string value = string.Format("{0:G6} {1}", sens.ReferenceSensorSupply.DisplayValue, sens.ReferenceSensorSupply.DisplayUnitString);
                category.ChildRows.Add(CreateRow(caption, value, "ReferenceSensorSupply", sens, this.Editable, false));
            }

            // Called without TEDS data, so the supply, strain gauge and user property builders
            // take their non-TEDS forms.
            AddSensorSupplyInformation(sens, ipevGridSensorProperties, this.Editable, null, true, sensorSupplyExpanded, false);

            AddDmsInformation(sens, null, ipevGridSensorProperties, this.Editable, dmsPropertiesExpanded, false);

            AddLinearizationInformation(sens, ipevGridSensorProperties, this.Editable, linearizationExpanded);
            
            // The last argument is Editable, which serves as the forTedsEditor flag, so in an
            // editable control the non-editable user property rows become read-only rather than
            // only unfocusable.
            AddAdditionalInformation(sens, null, ipevGridSensorProperties, this.Editable, userPropertiesExpanded, this.Editable);

            UpdateSpecificSensorProperties(sens);
        }

        /// <summary>
        /// Rejects edits in rows without a field name, such as display-only rows, and otherwise
        /// validates the text against the object in the focused row's Tag.
        /// </summary>
        private void ipevGridSensorProperties_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            string fieldName = ipevGridSensorProperties.FocusedRow.Properties.FieldName;
            if (string.IsNullOrEmpty(fieldName))
            {
                e.Valid = false;
                return;
            }

            object tag = ipevGridSensorProperties.FocusedRow.Tag;

            ValidateSensorProperty(fieldName, e, tag);
        }

        /// <summary>
        /// Raised after a value has been written into a sensor, with a null sender and the grid's
        /// event arguments.
        /// </summary>
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public event CellValueChangedEventHandler CellValueChanged;
        
        /// <summary>
        /// Writes the new value into the focused row's sensor and raises the event only when a
        /// write happened.
        /// </summary>
        private void ipevGridSensorProperties_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            string fieldName = ipevGridSensorProperties.FocusedRow.Properties.FieldName;

            object tag = ipevGridSensorProperties.FocusedRow.Tag;

            ISensorSpec sens = tag as ISensorSpec;
            bool valueChanged = ChangeSensorPropertyValue(fieldName,e,sens);

            if (valueChanged)
            {
                if (CellValueChanged != null) 
                    CellValueChanged(null, e);
                // A changed reference supply rebuilds both grids, since it is shown in the output
                // and supply categories.
                if (fieldName.Equals("ReferenceSensorSupply")) UpdateSensorProperties(sens);
            }
        }

        /// <summary>
        /// Same flow for the second grid. A new calibration date rebuilds both grids, so the
        /// validity row is recomputed against the new date.
        /// </summary>
        private void ipeVGridSpecificSensorProperties_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            string fieldName = ipeVGridSpecificSensorProperties.FocusedRow.Properties.FieldName;

            object tag = ipeVGridSpecificSensorProperties.FocusedRow.Tag;

            ISensorSpec sens = tag as ISensorSpec;
            bool valueChanged = ChangeSensorPropertyValue(fieldName, e, sens);

            if (valueChanged)
            {
                if (CellValueChanged != null)
                    CellValueChanged(null, e);
                if (fieldName.Equals("CalibrationDate")) UpdateSensorProperties(sens);
            }

        }

        /// <summary>
        /// Same checks as the general grid's handler, reading the focused row of the second grid.
        /// </summary>
        private void ipeVGridSpecificSensorProperties_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            string fieldName = ipeVGridSpecificSensorProperties.FocusedRow.Properties.FieldName;
            if (string.IsNullOrEmpty(fieldName))
            {
                e.Valid = false;
                return;
            }

            object tag = ipeVGridSpecificSensorProperties.FocusedRow.Tag;

            ValidateSensorProperty(fieldName, e, tag);
        }

        /// <summary>
        /// Public so other editors can reuse it. Valid starts as tag != null, so cases that only
        /// break accept any text for a tagged row, and unknown field names reach default and are
        /// rejected. Cases that parse set Valid to false first and to true only if the constructor
        /// did not throw an ApplicationException.
        /// </summary>
        public static void ValidateSensorProperty(string fieldName, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e, object tag)
        {
            e.Valid = (tag != null);
            switch (fieldName)
            {
                case "SensorSerialNumber":
                    {
                        if (tag != null)
                        {
                            ISpecificSensorSpec specSensProp = tag as ISpecificSensorSpec;
                            if (specSensProp != null && specSensProp.TedsId != 0)
                            {
                                // For a sensor with a nonzero TEDS id the serial number is fixed:
                                // only the same value after trimming is accepted, compared
                                // case-sensitively.
                                if (!specSensProp.SensorSerialNumber.Equals(((string)e.Value).Trim()))
                                {
                                    e.Valid = false;
                                    e.ErrorText = Properties.Resources.ERROR_TEXT_TEDS_SERIAL_NUMBER_CANT_BE_CHANGED;
                                }
                            }
                        }
                    }
                    break;
                case "CalibrationInitials":
                    break;

                case "Manufacturer":
                case "SensorName":
                case "SensorTypeName":
                case "SensorPhysicalTypeName":
                case "SensorOutputTypeName":
                    break;
                case "CalibrationDate":
                case "CalibrationExpirationDate":
                    if (tag != null)
                    {
                        DateTime dt;
                        // Any text DateTime.TryParse accepts in the current culture passes; an
                        // editable date row already holds a DateTime, which converts back to
                        // parsable text.
                        e.Valid = DateTime.TryParse(Convert.ToString(e.Value), out dt);
                        if(!e.Valid)
                            e.ErrorText = Properties.Resources.ERROR_TEXT_DATETIME_INVALID;
                    }
                    break;

                case "SensorSupply":
                    if (tag != null)
                    {
                        e.Valid = false;
                        try
                        {
                            RangeWithUnit r = new RangeWithUnit((string)e.Value, PhysicalDimensionTypes.Voltage);
                            e.Valid = true;
                        }
                        catch (ApplicationException)
                        {
                            e.ErrorText = Properties.Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                        }
                    }
                    break;
                case "SensorSupplyMin":
                case "SensorSupplyMax":
                case "ReferenceSensorSupply":
                    if (tag != null)
                    {
                        e.Valid = false;
                        try
                        {
                            // An empty value is accepted; for ReferenceSensorSupply,
                            // ChangeSensorPropertyValue then sets the reference to null. Other
                            // text must parse as a voltage.
                            if (!string.IsNullOrEmpty(e.Value as string))
                            {
                                ValueWithUnit a = new ValueWithUnit((string)e.Value, PhysicalDimensionTypes.Voltage);
                            }
                            e.Valid = true;
                        }
                        catch (ApplicationException)
                        {
                            e.ErrorText = Properties.Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                        }
                    }
                    break;
                case "SensorOutputMin":
                case "SensorOutputMax":
                    if (tag is ISensorSpec)
                    {
                        e.Valid = false;
                        try
                        {
                            // Parsed in the dimension of the sensor's output range, as the
                            // matching write does.
                            ValueWithUnit a = new ValueWithUnit((string)e.Value, ((ISensorSpec)tag).SensorOutputRange.PhysicalDimension);
                            e.Valid = true;
                        }
                        catch (ApplicationException)
                        {
                            e.ErrorText = Properties.Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                        }
                    }
                    break;
                case "SensorSupplyCurrentMax":
                    if (tag != null)
                    {
                        e.Valid = false;
                        try
                        {
                            // An empty value is accepted without parsing; other text must parse as
                            // a current.
                            if (!string.IsNullOrEmpty(e.Value as string))
                            {
                                ValueWithUnit a = new ValueWithUnit((string)e.Value, PhysicalDimensionTypes.Current);
                            }
                            e.Valid = true;
                        }
                        catch (ApplicationException)
                        {
                            e.ErrorText = Properties.Resources.ERROR_TEXT_UNIT_CONVERSION_IMPOSSIBLE;
                        }
                    }
                    break;
                case "SensorPhysicalRange":
                    if (tag != null)
                    {
                        e.Valid = false;
                        try
                        {
                            // The text is parsed as a range with PhysicalDimensionTypes.UNKNOWN
                            // rather than a fixed dimension.
                            RangeWithUnit r = new RangeWithUnit((string)e.Value, PhysicalDimensionTypes.UNKNOWN);
                            e.Valid = true;
                        }
                        catch (ApplicationException)
                        {
                            e.ErrorText = Properties.Resources.ERROR_SENSOR_PHYSICAL_RANGE_REQUIRED;
                        }
                    }
                    break;
                case "SensorOutputRange":
                    if (tag != null)
                    {
                        e.Valid = false;
                        try
                        {
                            RangeWithUnit r = new RangeWithUnit((string)e.Value, PhysicalDimensionTypes.UNKNOWN);
                            e.Valid = true;
                        }
                        catch (ApplicationException)
                        {
                            e.ErrorText = Properties.Resources.ERROR_SENSOR_OUTPUT_RANGE_REQUIRED;
                        }
                    }
                    break;
                case "OutputProportionalToSupply":
                    if (tag != null)
                    {
                        ISensorSpec sensor = tag as ISensorSpec;
                        if (sensor != null)
                        {
                            // Turning the flag on needs a supply range with a nonzero limit and a
                            // nonzero reference supply; turning it off is accepted.
                            // ChangeSensorPropertyValue does not write this field, so an accepted
                            // edit changes no sensor value.
                            if(Convert.ToBoolean(e.Value))
                            {
                                RangeWithUnit rng = sensor.SensorSupply;
                                if (!(rng != null && sensor.ReferenceSensorSupply != null && (rng.MinValue.Value != 0 || rng.MaxValue.Value != 0)) || sensor.ReferenceSensorSupply.Value == 0)
                                {
                                    e.ErrorText = Properties.Resources.ERROR_SENSOR_SUPPLY_RANGE_REQUIRED;
                                    e.Valid = false;
                                }
                            }
                            else
                                e.Valid = true;
                        }
                    }
                    break;
                case "SensorSensitivity":
                    if (tag != null)
                    {
                        e.Valid = false;
                        try
                        {
                            RangeWithUnit r = new RangeWithUnit((string)e.Value, PhysicalDimensionTypes.UNKNOWN);
                            e.Valid = true;
                        }
                        catch (ApplicationException)
                        {
                            e.ErrorText = Properties.Resources.ERROR_SENSOR_SENSITIVITY_REQUIRED;
                        }
                    }
                    break;
                case "IsFavorite":
                    break;
                // These strain gauge fields accept any text here and are not written by
                // ChangeSensorPropertyValue; the bridge type combo handler updates only the grid
                // cells.
                case "BridgeType":
                case "KFactor":
                case "BridgeFactor":
                case "LateralStrainFactor":
                case "Resistance":
                case "EpsilonMax":
                    break;

                default:
                    e.Valid = false;
                    break;
            }
        }

        /// <summary>
        /// Writes the edited value into the sensor by field name and returns true only if it wrote,
        /// which is what lets the callers raise CellValueChanged. Serial number and calibration
        /// fields need an ISpecificSensorSpec, and the sensitivity needs an
        /// ISpecificTedsSensorSpec.
        /// </summary>
        private static bool ChangeSensorPropertyValue(string fieldName, CellValueChangedEventArgs e, ISensorSpec sensor)
        {
            ISpecificSensorSpec specSensProp = sensor as ISpecificSensorSpec;

            switch (fieldName)
            {
                case "SensorSerialNumber":
                    if (specSensProp != null)
                    {
                        // Null or empty text becomes an empty string; any other value is trimmed.
                        specSensProp.SensorSerialNumber = !string.IsNullOrEmpty((string)e.Value) ? ((string)e.Value).Trim() : string.Empty;
                        return true;
                    }
                    break;
                case "CalibrationDate":
                    if (specSensProp != null)
                    {
                        // Editable date rows hold a DateTime, which Convert.ToDateTime takes
                        // directly.
                        specSensProp.CalibrationDate = Convert.ToDateTime(e.Value);
                        return true;
                    }
                    break;
                case "CalibrationExpirationDate":
                    if (specSensProp != null)
                    {
                        specSensProp.CalibrationExpirationDate = Convert.ToDateTime(e.Value);
                        return true;
                    }
                    break;
                case "CalibrationInitials":
                    if (specSensProp != null)
                    {
                        specSensProp.CalibrationInitials = (string)e.Value;
                        return true;
                    }
                    break;

                case "Manufacturer":
                    if (sensor != null)
                    {
                        sensor.Manufacturer = (string)e.Value;
                        return true;
                    }
                    break;
                case "SensorName":
                    if (sensor != null)
                    {
                        sensor.SensorName = (string)e.Value;
                        return true;
                    }
                    break;
                case "SensorTypeName":
                    if (sensor != null)
                    {
                        sensor.SensorTypeName = (string)e.Value;
                        return true;
                    }
                    break;
                case "OutputProportionalToSupply":
                    break;

                case "ReferenceSensorSupply":
                    if (sensor != null)
                    {
                        // Empty text clears the reference supply; other text is parsed as a
                        // voltage.
                        if (!string.IsNullOrEmpty(e.Value as string))
                            sensor.ReferenceSensorSupply = new ValueWithUnit((string)e.Value, PhysicalDimensionTypes.Voltage);
                        else
                            sensor.ReferenceSensorSupply = null;
                        return true;
                    }
                    break;
                case "SensorSupply":
                    if (sensor != null)
                    {
                        // The whole supply range is replaced by the parsed text, read as a voltage
                        // range.
                        sensor.SensorSupply = new RangeWithUnit((string)e.Value, PhysicalDimensionTypes.Voltage);
                        return true;
                    }
                    break;
                case "SensorOutputMin":
                case "SensorOutputMax":
                    if (sensor != null)
                    {
                        // The value is stored in the base unit, so "500 mV" gives 0.5 V. The other
                        // limit, the unit type and the symmetry are kept.
                        RangeWithUnit range = sensor.SensorOutputRange;
                        ValueWithUnit limit = new ValueWithUnit((string)e.Value, range.PhysicalDimension);
                        if (fieldName.Equals("SensorOutputMin"))
                            sensor.SensorOutputRange = new RangeWithUnit(limit.Value, range.MaxValue.Value, range.MinValue.UnitType, 0, range.IsSymetric);
                        else
                            sensor.SensorOutputRange = new RangeWithUnit(range.MinValue.Value, limit.Value, range.MaxValue.UnitType, 0, range.IsSymetric);
                        return true;
                    }
                    break;
                case "SensorSupplyCurrentMax":
                    if (sensor != null)
                    {
                        sensor.SensorSupplyCurrentMax = new ValueWithUnit((string)e.Value, PhysicalDimensionTypes.Current);
                        return true;
                    }
                    break;

                case "SensorSensitivity":
                    ISpecificTedsSensorSpec tedsSens = sensor as ISpecificTedsSensorSpec;
                    if (tedsSens != null)
                    {
                        // Only TEDS specs take a new sensitivity; the text is converted to a
                        // ValueWithUnit and its Value stored on the database entry.
                        ValueWithUnit val = new ValueWithUnit((ValueWithUnit)(string)e.Value);
                        ((SpecificSensorDataBaseEntry)sensor).Sensitivity = val.Value;
                        return true;
                    }
                    break;

                case "BridgeType":
                case "KFactor":
                case "BridgeFactor":
                case "LateralStrainFactor":
                case "Resistance":
                case "EpsilonMax":
                    break;

                default:
                    break;
            }
            return false;
        }

        #endregion
    }
}
