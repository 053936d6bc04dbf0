/*
 * Tests the LIN (.ldf) and FIBEX (.xml) imports end to end against the workspace files Body.ldf
 * and Chassis.xml. Each test gets a fake bus connector from Connector, runs the file through the
 * headless handler, the dialog handler or the traffic-analysis importer, and then reads the single
 * imported ECU back through Messages or Frames. The dialog test answers the selection and import
 * dialogs from callbacks, so no user input is needed. The broken-file tests write altered copies
 * into the workspace and check both the error text and that no ECU was added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Dialog;
using CALVETIX.Import.Handler;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.AcquisitionModel;
using CALVETIX.Tests.ImportASAP2;
using CALVETIX.Tests.Shared;
using CALVETIX.Tests.VisualControls;
using CALVETIX.Visual.Controls;
using Xunit;

namespace CALVETIX.Tests.Importers
{
    /// <summary>The LIN description file (Body.ldf) and FIBEX file (Chassis.xml) importers, run by the import engine and dialog.</summary>
    [Collection("WinForms")]
    public class LinFlexRayImportTests
    {
        /// <summary>
        /// Opens the test workspace, then returns a fake with a new ECU list, so ECUs from an
        /// earlier test never reach the assertions. The named members answer with fixed values:
        /// every DataType is supported, the default sample rate is 100.0, MaxEcuCount is -1 and
        /// every protocol combination is allowed.
        /// </summary>
        private static IBusConnectorImporter Connector(ProtocolTypes protocols)
        {
            TestWorkspace.Open();
            return Fake.Of<IBusConnectorImporter>("SupportedProtocols", protocols, "EcuList", new ASAP2ImporterTests.EcuList(), "MaxEcuCount", -1,
                "GetSupportedDataTypes", Enum.GetValues(typeof(DataType)).Cast<DataType>().ToList(), "GetDefaultSampleRate", 100.0,
                "IsProtocolCombinationAllowed", true);
        }

        /// <summary>
        /// Assumes the ECU's first protocol is LIN; any other protocol fails the cast. LIN frames
        /// are read from its CanMessageList as ICanMessage.
        /// </summary>
        private static IEnumerable<ICanMessage> Messages(IEcu ecu) => ((ILinProtocol)ecu.Protocols[0]).CanMessageList.Cast<ICanMessage>();

        /// <summary>
        /// The FlexRay counterpart of Messages; it reads the first protocol's FrameList.
        /// </summary>
        private static IEnumerable<IFlexRayFrame> Frames(IEcu ecu) => ((IFlexRayProtocol)ecu.Protocols[0]).FrameList.Cast<IFlexRayFrame>();

        [Fact]
        public void AnLdfScheduleTableImportsWithoutUiAsLinProtocolWithItsFramesAndScaledSignals()
        {
            var connector = Connector(ProtocolTypes.LIN);
            // The schedule table "Normal" is passed in, so no selection is needed, and the test
            // later checks that this name is stored on the protocol.
            new ImportHandlerNoUi().ImportLinSignalsFromFile(TestWorkspace.DataFile("Body.ldf"), null, "Normal", new List<string>(), 0, connector,
                new ImportedSignalList(connector, false), false, false);

            IEcu ecu = connector.EcuList.Cast<IEcu>().Single();
            var lin = (ILinProtocol)ecu.Protocols[0];
            Assert.Equal(2.1, lin.Version);
            Assert.Equal(19200u, lin.Baudrate);
            Assert.Equal("Normal", lin.ScheduleTableName);
            // Each frame becomes name:ID:length, so one assertion checks the order, frame IDs and
            // byte lengths; for example, BCM_Command has ID 16 and 2 bytes.
            Assert.Equal(new[] { "BCM_Command:16:2", "DoorLeft_Status:32:1", "DoorRight_Status:33:3" }, Messages(ecu).Select(m => m.Name + ":" + m.CanID + ":" + m.Length));
            // ToDictionary throws on a repeated name, so this also requires signal names to be
            // unique across all frames.
            var signals = Messages(ecu).SelectMany(m => m.GetSignalList().Cast<ISignal>()).ToDictionary(s => s.Name);
            Assert.Equal(new object[] { 16, 16, ByteOrder.INTEL }, new object[] { signals["Temperature"].StartBit, signals["MirrorState"].BitCount, signals["Temperature"].ByteOrder });
            var temperature = (IFactorOffsetScaling)signals["Temperature"].OptScaling;
            // With the linear scaling factor 0.5 and offset -40, a raw value of 100 reads 100 ×
            // 0.5 − 40 = 10.
            Assert.Equal(new[] { 0.5, -40 }, new[] { temperature.Factor, temperature.Offset });
            var light = (IVTabScaling)signals["LightRequest"].OptScaling;
            // Turns each value-table entry into raw=text, in entry order.
            Assert.Equal(new[] { "0=off", "1=dimmed", "2=on" }, Enumerable.Range(0, light.GetEntryCount()).Select(i => light.GetEntry(i).SensorMin + "=" + light.GetEntry(i).DisplayText));
        }

        [Fact]
        public void AFibexClusterImportsWithoutUiAsFlexRayProtocolWithTheFramesOfBothChannels()
        {
            var connector = Connector(ProtocolTypes.FlexRay);
            new ImportHandlerNoUi().ImportCompleteProtocolsFromFile(TestWorkspace.DataFile("Chassis.xml"), ProtocolTypes.FlexRay, connector, new ImportedSignalList(connector, false), false);

            IEcu ecu = connector.EcuList.Cast<IEcu>().Single();
            var flexRay = (IFlexRayProtocol)ecu.Protocols[0];
            // The values are boxed and compared with Equals, so the literal types must match: a
            // plain int 8 would not equal the byte 8.
            Assert.Equal(new object[] { 5000000u, FlexRayChannelRef.ChannelAB, (byte)8, (ushort)60 },
                new object[] { flexRay.Baudrate, flexRay.ChannelRef, flexRay.ColdStartAttempts, flexRay.NumberOfStaticSlots });
            // Frames stay in file order, not ID order: Wheel 5, Steering 9, Brake 7, and only
            // Brake is on ChannelB.
            Assert.Equal(new[] { "Wheel:5:ChannelA", "Steering:9:ChannelA", "Brake:7:ChannelB" }, Frames(ecu).Select(f => f.Name + ":" + f.FrameID + ":" + f.ChannelRef));
            ISignal speed = Frames(ecu).First().GetSignalList().Cast<ISignal>().Single();
            var scaling = (IFactorOffsetScaling)speed.OptScaling;
            Assert.Equal(new object[] { "Speed", 8, 16, 0.5, -10.0 }, new object[] { speed.Name, speed.StartBit, speed.BitCount, scaling.Factor, scaling.Offset });
        }

        [Fact]
        public void AFibexControllerWithoutMicrotickGetsItsDefaultSamplesPerMicrotickTimesTheSampleClockPeriod()
        {
            var connector = Connector(ProtocolTypes.FlexRay);
            new ImportHandlerNoUi().ImportCompleteProtocolsFromFile(TestWorkspace.DataFile("Chassis.xml"), ProtocolTypes.FlexRay, connector, new ImportedSignalList(connector, false), false);

            var flexRay = (IFlexRayProtocol)connector.EcuList.Cast<IEcu>().Single().Protocols[0];
            // The file gives no microtick, so Microtick is derived from the default samples per
            // microtick and the clock period: 2 × 0.0125 = 0.025.
            Assert.Equal(new[] { 2, 0.0125, 0.025 }, new[] { flexRay.SamplesPerMicrotick, flexRay.SampleClockPeriod, flexRay.Microtick });
        }

        [Theory]
        [InlineData("Body.ldf", ProtocolTypes.LIN, null, "Normal,Service", "Service", "BCM_Command,BCM_Service")]
        [InlineData("Body.ldf", ProtocolTypes.LIN, "Service", null, null, "BCM_Command,BCM_Service")] // the caller names the schedule table
        [InlineData("Chassis.xml", ProtocolTypes.FlexRay, null, null, null, "Wheel,Steering,Brake")]
        public void TheImportDialogOffersTheElementsOfTheFileAndImportsTheChosenOne(string name, ProtocolTypes protocol, string scheduleTable, string offered, string chosen, string imported)
        {
            // Row one leaves the table open and picks Service from the two tables offered. Rows
            // two and three never show the selection dialog, so listed stays null and matches
            // their null offered value.
            var connector = Connector(protocol);
            CALVETIX.Shared.Base.UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            string listed = null;
            DialogResult result;
            using (var owner = new Form())
            using (Ui.Answer<ElementSelectionDlg>(selection =>
            {
                // Records what the selection dialog lists, selects the chosen entry and confirms
                // with OK.
                var list = Ui.All<IPEListBox>(selection).First();
                listed = string.Join(",", list.Items.Cast<string>());
                list.SelectedItem = chosen;
                Ui.All<IPEButton>(selection).First(b => b.Name == "ipeButtonOk").PerformClick();
            }))
            using (Ui.Answer<CALVETIX.Import.Dialog.ImportDialog>(dialog =>
            {
                // Marks every signal in the grid, so every frame in the file is imported.
                foreach (var signal in (IList<IImportDialogSignal>)Ui.All<IPEGrid>(dialog).First().DataSource)
                    signal.Selected = true;
                Ui.All<IPEButton>(dialog).First(b => b.Name == "ipeButtonOK").PerformClick();
            }))
            {
                // When a schedule table is given, an empty string goes with it. When none is
                // given, both arguments are null. The out value is discarded.
                result = new CALVETIX.Import.Dialog.ImportHandler().ImportViaDialog(owner, null, TestWorkspace.DataFile(name), ProtocolTypes.None, scheduleTable == null ? null : string.Empty, scheduleTable, connector,
                    new ImportedSignalList(connector, false), false, out _);
            }

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(offered, listed);
            IEcu ecu = connector.EcuList.Cast<IEcu>().Single();
            // Picks the LIN or FlexRay helper by protocol, so both kinds of file share one
            // assertion.
            Assert.Equal(imported, string.Join(",", protocol == ProtocolTypes.LIN ? Messages(ecu).Select(m => m.Name) : Frames(ecu).Select(f => f.Name)));
        }

        [Fact]
        public void TrafficAnalysisReadsTheFramesOfAFibexFile()
        {
            TestWorkspace.Open();
            var importer = new FlexRayImporter();

            Assert.True(importer.Import(TestWorkspace.DataFile("Chassis.xml")));
            // The keys are sorted, so the order of FramesMap does not matter, only the set of
            // frame IDs 5, 7 and 9.
            Assert.Equal(new uint[] { 5, 7, 9 }, importer.FramesMap.Keys.OrderBy(k => k));
            Assert.Equal("Brake", importer.FramesMap[7].GetFrame(4).Name);
        }

        [Theory]
        [InlineData("Body.ldf", "    Brightness, 8;", "    Brightness, 8;\n    Unknown, 12;", "line 25: frame BCM_Command holds the unknown signal Unknown")]
        [InlineData("Body.ldf", "    LightRequest, 0;", "    LightRequest, 0", "line 23: ';' is missing after signal LightRequest of frame BCM_Command")]
        [InlineData("Chassis.xml", "</fx:FIBEX>", "", "cannot be read as a FIBEX file")]
        public void ABrokenFileIsReported(string name, string good, string broken, string reported)
        {
            // Open returns the workspace folder. The copy keeps the source's extension, so the
            // file type is still recognised.
            string file = Path.Combine(TestWorkspace.Open(), "Broken" + Path.GetExtension(name));
            // Swaps one fragment: it adds an undeclared signal, drops a ';' or removes the closing
            // FIBEX tag.
            File.WriteAllText(file, File.ReadAllText(TestWorkspace.DataFile(name)).Replace(good, broken));
            // Both protocols are allowed, so any failure comes from the file and not from the
            // connector.
            var connector = Connector(ProtocolTypes.LIN | ProtocolTypes.FlexRay);
            var handler = new ImportHandlerNoUi();

            var error = Assert.Throws<ApplicationException>(() => handler.ImportCompleteProtocolsFromFile(file, name.EndsWith(".ldf") ? ProtocolTypes.LIN : ProtocolTypes.FlexRay,
                connector, new ImportedSignalList(connector, false), false));
            Assert.Contains(reported, error.Message);
            // A failed import leaves no partial ECU behind.
            Assert.Empty(connector.EcuList.Cast<IEcu>());
        }

        [Fact]
        public void AFibexFileWithAProjectButNoElementsImportsNothing()
        {
            string file = Path.Combine(TestWorkspace.Open(), "NoElements.xml");
            // Singleline lets '.' match newlines, and the greedy match runs from the first
            // ELEMENTS tag to the last, so the whole block is removed and the project stays.
            File.WriteAllText(file, Regex.Replace(File.ReadAllText(TestWorkspace.DataFile("Chassis.xml")), "<fx:ELEMENTS>.*</fx:ELEMENTS>", string.Empty, RegexOptions.Singleline));
            var connector = Connector(ProtocolTypes.FlexRay);

            new ImportHandlerNoUi().ImportCompleteProtocolsFromFile(file, ProtocolTypes.FlexRay, connector, new ImportedSignalList(connector, false), false);
            // A project with no elements creates no ECU and throws nothing.
            Assert.Empty(connector.EcuList.Cast<IEcu>());
        }
    }
}
