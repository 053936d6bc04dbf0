/*
 * Tests the scaling calculator dialog against a fake ±10 V pressure channel whose physical value
 * is factor times voltage plus offset. Two tests open the dialog, edit the physical maximum it
 * shows and press OK, then read the factor and offset back from the form's channel settings. The
 * third saves a multi-point linearisation table and checks the message and error code returned for
 * a target folder that does not exist.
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
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;
using Xunit;

namespace CALVETIX.Tests.Dialogs
{
    [Collection("WinForms")]
    public class ScalingCalculatorDialogTests
    {
        /// <summary>A ±10 V input channel scaled to bar.</summary>
        private sealed class PressureChannel : IScalableChannel
        {
            public string ChannelName { get; set; }
            public string ChannelReference => ChannelName;
            public PhysicalDimensionTypes PhysicalUnits => PhysicalDimensionTypes.Pressure;
            /// <summary>
            /// A single 10 V voltage range; with SensorRangeMin and SensorRangeMax of -10 and 10 it
            /// gives the 20 V span the dialog scales over.
            /// </summary>
            public List<ISensorRange> MeasurementRanges { get; } = new List<ISensorRange> { new SensorRange("Voltage", PhysicalDimensionTypes.Voltage, "V", 10) };
            public bool SupportsPolynomCoefficients => true;
            public bool SupportsMultipointLinearization => true;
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
            public string PhysicalUnit => "bar";
            public double ScalingFactor { get; set; }
            /// <summary>
            /// Fixed at 1, so the starting physical range runs from -10·factor+1 to 10·factor+1:
            /// factor 4 gives -39..41 bar and factor 2 gives -19..21 bar.
            /// </summary>
            public double ScalingOffset => 1;
            public double FreeSensorMin => 0;
            public double FreeSensorMax => 0;
            public double[,] LinearizationValues { get; set; }
            public double[] PolynomCoefficients { get; set; }
            public IVTabRangeEntry[] VerbalTable { get; set; }
            public string DefaultText { get; set; }
        }

        /// <summary>
        /// The scaling calculator opens with two channels, shows the second channel's physical range
        /// (±10 V with factor 4, offset 1: -39..41 bar), takes a new physical maximum as a new factor
        /// and offset, and hands them back on OK.
        /// </summary>
        [Fact]
        public void ScalingCalculatorComputesTheScalingOfTheChosenChannel()
        {
            UnitConverter.Init(string.Empty);
            var channels = new List<IScalableChannel> { new PressureChannel { ChannelName = "P1", ScalingFactor = 2 }, new PressureChannel { ChannelName = "P2", ScalingFactor = 4 } };
            using (var form = new ScalingCalculator(channels, 0, null))
            {
                string[] shown = null;
                var result = Ui.ShowDialog(form, () =>
                {
                    // Index 1 switches the dialog to P2, whose factor is 4.
                    Ui.All<IPENavigatableComboBoxEdit>(form).Single().SelectedIndex = 1;
                    // IPEValueUnitEdit is itself an IPETextEdit, so it is filtered out to leave
                    // the plain text fields.
                    var texts = Ui.All<IPETextEdit>(form).Where(t => !(t is IPEValueUnitEdit));
                    shown = texts.Select(t => t.Text).ToArray();
                    // Raising the maximum from 41 to 81 over the 20 V span gives factor (81 −
                    // (−39)) / 20 = 6 and offset 81 − 6·10 = 21.
                    texts.First(t => t.Text == "41 bar").Text = "81 bar";
                    Ui.All<DevExpress.XtraEditors.SimpleButton>(form).First(b => b.DialogResult == DialogResult.OK).PerformClick();
                });

                Assert.Equal(DialogResult.OK, result);
                Assert.Contains("-39 bar", shown);
                var second = (ScalingChannelSettings)form.ChannelSettings[1];
                Assert.Equal(6, second.ScalingFactor, 9);
                Assert.Equal(21, second.ScalingOffset, 9);
            }
        }

        /// <summary>
        /// An OK with physical maximum = minimum (factor 0) is refused; once the maximum is corrected
        /// (-19..41 bar: factor 3, offset 11), OK is taken.
        /// </summary>
        [Fact]
        public void ScalingCalculatorTakesOkAgainOnceARefusedValueIsCorrected()
        {
            UnitConverter.Init(string.Empty);
            using (var form = new ScalingCalculator(new List<IScalableChannel> { new PressureChannel { ChannelName = "P1", ScalingFactor = 2 } }, 0, null))
            {
                DialogResult refused = DialogResult.OK;
                var result = Ui.ShowDialog(form, () =>
                {
                    var max = Ui.All<IPETextEdit>(form).First(t => !(t is IPEValueUnitEdit) && t.Text == "21 bar");
                    var ok = Ui.All<DevExpress.XtraEditors.SimpleButton>(form).First(b => b.DialogResult == DialogResult.OK);
                    // -19 equals the minimum, which gives factor 0, so OK is refused and
                    // DialogResult stays None.
                    max.Text = "-19 bar";
                    ok.PerformClick();
                    refused = form.DialogResult;
                    // 41 against the minimum of -19 gives factor 60 / 20 = 3 and offset 41 − 30 =
                    // 11.
                    max.Text = "41 bar";
                    ok.PerformClick();
                }, 5000);

                Assert.Equal(new[] { DialogResult.None, DialogResult.OK }, new[] { refused, result });
                var channel = (ScalingChannelSettings)form.ChannelSettings[0];
                Assert.Equal(new[] { 3.0, 11.0 }, new[] { channel.ScalingFactor, channel.ScalingOffset });
            }
        }

        /// <summary>
        /// Saving the points into a folder that does not exist reports an error, so the caller
        /// neither renames the characteristic nor raises DataSaved.
        /// </summary>
        [Fact]
        public void MultiPointLinearisationReportsASaveIntoAMissingFolder()
        {
            UnitConverter.Init(string.Empty);
            // A unique folder for each run, deleted with its contents in the finally block even
            // when an assertion fails.
            string dir = Path.Combine(Path.GetTempPath(), "mpl-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string points = Path.Combine(dir, "points.csv");
                // A header row and two points, 0 V at 0 bar and 10 V at 100 bar, inside the sensor
                // range set below.
                File.WriteAllText(points, "V;bar\n0;0\n10;100\n");
                using (var linearisation = new MultiPointLinearisation())
                {
                    linearisation.SetSensorRange(0, 10, "V");
                    linearisation.LoadDataFromFile(points);
                    // A save into an existing folder returns an empty message and error code 0.
                    Assert.Equal(string.Empty, linearisation.SaveDataToFile(Path.Combine(dir, "copy.csv"), out int saved));
                    Assert.Equal(0, saved);

                    // The same save into a subfolder that was never created must return a nonzero
                    // code and a message.
                    string message = linearisation.SaveDataToFile(Path.Combine(dir, "missing", "copy.csv"), out int error);

                    Assert.NotEqual(0, error);
                    Assert.NotEmpty(message);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
