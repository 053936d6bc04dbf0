/*
 * Edits how one or more acquisition channels turn their electrical range into physical values:
 * linear, multipoint or polynomial scaling, strain-gauge, passive, active or TEDS sensors, or text
 * tables. Each source channel is wrapped in a ScalingChannelSettings entry, and OnShown loads the
 * chosen one into the range control and panels through InitializeChannel. The mode combo picks the
 * visible panel, and panel events feed factor and offset into the scaling tab.
 * UpdateChannelSettings writes the panels back and validates them on OK, on a channel switch and
 * on cancel. Database sensors can be applied, are re-checked after edits, and can be stored. The
 * channelChanging and whileSelectionDatabaseSensor flags suppress write-back during loads that
 * take several steps.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Dialogs
{
    /// <summary>
    /// Edits land in the ScalingChannelSettings wrappers held in channelSettings, and
    /// ChannelSettings exposes that list. A caller reads it after the dialog returns OK. The dialog
    /// has one selected channel at a time, and every handler reads and writes
    /// channelSettings[selectedChannel].
    /// </summary>
    public class ScalingCalculator : IPEForm, IScalingCalculator
    {
        /// <summary>
        /// Numbers the scaling tabs. EnableSelectedMode passes the first three members to the
        /// scaling tab, so one tab shows the two-point, free two-point or factor/offset view for
        /// the three simple modes.
        /// </summary>
        internal enum ScalingCalculatorTabs
        {
            UNKNOWN = -1,
            Scaling2Point = 0,
            Scaling2PointFree = 1,
            ScalingFactorOffset = 2,
            MultipointLinearisation = 3,
            PolynomLinearisation = 4,
            DMS = 5,
            Sensor = 6,
            TEDS = 7
        }

        /// <summary>
        /// Set by AdaptToSkin and handed on to the sensor database editor and the sensor name
        /// dialog. It stays null until AdaptToSkin is called, and then the editor is not
        /// re-skinned.
        /// </summary>
        private Skin currentSkin;
        /// <summary>
        /// Forwarded to the sample measurement control in InitializeDialogFromChannel, which runs
        /// from OnShown. SetSkinAssemblies therefore has to be called before the dialog is shown to
        /// have any effect.
        /// </summary>
        private List<System.Reflection.Assembly> skinAssemblies;
        /// <summary>
        /// One entry per source channel, in source order. Index i matches item i of the channel
        /// navigator, and selectedChannel indexes into this list.
        /// </summary>
        private readonly List<IScalingCalculatorChannelSettings> channelSettings;
        /// <summary>
        /// Index of the channel shown now. The constructor takes it as given, and the methods index
        /// channelSettings with it directly, so it must lie inside the source list.
        /// </summary>
        private int selectedChannel;
        /// <summary>
        /// Assigned only when the constructor finds a usable database. Otherwise it stays null and
        /// supportsSensorDataBase is false.
        /// </summary>
        private readonly ISensorDatabase sensorDatabase;
        /// <summary>
        /// Created lazily by the first channel load or the first database button click, then reused
        /// for every channel. The Apply methods and TransferSensorSettingsToDialog read the current
        /// choice from its Sensor property, so it must exist before they run.
        /// </summary>
        private SensorDatabaseDialog editor;
        /// <summary>
        /// The window caption as set up by InitializeComponent, before any channel name is
        /// appended. UpdateDialogCaption rebuilds Text from it, so switching channels replaces the
        /// suffix instead of stacking names.
        /// </summary>
        private readonly string scalingCalculatorDialogCaption;
        /// <summary>
        /// The editor's own caption, saved once when the editor is created. The database button
        /// handler rebuilds the editor caption from it with the current channel name each time.
        /// </summary>
        private string sensorDatabaseDialogCaption;
        /// <summary>
        /// True while a channel loads or a database sensor is being applied. While it is set,
        /// SettingsChangedHandler returns before it re-checks or clears the sensor association.
        /// Otherwise the half-applied panels would make a matching sensor look different and drop
        /// it.
        /// </summary>
        private bool whileSelectionDatabaseSensor;
        /// <summary>
        /// True while a channel is loaded or the mode combo is switched from code. The mode combo
        /// handler then stops before writing panels back, SettingsChangedHandler skips the sample
        /// update, and EnableSelectedMode does not impose the DMS optimum range.
        /// </summary>
        private bool channelChanging;
        /// <summary>
        /// Set in OnLoad. OnLayout ignores earlier layout passes, because the panel minimum sizes
        /// it reads are not final before load.
        /// </summary>
        private bool isLoaded;

        private IPEButton ipeButtonOK;
        private IPEButton ipeButtonCancel;
        /// <summary>
        /// The range control. It is the single source of device mode, selected range, sensor output
        /// limits and physical unit. UpdateChannelGeneralSettings copies these into the channel,
        /// and the range event handlers push them into the panels.
        /// </summary>
        private ScalingChannelProperties scalingChannelProperties;
        private MultiPointLinearisation multiPointLinearisation;
        private PolynomLinearisation polynomLinearisation;
        private DMSSettings dmsSettings;
        private SensorSettings sensorSettings;
        /// <summary>
        /// Sample measurement control shared by the scaling tab and the multipoint panel. It
        /// receives factor, offset, unit, range and table from UpdateSampleMeasurementSettings and
        /// the range handlers.
        /// </summary>
        private SampleMeasurement scalingSampleMeasurement;
        /// <summary>
        /// Mode combo. Its items are rebuilt per channel, and modes are identified by their display
        /// text, so GetScalingModeFromString and SetModeDropDown depend on the same resource
        /// strings.
        /// </summary>
        private IPEComboBoxEdit ipeComboBoxEditScalingMode;
        /// <summary>
        /// Scaling tab for the three simple modes. It is also the hub for factor and offset:
        /// sensor, DMS, TEDS and text-table panels copy their results into it, and sample
        /// measurement and write-back read from it.
        /// </summary>
        private ScalingSettings scalingSettingsTab;
        /// <summary>
        /// Shows the database sensor linked to the channel, as name and serial number. It is
        /// cleared whenever the association is dropped, and OnLoad fixes its width.
        /// </summary>
        private IPELabel ipeLabelSelectedSensorDbEntry;
        private ActiveSensorSettings activeSensorSettings;
        /// <summary>
        /// Channel navigator. Items are channel names, or references for duplicate names. It is
        /// hidden when only one channel is edited.
        /// </summary>
        private IPENavigatableComboBoxEdit ipeNavigatableComboBoxEdit;
        private TEDSProperties tedsProperties;
        private VerbalTablePanel verbalTablePanel;
        private VerbalTableIntPanel verbalTableIntPanel;
        private IPELayout ipeLayout1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        /// <summary>
        /// Layout item holding the database button. It is hidden when there is no database or the
        /// TEDS mode is selected.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private IPEPanel ipePanel1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        /// <summary>
        /// Layout item holding the channel navigator. It is shown only for more than one channel.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemNavigatableComboBox;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemChannelSettings;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSampleAcquisition;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOk;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private IPEPopupMenu ipePopupMenuSensorDataBase;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        /// <summary>
        /// Menu entry that stores the current channel as a user sensor. The constructor links it
        /// into the database button's drop-down.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem ipeButtonAddUserSensor;
        private DevExpress.XtraBars.BarManager barManager1;
        /// <summary>
        /// Database button. A click opens the database editor, and its drop-down arrow offers the
        /// add-sensor entry only in modes that can be stored.
        /// </summary>
        private IPEDropDownButton ipeButtonSensorDatabase;

        /// <summary>
        /// Same as the full constructor, without sensor mode names.
        /// </summary>
        public ScalingCalculator(IList<IScalableChannel> source, int selectedChannelIndex, ISensorDatabase database) : this(source, selectedChannelIndex, database, null) { }

        /// <summary>
        /// Builds one settings wrapper and one navigator entry per source channel, wires the panel
        /// change events and copies the mode names. Panels are filled only later, from OnShown.
        /// source must not be null, and a null database or modeNames only switches off the related
        /// features.
        /// </summary>
        public ScalingCalculator(IList<IScalableChannel> source, int selectedChannelIndex, ISensorDatabase database, Dictionary<SensorMode, string> modeNames)
        {
            // Stored first, because every later step and handler addresses the channel through
            // this index.
            selectedChannel = selectedChannelIndex;
            // Unit conversion is initialised on first use. It is needed before any unit or range
            // is shown.
            if (UnitConverter.PhysicalDimensions == null)
                UnitConverter.Init("");

            // Creates all controls. The items, events and properties set below need them, so
            // nothing may move above this call.
            InitializeComponent();
            // The add-sensor entry becomes part of the database button's drop-down menu.
            // EnableScalingPanel later shows or hides the whole menu per mode.
            ipePopupMenuSensorDataBase.ItemLinks.Add(ipeButtonAddUserSensor);
            // A fresh list, filled in source order so that index i stays aligned with navigator
            // item i.
            channelSettings = new List<IScalingCalculatorChannelSettings>();
            // One navigator item is added per channel in order. Example: sources named A, A and B
            // are listed as the two A references followed by B.
            for (int i = 0; i < source.Count; i++)
            {
                // The wrapper is built from the source channel and keeps it as SourceChannel,
                // which later code reads for support flags and data acquisition.
                var channelData = new ScalingChannelSettings(source[i]);
                channelSettings.Add(channelData);
                var ch = ((ScalingChannelSettings) channelSettings[i]).SourceChannel;
                // Channels that share a name are listed by their reference instead, so each entry
                // can be told apart.
                if (source.ToList().FindAll(o => o.ChannelName == channelData.SourceChannel.ChannelName).Count > 1)
                    ipeNavigatableComboBoxEdit.Items.Add(ch.ChannelReference);
                else
                    ipeNavigatableComboBoxEdit.Items.Add(ch.ChannelName);
            }

            // The database is used only when it exists and has a sensor list.
            supportsSensorDataBase = database != null && database.SensorList != null;
            // The button handler, channel loading and the add-sensor path check this flag before
            // they use the database.
            if (supportsSensorDataBase)
                sensorDatabase = database;

            // Default of three decimals for sample values. The public DecimalDigits property can
            // change it afterwards.
            scalingSampleMeasurement.DecimalDigits = 3;

            // Text still holds the plain caption from InitializeComponent here, with no channel
            // name yet.
            scalingCalculatorDialogCaption = Text;

            // Every panel's SettingsChanged event goes to one handler. It keeps text-table
            // scaling, the physical range, sample measurement and the sensor association in step.
            // The DMS panel has its own events, wired in InitializeComponent.
            scalingSettingsTab.SettingsChanged += SettingsChangedHandler;
            multiPointLinearisation.SettingsChanged += SettingsChangedHandler;
            polynomLinearisation.SettingsChanged += SettingsChangedHandler;
            sensorSettings.SettingsChanged += SettingsChangedHandler;
            activeSensorSettings.SettingsChanged += SettingsChangedHandler;
            // Text-table panels push their factor and offset into the scaling tab, but only while
            // they are visible.
            verbalTablePanel.VerbalTablePropertiesChanged += verbalTablePanel_VerbalTablePropertiesChanged;
            verbalTableIntPanel.VerbalTablePropertiesChanged += verbalTableIntPanel_VerbalTablePropertiesChanged;

            // Fallback mode for SwitchToScalingMode when a stored mode is unavailable. The mode
            // combo handler updates it only for the three simple modes.
            LastSelectedSimpleScalingMode = ScalingMode.Scaling;

            // A unit and range change on the range control is forwarded to each panel's
            // ChangePhysicalUnit.
            scalingChannelProperties.PhysicalUnitAndRangeChanged += scalingChannelProperties_PhysicalUnitAndRangeChanged;

            // The names map each SensorMode to the display text of a device mode. The handlers map
            // the range control's mode text back to a key with them, and sensor entries turn
            // preferred modes into text with them.
            if (modeNames != null)
            {
                // Entries are copied into the dialog's own dictionary, so later changes to the
                // caller's dictionary have no effect here. Keys cannot repeat, because they come
                // from a dictionary.
                foreach (SensorMode key in modeNames.Keys)
                    sensorModeNames.Add(key, modeNames[key]);
            }
            // The window stays invisible until OnShown has sized it.
            Opacity = 0;
        }

        /// <summary>
        /// The support flags below all start true and are reset to true for each channel in
        /// InitializeChannel before the channel's own capabilities narrow them.
        /// </summary>
        private bool supportsMultipointLinearisation = true;
        private bool supportsPolynomLinearisation = true;
        private bool supportsDMS = true;
        private bool supportsPassiveSensors = true;
        private bool supportsActiveSensors = true;
        /// <summary>
        /// Fixed in the constructor, because the database does not change during the dialog's
        /// lifetime.
        /// </summary>
        private readonly bool supportsSensorDataBase;
        private bool supportsTedsSensors = true;
        private bool supportsVTab = true;
        private bool supportsVTabInt = true;

        /// <summary>
        /// Mode of the visible panel. It differs from channel.SelectedMode, which
        /// UpdateChannelSettings derives from the visible panel when it writes the channel back.
        /// </summary>
        private ScalingMode selectedMode = ScalingMode.Scaling;
        /// <summary>
        /// Empty when the caller passes no names. Then the mode lookups all give -1, and preferred
        /// modes are not used for range matching.
        /// </summary>
        private readonly Dictionary<SensorMode, string> sensorModeNames = new Dictionary<SensorMode, string>();

        private IContainer components = null;

        /// <summary>
        /// The sensor label gets a fixed width: twenty "M" characters plus the skin's header
        /// margin. Without a skin painter, 10 or 20 pixels (touch mode) are used. A long sensor
        /// name then trims instead of resizing the dialog.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Runs before the window is shown. isLoaded is set only after the base call, so
            // OnLayout passes raised during base loading are still skipped.
            base.OnLoad(e);
            isLoaded = true;

            // Upper bound for the measurement, so it is never limited by available space.
            var max = new Size(2048, 2048);
            // Example: if twenty "M" measure 180 pixels and the margin is 10, the label becomes
            // 190 pixels wide.
            var sizeOfCaptionText = TextRenderer.MeasureText("MMMMMMMMMMMMMMMMMMMM", Appearance.Font, max, TextFormatFlags.Default);   //arbitrary caption long enough to display all messages
            // The header painter exists only when the default look and feel uses a skin. Otherwise
            // the cast gives null and the fixed margins below apply.
            var p = DevExpress.XtraEditors.WindowsFormsSettings.DefaultLookAndFeel.Painter.Header as SkinHeaderObjectPainter;
            int contentMargin = p != null ? 
                DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? p.Element.ActualInfo.TouchContentMargins.Width : p.Element.ActualInfo.ContentMargins.Width : 
                DevExpress.XtraEditors.WindowsFormsSettings.TouchUIMode == TouchUIMode.True ? 20 : 10;
            // Width is the text width plus one content margin, the same for minimum and maximum,
            // so the label cannot grow or shrink.
            int width = (sizeOfCaptionText.Width + contentMargin);
            ipeLabelSelectedSensorDbEntry.MinimumSize = new Size(width, ipeLabelSelectedSensorDbEntry.MinimumSize.Height);
            // A maximum height of 0 leaves the height unbounded, so only the width is pinned.
            ipeLabelSelectedSensorDbEntry.MaximumSize = new Size(width, 0);
        }

        /// <summary>
        /// Layout passes before load are skipped, because the panels do not yet have their final
        /// sizes.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            // The base layout runs first, so the panels are placed before their sizes are read
            // below.
            base.OnLayout(e);
            if (!isLoaded) return;
            // The DMS panel is laid out explicitly, so its minimum size is current when
            // MinPanelSize reads it.
            dmsSettings.PerformLayout();
            // The panel host is kept large enough for the biggest scaling panel, so switching
            // modes does not clip a panel.
            ipePanel1.MinimumSize = new Size(MinPanelSize.Width, MinPanelSize.Height);
        }

        /// <summary>
        /// Loading errors are swallowed so the dialog still appears. The finally block sizes the
        /// window to its layout, fixes that size as the minimum, and only then makes the window
        /// visible.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            // Base first, so Shown subscribers run before the channel loads. The window still has
            // opacity 0 from the constructor at this point.
            base.OnShown(e);
            try
            {
                // Loads the selected channel into every panel. Any exception leaves the panels
                // partly filled, but the dialog is still sized and shown.
                InitializeDialogFromChannel();
            }
            catch (Exception)
            {
            }
            finally
            {
                // The range control is laid out again after loading, because its content, and so
                // the layout's preferred size, depends on the channel.
                scalingChannelProperties.PerformLayout();
                // Example: a preferred width of 851 with a horizontal margin total of 6 gives a
                // client width of 857.
                int width = ipeLayout1.PreferredSize.Width + ipeLayout1.Margin.Size.Width;
                int height = ipeLayout1.PreferredSize.Height + ipeLayout1.Margin.Size.Height;
                ClientSize = new Size(width, height);
                // Size includes the border, so the outer size the window reaches after loading
                // becomes its lower limit.
                MinimumSize = Size;
                // Only now, with the final size set, does the window become visible, so the user
                // never sees it resize.
                Opacity = 1; //keep invisible until size is valid
            }
        }

        /// <summary>
        /// Size for the panel host: the largest minimum size among the scaling panels plus twice
        /// their largest offset. Example: 400 wide at x = 8 gives 416.
        /// </summary>
        private Size MinPanelSize
        {
            get
            {
                // Height is the largest minimum height of the nine panels that share the panel
                // host.
                var height = dmsSettings.MinimumSize.Height;
                height = Math.Max(height, scalingSettingsTab.MinimumSize.Height);
                height = Math.Max(height, multiPointLinearisation.MinimumSize.Height);
                height = Math.Max(height, polynomLinearisation.MinimumSize.Height);
                height = Math.Max(height, sensorSettings.MinimumSize.Height);
                height = Math.Max(height, activeSensorSettings.MinimumSize.Height);
                height = Math.Max(height, tedsProperties.MinimumSize.Height);
                height = Math.Max(height, verbalTablePanel.MinimumSize.Height);
                height = Math.Max(height, verbalTableIntPanel.MinimumSize.Height);
                // Largest top offset of the same panels, added twice in the result for the top and
                // bottom gap.
                var yLoc = dmsSettings.Location.Y;
                yLoc = Math.Max(yLoc, scalingSettingsTab.Location.Y);
                yLoc = Math.Max(yLoc, multiPointLinearisation.Location.Y);
                yLoc = Math.Max(yLoc, polynomLinearisation.Location.Y);
                yLoc = Math.Max(yLoc, sensorSettings.Location.Y);
                yLoc = Math.Max(yLoc, activeSensorSettings.Location.Y);
                yLoc = Math.Max(yLoc, tedsProperties.Location.Y);
                yLoc = Math.Max(yLoc, verbalTablePanel.Location.Y);
                yLoc = Math.Max(yLoc, verbalTableIntPanel.Location.Y);

                // Width is the largest minimum width of the panels.
                var width = dmsSettings.MinimumSize.Width;
                width = Math.Max(width, scalingSettingsTab.MinimumSize.Width);
                width = Math.Max(width, multiPointLinearisation.MinimumSize.Width);
                width = Math.Max(width, polynomLinearisation.MinimumSize.Width);
                width = Math.Max(width, sensorSettings.MinimumSize.Width);
                width = Math.Max(width, activeSensorSettings.MinimumSize.Width);
                width = Math.Max(width, tedsProperties.MinimumSize.Width);
                width = Math.Max(width, verbalTablePanel.MinimumSize.Width);
                width = Math.Max(width, verbalTableIntPanel.MinimumSize.Width);
                // Largest left offset of the panels. It is added twice in the result for the left
                // and right gap.
                var xLoc = scalingSettingsTab.Location.X;
                xLoc = Math.Max(xLoc, scalingSettingsTab.Location.X);
                xLoc = Math.Max(xLoc, multiPointLinearisation.Location.X);
                xLoc = Math.Max(xLoc, polynomLinearisation.Location.X);
                xLoc = Math.Max(xLoc, sensorSettings.Location.X);
                xLoc = Math.Max(xLoc, activeSensorSettings.Location.X);
                xLoc = Math.Max(xLoc, tedsProperties.Location.X);
                xLoc = Math.Max(xLoc, verbalTablePanel.Location.X);
                xLoc = Math.Max(xLoc, verbalTableIntPanel.Location.X);

                // Example: widest panel 400 at x = 8 and tallest 350 at y = 5 give a size of 416
                // by 360.
                return new Size(width + 2 * xLoc, height + 2 * yLoc);
            }
        }

        /// <summary>
        /// The skin is stored before the base call, so the database editor and the name dialog can
        /// be given the same skin later.
        /// </summary>
        public override void AdaptToSkin(Skin skin)
        {
            currentSkin = skin;
            base.AdaptToSkin(skin);
        }

        /// <summary>
        /// Only stores the list. It reaches the sample measurement when the channel is loaded in
        /// InitializeDialogFromChannel.
        /// </summary>
        public void SetSkinAssemblies(List<System.Reflection.Assembly> skins)
        {
            skinAssemblies = skins;
        }

        /// <summary>
        /// Scaling panels, the database button and the mode combo are only usable with a complete
        /// device range. An empty mode or any NaN limit disables them. Sample measurement also
        /// needs a channel that can acquire data.
        /// </summary>
        private void EnDisablePanels()
        {
            // The range is valid only when it has a device mode and all four limit bounds are
            // numbers. Example: a selected range with mode "U" and limits ±10 enables the panels,
            // while the same range with a NaN upper bound disables them.
            bool isRangeValid = !(string.IsNullOrEmpty(scalingChannelProperties.SelectedRange.Mode) ||
                double.IsNaN(scalingChannelProperties.SelectedRange.MaxValueMax) || double.IsNaN(scalingChannelProperties.SelectedRange.MaxValueMin) ||
                double.IsNaN(scalingChannelProperties.SelectedRange.MinValueMax) || double.IsNaN(scalingChannelProperties.SelectedRange.MinValueMin));

            // Chained assignment: the panel host, the database button and the mode combo all get
            // the same flag.
            ipePanel1.Enabled = ipeButtonSensorDatabase.Enabled = ipeComboBoxEditScalingMode.Enabled = isRangeValid;
            // Sample measurement additionally needs a channel that can acquire data. It is
            // disabled whenever the range is invalid, even for such a channel.
            var channel = ((ScalingChannelSettings)channelSettings[selectedChannel]).SourceChannel;
            scalingSampleMeasurement.Enabled = channel.CanAcquireData && isRangeValid;
        }

        /// <summary>
        /// Creates a unique sensor name out of sensor name and serial number
        /// </summary>
        private static string UniqueSensorName(ISpecificSensorSpec sensor)
        {
            // A missing sensor or name gives an empty label text.
            if (sensor == null) return string.Empty;
            if (string.IsNullOrEmpty(sensor.SensorName)) return string.Empty;
            // A sensor without a serial number is shown by name alone.
            if (string.IsNullOrEmpty(sensor.SensorSerialNumber)) return sensor.SensorName;
            // Example: name "P1" with serial "42" gives "P1 - 42".
            return sensor.SensorName + " - " + sensor.SensorSerialNumber;
        }

        /// <summary>
        /// Loads one channel into every panel. The steps run in this order: the support flags and
        /// mode list come first, then the mode is checked, then the range, and only then the
        /// scaling values, which depend on the range. Panel change events fired meanwhile are
        /// ignored for the sensor association, because whileSelectionDatabaseSensor is set.
        /// </summary>
        private void InitializeChannel(ref ScalingChannelSettings channel)
        {
            // The finally block below always runs, so the flag is cleared and the range control
            // gets the channel and mode even when a step throws.
            try
            {
                // Set before any panel Init, so SettingsChanged events raised by the Init calls do
                // not re-check or clear the channel's sensor association.
                whileSelectionDatabaseSensor = true;
                // Support flags are reset before every channel, because channels in one dialog can
                // differ in what they support.
                supportsMultipointLinearisation=true;
                // The reset is repeated for every flag, because a previous channel may have
                // cleared some of them.
                supportsPolynomLinearisation = true;
                supportsDMS = true;
                supportsPassiveSensors = true;
                supportsActiveSensors = true;
                supportsTedsSensors = true;
                supportsVTab = true;
                supportsVTabInt = true;

                // The source channel may be null. Each test below then gives false, so only the
                // three simple modes remain.
                var dataSource = channel.SourceChannel;
                // ANDing with true just takes the right side. A channel that lacks the capability
                // or the interface switches that mode off.
                supportsMultipointLinearisation &= dataSource != null && dataSource.SupportsMultipointLinearization;
                supportsPolynomLinearisation &= dataSource != null && dataSource.SupportsPolynomCoefficients;
                // The "is" test is false for channels that do not implement the DMS interface,
                // which switches off strain-gauge mode.
                supportsDMS &= dataSource is IDMSChannel && ((IDMSChannel)dataSource).SupportsDMS;
                supportsPassiveSensors &= dataSource is ISensorChannel && ((ISensorChannel)dataSource).SupportsSensor;
                // Active sensors use the same SupportsSensor capability as passive sensors, so the
                // two modes are always on or off together.
                supportsActiveSensors &= dataSource is ISensorChannel && ((ISensorChannel)dataSource).SupportsSensor;
                supportsTedsSensors &= dataSource is ITedsSensorChannel && ((ITedsSensorChannel)dataSource).SupportsTedsSensor;
                supportsVTab &= dataSource != null && dataSource.SupportsVerbalTable;
                supportsVTabInt &= dataSource != null && dataSource.SupportsIntegerVerbalTable;

                // The mode list is rebuilt per channel. SetModeDropDown and
                // GetScalingModeFromString find entries by their display text, so only supported
                // modes may appear.
                ipeComboBoxEditScalingMode.Items.Clear();
                // The three simple modes are always in the list, so index 0 is always two-point.
                // SetModeDropDown relies on that as its fallback.
                ipeComboBoxEditScalingMode.Items.Add(Resources.SCALING_MODE_SCALING_2_POINT);
                ipeComboBoxEditScalingMode.Items.Add(Resources.SCALING_MODE_SCALING_2_POINT_FREE);
                ipeComboBoxEditScalingMode.Items.Add(Resources.SCALING_MODE_SCALING_FACTOR_OFFSET);
                // The optional entries are added in a fixed order, so a mode's index can differ
                // between channels. Lookups therefore go by text, never by index.
                if (supportsMultipointLinearisation)
                    ipeComboBoxEditScalingMode.Items.Add(Resources.SCALING_MODE_MULTIPOINT_SCALING);
                if (supportsPolynomLinearisation)
                    ipeComboBoxEditScalingMode.Items.Add(Resources.SCALING_MODE_POLYNOM_SCALING);
                if (supportsDMS)
                    ipeComboBoxEditScalingMode.Items.Add(Resources.SCALING_MODE_DMS);
                if (supportsActiveSensors)
                    ipeComboBoxEditScalingMode.Items.Add(Resources.SCALING_MODE_ACTIVE_SENSOR);
                if (supportsPassiveSensors)
                    ipeComboBoxEditScalingMode.Items.Add(Resources.SCALING_MODE_PASSIVE_SENSOR);
                if (supportsTedsSensors)
                    ipeComboBoxEditScalingMode.Items.Add(Resources.SCALING_MODE_TEDS_SENSOR);
                if (supportsVTab)
                    ipeComboBoxEditScalingMode.Items.Add(Resources.SCALING_MODE_VERBAL_TABLE);
                if (supportsVTabInt)
                    ipeComboBoxEditScalingMode.Items.Add(Resources.SCALING_MODE_VERBAL_TABLE_INT);

                // A stored mode the channel cannot use becomes UNDEFINED. SwitchToScalingMode turns it
                // into the last simple mode.
                switch (channel.SelectedMode)
                {
                    // Each case clears a mode the channel cannot use, so SwitchToScalingMode does
                    // not try to select an entry the combo no longer has.
                    case ScalingMode.ScalingMultipoint:
                        if (!supportsMultipointLinearisation)
                            channel.SelectedMode = ScalingMode.UNDEFINED;
                        break;
                    case ScalingMode.ScalingPolynom:
                        if (!supportsPolynomLinearisation)
                            channel.SelectedMode = ScalingMode.UNDEFINED;
                        break;
                    case ScalingMode.StrainGage:
                        if (!supportsDMS)
                            channel.SelectedMode = ScalingMode.UNDEFINED;
                        break;
                    case ScalingMode.ActiveSensor:
                        if (!supportsActiveSensors)
                            channel.SelectedMode = ScalingMode.UNDEFINED;
                        break;
                    case ScalingMode.PassiveSensor:
                        if (!supportsPassiveSensors)
                            channel.SelectedMode = ScalingMode.UNDEFINED;
                        break;
                    case ScalingMode.TedsSensor:
                        if (!supportsTedsSensors)
                            channel.SelectedMode = ScalingMode.UNDEFINED;
                        break;
                    case ScalingMode.ScalingVerbalTable:
                        if (!supportsVTab)
                            channel.SelectedMode = ScalingMode.UNDEFINED;
                        break;
                    case ScalingMode.ScalingIntVerbalTable:
                        if (!supportsVTabInt)
                            channel.SelectedMode = ScalingMode.UNDEFINED;
                        break;
                }
                // Selects the mode in the combo before the panels are filled. A changed index runs
                // the mode combo handler, which shows the matching panels but does not write back,
                // because callers set channelChanging.
                SwitchToScalingMode(channel.SelectedMode);

                // The channel's own sensor range is read before the panels are initialised,
                // because the Init calls can change what the range control reports.
                double sensorRangeMin = channel.SensorRangeMinValue;
                // Stored range ends are captured before the Init calls, which read and set the
                // range control and could change what later reads report.
                double sensorRangeMax = channel.SensorRangeMaxValue;
                // The range control is initialised first, so the panel Init calls below see the
                // channel's range and unit in it.
                scalingChannelProperties.Init(channel);
                if (supportsDMS)
                    dmsSettings.Init(channel, false);
                if (supportsPassiveSensors)
                    sensorSettings.Init(channel);
                if (supportsActiveSensors)
                    activeSensorSettings.Init(channel);
                if (supportsTedsSensors)
                    tedsProperties.Init(channel, sensorRangeMin, sensorRangeMax, false);

                // The stored range is matched to the nearest device range. From here on, the
                // matched output limits are used instead of the stored ones.
                scalingChannelProperties.SetBestMatchingRange(channel.SensorRangeUnitType, sensorRangeMin, sensorRangeMax);
                // After the match, the local range ends are the device output limits, which the
                // scaling and table panels below are initialised with.
                sensorRangeMin = scalingChannelProperties.SensorOutputMin;
                sensorRangeMax = scalingChannelProperties.SensorOutputMax;

                // Data can be acquired only with a source channel that allows it. The flag decides
                // both sample measurement and the refresh at the end.
                bool acquireDataPermitted = dataSource != null && dataSource.CanAcquireData;
                // The sample control is bound to the source channel before the scaling tab and the
                // multipoint panel get it in their Init calls.
                scalingSampleMeasurement.Source = dataSource;
                scalingSampleMeasurement.Enabled = acquireDataPermitted;
                scalingSettingsTab.Init(channel, scalingSampleMeasurement, acquireDataPermitted);
                // The multipoint panel also gets this dialog and the shared sample control.
                multiPointLinearisation.Init(this, scalingSampleMeasurement, acquireDataPermitted);
                polynomLinearisation.Init(scalingSampleMeasurement);

                // Runs after the range match, because it reads the selected range that
                // SetBestMatchingRange has just chosen.
                EnDisablePanels();

                // die von der Sensorik auf den gewünschten Bereich skalierten Grenzen sind relevant!
                scalingSettingsTab.InitScaling(sensorRangeMin, sensorRangeMax, channel.ScalingFactor, channel.ScalingOffset, channel.FreeSensorMin, channel.FreeSensorMax);

                // The table and polynomial sections run only for channels that support them, so
                // their panels keep old content for other channels.
                if (supportsMultipointLinearisation)
                {
                    // The unit is set before the table, so values are shown with the right unit.
                    multiPointLinearisation.PhysicalUnit = scalingChannelProperties.PhysicalUnit;
                    // Fewer than four numbers means fewer than two points. A two-point table is
                    // then derived from the linear scaling. Example: range 0..10 with factor 2 and
                    // offset 1 gives {(0,1), (10,21)}. Non-finite inputs leave the panel empty
                    // instead.
                    if (channel.LinearizationValues == null || channel.LinearizationValues.Length < 4)  //Minimum ist 2 Werte (4 Zahlen)
                    {
                        // The stored range ends are used here, not the matched device limits held
                        // in the locals above.
                        double minX = channel.SensorRangeMinValue;
                        double maxX = channel.SensorRangeMaxValue;
                        if (double.IsNaN(minX) || double.IsInfinity(minX) ||
                            double.IsNaN(maxX) || double.IsInfinity(maxX) ||
                            double.IsNaN(channel.ScalingFactor) || double.IsInfinity(channel.ScalingFactor) ||
                            double.IsNaN(channel.ScalingOffset) || double.IsInfinity(channel.ScalingOffset))
                            multiPointLinearisation.LinearizationValues = null;
                        else
                        {
                            // Each range end is mapped through the linear scaling to get the
                            // physical value at that end.
                            double minY = channel.ScalingFactor * minX + channel.ScalingOffset;
                            double maxY = channel.ScalingFactor * maxX + channel.ScalingOffset;
                            // The seeded table is written into the channel, so the panel and the
                            // channel start equal and the seed does not later count as a user
                            // modification.
                            channel.LinearizationValues = new[,] { { minX, minY }, { maxX, maxY } };
                        }
                    }

                    // The table is copied row by row, so that the panel and the channel do not
                    // share one array.
                    int newLength = channel.LinearizationValues == null ? 0 : Math.Min(channel.LinearizationValues.Length / 2, int.MaxValue);
                    // Example: a channel table of six numbers holds three points, so a three-row
                    // copy is made.
                    if (newLength > 0)
                    {
                        // A new array, filled row by row, becomes the panel's table.
                        double[,] tablicaWartosci = new double[newLength, 2];
                        for (int i = 0; i < newLength; i++)
                        {
                            tablicaWartosci[i, 0] = channel.LinearizationValues[i, 0];
                            tablicaWartosci[i, 1] = channel.LinearizationValues[i, 1];
                        }
                        // The panel now owns its own array. Edits in the panel do not reach the
                        // channel until UpdateScalingSettings copies them back.
                        multiPointLinearisation.LinearizationValues = tablicaWartosci;
                    }
                    else
                    {
                        // No table is shown when the channel has no points and no usable linear
                        // scaling.
                        multiPointLinearisation.LinearizationValues = null;
                    }
                }

                // Runs only for channels with polynomial support, like the multipoint section
                // above.
                if (supportsPolynomLinearisation)
                {
                    // The unit is set before the coefficients so the panel labels them correctly.
                    polynomLinearisation.PhysicalUnit = scalingChannelProperties.PhysicalUnit;
                    // Missing coefficients default to the linear scaling as {offset, factor},
                    // meaning y = offset + factor·x.
                    if (channel.PolynomCoefficients == null || channel.PolynomCoefficients.Length == 0)
                    {
                        // Example: factor 2 and offset 1 give {1, 2}, the polynomial 1 + 2x.
                        double[] coeffs = { channel.ScalingOffset, channel.ScalingFactor };
                        channel.PolynomCoefficients = coeffs;
                    }

                    // The polynomial panel always takes nine coefficients. Longer inputs are cut
                    // and shorter ones are zero-filled.
                    double[] tablicaWspolczynnikow = new double[9];

                    for (int i = 0; i < 9; i++)
                        tablicaWspolczynnikow[i] = 0;

                    // Example: three stored coefficients fill slots 0 to 2 and leave 3 to 8 at
                    // zero, while twelve stored coefficients keep only the first nine.
                    int tmax = Math.Min(channel.PolynomCoefficients.Length, 9);
                    for (int t = 0; t < tmax; t++)
                        tablicaWspolczynnikow[t] = channel.PolynomCoefficients[t];
                    // The padded array is a separate copy. ComparePolynomArrays ignores trailing
                    // zeros, so the padding alone never marks the channel modified.
                    polynomLinearisation.PolynomCoefficients = tablicaWspolczynnikow;
                }

                // DMS, sensor and TEDS panels are initialised a second time. Now the scaling and
                // the matched range are in place, and the DMS panel gets true as its second
                // argument.
                if (supportsDMS)
                    dmsSettings.Init(channel, true);

                // The second sensor-panel pass runs once the range has been matched.
                if (supportsPassiveSensors)
                    sensorSettings.Init(channel);

                if (supportsActiveSensors)
                    activeSensorSettings.Init(channel);

                if (supportsTedsSensors)
                    tedsProperties.Init(channel, sensorRangeMin, sensorRangeMax, false);

                // Text-table panels are initialised only here, with the matched range ends.
                if (supportsVTab)
                    verbalTablePanel.Init(channel, sensorRangeMin, sensorRangeMax);

                if (supportsVTabInt)
                    verbalTableIntPanel.Init(channel, sensorRangeMin, sensorRangeMax);

                if (supportsSensorDataBase)
                {
                    // The editor is created once, with the first channel loaded, and later
                    // channels reuse it.
                    if (editor == null)
                    {
                        editor = new SensorDatabaseDialog(sensorDatabase, false, channel.SourceChannel);
                        sensorDatabaseDialogCaption = editor.Text;
                    }
                    // The skin is applied again on every load, because AdaptToSkin can have been
                    // called since the editor was created.
                    if (currentSkin != null)
                        editor.AdaptToSkin(currentSkin);
                    var channelSerialNumber = channel.SensorSerialNumber;
                    // Asks the editor to select the channel's stored sensor. Its current Sensor is
                    // then compared by name below, because it can also hold a different entry.
                    editor.SelectSensor(channel.SensorName, channelSerialNumber);
                    // The entry the editor ended on may belong to another sensor or be null.
                    var sensor = editor.Sensor;
                    // Only an entry whose name matches keeps the association. A serial number that
                    // differs still keeps it, but a warning is shown.
                    if (sensor != null && sensor.SensorName.Equals(channel.SensorName))
                    {
                        // An existing association is kept. The editor's entry is only used when
                        // the channel has none.
                        if (channel.SelectedSensor == null)
                            channel.SelectedSensor = sensor;
                        ipeLabelSelectedSensorDbEntry.Text = UniqueSensorName(sensor);
                        // Example: channel serial "A1" and a database entry named alike but with
                        // serial "A2" keep the link and show the warning.
                        if (!channelSerialNumber.Equals(sensor.SensorSerialNumber))
                            IPEMessageBox.Show(ParentForm, string.Format(Resources.WARNING_SPECIFIC_SENSOR_MISSING_IN_SENSOR_DB, channel.SensorName, channelSerialNumber), " ", MessageBoxButtons.OK);
                    }
                    else
                    {
                        // For channels without a TEDS id, a named sensor that is not in the
                        // database triggers a warning.
                        if (channel.TedsId == 0 && !string.IsNullOrEmpty(channel.SensorName))
                            IPEMessageBox.Show(ParentForm, string.Format(Resources.WARNING_SENSOR_MISSING_IN_SENSOR_DB, channel.SensorName), " ", MessageBoxButtons.OK);
                        // The label is cleared, but the channel's SelectedSensor is left as it is
                        // here.
                        ipeLabelSelectedSensorDbEntry.Text = string.Empty;
                    }
                }
                // The database button is hidden in TEDS mode.
                layoutControlItem3.Visibility = supportsSensorDataBase && (selectedMode != ScalingMode.TedsSensor) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                // The mode list can hold up to eleven entries, and ten rows are shown without
                // scrolling.
                ipeComboBoxEditScalingMode.Properties.DropDownRows = 10;
                // Without data acquisition the sample settings are left untouched for this
                // channel.
                if (acquireDataPermitted)
                    UpdateSampleMeasurementSettings();
            }
            finally
            {
                // These steps run in the finally block even if loading fails, so the range control
                // always knows the channel and the mode.
                whileSelectionDatabaseSensor = false;
                // The range control learns which channel it edits after the panels are loaded.
                scalingChannelProperties.SelectedChannel = channel;
                // Passes the channel's resolved mode on to the range control.
                ScalingModeChanged(channel);
                // A null sender runs the full synchronisation. whileSelectionDatabaseSensor is
                // already false here, so the sensor association is checked once against the loaded
                // panels.
                SettingsChangedHandler(null, new EventArgs());
            }
        }

        /// <summary>
        /// Loads the channel chosen at construction. channelChanging keeps mode change handlers
        /// from writing the half-loaded panels back.
        /// </summary>
        private void InitializeDialogFromChannel()
        {
            // The constructor only adds ScalingChannelSettings entries, so this cast holds for
            // every index.
            var channel = (ScalingChannelSettings)channelSettings[selectedChannel];

            // Set for the whole load, so mode changes made from code do not write the partly
            // filled panels back into the channel.
            channelChanging = true;
            try
            {
                InitializeChannel(ref channel);
            }
            finally
            {
                // Cleared in finally, so a failing load does not leave the dialog ignoring later
                // user mode changes.
                channelChanging = false;
            }
            // The caption shows the channel name only after the load, so an empty name leaves the
            // plain caption.
            UpdateDialogCaption(channel.SourceChannel);

            // The channel navigator is only shown when there is more than one channel to switch
            // between.
            if (channelSettings.Count > 1)
            {
                layoutControlItemNavigatableComboBox.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                // Selecting the current index raises the navigator handler, which returns at once
                // because the index equals selectedChannel.
                ipeNavigatableComboBoxEdit.SelectedIndex = selectedChannel;
            }
            else
            {
                layoutControlItemNavigatableComboBox.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }

            // Skin assemblies reach the sample control only here, so SetSkinAssemblies must be
            // called before the dialog is shown.
            scalingSampleMeasurement.SetSkinAssemblies(skinAssemblies);

            // Applies the mode the combo ended on and writes it back with missing multipoint data
            // created.
            if (ipeComboBoxEditScalingMode.SelectedIndex >= 0)
            {
                // The combo text is the mode's display name, which EnableSelectedMode maps back to
                // a ScalingMode.
                var newSelectedMode = ipeComboBoxEditScalingMode.EditValue.ToString();
                EnableSelectedMode(newSelectedMode);
                // Writes the panels back once with missing tables seeded. The result is not
                // checked here, so an invalid channel still opens.
                UpdateChannelSettings(ref channel, true);
            }
            // Runs whether or not a mode was selected, so the range control always learns the
            // channel's mode.
            ScalingModeChanged(channel);
        }

        /// <summary>
        /// Does nothing when the mode is already shown with a selection. UNDEFINED means the mode is
        /// unavailable, and the last simple mode is used instead.
        /// </summary>
        private void SwitchToScalingMode(ScalingMode mode)
        {
            // The index check lets a freshly rebuilt combo, which has no selection, still be set
            // even when the mode did not change.
            if (selectedMode == mode && ipeComboBoxEditScalingMode.SelectedIndex >= 0) return;
            if (mode == ScalingMode.UNDEFINED)   //When Device Mode becomes invalid switch back to last valid mode
            {
                // Example: selectedMode is StrainGage, the channel mode became UNDEFINED and the
                // last simple mode is free two-point, so free two-point is selected.
                mode = LastSelectedSimpleScalingMode;
            }
            selectedMode = mode;
            // The combo index change raises the mode combo handler when the index actually
            // changes, and that handler shows the matching panels.
            SetModeDropDown(selectedMode);
        }

        /// <summary>
        /// Selects a mode by its display text. If that entry is missing from the combo, the first
        /// entry, two-point, is selected.
        /// </summary>
        private void SetModeDropDown(ScalingMode mode)
        {
            string modeName;
            switch (mode)
            {
                // Each mode maps to exactly one resource string, the same strings
                // InitializeChannel puts into the combo.
                case ScalingMode.Scaling:
                    modeName = Resources.SCALING_MODE_SCALING_2_POINT;
                    break;
                case ScalingMode.ScalingFree:
                    modeName = Resources.SCALING_MODE_SCALING_2_POINT_FREE;
                    break;
                case ScalingMode.ScalingFactorOffset:
                    modeName = Resources.SCALING_MODE_SCALING_FACTOR_OFFSET;
                    break;
                case ScalingMode.ScalingMultipoint:
                    modeName = Resources.SCALING_MODE_MULTIPOINT_SCALING;
                    break;
                case ScalingMode.ScalingPolynom:
                    modeName = Resources.SCALING_MODE_POLYNOM_SCALING;
                    break;
                case ScalingMode.StrainGage:
                    modeName = Resources.SCALING_MODE_DMS;
                    break;
                case ScalingMode.ActiveSensor:
                    modeName = Resources.SCALING_MODE_ACTIVE_SENSOR;
                    break;
                case ScalingMode.PassiveSensor:
                    modeName = Resources.SCALING_MODE_PASSIVE_SENSOR;
                    break;
                case ScalingMode.TedsSensor:
                    modeName = Resources.SCALING_MODE_TEDS_SENSOR;
                    break;
                case ScalingMode.ScalingVerbalTable:
                    modeName = Resources.SCALING_MODE_VERBAL_TABLE;
                    break;
                case ScalingMode.ScalingIntVerbalTable:
                    modeName = Resources.SCALING_MODE_VERBAL_TABLE_INT;
                    break;
                // UNDEFINED, SensorDatabase and any other value fall back to the two-point text.
                default:
                    modeName = Resources.SCALING_MODE_SCALING_2_POINT;
                    break;
            }
            // IndexOf compares the display strings and gives -1 when the mode's entry was not
            // added for this channel.
            var modeIndex = ipeComboBoxEditScalingMode.Items.IndexOf(modeName);
            // Example: StrainGage on a channel without DMS support is not found, so index 0,
            // two-point, is selected.
            ipeComboBoxEditScalingMode.SelectedIndex = modeIndex >= 0 ? modeIndex : 0;
        }

        /// <summary>
        /// A null source leaves the caption untouched.
        /// </summary>
        private void UpdateDialogCaption(IScalableChannel dataSource)
        {
            if (dataSource != null)
            {
                // Rebuilt from the plain caption every time, so names do not pile up when channels
                // are switched.
                Text = scalingCalculatorDialogCaption;
                // Example: caption "Scaling" and channel "Ch1" give "Scaling: Ch1". An empty name
                // leaves "Scaling".
                if (!string.IsNullOrEmpty(dataSource.ChannelName))
                    Text += ": " + dataSource.ChannelName;
            }
        }

        /// <summary>
        /// Last simple mode the user picked. Only the constructor and the mode combo handler set
        /// it, always to one of the three simple modes.
        /// </summary>
        private ScalingMode LastSelectedSimpleScalingMode { get; set; }

        /// <summary>
        /// Passes through to the sample measurement control. The attributes show it in the
        /// designer's Appearance category.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always), Browsable(true), DefaultValue(3), Category("Appearance"), Description("Gets or sets the initial accuracy of the sample measurtement.")]
        public int DecimalDigits
        {
            get { return scalingSampleMeasurement.DecimalDigits; }
            set { scalingSampleMeasurement.DecimalDigits = value; }
        }

        /// <summary>
        /// The OK button's own DialogResult is OK. Setting None here keeps the dialog open when
        /// validation or write-back fails.
        /// </summary>
        private void ipeButtonOK_Click(object sender, EventArgs e)
        {
            // Only the channel shown now is validated. Other channels were written back when the
            // user left them.
            var channel = (ScalingChannelSettings) channelSettings[selectedChannel];
            // The active panel is validated first, so a bad table stops OK before anything else is
            // written.
            if (!ValidateActivePanel(channel))
            {
                DialogResult = DialogResult.None;
            }
            else
                DialogResult = UpdateChannelSettings(ref channel, false) ? DialogResult.OK : DialogResult.None;
        }

        /// <summary>
        /// Validates the panel for the channel's mode before OK or before storing a sensor. A
        /// changed multipoint or polynomial table is copied into the channel and marked modified
        /// first, so the check sees what the user entered.
        /// </summary>
        private bool ValidateActivePanel(ScalingChannelSettings channel)
        {
            //assure correct panels are validated!
            switch (channel.SelectedMode)
            {
                // Checks by the channel's stored mode, which UpdateChannelSettings last set from
                // the visible panel.
                case ScalingMode.ScalingMultipoint:
                        // The panel's own table check comes first. An invalid entry rejects OK
                        // before anything is copied.
                        if (!multiPointLinearisation.IsTableValid) return false;
                        // CompareMultipointArrays returns true when the tables differ, so the copy
                        // happens only on a real change.
                        if (CompareMultipointArrays(multiPointLinearisation.LinearizationValues, channel.LinearizationValues))
                        {
                            channel.LinearizationValues = multiPointLinearisation.LinearizationValues;
                            channel.Modified = true;
                        }

                        // Passing false means an empty table fails instead of being seeded. On
                        // success, the channel's table is normalised and its factor and offset are
                        // replaced.
                        return IsMultipointLinearizationValid(ref channel, false);
                case ScalingMode.ScalingPolynom:
                        // Same pattern for the polynomial panel: table check, copy on difference,
                        // then validity.
                        if (!polynomLinearisation.IsTableValid) return false;
                        if (ComparePolynomArrays(polynomLinearisation.PolynomCoefficients, channel.PolynomCoefficients))
                        {
                            channel.PolynomCoefficients = polynomLinearisation.PolynomCoefficients;
                            channel.Modified = true;
                        }

                        // Fills missing coefficients from offset and factor, and fails when all
                        // coefficients are zero.
                        return IsPolynomLinearizationValid(ref channel);
                case ScalingMode.Scaling:
                case ScalingMode.ScalingFree:
                case ScalingMode.ScalingFactorOffset:
                case ScalingMode.StrainGage:
                case ScalingMode.ActiveSensor:
                case ScalingMode.PassiveSensor:
                case ScalingMode.SensorDatabase:
                case ScalingMode.TedsSensor:
                case ScalingMode.ScalingVerbalTable:
                case ScalingMode.ScalingIntVerbalTable:
                    // The same factor rule as in UpdateChannelSettings applies, to the factor the
                    // panel shows. Text-table modes also run form validation.
                    if (double.IsNaN(channel.SourceChannel.ScalingFactor))
                        return true;
                    // The panel's factor is checked, because the channel may still hold the value
                    // from before the edit.
                    if (scalingSettingsTab.ScalingFactor == 0 || double.IsInfinity(scalingSettingsTab.ScalingFactor) || double.IsNaN(scalingSettingsTab.ScalingFactor))
                        return false;

                    if (channel.SelectedMode == ScalingMode.ScalingVerbalTable || channel.SelectedMode == ScalingMode.ScalingIntVerbalTable)
                    {
                        // Text-table modes also run form validation, which validates the control
                        // that has focus and can reject OK.
                        if (!Validate())
                            return false;
                    }
                    break;
            }
            // Modes not listed, such as UNDEFINED, pass.
            return true;
        }

        /// <summary>
        /// Asks before discarding when edits exist on channels other than the one shown. The
        /// current channel is written back first so that its state is counted. With a single
        /// channel, cancel is always allowed.
        /// </summary>
        private bool CancelAllChanges()
        {
            // A single channel always lets cancel go ahead, because every edit is on screen.
            if (channelSettings.Count > 1)
            {
                // update channel list
                var ch = (ScalingChannelSettings)channelSettings[selectedChannel];
                // Writes the current channel back first, which may set its Modified flag. The
                // validity result is not used here.
                UpdateChannelSettings(ref ch, true);

                int modifiedCount = 0;
                foreach (var obj in channelSettings)
                    modifiedCount += obj.Modified ? 1 : 0;

                // The question is only asked when a modification exists that the user cannot see:
                // more than one channel, or one that is not the current channel.
                if (modifiedCount > 0 && (modifiedCount > 1 || !channelSettings[selectedChannel].Modified))
                {
                    // Example: three channels with two modified give a question with count 2, and
                    // only one modified channel that is not shown gives the invisible-channel
                    // question.
                    string hintText = modifiedCount > 1 ? string.Format(Resources.ASK_MODIFIED_CHANNELS_CANCEL, modifiedCount) : Resources.ASK_MODIFIED_INVISIBLE_CHANNEL_CANCEL;
                    // The plain caption is used, without a channel name, because the question
                    // concerns several channels.
                    DialogResult result = IPEMessageBox.Show(this, hintText, scalingCalculatorDialogCaption, MessageBoxButtons.YesNo);
                    // Only Yes lets the dialog close. No keeps it open with all edits.
                    return result == DialogResult.Yes;
                }
            }
            return true;
        }

        /// <summary>
        /// Closing follows, and FormClosing asks about hidden changes before the dialog closes.
        /// </summary>
        private void ipeButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Only user or unspecified closes with a Cancel result are checked. OK and application
        /// closes pass through.
        /// </summary>
        private void ScalingCalculator_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing a modal form from the title bar also sets DialogResult to Cancel, so that
            // path is checked too.
            if ((e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None) && DialogResult == DialogResult.Cancel)
            {
                if (!CancelAllChanges())
                {
                    // Cancelling the close keeps the dialog open with all edits unchanged.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The same list the dialog edits. Entries show the write-back state as of the last
        /// UpdateChannelSettings call.
        /// </summary>
        public List<IScalingCalculatorChannelSettings> ChannelSettings
        {
            get { return channelSettings; }
        }

        /// <summary>
        /// The setter only stores the mode. It does not switch the combo or the panels.
        /// </summary>
        public ScalingMode SelectedMode
        {
            get { return selectedMode; }
            set { selectedMode = value; }
        }

        # region Event Handling
        /// <summary>
        /// Every dependent panel gets the new device output limits and their unit, so limits and
        /// labels stay in step with the range control.
        /// </summary>
        private void scalingChannelProperties_SelectedRangeChanged(object sender, EventArgs e)
        {
            var rangeUnit = scalingChannelProperties.SelectedRange.Unit;
            scalingSettingsTab.SetSensorRange(scalingChannelProperties.SensorOutputMin, scalingChannelProperties.SensorOutputMax, rangeUnit);
            multiPointLinearisation.SetSensorRange(scalingChannelProperties.SensorOutputMin, scalingChannelProperties.SensorOutputMax, rangeUnit);
            polynomLinearisation.SetSensorRange(scalingChannelProperties.SensorOutputMin, scalingChannelProperties.SensorOutputMax, rangeUnit);
            verbalTablePanel.SetSensorRange(scalingChannelProperties.SensorOutputMin, scalingChannelProperties.SensorOutputMax, rangeUnit);
            verbalTableIntPanel.SetSensorRange(scalingChannelProperties.SensorOutputMin, scalingChannelProperties.SensorOutputMax, rangeUnit);
            // Sample measurement also gets the unit, device mode and limits, so raw readings are
            // interpreted against the new range.
            scalingSampleMeasurement.Unit = rangeUnit;
            scalingSampleMeasurement.DeviceMode = scalingChannelProperties.SelectedMode;
            scalingSampleMeasurement.RangeMin = scalingChannelProperties.SensorOutputMin;
            scalingSampleMeasurement.RangeMax = scalingChannelProperties.SensorOutputMax;

            // Sensor-based panels derive their scaling from the range, so it is recomputed when
            // one of them is showing.
            if (dmsSettings.Visible || sensorSettings.Visible || activeSensorSettings.Visible || tedsProperties.Visible || verbalTablePanel.Visible || verbalTableIntPanel.Visible)
                UpdateSensorRange();

            // The new range may be incomplete, so panels and buttons are enabled or disabled
            // again.
            EnDisablePanels();
        }

        /// <summary>
        /// The unit from the range control goes to every panel that shows physical values.
        /// </summary>
        private void scalingChannelProperties_PhysicalUnitChanged(object sender, EventArgs e)
        {
            var physicalUnit = scalingChannelProperties.PhysicalUnit;

            // The scaling tab also gets the dimension type, so it can list matching units.
            scalingSettingsTab.SetPhysicalUnit(scalingChannelProperties.PhysicalUnitType, physicalUnit);
            multiPointLinearisation.PhysicalUnit = polynomLinearisation.PhysicalUnit = physicalUnit;
            if (supportsDMS)
            {
                // Only the DMS panel triggers a rescale. UpdateSensorRange then acts on whichever
                // sensor panel is visible.
                dmsSettings.PhysicalUnit = physicalUnit;
                UpdateSensorRange();
            }
            if (supportsPassiveSensors)
                sensorSettings.PhysicalUnit = physicalUnit;
            if (supportsActiveSensors)
                activeSensorSettings.PhysicalUnit = physicalUnit;
            if (supportsVTab)
                verbalTablePanel.SetPhysicalUnit(scalingChannelProperties.PhysicalUnitType, physicalUnit);
            if (supportsVTabInt)
                verbalTableIntPanel.SetPhysicalUnit(scalingChannelProperties.PhysicalUnitType, physicalUnit);
        }

        /// <summary>
        /// The display name of the device mode is mapped back to a SensorMode key. If no key
        /// matches, -1 is used.
        /// </summary>
        private void scalingChannelProperties_SensorModeChanged(object sender, EventArgs e)
        {
            // Runs only when a panel that uses supply values is possible for this channel.
            if (supportsDMS || supportsPassiveSensors)
            {
                // Example: if a key's display name equals the range control's mode text, that key
                // is used. With no match, -1 is passed on. With several matches, the last key
                // found wins.
                var sensorMode = (SensorMode)(-1);
                foreach (var pair in sensorModeNames)
                {
                    if (pair.Value.Equals(scalingChannelProperties.SelectedMode)) sensorMode = pair.Key;
                }
                // Both panels get the supply values for the new device mode, visible or not.
                if (supportsDMS)
                    dmsSettings.UpdateSensorSupplyValues(sensorMode);
                if (supportsPassiveSensors)
                    sensorSettings.UpdateSensorSupplyValues(sensorMode);
            }
        }

        /// <summary>
        /// Feeds the current range into the visible sensor panel and copies its resulting factor
        /// and offset into the scaling tab. Sample measurement reads factor and offset from that
        /// tab.
        /// </summary>
        private void UpdateSensorRange()
        {
            // Accuracy and limits are read once, so all blocks below use the same snapshot.
            var accuracy = scalingChannelProperties.Accuracy;
            var max = scalingChannelProperties.SensorOutputMax;
            var min = scalingChannelProperties.SensorOutputMin;

            // Normally only the selected mode's panel is visible, so one block runs. Each block
            // that runs overwrites the scaling tab's factor and offset.
            if (supportsDMS && dmsSettings.Visible)
            {
                dmsSettings.Accuracy = accuracy;
                dmsSettings.MeasurementMax = max;
                dmsSettings.MeasurementMin = min;
                // The DMS panel recomputes from the new limits, and its factor and offset are
                // copied over afterwards.
                dmsSettings.UpdateSensorValues();
                scalingSettingsTab.ScalingFactor = dmsSettings.ScalingFactor;
                scalingSettingsTab.ScalingOffset = dmsSettings.ScalingOffset;
            }
            if (supportsPassiveSensors && sensorSettings.Visible)
            {
                sensorSettings.Accuracy = accuracy;
                sensorSettings.MeasurementMax = max;
                sensorSettings.MeasurementMin = min;
                // Same for passive sensors: limits in, recompute, factor and offset out.
                sensorSettings.UpdateSensorValues();
                scalingSettingsTab.ScalingFactor = sensorSettings.ScalingFactor;
                scalingSettingsTab.ScalingOffset = sensorSettings.ScalingOffset;
            }
            if (supportsActiveSensors && activeSensorSettings.Visible)
            {
                activeSensorSettings.Accuracy = accuracy;
                activeSensorSettings.MeasurementMax = max;
                activeSensorSettings.MeasurementMin = min;
                // Same for active sensors.
                activeSensorSettings.UpdateSensorValues();
                scalingSettingsTab.ScalingFactor = activeSensorSettings.ScalingFactor;
                scalingSettingsTab.ScalingOffset = activeSensorSettings.ScalingOffset;
            }
            if (supportsTedsSensors && tedsProperties.Visible)
            {
                // The TEDS panel takes the limits directly in its update call.
                tedsProperties.UpdateSensorValues(min, max);
                scalingSettingsTab.ScalingFactor = tedsProperties.ScalingFactor;
                scalingSettingsTab.ScalingOffset = tedsProperties.ScalingOffset;
            }
            if (supportsVTab && verbalTablePanel.Visible)
            {
                // Text tables do not use the range here. Their current factor and offset are
                // copied as they are.
                scalingSettingsTab.ScalingFactor = verbalTablePanel.ScalingFactor;
                scalingSettingsTab.ScalingOffset = verbalTablePanel.ScalingOffset;
            }
            if (supportsVTabInt && verbalTableIntPanel.Visible)
            {
                scalingSettingsTab.ScalingFactor = verbalTableIntPanel.ScalingFactor;
                scalingSettingsTab.ScalingOffset = verbalTableIntPanel.ScalingOffset;
            }
        }

        /// <summary>
        /// DMS property changes move the range to a symmetric range that best fits the bridge, and
        /// then rescale.
        /// </summary>
        private void dmsSettings_DMSPropertiesChanged(object sender, EventArgs e)
        {
            if (dmsSettings.Visible && supportsDMS)
            {
                // The range control moves to the symmetric range closest to the DMS panel's
                // optimum. The range handlers may run from this assignment.
                scalingChannelProperties.BestMatchingSymetricRange = dmsSettings.OptimumRange;
                // Recomputed after the range change, so factor and offset fit the newly chosen
                // range.
                dmsSettings.UpdateSensorValues();
                scalingSettingsTab.ScalingFactor = dmsSettings.ScalingFactor;
                scalingSettingsTab.ScalingOffset = dmsSettings.ScalingOffset;
            }
        }

        /// <summary>
        /// DMS scaling edits update the scaling tab. InitScaling then resets the tab's range and
        /// free limits to the DMS panel's values.
        /// </summary>
        private void dmsSettings_DMSScalingChanged(object sender, EventArgs e)
        {
            if (dmsSettings.Visible && supportsDMS)
            {
                scalingSettingsTab.ScalingFactor = dmsSettings.ScalingFactor;
                scalingSettingsTab.ScalingOffset = dmsSettings.ScalingOffset;
                // The factor and offset passed here are the ones just copied into the tab two
                // lines above.
                scalingSettingsTab.InitScaling(dmsSettings.SensorRangeMinValue, dmsSettings.SensorRangeMaxValue, scalingSettingsTab.ScalingFactor, scalingSettingsTab.ScalingOffset, dmsSettings.FreeSensorMin, dmsSettings.FreeSensorMax);
            }
        }

        /// <summary>
        /// A resistance change refreshes the DMS supply values for the current device mode, using
        /// the same lookup as the sensor mode handler.
        /// </summary>
        private void dmsSettings_DMSResistanceChanged(object sender, EventArgs e)
        {
            var sensorMode = (SensorMode)(-1);
            foreach (var pair in sensorModeNames)
            {
                if (pair.Value.Equals(scalingChannelProperties.SelectedMode)) sensorMode = pair.Key;
            }
            dmsSettings.UpdateSensorSupplyValues(sensorMode);
        }

        /// <summary>
        /// The handler is shared by passive and active sensor panels. Range ends are ordered before
        /// matching, because a passive sensor's optimum can come reversed.
        /// </summary>
        private void sensorSettings_SensorPropertiesChanged(object sender, EventArgs e)
        {
            if (sensorSettings.Visible && supportsPassiveSensors)
            {
                // Example: an optimum range of 5 down to -5 is matched as -5..5.
                if (sensorSettings.OptimumRangeMin > sensorSettings.OptimumRangeMax)
                    scalingChannelProperties.SetBestMatchingRange(PhysicalDimensionTypes.Voltage, sensorSettings.OptimumRangeMax, sensorSettings.OptimumRangeMin);
                else
                    scalingChannelProperties.SetBestMatchingRange(PhysicalDimensionTypes.Voltage, sensorSettings.OptimumRangeMin, sensorSettings.OptimumRangeMax);
                // Recomputed after the range match, so factor and offset fit the chosen range.
                sensorSettings.UpdateSensorValues();
                scalingSettingsTab.ScalingFactor = sensorSettings.ScalingFactor;
                scalingSettingsTab.ScalingOffset = sensorSettings.ScalingOffset;
            }
            else
            {
                // Active sensors are checked only when the passive panel is not visible.
                if (activeSensorSettings.Visible && supportsActiveSensors)
                {
                    // The active optimum is used in the order given, without the reordering the
                    // passive case does.
                    scalingChannelProperties.SetBestMatchingRange(PhysicalDimensionTypes.Voltage, activeSensorSettings.OptimumRangeMin, activeSensorSettings.OptimumRangeMax);
                    activeSensorSettings.UpdateSensorValues();
                    scalingSettingsTab.ScalingFactor = activeSensorSettings.ScalingFactor;
                    scalingSettingsTab.ScalingOffset = activeSensorSettings.ScalingOffset;
                }
            }
        }

        /// <summary>
        /// Before the passive panel initialises a sensor, it gets the supply values for the current
        /// device mode.
        /// </summary>
        private void sensorSettings_SensorInitializing(object sender, EventArgs e)
        {
            var sensorMode = (SensorMode)(-1);
            foreach (var pair in sensorModeNames)
            {
                if (pair.Value.Equals(scalingChannelProperties.SelectedMode)) sensorMode = pair.Key;
            }
            sensorSettings.UpdateSensorSupplyValues(sensorMode);
        }

        /// <summary>
        /// Only the visible text table may change the shared scaling, so a hidden panel's defaults
        /// cannot overwrite the active mode's factor.
        /// </summary>
        private void verbalTablePanel_VerbalTablePropertiesChanged(object sender, EventArgs e)
        {
            if (verbalTablePanel.Visible && supportsVTab)
            {
                scalingSettingsTab.ScalingFactor = verbalTablePanel.ScalingFactor;
                scalingSettingsTab.ScalingOffset = verbalTablePanel.ScalingOffset;
            }
        }

        /// <summary>
        /// Same rule for the integer text table.
        /// </summary>
        private void verbalTableIntPanel_VerbalTablePropertiesChanged(object sender, EventArgs e)
        {
            if (verbalTableIntPanel.Visible && supportsVTabInt)
            {
                scalingSettingsTab.ScalingFactor = verbalTableIntPanel.ScalingFactor;
                scalingSettingsTab.ScalingOffset = verbalTableIntPanel.ScalingOffset;
            }
        }

        /// <summary>
        /// Compares the combo text with each mode's resource string, the inverse of
        /// SetModeDropDown.
        /// </summary>
        private ScalingMode GetScalingModeFromString(string newSelectedMode)
        {
            ScalingMode selectedScalingMode = ScalingMode.UNDEFINED;

            if (newSelectedMode.Equals(Resources.SCALING_MODE_SCALING_2_POINT))
                selectedScalingMode = ScalingMode.Scaling;
            else if (newSelectedMode.Equals(Resources.SCALING_MODE_SCALING_2_POINT_FREE))
                selectedScalingMode = ScalingMode.ScalingFree;
            else if (newSelectedMode.Equals(Resources.SCALING_MODE_SCALING_FACTOR_OFFSET))
                selectedScalingMode = ScalingMode.ScalingFactorOffset;
            else if (newSelectedMode.Equals(Resources.SCALING_MODE_MULTIPOINT_SCALING))
                selectedScalingMode = ScalingMode.ScalingMultipoint;
            else if (newSelectedMode.Equals(Resources.SCALING_MODE_POLYNOM_SCALING))
                selectedScalingMode = ScalingMode.ScalingPolynom;
            else if (newSelectedMode.Equals(Resources.SCALING_MODE_DMS))
                selectedScalingMode = ScalingMode.StrainGage;
            else if (newSelectedMode.Equals(Resources.SCALING_MODE_PASSIVE_SENSOR))
                selectedScalingMode = ScalingMode.PassiveSensor;
            else if (newSelectedMode.Equals(Resources.SCALING_MODE_ACTIVE_SENSOR))
                selectedScalingMode = ScalingMode.ActiveSensor;
            else if (newSelectedMode.Equals(Resources.SCALING_MODE_TEDS_SENSOR))
                selectedScalingMode = ScalingMode.TedsSensor;
            else if (newSelectedMode.Equals(Resources.SCALING_MODE_VERBAL_TABLE))
                selectedScalingMode = ScalingMode.ScalingVerbalTable;
            else if (newSelectedMode.Equals(Resources.SCALING_MODE_VERBAL_TABLE_INT))
                selectedScalingMode = ScalingMode.ScalingIntVerbalTable;

            // Text that matches no mode, including an empty string, gives UNDEFINED.
            return selectedScalingMode;
        }

        /// <summary>
        /// Shows the panel of the given mode and hides the rest. UNDEFINED, SensorDatabase and
        /// other unlisted modes hide all of them.
        /// </summary>
        private void EnableScalingPanel(ScalingMode newMode)
        {
            // The three simple modes share the scaling tab, which switches its view through
            // ScalingMode.
            scalingSettingsTab.Visible = newMode == ScalingMode.Scaling || newMode == ScalingMode.ScalingFree || newMode == ScalingMode.ScalingFactorOffset;
            multiPointLinearisation.Visible = newMode == ScalingMode.ScalingMultipoint;
            polynomLinearisation.Visible = newMode == ScalingMode.ScalingPolynom;
            dmsSettings.Visible = newMode == ScalingMode.StrainGage;
            sensorSettings.Visible = newMode == ScalingMode.PassiveSensor;
            activeSensorSettings.Visible = newMode == ScalingMode.ActiveSensor;
            tedsProperties.Visible = newMode == ScalingMode.TedsSensor;
            verbalTablePanel.Visible = newMode == ScalingMode.ScalingVerbalTable;
            verbalTableIntPanel.Visible = newMode == ScalingMode.ScalingIntVerbalTable;

            // The add-sensor drop-down is offered only where the mode can be stored and the
            // channel has no TEDS id.
            if (CanAddToSensorDatabase(newMode))
            {
                ipeButtonSensorDatabase.DropDownArrowStyle = DropDownArrowStyle.Default;
                ipeButtonSensorDatabase.DropDownControl = ipePopupMenuSensorDataBase;
            }
            else
            {
                ipeButtonSensorDatabase.DropDownArrowStyle = DropDownArrowStyle.Hide;
                // Without a drop-down control the button acts as a plain button that opens the
                // database editor.
                ipeButtonSensorDatabase.DropDownControl = null;
            }
        }

        /// <summary>
        /// Sample measurement is shown for the simple, multipoint and TEDS modes, and enabled only
        /// when the channel can acquire data.
        /// </summary>
        private void EnableSampleMeasurementPanel(ScalingMode newMode)
        {
            switch (newMode)
            {
                case ScalingMode.Scaling:
                case ScalingMode.ScalingFree:
                case ScalingMode.ScalingFactorOffset:
                case ScalingMode.ScalingMultipoint:
                case ScalingMode.TedsSensor:
                    var channel = ((ScalingChannelSettings) channelSettings[selectedChannel]).SourceChannel;
                    scalingSampleMeasurement.Enabled = channel.CanAcquireData;
                    scalingSampleMeasurement.Visible = true;
                    break;
                default:
                    // Hiding does not change Enabled, so the control comes back in its old enabled
                    // state.
                    scalingSampleMeasurement.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Shows the panels for a mode and moves the device range to where that mode's sensor wants
        /// it. Unknown text is treated as two-point.
        /// </summary>
        private void EnableSelectedMode(string newSelectedMode)
        {
            // The combo text is mapped back to a mode. Unknown or empty text gives UNDEFINED.
            var newMode = GetScalingModeFromString(newSelectedMode);
            // UNDEFINED hides the range control, and every other mode shows it.
            scalingChannelProperties.Visible = newMode != ScalingMode.UNDEFINED;
            scalingChannelProperties.Enabled = true;
            // Sample control and panel visibility are set before the range steps below.
            // UpdateSensorRange acts only on visible panels.
            EnableSampleMeasurementPanel(newMode);
            EnableScalingPanel(newMode);

            switch (newMode)
            {
                case ScalingMode.Scaling:
                    // The scaling tab switches to the view of the chosen simple mode.
                    scalingSettingsTab.ScalingMode = ScalingCalculatorTabs.Scaling2Point;
                    break;
                case ScalingMode.ScalingFree:
                    scalingSettingsTab.ScalingMode = ScalingCalculatorTabs.Scaling2PointFree;
                    break;
                case ScalingMode.ScalingFactorOffset:
                    scalingSettingsTab.ScalingMode = ScalingCalculatorTabs.ScalingFactorOffset;
                    break;
                case ScalingMode.ScalingMultipoint:
                // Multipoint and polynomial modes keep the current range and scaling.
                case ScalingMode.ScalingPolynom:
                    break;
                case ScalingMode.StrainGage:
                    // The DMS optimum range is applied only when the user switches into DMS, not
                    // while loading a channel already in DMS. Otherwise a saved range would be
                    // replaced.
                    if (!channelChanging && selectedMode != ScalingMode.StrainGage)
                    {
                        double optimumRange = dmsSettings.OptimumRange;
                        // The range control moves to the symmetric range closest to the DMS
                        // panel's optimum.
                        scalingChannelProperties.BestMatchingSymetricRange = optimumRange;
                    }
                    // Recomputes the DMS scaling for the current range, also when loading a
                    // channel that is already in DMS mode.
                    UpdateSensorRange();
                    break;
                case ScalingMode.PassiveSensor:
                    // The passive sensor's optimum voltage range selects the device range, in the
                    // order the panel gives it.
                    scalingChannelProperties.SetBestMatchingRange(PhysicalDimensionTypes.Voltage, sensorSettings.OptimumRangeMin, sensorSettings.OptimumRangeMax);
                    UpdateSensorRange();
                    break;
                case ScalingMode.ActiveSensor:
                    // The same for active sensors.
                    scalingChannelProperties.SetBestMatchingRange(PhysicalDimensionTypes.Voltage, activeSensorSettings.OptimumRangeMin, activeSensorSettings.OptimumRangeMax);
                    UpdateSensorRange();
                    break;
                case ScalingMode.TedsSensor:
                    // The channel is read here because TEDS uses values stored on it rather than
                    // panel values.
                    var channel = (ScalingChannelSettings)channelSettings[selectedChannel];
                    // TEDS mode restores the range and unit stored on the channel.
                    scalingChannelProperties.SetBestMatchingRange(channel.SensorRangeUnitType, channel.SensorRangeMinValue, channel.SensorRangeMaxValue);
                    UpdateSensorRange();
                    // The unit is set after the range, from the channel's stored unit.
                    scalingChannelProperties.PhysicalUnit = channel.PhysicalUnit;
                    break;
                case ScalingMode.ScalingVerbalTable:
                case ScalingMode.ScalingIntVerbalTable:
                    break;
                default:
                    // Unknown or empty text records two-point as the selected mode.
                    newMode = ScalingMode.Scaling;
                    break;
            }
            // The field changes only at the end, so the DMS check above still sees the previous
            // mode.
            selectedMode = newMode;
            // Same visibility rule as in InitializeChannel, so the database button also disappears
            // when the user switches to TEDS.
            layoutControlItem3.Visibility = supportsSensorDataBase && (selectedMode != ScalingMode.TedsSensor) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// Mode combo changes are only checked against the old mode when a control has focus, so
        /// programmatic changes skip the check. An invalid text table keeps its mode selected, and
        /// the user cannot leave it.
        /// </summary>
        private void ipeComboBoxEditScalingMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ActiveControl != null)   //only validate if there is a user action
            {
                // Only user changes reach this block. Changes made from code while focus is
                // elsewhere skip the check.
                var channel = (ScalingChannelSettings)channelSettings[selectedChannel];
                var newSelectedMode = ipeComboBoxEditScalingMode.EditValue.ToString();
                var newScalingMode = GetScalingModeFromString(newSelectedMode);
                // Reselecting the mode the channel already has does nothing, not even a panel
                // refresh.
                if (newScalingMode == channel.SelectedMode)
                    return;

                switch (channel.SelectedMode)
                {
                    case ScalingMode.ScalingVerbalTable:
                        if (!verbalTablePanel.IsTableValid)
                        {
                            // The reselection raises this handler again. That call finds the
                            // channel's own mode and returns at once.
                            SetModeDropDown(ScalingMode.ScalingVerbalTable);
                            return;
                        }
                        break;
                    case ScalingMode.ScalingIntVerbalTable:
                        if (!verbalTableIntPanel.IsTableValid)
                        {
                            SetModeDropDown(ScalingMode.ScalingIntVerbalTable);
                            return;
                        }
                        break;
                }
            }

            // Normally the combo has a selection. It can be empty right after the mode list was
            // rebuilt.
            if (ipeComboBoxEditScalingMode.SelectedIndex >= 0)
            {
                var newSelectedMode = ipeComboBoxEditScalingMode.EditValue.ToString();
                EnableSelectedMode(newSelectedMode);
            }
            else
            {
                // With no selection the mode resolves to UNDEFINED, which hides the range control.
                EnableSelectedMode("");
            }

            // While a channel loads or a sensor is applied, the channel is not written back from
            // partially set panels.
            if (channelChanging) return;
 
            // From here on the change came from the user, or from code outside a channel load.
            ScalingChannelSettings tempChannel = (ScalingChannelSettings)channelSettings[selectedChannel];
            // Writes the panels back with missing tables seeded, so the channel's mode and
            // Modified flag follow the switch.
            UpdateChannelSettings(ref tempChannel, true);

            // Sample measurement gets the scaling and table of the newly chosen mode.
            UpdateSampleMeasurementSettings();
 
            // Only the simple linear modes are remembered as the fallback for modes that become
            // unavailable.
            switch (tempChannel.SelectedMode)
            {
                case ScalingMode.Scaling:
                case ScalingMode.ScalingFree:
                case ScalingMode.ScalingFactorOffset:
                    // Only the three simple modes become the fallback mode.
                    LastSelectedSimpleScalingMode = tempChannel.SelectedMode;
                    break;
            }
            // The range control learns the channel's mode as just written back.
            ScalingModeChanged(tempChannel);
            // The range control gets the physical range of the new mode for unit conversion.
            UpdatePhysicalRangeForUnitConversion();
        }

        /// <summary>
        /// Forwards a new measured value to the scaling tab and the multipoint panel, in that
        /// order, both visible or not.
        /// </summary>
        private void scalingSampleMeasurement_MeasuredValueChanged(object sender, EventArgs e)
        {
            // scaling
            scalingSettingsTab.MeasuredValueChanged.Invoke();

            // multi-point
            multiPointLinearisation.MeasuredValueChanged.Invoke();
        }

        # endregion

        /// <summary>
        /// Copies the device mode, range and physical unit from the range control. It returns
        /// whether any of them changed.
        /// </summary>
        private bool UpdateChannelGeneralSettings(ref ScalingChannelSettings channel)
        {
            // Each field is compared exactly and copied only when it differs. The result reports
            // whether any of them changed.
            bool modified = false;
            if (channel.DeviceMode != scalingChannelProperties.SelectedMode)
            {
                // The device mode is the display text of the range control's mode, compared as a
                // string.
                channel.DeviceMode = scalingChannelProperties.SelectedMode;
                modified = true;
            }

            // Range ends are compared exactly, so any change in the device limits counts.
            if (channel.SensorRangeMinValue != scalingChannelProperties.SensorOutputMin)
            {
                channel.SensorRangeMinValue = scalingChannelProperties.SensorOutputMin;
                modified = true;
            }

            if (channel.SensorRangeMaxValue != scalingChannelProperties.SensorOutputMax)
            {
                channel.SensorRangeMaxValue = scalingChannelProperties.SensorOutputMax;
                modified = true;
            }

            // The range unit and its dimension type are copied separately, so a range with the
            // same limits but another unit still counts.
            if (channel.SensorRangeUnit != scalingChannelProperties.SelectedRange.Unit)
            {
                channel.SensorRangeUnit = scalingChannelProperties.SelectedRange.Unit;
                modified = true;
            }

            if (channel.SensorRangeUnitType != scalingChannelProperties.SelectedRange.PhysicalDimension)
            {
                channel.SensorRangeUnitType = scalingChannelProperties.SelectedRange.PhysicalDimension;
                modified = true;
            }

            // The physical unit is compared as text.
            if (channel.PhysicalUnit != scalingChannelProperties.PhysicalUnit)
            {
                channel.PhysicalUnit = scalingChannelProperties.PhysicalUnit;
                modified = true;
            }
            return modified;
        }

        /// <summary>
        /// Decides whether a new edit value counts as a change, so rounding noise does not mark a
        /// channel modified. A NaN old value against a real new value is always a change. Below the
        /// absolute threshold eps the difference is ignored. Above it, only a relative difference
        /// over 1e-7 counts. Example: v1 = 1000, v2 = 1000.00005 gives abs = 5e-5 and rel = 5e-8,
        /// which is not a change.
        /// </summary>
        private static bool DoubleValuesDiffer(double v1, double v2, double eps)
        {
            // A NaN new value against a real old value does not take this branch. It falls through
            // to the relative test, where every comparison with NaN is false.
            if (double.IsNaN(v1) && !double.IsNaN(v2))
                return true;
            // Example: v1 = 0 and v2 = 1e-15 with eps 1e-14 give no change. v1 = 0 and v2 = 1e-10
            // give abs 1e-10 over eps, rel 1, so a change.
            double abs = Math.Abs(v1 - v2);
            double rel = 0.0;
            // rel stays 0 while abs is within eps. That also keeps the division away from the case
            // where both values are zero.
            if (abs > eps)
                rel = abs / Math.Max(Math.Abs(v1), Math.Abs(v2));

            // A NaN result in rel makes the comparison false, so such a pair does not count as a
            // change.
            return rel > 1e-7;
        }

        /// <summary>
        /// Aktualisiert alle Settings für Lineare, Multipoint und Polynomische Skalierungen
        /// </summary>
        /// <param name="channel">Kanaldaten</param>
        private bool UpdateScalingSettings(ref ScalingChannelSettings channel)
        {
            // Device mode, range and unit come first. The tolerance-based scaling checks are added
            // to that result.
            bool modified = UpdateChannelGeneralSettings(ref channel);

            // The threshold 1e-14 is tiny, so almost any difference goes on to the relative test
            // with its 1e-7 limit.
            if (DoubleValuesDiffer(channel.ScalingFactor, scalingSettingsTab.ScalingFactor, 1e-14))
            {
                // A channel with a TEDS id keeps its factor. A different value in the tab is
                // ignored and does not count as a modification.
                if (channel.TedsId < 1)
                {
                    channel.ScalingFactor = scalingSettingsTab.ScalingFactor;
                    modified = true;
                }
            }

            if (DoubleValuesDiffer(channel.ScalingOffset, scalingSettingsTab.ScalingOffset, 1e-14))
            {
                if (channel.TedsId < 1)
                {
                    channel.ScalingOffset = scalingSettingsTab.ScalingOffset;
                    modified = true;
                }
            }

            // Free limits are written regardless of mode or TEDS id.
            if (DoubleValuesDiffer(channel.FreeSensorMin, scalingSettingsTab.FreeSensorMin, 1e-14))
            {
                channel.FreeSensorMin = scalingSettingsTab.FreeSensorMin;
                modified = true;
            }

            if (DoubleValuesDiffer(channel.FreeSensorMax, scalingSettingsTab.FreeSensorMax, 1e-14))
            {
                channel.FreeSensorMax = scalingSettingsTab.FreeSensorMax;
                modified = true;
            }

            // Every channel with multipoint support gets the panel's table, whatever mode is
            // selected.
            if (supportsMultipointLinearisation)
            {
                if (CompareMultipointArrays(multiPointLinearisation.LinearizationValues, channel.LinearizationValues))
                {
                    // The channel takes the panel's array itself, not a copy.
                    channel.LinearizationValues = multiPointLinearisation.LinearizationValues;
                    modified = true;
                }
            }

            if (supportsPolynomLinearisation)
            {
                // The same applies to the polynomial coefficients. Trailing zeros do not count as
                // a change.
                if (ComparePolynomArrays(polynomLinearisation.PolynomCoefficients, channel.PolynomCoefficients))
                {
                    channel.PolynomCoefficients = polynomLinearisation.PolynomCoefficients;
                    modified = true;
                }
            }

            // Both text-table panels share one channel table and one default text. A change in one
            // is mirrored into the other.
            if (supportsVTab && channel.SelectedMode == ScalingMode.ScalingVerbalTable)
            {
                // CompareVerbalTable returns true when the tables differ.
                if (CompareVerbalTable(verbalTablePanel.VerbalTable, channel.VerbalTable))
                {
                    channel.VerbalTable = verbalTablePanel.VerbalTable;
                    modified = true;
                    if (supportsVTabInt)
                        verbalTableIntPanel.VerbalTable = channel.VerbalTable;
                }
                // Covers a default text set to null and any changed non-null text.
                if ((verbalTablePanel.DefaultText == null && channel.DefaultText != null) ||
                    (verbalTablePanel.DefaultText != null && !verbalTablePanel.DefaultText.Equals(channel.DefaultText)))
                {
                    channel.DefaultText = verbalTablePanel.DefaultText;
                    modified = true;
                    if (supportsVTabInt)
                        verbalTableIntPanel.DefaultText = channel.DefaultText;
                }
            }
            else if (supportsVTabInt && channel.SelectedMode == ScalingMode.ScalingIntVerbalTable)
            {
                if (CompareVerbalTable(verbalTableIntPanel.VerbalTable, channel.VerbalTable))
                {
                    // Mirror case: the integer table changed and the plain panel follows it.
                    channel.VerbalTable = verbalTableIntPanel.VerbalTable;
                    modified = true;
                    if (supportsVTab)
                        verbalTablePanel.VerbalTable = channel.VerbalTable;
                }

                if ((verbalTableIntPanel.DefaultText == null && channel.DefaultText != null) ||
                    (verbalTableIntPanel.DefaultText != null && !verbalTableIntPanel.DefaultText.Equals(channel.DefaultText)))
                {
                    channel.DefaultText = verbalTableIntPanel.DefaultText;
                    modified = true;
                    if (supportsVTab)
                        verbalTablePanel.DefaultText = channel.DefaultText;
                }
            }
            // The result tells the caller whether to set the channel's Modified flag.
            return modified;
        }

        /// <summary>
        /// Returns true when the two coefficient lists differ, with trailing zeros ignored.
        /// Example: {1, 2, 0, 0} and {1, 2} count as equal. This matters because the polynomial
        /// panel always holds nine slots, while a channel may store only as many coefficients as it
        /// needs.
        /// </summary>
        private static bool ComparePolynomArrays(double[] newCoeff, double[] oldCoeff)
        {
            // Stays false unless the trimmed lengths differ or a coefficient differs.
            bool modified = false;

            // Null arrays count as length 0.
            int newLen = newCoeff != null ? newCoeff.Length : 0;
            int oldLen = oldCoeff != null ? oldCoeff.Length : 0;

            // Trims trailing zero coefficients on both sides before the lengths are compared. A
            // null array counts as length 0, so null and an all-zero array are equal.
            while (newLen > 0 && newCoeff[newLen - 1] == 0.0)
                newLen--;
            while (oldLen > 0 && oldCoeff[oldLen - 1] == 0.0)
                oldLen--;

            // Example: {1, 2, 0} and {1, 3} trim to two entries each and differ at index 1, so the
            // result is true.
            if (newLen == oldLen)
            {
                for (int i = 0; i < newLen; i++)
                {
                    // Exact comparison, without tolerance.
                    if (newCoeff[i] != oldCoeff[i])
                    {
                        modified = true;
                        break;
                    }
                }
            }
            else
            {
                modified = true;
            }

            return modified;
        }

        /// <summary>
        /// Returns true when the point tables differ in count or in any X or Y value. A null table
        /// counts as zero points, so null and an empty array are equal. Values are compared
        /// exactly, with no tolerance.
        /// </summary>
        private static bool CompareMultipointArrays(double[,] newValues, double[,] oldValues)
        {
            // Length / 2 is the row count of an [N,2] table.
            var newValCount = newValues != null ? newValues.Length / 2 : 0;
            var oldValCount = oldValues != null ? oldValues.Length / 2 : 0;
            // A different point count counts as a change before any value is compared.
            if (newValCount != oldValCount) return true;

            var isModified = false;
            for (var i = 0; i < newValCount; i++)
            {
                // Columns are compared separately, and the loop stops at the first difference.
                if (newValues[i, 0] != oldValues[i, 0])
                {
                    isModified = true;
                    break;
                }
                if (newValues[i, 1] != oldValues[i, 1])
                {
                    isModified = true;
                    break;
                }
            }

            return isModified;
        }

        /// <summary>
        /// Returns true when the tables differ in length or in any entry's SensorMin, SensorMax or
        /// DisplayText. A null table equals an empty one. Each DisplayText in the new table must be
        /// non-null, because Equals is called on it.
        /// </summary>
        private static bool CompareVerbalTable(IVTabRangeEntry[] newValues, IVTabRangeEntry[] oldValues)
        {
            // Null counts as zero entries, so null and an empty array compare equal.
            var newValCount = newValues != null ? newValues.Length : 0;
            var oldValCount = oldValues != null ? oldValues.Length : 0;

            if (newValCount != oldValCount) return true;

            bool isModified = false;
            for (int i = 0; i < newValCount; i++)
            {
                // Range bounds are compared exactly.
                if (newValues[i].SensorMin != oldValues[i].SensorMin)
                {
                    isModified = true;
                    break;
                }
                if (newValues[i].SensorMax != oldValues[i].SensorMax)
                {
                    isModified = true;
                    break;
                }
                // The old entry's DisplayText may be null, but the new one must not be.
                if (!newValues[i].DisplayText.Equals(oldValues[i].DisplayText))
                {
                    isModified = true;
                    break;
                }
            }
            return isModified;
        }

        /// <summary>
        /// Copies every DMS field that differs exactly from the panel. In strain-gauge mode it runs
        /// after UpdateScalingSettings, so the DMS panel's free limits overwrite the scaling tab's.
        /// </summary>
        private bool UpdateDMSSettings(ref ScalingChannelSettings channel)
        {
            var modified = false;
            if (channel.Resistance != dmsSettings.Resistance)
            {
                channel.Resistance = dmsSettings.Resistance;
                modified = true;
            }

            // Read once into a local, then compared and copied.
            var symetric = dmsSettings.DMSSupplySymetric;
            if (channel.DMSSupplySymetric != symetric)
            {
                channel.DMSSupplySymetric = symetric;
                modified = true;
            }

            var supply = dmsSettings.DMSSupply;
            if (channel.DMSSupply != supply)
            {
                channel.DMSSupply = supply;
                modified = true;
            }

            if (channel.KFactor != dmsSettings.KFactor)
            {
                channel.KFactor = dmsSettings.KFactor;
                modified = true;
            }

            if (channel.EpsilonMax != dmsSettings.EpsilonMax)
            {
                channel.EpsilonMax = dmsSettings.EpsilonMax;
                modified = true;
            }

            if (channel.BridgeType != dmsSettings.BridgeType)
            {
                channel.BridgeType = dmsSettings.BridgeType;
                modified = true;
            }

            if (channel.BridgeFactor != dmsSettings.BridgeFactor)
            {
                channel.BridgeFactor = dmsSettings.BridgeFactor;
                modified = true;
            }

            if (channel.LateralStrainFactor != dmsSettings.LateralStrainFactor)
            {
                channel.LateralStrainFactor = dmsSettings.LateralStrainFactor;
                modified = true;
            }

            // Free limits are compared exactly here, while the scaling section uses a tolerance.
            if (channel.FreeSensorMin != dmsSettings.FreeSensorMin)
            {
                channel.FreeSensorMin = dmsSettings.FreeSensorMin;
                modified = true;
            }

            if (channel.FreeSensorMax != dmsSettings.FreeSensorMax)
            {
                channel.FreeSensorMax = dmsSettings.FreeSensorMax;
                modified = true;
            }

            return modified;
        }

        /// <summary>
        /// Copies each passive-sensor field that differs exactly from the panel, and reports
        /// whether any did.
        /// </summary>
        private bool UpdateSensorSettings(ref ScalingChannelSettings channel)
        {
            var modified = false;

            if (channel.SensorSensitivity != sensorSettings.SensorSensitivity)
            {
                channel.SensorSensitivity = sensorSettings.SensorSensitivity;
                modified = true;
            }
            // The reference value of the sensitivity is kept alongside the sensitivity.
            if (channel.SensorSensitivityPhysicalReferenceValue != sensorSettings.SensorSensitivityPhysicalReferenceValue)
            {
                channel.SensorSensitivityPhysicalReferenceValue = sensorSettings.SensorSensitivityPhysicalReferenceValue;
                modified = true;
            }
            if (channel.SensorSupply != sensorSettings.SensorSupply)
            {
                channel.SensorSupply = sensorSettings.SensorSupply;
                modified = true;
            }
            if (channel.SensorSupplySymetric != sensorSettings.SensorSupplySymetric)
            {
                channel.SensorSupplySymetric = sensorSettings.SensorSupplySymetric;
                modified = true;
            }

            if (channel.SensorPhysicalMin != sensorSettings.SensorPhysicalMin)
            {
                channel.SensorPhysicalMin = sensorSettings.SensorPhysicalMin;
                modified = true;
            }
            if (channel.SensorPhysicalMax != sensorSettings.SensorPhysicalMax)
            {
                channel.SensorPhysicalMax = sensorSettings.SensorPhysicalMax;
                modified = true;
            }
            // The ratiometric flag and the unipolar-on-symmetric flag are stored as well, because
            // database export reads them.
            if (channel.SensorIsRatiometric != sensorSettings.SensorIsRatiometric)
            {
                channel.SensorIsRatiometric = sensorSettings.SensorIsRatiometric;
                modified = true;
            }
            if (channel.UnipolarSensorSupplySymetric != sensorSettings.UnipolarSensorSupplySymetric)
            {
                channel.UnipolarSensorSupplySymetric = sensorSettings.UnipolarSensorSupplySymetric;
                modified = true;
            }
            return modified;
        }

        /// <summary>
        /// Active sensors store only sensitivity and physical ends, with no supply.
        /// </summary>
        private bool UpdateActiveSensorSettings(ref ScalingChannelSettings channel)
        {
            var modified = false;

            if (channel.SensorSensitivity != activeSensorSettings.SensorSensitivity)
            {
                channel.SensorSensitivity = activeSensorSettings.SensorSensitivity;
                modified = true;
            }
            if (channel.SensorSensitivityPhysicalReferenceValue != activeSensorSettings.SensorSensitivityPhysicalReferenceValue)
            {
                channel.SensorSensitivityPhysicalReferenceValue = activeSensorSettings.SensorSensitivityPhysicalReferenceValue;
                modified = true;
            }

            if (channel.SensorPhysicalMin != activeSensorSettings.SensorPhysicalMin)
            {
                channel.SensorPhysicalMin = activeSensorSettings.SensorPhysicalMin;
                modified = true;
            }
            if (channel.SensorPhysicalMax != activeSensorSettings.SensorPhysicalMax)
            {
                channel.SensorPhysicalMax = activeSensorSettings.SensorPhysicalMax;
                modified = true;
            }

            return modified;
        }

        /// <summary>
        /// For TEDS, only a physical unit that differs from the sensor's own unit counts as a
        /// change. A missing sensor unit is a change when the channel has a unit.
        /// </summary>
        private bool UpdateTedsSensorSettings(ref ScalingChannelSettings channel)
        {
            // A channel without TEDS data never counts as changed here.
            if (channel.TedsProperties == null)
                return false;
            // Example: no sensor unit and a channel unit "bar" count as a change. No unit on
            // either side does not.
            if (channel.TedsProperties.SensorPhysicalUnit == null)
                return channel.PhysicalUnit != null;
            // Example: sensor unit "bar" and channel unit "kPa" count as a change. This method
            // only reports it and writes nothing.
            if (!channel.TedsProperties.SensorPhysicalUnit.Equals(channel.PhysicalUnit))
                return true;
            return false;

        }

        /// <summary>
        /// Writes every panel back into the channel and returns whether the result is valid. The
        /// channel's mode is taken from the visible panel. When initMultipointIfMissing is true, an
        /// empty multipoint table is filled from the linear scaling.
        /// </summary>
        private bool UpdateChannelSettings(ref ScalingChannelSettings channel, bool initMultipointIfMissing)
        {
            // update scaling settings
            bool modified = UpdateScalingSettings(ref channel);

            // update DMS settings
            if (supportsDMS && selectedMode == ScalingMode.StrainGage)
                modified |= UpdateDMSSettings(ref channel);

            // update Passive Sensor settings
            if (supportsPassiveSensors && selectedMode == ScalingMode.PassiveSensor)
                modified |= UpdateSensorSettings(ref channel);

            // update Active Sensor settings
            if (supportsActiveSensors && selectedMode == ScalingMode.ActiveSensor)
                modified |= UpdateActiveSensorSettings(ref channel);

            //update TEDS sensor settings
            if (supportsTedsSensors && selectedMode == ScalingMode.TedsSensor)               
                modified |= UpdateTedsSensorSettings(ref channel);

            // check for Modifications
            if (modified)
                channel.Modified = true;

            // update channel settings
            if (dmsSettings.Visible)
                channel.SelectedMode = ScalingMode.StrainGage;
            else if (activeSensorSettings.Visible)
            {
                // The optimum range becomes the free limits after the Modified check, so these
                // writes alone do not mark the channel modified.
                channel.SelectedMode = ScalingMode.ActiveSensor;
                channel.FreeSensorMin = activeSensorSettings.OptimumRangeMin;
                channel.FreeSensorMax = activeSensorSettings.OptimumRangeMax;
            }
            else if (sensorSettings.Visible)
            {
                // The same for passive sensors.
                channel.SelectedMode = ScalingMode.PassiveSensor;
                channel.FreeSensorMin = sensorSettings.OptimumRangeMin;
                channel.FreeSensorMax = sensorSettings.OptimumRangeMax;
            }
            else if (tedsProperties.Visible)
                channel.SelectedMode = ScalingMode.TedsSensor;
            else if (scalingSettingsTab.Visible)
            {
                // The scaling tab serves three modes, so the dialog's selected mode decides which
                // one is stored.
                switch (selectedMode)
                {
                    case ScalingMode.Scaling:
                        channel.SelectedMode = ScalingMode.Scaling;
                        break;
                    case ScalingMode.ScalingFree:
                        channel.SelectedMode = ScalingMode.ScalingFree;
                        break;
                    case ScalingMode.ScalingFactorOffset:
                        channel.SelectedMode = ScalingMode.ScalingFactorOffset;
                        break;
                    default:
                        channel.SelectedMode = ScalingMode.Scaling;
                        break;
                }
            }
            else if (multiPointLinearisation.Visible)
            {
                // Seeding is only requested on channel switches, mode changes and cancel. OK
                // passes false.
                if (initMultipointIfMissing)
                {
                    // Example: range 0..10 with factor 2 and offset 1 seeds {(0,1), (10,21)}.
                    if (multiPointLinearisation.LinearizationValues.Length < 1)
                    {
                        // Example: range 0..10 with factor 2 and offset 1 seeds the panel with
                        // {(0,1), (10,21)}.
                        double minX = channel.SensorRangeMinValue;
                        double maxX = channel.SensorRangeMaxValue;
                        double minY = channel.ScalingFactor * minX + channel.ScalingOffset;
                        double maxY = channel.ScalingFactor * maxX + channel.ScalingOffset;
                        multiPointLinearisation.LinearizationValues = new[,] { { minX, minY }, { maxX, maxY } };
                    }
                }
                // The channel's table itself is seeded later, in IsMultipointLinearizationValid,
                // when it is empty.
                channel.SelectedMode = ScalingMode.ScalingMultipoint;
            }
            else if (polynomLinearisation.Visible)
            {
                // An empty polynomial panel is seeded with {offset, factor}, the linear scaling as
                // a polynomial.
                if (polynomLinearisation.PolynomCoefficients.Length < 1)
                    polynomLinearisation.PolynomCoefficients = new[] { channel.ScalingOffset, channel.ScalingFactor };
                channel.SelectedMode = ScalingMode.ScalingPolynom;
            }
            else if (verbalTablePanel.Visible)
            {
                // Text-table modes come last in the chain. The first visible panel in this chain
                // decides the mode.
                channel.SelectedMode = ScalingMode.ScalingVerbalTable;
            }
            else if (verbalTableIntPanel.Visible)
            {
                channel.SelectedMode = ScalingMode.ScalingIntVerbalTable;
            }

            // An unresolved mode is stored as two-point, so the channel never keeps UNDEFINED.
            if (channel.SelectedMode == ScalingMode.UNDEFINED)
                channel.SelectedMode = ScalingMode.Scaling;

            //Reset Sensor information eventually
            if (channel.SelectedSensor == null)
            {
                // With no association, any sensor name fields left on the channel are cleared.
                channel.ClearSensor();
                ipeLabelSelectedSensorDbEntry.Text = string.Empty;
            }
            else if(SettingsDifferFromSensorDatabaseEntry(channel.SelectedSensor))
            {
                // Edited settings that no longer reproduce the database entry drop the association
                // completely.
                channel.ClearSensor();
                channel.SelectedSensor = null;
                ipeLabelSelectedSensorDbEntry.Text = string.Empty;
            }
            else
            {
                // A matching association refreshes the channel's manufacturer, name and serial
                // from the entry.
                channel.SetSensor(channel.SelectedSensor.Manufacturer, channel.SelectedSensor.SensorName, channel.SelectedSensor.SensorSerialNumber);
                ipeLabelSelectedSensorDbEntry.Text = UniqueSensorName(channel.SelectedSensor);
            }
            // TEDS channels keep their sensor identity even if the association above was cleared.
            if (channel.TedsId != 0)
            {
                // TEDS channels set their identity again from their own fields, which ClearSensor
                // may have emptied.
                channel.SetSensor(channel.SensorManufacturer, channel.SensorName, channel.SensorSerialNumber);
            }
            // The result is validity, not modification. Callers block OK or channel switches on
            // false.
            switch (channel.SelectedMode)
            {
                case ScalingMode.ScalingMultipoint:
                    // Validation also normalises the channel's table and replaces its factor and
                    // offset.
                    return IsMultipointLinearizationValid(ref channel, initMultipointIfMissing);
                case ScalingMode.ScalingPolynom:
                    return IsPolynomLinearizationValid(ref channel);
                case ScalingMode.Scaling:
                case ScalingMode.ScalingFree:
                case ScalingMode.ScalingFactorOffset:
                case ScalingMode.StrainGage:
                case ScalingMode.ActiveSensor:
                case ScalingMode.PassiveSensor:
                case ScalingMode.SensorDatabase:
                case ScalingMode.TedsSensor:
                case ScalingMode.ScalingVerbalTable:
                case ScalingMode.ScalingIntVerbalTable:
                    // If the source channel has no scaling factor (NaN), linear modes are accepted
                    // as they are. Otherwise a factor of zero, infinity or NaN is rejected.
                    if (double.IsNaN(channel.SourceChannel.ScalingFactor))
                        return true;
                    // Example: a source with factor 1 and a channel factor of 0 is rejected.
                    if (channel.ScalingFactor == 0 || double.IsInfinity(channel.ScalingFactor) || double.IsNaN(channel.ScalingFactor))
                        return false;

                    if (channel.SelectedMode == ScalingMode.ScalingVerbalTable)
                    {
                        // Text-table modes also need the panel's own table check.
                        if (!verbalTablePanel.IsTableValid)
                            return false;
                    }
                    else if (channel.SelectedMode == ScalingMode.ScalingIntVerbalTable)
                    {
                        if (!verbalTableIntPanel.IsTableValid)
                            return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Validates and normalises the channel's table, then sets factor and offset from it. An
        /// empty table always returns false. It is seeded from the linear scaling first if
        /// requested.
        /// </summary>
        private static bool IsMultipointLinearizationValid(ref ScalingChannelSettings channel, bool initMultipointIfMissing)
        {

             //Initialize to two values if no values are already definded
            if (channel.LinearizationValues == null || channel.LinearizationValues.Length == 0)
            {
                // An empty table is seeded when requested, but this call still returns false, so
                // the caller sees it as invalid this time.
                if (initMultipointIfMissing)
                {
                    double minX = channel.SensorRangeMinValue;
                    double maxX = channel.SensorRangeMaxValue;
                    double minY = channel.ScalingFactor * minX + channel.ScalingOffset;
                    double maxY = channel.ScalingFactor * maxX + channel.ScalingOffset;
                    // Example: range -5..5 with factor 10 and offset 0 seeds {(-5,-50), (5,50)}.
                    channel.LinearizationValues = new[,] { { minX, minY }, { maxX, maxY } };
                }
                return false;
            }

            // The points go through the sampling list, and any point it rejects makes the whole
            // table invalid.
            SamplingPointList points = new SamplingPointList();
            bool pointsValid = true;
            int noOfLinearizationPoints = channel.LinearizationValues.Length / 2;
            for (int i = 0; i < noOfLinearizationPoints; i++)
                pointsValid &= points.AddSamplingPoint(channel.LinearizationValues[i, 0], channel.LinearizationValues[i, 1]);
            if (!pointsValid)
                return false;

            // The table is rebuilt from the sampling list, so the stored rows follow that list's
            // order and values.
            int newLength = noOfLinearizationPoints;
            // A new array replaces the channel's table, built row by row from the list.
            channel.LinearizationValues = new double[newLength, 2];
            for (int i = 0; i < newLength; i++)
            {
                channel.LinearizationValues[i, 0] = points[i].X;
                channel.LinearizationValues[i, 1] = points[i].Y;
            }

            //calculate factor & offset
            double factor;
            double offset;
            // The factor and offset of the table are fitted over the channel's stored range ends.
            if (!CalculateFactorOffsetFromLinearizationTable(channel.LinearizationValues, channel.SensorRangeMinValue, channel.SensorRangeMaxValue, out factor, out offset))
                return false;
            // Only a successful fit overwrites the channel's linear scaling.
            channel.ScalingFactor = factor;
            channel.ScalingOffset = offset;
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="litearizationTable">[N,2] containing X and Y</param>
        /// <param name="minX">Min X for scaling factor and offset evaluation</param>
        /// <param name="maxX">Max X for scaling factor and offset evaluation</param>
        /// <param name="factor">factor</param>
        /// <param name="offset">offset</param>
        /// <returns>Is calculation valid</returns>
        public static bool CalculateFactorOffsetFromLinearizationTable(double[,] litearizationTable, double minX, double maxX, out double factor, out double offset)
        {
            // These defaults are what the out parameters hold whenever the method returns false.
            factor = 1.0;
            offset = 0.0;

            // Length of an [N,2] array is 2N, so this is the row count.
            int len = litearizationTable.Length / 2;
            // Fewer than two points cannot define a slope.
            if (len < 2)   //Minimal 2 Points
                return false;

            // The same sampling-list check as in IsMultipointLinearizationValid. The list also
            // serves the interpolation below.
            SamplingPointList points = new SamplingPointList();
            bool pointsValid = true;
            for (int i = 0; i < len; i++)
                pointsValid &= points.AddSamplingPoint(litearizationTable[i, 0], litearizationTable[i, 1]);
            if (!pointsValid)
                return false;

            // Walks the Y column to find the direction and check strict monotony. Runs of equal
            // successive Y values are skipped, so {0, 0, 1, 2} still counts as increasing.
            double lastValue = litearizationTable[0, 1];
            bool unique = true;
            bool monoton = true;
            bool increasing = false;
            bool firstValueSet = false;
            // Starts at the second row, comparing each Y with the last distinct Y seen.
            for (int i = 1; i < len; i++)
            {
                //Skip successive equal values
                if (litearizationTable[i, 1] == lastValue)
                    continue;
                // Once any Y value differs from the first, the table is no longer "unique",
                // meaning all its Y values are not identical. A flat table cannot give a usable
                // slope.
                unique = false;

                //Determine direction and check monotony
                if(!firstValueSet)
                {
                    // The first Y that differs from the start sets the direction for the rest of
                    // the table.
                    increasing = litearizationTable[i, 1] > lastValue;
                    firstValueSet = true;
                    lastValue = litearizationTable[i, 1];
                }
                else
                {
                    if (increasing)
                    {
                        // In a rising table, any later Y at or below the last distinct value
                        // breaks monotony. Example: Y values 0, 2, 1 are not monotonic.
                        if (litearizationTable[i, 1] <= lastValue)
                        {
                            monoton = false;
                            break;
                        }
                    }
                    else
                    {
                        if (litearizationTable[i, 1] >= lastValue)
                        {
                            monoton = false;
                            break;
                        }
                    }
                    lastValue = litearizationTable[i, 1];
                }
            }
            // A table whose Y values are all equal fails, because it has no slope.
            if (unique)
                return false;

            // Extremes start at the opposite ends of the double range, so the first row always
            // replaces them.
            double minPhysX = double.MaxValue;
            double maxPhysX = double.MinValue;
            double minMeasY = double.MaxValue;
            double maxMeasY = double.MinValue;

            // For a non-monotonic table the line is fitted to the Y extremes across the widest X
            // span. That span is the table's own X range widened by minX/maxX. Example: an
            // increasing table with Y from 0 to 10 over X widened to 0..5 gives factor = 10 / 5 =
            // 2 and offset = 0.
            if (!monoton)
            {
                for (int i = 0; i < len; i++)
                {
                    if (minPhysX > litearizationTable[i, 0])
                        minPhysX = litearizationTable[i, 0];
                    if (maxPhysX < litearizationTable[i, 0])
                        maxPhysX = litearizationTable[i, 0];
                    if (minMeasY > litearizationTable[i, 1])
                        minMeasY = litearizationTable[i, 1];
                    if (maxMeasY < litearizationTable[i, 1])
                        maxMeasY = litearizationTable[i, 1];
                }
                if (minPhysX > minX)
                    minPhysX = minX;
                if (maxPhysX < maxX)
                    maxPhysX = maxX;

                // The direction comes from the first two distinct Y values. A falling table gets a
                // negative slope anchored at the largest Y. Example: Y 10 down to 0 over X 0..5
                // gives factor = -2 and offset = 10.
                if (increasing)
                {
                    factor = (maxMeasY - minMeasY) / (maxPhysX - minPhysX);
                    offset = minMeasY - factor * minPhysX;
                }
                else
                {
                    factor = -(maxMeasY - minMeasY) / (maxPhysX - minPhysX);
                    offset = maxMeasY - factor * minPhysX;
                }
            }
            //else interpolate between both minima and maxima
            else
            {
                // Example: if interpolation gives 0 at minX = 0 and 50 at maxX = 5, the factor is
                // 10 and the offset 0.
                double minPhysX2 = minX;
                double maxPhysX2 = maxX;
                double minMeasY2 = points.InterpolatedValue(minPhysX2);
                double maxMeasY2 = points.InterpolatedValue(maxPhysX2);
                // The line passes through the two interpolated end values of the channel's range.
                factor = (maxMeasY2 - minMeasY2) / (maxPhysX2 - minPhysX2);
                offset = minMeasY2 - factor * minPhysX2;
            }

            return true;
        }

        /// <summary>
        /// Missing coefficients become {offset, factor}. The polynomial is valid when at least one
        /// coefficient is non-zero.
        /// </summary>
        private static bool IsPolynomLinearizationValid(ref ScalingChannelSettings channel)
        {
            // Seeds the channel itself with {offset, factor} when it has no coefficients.
            if (channel.PolynomCoefficients == null || channel.PolynomCoefficients.Length == 0)
            {
                channel.PolynomCoefficients = new[] { channel.ScalingOffset, channel.ScalingFactor };
            }

            int noOfCoefficients = channel.PolynomCoefficients.Length;
            bool isValid = false;
            // The loop stops at the first non-zero coefficient. Example: {0, 0} is invalid and {0,
            // 1} is valid.
            for (int i = 0; i < noOfCoefficients; i++)
            {
                if (channel.PolynomCoefficients[i] != 0)
                {
                    isValid = true;
                    break;
                }
            }

            // Equivalent to returning isValid directly.
            if (!isValid) return false;

            return isValid;
        }

        /// <summary>
        /// Copies linearisation data of the sensor the editor dialog has selected into the
        /// multipoint and polynomial panels, where the channel supports them. It returns true if
        /// either panel was set. editor must already exist.
        /// </summary>
        private bool ApplyLinearisation(string electricalUnit)
        {
            // Stays false when neither panel is supported for this channel.
            var linearisationApplied = false;
            if (supportsMultipointLinearisation)
            {
                // A stored database table wins over the two-point table built from the ranges.
                if (editor.Sensor.LinearizationValues != null)
                {
                    // Database tables are (physical, electrical) per row. The columns are swapped
                    // into the panel's (electrical, physical) layout.
                    var linArraySize = editor.Sensor.LinearizationValues.Length / 2;
                    var linSet = new double[linArraySize, 2];
                    for (int i = 0; i < linArraySize; i++)
                    {
                        linSet[i, 0] = editor.Sensor.LinearizationValues[i, 1];
                        linSet[i, 1] = editor.Sensor.LinearizationValues[i, 0];
                    }
                    multiPointLinearisation.LinearizationValues = linSet;
                }
                else
                {
                    //Linearize sensor output values
                    var rangeMin = editor.Sensor.SensorOutputRange.MinValue.ValueAs(editor.Sensor.SensorOutputUnit);
                    // Example: output 0..10 V and physical 0..100 bar give the two-point table
                    // {(0,0), (10,100)}.
                    var rangeMax = editor.Sensor.SensorOutputRange.MaxValue.ValueAs(editor.Sensor.SensorOutputUnit);
                    //Linearize physical output values
                    var physicalMin = editor.Sensor.SensorPhysicalRange.MinValue.ValueAs(editor.Sensor.SensorPhysicalUnit);
                    var physicalMax = editor.Sensor.SensorPhysicalRange.MaxValue.ValueAs(editor.Sensor.SensorPhysicalUnit);
                    multiPointLinearisation.LinearizationValues = new[,] { { rangeMin, physicalMin }, { rangeMax, physicalMax } };
                }
                // The panel also gets the current device limits and the unit symbol of the sensor
                // output.
                multiPointLinearisation.SetSensorRange(scalingChannelProperties.SensorOutputMin, scalingChannelProperties.SensorOutputMax, electricalUnit);
                linearisationApplied = true;
            }

            if (supportsPolynomLinearisation)
            {
                // Coefficients are taken only when the database entry has them.
                if (editor.Sensor.PolynomCoefficients != null)
                {
                    // Coefficients are fitted into the panel's fixed length. Extra sensor
                    // coefficients are dropped and missing ones are zero-filled.
                    var polyDimension = polynomLinearisation.PolynomCoefficients.Length;
                    // The target length is the panel's current array length, which is nine after
                    // InitializeChannel.
                    var maxIndex = Math.Min(editor.Sensor.PolynomCoefficients.Length, polyDimension);
                    var newCoefficients = new double[polyDimension];
                    for (var i = 0; i < maxIndex; i++)
                        newCoefficients[i] = editor.Sensor.PolynomCoefficients[i];
                    for (var i = maxIndex; i < polyDimension; i++)
                        newCoefficients[i] = 0.0;

                    polynomLinearisation.PolynomCoefficients = newCoefficients;
                }
                else
                {
                    // Without coefficients the panel gets an empty array. UpdateChannelSettings
                    // later replaces an empty array with offset and factor.
                    polynomLinearisation.PolynomCoefficients = new double[0];
                }
                // The polynomial panel gets the same device limits and unit.
                polynomLinearisation.SetSensorRange(scalingChannelProperties.SensorOutputMin, scalingChannelProperties.SensorOutputMax, electricalUnit);
                linearisationApplied = true;
            }

            return linearisationApplied;
        }

        /// <summary>
        /// Copies a strain-gauge sensor into the DMS panel. It only acts when the database entry
        /// has a positive resistance, which is what marks it as a bridge.
        /// </summary>
        private bool ApplyDMSSettings()
        {
            // Nothing is applied for channels without DMS support.
            if (supportsDMS)
            {
                if (editor.Sensor.Resistance > 0.0)
                {
                    // The bridge data is copied field by field into the DMS panel.
                    dmsSettings.BridgeType = editor.Sensor.BridgeType;
                    dmsSettings.Resistance = editor.Sensor.Resistance;
                    dmsSettings.BridgeFactor = editor.Sensor.BridgeFactor;
                    dmsSettings.EpsilonMax = editor.Sensor.EpsilonMax;
                    dmsSettings.KFactor = editor.Sensor.KFactor;
                    dmsSettings.LateralStrainFactor = editor.Sensor.LateralStrainFactor;
                    // Supply priority: a non-zero reference supply first, then the lower limit,
                    // then the upper limit of the supply range.
                    if (editor.Sensor.ReferenceSensorSupply != null && editor.Sensor.ReferenceSensorSupply.Value != 0.0)
                    {
                        // Each branch also takes the symmetric flag from the entry's supply range.
                        dmsSettings.DMSSupplySymetric = editor.Sensor.SensorSupply.IsSymetric;
                        dmsSettings.DMSSupply = editor.Sensor.ReferenceSensorSupply.Value;
                    }
                    else if (editor.Sensor.SensorSupply.MinValue != null)
                    {
                        dmsSettings.DMSSupplySymetric = editor.Sensor.SensorSupply.IsSymetric;
                        dmsSettings.DMSSupply = editor.Sensor.SensorSupply.MinValue.Value;
                    }
                    else if (editor.Sensor.SensorSupply.MaxValue != null)
                    {
                        dmsSettings.DMSSupplySymetric = editor.Sensor.SensorSupply.IsSymetric;
                        dmsSettings.DMSSupply = editor.Sensor.SensorSupply.MaxValue.Value;
                    }
                    // MaxCurrent is kept in mA on the DMS panel, so amperes from the database are
                    // multiplied by 1000. Without a limit, 1000 mA is used.
                    if (editor.Sensor.SensorSupplyCurrentMax != null)
                        dmsSettings.MaxCurrent = editor.Sensor.SensorSupplyCurrentMax.Value * 1000.0;   // always mA for DMS
                    else
                        dmsSettings.MaxCurrent = 1000;
                    // The free scaling edits get the physical values of the selected range ends
                    // under the sensor's own factor and offset. Example: range -2..2 with factor
                    // 10 and offset 0 gives -20..20.
                    var minX = scalingChannelProperties.SensorOutputMin * editor.Sensor.ScalingFactor + editor.Sensor.ScalingOffset;
                    var maxX = scalingChannelProperties.SensorOutputMax * editor.Sensor.ScalingFactor + editor.Sensor.ScalingOffset;
                    // The free scaling edits get the physical values at the range ends.
                    dmsSettings.UpdateFreeScalingEdits(minX, maxX);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies a database sensor into the passive-sensor panel. This only applies when the
        /// sensor's output is a voltage, and returns true when values were applied.
        /// </summary>
        private bool ApplySensorSettings()
        {
            // Nothing is applied for channels without passive-sensor support.
            if (supportsPassiveSensors)
            {
                if (editor.Sensor.SensorOutputRange.PhysicalDimension == PhysicalDimensionTypes.Voltage)
                {
                    var physicalUnit = editor.Sensor.SensorPhysicalUnit;
                    // The unit is set before the physical ends, which are converted into it.
                    sensorSettings.PhysicalSensorUnit = physicalUnit;
                    sensorSettings.SensorPhysicalMin = editor.Sensor.SensorPhysicalRange.MinValue.ValueAs(physicalUnit);
                    sensorSettings.SensorPhysicalMax = editor.Sensor.SensorPhysicalRange.MaxValue.ValueAs(physicalUnit);

                    if (editor.Sensor.SensorSupply != null)
                    {
                        sensorSettings.SensorSupplySymetric = editor.Sensor.SensorSupply.IsSymetric;
                        // A database supply is never treated as unipolar on a symmetric supply.
                        sensorSettings.UnipolarSensorSupplySymetric = false;
                        var minSupply = editor.Sensor.SensorSupply.MinValue.Value;
                        var maxSupply = editor.Sensor.SensorSupply.MaxValue.Value;
                        // A fixed supply (min equals max) is taken as is. Otherwise the current
                        // supply is only clamped into the allowed range. Example: current 12 V in
                        // a 5..10 V range becomes 10 V, and 7 V stays 7 V.
                        if (minSupply == maxSupply)
                            sensorSettings.SensorSupply = minSupply;
                        else if (sensorSettings.SensorSupply < minSupply)
                            sensorSettings.SensorSupply = minSupply;
                        else if (sensorSettings.SensorSupply > maxSupply)
                            sensorSettings.SensorSupply = maxSupply;

                        // For ratiometric sensors the reference supply takes precedence when it
                        // lies inside the allowed range. The output figures in the database are
                        // tied to that supply.
                        if (editor.Sensor.ReferenceSensorSupply != null && editor.Sensor.OutputProportionalToSupply)
                        {
                            if (editor.Sensor.ReferenceSensorSupply.Value >= editor.Sensor.SensorSupply.MinValue.Value && editor.Sensor.ReferenceSensorSupply.Value <= editor.Sensor.SensorSupply.MaxValue.Value)
                                sensorSettings.SensorSupply = editor.Sensor.ReferenceSensorSupply.Value;
                        }
                    }
                    else
                    {
                        // Without a supply range in the database, 1 V symmetric is assumed.
                        sensorSettings.SensorSupply = 1.0;
                        sensorSettings.SensorSupplySymetric = true;
                        sensorSettings.UnipolarSensorSupplySymetric = false;
                    }
                    // A zero supply would divide the sensitivity below by zero, so it is forced to
                    // 1 V unipolar.
                    if (sensorSettings.SensorSupply == 0.0)
                    {
                        sensorSettings.SensorSupply = 1.0;
                        sensorSettings.SensorSupplySymetric = false;
                        sensorSettings.UnipolarSensorSupplySymetric = false;
                    }

                    // Sensitivity is in mV per supply volt per physical unit, doubled for a
                    // symmetric supply. Example: 0..20 mV output, 10 V supply and 0..100 physical
                    // give 20 * 1000 / 10 / 100 = 20 with a unipolar supply.
                    var outputRange = editor.Sensor.SensorOutputRange.MaxValue.Value - editor.Sensor.SensorOutputRange.MinValue.Value;
                    var physicalRange = sensorSettings.SensorPhysicalMax - sensorSettings.SensorPhysicalMin;
                    // With a symmetric supply the same figures give 40 instead of 20.
                    var sensitivity = outputRange * 1000.0 / sensorSettings.SensorSupply / physicalRange * (sensorSettings.SensorSupplySymetric ? 2 : 1);
                    sensorSettings.SetSensorSensitivity(sensitivity, 1.0);
                    // With a symmetric supply the zero point lies mid-span, so an offset is set
                    // from the sum of the physical ends. Example: physical 0..100 gives an offset
                    // scaled by 100 instead of 0. A span centred on zero, such as -50..50, gives
                    // no offset.
                    if (sensorSettings.SensorSupplySymetric)
                    {
                        double scalingOffset = 0.0;
                        if (sensorSettings.SensorPhysicalMax + sensorSettings.SensorPhysicalMin != 0.0)
                        {
                            var physicalOffset = sensorSettings.SensorPhysicalMax + sensorSettings.SensorPhysicalMin;
                            // Example: physical 0..100, a sensitivity of 40 and a 10 V supply give
                            // 100 · 40 / 1000 · 10 = 40, stored as offset -40.
                            scalingOffset = physicalOffset * sensorSettings.SensorSensitivity / 1000.0 * sensorSettings.SensorSupply;
                        }
                        sensorSettings.ScalingOffset = -scalingOffset;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies a database sensor into the active-sensor panel. This only applies when the output
        /// is a voltage. Active sensors need no supply, so sensitivity is output per physical unit.
        /// </summary>
        private bool ApplyActiveSensorSettings()
        {
            // Nothing is applied for channels without active-sensor support.
            if (supportsActiveSensors)
            {
                if (editor.Sensor.SensorOutputRange.PhysicalDimension == PhysicalDimensionTypes.Voltage)
                {
                    var physicalUnit = editor.Sensor.SensorPhysicalUnit;
                    // The unit is set before the physical ends, which are converted into it.
                    activeSensorSettings.PhysicalSensorUnit = physicalUnit;
                    activeSensorSettings.SensorPhysicalMin = editor.Sensor.SensorPhysicalRange.MinValue.ValueAs(physicalUnit);
                    activeSensorSettings.SensorPhysicalMax = editor.Sensor.SensorPhysicalRange.MaxValue.ValueAs(physicalUnit);

                    // Example: 0..10 V output over 0..100 physical gives 10 * 1000 / 100 = 100 mV
                    // per unit.
                    var outputRange = editor.Sensor.SensorOutputRange.MaxValue.Value - editor.Sensor.SensorOutputRange.MinValue.Value;
                    var physicalRange = activeSensorSettings.SensorPhysicalMax - activeSensorSettings.SensorPhysicalMin;
                    var senitivity = outputRange * 1000.0 / physicalRange;
                    activeSensorSettings.SetSensorSensitivity(senitivity, 1.0);
                    // The offset is half the physical sum times the sensitivity, which centres the
                    // span. Example: physical 0..100 at 100 mV/unit gives 100 * 100 / 2000 = 5,
                    // applied as -5.
                    double scalingOffset = 0.0;
                    if ((activeSensorSettings.SensorPhysicalMax + activeSensorSettings.SensorPhysicalMin) != 0.0)
                    {
                        var physicalOffset = activeSensorSettings.SensorPhysicalMax + activeSensorSettings.SensorPhysicalMin;
                        scalingOffset = physicalOffset * activeSensorSettings.SensorSensitivity / (2.0 * 1000.0);
                    }
                    // The offset is stored negated, and it stays 0 when the physical ends sum to
                    // zero.
                    activeSensorSettings.ScalingOffset = -scalingOffset;
                    return true;
                }
            }
            return false;
        }

        private void ipeButtonSensorDatabase_Click(object sender, EventArgs e)
        {
            // No database means the button does nothing.
            if (!supportsSensorDataBase) return;
            var channel = ((ScalingChannelSettings)channelSettings[selectedChannel]);
            // The editor is created here if no channel load has created it yet.
            if (editor == null)
            {
                editor = new SensorDatabaseDialog(sensorDatabase, false, channel.SourceChannel);
                sensorDatabaseDialogCaption = editor.Text;
            }
            if (currentSkin != null)
                editor.AdaptToSkin(currentSkin);
            // The editor follows this dialog's touch mode.
            editor.LookAndFeel.TouchUIMode = this.LookAndFeel.TouchUIMode;
            // The caption is rebuilt from the saved base, so the name suffix reflects the channel
            // shown now.
            editor.Text = sensorDatabaseDialogCaption;
            if (channel.SourceChannel != null && !string.IsNullOrEmpty(channel.SourceChannel.ChannelName))
                editor.Text += ": " + channel.SourceChannel.ChannelName;
            // The channel's sensor is preselected, so the editor opens on it.
            editor.SelectSensor(channel.SensorName, channel.SensorSerialNumber);
            if (editor.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Set before the sensor is applied, so the change events raised meanwhile do
                    // not drop the new association.
                    whileSelectionDatabaseSensor = true;
                    var sensor = editor.Sensor;
                    // Returning inside try still runs the finally block, which clears the flag.
                    if (sensor == null) return;
                    TransferSensorSettingsToDialog(channel, sensor);
                    // The DMS panel validates its child controls after the transfer.
                    dmsSettings.ValidateChildren();
                }
                finally
                {
                    whileSelectionDatabaseSensor = false;
                }
            }
        }

        /// <summary>
        /// Applies a sensor chosen in the database dialog to the channel and the panels, and marks
        /// the channel modified if anything changed. The mode combo is switched first with
        /// channelChanging set, so the mode change handler does not write the half-updated panels
        /// back into the channel.
        /// </summary>
        private void TransferSensorSettingsToDialog(ScalingChannelSettings channel, ISpecificSensorSpec sensor)
        {
            // The previous value is saved so that the finally block can restore it.
            bool wasBusy = channelChanging;
            channelChanging = true;
            try
            {
                // A positive resistance selects strain-gauge mode in the combo, which shows the
                // DMS panel through the mode combo handler.
                if (supportsDMS && editor.Sensor.Resistance > 0)
                {
                    ipeComboBoxEditScalingMode.SelectedItem = Resources.SCALING_MODE_DMS;
                }
                // The multipoint test runs after the DMS test, so a sensor with both a resistance
                // and more than two table rows ends in multipoint mode. Length > 4 means more than
                // two rows.
                if (supportsMultipointLinearisation && sensor.LinearizationValues != null && sensor.LinearizationValues.Length > 4)
                {
                    ipeComboBoxEditScalingMode.SelectedItem = Resources.SCALING_MODE_MULTIPOINT_SCALING;   //MultiPoint only if more than 2 Values
                }
            }
            finally
            {
                // The previous flag is restored rather than cleared, because this can run inside a
                // channel switch that already set it.
                channelChanging = wasBusy;
            }

            // The association is set before anything is compared, so later checks test against
            // this entry.
            channel.SelectedSensor = sensor;
            bool modified = false;
            var newSerialNumber = sensor.SensorSerialNumber;
            // A name change or a serial number change updates the channel identity and counts as a
            // modification.
            if (channel.SensorName != sensor.SensorName)
            {
                channel.SetSensor(sensor.Manufacturer, sensor.SensorName, newSerialNumber);
                modified = true;
            }
            else if (channel.SensorSerialNumber != newSerialNumber)
            {
                channel.SetSensor(sensor.Manufacturer, sensor.SensorName, newSerialNumber);
                modified = true;
            }

            // The device limits are remembered before matching, to detect below whether the range
            // moved.
            var outputRange = sensor.SensorOutputRange;
            double rangeMin = scalingChannelProperties.SensorOutputMin;
            double rangeMax = scalingChannelProperties.SensorOutputMax;
            List<string> preferedModes = null;
            // Preferred sensor modes are turned into their display names for range matching. Modes
            // without a name are skipped.
            if (sensorModeNames.Count > 0)
            {
                // The list stays null without mode names, so range matching ignores preferences.
                preferedModes = new List<string>();
                foreach (var mode in sensor.PreferedSensorModes)
                {
                    if(sensorModeNames.ContainsKey(mode)) preferedModes.Add(sensorModeNames[mode]);
                }
            }
            // Matches the device range to the sensor's output range, preferring the listed modes.
            scalingChannelProperties.SetBestMatchingRange(outputRange.PhysicalDimension, outputRange.MinValue.Value, outputRange.MaxValue.Value, preferedModes);
            // A changed dimension or changed range ends count as a modification of the channel.
            if (scalingChannelProperties.SelectedRange.PhysicalDimension != outputRange.PhysicalDimension || rangeMin != scalingChannelProperties.SensorOutputMin || rangeMax != scalingChannelProperties.SensorOutputMax)
                modified = true;

            var physicalRange = sensor.SensorPhysicalRange;
            var physicalUnit = sensor.SensorPhysicalUnit;
            // The editor's factor and offset are the defaults, used when the units agree.
            var scalingFactor = editor.ScalingFactor;
            var scalingOffset = editor.ScalingOffset;
            // When the sensor's physical unit differs from the channel's, factor and offset are
            // recomputed from the sensor's output range ends and its physical range in its own
            // unit. The editor's values are used otherwise. Example: output 4..20 mapping to
            // 0..160 gives factor 10 and offset -40.
            if (scalingChannelProperties.PhysicalUnit != physicalUnit && physicalRange.PhysicalDimension != PhysicalDimensionTypes.NONE)
            {
                // The two locals hold the sensor's output minimum and maximum.
                var modifiedOutputRange = sensor.SensorOutputRange.MinValue.Value;
                var modifiedPhysicalRange = sensor.SensorOutputRange.MaxValue.Value;
                var minValue = physicalRange.MinValue;
                var maxValue = physicalRange.MaxValue;
                var rangeMinUnit = minValue.ValueAs(physicalUnit);
                var rangeMaxUnit = maxValue.ValueAs(physicalUnit);

                // Factor is the physical span over the output span, with the physical ends in the
                // sensor's unit.
                scalingFactor = (rangeMaxUnit - rangeMinUnit) / (modifiedPhysicalRange - modifiedOutputRange);
                scalingOffset = rangeMinUnit - modifiedOutputRange * scalingFactor;
            }

            if (scalingChannelProperties.PhysicalUnit != physicalUnit)
            {
                // The dimension type is switched first, so the new unit is valid for it.
                if (scalingChannelProperties.PhysicalUnitType != physicalRange.PhysicalDimension)
                    scalingChannelProperties.PhysicalUnitType = physicalRange.PhysicalDimension;
                scalingChannelProperties.PhysicalUnit = physicalUnit;
                // The scaling tab gets the new dimension and unit as well.
                scalingSettingsTab.SetPhysicalUnit(physicalRange.PhysicalDimension, physicalUnit);
                modified = true;
            }

            // The scaling tab is seeded with the sensor's own output range, both as the range and
            // as the free min/max.
            scalingSettingsTab.InitScaling(outputRange.MinValue.Value, outputRange.MaxValue.Value, scalingFactor, scalingOffset, outputRange.MinValue.Value, outputRange.MaxValue.Value);
            // The unit symbol of the output dimension goes to the scaling tab and the
            // linearisation panels.
            var unitSymbol = UnitConverter.UnitName(outputRange.PhysicalDimension, 0);
            scalingSettingsTab.SetSensorRange(scalingChannelProperties.SensorOutputMin, scalingChannelProperties.SensorOutputMax, unitSymbol);

            // Each Apply call below runs regardless of the current mode, so every supported panel
            // receives the sensor's data.
            if (ApplyLinearisation(unitSymbol))
                modified = true;

            if (ApplyDMSSettings())
                modified = true;

            if (ApplySensorSettings())
                modified = true;

            if (ApplyActiveSensorSettings())
                modified = true;

            // Modified is only ever set here, never cleared.
            if (modified)
                channel.Modified = true;

            // Modes that need data the sensor lacks fall back to two-point scaling. Polynomial and
            // text-table modes always fall back, because database sensors are not applied to them
            // here.
            switch (selectedMode)
            {
                case ScalingMode.Scaling:
                case ScalingMode.ScalingFree:
                case ScalingMode.ScalingFactorOffset:
                case ScalingMode.ActiveSensor:
                case ScalingMode.PassiveSensor:
                    break;  //keep mode
                case ScalingMode.ScalingMultipoint:
                    // Multipoint mode stays only when the sensor has a table.
                    if (sensor.LinearizationValues == null)  //Switch to simple mode if no settings are available
                        SwitchToScalingMode(ScalingMode.Scaling);
                    break;
                case ScalingMode.ScalingPolynom:
                case ScalingMode.SensorDatabase:
                case ScalingMode.ScalingVerbalTable:
                case ScalingMode.ScalingIntVerbalTable:
                    SwitchToScalingMode(ScalingMode.Scaling);
                    break;
                case ScalingMode.StrainGage:
                    // DMS mode is kept only for full- or half-bridge sensors with a positive
                    // resistance.
                    if (sensor.SensorTypeId != SensorType.StrainGaugeBridge && sensor.SensorTypeId != SensorType.HalfBridge)
                        SwitchToScalingMode(ScalingMode.Scaling);
                    else if (sensor.Resistance <= 0.0)
                        SwitchToScalingMode(ScalingMode.Scaling);
                    break;
                case ScalingMode.TedsSensor:
                    // TEDS mode stays only for a sensor with a TEDS id.
                    if (sensor.TedsId == 0)
                        SwitchToScalingMode(ScalingMode.Scaling);
                    break;
            }

            // If the applied values still do not reproduce the entry, the association is cleared
            // straight away instead of showing a sensor label that does not match.
            if (SettingsDifferFromSensorDatabaseEntry(channel.SelectedSensor))
            {
                channel.ClearSensor();
                ipeLabelSelectedSensorDbEntry.Text = string.Empty;
            }
            else
                ipeLabelSelectedSensorDbEntry.Text = UniqueSensorName(sensor);
        }

        /// <summary>
        /// Keeps the text-table panels on the linear scaling, refreshes sample measurement, and
        /// re-checks the sensor association. The association check is skipped while a database
        /// sensor is being applied.
        /// </summary>
        private void SettingsChangedHandler(object sender, EventArgs e)
        {
            // Works on the current channel. The sender is not used.
            var channel = (ScalingChannelSettings) channelSettings[selectedChannel];

            // Text tables follow the linear scaling only while the scaling tab is shown.
            if (scalingSettingsTab.Visible)
            {
                verbalTablePanel.ScalingFactor = scalingSettingsTab.ScalingFactor;
                verbalTablePanel.ScalingOffset = scalingSettingsTab.ScalingOffset;
                verbalTableIntPanel.ScalingFactor = scalingSettingsTab.ScalingFactor;
                verbalTableIntPanel.ScalingOffset = scalingSettingsTab.ScalingOffset;
            }

            // The range control's physical range follows every settings change, for unit
            // conversion.
            UpdatePhysicalRangeForUnitConversion();

            // During channel loads sample measurement is refreshed once at the end instead of on
            // every step.
            if (!channelChanging)
                UpdateSampleMeasurementSettings();

            if (whileSelectionDatabaseSensor) return;

            // Same three-way association rule as at the end of UpdateChannelSettings: none, no
            // longer matching, or matching.
            if (channel.SelectedSensor == null)
            {
                channel.ClearSensor();
                ipeLabelSelectedSensorDbEntry.Text = string.Empty;
            }
            else if (SettingsDifferFromSensorDatabaseEntry(channel.SelectedSensor))
            {
                channel.ClearSensor();
                ipeLabelSelectedSensorDbEntry.Text = string.Empty;
            }
            else
            {
                // A matching sensor refreshes the channel's name fields and the label.
                channel.SetSensor(channel.SelectedSensor.Manufacturer, channel.SelectedSensor.SensorName, channel.SelectedSensor.SensorSerialNumber);
                ipeLabelSelectedSensorDbEntry.Text = UniqueSensorName(channel.SelectedSensor);
            }
        }

        /// <summary>
        /// Sample measurement always gets the linear factor and offset from the scaling tab, plus
        /// the multipoint table when one exists.
        /// </summary>
        private void UpdateSampleMeasurementSettings()
        {
            // Factor and offset always come from the scaling tab, which sensor panels copy into.
            scalingSampleMeasurement.ScalingFactor = scalingSettingsTab.ScalingFactor;
            scalingSampleMeasurement.ScalingOffset = scalingSettingsTab.ScalingOffset;
            scalingSampleMeasurement.PhysicalUnit = scalingChannelProperties.PhysicalUnit;
            // The mode is passed so the control knows which scaling applies.
            scalingSampleMeasurement.SelectedMode = selectedMode;
            if (multiPointLinearisation.LinearizationValues != null)
            {
                // A fresh list is built each time. The return values of AddSamplingPoint are not
                // checked here.
                var temp = new SamplingPointList();
                int noOfLinearizationPoints = multiPointLinearisation.LinearizationValues.Length / 2;
                for (int i = 0; i < noOfLinearizationPoints; i++)
                    temp.AddSamplingPoint(multiPointLinearisation.LinearizationValues[i, 0], multiPointLinearisation.LinearizationValues[i, 1]);
                scalingSampleMeasurement.LinearizationValues = temp;
            }
            else
            {
                // Without a table, no point list is passed.
                scalingSampleMeasurement.LinearizationValues = null;
            }
        }

        /// <summary>
        /// Returns true as soon as the current dialog settings no longer reproduce the given
        /// database sensor. Callers use that to drop the sensor association and clear its label. A
        /// null sensor never differs.
        /// </summary>
        private bool SettingsDifferFromSensorDatabaseEntry(ISpecificSensorSpec sensor)
        {
            // Each test returns on the first mismatch, so later, more detailed checks only run
            // when the earlier ones pass.
            if (sensor != null)
            {
                // ranges
                if (sensor.SensorOutputRange.MinValue.Value > scalingChannelProperties.SelectedRange.MaxValueMax || sensor.SensorOutputRange.MaxValue.Value < scalingChannelProperties.SelectedRange.MinValueMin || sensor.SensorOutputRange.PhysicalDimension != scalingChannelProperties.SelectedRange.PhysicalDimension || (scalingChannelProperties.PhysicalUnitType != sensor.SensorPhysicalRange.PhysicalDimension))
                {
                    return true;
                }
                // The physical dimension type must match too.
                if (sensor.SensorPhysicalRange.PhysicalDimension != scalingChannelProperties.PhysicalUnitType)
                {
                    return true;
                }
                double factor, offset;
                // When the sensor uses a different physical unit, the current scaling is converted
                // into the sensor's unit before comparing. Example: a sensor in bar against a
                // channel in kPa is compared by first mapping the channel's physical ends into
                // bar.
                if (sensor.SensorPhysicalUnit != scalingChannelProperties.PhysicalUnit)
                {
                    // The sensor's output range ends are mapped through the current scaling.
                    var outpMin = sensor.SensorOutputRange.MinValue.Value;
                    var outpMax = sensor.SensorOutputRange.MaxValue.Value;

                    var physicalMin = new ValueWithUnit(outpMin * scalingSettingsTab.ScalingFactor + scalingSettingsTab.ScalingOffset, scalingChannelProperties.PhysicalUnit);
                    var physicalMax = new ValueWithUnit(outpMax * scalingSettingsTab.ScalingFactor + scalingSettingsTab.ScalingOffset, scalingChannelProperties.PhysicalUnit);

                    // Both ends are converted into the unit of the sensor's physical range.
                    var minValue = physicalMin.ValueAs(sensor.SensorPhysicalRange.MaxValue.UnitString);
                    var maxValue = physicalMax.ValueAs(sensor.SensorPhysicalRange.MaxValue.UnitString);

                    // Factor and offset are rebuilt from the converted end values. Example: output
                    // 0..10 mapping to 0..100 in the sensor unit gives factor 10 and offset 0.
                    factor = (maxValue - minValue) / (outpMax - outpMin);
                    // The offset is taken at the sensor's output minimum.
                    offset = minValue - outpMin * factor;
                }
                else
                {
                    factor = scalingSettingsTab.ScalingFactor;
                    offset = scalingSettingsTab.ScalingOffset;
                }

                // Differences are measured relative to the sensor's own value. When that value is
                // 0, the difference is taken as absolute. Factor must match within 1e-7 and offset
                // within 1e-6.
                var relativeFactorDiff = Math.Abs((sensor.ScalingFactor - factor) / (sensor.ScalingFactor != 0.0 ? sensor.ScalingFactor : 1.0));
                // Example: sensor factor 10 against 10.0000005 gives 5e-8, a match, and sensor
                // offset 0 against 2e-7 gives 2e-7, also a match.
                var relativeOffsetDiff = Math.Abs((sensor.ScalingOffset - offset) / (sensor.ScalingOffset != 0.0 ? sensor.ScalingOffset : 1.0));
                // no scaling
                if (relativeFactorDiff > 1e-7 || relativeOffsetDiff > 1e-6)
                {
                    return true;
                }
                // linearisation
                if (supportsMultipointLinearisation)
                {
                    // "free" definable points, no sensor settings
                    if (multiPointLinearisation.LinearizationValues.Length == 4 && sensor.LinearizationValues == null)
                    {
                        // The two panel points are turned into a factor and offset and compared by
                        // the same tolerance rule.
                        var minX = multiPointLinearisation.LinearizationValues[0, 0];
                        var minY = multiPointLinearisation.LinearizationValues[0, 1];
                        var maxX = multiPointLinearisation.LinearizationValues[1, 0];
                        var maxY = multiPointLinearisation.LinearizationValues[1, 1];
                        // Example: points (0,0) and (10,100) give factor 10 and offset 0.
                        factor = (maxY - minY) / (maxX - minX);
                        offset = minY - factor * minX;
                        relativeFactorDiff = Math.Abs((sensor.ScalingFactor - factor) / (sensor.ScalingFactor != 0.0 ? sensor.ScalingFactor : 1.0));
                        relativeOffsetDiff = Math.Abs((sensor.ScalingOffset - offset) / (sensor.ScalingOffset != 0.0 ? sensor.ScalingOffset : 1.0));
                        if (relativeFactorDiff > 1e-7 || relativeOffsetDiff > 1e-6)
                        {
                            return true;
                        }
                    }
                    else if (multiPointLinearisation.LinearizationValues != null || sensor.LinearizationValues.Length != 4)
                    {
                        // Channel tables store (electrical, physical) per row, but sensor tables
                        // store the reverse. Columns are swapped before comparing.
                        var arr = new double[multiPointLinearisation.LinearizationValues.Length / 2, 2];
                        for (int i = 0; i < multiPointLinearisation.LinearizationValues.Length / 2; i++)
                        {
                            arr[i, 0] = multiPointLinearisation.LinearizationValues[i, 1];
                            arr[i, 1] = multiPointLinearisation.LinearizationValues[i, 0];
                        }
                        // Any difference in count or value breaks the match.
                        if (CompareMultipointArrays(arr, sensor.LinearizationValues))
                            return true;
                    }
                }
                if (supportsPolynomLinearisation)
                {
                    // The polynomial panel must match the entry's coefficients, with trailing
                    // zeros ignored.
                    if (ComparePolynomArrays(polynomLinearisation.PolynomCoefficients, sensor.PolynomCoefficients))
                        return true;
                }
                switch (selectedMode)
                {
                    // DMS bridge
                    case ScalingMode.StrainGage:
                        // The DMS checks apply only to channels with DMS support.
                        if (supportsDMS)
                        {
                            // An entry without a resistance is not a bridge, so it cannot match
                            // DMS mode.
                            if (sensor.Resistance == 0.0)
                                return true;
                            if (dmsSettings.Resistance != sensor.Resistance)
                                return true;
                            // With a reference supply the DMS supply must equal it exactly.
                            // Without one, the supply only has to lie inside the sensor's allowed
                            // supply range.
                            if (sensor.ReferenceSensorSupply != null)
                            {
                                // An exact equality test against the reference supply.
                                if (dmsSettings.DMSSupply != sensor.ReferenceSensorSupply.Value)
                                    return true;
                            }
                            else
                            {
                                // Without a reference, any supply inside the entry's allowed range
                                // matches.
                                if (dmsSettings.DMSSupply < sensor.SensorSupply.MinValue.Value || dmsSettings.DMSSupply > sensor.SensorSupply.MaxValue.Value)
                                    return true;
                            }
                            // All bridge parameters are compared exactly.
                            if (dmsSettings.KFactor != sensor.KFactor || dmsSettings.EpsilonMax != sensor.EpsilonMax || dmsSettings.BridgeType != sensor.BridgeType || dmsSettings.BridgeFactor != sensor.BridgeFactor)
                                return true;
                            if (dmsSettings.LateralStrainFactor != sensor.LateralStrainFactor)
                                return true;
                        }
                        break;
                    // Passive sensors
                    case ScalingMode.PassiveSensor:
                        // The passive-sensor checks apply only to channels that support them.
                        if (supportsPassiveSensors)
                        {
                            // A reference supply must be met exactly.
                            if (sensor.ReferenceSensorSupply != null)
                            {
                                if (sensorSettings.SensorSupply != sensor.ReferenceSensorSupply.Value)
                                    return true;
                            }
                            else if (sensor.SensorSupply != null)
                            {
                                // A symmetric supply range is doubled before comparing. Example:
                                // ±5 V from the database is compared as 10 V against the
                                // passive-sensor supply.
                                var minSensorSupply = sensor.SensorSupply.MinValue.Value * (sensor.SensorSupply.IsSymetric ? 2 : 1);
                                var maxSensorSupply = sensor.SensorSupply.MaxValue.Value * (sensor.SensorSupply.IsSymetric ? 2 : 1);

                                // The supply must lie in range and have the same symmetric flag.
                                if (sensorSettings.SensorSupply < minSensorSupply || sensorSettings.SensorSupply > maxSensorSupply || sensorSettings.SensorSupplySymetric != sensor.SensorSupply.IsSymetric)
                                    return true;
                            }

                            var physUnit = sensor.SensorPhysicalUnit;
                            // The physical ends must equal the panel's, compared exactly in the
                            // sensor's unit.
                            if (sensor.SensorPhysicalRange.MinValue.ValueAs(physUnit) != sensorSettings.SensorPhysicalMin)
                                return true;

                            if (sensor.SensorPhysicalRange.MaxValue.ValueAs(physUnit) != sensorSettings.SensorPhysicalMax)
                                return true;
                         }
                        break;
                    // Active sensors
                    case ScalingMode.ActiveSensor:
                        // Active sensors compare only their physical ends.
                        if (supportsActiveSensors)
                        {
                            var physUnit = sensor.SensorPhysicalUnit;
                            if (sensor.SensorPhysicalRange.MinValue.ValueAs(physUnit) != activeSensorSettings.SensorPhysicalMin)
                                return true;
                            if (sensor.SensorPhysicalRange.MaxValue.ValueAs(physUnit) != activeSensorSettings.SensorPhysicalMax)
                                return true;
                        }
                        break;
                    // TEDS sensor
                    case ScalingMode.TedsSensor:
                        if (supportsTedsSensors)
                        {
                            var physUnit = sensor.SensorPhysicalUnit;
                            if (sensor.SensorPhysicalRange.MinValue.ValueAs(physUnit) != activeSensorSettings.SensorPhysicalMin)
                                return true;
                            if (sensor.SensorPhysicalRange.MaxValue.ValueAs(physUnit) != activeSensorSettings.SensorPhysicalMax)
                                return true;
                        }
                        break;
                    default:
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Leaving the navigator runs form validation, so a failing control blocks the channel
        /// switch.
        /// </summary>
        private void ipeNavigatableComboBoxEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var cmb = sender as IPEComboBoxEdit;
            if (cmb == null) return;
            if (!Validate())
                e.Cancel = true;
        }

        /// <summary>
        /// Typed text that matches no channel sets an error and keeps focus.
        /// </summary>
        private void ipeNavigatableComboBoxEdit_ValidatingComboBoxEntry(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var cmb = sender as IPEComboBoxEdit;
            if (cmb == null) return;
            if (ipeNavigatableComboBoxEdit.SelectedIndex < 0)
            {
                cmb.ErrorText = Resources.ERROR_CHANNEL_DOES_NOT_EXIST;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// [1.Update all settings with old channel; 2. Clear everything; 3. Change channel; 4. Update Dialog with new channel; 5.Update all settings]
        /// </summary>
        private void ipeNavigatableComboBoxEdit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores senders that are not combo editors.
            var cmb = sender as IPEComboBoxEdit;
            if (cmb == null) return;

            // Validates the entry first, which sets an error for unknown text.
            cmb.DoValidate();
            if (ipeNavigatableComboBoxEdit.SelectedIndex < 0) return;
            // A valid selection clears any earlier error.
            cmb.ErrorText = null;
            // Reselecting the current channel does nothing, so its edits are not written back and
            // reloaded.
            if (selectedChannel == ipeNavigatableComboBoxEdit.SelectedIndex) return;

            //Update old channel settings first.
            var channel = (ScalingChannelSettings) channelSettings[selectedChannel];
            // The old channel must be valid before the switch. If it is not, the navigator goes
            // back, and that raises this handler again, which stops at the same-channel check.
            if (!UpdateChannelSettings(ref channel, true))
            {
                ipeNavigatableComboBoxEdit.SelectedIndex = selectedChannel;
                return;
            }
            // A sensor link without a sensor name is dropped, so it does not come back when this
            // channel is reopened.
            if (channel.SelectedSensor != null && string.IsNullOrEmpty(channel.SensorName)) channel.SelectedSensor = null;

            // The new index is stored before any loading, so every handler called below works on
            // the new channel.
            selectedChannel = ipeNavigatableComboBoxEdit.SelectedIndex;
            // Clears the previous channel's measured value so it is not shown against the new
            // channel's scaling.
            scalingSampleMeasurement.Value = double.NaN;
            // Both panels stop using sample values, so an old reading is not applied to the new
            // channel.
            scalingSettingsTab.DisableSampleMeasurement();
            multiPointLinearisation.DisableSampleMeasurement();

            // Set for the whole load. Cleared in finally.
            channelChanging = true;
            try
            {
                channel = (ScalingChannelSettings)channelSettings[selectedChannel];
                // Loads all panels for the new channel.
                InitializeChannel(ref channel);
                UpdateDialogCaption(channel.SourceChannel);
                if (ipeComboBoxEditScalingMode.SelectedIndex >= 0)
                {
                    var newSelectedMode = ipeComboBoxEditScalingMode.EditValue.ToString();
                    EnableSelectedMode(newSelectedMode);
                    // Writes the panels back once with missing tables seeded, as in
                    // InitializeDialogFromChannel.
                    UpdateChannelSettings(ref channel, true);
                }
                ScalingModeChanged(channel);
            }
            finally
            {
                channelChanging = false;
            }
        }

        /// <summary>
        /// Tells the range control which mode is in use. SensorDatabase is resolved from the visible panel,
        /// and UNDEFINED is passed when no panel identifies it.
        /// </summary>
        private void ScalingModeChanged(ScalingChannelSettings channel)
        {
            // This local takes the channel's mode, not the dialog's selectedMode field.
            var selectedMode = channel != null ? channel.SelectedMode : ScalingMode.UNDEFINED;
            if (selectedMode == ScalingMode.SensorDatabase)
            {
                if (scalingSettingsTab.Visible)
                    selectedMode = ScalingMode.Scaling;
                else if (multiPointLinearisation.Visible)
                    selectedMode = ScalingMode.ScalingMultipoint;
                else if (dmsSettings.Visible)
                    selectedMode = ScalingMode.StrainGage;
                else if (verbalTablePanel.Visible)
                    selectedMode = ScalingMode.ScalingVerbalTable;
                else if (verbalTableIntPanel.Visible)
                    selectedMode = ScalingMode.ScalingIntVerbalTable;
                else
                    selectedMode = ScalingMode.UNDEFINED;
            }
            // The range control adapts to the resolved mode.
            scalingChannelProperties.ScalingModeChanged(selectedMode);
        }

        /// <summary>
        /// Pushes the physical range of the active panel into the range control for unit
        /// conversion. With mode SensorDatabase, the visible panel decides. Polynomial and DMS modes leave
        /// the range unchanged.
        /// </summary>
        private void UpdatePhysicalRangeForUnitConversion()
        {
            double minimum, maximum;
            // Reads the dialog's selected mode through the property.
            var activeMode = SelectedMode;
            if (activeMode == ScalingMode.SensorDatabase)
            {
                if (scalingSettingsTab.Visible)
                {
                    activeMode = ScalingMode.Scaling;
                }
                else
                {
                    if (multiPointLinearisation.Visible)
                    {
                        activeMode = ScalingMode.ScalingMultipoint;
                    }
                    else
                    {
                        if (dmsSettings.Visible)
                        {
                            activeMode = ScalingMode.StrainGage;
                        }
                        else
                        {
                            if (verbalTablePanel.Visible)
                            {
                                activeMode = ScalingMode.ScalingVerbalTable;
                            }
                            else
                            {
                                if (verbalTableIntPanel.Visible)
                                {
                                    activeMode = ScalingMode.ScalingIntVerbalTable;
                                }
                            }
                        }
                    }
                }
            }
            // Modes that carry a physical range pass it to the range control. Polynomial,
            // strain-gauge and unresolved database modes leave it unchanged.
            switch (activeMode)
            {
                case ScalingMode.SensorDatabase:
                    break;
                case ScalingMode.Scaling:
                case ScalingMode.ScalingFree:
                case ScalingMode.ScalingFactorOffset:
                    // The scaling tab provides the physical ends for the simple modes.
                    minimum = scalingSettingsTab.PhysicalMinValue;
                    maximum = scalingSettingsTab.PhysicalMaxValue;
                    scalingChannelProperties.SetPhysicalRange(minimum, maximum);
                    break;
                case ScalingMode.ScalingMultipoint:
                    minimum = multiPointLinearisation.PhysicalMinValue;
                    maximum = multiPointLinearisation.PhysicalMaxValue;
                    scalingChannelProperties.SetPhysicalRange(minimum, maximum);
                    break;
                case ScalingMode.ScalingPolynom:
                    break;
                case ScalingMode.StrainGage:
                    break;
                case ScalingMode.ActiveSensor:
                    minimum = activeSensorSettings.SensorPhysicalMin;
                    maximum = activeSensorSettings.SensorPhysicalMax;
                    scalingChannelProperties.SetPhysicalRange(minimum, maximum);
                    break;
                case ScalingMode.PassiveSensor:
                    minimum = sensorSettings.SensorPhysicalMin;
                    maximum = sensorSettings.SensorPhysicalMax;
                    scalingChannelProperties.SetPhysicalRange(minimum, maximum);
                    break;
                case ScalingMode.TedsSensor:
                    // TEDS uses the physical ends stored on the channel.
                    var channel = (ScalingChannelSettings)channelSettings[selectedChannel];
                    minimum = channel.SensorPhysicalMin;
                    maximum = channel.SensorPhysicalMax;
                    scalingChannelProperties.SetPhysicalRange(minimum, maximum);
                    break;
                case ScalingMode.ScalingVerbalTable:
                    minimum = verbalTablePanel.PhysicalMinValue;
                    maximum = verbalTablePanel.PhysicalMaxValue;
                    scalingChannelProperties.SetPhysicalRange(minimum, maximum);
                    break;
                case ScalingMode.ScalingIntVerbalTable:
                    minimum = verbalTableIntPanel.PhysicalMinValue;
                    maximum = verbalTableIntPanel.PhysicalMaxValue;
                    scalingChannelProperties.SetPhysicalRange(minimum, maximum);
                    break;
            }
        }

        /// <summary>
        /// A unit change from the range control converts the values shown on the listed panels.
        /// </summary>
        private void scalingChannelProperties_PhysicalUnitAndRangeChanged(object sender, ref PhysicalUnitAndRangeChangedEventArgs e)
        {
            scalingSettingsTab.ChangePhysicalUnit(e.Unit);
            multiPointLinearisation.ChangePhysicalUnit(e.Unit);
            verbalTablePanel.ChangePhysicalUnit(e.Unit);
            tedsProperties.ChangePhysicalUnit(e.Unit);
            activeSensorSettings.ChangePhysicalUnit(e.Unit);
            sensorSettings.ChangePhysicalUnit(e.Unit);
        }

        /// <summary>
        /// The menu entry is ignored in modes that cannot be stored as a sensor.
        /// </summary>
        private void ipeButtonAddUserSensor_Click(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The drop-down is hidden in modes that cannot be stored, and this check covers a
            // click that still arrives.
            if (!CanAddToSensorDatabase(selectedMode)) return;
            AddUserSensorDatabaseEntry();
        }

        /// <summary>
        /// Only linear, multipoint, DMS and sensor modes can be stored, and only for a valid
        /// channel without a TEDS id.
        /// </summary>
        private bool CanAddToSensorDatabase(ScalingMode mode)
        {
            // Only modes that map onto a database entry return true.
            switch (mode)
            {
                case ScalingMode.Scaling:
                case ScalingMode.ScalingFree:
                case ScalingMode.ScalingFactorOffset:
                case ScalingMode.ScalingMultipoint:
                case ScalingMode.StrainGage:
                case ScalingMode.ActiveSensor:
                case ScalingMode.PassiveSensor:
                    // Guards against a missing list or an index outside it.
                    if (channelSettings == null || selectedChannel < 0 || selectedChannel >= channelSettings.Count)
                        return false;
                    var channel = (ScalingChannelSettings)channelSettings[selectedChannel];
                    // A channel with a TEDS id is never stored as a user sensor.
                    if (channel.TedsId != 0)
                        return false;
                    return true;
                case ScalingMode.ScalingPolynom:
                case ScalingMode.TedsSensor:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Stores the current channel as a user sensor. It validates and writes the channel back
        /// first, then lets the user name the entry, adds or replaces it, and applies it again so
        /// the channel links to the stored entry.
        /// </summary>
        private void AddUserSensorDatabaseEntry()
        {
            // Requires database support and a database.
            if (!supportsSensorDataBase) return;
            if (sensorDatabase == null) return;
            var channel = (ScalingChannelSettings)channelSettings[selectedChannel];
            // The active panel is validated first, so an invalid table stops the store.
            if (!ValidateActivePanel(channel)) return;
            if (channel.TedsId != 0) return;
            // Writes the channel back without seeding. Storing stops if the channel is invalid.
            if (!UpdateChannelSettings(ref channel, false)) return;

            // Every manufacturer is offered once, database names first.
            var manufacturerList = new List<string>();

            // Maps a manufacturer name to a short name used in the database. A TEDS manufacturer
            // is not offered when the database already lists its short name.
            var sensorNamesToDatabase = new Dictionary<string, string>
            {
                { "CALVETIX GmbH & Co. K.G.", "CALVETIX" }
                ,{ "Natec Sensors GmbH", "Natec" }
            };
            // Each database manufacturer is added once.
            foreach (var entry in sensorDatabase.SensorList)
            {
                if (!manufacturerList.Contains(entry.Manufacturer))
                    manufacturerList.Add(entry.Manufacturer);
            }
            // TEDS manufacturers follow. One whose short name the database already lists is
            // skipped.
            foreach (var manufacturer in TedsParser.SensorManufacturerNames)
            {
                if (!manufacturerList.Contains(manufacturer))
                {
                    if (sensorNamesToDatabase.ContainsKey(manufacturer))
                    {
                        if (!manufacturerList.Contains(sensorNamesToDatabase[manufacturer]))
                            manufacturerList.Add(manufacturer);
                    }
                    else
                        manufacturerList.Add(manufacturer);
                }
            }

            // The dialog gets the database, the manufacturer list and the known sensor type names.
            var dlg = new SensorNameDialog(sensorDatabase, manufacturerList, SensorTypesHelper.SensorTypeNames);
            // The fields start with the channel's last chosen sensor.
            dlg.Manufacturer = channel.LastSelectedSensorManufacturer;
            dlg.SensorName = channel.LastSelectedSensorName;
            dlg.SerialNumber = channel.LastSelectedSensorSerialNumber;
            // Without a last manufacturer the sensor is found by name alone. If no entry is found,
            // the name fields are cleared.
            var sensor = (channel.LastSelectedSensorManufacturer == null) ? sensorDatabase.SensorList.Find(o => o.SensorName.Equals(channel.LastSelectedSensorName)) : sensorDatabase.SensorList.Find(o => o.Manufacturer.Equals(channel.LastSelectedSensorManufacturer) && o.SensorName.Equals(channel.LastSelectedSensorName));
            // The name fields are cleared when the last chosen sensor is not in the database.
            if (sensor == null)
            {
                dlg.Manufacturer = string.Empty;
                dlg.SensorName = string.Empty;
                dlg.SerialNumber = string.Empty;
            }
            else
            {
                // In DMS mode the type is preset to full bridge, and name fields from a sensor of
                // another type are cleared.
                if (SelectedMode == ScalingMode.StrainGage)
                {
                    //enforce type change to default for DMS
                    dlg.SensorTypeName = SensorTypesHelper.GetSensorTypeName(SensorType.StrainGaugeBridge);
                    // A preset sensor of another type clears the name fields in DMS mode.
                    if (sensor.SensorTypeId != SensorType.StrainGaugeBridge)
                    {
                        dlg.Manufacturer = string.Empty;
                        dlg.SensorName = string.Empty;
                        dlg.SerialNumber = string.Empty;
                    }
                }
                else
                {
                    // A known type id gives its name. Otherwise the entry's free-text type name is
                    // used.
                    if (sensor.SensorTypeId > SensorType.UNKNOWN)
                        dlg.SensorTypeName = SensorTypesHelper.GetSensorTypeName(sensor.SensorTypeId);
                    else
                        dlg.SensorTypeName = sensor.SensorTypeName ?? string.Empty;
                }
            }
            dlg.AdaptToSkin(currentSkin);
            var result = dlg.ShowDialog(this);
            // Cancel stores nothing.
            if (result == DialogResult.Cancel) return;
            var newSensorManufacturer = dlg.Manufacturer;
            var newSensorName = dlg.SensorName;
            var newSerialNumber = dlg.SerialNumber;
            var newSensorTypeName = dlg.SensorTypeName;
            // An empty name stores nothing.
            if (string.IsNullOrEmpty(newSensorName)) return;

            // An existing sensor is looked up by exact name and manufacturer.
            var baseSensor = sensorDatabase.SensorList.Find(o => o.SensorName.Equals(newSensorName) && o.Manufacturer.Equals(newSensorManufacturer));
            ISpecificSensor modifySensor;
            if (baseSensor != null)
            {
                // An existing serial number changes that specific entry. Otherwise the base sensor
                // is used with the new serial number, and the type name is updated only for a
                // generic entry that may be modified.
                var specificSensor = !string.IsNullOrEmpty(newSerialNumber) ? baseSensor.SpecificSensors.Find(o => o.SensorSerialNumber.Equals(newSerialNumber)) : null;
                if (specificSensor != null)  //Sensor and serial number exist. Modify sensor.
                {
                    // An existing serial number changes that specific entry.
                    modifySensor = new SpecificSensorDataBaseEntry(baseSensor, specificSensor) { SensorSerialNumber = newSerialNumber };
                }
                else
                {
                    //Generic serial number or non existing serial number using existing sensor. Modify generic sensor
                    modifySensor = new SpecificSensorDataBaseEntry(baseSensor) { SensorSerialNumber = newSerialNumber };
                    // The type name of the base entry changes only without a serial number and
                    // only when the entry may be modified.
                    if (string.IsNullOrEmpty(newSerialNumber) && baseSensor.IsModifiable)
                        baseSensor.SensorTypeName = newSensorTypeName;
                }
                // The channel's range, scaling and mode data overwrite the entry's values.
                InitSpecificSensorPropertiesFromChannel((SpecificSensorDataBaseEntry)modifySensor, channel);
            }
            else
            {
                //Sensor does not exist
                baseSensor = new SensorDataBaseEntry { Manufacturer = newSensorManufacturer, SensorName = newSensorName };
                // An unknown type name is kept as free text.
                baseSensor.SensorTypeId = SensorTypesHelper.FindSensorTypeByName(newSensorTypeName);
                if (baseSensor.SensorTypeId == SensorType.UNKNOWN)
                    baseSensor.SensorTypeName = newSensorTypeName;
                // The new entry is filled from the channel, then gets the serial number.
                modifySensor = InitBaseSensorPropertiesFromChannel((SensorDataBaseEntry)baseSensor, channel);
                modifySensor.SensorSerialNumber = newSerialNumber;
            }
            
            // A failed add stores nothing and leaves the channel as it was.
            if (!sensorDatabase.AddOrReplaceSensor(modifySensor)) return;
            // The editor reloads its list and selects the new entry.
            editor.UpdateSensorList();
            editor.SelectSensor(modifySensor.SensorName, modifySensor.SensorSerialNumber);
            // Applies the stored entry to the channel, so the channel links to it.
            TransferSensorSettingsToDialog(channel, editor.Sensor);
        }

        /// <summary>
        /// Builds a new database entry from the channel. Physical range ends are the output range
        /// ends mapped through factor and offset. Example: 0..10 V with factor 5 and offset 0 gives
        /// 0..50.
        /// </summary>
        private ISpecificSensor InitBaseSensorPropertiesFromChannel(SensorDataBaseEntry baseSensor, ScalingChannelSettings channel)
        {
            double minOutput;
            // A unipolar output on a symmetric supply starts the output range at 0.
            if (channel.SelectedMode == ScalingMode.PassiveSensor && channel.SensorSupplySymetric && channel.UnipolarSensorSupplySymetric)
            {
                baseSensor.SensorOutputRange = new RangeWithUnit(0, channel.SensorRangeMaxValue, channel.SensorRangeUnit, false);
                minOutput = 0;
            }
            else
            {
                baseSensor.SensorOutputRange = new RangeWithUnit(channel.SensorRangeMinValue, channel.SensorRangeMaxValue, channel.SensorRangeUnit);
                // The physical minimum is the output minimum mapped through the channel's factor
                // and offset.
                minOutput = channel.SensorRangeMinValue * channel.ScalingFactor + channel.ScalingOffset;
            }
            var maxOutput = channel.SensorRangeMaxValue * channel.ScalingFactor + channel.ScalingOffset;
            // The physical range uses the channel's physical unit.
            baseSensor.SensorPhysicalRange = new RangeWithUnit(minOutput, maxOutput, channel.PhysicalUnit);
            baseSensor.PreferredSensorPhysicalUnit = channel.PhysicalUnit;

            // Modes that cannot be stored throw. The others add mode-specific data.
            switch (channel.SelectedMode)
            {
                case ScalingMode.UNDEFINED:
                    throw new NotImplementedException("Sollte nie auftreten.");
                case ScalingMode.Scaling:
                case ScalingMode.ScalingFree:
                case ScalingMode.ScalingFactorOffset:
                    break;
                case ScalingMode.ScalingMultipoint:
                    // Rank is 2 here, so dim is the row count. The column loop swaps (electrical,
                    // physical) into the database's (physical, electrical).
                    var dim = channel.LinearizationValues.Length / channel.LinearizationValues.Rank;
                    baseSensor.LinearizationValues = new double[dim, 2];
                    for (int i = 0; i < channel.LinearizationValues.Rank; i++)
                    {
                        for (int j = 0; j < dim; j++)
                        {
                            // Example: channel row j (3, 30) becomes entry row j (30, 3).
                            baseSensor.LinearizationValues[j, 1 - i] = channel.LinearizationValues[j, i];
                        }
                    }
                    break;
                case ScalingMode.ScalingPolynom:
                    throw new NotImplementedException("Poylnomskalierung nicht unterstützt.");
                case ScalingMode.StrainGage:
                    baseSensor.Resistance = channel.Resistance;
                    // The DMS supply is stored as a range with equal ends, keeping the symmetric
                    // flag.
                    baseSensor.SensorSupply = new RangeWithUnit(channel.DMSSupply, channel.DMSSupply, PhysicalDimensionTypes.Voltage, 0, channel.DMSSupplySymetric);
                    baseSensor.KFactor = channel.KFactor;
                    baseSensor.EpsilonMax = channel.EpsilonMax;
                    baseSensor.BridgeType = channel.BridgeType;
                    baseSensor.BridgeFactor = channel.BridgeFactor;
                    baseSensor.LateralStrainFactor = channel.LateralStrainFactor;
                    // The maximum current follows Ohm's law. Example: 5 V over 350 Ω gives about
                    // 0.0143 A.
                    baseSensor.SensorSupplyCurrentMax = new ValueWithUnit(channel.DMSSupply / channel.Resistance, PhysicalDimensionTypes.Current);
                    break;
                case ScalingMode.ActiveSensor:
                    break;
                case ScalingMode.PassiveSensor:
                    // A symmetric supply is stored as half the span and marked symmetric. Example:
                    // 10 V becomes ±5 V. A unipolar output on a symmetric supply is stored doubled
                    // and not symmetric.
                    if (channel.SensorSupplySymetric)
                    {
                        if (channel.UnipolarSensorSupplySymetric)
                        {
                            baseSensor.SensorOutputRange = new RangeWithUnit(0, channel.SensorRangeMaxValue, channel.SensorRangeUnit, false);
                            // Example: a 5 V unipolar supply on a symmetric source is stored as a
                            // 10 V reference.
                            baseSensor.ReferenceSensorSupply = new ValueWithUnit(channel.SensorSupply * 2.0, PhysicalDimensionTypes.Voltage);
                            baseSensor.SensorSupply = new RangeWithUnit(channel.SensorSupply * 2.0, channel.SensorSupply * 2.0, PhysicalDimensionTypes.Voltage, 0, false);
                        }
                        else
                        {
                            baseSensor.ReferenceSensorSupply = new ValueWithUnit(channel.SensorSupply / 2.0, PhysicalDimensionTypes.Voltage);
                            baseSensor.SensorSupply = new RangeWithUnit(channel.SensorSupply / 2.0, channel.SensorSupply / 2.0, PhysicalDimensionTypes.Voltage, 0, true);
                        }
                    }
                    else
                    {
                        baseSensor.ReferenceSensorSupply = new ValueWithUnit(channel.SensorSupply, PhysicalDimensionTypes.Voltage);
                        baseSensor.SensorSupply = new RangeWithUnit(channel.SensorSupply, channel.SensorSupply, PhysicalDimensionTypes.Voltage, 0, false);
                    }
                    break;
                case ScalingMode.SensorDatabase:
                    throw new NotImplementedException("Duplizieren eines Sensors wird nicht unterstützt.");
                case ScalingMode.TedsSensor:
                    throw new NotImplementedException("TEDS Sensors werden in die TEDS-Sensor-Datenbank geschrieben.");
                case ScalingMode.ScalingVerbalTable:
                case ScalingMode.ScalingIntVerbalTable:
                    throw new NotImplementedException("VTabs werden in der Sensordatenbank nicht unterstützt.");
            }
            // Only the first mode whose display name matches the channel's device mode is stored.
            // For some modes, listed related modes are stored along with it.
            baseSensor.PreferedSensorModes.Clear();
            foreach (var key in sensorModeNames.Keys)
            {
                // Only the first key whose display name matches the channel's device mode is used.
                // The loop then stops.
                if (sensorModeNames[key].Equals(channel.DeviceMode))
                {
                    baseSensor.PreferedSensorModes.Add(key);
                    switch (key)
                    {
                        case SensorMode.HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_75:
                            baseSensor.PreferedSensorModes.Add(SensorMode.HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_150);
                            break;
                        case SensorMode.HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_75_SW:
                            baseSensor.PreferedSensorModes.Add(SensorMode.ISO_HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_75_SW);
                            baseSensor.PreferedSensorModes.Add(SensorMode.HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_150_SW);
                            break;
                        case SensorMode.ISO_HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_150_SW:
                            baseSensor.PreferedSensorModes.Add(SensorMode.ISO_HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_75_SW);
                            baseSensor.PreferedSensorModes.Add(SensorMode.HBM_MGCPLUS_CFG_SCALE_ISOLATE_DIFF_TO_150_SW);
                            break;
                        default:
                            break;
                    }
                    break;
                }
            }

            // A sensor without a current limit gets 0 mA instead of null.
            if (baseSensor.SensorSupplyCurrentMax == null)
            {
                baseSensor.SensorSupplyCurrentMax = new ValueWithUnit(0, "mA");
            }

            // The base entry is wrapped as a specific entry, ready for the database.
            return new SpecificSensorDataBaseEntry(baseSensor);
        }

        /// <summary>
        /// Same mapping as InitBaseSensorPropertiesFromChannel, applied to an existing entry. DMS
        /// and active-sensor data are not changed here.
        /// </summary>
        private void InitSpecificSensorPropertiesFromChannel(SpecificSensorDataBaseEntry sensor, ScalingChannelSettings channel)
        {
            double minOutput;
            // A unipolar output on a symmetric supply starts at 0, as in the base variant.
            if (channel.SelectedMode == ScalingMode.PassiveSensor && channel.SensorSupplySymetric && channel.UnipolarSensorSupplySymetric)
            {
                sensor.SensorOutputRange = new RangeWithUnit(0, channel.SensorRangeMaxValue, channel.SensorRangeUnit, false);
                minOutput = 0;
            }
            else
            {
                sensor.SensorOutputRange = new RangeWithUnit(channel.SensorRangeMinValue, channel.SensorRangeMaxValue, channel.SensorRangeUnit);
                // The physical minimum maps the output minimum through the scaling.
                minOutput = channel.SensorRangeMinValue * channel.ScalingFactor + channel.ScalingOffset;
            }
            var maxOutput = channel.SensorRangeMaxValue * channel.ScalingFactor + channel.ScalingOffset;
            // The physical range uses the channel's physical unit.
            sensor.SensorPhysicalRange = new RangeWithUnit(minOutput, maxOutput, channel.PhysicalUnit);

            switch (channel.SelectedMode)
            {
                case ScalingMode.UNDEFINED:
                    throw new NotImplementedException("Sollte nie auftreten.");
                case ScalingMode.Scaling:
                case ScalingMode.ScalingFree:
                case ScalingMode.ScalingFactorOffset:
                    break;
                case ScalingMode.ScalingMultipoint:
                    // Rank is 2, so dim is the row count. The loop swaps the columns into
                    // (physical, electrical).
                    var dim = channel.LinearizationValues.Length / channel.LinearizationValues.Rank;
                    sensor.LinearizationValues = new double[dim, 2];
                    for (int i = 0; i < channel.LinearizationValues.Rank; i++)
                    {
                        for (int j = 0; j < dim; j++)
                        {
                            sensor.LinearizationValues[j, 1 - i] = channel.LinearizationValues[j, i];
                        }
                    }
                    break;
                case ScalingMode.ScalingPolynom:
                    throw new NotImplementedException("Poylnomskalierung nicht unterstützt.");
                case ScalingMode.StrainGage:
                    break;
                case ScalingMode.ActiveSensor:
                    break;
                case ScalingMode.PassiveSensor:
                    // Passive supplies are stored by the same rules as for a new entry.
                    if (channel.SensorSupplySymetric)
                    {
                        if (channel.UnipolarSensorSupplySymetric)
                        {
                            sensor.ReferenceSensorSupply = new ValueWithUnit(channel.SensorSupply * 2.0, PhysicalDimensionTypes.Voltage);
                            sensor.SensorSupply = new RangeWithUnit(channel.SensorSupply * 2.0, channel.SensorSupply * 2.0, PhysicalDimensionTypes.Voltage, 0, false);
                        }
                        else
                        {
                            sensor.ReferenceSensorSupply = new ValueWithUnit(channel.SensorSupply / 2.0, PhysicalDimensionTypes.Voltage);
                            sensor.SensorSupply = new RangeWithUnit(channel.SensorSupply / 2.0, channel.SensorSupply / 2.0, PhysicalDimensionTypes.Voltage, 0, true);
                        }
                    }
                    else
                    {
                        sensor.ReferenceSensorSupply = new ValueWithUnit(channel.SensorSupply, PhysicalDimensionTypes.Voltage);
                        sensor.SensorSupply = new RangeWithUnit(channel.SensorSupply, channel.SensorSupply, PhysicalDimensionTypes.Voltage, 0, false);
                    }
                    break;
                case ScalingMode.SensorDatabase:
                    throw new NotImplementedException("Duplizieren eines Sensors wird nicht unterstützt.");
                case ScalingMode.TedsSensor:
                    throw new NotImplementedException("TEDS Sensors werden in die TEDS-Sensor-Datenbank geschrieben.");
                case ScalingMode.ScalingVerbalTable:
                case ScalingMode.ScalingIntVerbalTable:
                    throw new NotImplementedException("VTabs werden in der Sensordatenbank nicht unterstützt.");
            }
        }

        /// <summary>
        /// Releases the components container, which owns the popup menu and the bar manager, then
        /// disposes the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and the layout. The left column holds the mode combo, sensor label
        /// and database button above the panel host, the right column holds the range control and
        /// sample measurement, and the bottom row holds the navigator with OK and Cancel. OK and
        /// Cancel are the accept and cancel buttons and carry their dialog results. Panel defaults
        /// such as a 150 Ω bridge at 5 V and a 10 V passive supply are set here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(ScalingCalculator));
            ipeButtonOK = new IPEButton();
            ipeLayout1 = new IPELayout();
            scalingChannelProperties = new ScalingChannelProperties();
            ipeButtonCancel = new IPEButton();
            scalingSampleMeasurement = new SampleMeasurement();
            ipeNavigatableComboBoxEdit = new IPENavigatableComboBoxEdit();
            ipePanel1 = new IPEPanel();
            dmsSettings = new DMSSettings();
            verbalTablePanel = new VerbalTablePanel();
            verbalTableIntPanel = new VerbalTableIntPanel();
            sensorSettings = new SensorSettings();
            tedsProperties = new TEDSProperties();
            multiPointLinearisation = new MultiPointLinearisation();
            activeSensorSettings = new ActiveSensorSettings();
            polynomLinearisation = new PolynomLinearisation();
            scalingSettingsTab = new ScalingSettings();
            ipeLabelSelectedSensorDbEntry = new IPELabel();
            ipeButtonSensorDatabase = new IPEDropDownButton();
            ipePopupMenuSensorDataBase = new IPEPopupMenu(components);
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ipeButtonAddUserSensor = new DevExpress.XtraBars.BarButtonItem();
            ipeComboBoxEditScalingMode = new IPEComboBoxEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItemNavigatableComboBox = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItemOk = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItemChannelSettings = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItemSampleAcquisition = new DevExpress.XtraLayout.LayoutControlItem();
            ((ISupportInitialize)(ipeLayout1)).BeginInit();
            ipeLayout1.SuspendLayout();
            ((ISupportInitialize)(ipePanel1)).BeginInit();
            ipePanel1.SuspendLayout();
            ((ISupportInitialize)(ipePopupMenuSensorDataBase)).BeginInit();
            ((ISupportInitialize)(barManager1)).BeginInit();
            ((ISupportInitialize)(ipeComboBoxEditScalingMode.Properties)).BeginInit();
            ((ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(layoutControlGroup2)).BeginInit();
            ((ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((ISupportInitialize)(layoutControlGroup4)).BeginInit();
            ((ISupportInitialize)(layoutControlItemNavigatableComboBox)).BeginInit();
            ((ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((ISupportInitialize)(layoutControlItemOk)).BeginInit();
            ((ISupportInitialize)(layoutControlItemCancel)).BeginInit();
            ((ISupportInitialize)(layoutControlGroup3)).BeginInit();
            ((ISupportInitialize)(layoutControlItemChannelSettings)).BeginInit();
            ((ISupportInitialize)(emptySpaceItem2)).BeginInit();
            ((ISupportInitialize)(layoutControlItemSampleAcquisition)).BeginInit();
            SuspendLayout();
            // 
            // ipeButtonOK
            // 
            ipeButtonOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(ipeButtonOK, "ipeButtonOK");
            ipeButtonOK.Name = "ipeButtonOK";
            ipeButtonOK.StyleController = ipeLayout1;
            ipeButtonOK.Click += ipeButtonOK_Click;
            // 
            // ipeLayout1
            // 
            ipeLayout1.Controls.Add(scalingChannelProperties);
            ipeLayout1.Controls.Add(ipeButtonCancel);
            ipeLayout1.Controls.Add(ipeButtonOK);
            ipeLayout1.Controls.Add(scalingSampleMeasurement);
            ipeLayout1.Controls.Add(ipeNavigatableComboBoxEdit);
            ipeLayout1.Controls.Add(ipePanel1);
            ipeLayout1.Controls.Add(ipeLabelSelectedSensorDbEntry);
            ipeLayout1.Controls.Add(ipeButtonSensorDatabase);
            ipeLayout1.Controls.Add(ipeComboBoxEditScalingMode);
            resources.ApplyResources(ipeLayout1, "ipeLayout1");
            ipeLayout1.Name = "ipeLayout1";
            ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(-939, 167, 497, 560);
            ipeLayout1.Root = layoutControlGroup1;
            // 
            // scalingChannelProperties
            // 
            resources.ApplyResources(scalingChannelProperties, "scalingChannelProperties");
            scalingChannelProperties.Name = "scalingChannelProperties";
            scalingChannelProperties.PhysicalUnit = "";
            scalingChannelProperties.PhysicalUnitType = PhysicalDimensionTypes.NONE;
            scalingChannelProperties.SelectedRangeChanged += scalingChannelProperties_SelectedRangeChanged;
            scalingChannelProperties.PhysicalUnitChanged += scalingChannelProperties_PhysicalUnitChanged;
            scalingChannelProperties.SensorModeChanged += scalingChannelProperties_SensorModeChanged;
            // 
            // ipeButtonCancel
            // 
            ipeButtonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(ipeButtonCancel, "ipeButtonCancel");
            ipeButtonCancel.Name = "ipeButtonCancel";
            ipeButtonCancel.StyleController = ipeLayout1;
            ipeButtonCancel.Click += ipeButtonCancel_Click;
            // 
            // scalingSampleMeasurement
            // 
            resources.ApplyResources(scalingSampleMeasurement, "scalingSampleMeasurement");
            scalingSampleMeasurement.LinearizationValues = null;
            scalingSampleMeasurement.Name = "scalingSampleMeasurement";
            scalingSampleMeasurement.PhysicalUnit = null;
            scalingSampleMeasurement.ScalingFactor = 0D;
            scalingSampleMeasurement.ScalingOffset = 0D;
            scalingSampleMeasurement.SelectedMode = ScalingMode.Scaling;
            scalingSampleMeasurement.Value = 0D;
            scalingSampleMeasurement.MeasuredValueChanged += scalingSampleMeasurement_MeasuredValueChanged;
            // 
            // ipeNavigatableComboBoxEdit
            // 
            resources.ApplyResources(ipeNavigatableComboBoxEdit, "ipeNavigatableComboBoxEdit");
            ipeNavigatableComboBoxEdit.CaseSensitiveSearch = true;
            ipeNavigatableComboBoxEdit.Name = "ipeNavigatableComboBoxEdit";
            ipeNavigatableComboBoxEdit.SelectedIndex = -1;
            ipeNavigatableComboBoxEdit.ShowButtonToolTips = true;
            ipeNavigatableComboBoxEdit.ToolTipController = null;
            ipeNavigatableComboBoxEdit.Validating += ipeNavigatableComboBoxEdit_Validating;
            ipeNavigatableComboBoxEdit.SelectedIndexChanged += ipeNavigatableComboBoxEdit_SelectedIndexChanged;
            ipeNavigatableComboBoxEdit.ValidatingComboBoxEntry += ipeNavigatableComboBoxEdit_ValidatingComboBoxEntry;
            // 
            // ipePanel1
            // 
            ipePanel1.Controls.Add(dmsSettings);
            ipePanel1.Controls.Add(verbalTablePanel);
            ipePanel1.Controls.Add(verbalTableIntPanel);
            ipePanel1.Controls.Add(sensorSettings);
            ipePanel1.Controls.Add(tedsProperties);
            ipePanel1.Controls.Add(multiPointLinearisation);
            ipePanel1.Controls.Add(activeSensorSettings);
            ipePanel1.Controls.Add(polynomLinearisation);
            ipePanel1.Controls.Add(scalingSettingsTab);
            resources.ApplyResources(ipePanel1, "ipePanel1");
            ipePanel1.Name = "ipePanel1";
            // 
            // dmsSettings
            // 
            resources.ApplyResources(dmsSettings, "dmsSettings");
            dmsSettings.BridgeFactor = 1D;
            dmsSettings.DMSSupplySymetric = true;
            dmsSettings.DMSSupply = 5D;
            dmsSettings.EpsilonMax = 1000D;
            dmsSettings.KFactor = 2D;
            dmsSettings.LateralStrainFactor = 0D;
            dmsSettings.MaxCurrent = 1000D;
            dmsSettings.Name = "dmsSettings";
            dmsSettings.PhysicalUnit = "";
            dmsSettings.Resistance = 150D;
            dmsSettings.ShuntcheckResistance = double.NaN;
            dmsSettings.Tolerance = 0D;
            dmsSettings.DMSPropertiesChanged += dmsSettings_DMSPropertiesChanged;
            dmsSettings.DMSScalingChanged += dmsSettings_DMSScalingChanged;
            dmsSettings.DMSResistanceChanged += dmsSettings_DMSResistanceChanged;
            // 
            // verbalTablePanel
            // 
            verbalTablePanel.DefaultText = null;
            resources.ApplyResources(verbalTablePanel, "verbalTablePanel");
            verbalTablePanel.Name = "verbalTablePanel";
            verbalTablePanel.ScalingFactor = 1D;
            verbalTablePanel.ScalingOffset = 0D;
            verbalTablePanel.VerbalTable = new IVTabRangeEntry[0];
            // 
            // verbalTableIntPanel
            // 
            verbalTableIntPanel.DefaultText = null;
            resources.ApplyResources(verbalTableIntPanel, "verbalTableIntPanel");
            verbalTableIntPanel.Name = "verbalTableIntPanel";
            verbalTableIntPanel.ScalingFactor = 1D;
            verbalTableIntPanel.ScalingOffset = 0D;
            verbalTableIntPanel.VerbalTable = new IVTabRangeEntry[0];
            // 
            // sensorSettings
            // 
            resources.ApplyResources(sensorSettings, "sensorSettings");
            sensorSettings.Name = "sensorSettings";
            sensorSettings.SensorPhysicalMax = 10D;
            sensorSettings.SensorPhysicalMin = 0D;
            sensorSettings.SensorSupply = 10D;
            sensorSettings.SensorSupplySymetric = true;
            sensorSettings.SensorPropertiesChanged += sensorSettings_SensorPropertiesChanged;
            sensorSettings.SensorInitializing += sensorSettings_SensorInitializing;
            // 
            // tedsProperties
            // 
            resources.ApplyResources(tedsProperties, "tedsProperties");
            tedsProperties.CalibrationWarningDays = 30;
            tedsProperties.Name = "tedsProperties";
            tedsProperties.OldCalibrationDate = null;
            tedsProperties.OldCalibrationExpirationDate = new DateTime(0L);
            // 
            // multiPointLinearisation
            // 
            resources.ApplyResources(multiPointLinearisation, "multiPointLinearisation");
            multiPointLinearisation.Name = "multiPointLinearisation";
            // 
            // activeSensorSettings
            // 
            resources.ApplyResources(activeSensorSettings, "activeSensorSettings");
            activeSensorSettings.Name = "activeSensorSettings";
            activeSensorSettings.SensorPhysicalMax = 1D;
            activeSensorSettings.SensorPhysicalMin = 0D;
            activeSensorSettings.SensorPropertiesChanged += sensorSettings_SensorPropertiesChanged;
            // 
            // polynomLinearisation
            // 
            resources.ApplyResources(polynomLinearisation, "polynomLinearisation");
            polynomLinearisation.Name = "polynomLinearisation";
            polynomLinearisation.PolynomCoefficients = new double[9];
            // 
            // scalingSettingsTab
            // 
            resources.ApplyResources(scalingSettingsTab, "scalingSettingsTab");
            scalingSettingsTab.Name = "scalingSettingsTab";
            scalingSettingsTab.ScalingFactor = 1D;
            scalingSettingsTab.ScalingOffset = 0D;
            // 
            // ipeLabelSelectedSensorDbEntry
            // 
            ipeLabelSelectedSensorDbEntry.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
            ipeLabelSelectedSensorDbEntry.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisPath;
            resources.ApplyResources(ipeLabelSelectedSensorDbEntry, "ipeLabelSelectedSensorDbEntry");
            ipeLabelSelectedSensorDbEntry.Name = "ipeLabelSelectedSensorDbEntry";
            ipeLabelSelectedSensorDbEntry.StyleController = ipeLayout1;
            // 
            // ipeButtonSensorDatabase
            // 
            ipeButtonSensorDatabase.DropDownControl = ipePopupMenuSensorDataBase;
            resources.ApplyResources(ipeButtonSensorDatabase, "ipeButtonSensorDatabase");
            ipeButtonSensorDatabase.MenuManager = barManager1;
            ipeButtonSensorDatabase.Name = "ipeButtonSensorDatabase";
            ipeButtonSensorDatabase.StyleController = ipeLayout1;
            ipeButtonSensorDatabase.Click += ipeButtonSensorDatabase_Click;
            // 
            // ipePopupMenuSensorDataBase
            // 
            ipePopupMenuSensorDataBase.Manager = barManager1;
            ipePopupMenuSensorDataBase.Name = "ipePopupMenuSensorDataBase";
            // 
            // barManager1
            // 
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { ipeButtonAddUserSensor });
            barManager1.MaxItemId = 10;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            resources.ApplyResources(barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            resources.ApplyResources(barDockControlRight, "barDockControlRight");
            // 
            // ipeButtonAddUserSensor
            // 
            resources.ApplyResources(ipeButtonAddUserSensor, "ipeButtonAddUserSensor");
            ipeButtonAddUserSensor.Id = 4;
            ipeButtonAddUserSensor.Name = "ipeButtonAddUserSensor";
            ipeButtonAddUserSensor.ItemClick += ipeButtonAddUserSensor_Click;
            // 
            // ipeComboBoxEditScalingMode
            // 
            resources.ApplyResources(ipeComboBoxEditScalingMode, "ipeComboBoxEditScalingMode");
            ipeComboBoxEditScalingMode.Name = "ipeComboBoxEditScalingMode";
            ipeComboBoxEditScalingMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipeComboBoxEditScalingMode.Properties.Buttons"))))});
            ipeComboBoxEditScalingMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            ipeComboBoxEditScalingMode.StyleController = ipeLayout1;
            ipeComboBoxEditScalingMode.SelectedIndexChanged += ipeComboBoxEditScalingMode_SelectedIndexChanged;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlGroup2,
                layoutControlGroup4,
                layoutControlGroup3});
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new Size(851, 577);
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem1,
                layoutControlItem2,
                layoutControlItem3,
                layoutControlItem4});
            layoutControlGroup2.Location = new Point(0, 0);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup2.Size = new Size(576, 545);
            layoutControlGroup2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
            layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            layoutControlItem1.Control = ipeComboBoxEditScalingMode;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
            layoutControlItem1.Size = new Size(219, 29);
            resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
            layoutControlItem1.TextSize = new Size(59, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = ipeLabelSelectedSensorDbEntry;
            layoutControlItem2.Location = new Point(219, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(212, 29);
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = ipeButtonSensorDatabase;
            layoutControlItem3.Location = new Point(431, 0);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(145, 29);
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = ipePanel1;
            layoutControlItem4.Location = new Point(0, 29);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new Size(576, 516);
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            layoutControlGroup4.GroupBordersVisible = false;
            layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItemNavigatableComboBox,
                emptySpaceItem1,
                layoutControlItemOk,
                layoutControlItemCancel});
            layoutControlGroup4.Location = new Point(0, 545);
            layoutControlGroup4.Name = "layoutControlGroup4";
            layoutControlGroup4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup4.Size = new Size(851, 32);
            // 
            // layoutControlItemNavigatableComboBox
            // 
            layoutControlItemNavigatableComboBox.Control = ipeNavigatableComboBoxEdit;
            layoutControlItemNavigatableComboBox.Location = new Point(0, 0);
            layoutControlItemNavigatableComboBox.Name = "layoutControlItemNavigatableComboBox";
            layoutControlItemNavigatableComboBox.Size = new Size(293, 32);
            layoutControlItemNavigatableComboBox.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 6, 0);
            layoutControlItemNavigatableComboBox.TextSize = new Size(0, 0);
            layoutControlItemNavigatableComboBox.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(293, 0);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(388, 32);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // layoutControlItemOk
            // 
            layoutControlItemOk.Control = ipeButtonOK;
            layoutControlItemOk.Location = new Point(681, 0);
            layoutControlItemOk.Name = "layoutControlItemOk";
            layoutControlItemOk.Size = new Size(85, 32);
            layoutControlItemOk.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
            layoutControlItemOk.TextSize = new Size(0, 0);
            layoutControlItemOk.TextVisible = false;
            // 
            // layoutControlItemCancel
            // 
            layoutControlItemCancel.Control = ipeButtonCancel;
            layoutControlItemCancel.Location = new Point(766, 0);
            layoutControlItemCancel.Name = "layoutControlItemCancel";
            layoutControlItemCancel.Size = new Size(85, 32);
            layoutControlItemCancel.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            layoutControlItemCancel.TextSize = new Size(0, 0);
            layoutControlItemCancel.TextVisible = false;
            // 
            // layoutControlGroup3
            // 
            layoutControlGroup3.GroupBordersVisible = false;
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItemChannelSettings,
                emptySpaceItem2,
                layoutControlItemSampleAcquisition});
            layoutControlGroup3.Location = new Point(576, 0);
            layoutControlGroup3.Name = "layoutControlGroup3";
            layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup3.Size = new Size(275, 545);
            // 
            // layoutControlItemChannelSettings
            // 
            layoutControlItemChannelSettings.Control = scalingChannelProperties;
            layoutControlItemChannelSettings.Location = new Point(0, 0);
            layoutControlItemChannelSettings.Name = "layoutControlItemChannelSettings";
            layoutControlItemChannelSettings.Size = new Size(275, 145);
            layoutControlItemChannelSettings.TextSize = new Size(0, 0);
            layoutControlItemChannelSettings.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(0, 145);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(275, 10);
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // layoutControlItemSampleAcquisition
            // 
            layoutControlItemSampleAcquisition.Control = scalingSampleMeasurement;
            layoutControlItemSampleAcquisition.Location = new Point(0, 155);
            layoutControlItemSampleAcquisition.Name = "layoutControlItemSampleAcquisition";
            layoutControlItemSampleAcquisition.Size = new Size(275, 390);
            layoutControlItemSampleAcquisition.TextSize = new Size(0, 0);
            layoutControlItemSampleAcquisition.TextVisible = false;
            // 
            // ScalingCalculator
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ipeLayout1);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ScalingCalculator";
            ShowIcon = false;
            ShowInTaskbar = false;
            AcceptButton = ipeButtonOK;
            CancelButton = ipeButtonCancel;
            FormClosing += ScalingCalculator_FormClosing;
            ((ISupportInitialize)(ipeLayout1)).EndInit();
            ipeLayout1.ResumeLayout(false);
            ((ISupportInitialize)(ipePanel1)).EndInit();
            ipePanel1.ResumeLayout(false);
            ipePanel1.PerformLayout();
            ((ISupportInitialize)(ipePopupMenuSensorDataBase)).EndInit();
            ((ISupportInitialize)(barManager1)).EndInit();
            ((ISupportInitialize)(ipeComboBoxEditScalingMode.Properties)).EndInit();
            ((ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(layoutControlGroup2)).EndInit();
            ((ISupportInitialize)(layoutControlItem1)).EndInit();
            ((ISupportInitialize)(layoutControlItem2)).EndInit();
            ((ISupportInitialize)(layoutControlItem3)).EndInit();
            ((ISupportInitialize)(layoutControlItem4)).EndInit();
            ((ISupportInitialize)(layoutControlGroup4)).EndInit();
            ((ISupportInitialize)(layoutControlItemNavigatableComboBox)).EndInit();
            ((ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((ISupportInitialize)(layoutControlItemOk)).EndInit();
            ((ISupportInitialize)(layoutControlItemCancel)).EndInit();
            ((ISupportInitialize)(layoutControlGroup3)).EndInit();
            ((ISupportInitialize)(layoutControlItemChannelSettings)).EndInit();
            ((ISupportInitialize)(emptySpaceItem2)).EndInit();
            ((ISupportInitialize)(layoutControlItemSampleAcquisition)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
