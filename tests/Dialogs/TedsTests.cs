using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Tests.VisualControls;
using CALVETIX.Visual.Dialogs;
using Xunit;

namespace CALVETIX.Tests.Dialogs
{
    [Collection("WinForms")]
    public class TedsTests
    {
        private static SpecificSensorDataBaseEntry TedsSensor(string serialNumber)
        {
            var type = new SensorDataBaseEntry
            {
                SensorName = "1234A1",
                Manufacturer = "Maker",
                SensorPhysicalRange = new RangeWithUnit(0, 100, "N"),
                SensorPhysicalUnit = "N",
                SensorOutputRange = new RangeWithUnit(0, 0.002, "V"),
                SensorOutputUnit = "V",
                SensorSupply = new RangeWithUnit(1, 10, "V"),
                ReferenceSensorSupply = new ValueWithUnit(5, "V")
            };
            return new SpecificSensorDataBaseEntry(type)
            {
                TedsId = 0x1234,
                SensorSerialNumber = serialNumber,
                CalibrationDate = DateTime.Today.AddDays(-10),
                CalibrationExpirationDate = DateTime.Today.AddYears(1)
            };
        }

        [Fact]
        public void TedsEditorShowsTheBasicTedsAndRefusesASerialNumberTooLarge()
        {
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            // Manufacturer 43, model 1234, version letter B (Chr5 2), version 3, serial 98765.
            ulong basic = 43 | 1234ul << 14 | 2ul << 29 | 3ul << 34 | 98765ul << 40;
            var data = BitConverter.GetBytes(basic).Concat(new byte[8]).ToArray();
            using (var form = new Form())
            {
                var editor = new TEDSPropertiesEdit { AllEditable = true, Dock = DockStyle.Fill };
                form.Controls.Add(editor);
                editor.Init(data, Path.GetTempPath());
                var edits = Ui.All<DevExpress.XtraEditors.TextEdit>(editor).ToDictionary(e => e.Name);
                string shownSerial = edits["ipeTextEditSerialnumber"].Text;
                bool tooLargeAccepted = true, validAccepted = false;
                Ui.ShowDialog(form, () =>
                {
                    var serial = edits["ipeTextEditSerialnumber"];
                    serial.Focus();
                    serial.Text = "16777216";
                    tooLargeAccepted = form.ValidateChildren();
                    serial.Text = "4711";
                    validAccepted = form.ValidateChildren();
                    form.Close();
                });
                Assert.Equal("98765", shownSerial);
                Assert.Equal("1234", edits["ipeTextEditSensorType"].Text);
                Assert.Equal("B", edits["ipeTextEditVersionLetter"].Text);
                Assert.Equal("3", edits["ipeTextEditVersionNumber"].Text);
                Assert.Equal("43", edits["ipeComboBoxEditManufacturer"].Text);
                Assert.False(tooLargeAccepted);
                Assert.True(validAccepted);
            }
        }

        [Fact]
        public void TedsCompareShowsBothSensorsAndMarksWhatDiffers()
        {
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            using (var compare = new TEDSPropertiesCompare())
            {
                compare.Init(TedsSensor("100"), TedsSensor("200"));
                var edits = Ui.All<DevExpress.XtraEditors.TextEdit>(compare).ToDictionary(e => e.Name);
                Func<string, bool> marked = name => edits[name].Properties.AppearanceReadOnly.BackColor != edits[name].Properties.Appearance.BackColor;

                Assert.Equal("100", edits["ipeTextEditSerialnumber1"].Text);
                Assert.Equal("200", edits["ipeTextEditSerialnumber2"].Text);
                Assert.True(marked("ipeTextEditSerialnumber2"));
                Assert.False(marked("ipeTextEditManufacturer2"));
            }
        }
    }
}
