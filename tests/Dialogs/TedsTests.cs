/*
 * Tests for the TEDS editor, the TEDS comparison views and the TEDS panel of a scaling channel.
 * They work on TEDS bytes built by hand from bit fields, edit them through the editor's controls,
 * then read the result back with `TedsParser`. `TedsSensor` builds a sensor description that is
 * shared with the sensor database tests. A stub device channel feeds the TEDS panel. A subclass of
 * the editor form presses its write button while a helper answers the confirmation box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.VisualControls;
using CALVETIX.Visual.Dialogs;
using Xunit;

namespace CALVETIX.Tests.Dialogs
{
    [Collection("WinForms")]
    public class TedsTests
    {
        /// <summary>
        /// The returned sensor has a range of 0 to 100 N and an output of 0 to 0.002 V. It was
        /// calibrated ten days before today and expires in a year, so only the serial number varies
        /// between callers.
        /// </summary>
        internal static SpecificSensorDataBaseEntry TedsSensor(string serialNumber)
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
            // The 64-bit block is turned into 8 bytes in the machine's byte order and followed by
            // 8 zero bytes, giving the editor 16 bytes.
            var data = BitConverter.GetBytes(basic).Concat(new byte[8]).ToArray();
            using (var form = new Form())
            {
                var editor = new TEDSPropertiesEdit { AllEditable = true, Dock = DockStyle.Fill };
                form.Controls.Add(editor);
                editor.Init(data, Path.GetTempPath());
                var edits = Ui.All<DevExpress.XtraEditors.TextEdit>(editor).ToDictionary(e => e.Name);
                // The serial is read right after `Init`, before the dialog action overwrites the
                // box.
                string shownSerial = edits["ipeTextEditSerialnumber"].Text;
                bool tooLargeAccepted = true, validAccepted = false;
                Ui.ShowDialog(form, () =>
                {
                    var serial = edits["ipeTextEditSerialnumber"];
                    serial.Focus();
                    // 16777216 is 2^24, one more than the 24-bit serial field can hold, so
                    // validation must fail.
                    serial.Text = "16777216";
                    tooLargeAccepted = form.ValidateChildren();
                    serial.Text = "4711";
                    // 4711 fits in the field, so the same form must now validate.
                    validAccepted = form.ValidateChildren();
                    form.Close();
                });
                Assert.Equal("98765", shownSerial);
                Assert.Equal("1234", edits["ipeTextEditSensorType"].Text);
                Assert.Equal("B", edits["ipeTextEditVersionLetter"].Text);
                Assert.Equal("3", edits["ipeTextEditVersionNumber"].Text);
                // The manufacturer box shows the raw code 43.
                Assert.Equal("43", edits["ipeComboBoxEditManufacturer"].Text);
                Assert.False(tooLargeAccepted);
                Assert.True(validAccepted);
            }
        }

        // Template 30 (high level voltage output): unit code 3 (N), 0 to 100 N,
        // supply 1 to 10 V (5 V nominal), calibrated on day 9000 by "ABC" for 365 days.
        private static byte[] Template30Teds()
        {
            var data = new byte[36];
            // Each call ORs `value` in least-significant-bit first: bit i goes to bit (start+i)%8
            // of byte (start+i)/8. For example, `put(74, 6, 3)` sets bits 2 and 3 of byte 9.
            // Because it only ORs into a zeroed array, the fields must not overlap.
            Action<int, int, ulong> put = (start, bits, value) =>
            {
                for (int i = 0; i < bits; i++)
                    data[(start + i) / 8] |= (byte)(((value >> i) & 1) << ((start + i) % 8));
            };
            // The first 64 bits are the same basic block as in the serial-number test.
            put(0, 64, 43 | 1234ul << 14 | 2ul << 29 | 3ul << 34 | 98765ul << 40);
            // The 10-bit field holds 30 shifted left by two, leaving its two low bits zero.
            put(64, 10, 30 << 2);
            put(74, 6, 3);
            // The float 100 is stored by its IEEE bit pattern, read back as a `UInt32` so it can
            // go through `put`.
            put(112, 32, BitConverter.ToUInt32(BitConverter.GetBytes(100f), 0));
            put(144, 16, 30000);
            put(160, 16, 36000);
            put(199, 8, 50);
            put(207, 8, 10);
            put(215, 8, 100);
            put(229, 16, 9000);
            // "ABC" is three 5-bit codes, 1, 2 and 3, with the first letter in the lowest bits.
            put(245, 15, 1 | 2 << 5 | 3 << 10);
            // The last field ends at bit 272, inside the 288 bits of the 36-byte array.
            put(260, 12, 365);
            return data;
        }

        /// <summary>
        /// Shows the editor on `data`, types `initials` into the initials row and records whether
        /// the grid rejected the value. `check` runs after the dialog closes but before the editor
        /// is disposed.
        /// </summary>
        private static void EditInitials(byte[] data, string initials, Action<TEDSPropertiesEdit, bool> check)
        {
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            using (var form = new Form())
            {
                var editor = new TEDSPropertiesEdit { AllEditable = true, Editable = true, Dock = DockStyle.Fill };
                form.Controls.Add(editor);
                editor.Init(data, Path.GetTempPath());
                bool refused = false;
                Ui.ShowDialog(form, () =>
                {
                    var grid = Ui.All<DevExpress.XtraVerticalGrid.VGridControl>(editor).First(g => g.Name == "ipevGridSensorProperties");
                    grid.InvalidValueException += (s, e) => refused = true;
                    grid.FocusedRow = grid.Rows.GetRowByFieldName("CalibrationInitials");
                    grid.SetCellValue(grid.FocusedRow, 0, initials);
                    form.Close();
                });
                check(editor, refused);
            }
        }

        [Fact]
        public void TedsEditorWritesEditedInitialsBackIntoTheTemplate()
        {
            var data = Template30Teds();
            byte[] written = null;
            EditInitials(data, "xy", (editor, refused) => written = editor.GetModifiedTedsData());
            // The modified bytes are parsed back, so the test covers both the write into the
            // template and its layout.
            var sensor = new TedsParser(Path.GetTempPath()).GetSensorDescriptionFromTedsData((ushort)written.Length, written, new RangeWithUnit(-10, 10, "V"));

            // "xy" comes back upper-cased and padded to three characters. The other fields must
            // survive the rewrite unchanged.
            Assert.Equal("XY ", sensor.CalibrationInitials);
            Assert.Equal(30u, sensor.TemplateID);
            // The calibration day count is counted from 1 January 1998.
            Assert.Equal(new DateTime(1998, 1, 1).AddDays(9000), sensor.CalibrationDate);
            Assert.Equal(100, sensor.SensorPhysicalRange.MaxValue.Value);
            Assert.Equal("N", sensor.SensorPhysicalUnit);
        }

        [Fact]
        public void TedsEditorStoresAStandardDurationLongerThanTheFieldAsItsLargestPeriod()
        {
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            // 5000 days do not fit the 12-bit period field, whose largest value is 4095. No edit
            // is made; only the editor's standard duration is set.
            using (var editor = new TEDSPropertiesEdit { StandardCalibrationDuration = 5000 })
            {
                editor.Init(Template30Teds(), Path.GetTempPath());
                var written = editor.GetModifiedTedsData();
                var sensor = new TedsParser(Path.GetTempPath()).GetSensorDescriptionFromTedsData((ushort)written.Length, written, new RangeWithUnit(-10, 10, "V"));

                // The stored period comes back as 4094 days between calibration and expiry.
                Assert.Equal(4094, (sensor.CalibrationExpirationDate - sensor.CalibrationDate).Days);
            }
        }

        [Fact]
        public void TedsEditorRefusesInitialsLongerThanTheirField()
        {
            var data = Template30Teds();
            EditInitials(data, "ABCD", (editor, refused) =>
            {
                Assert.True(refused);
                // `Template30Teds` builds a fresh array each call, and the arrays are compared
                // element by element, so the refused edit must leave every byte as built.
                Assert.Equal(Template30Teds(), editor.GetModifiedTedsData());
            });
        }

        [Fact]
        public void TedsCompareShowsBothSensorsAndMarksWhatDiffers()
        {
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            using (var compare = new TEDSPropertiesCompare())
            {
                compare.Init(TedsSensor("100"), TedsSensor("200"));
                var edits = Ui.All<DevExpress.XtraEditors.TextEdit>(compare).ToDictionary(e => e.Name);
                // A box counts as marked when its read-only back colour differs from its normal
                // back colour.
                Func<string, bool> marked = name => edits[name].Properties.AppearanceReadOnly.BackColor != edits[name].Properties.Appearance.BackColor;

                Assert.Equal("100", edits["ipeTextEditSerialnumber1"].Text);
                Assert.Equal("200", edits["ipeTextEditSerialnumber2"].Text);
                // The serial numbers differ (100 against 200), so the second one is marked; the
                // manufacturers match, so theirs is not.
                Assert.True(marked("ipeTextEditSerialnumber2"));
                Assert.False(marked("ipeTextEditManufacturer2"));
            }
        }

        /// <summary>
        /// A sensor outside the strain-gauge types with a resistance and a user property named
        /// "Resistance" can still be compared (the resistance row is not added twice).
        /// </summary>
        [Fact]
        public void TedsCompareTakesAUserPropertyNamedLikeTheResistanceRow()
        {
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            var sensor = TedsSensor("100");
            sensor.Resistance = 350;
            sensor.UserProperties["Resistance"] = "350 Ohm";

            // Building the comparer must not throw, even though the sensor has both a resistance
            // and a user property called "Resistance".
            var comparer = new TEDSChannelComparer(sensor, null, 14);

            Assert.True(comparer.HasAdditionalInformation);
        }

        /// <summary>A device's ±10 V input that has read a TEDS sensor (not the TEDS editor's own channel).</summary>
        private sealed class TedsDeviceChannel : IScalableChannel, ISensorChannel, ITedsSensorChannel
        {
            /// <summary>
            /// The channel name doubles as its reference.
            /// </summary>
            public string ChannelName => "AI1";
            public string ChannelReference => ChannelName;
            public PhysicalDimensionTypes PhysicalUnits => PhysicalDimensionTypes.Voltage;
            /// <summary>
            /// The channel offers a single ±10 V range.
            /// </summary>
            public List<ISensorRange> MeasurementRanges { get; } = new List<ISensorRange> { new SensorRange("Voltage", PhysicalDimensionTypes.Voltage, "V", 10) };
            public bool SupportsPolynomCoefficients => false;
            public bool SupportsMultipointLinearization => false;
            public bool SupportsVerbalTable => false;
            public bool SupportsIntegerVerbalTable => false;
            public bool CanAcquireData => false;
            public double SampleRate => 0;
            public double[] AcquireValues(int dataCount, string deviceMode, double sensorRangeMin, double sensorRangeMax) => null;
            public string DeviceMode => "Voltage";
            public double SensorRangeMinValue => -10;
            public double SensorRangeMaxValue => 10;
            public string SensorRangeUnit => "V";
            public PhysicalDimensionTypes SensorRangeUnitType => PhysicalDimensionTypes.Voltage;
            public string PhysicalUnit => "N";
            public double ScalingFactor => 1;
            public double ScalingOffset => 0;
            public double FreeSensorMin => 0;
            public double FreeSensorMax => 0;
            public double[,] LinearizationValues { get; set; }
            public double[] PolynomCoefficients { get; set; }
            public IVTabRangeEntry[] VerbalTable { get; set; }
            public string DefaultText { get; set; }
            public bool SupportsSensor => true;
            public double SensorSensitivity => 1000;
            public double SensorSupply => 5;
            public bool SensorSupplySymetric => false;
            public double SensorPhysicalMax => 100;
            public double SensorPhysicalMin => 0;
            public bool SensorIsRatiometric => false;
            public double SensorSensitivityPhysicalReferenceValue => 1;
            public bool UnipolarSensorSupplySymetric => false;
            public bool SupportsTedsSensor => true;
            public ulong TedsId => 0x1234;
            /// <summary>
            /// The TEDS data comes from the shared helper, so the panel starts from a 0.002 V
            /// output maximum.
            /// </summary>
            public ISpecificTedsSensorSpec TedsProperties { get; } = TedsSensor("100");
        }

        /// <summary>
        /// The TEDS panel of a device channel that is not the TEDS editor's own channel takes a new
        /// output maximum and reference supply (the TEDS checks are skipped) instead of throwing.
        /// </summary>
        [Fact]
        public void TedsPanelOfADeviceChannelTakesANewOutputMaximumAndReferenceSupply()
        {
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            using (var form = new Form())
            {
                var panel = new TEDSProperties { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                // The stub is wrapped in scaling settings and passed to the panel with a range of
                // -10 to 10.
                panel.Init(new ScalingChannelSettings(new TedsDeviceChannel()), -10, 10, false);
                bool refused = false;
                Exception thrown = null;
                object outputMax = null, referenceSupply = null;
                Ui.ShowDialog(form, () =>
                {
                    var grid = Ui.All<DevExpress.XtraVerticalGrid.VGridControl>(panel).First(g => g.Name == "ipevGridSensorProperties");
                    grid.InvalidValueException += (s, e) => refused = true;
                    // Any exception from the edits is captured here, so the assertions report it
                    // instead of it escaping the dialog action.
                    try
                    {
                        grid.FocusedRow = grid.Rows.GetRowByFieldName("SensorOutputMax");
                        grid.SetCellValue(grid.FocusedRow, 0, "3 mV");
                        // The row's value is read back right after each edit, before focus moves
                        // to the next row.
                        outputMax = grid.FocusedRow.Properties.Value;
                        grid.FocusedRow = grid.Rows.GetRowByFieldName("ReferenceSensorSupply");
                        grid.SetCellValue(grid.FocusedRow, 0, "6 V");
                        referenceSupply = grid.FocusedRow.Properties.Value;
                    }
                    catch (Exception e)
                    {
                        thrown = e;
                    }
                    form.Close();
                });

                Assert.Null(thrown);
                Assert.False(refused);
                // "3 mV" is shown back converted to volts, the sensor's output unit.
                Assert.Equal("0.003 V", outputMax);
                Assert.Equal("6 V", referenceSupply);
            }
        }

        /// <summary>
        /// The subclass calls the write button's click handler directly, without showing the form.
        /// Both directories passed to the base form are the temp folder.
        /// </summary>
        private class WritableTedsEditor : TedsEditorForm
        {
            public WritableTedsEditor() : base(Path.GetTempPath(), Path.GetTempPath()) { }

            public void PressWrite() { this.ipeButtonWriteTeds_Click(this, EventArgs.Empty); }
        }

        [Fact]
        public void TedsEditorAsksBeforeWritingTheTedsAndWritesNothingOnNo()
        {
            using (var editor = new WritableTedsEditor())
            {
                bool written = false;
                editor.WriteTedsData += (s, e) => written = true;
                string asked = null;
                // `Ui.Answer` takes the message box when it appears, collects the text of all its
                // controls joined by "|", and answers No.
                using (Ui.Answer<CALVETIX.Visual.Controls.RALVAZAExtendedMessageBox>(box =>
                {
                    asked = string.Join("|", Ui.All<Control>(box).Select(c => c.Text));
                    box.DialogResult = DialogResult.No;
                }))
                {
                    editor.PressWrite();
                }

                Assert.Contains("write the changed TEDS data to the sensor", asked);
                // The question must be formatted, with no `{0}` placeholder left in it.
                Assert.DoesNotContain("{0}", asked);
                // After No, the `WriteTedsData` event must not be raised.
                Assert.False(written);
            }
        }
    }
}
