/*
 * Tests the A2L import. Import runs a data file through the no-UI handler against a fake bus
 * connector built by Connector, then returns the one ECU added to that connector's EcuList, and
 * the facts check its protocol, DAQ lists, signals, scalings and calibration pages. The
 * transport-layer theory writes a minimal A2L to a temporary file and drives the importer itself
 * through Init, PrescanFile and Import. Another fact writes imported curve and map values to a
 * parameter file and reads them back. The broken-file theory checks the line and text of the
 * error, and the dialog class answers the selection and import dialogs while the UI handler
 * imports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.AcquisitionModel;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.ImportASAP2
{
    public class ASAP2ImporterTests
    {
        /// <summary>
        /// Backs the fake connector's EcuList: ECUs added or removed go straight into the
        /// underlying list, and GetChildListWithType hides the base method and returns the list
        /// itself whatever type or recursion is asked.
        /// </summary>
        internal sealed class EcuList : ImportedParamObjectList, IEcuList
        {
            public void AddEcu(IEcu ecuToAdd) => Add(ecuToAdd);
            public void RemoveEcu(IEcu ecuToRemove) => Remove(ecuToRemove);
            public ISignalArray GetSignalList() => null;
            public ISignalArray GetActiveSignalList() => null;
            public new IParamObjectList GetChildListWithType(Type type, bool recursive) => this;
        }

        /// <summary>
        /// Opens the test workspace before building the fake and is internal so the dialog test in
        /// this file can use it too. Each call gets a fresh EcuList, so ECUs of one import never
        /// show in another. The sample rates offered run from 0.001 to 100000, with 100 as the
        /// default.
        /// </summary>
        internal static IBusConnectorImporter Connector(ProtocolTypes protocols)
        {
            TestWorkspace.Open();
            // A connector that supports every data type, curves and maps included.
            return Fake.Of<IBusConnectorImporter>("SupportedProtocols", protocols, "EcuList", new EcuList(), "MaxEcuCount", 8,
                "GetSupportedDataTypes", Enum.GetValues(typeof(DataType)).Cast<DataType>().ToList(), "GetDefaultSampleRate", 100.0,
                "GetSupportedSampleRates", new List<DoubleValueRange> { new DoubleValueRange(0.001, 100000) });
        }

        /// <summary>
        /// Casts each entry of a DAQ list or calibration page to IXcpSignal; an entry of another
        /// kind makes the enumeration throw InvalidCastException.
        /// </summary>
        private static IEnumerable<IXcpSignal> Signals(ISignalList list) => list.GetSignalList().Cast<IXcpSignal>();

        private static IEcu Import(string file, ProtocolTypes protocol = ProtocolTypes.XCPonCAN)
        {
            // The connector offers XCP on CAN, XCP on UDP and CCP whatever protocol is asked, so
            // the protocol argument alone picks what gets imported; the ImportedSignalList is
            // built on the same connector.
            IBusConnectorImporter connector = Connector(ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonUDP | ProtocolTypes.CCP);
            new ImportHandlerNoUi().ImportCompleteProtocolsFromFile(file, protocol, connector, new ImportedSignalList(connector, false), false);
            // Single throws unless the import added exactly one ECU.
            return connector.EcuList.Cast<IEcu>().Single();
        }

        [Fact]
        public void AnA2lFileImportsThroughTheEngineWithoutUi()
        {
            IEcu ecu = Import(TestWorkspace.DataFile("Engine.a2l"));
            Assert.Equal("EMS", ecu.Name);
            Assert.Equal("Engine.a2l", ecu.A2LFile);
            IXcpProtocol xcp = (IXcpProtocol)ecu.Protocols.Cast<IProtocol>().Single();
            var can = (IXcpProtocolCan)xcp.TransportLayer;
            // Boxed objects compare by type as well as value, so the uint literals matter: 0x7E0
            // and 0x7E1 are master and slave IDs, 500000 the baud rate.
            Assert.Equal(new object[] { 0x7E0u, 0x7E1u, 500000u, "Powertrain CAN" }, new object[] { can.CanIDMaster, can.CanIDSlave, can.Baudrate, can.TransportLayerName });
            // The casts fix each boxed type: the version as ushort 0x0104, MaxCto as byte 8, the
            // event channel count as ushort 2.
            Assert.Equal(new object[] { (ushort)0x0104, (byte)8, "SeedKey.dll", (ushort)2 }, new object[] { xcp.Version, xcp.MaxCto, xcp.SeedAndKeyFilename, xcp.MaxEventChannel });

            // Not a no-op: Cast returns the typed list itself, and ToList would call its CopyTo, which is not implemented.
            var lists = xcp.DaqListList.Cast<IXcpDaqList>().Select(l => l).ToList();
            Assert.Equal(new[] { "DAQ 0 (10 ms)", "DAQ 1 (100 ms)" }, lists.Select(l => l.Name));
            Assert.Equal(new[] { 10.0, 100.0 }, lists.Select(l => l.SampleInterval));
            // The second list carries its own CAN ID, 0x310.
            Assert.Equal(0x310u, ((IXcpDaqCan)lists[1]).CanID);
            // The predefined list 1 takes the signal its ODT holds; the others go to the list of their rate or the next faster one.
            Assert.Equal(new[] { "EngineSpeed", "Gear", "Lambda", "Pressure" }, Signals(lists[0]).Select(s => s.SignalKey).OrderBy(n => n));
            Assert.Equal(new[] { "CoolantTemp" }, Signals(lists[1]).Select(s => s.SignalKey));

            // ToDictionary throws on a repeated key, so this also checks that no signal sits in
            // both lists.
            var signals = lists.SelectMany(Signals).ToDictionary(s => s.SignalKey);
            Assert.Equal(0.5, ((IFactorOffsetScaling)signals["EngineSpeed"].OptScaling).Factor);
            var temp = (IFactorOffsetScaling)signals["CoolantTemp"].OptScaling;
            // Rounding to nine places keeps floating-point noise in factor and offset from failing
            // the comparison.
            Assert.Equal(new[] { 0.1, -40.0 }, new[] { Math.Round(temp.Factor, 9), Math.Round(temp.Offset, 9) });
            Assert.Equal(ByteOrder.MOTOROLA_FORW, signals["CoolantTemp"].ByteOrder);
            // Lambda is a FLOAT32 whose table scaling maps 4.0 to 4.0.
            Assert.Equal(new object[] { DataType.FLOAT32, 4.0 }, new object[] { signals["Lambda"].DataType, ((ICompuTabScaling)signals["Lambda"].OptScaling)[4.0] });
            Assert.Equal(new[] { "Neutral", "First", "Second" }, Enumerable.Range(0, 3).Select(i => ((IVTabScaling)signals["Gear"].OptScaling).GetEntry(i).DisplayText));
            // Gear keeps only the low four bits, mask 0x0F.
            Assert.Equal(0x0Ful, signals["Gear"].BitMask);
            // Pressure's table maps 1000.0 to 2000.0.
            Assert.Equal(2000.0, ((ICompuTabScaling)signals["Pressure"].OptScaling)[1000.0]);

            // The characteristics come from the calibration pages, not the DAQ lists.
            var characteristics = xcp.CalibrationPages.Cast<IXcpCalibrationPage>().SelectMany(Signals).ToDictionary(s => s.SignalKey);
            Assert.Equal(new[] { "IdleCurve", "MaxSpeed", "ModeMap" }, characteristics.Keys.OrderBy(n => n));
            Assert.Equal(0x00D00000u, characteristics["IdleCurve"].Address);
        }
    
        [Fact]
        public void ACcpDescriptionImportsWithItsDaqListsThroughTheEngine()
        {
            // Same path with CCP asked; the one protocol found is cast to ICcpProtocol, which
            // throws if the import made another kind.
            var ccp = (ICcpProtocol)Import(TestWorkspace.DataFile("Ccp.a2l"), ProtocolTypes.CCP).Protocols.Cast<IProtocol>().Single();

            // CRO 0x700, DTO 0x701, station 0x39, 500000 baud and Intel byte order, each boxed as
            // uint or enum so the types must match too.
            Assert.Equal(new object[] { 0x700u, 0x701u, 0x39u, 500000u, ByteOrder.INTEL }, new object[] { ccp.CRO, ccp.DTO, ccp.StationID, ccp.Baudrate, ccp.ByteOrder });
            Assert.Equal(new byte[] { 0x0C, 0x19 }, ccp.OptionalCmdList);
            var lists = ccp.DaqLists.Cast<ICcpDaqList>().ToList();
            // Each list is formatted as name:interval:0xID:signals, so "10ms:10:0x320:ShaftSpeed"
            // means list 10ms, interval 10, CAN ID 0x320 and the one signal ShaftSpeed.
            Assert.Equal(new[] { "10ms:10:0x320:ShaftSpeed", "100ms:100:0x321:OilTemp" },
                lists.Select(l => string.Format("{0}:{1}:0x{2:X}:{3}", l.Name, l.SampleInterval, l.CanId, string.Join(",", l.GetSignalList().Select(s => s.Name)))));
            // OilTemp, the only signal of the second list, sits at address 0x2000.
            Assert.Equal(0x2000u, ((ICcpSignal)lists[1].GetSignalList().Single()).Address);
        }

        /// <summary>
        /// Each row gives the protocol, the IF_DATA text of one transport layer and the expected
        /// parameters joined with spaces; the CAN FD row expects 17 because CAN_ID_SLAVE 0x11 is 17
        /// decimal, and the FlexRay row expects 5 from NAX 0x05.
        /// </summary>
        [Theory]
        [InlineData(ProtocolTypes.XCPonCANFD, "/begin XCP_ON_CAN 0x0100 CAN_ID_MASTER 0x10 CAN_ID_SLAVE 0x11 BAUDRATE 500000 /begin CAN_FD MAX_DLC 64 CAN_FD_DATA_TRANSFER_BAUDRATE 2000000 /end CAN_FD /end XCP_ON_CAN", "64 2000000 17")]
        [InlineData(ProtocolTypes.XCPonTCP, "/begin XCP_ON_TCP_IP 0x0100 5556 HOST_NAME \"ecu.local\" /end XCP_ON_TCP_IP", "5556 ecu.local")]
        [InlineData(ProtocolTypes.XCPonUDP, "/begin XCP_ON_UDP_IP 0x0100 5555 ADDRESS \"192.0.2.17\" /end XCP_ON_UDP_IP", "5555 192.0.2.17")]
        [InlineData(ProtocolTypes.XCPonFlexRay, "/begin XCP_ON_FLX 0x0100 \"bus.xml\" \"Cluster1\" 0x05 HEADER_NAX_CTR PACKET_ALIGNMENT_16 /end XCP_ON_FLX", "5 HEADER_NAX_CTR Cluster1")]
        public void TheXcpTransportLayersImportWithTheirParameters(ProtocolTypes protocol, string layer, string parameters)
        {
            // A random name with the .a2l extension keeps runs apart.
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".a2l");
            // One project and module, the XCP IF_DATA holding the row's layer, and one UBYTE
            // measurement A at address 0x10 so that a DAQ list gets a signal.
            File.WriteAllText(file, "/begin PROJECT P \"\" /begin MODULE M \"\" /begin IF_DATA XCP " + layer + " /end IF_DATA\n"
                + "/begin MEASUREMENT A \"\" UBYTE NO_COMPU_METHOD 1 0 0 1 ECU_ADDRESS 0x10 /end MEASUREMENT /end MODULE /end PROJECT");
            // Drives the importer directly instead of through a handler: Init with the file and
            // the signal factory, then PrescanFile, then Import for the row's protocol.
            var importer = new CALVETIX.Import.ASAP2Importer.ASAP2Importer();
            var factory = new ImportedSignalList(Connector(protocol), false);
            importer.Init(file, null, factory);
            importer.PrescanFile();
            importer.Import(protocol);
            File.Delete(file);

            // Equality with the single flag shows the prescan found this layer's protocol and no
            // other.
            Assert.Equal(protocol, importer.AvailableProtocols);
            var xcp = (IXcpProtocol)importer.ImportedEcuList.Single().Protocols.Cast<IProtocol>().Single();
            var canFd = xcp.TransportLayer as IXcpProtocolCanFd;
            var ip = xcp.TransportLayer as IXcpProtocolEthernet;
            var flexRay = xcp.TransportLayer as IXcpProtocolFlexRay;
            // The layer is tried as CAN FD, then Ethernet, then FlexRay; a layer of none of these
            // leaves flexRay null and fails the test with NullReferenceException. Host name and
            // address are joined so one expected string fits both IP rows.
            Assert.Equal(parameters, canFd != null ? string.Join(" ", canFd.FdMaxDlc, canFd.FdTransferBaudrate, canFd.CanIDSlave)
                : ip != null ? string.Join(" ", ip.DestPort, ip.HostName + ip.DestIpAddress) : string.Join(" ", flexRay.Nax, flexRay.HeaderFormat, flexRay.ClusterId));
            // The single measurement lands in the single DAQ list.
            Assert.Equal("A", xcp.DaqListList.Cast<IXcpDaqList>().Single().GetSignalList().Single().Name);
        }

        [Fact]
        public void ImportedCurveAndMapAreWrittenToAParFileAndReadBack()
        {
            var xcp = (IXcpProtocol)Import(TestWorkspace.DataFile("Engine.a2l")).Protocols.Cast<IProtocol>().Single();
            var characteristics = xcp.CalibrationPages.Cast<IXcpCalibrationPage>().SelectMany(Signals).ToDictionary(s => s.SignalKey);
            IXcpSignal curve = characteristics["IdleCurve"], map = characteristics["ModeMap"];
            // The curve's record: three UWORD values, then three UBYTE axis points; the map's: 3 x 2 UBYTE values on fixed axes.
            Assert.Equal(new[] { 9u, 6u }, new[] { curve.CharacteristicDescription.DataSize, map.CharacteristicDescription.DataSize });
            // Buffers sized to the record sizes just asserted, 9 and 6 bytes.
            byte[] curveData = new byte[9], mapData = new byte[6];
            for (int i = 0; i < 3; i++)
            {
                // Curve values become 700, 800 and 900 with axis points -40, -39 and -38; map
                // point (i, 0) gets i and point (i, 1) gets 3 − i.
                CharacteristicExtension.SetScaledValue(curve, curveData, i, 700 + 100 * i);
                CharacteristicExtension.SetXAxisPointValue(curve.CharacteristicDescription, curveData, i, -40 + i);
                CharacteristicExtension.SetScaledValue(map, mapData, i, 0, i);
                CharacteristicExtension.SetScaledValue(map, mapData, i, 1, 3 - i);
            }
            // Values are stored low byte first at twice their scaled value: 700 becomes 0x0578 =
            // 1400, 800 becomes 0x0640 = 1600, 900 becomes 0x0708 = 1800.
            Assert.Equal(new byte[] { 0x78, 0x05, 0x40, 0x06, 0x08, 0x07 }, curveData.Take(6));
            string file = Path.GetTempFileName();
            // The file is the header followed by the descriptions of both characteristics with
            // their data.
            File.WriteAllText(file, CharacteristicExtension.CreateParFileHeader("Engine.a2l", "test", "bench", "TestBench", "EMS", "")
                + CharacteristicExtension.GetParDescriptions(new Dictionary<IXcpSignal, byte[]> { { curve, curveData }, { map, mapData } }));

            byte[] curveRead = new byte[9], mapRead = new byte[6];
            // Reading fills fresh buffers, keyed by signal, and returns whether it read the file.
            bool read = CharacteristicExtension.ReadParFile(file, new Dictionary<IXcpSignal, byte[]> { { curve, curveRead }, { map, mapRead } });
            File.Delete(file);

            Assert.True(read);
            // Only the curve's six value bytes are compared.
            Assert.Equal(curveData.Take(6), curveRead.Take(6));
            Assert.Equal(mapData, mapRead);
            Assert.Equal(1000.0, CharacteristicExtension.GetXAxisPointValue(map.CharacteristicDescription, mapRead, 2));
            Assert.Equal(2.0, CharacteristicExtension.GetYAxisPointValue(map.CharacteristicDescription, mapRead, 1));
        }

        [Theory]
        [InlineData("/begin MEASUREMENT A \"\" UBYTE NO_COMPU_METHOD 1 0 0 1\n/end MODULE", 4, "/end MODULE does not close /begin MEASUREMENT of line 3")]
        [InlineData("\n/begin MEASUREMENT A \"x UBYTE\n/end MODULE", 4, "string is not closed")]
        [InlineData("/begin MEASUREMENT A \"\" UBYTE NO_COMPU_METHOD 1 0 0 1 /end MEASUREMENT\n/begin MEASUREMENT B \"\" UBIT NO_COMPU_METHOD 1 0 0 1 /end MEASUREMENT\n/end MODULE", 4, "MEASUREMENT B: data type UBIT is unknown")]
        public void ABrokenFileIsReportedWithItsLine(string module, int line, string fault)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".a2l");
            File.WriteAllText(file, "/begin PROJECT P \"\"\n/begin MODULE M \"\" /begin IF_DATA XCP /begin XCP_ON_CAN 0x0100 /end XCP_ON_CAN /end IF_DATA\n" + module + "\n/end PROJECT\n");
            Exception error;
            try
            {
                // Record.Exception catches what Import throws and returns it, or null if nothing
                // is thrown, in which case reading Message below throws; finally removes the file
                // either way.
                error = Record.Exception(() => Import(file));
            }
            finally
            {
                File.Delete(file);
            }

            // The message is the line number followed by the fault text.
            Assert.Equal(string.Format("Line {0}: {1}", line, fault), error.Message);
        }
    }
}

namespace CALVETIX.Tests.ImportASAP2
{
    using System.Windows.Forms;
    using CALVETIX.Tests.VisualControls;
    using CALVETIX.Visual.Controls;
    using DevExpress.XtraVerticalGrid.Rows;

    /// <summary>
    /// Sharing the WinForms collection keeps these tests from running in parallel with the others
    /// in it.
    /// </summary>
    [Collection("WinForms")]
    public class ASAP2ImportDialogTests
    {
        /// <summary>
        /// Lists a row and then all its descendants, depth first.
        /// </summary>
        private static IEnumerable<BaseRow> Flatten(BaseRow row) => new[] { row }.Concat(row.ChildRows.Cast<BaseRow>().SelectMany(Flatten));

        [Fact]
        public void TheImportDialogOffersTheTransportLayersAndShowsTheDaqListsWithTheirFillLevel()
        {
            // Connector opens the test workspace and offers XCP on CAN and on UDP.
            IBusConnectorImporter connector = ASAP2ImporterTests.Connector(ProtocolTypes.XCPonCAN | ProtocolTypes.XCPonUDP);
            CALVETIX.Shared.Base.UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            string[] layers = null, daqLists = null, fillLevels = null;
            DialogResult result;
            string error;
            using (var owner = new Form())
            using (Ui.Answer<CALVETIX.Import.Dialog.ElementSelectionDlg>(selection =>
            {
                var list = Ui.All<IPEListBox>(selection).First();
                layers = list.Items.Cast<string>().ToArray();
                // Choosing the second layer is why the ECU ends with CAN IDs 0x600 and 0x601
                // instead of the first layer's 0x7E0 and 0x7E1.
                list.SelectedItem = "Diagnostic CAN";
                Ui.All<IPEButton>(selection).First(b => b.Name == "ipeButtonOk").PerformClick();
            }))
            using (Ui.Answer<CALVETIX.Import.Dialog.ImportDialog>(dialog =>
            {
                var signals = (IList<CALVETIX.Import.Handler.IImportDialogSignal>)Ui.All<IPEGrid>(dialog).First().DataSource;
                // Only EngineSpeed is selected, so it is the one signal the DAQ lists hold
                // afterwards.
                signals.First(signal => signal.Name == "EngineSpeed").Selected = true;
                // The user shows the DAQ-list column: the signals are configured by DAQ list, with fill levels.
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)Ui.All<IPEGrid>(dialog).First().MainView;
                view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().First(c => c.FieldName == "DaqList").Visible = true;
                var grid = Ui.All<IPEVGrid>(dialog).First();
                // The DAQ lists appear as category rows under the fifth top row, and each caption
                // is paired with its event-number row.
                var rows = grid.Rows[4].ChildRows.OfType<CategoryRow>().ToList();
                daqLists = rows.Select(r => r.Properties.Caption + " event " + r.ChildRows["IMPORT_PROPERTY_DAQ_LIST_EVENT_NUMBER"].Properties.Value).ToArray();
                // Every fill-level row under those categories, read as text.
                fillLevels = rows.SelectMany(Flatten).Where(r => r.Name == "IMPORT_PROPERTY_DAQ_LIST_FILL_LEVEL").Select(r => (string)r.Properties.Value).ToArray();
                Ui.All<IPEButton>(dialog).First(b => b.Name == "ipeButtonOK").PerformClick();
            }))
            {
                // Imports Engine.a2l as XCP on CAN through the UI handler into the fake connector,
                // returning the dialog result and an error text.
                result = new CALVETIX.Import.Dialog.ImportHandler().ImportViaDialog(owner, null, TestWorkspace.DataFile("Engine.a2l"), ProtocolTypes.XCPonCAN,
                    null, null, connector, new ImportedSignalList(connector, false), false, out error);
            }

            Assert.Equal("", error);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { "Powertrain CAN", "Diagnostic CAN" }, layers);
            Assert.Equal(new[] { "DAQ 0 (10 ms) event 0", "DAQ 1 (100 ms) event 1" }, daqLists);
            // EngineSpeed's 2 bytes in list 0's two ODTs of 7 data bytes each, the first one holding the 4-byte timestamp.
            Assert.Equal(new[] { string.Format("{0:F2}%", 200.0 / 10), string.Format("{0:F2}%", 0.0) }, fillLevels);
            var xcp = (IXcpProtocol)connector.EcuList.Cast<IEcu>().Single().Protocols.Cast<IProtocol>().Single();
            Assert.Equal(new[] { 0x600u, 0x601u }, new[] { ((IXcpProtocolCan)xcp.TransportLayer).CanIDMaster, ((IXcpProtocolCan)xcp.TransportLayer).CanIDSlave });
            Assert.Equal(new[] { "EngineSpeed" }, xcp.DaqListList.Cast<IXcpDaqList>().SelectMany(l => l.GetSignalList()).Select(s => s.Name));
        }
    }
}
