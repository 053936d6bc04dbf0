/*
 * Runs a modal dialog for browsing a sensor database, with the sensor list in the left panel of a
 * split container and the selected sensor's property grid in the right. The constructor collects
 * the distinct physical dimensions of a channel's measurement ranges and that channel's current
 * sensor name and serial. OnLoad then sizes the form against the screen, makes a read-only dialog
 * show only sensors with matching output dimensions, and restores the saved window and grid
 * layout. OnShown re-centers the form and makes it visible after the Shown handler has selected
 * the initial sensor. On closing, the layouts are saved, and favorites are written only when the
 * dialog was accepted.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraVerticalGrid.Events;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Visual.Controls;
using CALVETIX.Shared.SensorDatabase;

#endregion

namespace CALVETIX.Visual.Dialogs
{
	public class SensorDatabaseDialog : IPEForm
	{
		#region Class Data

		/// <summary>
		/// May be null; then outputTypes stays null and no initial sensor name or serial comes from
		/// the channel.
		/// </summary>
		readonly IScalableChannel sourceChannel;
		/// <summary>
		/// Distinct dimensions other than Undefined; OnLoad passes them to the view only when the
		/// dialog is read-only.
		/// </summary>
		readonly List<PhysicalDimensionTypes> outputTypes;
		readonly ISensorDatabase dataBase;
		/// <summary>
		/// When false, OnLoad hides the add and delete buttons and makes both panes read-only.
		/// </summary>
		readonly bool isEditable;

		/// <summary>
		/// Outer size taken in OnLoad before the client size changes; OnShown compares against it
		/// to re-center the form.
		/// </summary>
		Size oldSize;
		/// <summary>
		/// Set by the first OnShown; OnLoad and OnShown check it so the one-time sizing and
		/// re-centering are skipped once it is set.
		/// </summary>
		bool sizeInitialized;

		/// <summary>
		/// Both files live in the user settings directory: window size plus splitter position, and
		/// the sensor grid layout.
		/// </summary>
		private const string configFileName = "SensorDatabaseForm.xml";
		private const string databaseGridConfigFileName = "SensorDatabaseSensorGrid.xml";

		private CALVETIX.Visual.Controls.IPEButton ipeButtonCancel;
		private CALVETIX.Visual.Controls.IPEButton ipeButtonOK;
		private CALVETIX.Visual.Controls.IPEButton ipeButtonAddSensor;
		private CALVETIX.Visual.Controls.IPEButton ipeButtonDeleteSensor;
		private SensorDatabaseView sensorDatabase;
		private CALVETIX.Visual.Controls.IPESplitContainer ipeSplitContainerSensorDatabase;
		private SensorProperties sensorProperties;
		private CALVETIX.Visual.Controls.IPELayout ipeLayout1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAdd;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemDelete;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemOk;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCancel;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

		/// <summary>
		/// Sensor the Shown handler selects; filled from the channel settings or by SelectSensor.
		/// </summary>
		string initSensorName = string.Empty;
		string initSensorSerial = string.Empty;

		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Constructor and destructor

		public SensorDatabaseDialog(ISensorDatabase db, bool editable, IScalableChannel channel)
		{
			isEditable = editable;

			InitializeComponent();

			dataBase = db;
			sourceChannel = channel;

			if (sourceChannel != null)
			{
				outputTypes = new List<PhysicalDimensionTypes>();

				foreach (ISensorRange range in sourceChannel.MeasurementRanges)
				{
					// For example, ranges Voltage, Voltage, Undefined yield the list [Voltage].
					if (range.PhysicalDimension != PhysicalDimensionTypes.Undefined && !outputTypes.Contains(range.PhysicalDimension))
						outputTypes.Add(range.PhysicalDimension);
				}

				// Only channels that also implement this interface supply an initial sensor;
				// otherwise name and serial stay empty.
				ISensorDatabaseChannelSettings settings = sourceChannel as ISensorDatabaseChannelSettings;
				if (settings != null)
				{
					initSensorName = settings.SensorName;
					initSensorSerial = settings.SensorSerialNumber;
				}

			}

			sensorDatabase.InitDataSource(dataBase);
		}

		#endregion

		#region Protected methods

		/// <summary>Form has been loaded and will be initially shown</summary>
		protected override void OnLoad(EventArgs e)
		{
			// Transparent while setting up size and location of the form.
			Opacity = 0;

			base.OnLoad(e);

			if (sizeInitialized)
				return;

			Size minScreenSize = GetMinScreenSize();
			// widthDiff is the border plus padding and margin. The design size is the smallest
			// screen minus that and 20 more pixels, which caps the content size.
			int widthDiff = Size.Width - ClientSize.Width + Padding.Size.Width + Margin.Size.Width;
			int heightDiff = Size.Height - ClientSize.Height + Padding.Size.Height + Margin.Size.Height;
			int formDesignWidth = minScreenSize.Width - widthDiff - 20;
			int formDesignHeight = minScreenSize.Height - heightDiff - 20;

			// Pins each button and its layout item to the designer size so the layout cannot
			// stretch them.
			ipeButtonOK.MinimumSize = ipeButtonOK.Size;
			ipeButtonOK.MaximumSize = ipeButtonOK.Size;
			ipeButtonCancel.MinimumSize = ipeButtonCancel.Size;
			ipeButtonCancel.MaximumSize = ipeButtonCancel.Size;
			ipeButtonAddSensor.MinimumSize = ipeButtonAddSensor.Size;
			ipeButtonAddSensor.MaximumSize = ipeButtonAddSensor.Size;
			ipeButtonDeleteSensor.MinimumSize = ipeButtonDeleteSensor.Size;
			ipeButtonDeleteSensor.MaximumSize = ipeButtonDeleteSensor.Size;

			layoutControlItemOk.MaxSize = layoutControlItemOk.Size;
			layoutControlItemCancel.MaxSize = layoutControlItemCancel.Size;
			layoutControlItemAdd.MaxSize = layoutControlItemAdd.Size;
			layoutControlItemDelete.MaxSize = layoutControlItemDelete.Size;

			if (!isEditable)
			{
				layoutControlItemAdd.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				layoutControlItemDelete.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

				sensorDatabase.Editable = false;
				sensorProperties.Editable = false;
				sensorDatabase.ShowFlatListOnInit = false;
				sensorDatabase.FilterByOutputUnit = true;
				sensorDatabase.SupportedOutputDimensions = outputTypes;
			}

			// Scales against the 8.25 pt default font. An 11 pt font gives about 1.333, so the
			// Panel1 minimum of 250 becomes 334, capped at half of formDesignWidth.
			float scaleFactor = Appearance.Font.Size / 8.25f;

			//Calculate minimal panels size. These are the reccomended values, the user may set other values though
			int panel1MinSize = Math.Min((int)Math.Ceiling(ipeSplitContainerSensorDatabase.Panel1.MinSize * scaleFactor), formDesignWidth / 2);
			int panel2MinSize = Math.Min((int)Math.Ceiling(ipeSplitContainerSensorDatabase.Panel2.MinSize * scaleFactor), formDesignWidth / 3);
			ipeSplitContainerSensorDatabase.Panel1.MinSize = panel1MinSize;
			ipeSplitContainerSensorDatabase.Panel2.MinSize = panel2MinSize;

			// The view's minimum height is computed for 4 rows.
			int viewMinHeight = sensorDatabase.CalculateMinViewHeight(4);
			sensorDatabase.MinimumSize = new Size(0, viewMinHeight);
			// The current skin's splitter width is added so that both panel minimums fit side by
			// side.
			SkinElement splitterSkinElement = CommonSkins.GetSkin(UserLookAndFeel.Default)[CommonSkins.SkinSplitter];
			int splitterWidth = splitterSkinElement.Size.MinSize.Width;
			ipeSplitContainerSensorDatabase.MinimumSize = new Size(panel1MinSize + panel2MinSize + splitterWidth, viewMinHeight);

			oldSize = Size;

			//Set the main form's minimum size
			int newWidth = Math.Min(ipeLayout1.PreferredSize.Width + Padding.Size.Width, formDesignWidth);
			int newHeight = Math.Min(ipeLayout1.PreferredSize.Height + Padding.Size.Height, formDesignHeight);
			ClientSize = new Size(newWidth, newHeight);
			MinimumSize = Size;

			// Favorites are read before UpdateSensorList builds the list.
			ISensorDatabaseWithFavorites dataBaseFavorites = dataBase as ISensorDatabaseWithFavorites;
			if (dataBaseFavorites != null)
				dataBaseFavorites.ReadFavoriteList();

			sensorDatabase.UpdateSensorList();

			//In first restore the form's size and location if possible
			// Check if there is any layout file to be restored
			string  localUserPrefs		= ApplicationSettings.GetApplicationDataDirectory ("UserSettings");
			string	mainFormConfigFile	= Path.Combine (localUserPrefs,  configFileName);
			// With no saved layout the first size is 1.5 times the minimum, e.g. 600x400 becomes
			// 900x600; MinimumSize stays unchanged.
			if (!File.Exists (mainFormConfigFile)) 
			{
				ClientSize = new Size ((int) Math.Ceiling (newWidth * 1.5), (int) Math.Ceiling (newHeight * 1.5));
				return;
			} 

			// Restore the layout
			try {
				// Restore layout from xml file:
				RestoreLayoutFromXml (mainFormConfigFile);

				// Read in gridview layout
				string gridConfigFile = Path.Combine (localUserPrefs, databaseGridConfigFileName);
				// The grid layout is restored only when both files exist.
				if (!File.Exists (gridConfigFile))
					return;
				sensorDatabase.RestoreLayoutFromXml (gridConfigFile);
			}
			catch
			{
			}			
		}

		/// <summary>Form has been loaded and will be displayed shortly</summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (!sizeInitialized)
			{
				// Shifts the form by half of its growth so a parent-centered dialog stays
				// centered. If it grew 300 px wide, it moves 150 px left.
				if (StartPosition == FormStartPosition.CenterParent)
				{
					int widthChange = Size.Width - oldSize.Width;
					int heightChange = Size.Height - oldSize.Height;
					Location = new Point(Location.X - widthChange / 2, Location.Y - heightChange / 2);
				}
				sizeInitialized = true;
			}

			// The form becomes visible only after sizing and after base.OnShown has raised Shown,
			// whose handler selects the initial sensor.
			Opacity = 1;
		}

		#endregion

		#region Public methods and properties

		#region Properties

		/// <summary>
		/// These properties forward to the view's current list and sensor.
		/// </summary>
		public List<IBaseSensor> SensorList
		{
			get
			{
				return sensorDatabase.SensorList;
			}
		}

		public ISpecificSensorSpec Sensor
		{
			get
			{
				return sensorDatabase.Sensor;
			}
		}

		/// <summary>
		/// Read from whatever sensor the view currently has selected.
		/// </summary>
		public Double ScalingFactor
		{
            get { return Sensor.ScalingFactor; }										   
		}

		public Double ScalingOffset
		{
            get { return Sensor.ScalingOffset; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Stores the name and serial so that the Shown handler selects the sensor again, and also
		/// searches for it now.
		/// </summary>
		public void SelectSensor(string sensorName, string sensorSerialNumber)
		{
			initSensorName = sensorName;
			initSensorSerial = sensorSerialNumber;

			sensorDatabase.FindSensor(initSensorName, initSensorSerial);
		}

		/// <summary>
		/// Rebinds the view to the same database, so the list is rebuilt from the data source.
		/// </summary>
		public void UpdateSensorList()
		{
			sensorDatabase.InitDataSource(dataBase);
		}

		#endregion

		#region event handlers

		/// <summary>
		/// Setting DialogResult closes the modal dialog, which raises FormClosing.
		/// </summary>
		private void ipeButtonOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void ipeButtonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		private void ipeButtonNew_Click(object sender, EventArgs e)
		{
			sensorDatabase.AddNewSensor();
		}

		private void ipeButtonDeleteSensor_Click(object sender, EventArgs e)
		{
			sensorDatabase.RemoveSelectedSensor();
		}

		void sensorDatabase_SensorPropertiesChanged(object sender, EventArgs e)
		{
			// Keeps the properties pane showing the view's current sensor.
			sensorProperties.Sensor = sensorDatabase.Sensor;
		}

		private void SensorDatabaseDialog_Shown(object sender, EventArgs e)
		{
			sensorDatabase.SelectSensor(initSensorName, initSensorSerial);
		}

		private void SensorDatabaseDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Layouts are saved on every close, whether by OK or Cancel.
			string  localUserPrefs      = ApplicationSettings.GetApplicationDataDirectory ("UserSettings");

			// Save main dialog configuration
			string  mainFormConfigFile	= Path.Combine (localUserPrefs,  configFileName);
			SaveLayoutToXml (mainFormConfigFile);

			// Save gridview layout
			string gridConfigFile = Path.Combine (localUserPrefs, databaseGridConfigFileName);
			sensorDatabase.SaveLayoutToXml(gridConfigFile);

			// Favorites are persisted only when the dialog was accepted.
			if (base.DialogResult == DialogResult.OK)
			{
				ISensorDatabaseWithFavorites dataBaseFavorites = dataBase as ISensorDatabaseWithFavorites;
				if (dataBaseFavorites != null)
					dataBaseFavorites.WriteFavoriteList();
			}
		}

		#endregion
		/// <summary>
		/// Deserializes a SensorDatabaseMainFormLayout from SOAP; exceptions reach the caller,
		/// which in OnLoad swallows them.
		/// </summary>
		public void RestoreLayoutFromXml(string file)
		{
			using (StreamReader stream = new StreamReader(file))
			{
				SoapFormatter formatter = new SoapFormatter();
				try
				{
					SensorDatabaseMainFormLayout layout = (SensorDatabaseMainFormLayout)formatter.Deserialize(stream.BaseStream);
					// Each dimension is raised to MinimumSize so a smaller saved size cannot
					// undercut it.
					Size = new Size(Math.Max(layout.WindowSize.Width, MinimumSize.Width), Math.Max(layout.WindowSize.Height, MinimumSize.Height));
					// Clamps the splitter between the view's minimum width and the container width
					// minus the properties minimum. Saved 900, container 700, minimum 150 gives
					// 550; the outer Max wins if the bounds cross.
					ipeSplitContainerSensorDatabase.SplitterPosition = Math.Max(sensorDatabase.MinimumSize.Width, Math.Min(layout.SplitterPos, ipeSplitContainerSensorDatabase.Size.Width - sensorProperties.MinimumSize.Width)); //Don't let the main panel become too narrow
				}
				finally
				{
					stream.BaseStream.Close();
				}
			}
		}

		/// <summary>
		/// Overwrites the file with the current outer size and splitter position.
		/// </summary>
		public void SaveLayoutToXml(string file)
		{
			using (StreamWriter stream = new StreamWriter(file))
			{
				SoapFormatter formatter = new SoapFormatter();
				SensorDatabaseMainFormLayout layout = new SensorDatabaseMainFormLayout();
				layout.WindowSize = Size;
				layout.SplitterPos = ipeSplitContainerSensorDatabase.SplitterPosition;
				formatter.Serialize(stream.BaseStream, layout);
			}
		}
		#endregion

		/// <summary>
		/// After a property edit the list is refreshed. If the sender is a spec, it is shown again
		/// and reselected by manufacturer, name and serial, so the refresh keeps the edited sensor
		/// selected.
		/// </summary>
		private void sensorProperties_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			sensorDatabase.UpdateSensorList();

			ISpecificSensorSpec spec = sender as ISpecificSensorSpec;
			if (spec == null)
				return;

			sensorProperties.Sensor = spec;
			SensorDatabaseSelection selection = new SensorDatabaseSelection(spec.Manufacturer, spec.SensorName, spec.SensorSerialNumber);
			sensorDatabase.SelectSensorInList(selection);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorDatabaseDialog));
            this.ipeSplitContainerSensorDatabase = new CALVETIX.Visual.Controls.IPESplitContainer();
            this.sensorDatabase = new CALVETIX.Visual.Dialogs.SensorDatabaseView();
            this.sensorProperties = new CALVETIX.Visual.Dialogs.SensorProperties();
            this.ipeButtonCancel = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeLayout1 = new CALVETIX.Visual.Controls.IPELayout();
            this.ipeButtonOK = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonDeleteSensor = new CALVETIX.Visual.Controls.IPEButton();
            this.ipeButtonAddSensor = new CALVETIX.Visual.Controls.IPEButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAdd = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemDelete = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemOk = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCancel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainerSensorDatabase)).BeginInit();
            this.ipeSplitContainerSensorDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
            this.ipeLayout1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDelete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // ipeSplitContainerSensorDatabase
            // 
            resources.ApplyResources(this.ipeSplitContainerSensorDatabase, "ipeSplitContainerSensorDatabase");
            this.ipeSplitContainerSensorDatabase.Name = "ipeSplitContainerSensorDatabase";
            // 
            // ipeSplitContainerSensorDatabase.Panel1
            // 
            this.ipeSplitContainerSensorDatabase.Panel1.Controls.Add(this.sensorDatabase);
            this.ipeSplitContainerSensorDatabase.Panel1.MinSize = 250;
            // 
            // ipeSplitContainerSensorDatabase.Panel2
            // 
            this.ipeSplitContainerSensorDatabase.Panel2.Controls.Add(this.sensorProperties);
            this.ipeSplitContainerSensorDatabase.Panel2.MinSize = 150;
            this.ipeSplitContainerSensorDatabase.SplitterPosition = 319;
            // 
            // sensorDatabase
            // 
            resources.ApplyResources(this.sensorDatabase, "sensorDatabase");
            this.sensorDatabase.Editable = true;
            this.sensorDatabase.FilterByOutputUnit = false;
            this.sensorDatabase.Name = "sensorDatabase";
            this.sensorDatabase.ShowFlatListOnInit = true;
            this.sensorDatabase.SensorPropertiesChanged += new System.EventHandler(this.sensorDatabase_SensorPropertiesChanged);
            // 
            // sensorProperties
            // 
            this.sensorProperties.CalibrationWarningDays = 30;
            resources.ApplyResources(this.sensorProperties, "sensorProperties");
            this.sensorProperties.Editable = true;
            this.sensorProperties.Name = "sensorProperties";
            this.sensorProperties.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.sensorProperties_CellValueChanged);
            // 
            // ipeButtonCancel
            // 
            this.ipeButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
            this.ipeButtonCancel.Name = "ipeButtonCancel";
            this.ipeButtonCancel.StyleController = this.ipeLayout1;
            this.ipeButtonCancel.Click += new System.EventHandler(this.ipeButtonCancel_Click);
            // 
            // ipeLayout1
            // 
            this.ipeLayout1.AllowCustomization = false;
            this.ipeLayout1.Controls.Add(this.ipeSplitContainerSensorDatabase);
            this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
            this.ipeLayout1.Controls.Add(this.ipeButtonOK);
            this.ipeLayout1.Controls.Add(this.ipeButtonDeleteSensor);
            this.ipeLayout1.Controls.Add(this.ipeButtonAddSensor);
            resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
            this.ipeLayout1.Name = "ipeLayout1";
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor = ((System.Drawing.Color)(resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.BackColor")));
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font = ((System.Drawing.Font)(resources.GetObject("ipeLayout1.OptionsPrint.AppearanceGroupCaption.Font")));
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseBackColor = true;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseFont = true;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.Options.UseTextOptions = true;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.ipeLayout1.OptionsPrint.AppearanceGroupCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ipeLayout1.OptionsPrint.AppearanceItemCaption.Options.UseTextOptions = true;
            this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.ipeLayout1.OptionsPrint.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.ipeLayout1.Root = this.layoutControlGroup1;
            // 
            // ipeButtonOK
            // 
            resources.ApplyResources(this.ipeButtonOK, "ipeButtonOK");
            this.ipeButtonOK.Name = "ipeButtonOK";
            this.ipeButtonOK.StyleController = this.ipeLayout1;
            this.ipeButtonOK.Click += new System.EventHandler(this.ipeButtonOK_Click);
            // 
            // ipeButtonDeleteSensor
            // 
            resources.ApplyResources(this.ipeButtonDeleteSensor, "ipeButtonDeleteSensor");
            this.ipeButtonDeleteSensor.Name = "ipeButtonDeleteSensor";
            this.ipeButtonDeleteSensor.StyleController = this.ipeLayout1;
            this.ipeButtonDeleteSensor.Click += new System.EventHandler(this.ipeButtonDeleteSensor_Click);
            // 
            // ipeButtonAddSensor
            // 
            resources.ApplyResources(this.ipeButtonAddSensor, "ipeButtonAddSensor");
            this.ipeButtonAddSensor.Name = "ipeButtonAddSensor";
            this.ipeButtonAddSensor.StyleController = this.ipeLayout1;
            this.ipeButtonAddSensor.Click += new System.EventHandler(this.ipeButtonNew_Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItemAdd,
            this.layoutControlItemDelete,
            this.layoutControlItemOk,
            this.layoutControlItemCancel,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(478, 206);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ipeSplitContainerSensorDatabase;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(478, 174);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItemAdd
            // 
            this.layoutControlItemAdd.Control = this.ipeButtonAddSensor;
            this.layoutControlItemAdd.Location = new System.Drawing.Point(0, 174);
            this.layoutControlItemAdd.Name = "layoutControlItemAdd";
            this.layoutControlItemAdd.Size = new System.Drawing.Size(85, 32);
            this.layoutControlItemAdd.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
            this.layoutControlItemAdd.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAdd.TextVisible = false;
            // 
            // layoutControlItemDelete
            // 
            this.layoutControlItemDelete.Control = this.ipeButtonDeleteSensor;
            this.layoutControlItemDelete.Location = new System.Drawing.Point(85, 174);
            this.layoutControlItemDelete.Name = "layoutControlItemDelete";
            this.layoutControlItemDelete.Size = new System.Drawing.Size(85, 32);
            this.layoutControlItemDelete.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            this.layoutControlItemDelete.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemDelete.TextVisible = false;
            // 
            // layoutControlItemOk
            // 
            this.layoutControlItemOk.Control = this.ipeButtonOK;
            this.layoutControlItemOk.Location = new System.Drawing.Point(308, 174);
            this.layoutControlItemOk.Name = "layoutControlItemOk";
            this.layoutControlItemOk.Size = new System.Drawing.Size(85, 32);
            this.layoutControlItemOk.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
            this.layoutControlItemOk.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemOk.TextVisible = false;
            // 
            // layoutControlItemCancel
            // 
            this.layoutControlItemCancel.Control = this.ipeButtonCancel;
            this.layoutControlItemCancel.Location = new System.Drawing.Point(393, 174);
            this.layoutControlItemCancel.Name = "layoutControlItemCancel";
            this.layoutControlItemCancel.Size = new System.Drawing.Size(85, 32);
            this.layoutControlItemCancel.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
            this.layoutControlItemCancel.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemCancel.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(170, 174);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(138, 32);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // SensorDatabaseDialog
            // 
            this.AcceptButton = this.ipeButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ipeButtonCancel;
            this.Controls.Add(this.ipeLayout1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SensorDatabaseDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SensorDatabaseDialog_FormClosing);
            this.Shown += new System.EventHandler(this.SensorDatabaseDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ipeSplitContainerSensorDatabase)).EndInit();
            this.ipeSplitContainerSensorDatabase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
            this.ipeLayout1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemDelete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
