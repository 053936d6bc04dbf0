/*
 * Edits the bridge settings of a DMS channel and derives measurement values from them. A private
 * DMSSensor object holds the resistance, supply, k factor, bridge factor, lateral strain factor
 * and desired strain maximum; the editors' EditValueChanged handlers write into it, and
 * UpdateSensorValues reads it back to fill the read-only labels and the two-point scaling editor.
 * Init copies a ScalingChannelSettings into the control and casts its SourceChannel to
 * IDMSChannel, and most interface members forward to that source channel or return neutral values
 * when none is set. The isInitializing flag silences DMSPropertiesChanged and DMSScalingChanged
 * and makes UpdateSensorValues return early while values are pushed in code, so DefaultInit and
 * Init both end with an explicit UpdateSensorValues call. Every redeclared inherited event throws
 * on add and remove, and the wrapper properties only hide base members from designers.
 */
using DevExpress.Skins;
using DevExpress.XtraEditors.Controls;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using ValueWithUnit = CALVETIX.Shared.Base.ValueWithUnit;

namespace CALVETIX.Visual.Dialogs
{
    public partial class DMSSettings : DevExpress.XtraEditors.XtraUserControl, ISkinAdaption, IToolTipController,
                                       IDMSChannel, ISensorChannelWithSupplyVoltage, IDMSChannelSettings,
                                       IDMSSensorProperties, IGeneralChannelSettings, IScalingSettings
    {
        /// <summary>
        /// Fallback for maxCurrentLimitSensor, in milliamperes, used when MaxCurrent is set to zero
        /// or a negative value. The same number is also the third preset resistor and the initial
        /// desired strain maximum in DefaultInit, and the factor applied to the ampere label value
        /// in sensorCurrentMax_Validating.
        /// </summary>
        public const double MaxCurrentLimitSensorFallback = 1000.0; // Milliampere

        #region Private Members

        /// <summary>
        /// The physical unit string, applies to all three physical units involved.
        /// </summary>
        private string outUnit = string.Empty;
        /// <summary>
        /// Settings passed to Init, null until then. The forwarding properties check it and its
        /// SourceChannel before casting to IDMSChannel; Init, UpdateSensorSupplyValues and
        /// AcquireShuntCheckValues dereference it directly and so need Init to have run first.
        /// </summary>
        private ScalingChannelSettings sourceChannel;
        /// <summary>
        /// Device-side current limit in milliamperes. Init replaces it with the source channel's
        /// MaxCurrent, and sensorCurrentMax_Validating compares against the smaller of this value
        /// and maxCurrentLimitSensor.
        /// </summary>
        private double maxCurrentLimit = 50.0; // Milliampere
        /// <summary>
        /// Sensor-side current limit in milliamperes, written only through the MaxCurrent setter.
        /// The MaxCurrent getter returns the lower of this value and the channel's limit, so a
        /// channel at 50 and a sensor at 20 give 20.
        /// </summary>
        private double maxCurrentLimitSensor = DMSSettings.MaxCurrentLimitSensorFallback; // Milliampere
        /// <summary>
        /// Default known materials
        /// </summary>
        private List<IDMSMaterial> defaultMaterials;
        /// <summary>
        /// Model that holds every edited bridge parameter and computes OptimumRange, MaxCurrent and
        /// Accuracy from them. It is readonly, so the same instance lives as long as the control,
        /// and the public properties read their values from it rather than from the editor texts.
        /// </summary>
        private readonly DMSSensor dmsSensor = new DMSSensor();
        /// <summary>
        /// Maximum limit of the channel.
        /// </summary>
        private double measurementLimit;
        /// <summary>
        /// Minimum limit of the channel.
        /// </summary>
        private double measurementLimitMin;
        /// <summary>
        /// Accuracy of the channel.
        /// </summary>
        private double measurementAccuracy;
        /// <summary>
        /// Upper bound that LateralStrainFactor_Validating accepts for the lateral strain factor;
        /// the lower bound is 0. The value is also formatted into the range error message.
        /// </summary>
        private const double maxPoissonRation = 1.6382;
        /// <summary>
        /// True while values are pushed in code by DefaultInit, Init and SetBridgeType. While it is
        /// set, UpdateChangedSettings and free2PointScaling_ScalingChanged raise nothing, and
        /// UpdateSensorValues returns at once.
        /// </summary>
        private bool isInitializing;
        /// <summary>
        /// Set by OnLoad. Before that, OnLayout skips SetControlMinSizes and the PhysicalUnit
        /// setter stores the unit without passing it to free2PointScaling.
        /// </summary>
        private bool isLoaded;

        #endregion Private Members

        #region Constructor

        /// <summary>
        /// Builds the designer controls, applies the default values, and then replaces the
        /// designer's bridge type entries with the names from GetBridgeTypeName, placing the
        /// quarter bridge first and Unknown last.
        /// </summary>
        public DMSSettings()
        {
            // Must run first, because DefaultInit and the list below work on the editors it
            // creates.
            InitializeComponent();

            // defaults
            DefaultInit();

            // After this, the list texts are exactly the GetBridgeTypeName strings that
            // GetSelectedBridgeType and FindBridgeTypeEntry compare against.
            bridgeType.Items.Clear();
            bridgeType.Items.Add(BridgeType.QuarterBridge.GetBridgeTypeName());
            bridgeType.Items.Add(BridgeType.HalfBridge.GetBridgeTypeName());
            bridgeType.Items.Add(BridgeType.HalfBridge1x1.GetBridgeTypeName());
            bridgeType.Items.Add(BridgeType.FullBridge.GetBridgeTypeName());
            bridgeType.Items.Add(BridgeType.FullBridge2x2l.GetBridgeTypeName());
            bridgeType.Items.Add(BridgeType.FullBridge2x2nl.GetBridgeTypeName());
            bridgeType.Items.Add(BridgeType.Unknown.GetBridgeTypeName());
        }

        #endregion Constructor

        #region Form methods

        /// <summary>
        /// Marks the control as loaded only after the base load has run. From then on, layout
        /// passes apply SetControlMinSizes and PhysicalUnit also reaches the scaling editor.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            isLoaded = true;
        }

        /// <summary>
        /// Called when our control (or something docked into us) gets layed out.
        /// </summary>
        /// <param name="e"></param>
        /// <remarks>
        /// Prevent container windows from shrinking this control in ways that will cut off content.
        /// If this control should be shrunk then the contained content needs to adapt in a CLEAN reasonable layout.
        /// </remarks>
        protected override void OnLayout(LayoutEventArgs e)
        {
            // The base layout runs first so the layout control has measured its items before
            // SetControlMinSizes reads their sizes.
            base.OnLayout(e);
            // The size constraints wait until OnLoad has set isLoaded.
            if (!isLoaded) { return; }

            SetControlMinSizes();
        }

        /// <summary>
        /// Caps editor heights at their preferred or minimum heights while leaving widths free,
        /// fixes the picture to its image size, and finally copies the root layout group's minimum
        /// size to the control, so a container cannot shrink it below what the layout needs.
        /// </summary>
        private void SetControlMinSizes()
        {
            // Lays out the embedded scaling control first, so its size is current when the root
            // group's minimum is read at the end.
            free2PointScaling.PerformLayout();

            // Combo boxes go able to grow horizontally, but not vertically
            bridgeType.MaximumSize      = new Size(bridgeType.MaximumSize.Width,      bridgeType.PreferredSize.Height);
            bridgeFactor.MaximumSize    = new Size(bridgeFactor.MaximumSize.Width,    bridgeFactor.PreferredSize.Height);
            lateralStrainFactor.MaximumSize = new Size(lateralStrainFactor.MaximumSize.Width, lateralStrainFactor.PreferredSize.Height);
            bridgeResistor.MaximumSize  = new Size(bridgeResistor.MaximumSize.Width,  bridgeResistor.PreferredSize.Height);
            supply.MaximumSize          = new Size(supply.MaximumSize.Width,          supply.PreferredSize.Height);
            // A width of 0 in MaximumSize means no width limit in Windows Forms. The label takes
            // its height from the supply combo so the two sit on one line.
            symetricSupply.MaximumSize  = new Size(0,                                 supply.PreferredSize.Height);
            kFactor.MaximumSize         = new Size(kFactor.MaximumSize.Width,         kFactor.PreferredSize.Height);
            sensorMaterial.MaximumSize  = new Size(sensorMaterial.MaximumSize.Width,  sensorMaterial.PreferredSize.Height);
            desiredMax.MaximumSize      = new Size(desiredMax.MaximumSize.Width,      desiredMax.PreferredSize.Height);

            // This empty item defines the size of the bridgeType/excitation/symetricSupply group
            layoutControlItemSymetricSupply.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // The minimum width comes from emptySpaceItem1, which the designer makes 93 pixels
            // wide. The column to the right of the bridge and excitation editors therefore keeps
            // at least that width.
            layoutControlItemSymetricSupply.MinSize =
                new Size(emptySpaceItem1.Width,
                         layoutControlItemSymetricSupply.MinSize.Height);

            // Can grow horizontally, but not vertically
            measurementMax.MaximumSize    = new Size(0, measurementMax.MinimumSize.Height);
            // Unlike the editors above, which use PreferredSize, these labels take their height
            // cap from their own MinimumSize.
            optimumRangeValue.MaximumSize = new Size(0, optimumRangeValue.MinimumSize.Height);
            accuracy.MaximumSize          = new Size(0, accuracy.MinimumSize.Height);
            sensorCurrentMax.MaximumSize  = new Size(0, sensorCurrentMax.MinimumSize.Height);

            // No size change, allowed
            ralvazaPictureEdit1.MinimumSize = new Size(ralvazaPictureEdit1.Image.Width, ralvazaPictureEdit1.Image.Height);
            // Minimum and maximum both equal the image size, so the picture never scales. This
            // reads Image, which SetBridgeType assigns for each of the seven bridge types.
            ralvazaPictureEdit1.MaximumSize = new Size(ralvazaPictureEdit1.Image.Width, ralvazaPictureEdit1.Image.Height);

            // Copies the layout root's computed minimum into the control's own MinimumSize. This
            // is the step that stops a container from shrinking the control.
            MinimumSize = new Size(layoutControlGroup1.MinSize.Width, layoutControlGroup1.MinSize.Height);
        }

        #endregion Form methods

        #region Private methods

        /// <summary>
        /// Puts the control into a first default init state.
        /// </summary>
        private void DefaultInit()
        {
            // The try/finally clears isInitializing even when a unit lookup throws, so later user
            // edits still raise change events.
            try
            {
                // Keeps change events and UpdateSensorValues quiet while the defaults below are
                // written into the editors.
                isInitializing = true;
                // defaults used when nothing is initialized by the channel,
                // several entries may deviate from the default init done in Init(ScalingChannelSettings, bool)
                bridgeResistor.Items.Clear();
                supply.Items.Clear();
                sensorMaterial.Items.Clear();
                // ValueWithUnit and RangeWithUnit need the unit tables. When UnitConverter has no
                // dimensions loaded, the resistor and supply lists stay empty and neither editor
                // gets a preset.
                if (UnitConverter.PhysicalDimensions != null)
                {
                    // Three preset resistances: 120, 350 and 1000 ohms, the last taken from
                    // MaxCurrentLimitSensorFallback.
                    bridgeResistor.Items.Add(new ValueWithUnit(120, PhysicalDimensionTypes.Resistance));
                    bridgeResistor.Items.Add(new ValueWithUnit(350, PhysicalDimensionTypes.Resistance));
                    bridgeResistor.Items.Add(new ValueWithUnit(DMSSettings.MaxCurrentLimitSensorFallback, PhysicalDimensionTypes.Resistance));

                    // Supply presets of 0.5, 1.25, 2.5 and 5 V. Each is a RangeWithUnit with min
                    // equal to max, zero as the fourth argument and the symmetric flag true.
                    supply.Items.Add(new RangeWithUnit(0.5, 0.5, PhysicalDimensionTypes.Voltage, 0, true));
                    supply.Items.Add(new RangeWithUnit(1.25, 1.25, PhysicalDimensionTypes.Voltage, 0, true));
                    supply.Items.Add(new RangeWithUnit(2.5, 2.5, PhysicalDimensionTypes.Voltage, 0, true));
                    supply.Items.Add(new RangeWithUnit(5, 5, PhysicalDimensionTypes.Voltage, 0, true));

                    // Setting the text raises EditValueChanged, so bridgeResistor_EditValueChanged
                    // stores 350 ohms in dmsSensor while isInitializing keeps DMSPropertiesChanged
                    // quiet.
                    ValueWithUnit defaultResistor = new ValueWithUnit(350, PhysicalDimensionTypes.Resistance);
                    this.bridgeResistor.Text = defaultResistor.ToString();   // default 350 Ohms
                    // Index 2 is the 2.5 V entry. Selecting it runs supply_EditValueChanged and
                    // SetSupply, which gives dmsSensor 2.5 V with the entry's symmetric flag.
                    this.supply.SelectedIndex = 2;                          // 2.50 V
                }
                // KFactor_EditValueChanged parses the "2" into dmsSensor and calls FindMaterial,
                // which returns -1 here because defaultMaterials is still null.
                kFactor.Text = "2";
                // No material is preselected, and the material list stays empty until Init fills
                // it.
                sensorMaterial.SelectedIndex = -1;

                // Selects the quarter bridge, sets bridge factor 1 and lateral strain factor 0,
                // disables both factor editors and shows the matching picture.
                SetBridgeType(BridgeType.QuarterBridge);

                // measurement range
                this.desiredMax.PhysicalDimension = PhysicalDimensionTypes.Strain;
                // The initial desired strain maximum is 1000 in the editor's strain unit, which
                // the designer sets to µm/m. desiredMax_EditValueChanged copies it into
                // dmsSensor.EpsilonMax.
                this.desiredMax.Value = MaxCurrentLimitSensorFallback;

                // 2-point-scaling
                free2PointScaling.DeviceUnitType = PhysicalDimensionTypes.Strain;
                // Labels the scaling editor's device side with the user's chosen strain unit name
                // from UnitConverter.
                free2PointScaling.DeviceUnit = UnitConverter.UnitName(PhysicalDimensionTypes.Strain, UnitConverter.UserUnit(PhysicalDimensionTypes.Strain));
            }
            finally
            {
                isInitializing = false;
            }

            // Runs after the flag is cleared, because UpdateSensorValues returns immediately while
            // isInitializing is true.
            UpdateSensorValues();
        }

        /// <summary>
        /// Loads a channel's settings into the editors and dmsSensor. The resistor, material and
        /// bridge type lists come from the source channel, which is cast to IDMSChannel without a
        /// type check; the values come from the settings object. The free scaling edits are
        /// reinitialized only when the channel is in ScalingFree mode and updateScaling is true.
        /// Everything runs with isInitializing set, and UpdateSensorValues runs once at the end.
        /// </summary>
        public void Init(ScalingChannelSettings channel, bool updateScaling)
        {
            try
            {
                isInitializing = true;
                // Stored before anything else, because the forwarding properties and later
                // handlers read through it.
                this.sourceChannel = channel;

                // FreeSensorMin and FreeSensorMax are taken over from the channel, and the scaling
                // branch below uses them when building the sensor inputs.
                this.FreeSensorMin = channel.FreeSensorMin;
                this.FreeSensorMax = channel.FreeSensorMax;
                // Before load this only stores outUnit; after load it also pushes the unit into
                // free2PointScaling.
                this.PhysicalUnit = channel.PhysicalUnit;

                // A source channel that does not implement IDMSChannel throws InvalidCastException
                // here; the finally block still clears isInitializing.
                IDMSChannel sensor = (IDMSChannel)this.sourceChannel.SourceChannel;

                double[] resistanceValues = sensor.ResistanceValues;
                bridgeResistor.Items.Clear();
                // With a null array, or an empty one (checked below), the drop-down button is
                // removed and the resistor editor becomes a plain text field.
                if (resistanceValues != null)
                {
                    for (int i = 0; i < resistanceValues.Length; i++)
                    {
                        bridgeResistor.Items.Add(new ValueWithUnit(resistanceValues[i], PhysicalDimensionTypes.Resistance));
                    }
                    if (resistanceValues.Length < 1)
                    {
                        bridgeResistor.Properties.Buttons.Clear();
                    }
                }
                else
                {
                    bridgeResistor.Properties.Buttons.Clear();
                }

                // Kept in a field because FindMaterial and sensorMaterial_SelectedIndexChanged
                // index into it with the combo's selected index, so the combo items must stay in
                // the same order as this list.
                defaultMaterials = sensor.DefaultDMSMaterials;
                sensorMaterial.Items.Clear();
                if (defaultMaterials != null)
                {
                    for (int i = 0; i < defaultMaterials.Count; ++i)
                    {
                        sensorMaterial.Items.Add(defaultMaterials[i].Name);
                    }
                    // A caption of a single space shows no material caption when the sensor has no
                    // materials. The tooltip line below tests for exactly that space and then
                    // clears the tooltip.
                    layoutControlItemMaterial.Text = defaultMaterials.Count > 0 ? Resources.CAPTION_MATERIAL : " ";
                }
                else
                {
                    layoutControlItemMaterial.Text = " ";
                }
                layoutControlItemMaterial.OptionsToolTip.ToolTip = layoutControlItemMaterial.Text.Equals(" ") ? "" : Resources.TOOLTIP_MATERIAL;

                // Wraps the channel's stored resistance with a resistance dimension; only its
                // Value is passed on to the editor below.
                ValueWithUnit bridgeResistance = new ValueWithUnit(sourceChannel.Resistance, PhysicalDimensionTypes.Resistance);
                bridgeResistance.DisplayFormat = "{0:G6}"; // to avoid disply rounding issues with huge values
                // The Resistance setter writes the number into the combo and validates it. The
                // text change runs bridgeResistor_EditValueChanged, which stores a positive finite
                // value in dmsSensor.
                this.Resistance = bridgeResistance.Value;
                // SetSupply sets the combo text and writes the supply value and symmetric flag
                // straight into dmsSensor.
                SetSupply(sourceChannel.DMSSupply, sourceChannel.DMSSupplySymetric);
                // Raised whatever the state of isInitializing, so subscribers learn the loaded
                // resistance even though DMSPropertiesChanged stays silent during Init.
                if (DMSResistanceChanged != null)
                {
                    DMSResistanceChanged(this, new EventArgs());
                }
                // Goes through the k factor text and its validation. KFactor_EditValueChanged
                // stores the value and selects the matching material, but only when the value
                // differs from the one held.
                this.KFactor = sourceChannel.KFactor;
                // Repeated here because KFactor_EditValueChanged updates the material only when
                // the k factor changed. Loading a channel with the same k factor of 2 as before
                // would otherwise leave the freshly rebuilt material list with no selection.
                sensorMaterial.SelectedIndex = FindMaterial();

                bridgeType.Items.Clear();
                // Offers only the bridge types the sensor reports. A null or empty array falls
                // back to all seven names in the constructor's order.
                if (sensor.BridgeTypes != null && sensor.BridgeTypes.Length > 0)
                {
                    // The loop variable is a BridgeType value that shadows the field name, so the
                    // combo control is reached through this.bridgeType.
                    foreach (var bridgeType in sensor.BridgeTypes)
                    this.bridgeType.Items.Add(bridgeType.GetBridgeTypeName());
                }
                else
                {
                    bridgeType.Items.Add(BridgeType.QuarterBridge.GetBridgeTypeName());
                    bridgeType.Items.Add(BridgeType.HalfBridge.GetBridgeTypeName());
                    bridgeType.Items.Add(BridgeType.HalfBridge1x1.GetBridgeTypeName());
                    bridgeType.Items.Add(BridgeType.FullBridge.GetBridgeTypeName());
                    bridgeType.Items.Add(BridgeType.FullBridge2x2l.GetBridgeTypeName());
                    bridgeType.Items.Add(BridgeType.FullBridge2x2nl.GetBridgeTypeName());
                    bridgeType.Items.Add(BridgeType.Unknown.GetBridgeTypeName());
                }

                // the types need not to be, and are not named the same as in DMSSensor
                dmsSensor.BridgeFactor = sourceChannel.BridgeFactor;
                // Both factors go into dmsSensor before SetBridgeType runs. The Unknown case then
                // shows the stored bridge factor, and the 1x1 and 2x2 types keep the stored
                // lateral factor.
                dmsSensor.LateralStrainFactor = sourceChannel.LateralStrainFactor;

                // Called with isInitializing already true, so the 0.3 default lateral strain
                // factor is skipped and the stored value survives.
                SetBridgeType(sourceChannel.BridgeType);

                // desiredMax_EditValueChanged copies the value into dmsSensor.EpsilonMax when it
                // differs from the current one.
                this.desiredMax.Value = sourceChannel.EpsilonMax;

                // Device-side current limit, checked later by sensorCurrentMax_Validating.
                maxCurrentLimit = sensor.MaxCurrent;

                // note: This parameter will be filled with the parameters of the current scaling mode.
                // Do not trust the mode it stated there, but use the current parameters of the channel instead.
                // So if the mode within the ScalingChannelSettings is different to ScalingMode.ScalingFree,
                // the ui will be initialized with default values and therefore overwriting the current scaling parameters.
                if (channel.SelectedMode == ScalingMode.ScalingFree && updateScaling)
                {
                    // Physical values at both ends of the channel's sensor range, using value ×
                    // factor + offset. For example, a range of 0 to 2 with factor 500 and offset
                    // 10 gives 10 and 1010.
                    double physMin = sourceChannel.SensorRangeMinValue * sourceChannel.ScalingFactor + sourceChannel.ScalingOffset;
                    double physMax = sourceChannel.SensorRangeMaxValue * sourceChannel.ScalingFactor + sourceChannel.ScalingOffset;

                    // Strain at the measurement limits, scaling EpsilonMax by limit /
                    // OptimumRange. For example, EpsilonMax 1000 with limit 0.002 and OptimumRange
                    // 0.001 gives 2000.
                    double dmsMax = dmsSensor.EpsilonMax * measurementLimit / dmsSensor.OptimumRange;
                    double dmsMin = dmsSensor.EpsilonMax * measurementLimitMin / dmsSensor.OptimumRange;

                    // sensorMax = dmsMax × FreeSensorMax / OptimumRange. With dmsMax 2000,
                    // FreeSensorMax 0.001 and OptimumRange 0.001, this is 2000.
                    double sensorMax = dmsMax * this.FreeSensorMax / dmsSensor.OptimumRange;
                    // Both sensor values are scaled by dmsMax, as in UpdateSensorValues, and are
                    // divided by OptimumRange once more.
                    double sensorMin = dmsMax * this.FreeSensorMin / dmsSensor.OptimumRange;
                    // Sets the device range, physical range and sensor inputs in one call. If the
                    // scaling editor raises ScalingChanged here, isInitializing keeps it from
                    // reaching DMSScalingChanged.
                    free2PointScaling.InitFreeScalingEdits(dmsMin, dmsMax, physMin, physMax, sensorMin, sensorMax);
                }
            }
            finally
            {
                isInitializing = false;
            }
            // Recomputes the labels and the device range once, from all the loaded values. This
            // can call SetDeviceMinMax and recompute FreeSensorMin and FreeSensorMax from the
            // scaling editor.
            UpdateSensorValues();
        }

        /// <summary>
        /// Updates the free scaling offset edits to default values while keeping the device min/max values
        /// untouched and setting the standard offsets caused by dms nonlinearity.
        /// </summary>
        /// <param name="physMin">Phsycial minimum.</param>
        /// <param name="physMax">Phsycial maximum.</param>
        internal void UpdateFreeScalingEdits(double physMin, double physMax)
        {
            // The device range is symmetric at ±EpsilonMax and the sensor inputs run from 0 to
            // EpsilonMax. For example, EpsilonMax 1000 gives a device range of -1000 to 1000 and
            // inputs of 0 to 1000.
            free2PointScaling.InitFreeScalingEdits(-dmsSensor.EpsilonMax, dmsSensor.EpsilonMax, physMin, physMax, 0, dmsSensor.EpsilonMax);
        }

        /// <summary>
        /// Will search inside the current material settings for the current k factor.
        /// </summary>
        /// <returns>The index of the found material setting or -1 if no setting found</returns>
        private int FindMaterial()
        {
            // The result is also -1 when defaultMaterials is null; assigning -1 to SelectedIndex
            // clears the material selection.
            int found = -1;
            if (defaultMaterials != null)
            {
                for (int i = 0; i < defaultMaterials.Count; ++i)
                {
                    // Uses exact double equality, so a typed 2.05 matches a material only if both
                    // parse to the same double. When several materials share a k value, the first
                    // one wins.
                    if (defaultMaterials[i].KValue == dmsSensor.KFactor)
                    {
                        found = i;
                        break;
                    }
                }
            }
            return found;
        }
        #endregion Private methods

        #region Public methods/properties

        #region ISkinAdaption

        /// <summary>
        /// Translates the system control colour through the skin for the background, then passes
        /// the skin to direct children that implement ISkinAdaption. The designer adds only
        /// ralvazaLayout1 to Controls, so the nested editors receive the skin only if that layout
        /// passes it on.
        /// </summary>
        public virtual void AdaptToSkin(Skin currentSkin)
        {
            Color backColor = currentSkin.TranslateColor(SystemColors.Control);
            BackColor = backColor;

            foreach (Control anControl in Controls)
            {
                // GetInterface matches on the simple interface name; the cast that follows needs
                // the ISkinAdaption type this file imports.
                if (anControl.GetType().GetInterface("ISkinAdaption") != null)
                    ((ISkinAdaption)anControl).AdaptToSkin(currentSkin);
            }
        }

        #endregion ISkinAdaption

        #region IToolTipController

        /// <summary>
        /// Same pattern as AdaptToSkin: passes the tooltip controller to direct children, found by
        /// interface name, which here means ralvazaLayout1.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            foreach (Control anControl in Controls)
            {
                if (anControl.GetType().GetInterface("IToolTipController") != null)
                    ((IToolTipController)anControl).InitToolTipController(controller);
            }
        }

        #endregion IToolTipController

        #region IDMSChannel

        /// <summary>
        /// Sensor-side input range of the free scaling. Init copies it from the channel, and
        /// UpdateSensorValues and free2PointScaling_ScalingChanged recompute it as InputMin ×
        /// OptimumRange / DeviceMax.
        /// </summary>
        [Browsable(false)]
        public double FreeSensorMin { get; private set; }

        /// <summary>
        /// Computed as InputMax × OptimumRange / DeviceMax. For example, InputMax 2000,
        /// OptimumRange 0.002 and DeviceMax 2000 give 0.002.
        /// </summary>
        [Browsable(false)]
        public double FreeSensorMax { get; private set; }
        #region IDMSChannel

        /// <summary>
        /// False while no channel is loaded; otherwise the source channel's answer.
        /// </summary>
        [Browsable(false)]
        public bool SupportsDMS
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return false; }
                return ((IDMSChannel)sourceChannel.SourceChannel).SupportsDMS;
            }
        }

        /// <summary>
        /// False while no channel is loaded; otherwise the source channel's answer.
        /// </summary>
        [Browsable(false)]
        public bool SupportsShuntCheck
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return false; }
                return ((IDMSChannel)sourceChannel.SourceChannel).SupportsShuntCheck;
            }
        }

        /// <summary>
        /// Returns an empty array, not null, while no channel is loaded. Init reads the source
        /// channel's array directly instead.
        /// </summary>
        [Browsable(false)]
        public double[] ResistanceValues
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return (new double[] { }); }
                return ((IDMSChannel)sourceChannel.SourceChannel).ResistanceValues;
            }
        }

        #endregion IDMSChannel

        #region ISensorChannelWithSupplyVoltage

        /// <summary>
        /// Returns an empty array while no channel is loaded; otherwise the source channel's supply
        /// values.
        /// </summary>
        [Browsable(false)]
        public double[] SensorSupplyValues
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return (new double[] { }); }
                return ((IDMSChannel)sourceChannel.SourceChannel).SensorSupplyValues;
            }
        }

        /// <summary>
        /// Passes mode and resistance on to the device channel. UpdateSensorSupplyValues calls the
        /// source channel directly rather than this wrapper.
        /// </summary>
        [Browsable(false)]
        public double[] GetSensorSupplyValues(SensorMode mode, double resistance)
        {
            if (sourceChannel == null || sourceChannel.SourceChannel == null) { return (new double[] { }); }
            return ((IDMSChannel)sourceChannel.SourceChannel).GetSensorSupplyValues(mode, resistance);
        }
        #endregion ISensorChannelWithSupplyVoltage

        #region IDMSChannelSettings

        /// <summary>
        /// The getter gives the effective current limit in milliamperes: the lower of the device
        /// channel's MaxCurrent and the sensor limit, or 0.0 while no channel is loaded. The setter
        /// stores only the sensor-side limit.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(1000)]
        public double MaxCurrent
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return 0.0; }
                return Math.Min(((IDMSChannel)sourceChannel.SourceChannel).MaxCurrent, maxCurrentLimitSensor);
            }

            set
            {
                // Zero or a negative value resets the sensor limit to 1000 mA. Setting 0 therefore
                // makes the getter return the device limit whenever that limit is below 1000.
                maxCurrentLimitSensor = value > 0 ? value : MaxCurrentLimitSensorFallback;
            }
        }

        #endregion IDMSChannelSettings

        #region IDMSSensorProperties

        /// <summary>
        /// Returns a new empty list while no channel is loaded. Init reads the source channel's
        /// list directly, not through this property.
        /// </summary>
        [Browsable(false)]
        public List<IDMSMaterial> DefaultDMSMaterials
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return (new List<IDMSMaterial>()); }
                return ((IDMSChannel)sourceChannel.SourceChannel).DefaultDMSMaterials;
            }
        }

        /// <summary>
        /// The getter returns the value the resistor handlers last stored in dmsSensor, not the
        /// editor text.
        /// </summary>
        [Browsable(false)]
        public double Resistance
        {
            get
            {
                return dmsSensor.Resistance;
            }

            set
            {
                // The number is written without a unit. When EditValueChanged fires, EditValue2Ohm
                // turns it into ohms, either from a selected list item or by parsing the text as a
                // resistance.
                bridgeResistor.Text = value.ToString();
                // Marks the programmatic text as edited, so DoValidate runs the Validating
                // handler. That handler sets ErrorText for a value that is not positive or not
                // finite.
                bridgeResistor.IsModified = true;
                // ValidateEvent doesn't set the value
                bridgeResistor.DoValidate();
            }
        }

        /// <summary>
        /// The setter writes only dmsSensor and leaves the supply combo text unchanged, unlike
        /// SetSupply.
        /// </summary>
        [Browsable(false)]
        public double DMSSupply
        {
            get { return dmsSensor.Supply; }
            set
            {
                dmsSensor.Supply = value;
            }
        }

        /// <summary>
        /// The setter writes only dmsSensor; the combo keeps its current text.
        /// </summary>
        [Browsable(false)]
        public bool DMSSupplySymetric
        {
            get { return dmsSensor.SupplySymetric; }
            set
            {
                dmsSensor.SupplySymetric = value;
            }
        }

        /// <summary>
        /// Shows the supply as a RangeWithUnit text, with min and max both equal to supplyValue,
        /// and stores the value and symmetric flag in dmsSensor. supply_EditValueChanged and
        /// supply_Leave call it with the parsed editor value, and Init calls it with the channel's
        /// stored supply.
        /// </summary>
        [Browsable(false)]
        public void SetSupply(
            double supplyValue,
            bool supplySymetric)
        {
            RangeWithUnit rangeWithUnit = new RangeWithUnit(supplyValue, supplyValue, PhysicalDimensionTypes.Voltage, 0, supplySymetric);
            // Setting the text can fire supply_EditValueChanged, which calls SetSupply again with
            // the parsed text. The two dmsSensor assignments below run afterwards, so the caller's
            // exact values end up in the sensor.
            supply.Text = rangeWithUnit.ToString();
            dmsSensor.SupplySymetric = supplySymetric;
            dmsSensor.Supply = supplyValue;
        }

        /// <summary>
        /// The setter writes the text and validates it. KFactor_EditValueChanged then parses the
        /// text in the current culture and stores it in dmsSensor if it differs.
        /// </summary>
        [Browsable(false)]
        public double KFactor
        {
            get { return dmsSensor.KFactor; }
            set
            {
                kFactor.Text = value.ToString();
                kFactor.IsModified = true;
                // ValidateEvent doesn't set the value
                kFactor.DoValidate();
            }
        }

        /// <summary>
        /// The getter reads dmsSensor. The setter goes through desiredMax, and
        /// desiredMax_EditValueChanged carries the value into dmsSensor.
        /// </summary>
        [Browsable(false)]
        public double EpsilonMax
        {
            get
            {
                return dmsSensor.EpsilonMax;
            }
            set
            {
                desiredMax.Value = value;
            }
        }

        /// <summary>
        /// Derived from the selected combo text rather than stored. The internal setter only
        /// selects the matching entry, or -1 when the current list lacks that type; the factors,
        /// picture and enabling are left to SetBridgeType.
        /// </summary>
        [Browsable(false)]
        public BridgeType BridgeType
        {
            get { return GetSelectedBridgeType(bridgeType.SelectedIndex); }
            internal set { bridgeType.SelectedIndex = FindBridgeTypeEntry(value); }
        }

        /// <summary>
        /// The setter goes through the text editor, and BridgeFactor_EditValueChanged parses the
        /// text into dmsSensor. SetBridgeType uses this setter to display the factor it computed.
        /// </summary>
        [Browsable(false)]
        public double BridgeFactor
        {
            get { return dmsSensor.BridgeFactor; }
            set
            {
                bridgeFactor.Text = value.ToString();
                bridgeFactor.IsModified = true;
                // ValidateEvent doesn't set the value
                bridgeFactor.DoValidate();
            }
        }

        /// <summary>
        /// Same path as BridgeFactor: text, validation, then LateralStrainFactor_EditValueChanged
        /// stores the parsed value in dmsSensor.
        /// </summary>
        [Browsable(false)]
        public double LateralStrainFactor
        {
            get { return dmsSensor.LateralStrainFactor; }
            set
            {
                lateralStrainFactor.Text = value.ToString();
                lateralStrainFactor.IsModified = true;
                // ValidateEvent doesn't set the value
                lateralStrainFactor.DoValidate();
            }
        }
        #endregion IDMSSensorProperties

        #region ISensorChannelWithShuntSupport

        /// <summary>
        /// Acquire new Shunt Check values that represent the actual Shunt Check calibration values.
        /// </summary>
        /// <returns>Shunt Check values that contain applied length, duration, approximated Shunt Check resistor.</returns>
        public IShuntCheckMeasurementResult AcquireShuntCheckValues()
        {
            // Requires a loaded channel, because sourceChannel and its SourceChannel are
            // dereferenced directly.
            return ((IDMSChannel)sourceChannel.SourceChannel).AcquireShuntCheckValues();
        }
        #endregion ISensorChannelWithShuntSupport
        #endregion IDMSChannel

        #region IDMSChannelSettings

        /// <summary>
        /// Returns NaN while no channel is loaded; otherwise the device's completion resistance.
        /// </summary>
        [Browsable(false)]
        public double QuaterBridgeCompletionResistance
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return double.NaN; }
                return ((IDMSChannel)sourceChannel.SourceChannel).QuaterBridgeCompletionResistance;
            }
        }

        /// <summary>
        /// Returns NaN while no channel is loaded. The setter does nothing until a channel is
        /// loaded and otherwise writes through to the device channel.
        /// </summary>
        [Browsable(false)]
        public double ShuntcheckResistance
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return double.NaN; }
                return ((IDMSChannel)sourceChannel.SourceChannel).ShuntcheckResistance;
            }

            set
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return; }
                ((IDMSChannel)sourceChannel.SourceChannel).ShuntcheckResistance = value;
            }
        }

        /// <summary>
        /// Returns 0.0 while no channel is loaded. The setter writes through to the device channel
        /// once one is present.
        /// </summary>
        [Browsable(false)]
        public double Tolerance
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return 0.0; }
                return ((IDMSChannel)sourceChannel.SourceChannel).Tolerance;
            }

            set
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return; }
                ((IDMSChannel)sourceChannel.SourceChannel).Tolerance = value;
            }
        }

        /// <summary>
        /// Always throws. Init reads the bridge types from the source channel rather than from this
        /// control.
        /// </summary>
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public BridgeType[] BridgeTypes
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Slope from the measurement limits to the physical outputs: PhysOutMax and PhysOutMin are
        /// converted into outUnit and divided by the measurement range. Outputs 0 to 100 over
        /// limits -0.002 to 0.002 give 100 / 0.004 = 25000. Equal limits divide by zero and give
        /// infinity or NaN.
        /// </summary>
        [Browsable(false)]
        public double ScalingFactor
        {
            get
            {
                // A 1.0 value in outUnit is built only to obtain the unit's dimension type, which
                // the next two lines need to wrap the plain PhysOut numbers.
                ValueWithUnit oneResult = new ValueWithUnit(1.0, outUnit);
                double physMax = new ValueWithUnit(free2PointScaling.PhysOutMax, oneResult.UnitType).ValueAs(outUnit);
                double physMin = new ValueWithUnit(free2PointScaling.PhysOutMin, oneResult.UnitType).ValueAs(outUnit);
                return (physMax - physMin) / (measurementLimit - measurementLimitMin);
            }
        }

        /// <summary>
        /// Offset that maps measurementLimitMin to PhysOutMin: PhysOutMin − limitMin ×
        /// ScalingFactor. Continuing the example above, 0 − (−0.002 × 25000) = 50.
        /// </summary>
        [Browsable(false)]
        public double ScalingOffset
        {
            get
            {
                ValueWithUnit oneResult = new ValueWithUnit(1.0, outUnit);
                double physMin = new ValueWithUnit(free2PointScaling.PhysOutMin, oneResult.UnitType).ValueAs(outUnit);
                return physMin - (measurementLimitMin * ScalingFactor);
            }
        }
        #endregion IDMSChannelSettings

        #region Component Wrapper

        /// <summary>
        /// The wrapper members from here on only forward to the base class. Their attributes hide
        /// them from the property grid and from IntelliSense and exclude them from coverage
        /// measurement.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new IContainer Container
        {
            get
            {
                return base.Container;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override ISite Site
        {
            get
            {
                return base.Site;
            }

            set
            {
                base.Site = value;
            }
        }

        #endregion Component Wrapper

        #region Control Wrapper

        /// <summary>
        /// Same pure pass-through to the base class as the component wrappers above.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new string AccessibleDefaultActionDescription
        {
            get
            {
                return base.AccessibleDefaultActionDescription;
            }

            set
            {
                base.AccessibleDefaultActionDescription = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new string AccessibleDescription
        {
            get
            {
                return base.AccessibleDescription;
            }

            set
            {
                base.AccessibleDescription = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new string AccessibleName
        {
            get
            {
                return base.AccessibleName;
            }

            set
            {
                base.AccessibleName = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new AccessibleRole AccessibleRole
        {
            get
            {
                return base.AccessibleRole;
            }

            set
            {
                base.AccessibleRole = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override bool AllowDrop
        {
            get
            {
                return base.AllowDrop;
            }

            set
            {
                base.AllowDrop = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Point AutoScrollOffset
        {
            get
            {
                return base.AutoScrollOffset;
            }

            set
            {
                base.AutoScrollOffset = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }

            set
            {
                base.BackColor = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }

            set
            {
                base.BackgroundImage = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }

            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override BindingContext BindingContext
        {
            get
            {
                return base.BindingContext;
            }

            set
            {
                base.BindingContext = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool CanFocus
        {
            get
            {
                return base.CanFocus;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool CanSelect
        {
            get
            {
                return base.CanSelect;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool Capture
        {
            get
            {
                return base.Capture;
            }

            set
            {
                base.Capture = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool CausesValidation
        {
            get
            {
                return base.CausesValidation;
            }

            set
            {
                base.CausesValidation = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Rectangle ClientRectangle
        {
            get
            {
                return base.ClientRectangle;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Size ClientSize
        {
            get
            {
                return base.ClientSize;
            }

            set
            {
                base.ClientSize = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new string CompanyName
        {
            get
            {
                return base.CompanyName;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool ContainsFocus
        {
            get
            {
                return base.ContainsFocus;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override ContextMenu ContextMenu
        {
            get
            {
                return base.ContextMenu;
            }

            set
            {
                base.ContextMenu = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return base.ContextMenuStrip;
            }

            set
            {
                base.ContextMenuStrip = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new ControlCollection Controls
        {
            get
            {
                return base.Controls;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool Created
        {
            get
            {
                return base.Created;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Cursor Cursor
        {
            get
            {
                return base.Cursor;
            }

            set
            {
                base.Cursor = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new ControlBindingsCollection DataBindings
        {
            get
            {
                return base.DataBindings;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Rectangle DisplayRectangle
        {
            get
            {
                return base.DisplayRectangle;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool Disposing
        {
            get
            {
                return base.Disposing;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Font Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                base.Font = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }

            set
            {
                base.ForeColor = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new IntPtr Handle
        {
            get
            {
                return base.Handle;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool HasChildren
        {
            get
            {
                return base.HasChildren;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new ImeMode ImeMode
        {
            get
            {
                return base.ImeMode;
            }

            set
            {
                base.ImeMode = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool IsAccessible
        {
            get
            {
                return base.IsAccessible;
            }

            set
            {
                base.IsAccessible = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool IsDisposed
        {
            get
            {
                return base.IsDisposed;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool IsHandleCreated
        {
            get
            {
                return base.IsHandleCreated;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool IsMirrored
        {
            get
            {
                return base.IsMirrored;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            get
            {
                return base.LayoutEngine;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new string Name
        {
            get
            {
                return base.Name;
            }

            set
            {
                base.Name = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }

            set
            {
                base.Padding = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Size PreferredSize
        {
            get
            {
                return base.PreferredSize;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new string ProductName
        {
            get
            {
                return base.ProductName;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new string ProductVersion
        {
            get
            {
                return base.ProductVersion;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool RecreatingHandle
        {
            get
            {
                return base.RecreatingHandle;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Region Region
        {
            get
            {
                return base.Region;
            }

            set
            {
                base.Region = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override RightToLeft RightToLeft
        {
            get
            {
                return base.RightToLeft;
            }

            set
            {
                base.RightToLeft = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new object Tag
        {
            get
            {
                return base.Tag;
            }

            set
            {
                base.Tag = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new Control TopLevelControl
        {
            get
            {
                return base.TopLevelControl;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new bool UseWaitCursor
        {
            get
            {
                return base.UseWaitCursor;
            }

            set
            {
                base.UseWaitCursor = value;
            }
        }

        /// <summary>
        /// Unlike the other wrappers, Visible has no attributes, so it stays browsable in the
        /// designer and shows in IntelliSense.
        /// </summary>
        public new bool Visible
        {
            get
            {
                return base.Visible;
            }

            set
            {
                base.Visible = value;
            }
        }

        #endregion Control Wrapper

        #region UserControl Wrapper

        /// <summary>
        /// Pass-through wrappers for UserControl members, hidden from designers in the same way.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }

            set
            {
                base.AutoSize = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new AutoSizeMode AutoSizeMode
        {
            get
            {
                return base.AutoSizeMode;
            }

            set
            {
                base.AutoSizeMode = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override AutoValidate AutoValidate
        {
            get
            {
                return base.AutoValidate;
            }

            set
            {
                base.AutoValidate = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }

            set
            {
                base.BorderStyle = value;
            }
        }


        #endregion UserControl Wrapper

        #region DevExpress Control Wrapper

        /// <summary>
        /// Read-only pass-throughs for the DevExpress appearance and look-and-feel objects.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new DevExpress.Utils.AppearanceObject Appearance
        {
            get
            {
                return base.Appearance;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel
        {
            get
            {
                return base.LookAndFeel;
            }
        }

        #endregion DevExpress Control Wrapper

        #region IScalingSettings

        /// <summary>
        /// Stored in outUnit, the unit that ScalingFactor and ScalingOffset convert into. Before
        /// OnLoad only outUnit changes; after load the unit is also pushed into free2PointScaling.
        /// </summary>
        [Browsable(false)]
        public string PhysicalUnit
        {
            get
            {
                return outUnit;
            }
            set
            {
                outUnit = value;
                if (isLoaded)
                {
                    free2PointScaling.PhysicalUnit = value;
                }
            }
        }

        #endregion IScalingSettings

        /// <summary>
        /// Computed by dmsSensor from its current parameters. It is the divisor in every strain
        /// conversion here, so a zero value makes those divisions infinite or NaN.
        /// </summary>
        [Browsable(false)]
        public double OptimumRange { get { return dmsSensor.OptimumRange; } }

        /// <summary>
        /// Marks the possible accuracy of the channel, is needed since this value is
        /// used to validate the selected values.
        /// </summary>
        [Browsable(false)]
        public double Accuracy
        {
            // Write-only. dmsSensor.Accuracy turns it into the strain shown in the accuracy label,
            // and accuracy_Validating compares it with one percent of OptimumRange.
            set
            {
                measurementAccuracy = value;
            }
        }

        [Browsable(false)]
        public double MeasurementMax
        {
            // Write-only upper channel limit. It feeds the measurementMax label, the scaling
            // device range and ScalingFactor, but setting it refreshes nothing; UpdateSensorValues
            // must run afterwards.
            set
            {
                measurementLimit = value;
            }
        }

        [Browsable(false)]
        public double MeasurementMin
        {
            // Write-only lower channel limit. It feeds the device minimum and ScalingOffset, and
            // takes effect on the next UpdateSensorValues.
            set
            {
                measurementLimitMin = value;
            }
        }
        #endregion Public methods/properties

        #region Events
        /// <summary>
        /// Each redeclared inherited event below throws on subscribe and on unsubscribe through a
        /// DMSSettings reference. Because they are declared with new, a handler attached through a
        /// base-class reference still reaches the base event.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BackColorChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the BackColorChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the BackColorChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the BackgroundImageChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the BackgroundImageChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BackgroundImageLayoutChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the BackgroundImageLayoutChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the BackgroundImageLayoutChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler BindingContextChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the BindingContextChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the BindingContextChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler CausesValidationChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the CausesValidationChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the CausesValidationChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event UICuesEventHandler ChangeUICues
        {
            add
            {
                throw new Exception("The DMSSettings does not support the ChangeUICues Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the ChangeUICues Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Click
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Click Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Click Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ClientSizeChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the ClientSizeChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the ClientSizeChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the ContextMenuChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the ContextMenuChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ContextMenuStripChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the ContextMenuStripChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the ContextMenuStripChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlAdded
        {
            add
            {
                throw new Exception("The DMSSettings does not support the ControlAdded Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the ControlAdded Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event ControlEventHandler ControlRemoved
        {
            add
            {
                throw new Exception("The DMSSettings does not support the ControlRemoved Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the ControlRemoved Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler CursorChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the CursorChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the CursorChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler DockChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the DockChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the DockChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler DoubleClick
        {
            add
            {
                throw new Exception("The DMSSettings does not support the DoubleClick Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the DoubleClick Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event DragEventHandler DragDrop
        {
            add
            {
                throw new Exception("The DMSSettings does not support the DragDrop Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the DragDrop Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event DragEventHandler DragEnter
        {
            add
            {
                throw new Exception("The DMSSettings does not support the DragEnter Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the DragEnter Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler DragLeave
        {
            add
            {
                throw new Exception("The DMSSettings does not support the DragLeave Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the DragLeave Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event DragEventHandler DragOver
        {
            add
            {
                throw new Exception("The DMSSettings does not support the DragOver Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the DragOver Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler EnabledChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the EnabledChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the EnabledChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Enter
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Enter Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Enter Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler FontChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the FontChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the FontChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ForeColorChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the ForeColorChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the ForeColorChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event GiveFeedbackEventHandler GiveFeedback
        {
            add
            {
                throw new Exception("The DMSSettings does not support the GiveFeedback Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the GiveFeedback Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler GotFocus
        {
            add
            {
                throw new Exception("The DMSSettings does not support the GotFocus Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the GotFocus Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler HandleCreated
        {
            add
            {
                throw new Exception("The DMSSettings does not support the HandleCreated Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the HandleCreated Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler HandleDestroyed
        {
            add
            {
                throw new Exception("The DMSSettings does not support the HandleDestroyed Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the HandleDestroyed Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event HelpEventHandler HelpRequested
        {
            add
            {
                throw new Exception("The DMSSettings does not support the HelpRequested Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the HelpRequested Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ImeModeChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the ImeModeChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the ImeModeChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event InvalidateEventHandler Invalidated
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Invalidated Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Invalidated Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyDown
        {
            add
            {
                throw new Exception("The DMSSettings does not support the KeyDown Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the KeyDown Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event KeyPressEventHandler KeyPress
        {
            add
            {
                throw new Exception("The DMSSettings does not support the KeyPress Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the KeyPress Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event KeyEventHandler KeyUp
        {
            add
            {
                throw new Exception("The DMSSettings does not support the KeyUp Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the KeyUp Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event LayoutEventHandler Layout
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Layout Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Layout Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Leave
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Leave Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Leave Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler LocationChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the LocationChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the LocationChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler LostFocus
        {
            add
            {
                throw new Exception("The DMSSettings does not support the LostFocus Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the LostFocus Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MarginChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the MarginChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the MarginChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseCaptureChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the MouseCaptureChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the MouseCaptureChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseClick
        {
            add
            {
                throw new Exception("The DMSSettings does not support the MouseClick Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the MouseClick Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDoubleClick
        {
            add
            {
                throw new Exception("The DMSSettings does not support the MouseDoubleClick Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the MouseDoubleClick Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseDown
        {
            add
            {
                throw new Exception("The DMSSettings does not support the MouseDown Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the MouseDown Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseEnter
        {
            add
            {
                throw new Exception("The DMSSettings does not support the MouseEnter Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the MouseEnter Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseHover
        {
            add
            {
                throw new Exception("The DMSSettings does not support the MouseHover Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the MouseHover Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler MouseLeave
        {
            add
            {
                throw new Exception("The DMSSettings does not support the MouseLeave Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the MouseLeave Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseMove
        {
            add
            {
                throw new Exception("The DMSSettings does not support the MouseMove Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the MouseMove Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseUp
        {
            add
            {
                throw new Exception("The DMSSettings does not support the MouseUp Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the MouseUp Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event MouseEventHandler MouseWheel
        {
            add
            {
                throw new Exception("The DMSSettings does not support the MouseWheel Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the MouseWheel Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Move
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Move Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Move Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler PaddingChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the PaddingChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the PaddingChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event PaintEventHandler Paint
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Paint Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Paint Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler ParentChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the ParentChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the ParentChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event PreviewKeyDownEventHandler PreviewKeyDown
        {
            add
            {
                throw new Exception("The DMSSettings does not support the PreviewKeyDown Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the PreviewKeyDown Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp
        {
            add
            {
                throw new Exception("The DMSSettings does not support the QueryAccessibilityHelp Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the QueryAccessibilityHelp Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event QueryContinueDragEventHandler QueryContinueDrag
        {
            add
            {
                throw new Exception("The DMSSettings does not support the QueryContinueDrag Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the QueryContinueDrag Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler RegionChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the RegionChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the RegionChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Resize
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Resize Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Resize Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler RightToLeftChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the RightToLeftChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the RightToLeftChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler StyleChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the StyleChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the StyleChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler SystemColorsChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the SystemColorsChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the SystemColorsChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler TabIndexChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the TabIndexChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the TabIndexChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler TabStopChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the TabStopChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the TabStopChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler TextChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the TextChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the TextChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Validated
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Validated Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Validated Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event CancelEventHandler Validating
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Validating Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Validating Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler VisibleChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the VisibleChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the VisibleChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event ScrollEventHandler Scroll
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Scroll Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Scroll Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler AutoSizeChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the AutoSizeChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the AutoSizeChanged Event.");
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler AutoValidateChanged
        {
            add
            {
                throw new Exception("The DMSSettings does not support the AutoValidateChanged Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the AutoValidateChanged Event.");
            }
        }

        /// <summary>
        /// Subscribing to Load through this type throws; the load moment is handled in OnLoad,
        /// which sets isLoaded.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [ExcludeFromCodeCoverage]
        public new event EventHandler Load
        {
            add
            {
                throw new Exception("The DMSSettings does not support the Load Event.");
            }
            remove
            {
                throw new Exception("The DMSSettings does not support the Load Event.");
            }
        }

        /// <summary>
        /// Occurs, when a setting that does not influence the scaling (except K-Factor) is changed
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public event EventHandler DMSPropertiesChanged;

        /// <summary>
        /// Occurs, when a scaling setting is changed
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public event EventHandler DMSScalingChanged;

        /// <summary>
        /// Occurs, if a custom resistor is entered.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public event EventHandler DMSResistanceChanged;
        #endregion Events

        /// <summary>
        /// Recomputes every derived display from dmsSensor and the channel limits: maximum sensor
        /// current, optimum range, the half-supply label for a non-symmetric supply, accuracy, and
        /// the strain at the measurement limits. Only when those strain limits differ from the
        /// scaling editor's device range does it move that range and recompute FreeSensorMin and
        /// FreeSensorMax. It does nothing while isInitializing is set.
        /// </summary>
        public void UpdateSensorValues()
        {
            if (isInitializing)
            {
                return;
            }

            // Read once because it is the divisor for both strain limits below and is shown in the
            // optimum range label.
            double range = dmsSensor.OptimumRange;
            sensorCurrentMax.Value = dmsSensor.MaxCurrent;
            // The optimum range label is updated only when voltage units are registered.
            if (UnitConverter.Units(PhysicalDimensionTypes.Voltage) != null)
            {
                optimumRangeValue.Value = range;
            }

            string outStrMax = null;
            // Only a non-symmetric supply fills the label, with half the supply shown as a ± value
            // to three significant digits; a 5 V supply gives ±2.5.
            if (this.DMSSupplySymetric == false)
            {
                ValueWithUnit text = new ValueWithUnit(this.DMSSupply / 2, "V");
                text.DisplayFormat = "±{0:G3}";
                outStrMax = text.FormatValue();
            }
            // A symmetric supply leaves the label showing a single space.
            symetricSupply.Text = outStrMax ?? " ";

            accuracy.Value = dmsSensor.Accuracy(measurementAccuracy);

            // The strain at the channel limits scales linearly. EpsilonMax 1000, range 0.002 and
            // limits of ±0.004 give max 2000 and min -2000.
            double max = dmsSensor.EpsilonMax * measurementLimit / range;
            double min = dmsSensor.EpsilonMax * measurementLimitMin / range;

            measurementMax.Value = max;
            // The exact comparison leaves the scaling editor, and the free sensor range derived
            // from it, alone when the device range is unchanged.
            if ((free2PointScaling.DeviceMin != min) ||
                (free2PointScaling.DeviceMax != max))
            {
                free2PointScaling.SetDeviceMinMax(min, max);
                // Maps the scaling inputs back through DeviceMax and OptimumRange. InputMin -1000
                // with range 0.002 and DeviceMax 2000 gives -0.001.
                this.FreeSensorMin = (free2PointScaling.InputMin * range / free2PointScaling.DeviceMax);
                this.FreeSensorMax = (free2PointScaling.InputMax * range / free2PointScaling.DeviceMax);
            }
        }

        /// <summary>
        /// The only place that raises DMSPropertiesChanged, and it is skipped during
        /// initialization. The editor handlers call it after writing dmsSensor.
        /// </summary>
        private void UpdateChangedSettings()
        {
            if (DMSPropertiesChanged != null && isInitializing == false)
            {
                DMSPropertiesChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Rebuilds the supply choices for a sensor mode at the current resistance. A negative
        /// device value becomes a positive entry with the symmetric flag set, so -2.5 gives a
        /// symmetric 2.5 V entry and 2.5 a non-symmetric one. The current supply text is left
        /// unchanged.
        /// </summary>
        internal void UpdateSensorSupplyValues(SensorMode mode)
        {
            IDMSChannel sensor = (IDMSChannel)sourceChannel.SourceChannel;

            double[] supplyValues = sensor.GetSensorSupplyValues(mode, Resistance);

            // reset list before setting new values
            supply.Items.Clear();
            // The buttons are cleared and the drop-down re-added only when entries exist, so a
            // null or empty list leaves a plain text editor with no drop-down.
            supply.Properties.Buttons.Clear();
            if (supplyValues != null)
            {
                for (int i = 0; i < supplyValues.Length; i++)
                {
                    double value = supplyValues[i] < 0 ? -supplyValues[i] : supplyValues[i];
                    bool symetric = supplyValues[i] < 0;
                    supply.Items.Add(new RangeWithUnit(value, value, PhysicalDimensionTypes.Voltage, 0, symetric));
                }
                if (supplyValues.Length > 0)
                {
                    supply.Properties.Buttons.Add(new EditorButton(ButtonPredefines.Down));
                }
            }
        }

        #region Edit fields

        #region Resistor

        /// <summary>
        /// Returns a selected list item unchanged; otherwise it parses the typed text as a
        /// resistance. Every caller wraps the call in try/catch in case the parse throws.
        /// </summary>
        private ValueWithUnit EditValue2Ohm()
        {
            if (bridgeResistor.SelectedIndex >= 0)
            {
                object item = bridgeResistor.SelectedItem;
                if (item != null)
                {
                    return (ValueWithUnit)item;
                }
            }
            return new ValueWithUnit(bridgeResistor.Text, PhysicalDimensionTypes.Resistance);
        }

        /// <summary>
        /// Stores only positive, finite resistances; anything else, including parse exceptions, is
        /// ignored here and reported by bridgeResistor_Validating. DMSResistanceChanged fires even
        /// during initialization, unlike DMSPropertiesChanged.
        /// </summary>
        private void bridgeResistor_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                ValueWithUnit resistor = EditValue2Ohm();
                double resistance = resistor.Value;
                if ((resistance <= 0.0) || double.IsNaN(resistance) || double.IsInfinity(resistance))
                {
                    return;
                }
                dmsSensor.Resistance = resistance;
                UpdateChangedSettings();
                if (DMSResistanceChanged != null)
                {
                    DMSResistanceChanged(this, new EventArgs());
                }
            }
            catch { }
        }

        /// <summary>
        /// Checks the same conditions as the change handler but sets an error text and cancels the
        /// focus change. -5 gives the resistor message; NaN gives the numeric message because NaN
        /// &lt;= 0.0 is false; an ApplicationException shows its own message; any other exception
        /// gives the numeric message.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void bridgeResistor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                ValueWithUnit resistor = EditValue2Ohm();
                double resistance = resistor.Value;
                if ((resistance <= 0.0) || double.IsNaN(resistance) || double.IsInfinity(resistance))
                {
                    bridgeResistor.ErrorText = resistance <= 0.0 ? Resources.ERROR_TEXT_INVALID_BRIDGE_RESISTOR_VALUE : Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                    e.Cancel = true;
                }
            }
            catch (ApplicationException a)
            {
                bridgeResistor.ErrorText = a.Message;
                e.Cancel = true;
            }
            catch
            {
                bridgeResistor.ErrorText = Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// On leaving the editor, stores the typed value, rewrites the text in ValueWithUnit format
        /// and selects the list item with the same value and unit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void bridgeResistor_Leave(object sender, EventArgs e)
        {
            try
            {
                ValueWithUnit resistance = EditValue2Ohm();
                double ohm = resistance.Value;
                if ((ohm <= 0.0) || double.IsNaN(ohm) || double.IsInfinity(ohm))
                {
                    return;
                }
                dmsSensor.Resistance = ohm;
                bridgeResistor.Text = resistance.ToString();

                // set the item again to update the selected index
                // -> needed for output of item after editing with up/down-arrow keys
                for (int i = 0; i < bridgeResistor.Items.Count; i++)
                {
                    ValueWithUnit item = (ValueWithUnit)bridgeResistor.Items[i];
                    // Both value and unit must match, so 350 in ohms selects the 350 ohm preset.
                    if ((ohm == item.Value) && (resistance.Unit == item.Unit))
                    {
                        bridgeResistor.SelectedItem = item;
                        break;
                    }
                }
            }
            catch { }
        }
        #endregion Resistor

        #region Supply Editfield

        /// <summary>
        /// Returns a selected item unchanged. Typed text with a leading "+-" or "+/-" has it
        /// replaced by "±" before parsing, so "+-2.5 V" becomes "±2.5 V". The replacement writes
        /// back to supply.Text and can therefore raise supply_EditValueChanged again.
        /// </summary>
        private RangeWithUnit EditValue2Volt()
        {
            if (supply.SelectedIndex >= 0)
            {
                object item = supply.SelectedItem;
                if (item != null)
                {
                    return (RangeWithUnit)item;
                }
            }

            if (supply.Text.TrimStart().StartsWith("+-")) { supply.Text = supply.Text.Replace("+-", "±"); }
            else if (supply.Text.TrimStart().StartsWith("+/-")) { supply.Text = supply.Text.Replace("+/-", "±"); }
            return new RangeWithUnit(supply.Text, PhysicalDimensionTypes.Voltage);
        }

        /// <summary>
        /// Stores the parsed range's maximum and symmetric flag through SetSupply. Unparsable text
        /// is ignored here and reported by supply_Validating.
        /// </summary>
        private void supply_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                RangeWithUnit supply = EditValue2Volt();
                SetSupply(supply.MaxValue.Value, supply.IsSymetric);
                UpdateChangedSettings();
            }
            catch { }
        }

        /// <summary>
        /// Only the upper value of the range is checked: a non-positive value gets the supply
        /// message, NaN or infinity the numeric message, and an ApplicationException its own text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void supply_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                double supplyValue = EditValue2Volt().MaxValue.Value;
                if ((supplyValue <= 0.0) || double.IsNaN(supplyValue) || double.IsInfinity(supplyValue))
                {
                    supply.ErrorText = supplyValue <= 0.0 ? Resources.ERROR_TEXT_INVALID_SUPPLY : Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                    e.Cancel = true;
                }
            }
            catch (ApplicationException a)
            {
                supply.ErrorText = a.Message;
                e.Cancel = true;
            }
            catch
            {
                supply.ErrorText = Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// After storing the typed supply, selects the preset whose value, symmetric flag and unit
        /// all equal the parsed ones; without such a preset the selection is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void supply_Leave(object sender, EventArgs e)
        {
            try
            {
                RangeWithUnit supply = EditValue2Volt();
                SetSupply(supply.MaxValue.Value, supply.IsSymetric);
                for (int i = 0; i < this.supply.Items.Count; i++)
                {
                    RangeWithUnit item = (RangeWithUnit)this.supply.Items[i];
                    if ((supply.MaxValue.Value == item.MaxValue.Value) &&
                        (supply.IsSymetric == item.IsSymetric) &&
                        (supply.MaxValue.Unit == item.MaxValue.Unit))
                    {
                        this.supply.SelectedItem = item;
                        break;
                    }
                }
            }
            catch { }
        }

        #endregion Supply Editfield

        #region K Factor Editfield

        /// <summary>
        /// Ignores text that does not parse yet. Only an actual change updates dmsSensor, reselects
        /// the material (-1 when none has this k value) and raises DMSPropertiesChanged; the
        /// material handler then sees the same k value and returns without writing back.
        /// </summary>
        private void KFactor_EditValueChanged(object sender, EventArgs e)
        {
            double kFactor;
            if (!double.TryParse(this.kFactor.Text, out kFactor))
            {
                return;
            }
            if (kFactor != dmsSensor.KFactor)
            {
                dmsSensor.KFactor = kFactor;
                sensorMaterial.SelectedIndex = FindMaterial();
                UpdateChangedSettings();
            }
        }

        /// <summary>
        /// Text that TryParse cannot read gets the numeric message, and zero or a negative value
        /// gets the k factor message. Both this handler and the change handler parse in the current
        /// culture.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void KFactor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double kFactor;
            if (!double.TryParse(this.kFactor.Text, out kFactor))
            {
                this.kFactor.ErrorText = Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                e.Cancel = true;
                return;
            }
            if (kFactor <= 0.0)
            {
                this.kFactor.ErrorText = Resources.ERROR_TEXT_INVALID_K_FACTOR;
                e.Cancel = true;
            }
        }

        #endregion K Factor Editfield

        #region DMS desired max Editfield

        /// <summary>
        /// Copies the strain maximum into dmsSensor only when it differs from the stored value, so
        /// rewriting the same value raises no property event.
        /// </summary>
        private void desiredMax_EditValueChanged(object sender, EventArgs e)
        {
            if (dmsSensor.EpsilonMax != desiredMax.Value)
            {
                dmsSensor.EpsilonMax = desiredMax.Value;
                UpdateChangedSettings();
            }
        }

        /// <summary>
        /// Accepts values above 0 up to 100000. The third check runs only when the first two passed
        /// and rejects a strain whose optimum range would exceed the supply voltage, as with an
        /// OptimumRange of 3 against a 2.5 V supply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void desiredMax_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double desiredRange = desiredMax.Value;
            if (desiredRange <= 0.000)
            {
                desiredMax.ErrorText = Resources.ERROR_TEXT_INVALID_DMS_DESIRED_RANGE;
                e.Cancel = true;
            }
            if (desiredRange > 100000.0)
            {
                desiredMax.ErrorText = Resources.ERROR_TEXT_INVALID_DMS_STRAIN;
                e.Cancel = true;
            }
            if (!e.Cancel && dmsSensor.OptimumRange > dmsSensor.Supply)
            {
                desiredMax.ErrorText = Resources.ERROR_TEXT_DESIRED_DMS_STRAIN_REQUIRES_HIGHER_SUPPLY;
                e.Cancel = true;
            }
        }

        #endregion DMS desired max Editfield

        #region Bridge Type

        /// <summary>
        /// Linear search by display name. Returns -1 when the current list lacks the type, which
        /// can happen after Init restricted the list to the sensor's bridge types.
        /// </summary>
        private int FindBridgeTypeEntry(BridgeType type)
        {
            string modeName = type.GetBridgeTypeName();
            int i = 0;
            foreach (string name in bridgeType.Items)
            {
                if (modeName.Equals(name))
                {
                    return i;
                }
                ++i;
            }
            return -1;
        }

        /// <summary>
        /// Maps the selected display name back to the enum. A negative index or an unrecognized
        /// name gives Unknown.
        /// </summary>
        private BridgeType GetSelectedBridgeType(int selectedEntry)
        {
            if (selectedEntry < 0)
            {
                return BridgeType.Unknown;      // catches initial state
            }

            string bridgeType = this.bridgeType.Items[selectedEntry].ToString();
            if (bridgeType.Equals(BridgeType.QuarterBridge.GetBridgeTypeName()))
                return BridgeType.QuarterBridge;
            else if (bridgeType.Equals(BridgeType.HalfBridge.GetBridgeTypeName()))
                return BridgeType.HalfBridge;
            else if (bridgeType.Equals(BridgeType.HalfBridge1x1.GetBridgeTypeName()))
                return BridgeType.HalfBridge1x1;
            else if (bridgeType.Equals(BridgeType.FullBridge.GetBridgeTypeName()))
                return BridgeType.FullBridge;
            else if (bridgeType.Equals(BridgeType.FullBridge2x2l.GetBridgeTypeName()))
                return BridgeType.FullBridge2x2l;
            else if (bridgeType.Equals(BridgeType.FullBridge2x2nl.GetBridgeTypeName()))
                return BridgeType.FullBridge2x2nl;
            else
                return BridgeType.Unknown;
        }

        /// <summary>
        /// This method shouldn't call "EditValueChanged"!
        /// </summary>
        /// <param name="type">The new bridge type</param>
        public void SetBridgeType(BridgeType type)
        {
            // Saves the previous flag, so calls made from Init leave isInitializing true
            // afterwards and calls from the index handler restore false. The saved value also
            // decides below whether the 0.3 default applies.
            bool oldIsInitializing = isInitializing;
            try
            {
                isInitializing = true;

                // Selecting the entry can raise BridgeType_SelectedIndexChanged, which calls
                // SetBridgeType again. Because isInitializing is now true, that nested call raises
                // no property event and skips the 0.3 default.
                BridgeType = type;

                switch (type)
                {
                    case BridgeType.QuarterBridge:
                    case BridgeType.HalfBridge:
                    case BridgeType.FullBridge:
                        // Fixed bridge factors: quarter 1, half 2, full 4. These types use no
                        // lateral strain, so both factor editors are disabled and only display the
                        // values.
                        dmsSensor.BridgeFactor = ((type == BridgeType.QuarterBridge) ? 1 : ((type == BridgeType.HalfBridge) ? 2 : 4));
                        dmsSensor.LateralStrainFactor = 0;
                        lateralStrainFactor.Enabled = false;
                        lateralStrainFactor.TabStop = false;
                        // The properties go through the text editors, whose change handlers store
                        // the same values back into dmsSensor.
                        LateralStrainFactor = 0;
                        bridgeFactor.Enabled = false;
                        bridgeFactor.TabStop = false;
                        BridgeFactor = dmsSensor.BridgeFactor;
                        break;
                    case BridgeType.HalfBridge1x1:
                    case BridgeType.FullBridge2x2l:
                    case BridgeType.FullBridge2x2nl:
                        // Half bridge 1x1 uses factor 1 and the two 2x2 full bridges use factor 2;
                        // the lateral strain factor becomes editable for all three.
                        dmsSensor.BridgeFactor = ((type == BridgeType.HalfBridge1x1) ? 1 : 2);
                        // A zero lateral factor gets the 0.3 default only when the flag was clear
                        // on entry, as with a user selection. During Init, the factor stored
                        // before SetBridgeType is kept.
                        if (dmsSensor.LateralStrainFactor == 0 && !oldIsInitializing)
                            dmsSensor.LateralStrainFactor = 0.3;
                        lateralStrainFactor.Enabled = true;
                        lateralStrainFactor.TabStop = true;
                        LateralStrainFactor = dmsSensor.LateralStrainFactor;
                        bridgeFactor.Enabled = false;
                        bridgeFactor.TabStop = false;
                        BridgeFactor = dmsSensor.BridgeFactor;
                        break;
                    case BridgeType.Unknown:
                        dmsSensor.LateralStrainFactor = 0;
                        lateralStrainFactor.Enabled = false;
                        lateralStrainFactor.TabStop = false;
                        LateralStrainFactor = 0;
                        // Unknown keeps the stored bridge factor and makes it editable;
                        // BridgeFactor_Validating limits entries to 1 through 4.
                        bridgeFactor.Enabled = true;
                        bridgeFactor.TabStop = true;
                        BridgeFactor = dmsSensor.BridgeFactor;
                        break;
                } // switch(cBType)
                // A type outside these seven cases keeps the previous picture.
                switch (type)
                {
                    case BridgeType.QuarterBridge:
                        ralvazaPictureEdit1.Image = Resources.Wheatstone_1;
                        break;
                    case BridgeType.HalfBridge:
                        ralvazaPictureEdit1.Image = Resources.Wheatstone_2;
                        break;
                    case BridgeType.HalfBridge1x1:
                        ralvazaPictureEdit1.Image = Resources.Wheatstone_1_1;
                        break;
                    case BridgeType.FullBridge:
                        ralvazaPictureEdit1.Image = Resources.Wheatstone_4;
                        break;
                    case BridgeType.FullBridge2x2l:
                        ralvazaPictureEdit1.Image = Resources.Wheatstone_2_2_l;
                        break;
                    case BridgeType.FullBridge2x2nl:
                        ralvazaPictureEdit1.Image = Resources.Wheatstone_2_2_nl;
                        break;
                    case BridgeType.Unknown:
                        ralvazaPictureEdit1.Image = Resources.Wheatstone;
                        break;
                } // switch(cBType)
            }
            finally
            {
                isInitializing = oldIsInitializing;
            }
        }

        /// <summary>
        /// Applies the user's choice with its defaults, then reports the change; SetBridgeType
        /// itself raises no property event.
        /// </summary>
        private void BridgeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetBridgeType(GetSelectedBridgeType(this.bridgeType.SelectedIndex));
            UpdateChangedSettings();
        }

        #endregion Bridge Type

        #region Bridge Factor Editfield

        /// <summary>
        /// Stores any parsable value at once, even outside 1 through 4; the range is enforced only
        /// by BridgeFactor_Validating.
        /// </summary>
        private void BridgeFactor_EditValueChanged(object sender, EventArgs e)
        {
            double bridgeFactor;
            if (double.TryParse(this.bridgeFactor.Text, out bridgeFactor))
            {
                dmsSensor.BridgeFactor = bridgeFactor;
                UpdateChangedSettings();
            }
        }

        /// <summary>
        /// Unparsable text becomes NaN so a single condition covers it. NaN or infinity gets the
        /// numeric message; values such as 0.5 or 5 get the bridge factor message.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void BridgeFactor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double bridgeFactor;
            if (!double.TryParse(this.bridgeFactor.Text, out bridgeFactor))
                bridgeFactor = double.NaN;
            if ((bridgeFactor < 1.0) || (bridgeFactor > 4.0) ||
                double.IsNaN(bridgeFactor) || double.IsInfinity(bridgeFactor))
            {
                this.bridgeFactor.ErrorText = double.IsNaN(bridgeFactor) || double.IsInfinity(bridgeFactor) ? Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED : Resources.ERROR_TEXT_INVALID_BRIDGE_FACTOR;
                e.Cancel = true;
            }
        }

        #endregion Bridge Factor Editfield

        #region Lateral Strain Factor Editfield

        /// <summary>
        /// Stores any parsable value at once; the range check against maxPoissonRation happens only
        /// in the Validating handler.
        /// </summary>
        private void LateralStrainFactor_EditValueChanged(object sender, EventArgs e)
        {
            double lateralStrainFactor;
            if (double.TryParse(this.lateralStrainFactor.Text, out lateralStrainFactor))
            {
                dmsSensor.LateralStrainFactor = lateralStrainFactor;
                UpdateChangedSettings();
            }
        }

        /// <summary>
        /// Accepts 0 up to maxPoissonRation inclusive. Positive infinity fails the upper bound and
        /// so gets the range message; NaN fails neither comparison and gets the numeric message.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void LateralStrainFactor_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            double lateralStrainFactor;
            if (!double.TryParse(this.lateralStrainFactor.Text, out lateralStrainFactor))
                lateralStrainFactor = double.NaN;
            if ((lateralStrainFactor < 0.0) || (lateralStrainFactor > maxPoissonRation) ||
                double.IsNaN(lateralStrainFactor) || double.IsInfinity(lateralStrainFactor))
            {
                if ((lateralStrainFactor < 0.0) || (lateralStrainFactor > maxPoissonRation))
                    this.lateralStrainFactor.ErrorText = string.Format(Resources.ERROR_TEXT_INVALID_LATERAL_STRAIN_FACTOR, maxPoissonRation);
                else
                    this.lateralStrainFactor.ErrorText = Resources.ERROR_TEXT_NUMERIC_VALUE_EXPECTED;
                e.Cancel = true;
            }
        }

        #endregion Lateral Strain Factor Editfield

        #region Sensor max

        /// <summary>
        /// The label shows amperes, and multiplying by 1000 gives milliamperes to compare with the
        /// smaller of the device and sensor limits. 0.06 A becomes 60 mA and fails against a 50 mA
        /// device limit.
        /// </summary>
        private void sensorCurrentMax_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sensorCurrentMax.Value * MaxCurrentLimitSensorFallback > Math.Min(maxCurrentLimit, maxCurrentLimitSensor))
            {
                sensorCurrentMax.ErrorText = Resources.ERROR_TEXT_SENSOR_CURRENT_EXCEEDS_LIMIT;
                e.Cancel = true;
            }
        }
        #endregion Sensor max
        #endregion Edit fields

        #region Material

        /// <summary>
        /// Copies the selected material's k value into dmsSensor and the k factor text. A
        /// non-negative index occurs only after Init has filled the list, and the first test
        /// short-circuits before defaultMaterials is read. An unchanged value returns early, which
        /// ends the round trip with KFactor_EditValueChanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void sensorMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sensorMaterial.SelectedIndex >= 0) && (sensorMaterial.SelectedIndex < defaultMaterials.Count))
            {
                double kValue = defaultMaterials[sensorMaterial.SelectedIndex].KValue;
                if (kValue == dmsSensor.KFactor)
                {
                    return;     // don't act on no change
                }
                dmsSensor.KFactor = kValue;
                // Writing the text triggers KFactor_EditValueChanged, which now finds the same
                // value in dmsSensor and does nothing.
                kFactor.Text = dmsSensor.KFactor.ToString();
                // To ensure that there is a valid K-Factor selected even when the
                // combobox changes its value several times.
                // Saving the settings directly (ex. when closing the dialog via button)
                // will lead to index out of range, if the k-factor wasn't validated.
                if (dmsSensor.KFactor <= 0.0)
                {
                    kFactor.IsModified = true;
                    kFactor.DoValidate();
                }
                else
                {
                    UpdateChangedSettings();
                }
            }
        }

        #endregion Material

        #region Measurement Range

        /// <summary>
        /// Makes two checks. The limit may fall below OptimumRange by a relative 1e-7 at most:
        /// 0.0019999999 against 0.002 differs by 5e-8 and passes, while 0.00199 fails. The strain
        /// EpsilonMax × 1e-6 × limit / OptimumRange must not exceed 0.1; EpsilonMax 60000 with a
        /// limit twice the range gives 0.12 and fails.
        /// </summary>
        private void measurementMax_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // NOTE: this is an upper range check (min case) only, any correct calculation of optimum range
            // by the hd will be wrong, and is reported as device error in that case.
            //
            // Validator currently only designed for known cases below 0.000001% error.
            // think about a better approach if needed.
            if (measurementLimit < dmsSensor.OptimumRange)
            {
                // Relative difference, so the tolerance does not depend on the size of the range.
                double diff = Math.Abs(measurementLimit - dmsSensor.OptimumRange) / Math.Abs(dmsSensor.OptimumRange);
                if (diff > 1e-7)
                {
                    measurementMax.ErrorText = Resources.ERROR_TEXT_REQUESTED_MEASUREMENT_RANGE_NOT_SUPPORTED;
                    e.Cancel = true;
                    return;
                }
            }
            double desiredStrain = dmsSensor.EpsilonMax * 1e-6 * measurementLimit / dmsSensor.OptimumRange;
            if (desiredStrain > 0.1)
            {
                measurementMax.ErrorText = Resources.ERROR_TEXT_INVALID_DMS_STRAIN;
                e.Cancel = true;
            }
        }
        #endregion Measurement Range

        #region Accuracy

        /// <summary>
        /// Fails when the channel accuracy exceeds one percent of the optimum range. Against a
        /// range of 0.002 the limit is 0.00002, so an accuracy of 0.00003 fails.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void accuracy_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (measurementAccuracy > (dmsSensor.OptimumRange / 100))
            {
                accuracy.ErrorText = Resources.ERROR_TEXT_ACCURACY_INSUFFICIENT;
                e.Cancel = true;
            }
        }

        #endregion Accuracy

        #region Scaling

        /// <summary>
        /// Recomputes FreeSensorMin and FreeSensorMax from the edited inputs before notifying, so
        /// subscribers read the new values. With no subscriber, or during initialization, the free
        /// sensor range is not updated here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void free2PointScaling_ScalingChanged(object sender, EventArgs e)
        {
            if (DMSScalingChanged != null && isInitializing == false)
            {
                this.FreeSensorMin = (free2PointScaling.InputMin * OptimumRange / free2PointScaling.DeviceMax);
                this.FreeSensorMax = (free2PointScaling.InputMax * OptimumRange / free2PointScaling.DeviceMax);
                DMSScalingChanged(this, new EventArgs());
            }
        }

        #endregion Scaling

        #region IGeneralChannelSettings

        /// <summary>
        /// Returns an empty string while no channel is loaded.
        /// </summary>
        [Browsable(false)]
        public string DeviceMode
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return string.Empty; }
                return sourceChannel.SourceChannel.DeviceMode;
            }
        }

        /// <summary>
        /// Returns NaN while no channel is loaded.
        /// </summary>
        [Browsable(false)]
        public double SensorRangeMaxValue
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return double.NaN; }
                return sourceChannel.SourceChannel.SensorRangeMaxValue;
            }
        }

        /// <summary>
        /// Returns NaN while no channel is loaded.
        /// </summary>
        [Browsable(false)]
        public double SensorRangeMinValue
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return double.NaN; }
                return sourceChannel.SourceChannel.SensorRangeMinValue;
            }
        }

        /// <summary>
        /// Returns an empty string while no channel is loaded.
        /// </summary>
        [Browsable(false)]
        public string SensorRangeUnit
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return string.Empty; }
                return sourceChannel.SourceChannel.SensorRangeUnit;
            }
        }

        /// <summary>
        /// Returns PhysicalDimensionTypes.NONE while no channel is loaded.
        /// </summary>
        [Browsable(false)]
        public PhysicalDimensionTypes SensorRangeUnitType
        {
            get
            {
                if (sourceChannel == null || sourceChannel.SourceChannel == null) { return PhysicalDimensionTypes.NONE; }
                return sourceChannel.SourceChannel.SensorRangeUnitType;
            }
        }

        #endregion IGeneralChannelSettings
    }
}
