/*
 * A modal Windows Forms dialog that collects a sensor type, manufacturer, sensor name and serial
 * number, and stays open while the entries conflict with the sensor database. The constructor
 * fills both combo boxes from the caller's lists and keeps the database reference. OnLoad sizes
 * the form while it is invisible, and OnShown makes it visible. The four properties return the
 * trimmed editor text. The OK click handler checks them against the database; when a check fails,
 * it sets DialogResult to None and puts an error text on the editor at fault.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs.Properties;
using CALVETIX.Shared.SensorDatabase;
using DevExpress.XtraEditors.Controls;


namespace CALVETIX.Visual.Dialogs
{
	/// <summary>
	/// Editor dialog to edit the name of a sensor.
	/// </summary>
	public class SensorNameDialog : IPEForm
	{
		/// <summary>
		/// May be null; the OK handler then only requires a manufacturer and a sensor name.
		/// </summary>
		private readonly ISensorDatabase dataBase;
		private IPELayout ipeLayout1;
		private IPEComboBoxEdit ipeComboBoxEditManufacturer;
		private IPEButton ipeButtonCancel;
		private IPEButton ipeButtonOk;
		private IPETextEdit ipeTextEditSerialNumber;
		private IPETextEdit ipeTextEditSensorName;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private IPEComboBoxEdit ipeComboBoxEditSensorType;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor sets the data base and the lists of
		/// manufacturer names and sensor type names
		/// take over the auto completed items
		/// </summary>
		/// <param name="db">the base of sensors</param>
		/// <param name="manuList">the list of all manufacturer names</param>
		/// <param name="typeNames">the list of all sensor type names</param>
		public SensorNameDialog(ISensorDatabase db, IList<string> manuList, IList<string> typeNames)
		{
			// Must run before the loops, because the combo boxes are created inside
			// InitializeComponent.
			InitializeComponent();
			// Items are appended in list order as given, so duplicates in a list appear twice.
			foreach (string typeName in typeNames)
				ipeComboBoxEditSensorType.Items.Add(typeName);
            foreach (string name in manuList)
                ipeComboBoxEditManufacturer.Items.Add(name);
            dataBase = db;
		}

		/// <summary>
		/// The OnLoad method calculates the minimum and
		/// maximum size of the form
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// hide the form during the calculating time
			Opacity = 0;
			base.OnLoad(e);
			// calculate needed sizes
			var minScreen = GetMinScreenSize();
			// Outer chrome (Width minus ClientSize.Width) plus padding and margin, used to turn
			// the screen limit into a client-area limit.
			var widthMargin = Width - ClientSize.Width + Padding.Size.Width + Margin.Size.Width;
			var heightMargin = Height - ClientSize.Height + Padding.Size.Height + Margin.Size.Height;
			// Leaves 20 more pixels so the form fits the smallest screen; e.g. a screen width of
			// 1024 and a widthMargin of 16 give maxWidth 988.
			var maxWidth = minScreen.Width - widthMargin - 20;
			var maxHeight = minScreen.Height - heightMargin - 20;
			// set the size of the buttons
			Size buttonSize = new Size(Math.Max(ipeButtonOk.PreferredSize.Width, ipeButtonCancel.PreferredSize.Width), ipeButtonOk.PreferredSize.Height);
			// Both buttons get one fixed size: the wider of the two preferred widths and the OK
			// button's preferred height.
			ipeButtonOk.MinimumSize = buttonSize;
			ipeButtonOk.MaximumSize = ipeButtonOk.MinimumSize;
			ipeButtonCancel.MinimumSize = buttonSize;
			ipeButtonCancel.MaximumSize = ipeButtonCancel.MinimumSize;
			//resize form
			var width = Math.Min(ipeLayout1.PreferredSize.Width + Padding.Size.Width, maxWidth);
			// The client area is the layout's preferred size plus padding, capped by the limits;
			// e.g. 300 + 10 = 310 stays under 988, so the width becomes 310.
			var height = Math.Min(ipeLayout1.PreferredSize.Height + Padding.Size.Height, maxHeight);
			ClientSize = new Size(width, height);
			// Set after ClientSize so it takes the resulting outer size; the user can enlarge the
			// form but not shrink it below that.
			MinimumSize = Size;
		}

		/// <summary>
		/// On Shown unhide the form
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Opacity only returns to 1 here, so the resizing done in OnLoad is never seen.
			Opacity = 1;
		}

		/// <summary>
		/// The Manufacturer
		/// </summary>
		public string Manufacturer
		{
			// A null Text reads as empty and surrounding spaces are trimmed; the setter stores the
			// value untrimmed, with null written as empty.
			get { return ipeComboBoxEditManufacturer.Text == null ? string.Empty : ipeComboBoxEditManufacturer.Text.Trim(); }
			internal set { ipeComboBoxEditManufacturer.Text = (value == null ? string.Empty : value); }
		}

		/// <summary>
		/// The sensor name
		/// </summary>
		public string SensorName
		{
			get { return ipeTextEditSensorName.Text == null ? string.Empty : ipeTextEditSensorName.Text.Trim(); }
			internal set { ipeTextEditSensorName.Text = (value == null ? string.Empty : value); }
		}

		/// <summary>
		/// The serial numbers
		/// </summary>
		public string SerialNumber
		{
			get { return ipeTextEditSerialNumber.Text == null ? string.Empty : ipeTextEditSerialNumber.Text.Trim(); }
			internal set { ipeTextEditSerialNumber.Text = (value == null ? string.Empty : value); }
		}

		/// <summary>
		/// The Sensor Type Name
		/// </summary>
		public string SensorTypeName
		{
			get { return ipeComboBoxEditSensorType.Text == null ? string.Empty : ipeComboBoxEditSensorType.Text.Trim(); }
			internal set { ipeComboBoxEditSensorType.Text = (value == null ? string.Empty : value); }
		}

        /// <summary>
        /// Click handler of Ok-Button.
        /// </summary>
        private void ipeButtonOk_Click(object sender, EventArgs e)
        {
            //if manufactor is empty => error
            if (string.IsNullOrEmpty(Manufacturer))
            {
                // Checks run in a fixed order and stop at the first failure, so at most one new
                // error text is set per click.
                ipeComboBoxEditManufacturer.ErrorText = Resources.ERROR_SENSOR_MANUFACTURER_REQUIRED;
                // The OK button carries DialogResult.OK; resetting the form's result to None keeps
                // the dialog open.
                DialogResult = DialogResult.None;
            }
            //if sensor name is empty => error
            else if (string.IsNullOrEmpty(SensorName))
            {
                ipeTextEditSensorName.ErrorText = Resources.ERROR_SENSOR_NAME_REQUIRED;
                DialogResult = DialogResult.None;
            }
            //if database is null or empty => OK
            else if (dataBase == null || dataBase.SensorList.Count < 1)
            {
                // With no database or an empty SensorList there is nothing to conflict with, so
                // the entries are accepted.
                DialogResult = DialogResult.OK;
            }
            //else search database for a sensor with this manufacturer and sensor name
            else
            {
                // Takes the first entry whose stored manufacturer and name equal the trimmed
                // inputs under exact, case-sensitive comparison.
                var baseSensor = dataBase.SensorList.Find((o) => o.Manufacturer.Equals(Manufacturer) && o.SensorName.Equals(SensorName));
                //if base sensor is null => OK
                if (baseSensor == null)
                {
                    DialogResult = DialogResult.OK;
                }
                //if baseSensor is found, but serial number is null => check is mofifiable
                else if (string.IsNullOrEmpty(SerialNumber))
                {
                    // A known sensor without a serial number is accepted only if that base entry
                    // is modifiable; otherwise the error goes on the serial field.
                    if (baseSensor.IsModifiable)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        ipeTextEditSerialNumber.ErrorText = Resources.ERROR_BASE_SENSOR_NOT_MODIFIABLE;
                        DialogResult = DialogResult.None;
                    }
                }
                //if base sensor ist gefunden, Sensortyp überprüfen
                else if (baseSensor.SensorTypeName != SensorTypeName)
                {
                    // The type is only compared once a serial number is entered; the message
                    // receives the stored type first, then the entered one.
                    ipeComboBoxEditSensorType.ErrorText = string.Format(Resources.ERROR_SENSOR_TYPE_MISMATCH, baseSensor.SensorTypeName, SensorTypeName);
                    DialogResult = DialogResult.None;
                }
                //if serial number is entered, check more
                else
                {
                    // A base sensor without specific sensors takes any new serial number.
                    if (baseSensor.SpecificSensors == null || baseSensor.SpecificSensors.Count < 1)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // Exact comparison of the trimmed serial number against each specific
                        // sensor's SensorSerialNumber, first match wins.
                        var specificSensor = baseSensor.SpecificSensors.Find((o) => o.SensorSerialNumber.Equals(SerialNumber));
                        //if specific sensor is null => OK
                        if (specificSensor == null)
                        {
                            DialogResult = DialogResult.OK;
                        }
                        else if (specificSensor.IsModifiable)
                        {
                            DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            // The serial number belongs to an existing specific sensor that may
                            // not be modified.
                            ipeTextEditSerialNumber.ErrorText = Resources.ERROR_SPECIFIC_SENSOR_NOT_MODIFIABLE;
                            DialogResult = DialogResult.None;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Clean up any resources being used.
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
		/// Creates the editors and layout items, applies captions, sizes and tooltips from the
		/// form's resources, and attaches the OK validation handler. AcceptButton and CancelButton
		/// map Enter and Escape to the two buttons.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SensorNameDialog));
			this.ipeLayout1 = new IPELayout();
			this.ipeComboBoxEditSensorType = new IPEComboBoxEdit();
			this.ipeComboBoxEditManufacturer = new IPEComboBoxEdit();
			this.ipeButtonCancel = new IPEButton();
			this.ipeButtonOk = new IPEButton();
			this.ipeTextEditSerialNumber = new IPETextEdit();
			this.ipeTextEditSensorName = new IPETextEdit();
			this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).BeginInit();
			this.ipeLayout1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditSensorType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditManufacturer.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSerialNumber.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSensorName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			this.SuspendLayout();
			// 
			// ipeLayout1
			// 
			this.ipeLayout1.AllowCustomization = false;
			this.ipeLayout1.Controls.Add(this.ipeComboBoxEditSensorType);
			this.ipeLayout1.Controls.Add(this.ipeComboBoxEditManufacturer);
			this.ipeLayout1.Controls.Add(this.ipeButtonCancel);
			this.ipeLayout1.Controls.Add(this.ipeButtonOk);
			this.ipeLayout1.Controls.Add(this.ipeTextEditSerialNumber);
			this.ipeLayout1.Controls.Add(this.ipeTextEditSensorName);
			resources.ApplyResources(this.ipeLayout1, "ipeLayout1");
			this.ipeLayout1.Name = "ipeLayout1";
			this.ipeLayout1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(-1349, 158, 583, 478);
			this.ipeLayout1.Root = this.layoutControlGroup1;
			// 
			// ipeComboBoxEditSensorType
			// 
			resources.ApplyResources(this.ipeComboBoxEditSensorType, "ipeComboBoxEditSensorType");
			this.ipeComboBoxEditSensorType.Name = "ipeComboBoxEditSensorType";
			this.ipeComboBoxEditSensorType.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("ipeComboBoxEditSensorType.Properties.Buttons"))))});
			this.ipeComboBoxEditSensorType.StyleController = this.ipeLayout1;
			// 
			// ipeComboBoxEditManufacturer
			// 
			resources.ApplyResources(this.ipeComboBoxEditManufacturer, "ipeComboBoxEditManufacturer");
			this.ipeComboBoxEditManufacturer.Name = "ipeComboBoxEditManufacturer";
			this.ipeComboBoxEditManufacturer.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton(((ButtonPredefines)(resources.GetObject("ipeComboBoxEditManufacturer.Properties.Buttons"))))});
			this.ipeComboBoxEditManufacturer.StyleController = this.ipeLayout1;
			// 
			// ipeButtonCancel
			// 
			this.ipeButtonCancel.DialogResult = DialogResult.Cancel;
			resources.ApplyResources(this.ipeButtonCancel, "ipeButtonCancel");
			this.ipeButtonCancel.Name = "ipeButtonCancel";
			this.ipeButtonCancel.StyleController = this.ipeLayout1;
			// 
			// ipeButtonOk
			// 
			this.ipeButtonOk.DialogResult = DialogResult.OK;
			resources.ApplyResources(this.ipeButtonOk, "ipeButtonOk");
			this.ipeButtonOk.Name = "ipeButtonOk";
			this.ipeButtonOk.StyleController = this.ipeLayout1;
			this.ipeButtonOk.Click += new EventHandler(this.ipeButtonOk_Click);
			// 
			// ipeTextEditSerialNumber
			// 
			resources.ApplyResources(this.ipeTextEditSerialNumber, "ipeTextEditSerialNumber");
			this.ipeTextEditSerialNumber.Name = "ipeTextEditSerialNumber";
			this.ipeTextEditSerialNumber.StyleController = this.ipeLayout1;
			// 
			// ipeTextEditSensorName
			// 
			resources.ApplyResources(this.ipeTextEditSensorName, "ipeTextEditSensorName");
			this.ipeTextEditSensorName.Name = "ipeTextEditSensorName";
			this.ipeTextEditSensorName.StyleController = this.ipeLayout1;
			// 
			// layoutControlGroup1
			// 
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				this.layoutControlItem2,
				this.layoutControlItem3,
				this.layoutControlItem4,
				this.layoutControlItem5,
				this.emptySpaceItem1,
				this.layoutControlItem1,
				this.layoutControlItem6});
			this.layoutControlGroup1.Location = new Point(0, 0);
			this.layoutControlGroup1.Name = "Root";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new Size(278, 137);
			this.layoutControlGroup1.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem2.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem2.Control = this.ipeTextEditSensorName;
			this.layoutControlItem2.Location = new Point(0, 48);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip");
			this.layoutControlItem2.Size = new Size(278, 27);
			this.layoutControlItem2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 3, 0);
			resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
			this.layoutControlItem2.TextSize = new Size(69, 13);
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem3.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem3.Control = this.ipeTextEditSerialNumber;
			this.layoutControlItem3.Location = new Point(0, 75);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip1");
			this.layoutControlItem3.Size = new Size(278, 27);
			this.layoutControlItem3.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 3, 0);
			resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
			this.layoutControlItem3.TextSize = new Size(69, 13);
			// 
			// layoutControlItem4
			// 
			this.layoutControlItem4.Control = this.ipeButtonOk;
			this.layoutControlItem4.Location = new Point(97, 102);
			this.layoutControlItem4.Name = "layoutControlItem4";
			this.layoutControlItem4.Size = new Size(90, 35);
			this.layoutControlItem4.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 3, 6, 0);
			this.layoutControlItem4.TextSize = new Size(0, 0);
			this.layoutControlItem4.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.ipeButtonCancel;
			this.layoutControlItem5.Location = new Point(187, 102);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.Size = new Size(91, 35);
			this.layoutControlItem5.Spacing = new DevExpress.XtraLayout.Utils.Padding(3, 0, 6, 0);
			this.layoutControlItem5.TextSize = new Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new Point(0, 102);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new Size(97, 35);
			this.emptySpaceItem1.TextSize = new Size(0, 0);
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem1.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem1.Control = this.ipeComboBoxEditManufacturer;
			this.layoutControlItem1.Location = new Point(0, 24);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip2");
			this.layoutControlItem1.Size = new Size(278, 24);
			resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
			this.layoutControlItem1.TextSize = new Size(69, 13);
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.AppearanceItemCaption.Options.UseTextOptions = true;
			this.layoutControlItem6.AppearanceItemCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.layoutControlItem6.Control = this.ipeComboBoxEditSensorType;
			this.layoutControlItem6.Location = new Point(0, 0);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.OptionsToolTip.ToolTip = resources.GetString("resource.ToolTip3");
			this.layoutControlItem6.Size = new Size(278, 24);
			resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
			this.layoutControlItem6.TextSize = new Size(69, 13);
			// 
			// SensorNameDialog
			// 
			this.AcceptButton = this.ipeButtonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.ipeButtonCancel;
			this.Controls.Add(this.ipeLayout1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SensorNameDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.ipeLayout1)).EndInit();
			this.ipeLayout1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditSensorType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeComboBoxEditManufacturer.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSerialNumber.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ipeTextEditSensorName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
