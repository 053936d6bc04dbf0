/*
 * Shows a sensor database in a DevExpress grid where users pick, add, rename, remove and edit
 * sensors. InitDataSource copies the database into sensors, and UpdateSensorList flattens it into
 * grid rows: one per specific sensor, or one per base sensor that has none. A custom row filter
 * hides rows whose output dimension is not allowed, and focus and selection handlers keep
 * selectedSensor current and raise SensorPropertiesChanged. Cell edits are validated, converted
 * and checked for duplicate serial numbers, and layouts are saved with an extra grouping section.
 * Most inherited members become hidden pass-throughs, and many inherited events are redeclared to
 * throw when subscribed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Security.Permissions;

using DevExpress.Data;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;

namespace CALVETIX.Visual.Dialogs
{
  /// <summary>
  /// Displays the sensor database in a table. Sensors can be filtered by the
  /// physical dimension of their output signal.
  /// </summary>
  public class SensorDatabaseView : XtraUserControl, ISkinAdaption, IToolTipController
      , IScalingSettings, ISensorDatabaseChannelSettings
  {
    #region Constants and fields

    /// <summary>
    /// Element and attribute names of the extra grouping section. SaveLayoutToXml appends this
    /// section and RestoreLayoutFromXml reads it. Writer and reader must keep using the same
    /// strings, or saved grouping and sort order are silently ignored on restore.
    /// </summary>
    private const string COLUMN_PROPERTIES_NODE_PROPERTY = "property";
    private const string COLUMN_PROPERTIES_ATTRIBUTE_NAME = "name";
    private const string COLUMN_PROPERTIES_ATTRIBUTE_IS_NULL = "isnull";
    private const string COLUMN_PROPERTIES_ATTRIBUTE_IS_KEY = "iskey";
    /// <summary>
    /// Values of the name attribute on the property elements of that section. Item is used as a
    /// prefix: CreateColumnPropertiesXmlNode writes Item followed by the one-based absolute column
    /// index, so column 0 becomes Item1. RestoreColumnPropertiesFromXml only checks that the value
    /// starts with Item.
    /// </summary>
    private const string COLUMN_PROPERTY_NAME = "Name";
    private const string COLUMN_PROPERTY_ITEM_NAME = "Item";
    private const string COLUMN_PROPERTY_GROUP_INDEX = "GroupIndex";
    private const string COLUMN_PROPERTY_SORT_ORDER = "SortOrder";

    /// <summary>
    /// Set by InitDataSource when the database also supports favorites, and null otherwise. When it
    /// is null, the favorite column is hidden, UpdateSensorList skips the favorite lookup and
    /// AddToFavorites and RemoveFromFavorites do nothing.
    /// </summary>
    private ISensorDatabaseWithFavorites favoriteInterface;
    /// <summary>
    /// Rows currently bound to the grid, indexed by data-source row. UpdateSensorList replaces it
    /// with a new list, and most other members reload it from the grid's DataSource before use.
    /// Indices taken before a rebuild therefore do not carry over to the new list.
    /// </summary>
    private List<SensorDatabaseEnrty> allSensors;
    /// <summary>
    /// Output dimensions whose rows pass the custom row filter. Null lets every row through, while
    /// an empty list hides every row.
    /// </summary>
    private List<PhysicalDimensionTypes> allowedOutpuTypes;
    /// <summary>
    /// Entry of the single focused or selected data row. It is null when focus is on a group row,
    /// the auto-filter row or no row, or when more than one row is selected. Sensor, ScalingFactor
    /// and ScalingOffset read it.
    /// </summary>
    private ISpecificSensorSpec selectedSensor;
    /// <summary>
    /// UpdateSensorList sets this to true as soon as any base sensor has specific sensors. Nothing
    /// in this class sets it back to false.
    /// </summary>
    private bool databaseContainsSpecificSensors;
    /// <summary>
    /// Read only once, when the control first becomes visible.
    /// </summary>
    private bool showFlatList;
    private bool allowMultiSelect;
    /// <summary>
    /// Marks that the one-time setup in SensorDatabaseView_VisibleChanged has already run, so later
    /// visibility changes skip it.
    /// </summary>
    private bool inited;
    private System.Windows.Forms.BindingSource sensorDataBaseClientBindingSource;
    private IPEGrid ipeGridSensorDatabase;
    private IPEGridView ipeGridViewSensorDatabase;
    private IPEGridColumn ipeGridColumnSensorType;
    private IPEGridColumn ipeGridColumnSensorManufacturer;
    private IPEGridColumn ipeGridColumnPhysicalType;
    private IPEGridColumn ipeGridColumnOutputType;
    private IPEGridColumn ipeGridColumnSensorSupply;
    private IPEGridColumn ipeGridColumnSensorSupplyCurrentMax;
    private IPEGridColumn ipeGridColumnSensorSerialNumber;
    private IPEGridColumn ipeGridColumnOutputProportionalToSupply;
    private IPEGridColumn ipeGridColumnReferenceSensorSupply;
    private IPEGridColumn ipeGridColumnSensorPhysicalRange;
    private IPEGridColumn ipeGridColumnSensorOutputRange;
    private IPEGridColumn ipeGridColumnSensorMinMaxUser;
    private IPEGridColumn ipeGridColumnSensorName;
    private IPEGridColumn ipeGridColumnSensorIsFavorite;
    private IPEGridColumn ipeGridColumnSensorIsTeds;
    private RepositoryItemCheckEdit repositoryItemCheckEdit1;
    /// <summary>
    /// Working copy of the database. InitDataSource fills it, and adding, removing and renaming
    /// change it before UpdateSensorList rebuilds the grid rows from it.
    /// </summary>
    private readonly SensorDatabaseList sensors = new SensorDatabaseList();
    private bool editable = true;
    private bool filterByOutputUnit = true;
    /// <summary>
    /// Identifies a row by manufacturer, name and serial number, so it can be focused again after
    /// UpdateSensorList has rebuilt the rows. ValidatingEditor and RenameSelectedSensor set it;
    /// CellValueChanged consumes it after a name or manufacturer edit.
    /// </summary>
    private SensorDatabaseSelection selectedEntry = null;
    private System.ComponentModel.IContainer components = null;

    #endregion

    #region Constructors
    /// <summary>
    /// The designer setup has to run first. The steps below replace editors on columns it creates
    /// and attach handlers to the grid view it builds.
    /// </summary>
    public SensorDatabaseView()
    {


        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        // Combo-box editor for the physical type column. It offers the name of every dimension
        // known to UnitConverter plus the name for NONE. The standard text style keeps the text
        // field editable, and validation also runs when Enter is pressed.
        RepositoryItemComboBox editorPhysicalType = new RepositoryItemComboBox();
        editorPhysicalType.TextEditStyle = TextEditStyles.Standard;
        editorPhysicalType.ValidateOnEnterKey = true;
        List<string> physicalDimensions = new List<string>();
        physicalDimensions.Add(UnitConverter.PhysicalDimensionName(PhysicalDimensionTypes.NONE));
        // If UnitConverter has no dimensions loaded, the list holds only the NONE name. Otherwise
        // the NONE name is added first and then sorted in with the rest, so its position follows
        // alphabetical order.
        if(UnitConverter.PhysicalDimensions != null)
        {
            foreach(PhysicalDimension dim in UnitConverter.PhysicalDimensions)
                physicalDimensions.Add(dim.Name);
            physicalDimensions.Sort();
        }
        foreach(string dimName in physicalDimensions)
            editorPhysicalType.Items.Add(dimName);
        // Replaces the designer's editor for this column. The cell still holds a dimension name,
        // which ConvertEditorValue passes through unchanged after validation.
        this.ipeGridColumnPhysicalType.ColumnEdit = editorPhysicalType;

        RepositoryItemComboBox editorOutputType = new RepositoryItemComboBox();
        editorOutputType.TextEditStyle = TextEditStyles.Standard;
        editorOutputType.ValidateOnEnterKey = true;
        // The output type is limited to Voltage, Current and MagneticField plus "None". These
        // three are added only when UnitConverter has dimensions loaded. The first entry is added
        // before sorting, so "None" is sorted in with the others.
        List<string> outputDimensions = new List<string>();
        outputDimensions.Add(UnitConverter.PhysicalDimensionName(PhysicalDimensionTypes.NONE));
        if(UnitConverter.PhysicalDimensions != null)
        {
          outputDimensions.Add(UnitConverter.PhysicalDimensionName(PhysicalDimensionTypes.Voltage));
          outputDimensions.Add(UnitConverter.PhysicalDimensionName(PhysicalDimensionTypes.Current));
          outputDimensions.Add(UnitConverter.PhysicalDimensionName(PhysicalDimensionTypes.MagneticField));
          outputDimensions.Sort();
        }
        foreach(string dimName in outputDimensions)
            editorOutputType.Items.Add(dimName);
        // Like the physical type editor, this one holds names only; the chosen text is stored
        // through the row's SensorOutputTypeName field.
        this.ipeGridColumnOutputType.ColumnEdit = editorOutputType;


        // Attaches the custom row filter. It runs for each row whenever the grid filters its data,
        // and reads filterByOutputUnit and allowedOutpuTypes on every pass.
        ipeGridViewSensorDatabase.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(ipeGridViewSensorDatabase_CustomRowFilter);
        // Subscribes through base because this class redeclares VisibleChanged with accessors that
        // throw. Going through the base event is what lets the one-time setup in
        // SensorDatabaseView_VisibleChanged run.
        base.VisibleChanged += new EventHandler(SensorDatabaseView_VisibleChanged);
        ipeGridViewSensorDatabase.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(ipeGridViewSensorDatabase_CellValueChanged);
    }

    #region ISkinAdaption Members

    /// <summary>
    /// Applies a skin: the system control color is translated through the skin and used as this
    /// control's background. The skin is then handed to each direct child that implements
    /// ISkinAdaption, so each child can adapt itself.
    /// </summary>
    public virtual void AdaptToSkin(DevExpress.Skins.Skin currentSkin)
    {
      // TranslateColor maps SystemColors.Control to the skin's counterpart, so the background
      // follows the active skin rather than the system colors.
      Color skinColor = currentSkin.TranslateColor(SystemColors.Control);
      BackColor = skinColor;

      // Only direct children are visited. Controls here is the redeclared property further down,
      // which returns base.Controls, so the grid added in InitializeComponent is included.
      foreach (Control control in Controls)
      {
        // The interface is looked up by simple name, so any interface named ISkinAdaption matches,
        // not only the one in CALVETIX namespaces.
        if (control.GetType().GetInterface("ISkinAdaption") != null)
          ((ISkinAdaption)control).AdaptToSkin(currentSkin);
      }
    }

        #endregion

        #region IToolTipController Members

        /// <summary>
        /// Hands the tooltip controller on to each direct child whose type has an interface named
        /// IToolTipController. The interface is looked up by simple name, in the same way as in
        /// AdaptToSkin.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitToolTipController(IPEToolTipController controller)
        {
            foreach (Control control in Controls)
            {
                if (control.GetType().GetInterface("IToolTipController") != null)
                    ((IToolTipController)control).InitToolTipController(controller);
            }
        }

        #endregion

        #endregion

        #region IGridViewLayoutAdaption Members

        /// <summary>
        /// Returns the height the grid view reports for showing minVisibleDataRows data rows. The
        /// calculation is done entirely by the view.
        /// </summary>
        public int CalculateMinViewHeight(int minVisibleDataRows)
        {
            return ipeGridViewSensorDatabase.CalculateMinGridViewHeight(minVisibleDataRows);
        }

        #endregion

        #region properties

        /// <summary>
        /// Linear factor that maps the selected sensor's output signal onto its physical range:
        /// physical width divided by output width. For a physical range of 0 to 100 and an output
        /// range of 4 to 20, the factor is 100 / 16 = 6.25. Without a selected sensor it returns 1,
        /// meaning no scaling. If the output range has zero width, the double division gives
        /// Infinity, or NaN when the physical width is zero too.
        /// </summary>
        [Browsable(false)]
        public double ScalingFactor
        {
            get
            {
                if (selectedSensor == null)
                    return 1.0d;
                double PhysicalWidth = selectedSensor.SensorPhysicalRange.MaxValue.Value - selectedSensor.SensorPhysicalRange.MinValue.Value;
                double OutputWidth = selectedSensor.SensorOutputRange.MaxValue.Value - selectedSensor.SensorOutputRange.MinValue.Value;
                return PhysicalWidth / OutputWidth;
            }
        }

        /// <summary>
        /// Offset that pairs with ScalingFactor so that physical = output * factor + offset. It is
        /// the physical minimum minus the output minimum times the factor. With ranges 0..100 and
        /// 4..20, offset = 0 - 4 * 6.25 = -25, so output 4 maps to 0 and output 20 maps to 20 *
        /// 6.25 - 25 = 100. Without a selected sensor it returns 0.
        /// </summary>
        [Browsable(false)]
        public double ScalingOffset
        {
            get
            {
                if (selectedSensor == null)
                    return 0.0d;
                double factor = ScalingFactor;
                return selectedSensor.SensorPhysicalRange.MinValue.Value - (selectedSensor.SensorOutputRange.MinValue.Value * factor);
            }
        }

        /// <summary>
        /// Reads the focused row straight from the grid rather than from selectedSensor, so it
        /// still answers while several rows are selected. It returns an empty string when the grid
        /// is not bound to a sensor list. It also returns an empty string when focus is on a row
        /// with no data-source index, such as a group row or the auto-filter row. As a side effect
        /// it refreshes allSensors from the grid.
        /// </summary>
        [Browsable(false)]
        public string SensorName
        {
            get
            {
                allSensors = ipeGridSensorDatabase.DataSource as List<SensorDatabaseEnrty>;
                if (allSensors == null)
                    return string.Empty;

                int selectedRow = ipeGridViewSensorDatabase.FocusedRowHandle;
                int sourceRow = ipeGridViewSensorDatabase.GetDataSourceRowIndex(selectedRow);
                if (sourceRow >= 0)
                {
                    SensorDatabaseEnrty entry = allSensors[sourceRow];
                    return entry.SensorName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same focused-row lookup as SensorName but returns the serial number. The same
        /// cases give an empty string.
        /// </summary>
        [Browsable(false)]
        public string SensorSerialNumber
        {
            get
            {
                allSensors = ipeGridSensorDatabase.DataSource as List<SensorDatabaseEnrty>;
                if (allSensors == null)
                    return string.Empty;

                int selectedRow = ipeGridViewSensorDatabase.FocusedRowHandle;
                int sourceRow = ipeGridViewSensorDatabase.GetDataSourceRowIndex(selectedRow);
                if (sourceRow >= 0)
                {
                    SensorDatabaseEnrty entry = allSensors[sourceRow];
                    return entry.SensorSerialNumber;
                }
                return string.Empty;
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Finds the row for a sensor name and serial number, selects and focuses it, and returns
        /// its entry. On any failure it returns null and moves focus to the auto-filter row. The
        /// focus handler then sees a negative handle and clears selectedSensor.
        /// </summary>
        internal ISpecificSensorSpec FindSensor(string sensorName, string sensorSerialNumber)
        {
            allSensors = ipeGridSensorDatabase.DataSource as List<SensorDatabaseEnrty>;
            if(allSensors == null || String.IsNullOrEmpty(sensorName))
            {
                // AutoFilterRowHandle is the grid's negative handle for the auto-filter row, so
                // focusing it leaves no data row focused.
                ipeGridViewSensorDatabase.FocusedRowHandle = DevExpress.XtraGrid.GridControl.AutoFilterRowHandle;
                return null;
            }

            // Matching is on the name alone; the manufacturer is ignored. When several rows share
            // the name, the serial number picks among them. If none has that serial, the first row
            // with the name in source order is kept, and SelectSensor then warns that the specific
            // sensor is absent. Example: rows A/-, A/123 and A/456 with serial 456 give A/456, and
            // with serial 789 they give A/-.
            string sensorBaseName = sensorName;
            List<SensorDatabaseEnrty> candidates = allSensors.FindAll(o => o.SensorName.Equals(sensorBaseName));
            if(candidates.Count < 1)
            {
                ipeGridViewSensorDatabase.ClearSelection();
                ipeGridViewSensorDatabase.FocusedRowHandle = DevExpress.XtraGrid.GridControl.AutoFilterRowHandle;
                return null;
            }
            SensorDatabaseEnrty sensor = candidates[0];
            if(candidates.Count > 1)
            {
                SensorDatabaseEnrty specificSensor = candidates.Find(o => o.SensorSerialNumber.Equals(sensorSerialNumber));
                if(specificSensor != null)
                    sensor = specificSensor;
            }

            // Turns the data-source index into a grid row handle. A row hidden by the current
            // filter has no valid handle, which shows up as a negative value.
            int sourceRow = allSensors.IndexOf(sensor);
            int gridRow = ipeGridViewSensorDatabase.GetRowHandle(sourceRow);
            if(gridRow < 0)
            {
                // Clears the user's filter criteria and tries again. The custom output-dimension
                // filter is not part of these criteria, so a row whose output dimension is not
                // allowed stays hidden and ends in the null return below.
                ipeGridViewSensorDatabase.ActiveFilterCriteria = null;
                gridRow = ipeGridViewSensorDatabase.GetRowHandle(sourceRow);
            }

            ipeGridViewSensorDatabase.ClearSelection();
            if(gridRow < 0)
            {
                ipeGridViewSensorDatabase.FocusedRowHandle = DevExpress.XtraGrid.GridControl.AutoFilterRowHandle;
                return null;
            }
            // The selection was cleared just above, so even in multi-select mode only the found
            // row ends up selected.
            ipeGridViewSensorDatabase.SelectRow(gridRow);
            ipeGridViewSensorDatabase.FocusedRowHandle = gridRow;
            return sensor;
        }

        /// <summary>
        /// Wraps FindSensor with feedback for the user. It warns when a named sensor is not in the
        /// database, scrolls so the found row is on screen, and warns again when the found row's
        /// serial number differs from the one requested. An empty name counts as no request and
        /// returns without a message.
        /// </summary>
        internal void SelectSensor(string sensorName, string sensorSerialNumber)
        {
            ISpecificSensorSpec sensor = FindSensor(sensorName, sensorSerialNumber);
            if(sensor == null)
            {
                if(!String.IsNullOrEmpty(sensorName))
                    IPEMessageBox.Show(this.ParentForm, String.Format(
                        Resources.WARNING_SENSOR_MISSING_IN_SENSOR_DB, sensorName)
                        , " ", MessageBoxButtons.OK);
                return;
            }
            // MakeRowVisible scrolls the grid. If the row is still not fully visible afterwards,
            // the view is scrolled so that this row becomes the top row.
            ipeGridViewSensorDatabase.MakeRowVisible(ipeGridViewSensorDatabase.FocusedRowHandle, false);
            DevExpress.XtraGrid.Views.Grid.RowVisibleState visible = ipeGridViewSensorDatabase.IsRowVisible(ipeGridViewSensorDatabase.FocusedRowHandle);
            if(visible != DevExpress.XtraGrid.Views.Grid.RowVisibleState.Visible)
            {
                int visibleRow = ipeGridViewSensorDatabase.GetVisibleIndex(ipeGridViewSensorDatabase.FocusedRowHandle);
                ipeGridViewSensorDatabase.TopRowIndex = visibleRow;
            }
            // A mismatch happens when FindSensor fell back to the first row with the name. An
            // empty requested serial number never triggers this warning.
            if(!String.IsNullOrEmpty(sensorSerialNumber) && !sensor.SensorSerialNumber.Equals(sensorSerialNumber))
            {
                IPEMessageBox.Show(this.ParentForm, String.Format(
                    Resources.WARNING_SPECIFIC_SENSOR_MISSING_IN_SENSOR_DB, sensorName, sensorSerialNumber)
                    , " ", MessageBoxButtons.OK);

            }
        }

        #endregion

        #region Virtual overrides

        #region Container
        /// <summary>
        /// Pass-through that redeclares the inherited member so it is hidden from IntelliSense and
        /// the property grid, excluded from coverage, and guarded by a full-trust link demand on
        /// its immediate caller. Because it is declared new rather than override, code that reaches
        /// the control through a base-class reference uses the inherited member directly and
        /// bypasses these attributes. Most wrappers that follow use the same pattern.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public IContainer Container
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Container;
            }
        }

        #endregion

        #region Site
        /// <summary>
        /// Overridden rather than hidden, so calls made through a base-class reference still land
        /// in these accessors. The Windows Forms designer assigns Site when it sites the control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override ISite Site
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Site;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.Site = value;
            }
        }

        #endregion

        #region DefaultMinimumSize
        /// <summary>
        /// 100 by 100 pixels, the same size InitializeComponent assigns to MinimumSize.
        /// </summary>
        protected override Size DefaultMinimumSize
        {
            get
            {
                return new Size(100, 100);
            }
        }
        #endregion
        #region AccessibleDefaultActionDescription
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public string AccessibleDefaultActionDescription
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.AccessibleDefaultActionDescription;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.AccessibleDefaultActionDescription = value;
            }
        }

        #endregion

        #region AccessibleDescription
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public string AccessibleDescription
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.AccessibleDescription;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.AccessibleDescription = value;
            }
        }

        #endregion

        #region AccessibleName
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public string AccessibleName
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.AccessibleName;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.AccessibleName = value;
            }
        }

        #endregion

        #region AccessibleRole
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public AccessibleRole AccessibleRole
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.AccessibleRole;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.AccessibleRole = value;
            }
        }

        #endregion

        #region AllowDrop

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool AllowDrop
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.AllowDrop;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.AllowDrop = value;
            }
        }

        #endregion

        #region AutoScrollOffset

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Point AutoScrollOffset
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.AutoScrollOffset;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.AutoScrollOffset = value;
            }
        }

        #endregion
        #region BackColor

        /// <summary>
        /// AdaptToSkin assigns the skin color through this override, which forwards it unchanged to
        /// the base control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Color BackColor
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.BackColor;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.BackColor = value;
            }
        }

        #endregion
        #region BackgroundImage

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Image BackgroundImage
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.BackgroundImage;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.BackgroundImage = value;
            }
        }

        #endregion
        #region BackgroundImageLayout

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override ImageLayout BackgroundImageLayout
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.BackgroundImageLayout;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        #endregion
        #region BindingContext

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override BindingContext BindingContext
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.BindingContext;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.BindingContext = value;
            }
        }

        #endregion

        #region CanFocus

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool CanFocus
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.CanFocus;
            }
        }

        #endregion

        #region CanSelect

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool CanSelect
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.CanSelect;
            }
        }

        #endregion

        #region Capture

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool Capture
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Capture;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.Capture = value;
            }
        }

        #endregion

        #region CausesValidation

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool CausesValidation
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.CausesValidation;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.CausesValidation = value;
            }
        }

        #endregion

        #region ClientRectangle

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public Rectangle ClientRectangle
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.ClientRectangle;
            }
        }

        #endregion

        #region ClientSize

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public Size ClientSize
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.ClientSize;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.ClientSize = value;
            }
        }

        #endregion

        #region CompanyName

        /// <summary>
        /// Read-only. The base property reports the company recorded in the assembly that contains
        /// the control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public string CompanyName
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.CompanyName;
            }
        }

        #endregion
        #region ContainsFocus

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool ContainsFocus
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.ContainsFocus;
            }
        }

        #endregion

        #region ContextMenu

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override ContextMenu ContextMenu
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.ContextMenu;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.ContextMenu = value;
            }
        }

        #endregion
        #region ContextMenuStrip

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override ContextMenuStrip ContextMenuStrip
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.ContextMenuStrip;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.ContextMenuStrip = value;
            }
        }

        #endregion

        #region Controls

        /// <summary>
        /// AdaptToSkin and InitToolTipController enumerate children through this property. It
        /// returns base.Controls, so they see the same collection InitializeComponent adds the grid
        /// to.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public Control.ControlCollection Controls
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Controls;
            }
        }

        #endregion

        #region Created

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool Created
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Created;
            }
        }

        #endregion

        #region Cursor

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Cursor Cursor
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Cursor;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.Cursor = value;
            }
        }

        #endregion

        #region DataBindings

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public ControlBindingsCollection DataBindings
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.DataBindings;
            }
        }

        #endregion

        #region DisplayRectangle

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Rectangle DisplayRectangle
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.DisplayRectangle;
            }
        }

        #endregion

        #region Disposing

        /// <summary>
        /// True while Dispose is running; forwarded unchanged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool Disposing
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Disposing;
            }
        }

        #endregion

        #region Font

        /// <summary>
        /// Forwarded unchanged. Because InitializeComponent sets AutoScaleMode to Font, a font
        /// assigned here also drives the control's automatic scaling.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Font Font
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Font;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.Font = value;
            }
        }

        #endregion

        #region ForeColor

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Color ForeColor
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.ForeColor;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.ForeColor = value;
            }
        }

        #endregion

        #region Handle

        /// <summary>
        /// Reading Handle creates the window handle if it does not exist yet, as the base property
        /// does.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public IntPtr Handle
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Handle;
            }
        }

        #endregion

        #region HasChildren

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool HasChildren
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.HasChildren;
            }
        }

        #endregion
        #region ImeMode

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public ImeMode ImeMode
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.ImeMode;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.ImeMode = value;
            }
        }

        #endregion

        #region IsAccessible

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool IsAccessible
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.IsAccessible;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.IsAccessible = value;
            }
        }

        #endregion

        #region IsDisposed

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool IsDisposed
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.IsDisposed;
            }
        }

        #endregion

        #region IsHandleCreated

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool IsHandleCreated
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.IsHandleCreated;
            }
        }

        #endregion

        #region IsMirrored

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool IsMirrored
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.IsMirrored;
            }
        }

        #endregion

        #region LayoutEngine

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override System.Windows.Forms.Layout.LayoutEngine LayoutEngine
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.LayoutEngine;
            }
        }

        #endregion

        #region Name

        /// <summary>
        /// InitializeComponent assigns this control's Name through this wrapper.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public string Name
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Name;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.Name = value;
            }
        }

        #endregion

        #region Padding

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public Padding Padding
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Padding;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.Padding = value;
            }
        }

        #endregion

        #region PreferredSize

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public Size PreferredSize
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.PreferredSize;
            }
        }

        #endregion

        #region ProductName

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public string ProductName
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.ProductName;
            }
        }

        #endregion

        #region ProductVersion

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public string ProductVersion
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.ProductVersion;
            }
        }

        #endregion

        #region RecreatingHandle

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool RecreatingHandle
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.RecreatingHandle;
            }
        }

        #endregion
        #region Region

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public Region Region
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Region;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.Region = value;
            }
        }

        #endregion

        #region RightToLeft

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override RightToLeft RightToLeft
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.RightToLeft;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.RightToLeft = value;
            }
        }

        #endregion

        #region Tag

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public Object Tag
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Tag;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.Tag = value;
            }
        }

        #endregion

        #region TopLevelControl

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public Control TopLevelControl
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.TopLevelControl;
            }
        }

        #endregion

        #region UseWaitCursor

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public bool UseWaitCursor
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.UseWaitCursor;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.UseWaitCursor = value;
            }
        }

        #endregion

        #region Visible

        /// <summary>
        /// Carries the link demand but not the hiding attributes its neighbours have, so it stays
        /// visible in IntelliSense and the property grid. SensorDatabaseView_VisibleChanged reads
        /// it to decide when to run its one-time setup.
        /// </summary>
        new public bool Visible
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Visible;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.Visible = value;
            }
        }

        #endregion
        #region AutoSize

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool AutoSize
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.AutoSize;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.AutoSize = value;
            }
        }

        #endregion

        #region AutoSizeMode

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public AutoSizeMode AutoSizeMode
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.AutoSizeMode;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.AutoSizeMode = value;
            }
        }

        #endregion

        #region AutoValidate

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override AutoValidate AutoValidate
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.AutoValidate;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.AutoValidate = value;
            }
        }

        #endregion

        #region BorderStyle

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public BorderStyle BorderStyle
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.BorderStyle;
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            set
            {
                base.BorderStyle = value;
            }
        }

        #endregion

        #region Appearance

        /// <summary>
        /// Exposes the base user control's appearance object. It has no setter, so callers change
        /// the object's settings rather than replace it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public DevExpress.Utils.AppearanceObject Appearance
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.Appearance;
            }
        }

        #endregion
        #region LookAndFeel

        /// <summary>
        /// Read-only override. AdaptToSkin applies the skin color through BackColor, not through
        /// this object.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override DevExpress.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            get
            {
                return base.LookAndFeel;
            }
        }

        #endregion


        #endregion



        #region public properties

        /// <summary>
        /// Write-only list that ipeGridViewSensorDatabase_CustomRowFilter reads. Setting it does
        /// not re-filter the grid by itself; the change shows the next time the grid filters, for
        /// example after UpdateSensorList refreshes the data. The list is kept by reference, so
        /// later changes the caller makes to it also affect filtering.
        /// </summary>
        [Browsable(false)]
        public List<PhysicalDimensionTypes> SupportedOutputDimensions
        {
            set
            {
                allowedOutpuTypes = value;
            }
        }

        /// <summary>
        /// True once UpdateSensorList has found at least one base sensor with specific sensors.
        /// </summary>
        [Browsable(false)]
        public bool DataBaseContainsSpecificSensors
        {
            get { return databaseContainsSpecificSensors; }
        }

        /// <summary>
        /// The same object ScalingFactor and ScalingOffset use. It is null while no single data row
        /// is focused or selected.
        /// </summary>
        [Browsable(false)]
        public ISpecificSensorSpec Sensor
        {
            get
            {
                return selectedSensor;
            }
        }

        /// <summary>
        /// Reads the working list held by sensors, so it reflects additions, removals and renames
        /// made through this control.
        /// </summary>
        [Browsable(false)]
        public List<IBaseSensor> SensorList
        {
            get { return sensors.SensorList; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Behavior")]
        [Description("Determines whether end-users can modify the View's cell values.")]
        [DefaultValue(true)]
        [XtraSerializableProperty()]
        public bool Editable
        {
            get
            {
                return editable;
            }
            // Applies the flag to the AllowEdit option of every column. It then re-enables editing
            // for the favorite column and keeps the view itself editable. Read-only status
            // therefore lives per column, and favorites can always be toggled.
            set
            {
                editable = value;
                foreach (GridColumn column in ipeGridViewSensorDatabase.Columns)
                    column.OptionsColumn.AllowEdit = editable;

                ipeGridColumnSensorIsFavorite.OptionsColumn.AllowEdit = true;
                ipeGridViewSensorDatabase.OptionsBehavior.Editable = true;
            }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Behavior")]
        [Description("Determines whether only sensors with matching output physical dimension are visible.")]
        [DefaultValue(true)]
        [XtraSerializableProperty()]
        public bool FilterByOutputUnit
        {
            get
            {
                return filterByOutputUnit;
            }
            // Only stores the flag. The custom row filter reads it on each pass, so rows appear or
            // disappear only after the grid filters again.
            set
            {
                filterByOutputUnit = value;
            }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Behavior")]
        [Description("Determines whether the sensor list is flattened.")]
        [DefaultValue(false)]
        [XtraSerializableProperty()]
        public bool ShowFlatListOnInit 
        {
            get
            {
                return showFlatList;
            }
            // Takes effect only if set before the control first becomes visible. At that point
            // SensorDatabaseView_VisibleChanged removes the name, type and manufacturer groupings.
            set
            {
                showFlatList = value;
            }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Behavior")]
        [Description("Determines whether multiple selection is enabled in the sensor list.")]
        [DefaultValue(false)]
        [XtraSerializableProperty()]
        public bool AllowMultiSelect 
        {
            get
            {
                return allowMultiSelect;
            }
            // Only stored here. It reaches the grid when the control first becomes visible, in
            // SetupForFavorites when a favorites database is set, and in SaveLayoutToXml.
            set
            {
                allowMultiSelect = value;
            }
        }

        /// <summary>
        /// Subscribing or unsubscribing throws, so this event cannot be used through a
        /// SensorDatabaseView reference. Because it is declared new, a subscription through a
        /// Control reference reaches the base event and does not throw. The events that follow use
        /// the same pattern.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler BackColorChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the BackColorChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the BackColorChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler BackgroundImageChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the BackgroundImageChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the BackgroundImageChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler BackgroundImageLayoutChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the BackgroundImageLayoutChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the BackgroundImageLayoutChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler BindingContextChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the BindingContextChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the BindingContextChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler CausesValidationChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the CausesValidationChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the CausesValidationChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event UICuesEventHandler ChangeUICues
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the ChangeUICues Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the ChangeUICues Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler Click
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Click Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Click Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler ClientSizeChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the ClientSizeChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the ClientSizeChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler ContextMenuChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the ContextMenuChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the ContextMenuChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler ContextMenuStripChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the ContextMenuStripChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the ContextMenuStripChanged Event."));
            }
        }

        /// <summary>
        /// Refusing subscriptions does not stop controls being added. InitializeComponent still
        /// adds the grid to Controls.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event ControlEventHandler ControlAdded
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the ControlAdded Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the ControlAdded Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event ControlEventHandler ControlRemoved
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the ControlRemoved Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the ControlRemoved Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler CursorChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the CursorChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the CursorChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler DockChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the DockChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the DockChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler DoubleClick
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the DoubleClick Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the DoubleClick Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event DragEventHandler DragDrop
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the DragDrop Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the DragDrop Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event DragEventHandler DragEnter
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the DragEnter Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the DragEnter Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler DragLeave
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the DragLeave Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the DragLeave Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event DragEventHandler DragOver
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the DragOver Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the DragOver Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler EnabledChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the EnabledChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the EnabledChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler Enter
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Enter Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Enter Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler FontChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the FontChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the FontChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler ForeColorChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the ForeColorChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the ForeColorChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event GiveFeedbackEventHandler GiveFeedback
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the GiveFeedback Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the GiveFeedback Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler GotFocus
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the GotFocus Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the GotFocus Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler HandleCreated
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the HandleCreated Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the HandleCreated Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler HandleDestroyed
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the HandleDestroyed Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the HandleDestroyed Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event HelpEventHandler HelpRequested
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the HelpRequested Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the HelpRequested Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler ImeModeChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the ImeModeChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the ImeModeChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event InvalidateEventHandler Invalidated
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Invalidated Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Invalidated Event."));
            }
        }

        /// <summary>
        /// Key handling inside the grid is unaffected, because the grid and its view raise their
        /// own events. Only subscriptions to this control-level event through this type are
        /// refused.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event KeyEventHandler KeyDown
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the KeyDown Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the KeyDown Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event KeyPressEventHandler KeyPress
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the KeyPress Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the KeyPress Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event KeyEventHandler KeyUp
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the KeyUp Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the KeyUp Event."));
            }
        }

        /// <summary>
        /// A subclass can still override OnLayout. Only subscriptions through this event
        /// declaration throw.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event LayoutEventHandler Layout
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Layout Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Layout Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler Leave
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Leave Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Leave Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler LocationChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the LocationChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the LocationChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler LostFocus
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the LostFocus Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the LostFocus Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler MarginChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the MarginChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the MarginChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler MouseCaptureChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseCaptureChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseCaptureChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event MouseEventHandler MouseClick
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseClick Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseClick Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event MouseEventHandler MouseDoubleClick
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseDoubleClick Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseDoubleClick Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event MouseEventHandler MouseDown
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseDown Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseDown Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler MouseEnter
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseEnter Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseEnter Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler MouseHover
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseHover Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseHover Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler MouseLeave
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseLeave Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseLeave Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event MouseEventHandler MouseMove
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseMove Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseMove Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event MouseEventHandler MouseUp
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseUp Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseUp Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event MouseEventHandler MouseWheel
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseWheel Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the MouseWheel Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler Move
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Move Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Move Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler PaddingChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the PaddingChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the PaddingChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event PaintEventHandler Paint
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Paint Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Paint Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler ParentChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the ParentChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the ParentChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event PreviewKeyDownEventHandler PreviewKeyDown
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the PreviewKeyDown Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the PreviewKeyDown Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event QueryAccessibilityHelpEventHandler QueryAccessibilityHelp
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the QueryAccessibilityHelp Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the QueryAccessibilityHelp Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event QueryContinueDragEventHandler QueryContinueDrag
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the QueryContinueDrag Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the QueryContinueDrag Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler RegionChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the RegionChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the RegionChanged Event."));
            }
        }

        /// <summary>
        /// Code that needs resize notifications has to subscribe through a base-class reference,
        /// because this declaration throws.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler Resize
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Resize Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Resize Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler RightToLeftChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the RightToLeftChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the RightToLeftChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler SizeChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the SizeChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the SizeChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler StyleChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the StyleChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the StyleChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler SystemColorsChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the SystemColorsChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the SystemColorsChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler TabIndexChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the TabIndexChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the TabIndexChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler TabStopChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the TabStopChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the TabStopChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler TextChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the TextChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the TextChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler Validated
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Validated Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Validated Event."));
            }
        }

        /// <summary>
        /// Cell validation uses the grid view's ValidatingEditor event, which this declaration does
        /// not affect.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event CancelEventHandler Validating
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Validating Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Validating Event."));
            }
        }

        /// <summary>
        /// The constructor relies on base.VisibleChanged because subscribing through this
        /// declaration would throw.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler VisibleChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the VisibleChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the VisibleChanged Event."));
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event ScrollEventHandler Scroll
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Scroll Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Scroll Event."));
            }
        }
        #region AutoSizeChanged
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new event EventHandler AutoSizeChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the AutoSizeChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the AutoSizeChanged Event."));
            }
        }
        #endregion

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler AutoValidateChanged
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the AutoValidateChanged Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the AutoValidateChanged Event."));
            }
        }

        /// <summary>
        /// The thrown type is the general System.Exception, so callers cannot catch it by a more
        /// specific type. This control's one-time setup runs from the base VisibleChanged event
        /// instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public event EventHandler Load
        {
            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            add
            {
                throw (new Exception("The SensorDatabaseView does not support the Load Event."));
            }

            [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
            remove
            {
                throw (new Exception("The SensorDatabaseView does not support the Load Event."));
            }
        }

        /// <summary>
        /// The only public event here that can be subscribed. It is raised with empty EventArgs
        /// whenever focus or selection clears or sets selectedSensor, and after every committed
        /// cell value change, so handlers can read Sensor, ScalingFactor and ScalingOffset again.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Browsable(true)]
        public event EventHandler SensorPropertiesChanged;
        #endregion

        #region public methods
        /// <summary>
        /// Loads a database. It clears the working list, records whether the database supports
        /// favorites and adjusts the favorite column to match, then copies each base sensor in and
        /// rebuilds the grid rows. SetupForFavorites runs before the null check, so passing null
        /// also hides the favorite column and turns multi-select off.
        /// </summary>
        public void InitDataSource(ISensorDatabase database)
        {
            sensors.SensorList.Clear();
            favoriteInterface = database as ISensorDatabaseWithFavorites;
            SetupForFavorites();
            if(database == null)
                return;
            foreach(IBaseSensor sensor in database.SensorList)
                sensors.Add(sensor);
            UpdateSensorList();
        }

        /// <summary>
        /// Adds a sensor with an empty serial number. If a data row is focused, the new specific
        /// sensor is based on that row's base sensor and shares its manufacturer and name.
        /// Otherwise a new base sensor of unknown type with empty manufacturer and name is created.
        /// After the rebuild, the new row is focused through SelectSensorInList.
        /// </summary>
        public void AddNewSensor()
        {
            allSensors = ipeGridSensorDatabase.DataSource as List<SensorDatabaseEnrty>;
            if (allSensors == null)
                return;

            int selectedRow = ipeGridViewSensorDatabase.FocusedRowHandle;
            int sourceRow = ipeGridViewSensorDatabase.GetDataSourceRowIndex(selectedRow);
            string manufacturer = string.Empty;
            string sensorName = string.Empty;
            IBaseSensor baseSensor;
            ISpecificSensor newSensorSpec;
            if (sourceRow >= 0)
            {
                SensorDatabaseEnrty entry = allSensors[sourceRow];
                manufacturer = entry.Manufacturer;
                sensorName = entry.SensorName;
                baseSensor = entry.BaseSensor;
                newSensorSpec = new SpecificSensorDataBaseEntry(baseSensor);
                newSensorSpec.SensorSerialNumber = string.Empty;
            }
            else
            {
                baseSensor = new SensorDataBaseEntry(manufacturer, SensorType.UNKNOWN, "",
                    sensorName, "", 0d, 1d, "", 0d, 1d);
                newSensorSpec = new SpecificSensorDataBaseEntry(baseSensor);
                newSensorSpec.SensorSerialNumber = string.Empty;
            }
            // Passed by reference so that AddSensor can hand back a different object. The serial
            // number used for the selection below is read from whatever it returns.
            sensors.AddSensor(ref newSensorSpec);
            UpdateSensorList();
            // Among rows with the same manufacturer and name, the empty serial number picks the
            // new row. If no row matches exactly, SelectSensorInList falls back to another row
            // with that manufacturer and name.
            SensorDatabaseSelection selection = new SensorDatabaseSelection(manufacturer, sensorName, newSensorSpec.SensorSerialNumber);
            SelectSensorInList(selection);
        }

        /// <summary>
        /// Removes the focused row's sensor from the working list and rebuilds the rows, then tries
        /// to focus a remaining row with the same manufacturer and name. Nothing happens when no
        /// data row is focused or when RemoveSensor refuses the removal.
        /// </summary>
        public void RemoveSelectedSensor()
        {
            allSensors = ipeGridSensorDatabase.DataSource as List<SensorDatabaseEnrty>;
            if (allSensors == null)
                return;

            int selectedRow = ipeGridViewSensorDatabase.FocusedRowHandle;
            int sourceRow = ipeGridViewSensorDatabase.GetDataSourceRowIndex(selectedRow);
            if (sourceRow >= 0)
            {
                SensorDatabaseEnrty entry = allSensors[sourceRow];
                if (!sensors.RemoveSensor(entry))
                    return;
                UpdateSensorList();
                SensorDatabaseSelection selection = new SensorDatabaseSelection(entry.Manufacturer, entry.SensorName, entry.SensorSerialNumber);
                // The removed row can no longer match, so success here means another row with the
                // same manufacturer and name was found. Otherwise focus goes to the handle just
                // before the old one; for example, removing the row at handle 5 focuses handle 4.
                if(!SelectSensorInList(selection))
                {
                    if(ipeGridViewSensorDatabase.RowCount > 0)
                        ipeGridViewSensorDatabase.FocusedRowHandle = selectedRow - 1;
                }
            }
        }

        /// <param name="name">New sensor name.</param>
        /// <param name="hersteller">New manufacturer.</param>
        public void RenameSelectedSensor(string name, string hersteller)
        {
            // Renames by replacement. The focused row's base sensor is copied with the new name
            // and manufacturer. A new specific sensor is attached to the copy, carrying over the
            // serial number, calibration dates, linearization values and polynomial coefficients,
            // and ReplaceSensor swaps it in for the old entry. The grid rows are not rebuilt here;
            // selectedEntry records the renamed row so CellValueChanged can rebuild and refocus
            // it.
            allSensors = ipeGridSensorDatabase.DataSource as List<SensorDatabaseEnrty>;
            if (allSensors == null)
                return;

            int selectedRow = ipeGridViewSensorDatabase.FocusedRowHandle;
            int sourceRow = ipeGridViewSensorDatabase.GetDataSourceRowIndex(selectedRow);
            if (sourceRow >= 0)
            {
                SensorDatabaseEnrty entry = allSensors[sourceRow];
                SensorDataBaseEntry newBase = new SensorDataBaseEntry(entry);
                newBase.SensorName = name;
                newBase.Manufacturer = hersteller;
                ISpecificSensor newSensor = new SpecificSensorDataBaseEntry(newBase);
                newSensor.SensorSerialNumber = entry.SensorSerialNumber;
                newSensor.CalibrationDate = entry.CalibrationDate;
                newSensor.CalibrationExpirationDate = entry.CalibrationExpirationDate;
                newSensor.LinearizationValues = entry.LinearizationValues;
                newSensor.PolynomCoefficients = entry.PolynomCoefficients;
                newBase.SpecificSensors.Add(newSensor);
                // If the replacement is refused, selectedEntry keeps its earlier value and no
                // reselection for the new name is prepared.
                if(!sensors.ReplaceSensor(entry, ref newSensor))
                    return;

                selectedEntry = new SensorDatabaseSelection(hersteller, name, newSensor.SensorSerialNumber);
            }
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Flattens the working list into grid rows. Each specific sensor of a base sensor becomes
        /// its own row, and a base sensor without specific sensors becomes a single row. For
        /// example, one base sensor with serials 11 and 12 plus another with none give three rows.
        /// Favorite flags come from the database when it supports favorites; otherwise rows keep
        /// their default flag.
        /// </summary>
        internal void UpdateSensorList()
        {
            allSensors = new List<SensorDatabaseEnrty>();
            foreach (IBaseSensor sensor in sensors)
            {
                SensorDatabaseEnrty entry;
                if (sensor.SpecificSensors != null && sensor.SpecificSensors.Count > 0)
                {
                    databaseContainsSpecificSensors = true;
                    foreach (ISpecificSensor specificSensor in sensor.SpecificSensors)
                    {
                        entry = new SensorDatabaseEnrty(sensor, specificSensor, this);
                        if(favoriteInterface != null)
                            entry.IsFavorite = favoriteInterface.IsFavorite(specificSensor);
                        allSensors.Add(entry);
                    }
                }
                else
                {
                    entry = new SensorDatabaseEnrty(sensor, this);
                    if(favoriteInterface != null)
                        entry.IsFavorite = favoriteInterface.IsFavorite(sensor);
                    allSensors.Add(entry);
                }
            }
            // The grid is rebound to the new list and its data refreshed, which also runs the
            // filters again. Row handles and data-source indices from before this call are stale
            // afterwards, which is why callers reselect rows through SensorDatabaseSelection.
            ipeGridSensorDatabase.DataSource = null;
            ipeGridSensorDatabase.DataSource = allSensors;
            ipeGridViewSensorDatabase.RefreshData();
            ipeGridViewSensorDatabase.Invalidate();


        }

        /// <summary>
        /// Focuses and scrolls to the row whose manufacturer, name and serial number all match. If
        /// only manufacturer and name match, it focuses the last such row in source order, because
        /// firstSameName is overwritten on every match. It returns false when the grid is not bound
        /// to a sensor list or no row matches.
        /// </summary>
        internal bool SelectSensorInList(SensorDatabaseSelection entry)
        {
            allSensors = ipeGridSensorDatabase.DataSource as List<SensorDatabaseEnrty>;
            if (allSensors == null)
                return false;

            int firstSameName = -1;
            for (int i = 0; i < allSensors.Count; i++)
            {
                if (allSensors[i].SensorName.Equals(entry.Name) && 
                    allSensors[i].Manufacturer.Equals(entry.Manufacturer))
                {
                    // A row hidden by the filter yields a negative handle, which the fallback
                    // check after the loop rejects.
                    int rowHandle = ipeGridViewSensorDatabase.GetRowHandle(i);
                    firstSameName = rowHandle;
                    if (allSensors[i].SensorSerialNumber.Equals(entry.Serialnumber))
                    {
                        ipeGridViewSensorDatabase.MakeRowVisible(rowHandle, false);
                        ipeGridViewSensorDatabase.FocusedRowHandle = rowHandle;
                        return true;
                    }
                }
            }
            if(firstSameName >= 0)
            {
                ipeGridViewSensorDatabase.MakeRowVisible(firstSameName, false);
                ipeGridViewSensorDatabase.FocusedRowHandle = firstSameName;
                return true;
            }
            return false;
        }

        #endregion

        #region Sensor database storage

        /// <summary>
        /// Reads one property element of the GridViewGrouping section, as written by
        /// CreateColumnPropertiesXmlNode and SaveColumnPropertiesToXml. Elements are skipped when
        /// their name attribute does not start with Item, or when isnull or iskey is absent or
        /// false. The sort order is applied to the matching column at once, while the group index
        /// is only recorded in groups for RestoreLayoutFromXml to apply.
        /// </summary>
        private void RestoreColumnPropertiesFromXml(GridColumnCollection columns, XmlNode columnNode, IDictionary<int, string> groups)
        {
            XmlAttribute attr = columnNode.Attributes[COLUMN_PROPERTIES_ATTRIBUTE_NAME];
            if (attr == null || !attr.Value.StartsWith(COLUMN_PROPERTY_ITEM_NAME))
                return;

            attr = columnNode.Attributes[COLUMN_PROPERTIES_ATTRIBUTE_IS_NULL];
            // Convert.ToBoolean accepts the True written by the save side, regardless of case. Any
            // text other than true or false makes it throw a FormatException.
            if (attr == null || !Convert.ToBoolean(attr.Value))
                return;

            attr = columnNode.Attributes[COLUMN_PROPERTIES_ATTRIBUTE_IS_KEY];
            if (attr == null || !Convert.ToBoolean(attr.Value))
                return;

            GridColumn column = null;
            string columnName = string.Empty;
            int groupIndex = -1;
            string sortOrder = string.Empty;

            foreach (XmlNode node in columnNode.ChildNodes)
            {
                attr = node.Attributes[COLUMN_PROPERTIES_ATTRIBUTE_NAME];
                if (attr.Value.Equals(COLUMN_PROPERTY_NAME))
                {
                    columnName = node.InnerText;
                    // Columns are matched by their Name, such as ipeGridColumnSensorType, which is
                    // what the save side stores. Renaming a column in the designer makes older
                    // saved files no longer find it.
                    foreach (GridColumn col in columns)
                    {
                        if (col.Name.Equals(columnName))
                        {
                            column = col;
                            break;
                        }
                    }
                }
                // Convert.ToInt32 throws a FormatException if the GroupIndex text is not an
                // integer.
                if (attr.Value.Equals(COLUMN_PROPERTY_GROUP_INDEX))
                    groupIndex = Convert.ToInt32(node.InnerText);
                if (attr.Value.Equals(COLUMN_PROPERTY_SORT_ORDER))
                    sortOrder = node.InnerText;
            }
            // The group index is recorded even when no column with that name exists;
            // RestoreLayoutFromXml then finds no column to group. Two elements with the same group
            // index make Add throw an ArgumentException.
            if (groupIndex >= 0)
                groups.Add(groupIndex, columnName);
            if (column != null)
            {
                // Any text other than Ascending, which is what ColumnSortOrder.ToString writes on
                // the save side, is taken as descending.
                if (!string.IsNullOrEmpty(sortOrder))
                    column.SortOrder = sortOrder.Equals("Ascending") ? ColumnSortOrder.Ascending : ColumnSortOrder.Descending;
            }

        }

        /// <summary>
        /// Restores the grid view's own layout from the file. It then reads the same file again for
        /// the GridViewGrouping section under the XtraSerializer root and re-applies sort order and
        /// grouping from it. Finally SetupForFavorites re-applies the favorite column state and
        /// multi-select, because the saved layout can contain the favorite column that
        /// SaveLayoutToXml made visible.
        /// </summary>
        public void RestoreLayoutFromXml(string file)
        {
            ipeGridViewSensorDatabase.RestoreLayoutFromXml(file);

            XmlDocument xml = new XmlDocument();
            // The GridViewGrouping section is handled only by the code below, so the file is
            // loaded as a plain XML document a second time.
            xml.Load(file);
            XmlNode root = xml.SelectSingleNode("XtraSerializer");
            if (root != null)
            {
                Dictionary<int, string> groups = new Dictionary<int, string>();
                
                XmlNode groupping = root.SelectSingleNode("GridViewGrouping");
                if (groupping != null)
                {
                    foreach (XmlNode node in groupping.ChildNodes)
                        RestoreColumnPropertiesFromXml(ipeGridViewSensorDatabase.Columns, node, groups);
                }
                // Group indices are applied from 0 upward by looking each one up in groups, so the
                // saved indices have to run consecutively from zero. With indices 0 and 1, the
                // outer grouping column is set first and the inner one second.
                if (groups.Count > 0)
                {
                    for (int groupIndex = 0; groupIndex < groups.Count; groupIndex++)
                    {
                        string columnName = groups[groupIndex];
                        foreach (GridColumn col in ipeGridViewSensorDatabase.Columns)
                        {
                            if (col.Name.Equals(columnName))
                            {
                                col.GroupIndex = groupIndex;
                                break;
                            }
                        }
                    }
                }
            }
            // Runs whether or not a grouping section was found, so the favorite column always ends
            // up matching the current database.
            SetupForFavorites();
        }

        /// <summary>
        /// Appends a property element describing one column to groupingNode and returns it. For
        /// ipeGridColumnSensorType at absolute index 2, the element has name Item3, isnull True and
        /// iskey True, and holds one child property element named Name whose text is
        /// ipeGridColumnSensorType. SaveColumnPropertiesToXml then adds GroupIndex and SortOrder
        /// children to it.
        /// </summary>
        private XmlNode CreateColumnPropertiesXmlNode(GridColumn column, XmlNode groupingNode)
        {
            XmlNode node = groupingNode.OwnerDocument.CreateElement(COLUMN_PROPERTIES_NODE_PROPERTY);
            XmlNode properties = groupingNode.AppendChild(node);
            XmlAttributeCollection attrs = properties.Attributes;
            XmlAttribute attr = properties.OwnerDocument.CreateAttribute(COLUMN_PROPERTIES_ATTRIBUTE_NAME);
            // XmlAttributeCollection.Append returns the attribute it added, so node is the
            // attribute whose value the next line sets.
            node = attrs.Append(attr);
            node.Value = COLUMN_PROPERTY_ITEM_NAME + (column.AbsoluteIndex + 1).ToString();
            attr = properties.OwnerDocument.CreateAttribute(COLUMN_PROPERTIES_ATTRIBUTE_IS_NULL);
            node = attrs.Append(attr);
            node.Value = true.ToString();
            attr = properties.OwnerDocument.CreateAttribute(COLUMN_PROPERTIES_ATTRIBUTE_IS_KEY);
            node = attrs.Append(attr);
            node.Value = true.ToString();
            node = properties.OwnerDocument.CreateElement(COLUMN_PROPERTIES_NODE_PROPERTY);
            XmlNode property = properties.AppendChild(node);
            attrs = property.Attributes;
            attr = property.OwnerDocument.CreateAttribute(COLUMN_PROPERTIES_ATTRIBUTE_NAME);
            node = attrs.Append(attr);
            node.Value = COLUMN_PROPERTY_NAME;
            property.InnerText = column.Name;
            return properties;
        }

        /// <summary>
        /// Writes a description only for columns that are grouped or sorted; for the rest it adds
        /// nothing and returns null. A grouped column gets a GroupIndex child, and a sorted one
        /// gets a SortOrder child holding the enum name, such as Ascending. A column that is both
        /// grouped and sorted gets both children.
        /// </summary>
        private XmlNode SaveColumnPropertiesToXml(GridColumn column, XmlNode groupingNode)
        {
            XmlNode groupDescription = null;
            if (column.GroupIndex >= 0 || column.SortOrder != ColumnSortOrder.None)
            {
                groupDescription = CreateColumnPropertiesXmlNode(column, groupingNode);

                if (column.GroupIndex >= 0)
                {
                    XmlNode node = groupDescription.OwnerDocument.CreateElement(COLUMN_PROPERTIES_NODE_PROPERTY);
                    XmlNode property = groupDescription.AppendChild(node);
                    XmlAttributeCollection attrs = property.Attributes;
                    XmlAttribute attr = property.OwnerDocument.CreateAttribute(COLUMN_PROPERTIES_ATTRIBUTE_NAME);
                    node = attrs.Append(attr);
                    node.Value = COLUMN_PROPERTY_GROUP_INDEX;
                    property.InnerText = column.GroupIndex.ToString();
                }
                if (column.SortOrder != ColumnSortOrder.None)
                {
                    XmlNode node = groupDescription.OwnerDocument.CreateElement(COLUMN_PROPERTIES_NODE_PROPERTY);
                    XmlNode property = groupDescription.AppendChild(node);
                    XmlAttributeCollection attrs = property.Attributes;
                    XmlAttribute attr = property.OwnerDocument.CreateAttribute(COLUMN_PROPERTIES_ATTRIBUTE_NAME);
                    node = attrs.Append(attr);
                    node.Value = COLUMN_PROPERTY_SORT_ORDER;
                    property.InnerText = column.SortOrder.ToString();
                }
            }
            return groupDescription;
        }

        /// <summary>
        /// Saves the grid view's layout to the file. If any column is grouped, sorted, or is a
        /// visible boolean column with a filter value, it reopens the file, appends a
        /// GridViewGrouping section under the XtraSerializer root and writes the document back.
        /// </summary>
        public void SaveLayoutToXml(string file)
        {
            // Without favorites support, the favorite column is made visible and listed in the
            // customization form before saving, so the written layout always includes it.
            // RestoreLayoutFromXml hides it again through SetupForFavorites.
            if(favoriteInterface == null)
            {
                ipeGridColumnSensorIsFavorite.OptionsColumn.ShowInCustomizationForm = true;
                ipeGridColumnSensorIsFavorite.VisibleIndex = 0;
                ipeGridViewSensorDatabase.OptionsSelection.MultiSelect = allowMultiSelect;
            }
            // The grid's own serializer writes the file first. The extra section is added to that
            // output rather than written to a separate file.
            ipeGridViewSensorDatabase.SaveLayoutToXml(file);
            
            bool groupedColums = false;
            foreach (GridColumn column in ipeGridViewSensorDatabase.Columns)
            {
                if (column.GroupIndex >= 0)
                {
                    groupedColums = true;
                    break;
                }
                if (column.SortOrder != ColumnSortOrder.None)
                {
                    groupedColums = true;
                    break;
                }
                // A visible boolean column with an active filter value also causes the section to
                // be written. SaveColumnPropertiesToXml adds entries only for grouped or sorted
                // columns, so in that case the section may hold none.
                if (column.ColumnType.Equals(typeof(bool)) && column.VisibleIndex >= 0 && column.FilterInfo.Value != null)
                {
                    groupedColums = true;
                    break;
                }
            }
            if (groupedColums == true)
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(file);
                XmlNode root = xml.SelectSingleNode("XtraSerializer");
                if (root != null)
                {
                    XmlNode groupping = root.OwnerDocument.CreateElement("GridViewGrouping");
                    XmlNode groupDescription = root.AppendChild(groupping);
                    foreach (GridColumn column in ipeGridViewSensorDatabase.Columns)
                    {
                        SaveColumnPropertiesToXml(column, groupDescription);
                    }

                }

                // The grid has just written the file, so it normally exists and is opened with
                // Truncate, which empties it before the modified document is saved into the
                // stream. The save-by-name branch covers a file that is no longer there.
                FileInfo fileInfo = new FileInfo(file);
                if (!fileInfo.Exists)
                {
                    xml.Save(file);
                }
                else
                {
                    Stream stream = fileInfo.Open(FileMode.Truncate);
                    xml.Save(stream);
                    stream.Close();
                }


            }
        }

        #endregion

        /// <summary>
        /// One-time setup on first becoming visible. With ShowFlatListOnInit set, the name, type
        /// and manufacturer columns are ungrouped and placed first, in the order manufacturer,
        /// type, name. Then the multi-select setting is applied. Later visibility changes skip all
        /// of this.
        /// </summary>
        private void SensorDatabaseView_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible == true && inited == false)
            {
                if (showFlatList == true)
                {
                    ipeGridColumnSensorName.GroupIndex = -1;
                    ipeGridColumnSensorType.GroupIndex = -1;
                    ipeGridColumnSensorManufacturer.GroupIndex = -1;
                    ipeGridColumnSensorManufacturer.VisibleIndex = 0;
                    ipeGridColumnSensorType.VisibleIndex = 1;
                    ipeGridColumnSensorName.VisibleIndex = 2;
                }
                this.ipeGridViewSensorDatabase.OptionsSelection.MultiSelect = allowMultiSelect;
                inited = true;
            }
        }

        /// <summary>
        /// Maps a row handle to the bound list, makes that row's entry the selected sensor and
        /// raises SensorPropertiesChanged. A handle with no data-source row leaves selectedSensor
        /// unchanged and raises nothing.
        /// </summary>
        private void UpdateSensorForSingleRowSelection(int rowHandle)
        {
            int sensorRow = ipeGridViewSensorDatabase.GetDataSourceRowIndex(rowHandle);
            if (sensorRow >= 0)
            {
                // The row entry itself is used as the ISpecificSensorSpec, so the selected sensor
                // is the grid's row object.
                ISpecificSensorSpec sensor = (ipeGridViewSensorDatabase.DataSource as List<SensorDatabaseEnrty>)[sensorRow];
                if (sensor != null)
                {
                    selectedSensor = sensor;
                    if (SensorPropertiesChanged != null)
                        SensorPropertiesChanged(this, new EventArgs());
                }
            }

        }

        /// <summary>
        /// Keeps selectedSensor in step with the focused row. A negative handle (group row,
        /// auto-filter row or no row) and a multi-row selection both clear it and notify listeners.
        /// Only a single focused data row sets it.
        /// </summary>
        private void ipeGridViewSensorDatabase_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (e.FocusedRowHandle < 0)
            {
                selectedSensor = null;
                if (SensorPropertiesChanged != null)
                    SensorPropertiesChanged(this, new EventArgs());

            }
            else if(ipeGridViewSensorDatabase.SelectedRowsCount > 1)
            {
                selectedSensor = null;
                if(SensorPropertiesChanged != null)
                    SensorPropertiesChanged(this, new EventArgs());
            }
            else
                UpdateSensorForSingleRowSelection(e.FocusedRowHandle);
        }

        /// <summary>
        /// Handles selection changes that do not move focus, such as Ctrl-click in multi-select
        /// mode. More than one selected row clears the selected sensor, and exactly one makes it
        /// current. An empty selection leaves both selectedSensor and the listeners untouched.
        /// </summary>
        private void ipeGridViewSensorDatabase_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(ipeGridViewSensorDatabase.SelectedRowsCount > 1)
            {
                selectedSensor = null;
                if(SensorPropertiesChanged != null)
                    SensorPropertiesChanged(this, new EventArgs());
            }
            else if(ipeGridViewSensorDatabase.SelectedRowsCount == 1)
            {
                int row = ipeGridViewSensorDatabase.GetSelectedRows()[0];
                UpdateSensorForSingleRowSelection(row);
            }
        }

        #region Filtering

        /// <summary>
        /// Decides per row whether its output dimension is in allowedOutpuTypes. For hidden rows it
        /// sets Handled, so the grid takes this decision. Matching rows get Visible but not
        /// Handled, so the grid's own filter criteria still apply to them. With filterByOutputUnit
        /// off, or when the sender or list is not of the expected type, the row is left to the
        /// grid. Example: with Voltage and Current allowed, a row whose output is MagneticField is
        /// hidden.
        /// </summary>
        private void ipeGridViewSensorDatabase_CustomRowFilter(object sender, DevExpress.XtraGrid.Views.Base.RowFilterEventArgs e)
        {
            if (!filterByOutputUnit)
                return;

            IPEGridView gridView = sender as IPEGridView;
            if (gridView == null)
                return;

            List<SensorDatabaseEnrty> dataList = gridView.DataSource as List<SensorDatabaseEnrty>;
            if (dataList == null)
                return;

            // A null list means no restriction and shows every row. An empty list leaves showRow
            // false and hides every row.
            bool showRow = allowedOutpuTypes == null;
            if (allowedOutpuTypes != null)
            {
                foreach (PhysicalDimensionTypes type in allowedOutpuTypes)
                {
                    if (dataList[e.ListSourceRow].SensorOutputType == type)
                    {
                        showRow = true;
                        break;
                    }
                }
            }
            if (!showRow)
            {
                e.Visible = false;
                e.Handled = true;
            }
            else
            {
                e.Visible = true;
            }
        }
        #endregion

        #region Column editing

        /// <summary>
        /// Guards the favorite check box. When the focused row has a serial number, the incoming
        /// value is replaced with null, so the change does not pass through as entered; rows
        /// without a serial number are not affected. The focused row is used because this event
        /// carries only the old and new values.
        /// </summary>
        private void repositoryItemCheckEdit1_EditValueChanging(object sender, ChangingEventArgs e)
        {
            int selectedRow = ipeGridViewSensorDatabase.FocusedRowHandle;
            int sourceRow = ipeGridViewSensorDatabase.GetDataSourceRowIndex(selectedRow);
            if(sourceRow < 0)
                return;

            List<SensorDatabaseEnrty> data = ipeGridViewSensorDatabase.DataSource as List<SensorDatabaseEnrty>;
            if(data == null || sourceRow >= data.Count)
                return;

            SensorDatabaseEnrty entry = data[sourceRow];
            if(!String.IsNullOrEmpty(entry.SensorSerialNumber))
                e.NewValue = null;
        }

        /// <summary>
        /// Validates the active cell editor for the focused row. It records the row in
        /// selectedEntry and lets SensorProperties validate the text for the focused column. Valid
        /// text is then converted into the typed value the row property expects. For the serial
        /// number column, a value that another row of the same sensor already has is rejected.
        /// </summary>
        private void ipeGridViewSensorDatabase_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            IPEGridView gridView = sender as IPEGridView;
            if(gridView != null && gridView.ActiveEditor != null)
            {
                List<SensorDatabaseEnrty> data = gridView.DataSource as List<SensorDatabaseEnrty>;
                if(data == null)
                    return;

                int selectedRow = ipeGridViewSensorDatabase.FocusedRowHandle;
                int sourceRow = ipeGridViewSensorDatabase.GetDataSourceRowIndex(selectedRow);
                if(sourceRow < 0 || sourceRow >= data.Count)
                    return;

                SensorDatabaseEnrty entry = data[sourceRow];
                // Recorded before validation, so that CellValueChanged can rebuild the rows and
                // refocus this row after a name or manufacturer edit is committed.
                // RenameSelectedSensor overwrites it with the new name and manufacturer when it
                // runs.
                selectedEntry = new SensorDatabaseSelection(entry.Manufacturer, entry.SensorName, entry.SensorSerialNumber);
                SensorProperties.ValidateSensorProperty(ipeGridViewSensorDatabase.FocusedColumn.FieldName, e, entry);
                if(!e.Valid)
                    return;

                // Conversion runs only after validation has passed. The old value is handed over
                // so that range columns can keep their previous dimension.
                ConvertEditorValue(ipeGridViewSensorDatabase.FocusedColumn.FieldName, e, entry, gridView.ActiveEditor.OldEditValue);

                // Serial number edits do not trigger the rebuild in CellValueChanged, so
                // selectedEntry is cleared. An unchanged serial number is accepted without the
                // duplicate scan.
                if (ipeGridViewSensorDatabase.FocusedColumn.FieldName.Equals("SensorSerialNumber"))
                {
                    selectedEntry = null;
                    if((e.Value != null) && e.Value.Equals(entry.SensorSerialNumber))
                        return;

                    // A duplicate is another row with the same manufacturer, type id, type name
                    // and sensor name whose serial number equals the new one. The edited row
                    // cannot match itself, because its current serial differs from the new value.
                    // Example: for rows X/100 and X/200, changing 200 to 100 fails with the
                    // duplicate specific sensor error. An empty new serial that matches a row with
                    // no serial gives the duplicate sensor type error.
                    foreach (SensorDatabaseEnrty te in data)
                    {
                        if (te.Manufacturer.Equals(entry.Manufacturer) &&
                           te.SensorTypeId == entry.SensorTypeId && te.SensorTypeName.Equals(entry.SensorTypeName) &&
                           te.SensorName.Equals(entry.SensorName) && e.Value.Equals(te.SensorSerialNumber))
                        {
                            e.Valid = false;
                            e.ErrorText = String.IsNullOrEmpty(te.SensorSerialNumber) ?
                                Resources.ERROR_DUPLICATE_SENSOR_TYPE_ENTRY : 
                                Resources.ERROR_DUPLICATE_SPECIFIC_SENSOR;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Turns the edited text into the typed value the entry property expects. Text columns and
        /// the listed bridge-related fields keep the raw value. Supply columns are parsed with a
        /// fixed dimension: Voltage for the supply and the reference supply, and Current for
        /// the maximum supply current.
        /// </summary>
        private static void ConvertEditorValue(string fieldName, BaseContainerValidateEditorEventArgs e, ISensorSpec sensor, object oldEditValue)
        {
            switch(fieldName)
            {
                case "SensorSerialNumber":
                case "Manufacturer":
                case "SensorName":
                case "SensorTypeName":
                case "SensorPhysicalTypeName":
                case "SensorOutputTypeName":
                    break;
                // The supply is always parsed as a range in the Voltage dimension, whatever
                // dimension the old value had.
                case "SensorSupply":
                    e.Value = new RangeWithUnit((string)e.Value, PhysicalDimensionTypes.Voltage);
                    break;
                // An empty reference supply or maximum current becomes null instead of being
                // parsed. The supply itself has no such case and is always parsed.
                case "ReferenceSensorSupply":
                    if(!String.IsNullOrEmpty(e.Value as string))
                        e.Value = new ValueWithUnit((string)e.Value, PhysicalDimensionTypes.Voltage);
                    else
                        e.Value = null;
                    break;
                case "SensorSupplyCurrentMax":
                    if(!String.IsNullOrEmpty(e.Value as string))
                        e.Value = new ValueWithUnit((string)e.Value, PhysicalDimensionTypes.Current);
                    else
                        e.Value = null;
                    break;
                case "SensorPhysicalRange":
                case "SensorOutputRange":
                    // Range columns are re-parsed in the dimension the cell had before the edit,
                    // taken from the old range's minimum. A physical range previously in one
                    // dimension is therefore read again in that same dimension.
                    RangeWithUnit oldRange = oldEditValue as RangeWithUnit;
                    e.Value = new RangeWithUnit((string)e.Value, oldRange.MinValue.UnitType);
                    break;
                // Left exactly as the editor delivered it; unlike the supply columns, it needs no
                // unit parsing.
                case "OutputProportionalToSupply":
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
}
        #endregion

        #region Column value changed
        /// <summary>
        /// Runs after a cell value is committed. A pending selectedEntry is used only for name or
        /// manufacturer changes: the rows are rebuilt from the working list and the row with the
        /// recorded manufacturer, name and serial is focused again, then selectedEntry is cleared.
        /// Listeners are told about every change, whatever the column.
        /// </summary>
        private void ipeGridViewSensorDatabase_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (selectedEntry != null)
            {
                if(e.Column == ipeGridColumnSensorName || e.Column == ipeGridColumnSensorManufacturer)
                {
                    UpdateSensorList();
                    SelectSensorInList(selectedEntry);
                    selectedEntry = null;
                }
            }
            if(SensorPropertiesChanged != null)
                SensorPropertiesChanged(this, new EventArgs());
        }
        #endregion

        #region Draw
        /// <summary>
        /// Changes group-row text only where the grouping column at that nesting level is
        /// SensorName; those rows then show just the group value. GroupFormat is switched to {1},
        /// the value placeholder, only long enough to fetch that text, then restored. Other group
        /// rows therefore keep the normal format with caption and summary.
        /// </summary>
        private void ipeGridViewSensorDatabase_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
            int groupNestingLevel = ipeGridViewSensorDatabase.GetRowLevel(e.RowHandle);

            //Get information about the column used for grouping for the current group row.
            GridColumn groupingColumn = groupNestingLevel < ipeGridViewSensorDatabase.SortInfo.GroupCount ? ipeGridViewSensorDatabase.SortInfo[groupNestingLevel].Column : null;

            // Levels deeper than the number of grouped columns have no grouping column, and their
            // rows are drawn unchanged.
            if (groupingColumn == null)
                return;
            if (!groupingColumn.FieldName.Equals("SensorName"))
                return;

            // Obtain information about the group row.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo info = e.Info as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo;
            if (info == null)
                return;

            string oldFormat = ipeGridViewSensorDatabase.GroupFormat;
            ipeGridViewSensorDatabase.GroupFormat = "{1}";
            string text = ipeGridViewSensorDatabase.GetGroupRowDisplayText(e.RowHandle, true);
            ipeGridViewSensorDatabase.GroupFormat = oldFormat;
            // Only the text drawn for this row changes; the group's value and the view's
            // GroupFormat stay as they were.
            info.GroupText = text;
        }

        #endregion
        #region Favorites

        /// <summary>
        /// Matches the favorite column to the database. Without favorites support, the column is
        /// hidden, left out of the customization form, and multi-select is turned off. With it, the
        /// column is offered in the customization form and multi-select follows AllowMultiSelect.
        /// The column's visibility then comes from the layout rather than from this method.
        /// </summary>
        private void SetupForFavorites()
        {
            if(favoriteInterface == null)
            {
                ipeGridColumnSensorIsFavorite.VisibleIndex = -1;
                ipeGridColumnSensorIsFavorite.OptionsColumn.ShowInCustomizationForm = false;
                ipeGridViewSensorDatabase.OptionsSelection.MultiSelect = false;
            }
            else
            {
                ipeGridColumnSensorIsFavorite.OptionsColumn.ShowInCustomizationForm = true;
                ipeGridViewSensorDatabase.OptionsSelection.MultiSelect = allowMultiSelect;
            }
        }

        /// <summary>
        /// Does nothing when the database has no favorites support. The grid's IsFavorite flags are
        /// not changed here; they are read from the database again on the next UpdateSensorList.
        /// </summary>
        internal void AddToFavorites(ISensorSpec sensor)
        {
            if(favoriteInterface != null)
                favoriteInterface.AddToFavoriteList(sensor);
        }

        internal void RemoveFromFavorites(ISensorSpec sensor)
        {
            if(favoriteInterface != null)
                favoriteInterface.RemoveFromFavoriteList(sensor);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container, and with it the components registered there such as the
        /// binding source, before the base control disposes its children, including the grid.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated setup of the grid, its view and fifteen columns. Each column's
        /// FieldName names the row property it shows. ValidatingEditor, ConvertEditorValue and
        /// CustomDrawGroupRow compare against these names, so renaming a field here needs matching
        /// changes there. The name, manufacturer, type and serial number columns use custom sort
        /// mode, and the min/max column is read-only. The view's focus, selection, group drawing,
        /// validation and cell change events are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorDatabaseView));
            this.sensorDataBaseClientBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ipeGridSensorDatabase = new CALVETIX.Visual.Controls.IPEGrid();
            this.ipeGridViewSensorDatabase = new CALVETIX.Visual.Controls.IPEGridView();
            this.ipeGridColumnSensorName = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSensorManufacturer = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSensorType = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSensorSerialNumber = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSensorIsFavorite = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.ipeGridColumnPhysicalType = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSensorPhysicalRange = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSensorMinMaxUser = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnOutputType = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSensorOutputRange = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSensorSupply = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnOutputProportionalToSupply = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnReferenceSensorSupply = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSensorSupplyCurrentMax = new CALVETIX.Visual.Controls.IPEGridColumn();
            this.ipeGridColumnSensorIsTeds = new CALVETIX.Visual.Controls.IPEGridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.sensorDataBaseClientBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridSensorDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewSensorDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // sensorDataBaseClientBindingSource
            // 
            this.sensorDataBaseClientBindingSource.DataSource = typeof(CALVETIX.Shared.SensorDatabase.SensorDataBaseEntry);
            // 
            // ipeGridSensorDatabase
            // 
            this.ipeGridSensorDatabase.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.ipeGridSensorDatabase, "ipeGridSensorDatabase");
            this.ipeGridSensorDatabase.MainView = this.ipeGridViewSensorDatabase;
            this.ipeGridSensorDatabase.Name = "ipeGridSensorDatabase";
            this.ipeGridSensorDatabase.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
            this.ipeGridSensorDatabase.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ipeGridViewSensorDatabase});
            // 
            // ipeGridViewSensorDatabase
            // 
            this.ipeGridViewSensorDatabase.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.ipeGridColumnSensorName,
            this.ipeGridColumnSensorManufacturer,
            this.ipeGridColumnSensorType,
            this.ipeGridColumnSensorSerialNumber,
            this.ipeGridColumnSensorIsFavorite,
            this.ipeGridColumnPhysicalType,
            this.ipeGridColumnSensorPhysicalRange,
            this.ipeGridColumnSensorMinMaxUser,
            this.ipeGridColumnOutputType,
            this.ipeGridColumnSensorOutputRange,
            this.ipeGridColumnSensorSupply,
            this.ipeGridColumnOutputProportionalToSupply,
            this.ipeGridColumnReferenceSensorSupply,
            this.ipeGridColumnSensorSupplyCurrentMax,
            this.ipeGridColumnSensorIsTeds});
            this.ipeGridViewSensorDatabase.CustomizationFormBounds = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ipeGridViewSensorDatabase.GridControl = this.ipeGridSensorDatabase;
            this.ipeGridViewSensorDatabase.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("ipeGridViewSensorDatabase.GroupSummary"))), resources.GetString("ipeGridViewSensorDatabase.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(null)), resources.GetString("ipeGridViewSensorDatabase.GroupSummary2"))});
            this.ipeGridViewSensorDatabase.Name = "ipeGridViewSensorDatabase";
            this.ipeGridViewSensorDatabase.OptionsBehavior.SortValuesRecognizingNumbers = true;
            this.ipeGridViewSensorDatabase.OptionsCustomization.AllowGroup = true;
            this.ipeGridViewSensorDatabase.OptionsSelection.UseIndicatorForSelection = true;
            this.ipeGridViewSensorDatabase.OptionsView.ShowAutoFilterRow = true;
            this.ipeGridViewSensorDatabase.OptionsView.ShowGroupedColumns = true;
            this.ipeGridViewSensorDatabase.OptionsView.ShowGroupPanel = true;
            this.ipeGridViewSensorDatabase.OptionsView.ShowIndicator = true;
            this.ipeGridViewSensorDatabase.OptionsView.UserCanHideGroupPanel = true;
            this.ipeGridViewSensorDatabase.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.ipeGridViewSensorDatabase_FocusedRowChanged);
            this.ipeGridViewSensorDatabase.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.ipeGridViewSensorDatabase_SelectionChanged);
            this.ipeGridViewSensorDatabase.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.ipeGridViewSensorDatabase_CustomDrawGroupRow);
            this.ipeGridViewSensorDatabase.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ipeGridViewSensorDatabase_ValidatingEditor);
            this.ipeGridViewSensorDatabase.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.ipeGridViewSensorDatabase_CellValueChanged);
            // 
            // ipeGridColumnSensorName
            // 
            resources.ApplyResources(this.ipeGridColumnSensorName, "ipeGridColumnSensorName");
            this.ipeGridColumnSensorName.FieldName = "SensorName";
            this.ipeGridColumnSensorName.Name = "ipeGridColumnSensorName";
            this.ipeGridColumnSensorName.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnSensorManufacturer
            // 
            resources.ApplyResources(this.ipeGridColumnSensorManufacturer, "ipeGridColumnSensorManufacturer");
            this.ipeGridColumnSensorManufacturer.FieldName = "Manufacturer";
            this.ipeGridColumnSensorManufacturer.Name = "ipeGridColumnSensorManufacturer";
            this.ipeGridColumnSensorManufacturer.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnSensorType
            // 
            resources.ApplyResources(this.ipeGridColumnSensorType, "ipeGridColumnSensorType");
            this.ipeGridColumnSensorType.FieldName = "SensorTypeName";
            this.ipeGridColumnSensorType.Name = "ipeGridColumnSensorType";
            this.ipeGridColumnSensorType.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnSensorSerialNumber
            // 
            resources.ApplyResources(this.ipeGridColumnSensorSerialNumber, "ipeGridColumnSensorSerialNumber");
            this.ipeGridColumnSensorSerialNumber.FieldName = "SensorSerialNumber";
            this.ipeGridColumnSensorSerialNumber.Name = "ipeGridColumnSensorSerialNumber";
            this.ipeGridColumnSensorSerialNumber.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridColumnSensorSerialNumber.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // ipeGridColumnSensorIsFavorite
            // 
            resources.ApplyResources(this.ipeGridColumnSensorIsFavorite, "ipeGridColumnSensorIsFavorite");
            this.ipeGridColumnSensorIsFavorite.ColumnEdit = this.repositoryItemCheckEdit1;
            this.ipeGridColumnSensorIsFavorite.FieldName = "IsFavorite";
            this.ipeGridColumnSensorIsFavorite.Name = "ipeGridColumnSensorIsFavorite";
            this.ipeGridColumnSensorIsFavorite.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.repositoryItemCheckEdit1_EditValueChanging);
            // 
            // ipeGridColumnPhysicalType
            // 
            resources.ApplyResources(this.ipeGridColumnPhysicalType, "ipeGridColumnPhysicalType");
            this.ipeGridColumnPhysicalType.FieldName = "SensorPhysicalTypeName";
            this.ipeGridColumnPhysicalType.Name = "ipeGridColumnPhysicalType";
            // 
            // ipeGridColumnSensorPhysicalRange
            // 
            resources.ApplyResources(this.ipeGridColumnSensorPhysicalRange, "ipeGridColumnSensorPhysicalRange");
            this.ipeGridColumnSensorPhysicalRange.FieldName = "SensorPhysicalRange";
            this.ipeGridColumnSensorPhysicalRange.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.ipeGridColumnSensorPhysicalRange.Name = "ipeGridColumnSensorPhysicalRange";
            this.ipeGridColumnSensorPhysicalRange.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // ipeGridColumnSensorMinMaxUser
            // 
            resources.ApplyResources(this.ipeGridColumnSensorMinMaxUser, "ipeGridColumnSensorMinMaxUser");
            this.ipeGridColumnSensorMinMaxUser.FieldName = "SensorMinMaxUser";
            this.ipeGridColumnSensorMinMaxUser.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.ipeGridColumnSensorMinMaxUser.Name = "ipeGridColumnSensorMinMaxUser";
            this.ipeGridColumnSensorMinMaxUser.OptionsColumn.AllowEdit = false;
            this.ipeGridColumnSensorMinMaxUser.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.ipeGridColumnSensorMinMaxUser.OptionsColumn.ReadOnly = true;
            // 
            // ipeGridColumnOutputType
            // 
            resources.ApplyResources(this.ipeGridColumnOutputType, "ipeGridColumnOutputType");
            this.ipeGridColumnOutputType.FieldName = "SensorOutputTypeName";
            this.ipeGridColumnOutputType.Name = "ipeGridColumnOutputType";
            // 
            // ipeGridColumnSensorOutputRange
            // 
            resources.ApplyResources(this.ipeGridColumnSensorOutputRange, "ipeGridColumnSensorOutputRange");
            this.ipeGridColumnSensorOutputRange.FieldName = "SensorOutputRange";
            this.ipeGridColumnSensorOutputRange.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.ipeGridColumnSensorOutputRange.Name = "ipeGridColumnSensorOutputRange";
            this.ipeGridColumnSensorOutputRange.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // ipeGridColumnSensorSupply
            // 
            resources.ApplyResources(this.ipeGridColumnSensorSupply, "ipeGridColumnSensorSupply");
            this.ipeGridColumnSensorSupply.FieldName = "SensorSupply";
            this.ipeGridColumnSensorSupply.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.ipeGridColumnSensorSupply.Name = "ipeGridColumnSensorSupply";
            this.ipeGridColumnSensorSupply.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // ipeGridColumnOutputProportionalToSupply
            // 
            resources.ApplyResources(this.ipeGridColumnOutputProportionalToSupply, "ipeGridColumnOutputProportionalToSupply");
            this.ipeGridColumnOutputProportionalToSupply.FieldName = "OutputProportionalToSupply";
            this.ipeGridColumnOutputProportionalToSupply.Name = "ipeGridColumnOutputProportionalToSupply";
            this.ipeGridColumnOutputProportionalToSupply.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // ipeGridColumnReferenceSensorSupply
            // 
            resources.ApplyResources(this.ipeGridColumnReferenceSensorSupply, "ipeGridColumnReferenceSensorSupply");
            this.ipeGridColumnReferenceSensorSupply.FieldName = "ReferenceSensorSupply";
            this.ipeGridColumnReferenceSensorSupply.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.ipeGridColumnReferenceSensorSupply.Name = "ipeGridColumnReferenceSensorSupply";
            this.ipeGridColumnReferenceSensorSupply.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // ipeGridColumnSensorSupplyCurrentMax
            // 
            resources.ApplyResources(this.ipeGridColumnSensorSupplyCurrentMax, "ipeGridColumnSensorSupplyCurrentMax");
            this.ipeGridColumnSensorSupplyCurrentMax.FieldName = "SensorSupplyCurrentMax";
            this.ipeGridColumnSensorSupplyCurrentMax.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.ipeGridColumnSensorSupplyCurrentMax.Name = "ipeGridColumnSensorSupplyCurrentMax";
            this.ipeGridColumnSensorSupplyCurrentMax.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            // 
            // ipeGridColumnSensorIsTeds
            // 
            resources.ApplyResources(this.ipeGridColumnSensorIsTeds, "ipeGridColumnSensorIsTeds");
            this.ipeGridColumnSensorIsTeds.FieldName = "IsTeds";
            this.ipeGridColumnSensorIsTeds.Name = "ipeGridColumnSensorIsTeds";
            // 
            // SensorDatabaseView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ipeGridSensorDatabase);
            this.MinimumSize = new System.Drawing.Size(100, 100);
            this.Name = "SensorDatabaseView";
            ((System.ComponentModel.ISupportInitialize)(this.sensorDataBaseClientBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridSensorDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ipeGridViewSensorDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
