/*
 * Tests for the sensor-name dialog, the sensor property grids and the sensor database dialog, each
 * run against a real form. Every test builds the control, then hands `Ui.ShowDialog` an action
 * that fills editors, clicks buttons or sets grid cells while the form is up. The dialog result,
 * error texts or sensor fields are asserted afterwards. Editors and grids are found by their
 * control names, so renaming a control in a dialog breaks these tests. The sensor database is read
 * from an XML file that sits beside the test sources.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.VisualControls;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;
using DevExpress.XtraEditors;
using Xunit;

namespace CALVETIX.Tests.Dialogs
{
    [Collection("WinForms")]
    public class SensorDatabaseDialogsTests
    {
        /// <summary>
        /// `CallerFilePath` fills `here` with the compile-time path of this source file, so the
        /// data file is found whatever the test run's working directory is.
        /// </summary>
        private static string DataFile([CallerFilePath] string here = "")
        {
            // From `tests/Dialogs` this goes up one folder and into
            // `SensorDatabase/IPESensorDatabase.xml`.
            return Path.Combine(Path.GetDirectoryName(here), "..", "SensorDatabase", "IPESensorDatabase.xml");
        }

        /// <summary>
        /// A new sensor takes a name the database lacks; a sensor type shipped in the base file
        /// cannot be changed, so its name without a serial number is refused.
        /// </summary>
        [Theory]
        [InlineData("K-500", true)]
        [InlineData("K-450", false)]
        public void SensorNameDialogRefusesShippedSensorType(string name, bool accepted)
        {
            var db = new SensorDatabaseXML(DataFile());
            // The arrays passed here fill the manufacturer and sensor-type choices, so the texts
            // typed below must come from them.
            using (var dialog = new SensorNameDialog(db, new[] { "Acme" }, new[] { "Load cell" }))
            {
                string error = null;
                var result = Ui.ShowDialog(dialog, () =>
                {
                    // Editors are keyed by control name; `ToDictionary` throws if two editors
                    // share a name.
                    var edits = Ui.All<BaseEdit>(dialog).ToDictionary(o => o.Name);
                    edits["ipeComboBoxEditManufacturer"].Text = "Acme";
                    edits["ipeTextEditSensorName"].Text = name;
                    edits["ipeComboBoxEditSensorType"].Text = "Load cell";
                    Ui.All<IPEButton>(dialog).Single(o => o.Name == "ipeButtonOk").PerformClick();
                    // The serial number's error text is read after the OK click, since that click
                    // is what runs the check.
                    error = edits["ipeTextEditSerialNumber"].ErrorText;
                    // An accepted name has already closed the dialog with OK; a refused one leaves
                    // it open, and closing it here yields Cancel.
                    if (dialog.Visible)
                        dialog.Close();
                });
                // The database holds `Acme K-450 1`, so `K-450` is refused and the absent `K-500`
                // is accepted.
                Assert.Equal(accepted ? DialogResult.OK : DialogResult.Cancel, result);
                Assert.Equal(accepted, string.IsNullOrEmpty(error));
            }
        }

        /// <summary>
        /// A known sensor with a serial number but another sensor type is refused, naming both types.
        /// </summary>
        [Fact]
        public void SensorNameDialogRefusesOtherSensorType()
        {
            var db = new SensorDatabaseXML(DataFile());
            using (var dialog = new SensorNameDialog(db, new[] { "Acme" }, new[] { "Load cell", "Pressure" }))
            {
                string error = null;
                var result = Ui.ShowDialog(dialog, () =>
                {
                    var edits = Ui.All<BaseEdit>(dialog).ToDictionary(o => o.Name);
                    edits["ipeComboBoxEditManufacturer"].Text = "Acme";
                    edits["ipeTextEditSensorName"].Text = "K-450";
                    // A serial number is given here, so the refusal comes from the type mismatch
                    // rather than from the missing serial.
                    edits["ipeTextEditSerialNumber"].Text = "1";
                    edits["ipeComboBoxEditSensorType"].Text = "Pressure";
                    Ui.All<IPEButton>(dialog).Single(o => o.Name == "ipeButtonOk").PerformClick();
                    error = edits["ipeComboBoxEditSensorType"].ErrorText;
                    // The dialog is closed unconditionally because the refused OK leaves it open.
                    dialog.Close();
                });
                Assert.Equal(DialogResult.Cancel, result);
                // The stored type `Load cell` comes first in the message, the typed one second.
                Assert.Equal("Sensor type mismatch 'Load cell' != 'Pressure'", error);
            }
        }

        /// <summary>
        /// Calibration initials edited in the editable specific grid are written to the sensor.
        /// </summary>
        [Fact]
        public void SensorPropertiesWritesEditedCalibrationInitials()
        {
            // The unit converter is initialised before any sensor or grid is built.
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            // This sensor comes from the shared TEDS helper, whose output range is 0 to 0.002 V.
            var sensor = TedsTests.TedsSensor("1");
            sensor.CalibrationInitials = "AB";
            using (var form = new Form())
            {
                var properties = new SensorProperties { Editable = true, Dock = DockStyle.Fill };
                form.Controls.Add(properties);
                Ui.ShowDialog(form, () =>
                {
                    // The sensor is assigned only once the form is shown, so the grids are filled
                    // on a live control.
                    properties.Sensor = sensor;
                    var grid = Ui.All<DevExpress.XtraVerticalGrid.VGridControl>(properties).First(g => g.Name == "ipeVGridSpecificSensorProperties");
                    grid.FocusedRow = grid.Rows.GetRowByFieldName("CalibrationInitials");
                    // Writing record 0 of the focused row stands in for a user edit; the value
                    // must reach the sensor object, not just the grid.
                    grid.SetCellValue(grid.FocusedRow, 0, "XY");
                    form.Close();
                });
            }
            // The check runs after the form is disposed, so it sees what the grid wrote back to
            // the sensor.
            Assert.Equal("XY", sensor.CalibrationInitials);
        }

        /// <summary>
        /// An output maximum edited in the editable main grid is accepted and written to the
        /// sensor's output range in the base unit, keeping the minimum and the unit type.
        /// </summary>
        [Fact]
        public void SensorPropertiesWritesEditedOutputMaximum()
        {
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            var sensor = TedsTests.TedsSensor("1");
            bool refused = false;
            using (var form = new Form())
            {
                var properties = new SensorProperties { Editable = true, Dock = DockStyle.Fill };
                form.Controls.Add(properties);
                Ui.ShowDialog(form, () =>
                {
                    properties.Sensor = sensor;
                    var grid = Ui.All<DevExpress.XtraVerticalGrid.VGridControl>(properties).First(g => g.Name == "ipevGridSensorProperties");
                    // Any rejection by the grid's validation sets `refused`, which must stay
                    // false.
                    grid.InvalidValueException += (s, e) => refused = true;
                    grid.FocusedRow = grid.Rows.GetRowByFieldName("SensorOutputMax");
                    // 500 mV should be stored as 0.5 in the base unit V, while the minimum 0 and
                    // the Voltage dimension stay as the helper set them.
                    grid.SetCellValue(grid.FocusedRow, 0, "500 mV");
                    form.Close();
                });
            }
            Assert.False(refused);
            Assert.Equal(0.5, sensor.SensorOutputRange.MaxValue.Value, 9);
            Assert.Equal(0, sensor.SensorOutputRange.MinValue.Value);
            Assert.Equal(PhysicalDimensionTypes.Voltage, sensor.SensorOutputRange.PhysicalDimension);
        }

        /// <summary>
        /// The sensor database dialog lists the database's sensors and returns the one chosen.
        /// </summary>
        [Fact]
        public void SensorDatabaseDialogListsSensorsAndReturnsChosen()
        {
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            var db = new SensorDatabaseXML(DataFile());
            using (var dialog = new SensorDatabaseDialog(db, false, null))
            {
                string[] listed = null;
                var result = Ui.ShowDialog(dialog, () =>
                {
                    var grid = Ui.All<IPEGrid>(dialog).Single();
                    // The listed names are read straight from the grid's data source, which is
                    // cast to the list type the dialog binds.
                    listed = ((System.Collections.Generic.List<SensorDatabaseEnrty>)grid.DataSource).Select(o => o.UniqueName).ToArray();
                    ((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).FocusedRowHandle = listed.Length - 1;
                    // The last listed row is focused before OK, and the sensor returned afterwards
                    // must be `K-450`.
                    Ui.All<IPEButton>(dialog).Single(o => o.Name == "ipeButtonOK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Contains("Acme K-450 1", listed);
                Assert.Equal("K-450", dialog.Sensor.SensorName);
            }
        }
    }
}
