/*
 * Reads Vehicle.dbc and small generated .dbc files through the importer and checks the ECUs,
 * messages and signals it builds. It also converts raw CAN traffic into physical channels and
 * writes a CAN connector of the acquisition model to a .dbc file that is then read back. Messages
 * and Signal look through the first protocol of an ECU as the free-running kind, so they fit
 * imports made with ProtocolTypes.FreeRunning. Frame builds the 16-byte traffic records the
 * converter reads, and AddSignal fills a model signal for the export test. CanDbImportDialogTests
 * drives the same data file through the import dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.CanDbImporter;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Interfaces;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Model;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.AcquisitionModelNodes;
using CALVETIX.Tests.Shared;
using CALVETIX.Tests.VisualControls;
using CALVETIX.Visual.Controls;
using Xunit;

namespace CALVETIX.Tests.CanDb
{
    /// <summary>
    /// CAN database files (.dbc): read by the importer (044) as the import engine (033), the import
    /// dialog (032) and the traffic conversion (011, 007) drive it, and written by the CAN database
    /// writer (045) from a CAN connector of the acquisition model (004).
    /// </summary>
    public class CanDbTests
    {
        /// <summary>
        /// Casts the ECU's first protocol to the free-running kind, so an ECU whose first protocol
        /// is of another type throws InvalidCastException.
        /// </summary>
        internal static IEnumerable<ICanMessage> Messages(IEcu ecu)
        {
            return ((IFreeRunningProtocol)ecu.Protocols[0]).CanMessageList.Cast<ICanMessage>();
        }

        private static ICanDBSignal Signal(IEnumerable<IEcu> ecus, string name)
        {
            // Searches every message of every ECU; Single throws if the name is absent or used by
            // more than one signal.
            return ecus.SelectMany(Messages).SelectMany(m => m.GetSignalList().Cast<ICanDBSignal>()).Single(s => s.Name == name);
        }

        [Fact]
        public void ImportWithoutUiCreatesTheFilesEcuWithTheMessagesOfEachSenderAndTheirSignals()
        {
            TestWorkspace.Open();
            CanDbConnector connector = new CanDbConnector();

            // Imports the file's protocols into the connector with no dialogs; the single ECU is
            // named after the file's base name.
            new ImportHandlerNoUi().ImportCompleteProtocolsFromFile(TestWorkspace.DataFile("Vehicle.dbc"), ProtocolTypes.FreeRunning, connector, connector.Factory, false);

            List<IEcu> ecus = connector.EcuList.Cast<IEcu>().ToList();
            Assert.Equal("Vehicle", ecus.Single().Name);
            // Messages keep file order, and each records its sending node.
            Assert.Equal(new[] { "EngineData/Engine", "EngineTorque/Engine", "BrakeStatus/Brake" }, Messages(ecus[0]).Select(m => m.Name + "/" + m.Sender));
            // The extended id keeps its top bit, 0x98FF0001.
            Assert.Equal(0x98FF0001u, Messages(ecus[0]).ElementAt(1).CanID);
            Assert.Equal(250000u, ((IFreeRunningProtocol)ecus[0].Protocols[0]).Baudrate);
            ICanDBSignal torque = Signal(ecus, "Torque");
            // Torque is big-endian with factor 0.1 and offset -500, so raw 6000 reads as 100 in
            // the traffic test below.
            Assert.Equal(ByteOrder.MOTOROLA, torque.ByteOrder);
            Assert.Equal(0.1, ((IFactorOffsetScaling)torque.OptScaling).Factor);
            Assert.Equal(-500, ((IFactorOffsetScaling)torque.OptScaling).Offset);
            Assert.Equal(DataType.FLOAT32, Signal(ecus, "Efficiency").DataType);
            Assert.Equal("Drive", ((IVTabScaling)Signal(ecus, "Gear").OptScaling).GetEntry(3).DisplayText);
            ICanDBSignal wheelSpeed = Signal(ecus, "WheelSpeed");
            Assert.Equal(MultiplexerType.MultiplexedSignal, wheelSpeed.MultiplexerType);
            Assert.Equal(new uint[] { 1 }, wheelSpeed.MultiplexerValues);
            // WheelSpeed's single filter holds index 0, mask 0x0F and value 1; in the traffic
            // test, a 0x200 frame starting with 0x01 yields WheelSpeed and one starting with 0x00
            // yields Pressure.
            IDataFilter filter = wheelSpeed.DataFilters.Cast<IDataFilter>().Single();
            Assert.Equal(new byte[] { 0, 0x0F, 1 }, new[] { filter.FilterIndex, filter.FilterMask, filter.FilterValue });
            Assert.Equal("Engine speed", Signal(ecus, "Rpm").Comment);
        }

        [Fact]
        public void TrafficIsConvertedToTheSignalsOfTheCanDatabaseWithTheirPhysicalValuesAndTexts()
        {
            TestWorkspace.Open();
            CALVETIX.IPEmotion.DataPool.DataPool pool = new CALVETIX.IPEmotion.DataPool.DataPool();
            // Holds four traffic records, one per frame below.
            BlockSignal traffic = pool.CreateGroup("Traffic").AddBlockSignal("CAN 1", 4, 0.0, 0.001, DataType.CAN_TRAFFIC);
            // A0 0F is Rpm's raw 0x0FA0 = 4000, which times 0.25 gives 1000; F6 is Temp, signed 8
            // bits at bit 16, so -10 with offset -40 gives -50; 03 is the Gear value that reads as
            // Drive.
            traffic[0] = Frame(0x100, 0xA0, 0x0F, 0xF6, 0x03);
            // 17 70 is Torque big-endian, 6000, which times 0.1 minus 500 gives 100; payload bytes
            // 2 to 5, 00 00 00 3F read little-endian, are the float32 0.5 for Efficiency.
            traffic[1] = Frame(0x98FF0001, 0x17, 0x70, 0, 0, 0, 0x3F);
            // Both 0x200 frames share an id and their first byte picks the multiplexed signal: 01
            // makes D2 04 WheelSpeed (raw 1234, 123.4), and 00 makes 88 13 Pressure (raw 5000,
            // 50).
            traffic[2] = Frame(0x200, 0x01, 0xD2, 0x04);
            traffic[3] = Frame(0x200, 0x00, 0x88, 0x13);
            DataGroup signals = pool.CreateGroup("Signals");
            TrafficDescriptionFileMapping mapping = new TrafficDescriptionFileMapping { DescriptionFile = TestWorkspace.DataFile("Vehicle.dbc"), TrafficType = TrafficType.Can, InterfaceIndex = -1 };

            // Convert returns true and fills the Signals group with one channel per decoded
            // signal.
            Assert.True(new TrafficToSignalConverter(traffic, signals, new List<TrafficDescriptionFileMapping> { mapping }).Convert());

            Func<string, CALVETIX.IPEmotion.DataPool.Signal> channel = name => (CALVETIX.IPEmotion.DataPool.Signal)signals.GetChannel(name);
            // Rounding to six places absorbs the floating-point error of the scaling, such as 1234
            // times 0.1.
            Assert.Equal(new[] { 1000.0, -50, 100, 0.5, 123.4, 50 }, new[] { "Rpm", "Temp", "Torque", "Efficiency", "WheelSpeed", "Pressure" }.Select(n => Math.Round(channel(n)[0], 6)));
            // Each multiplexed signal appears in only one of the two 0x200 frames, so each has one
            // sample.
            Assert.Equal(new[] { 1, 1 }, new[] { channel("WheelSpeed").Count, channel("Pressure").Count });
            // Gear keeps its raw value, and the text comes from the channel's transformation.
            Assert.Equal("Drive", channel("Gear").Y.Transformation.GetDisplayValue(channel("Gear")[0]));
        }

        /// <summary>A received CAN frame record: type 1, payload length, payload from byte 2, id at byte 12.</summary>
        private static byte[] Frame(uint id, params byte[] payload)
        {
            byte[] record = new byte[16];
            record[0] = 1;
            // The length byte is always 8 whatever the payload count; payload bytes not given stay
            // zero.
            record[1] = 8;
            payload.CopyTo(record, 2);
            // BitConverter writes in the machine's byte order, so on a little-endian machine 0x100
            // lands as 00 01 00 00 in bytes 12 to 15.
            BitConverter.GetBytes(id).CopyTo(record, 12);
            return record;
        }

        [Fact]
        public void AJ1939FileImportedAsJ1939GivesMessagesWithTheirParameterGroupAndSignalsWithTheirSpn()
        {
            string file = Path.Combine(TestWorkspace.Open(), "Truck.dbc");
            // The ProtocolType attribute "J1939" makes the importer offer J1939 beside
            // free-running, and the SPN attribute assigns 190 to EngineSpeed of that message.
            File.WriteAllText(file, "BU_: Engine\nBO_ 2364539904 EEC1: 8 Engine\n SG_ EngineSpeed : 24|16@1+ (0.125,0) [0|8031.875] \"rpm\" Vector__XXX\n"
                + "BA_DEF_ \"ProtocolType\" STRING ;\nBA_DEF_ SG_ \"SPN\" INT 0 524287;\nBA_ \"ProtocolType\" \"J1939\";\nBA_ \"SPN\" SG_ 2364539904 EngineSpeed 190;\n");
            CanDbImporter importer = new CanDbImporter();
            importer.Init(file, null, new ImportedSignalList(new CanDbConnector(), false));
            // The file is prescanned before Import, as in every direct importer use here.
            importer.PrescanFile();

            importer.Import(ProtocolTypes.J1939);

            Assert.Equal(ProtocolTypes.FreeRunning | ProtocolTypes.J1939, importer.AvailableProtocols);
            IJ1939Protocol protocol = (IJ1939Protocol)importer.ImportedEcuList.Single().Protocols.Cast<object>().Single();
            IJ1939Message message = protocol.J1939MessageList.Cast<IJ1939Message>().Single();
            // The parameter group number is taken from the message id in the file.
            Assert.Equal(0xF004, message.ParameterGroupNumber);
            Assert.Equal(190, message.GetSignalList().Cast<IJ1939Signal>().Single().SPN);
        }

        [Fact]
        public void ASyntaxErrorIsReportedWithTheFileAndItsLine()
        {
            string file = Path.Combine(TestWorkspace.Open(), "Broken.dbc");
            // The file's sixth line, the SG_ line, lacks the closing bracket of its range
            // [0|16383.75, so parsing fails there.
            File.WriteAllText(file, "VERSION \"\"\n\nBU_: Engine\n\nBO_ 256 EngineData: 8 Engine\n SG_ Rpm : 0|16@1+ (0.25,0) [0|16383.75 \"rpm\" Dash\n");
            CanDbConnector connector = new CanDbConnector();
            ImportHandlerNoUi handler = new ImportHandlerNoUi();
            List<string> errors = new List<string>();
            // Only error-type messages are collected; other message types are ignored.
            handler.ErrorMessageHandler += (sender, e) => { if (e.Message.Type == MessageType.Error) errors.Add(e.Message.Text); };

            Assert.Throws<ApplicationException>(() => handler.ImportCompleteProtocolsFromFile(file, ProtocolTypes.FreeRunning, connector, connector.Factory, true));

            // The reported error text starts with the file path followed by the failing line
            // number in parentheses.
            Assert.Contains(errors, text => text.StartsWith(file + "(6):"));
        }
    
        [Fact]
        public void ACanConnectorExportedAsDbcIsReadBackWithItsMessagesAndSignalsAndItsXmlExportRefusesNamingTheFile()
        {
            IDServer ids = new IDServer();
            // The built tree supplies the Speed signal; its parent becomes the Engine message,
            // whose own parent is used below as the MalConnectorCan.
            SignalCanDb speed = ConfigurationTreeTests.BuildHardwareTree(new AcquisitionConfiguration(), ids);
            MessageCanDb engine = (MessageCanDb)speed.Parent;
            engine.Dlc = 8;
            engine.Active = true;
            speed.Active = true;
            speed.CanID = 0x100;
            speed.BitCount = 16;
            speed.ByteOrder = ByteOrder.INTEL;
            SignalCanDb torque = AddSignal(engine, ids, "Torque", DataType.U_INT16, ByteOrder.MOTOROLA, 32, 16);
            SignalCanDb mode = AddSignal(engine, ids, "Mode", DataType.U_INT8, ByteOrder.INTEL, 48, 4);
            // Mode becomes the multiplexer at bit 48 and Gear is multiplexed on value 2, so the
            // exported file must carry both roles.
            mode.MultiplexerType = MultiplexerType.Multiplexer;
            SignalCanDb gear = AddSignal(engine, ids, "Gear", DataType.U_INT8, ByteOrder.INTEL, 56, 8);
            gear.MultiplexerType = MultiplexerType.MultiplexedSignal;
            gear.AddMultiplexerValue(2);
            // A one-entry verbal table maps raw 3 to 4 to "Park"; the read-back returns it as
            // entry 0 with SensorMin 3.
            gear.TransformationMode = TransformationMode.VerbalTable;
            gear.VerbalTable = new VerbalTable();
            IVTabRangeEntry park = gear.VerbalTable.CreateNewEntry();
            park.SensorMin = 3;
            park.SensorMax = 4;
            park.DisplayText = "Park";
            string file = Path.Combine(TestWorkspace.Open(), "Export.dbc");

            // Null marks a successful export; a failure comes back as text, as the XML call below
            // shows.
            Assert.Null(((MalConnectorCan)engine.Parent).ExportToCanDb(file));

            CanDbConnector connector = new CanDbConnector();
            CanDbImporter importer = new CanDbImporter();
            // Unlike in the J1939 test, Init gets the connector and its factory here.
            importer.Init(file, connector, connector.Factory);
            importer.PrescanFile();
            importer.Import(ProtocolTypes.FreeRunning);
            IEcu ecu = importer.ImportedEcuList.Single();
            // The ECU takes the connector's name, CAN1, and Engine is its only message.
            Assert.Equal("CAN1", ecu.Name);
            Assert.Equal(new[] { "Engine" }, Messages(ecu).Select(m => m.Name));
            ICanDBSignal readSpeed = Signal(new[] { ecu }, "Speed");
            // Compares to nine decimal places because the factor passes through the text of the
            // .dbc file.
            Assert.Equal(0.01, ((IFactorOffsetScaling)readSpeed.OptScaling).Factor, 9);
            Assert.Equal(-100, ((IFactorOffsetScaling)readSpeed.OptScaling).Offset, 9);
            ICanDBSignal readTorque = Signal(new[] { ecu }, "Torque");
            // The Motorola start bit 32 and length 16 survive the round trip unchanged.
            Assert.Equal(new object[] { ByteOrder.MOTOROLA, 32, 16 }, new object[] { readTorque.ByteOrder, readTorque.StartBit, readTorque.BitCount });
            ICanDBSignal readGear = Signal(new[] { ecu }, "Gear");
            Assert.Equal(new uint[] { 2 }, readGear.MultiplexerValues);
            Assert.Equal("Park", ((IVTabScaling)readGear.OptScaling).GetEntry(0).DisplayText);
            Assert.Equal(3, ((IVTabScaling)readGear.OptScaling).GetEntry(0).SensorMin);
            string xmlFile = Path.ChangeExtension(file, ".xml");
            // An .xml target is refused with a message naming the extension, and no file is
            // created.
            Assert.Equal("Error export format not supported: .xml", ((MalConnectorCan)engine.Parent).ExportToXMLCanDb(xmlFile));
            Assert.False(File.Exists(xmlFile));
        }

        /// <summary>
        /// Attaches the signal to the message before setting its fields, with the same CAN id 0x100
        /// as Speed; the sensor range covers the full unsigned 8- or 16-bit range, and the physical
        /// range copies it, e.g. 0 to 65535 for U_INT16.
        /// </summary>
        private static SignalCanDb AddSignal(MessageCanDb message, IDServer ids, string name, DataType type, ByteOrder byteOrder, int startBit, int bitCount)
        {
            SignalCanDb signal = new SignalCanDb(ids) { Name = name };
            message.AddChild(signal);
            signal.Active = true;
            signal.CanID = 0x100;
            signal.DataType = type;
            signal.SensorMin = 0;
            // Every type other than U_INT8 gets 65535, including the 4-bit Mode's U_INT8 case
            // getting 255.
            signal.SensorMax = type == DataType.U_INT8 ? 255 : 65535;
            signal.SetPhysicalRange(0, signal.SensorMax);
            signal.ByteOrder = byteOrder;
            signal.StartBit = startBit;
            signal.BitCount = bitCount;
            return signal;
        }
    }

    /// <summary>
    /// Shares the WinForms collection with CanDbCallerTests, so xUnit never runs its dialog test
    /// alongside theirs.
    /// </summary>
    [Collection("WinForms")]
    public class CanDbImportDialogTests
    {
        [Fact]
        public void ImportDialogListsTheSignalsOfTheDbcFileAndCreatesTheChosenOnes()
        {
            TestWorkspace.Open();
            CALVETIX.Shared.Base.UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            CanDbConnector connector = new CanDbConnector();
            string[] listed = null;
            // The answer is registered before ImportViaDialog opens the dialog; it records every
            // signal the grid lists, then chooses Torque and WheelSpeed.
            Timer answer = Ui.Answer<CALVETIX.Import.Dialog.ImportDialog>(dialog =>
            {
                listed = ((IList<IImportDialogSignal>)Ui.All<IPEGrid>(dialog).First().DataSource).Select(signal => signal.Name).ToArray();
                CanDbCallerTests.ChooseSignals(dialog, "Torque", "WheelSpeed");
            });
            DialogResult result;
            string errorText;
            using (Form owner = new Form())
            {
                try
                {
                    result = new CALVETIX.Import.Dialog.ImportHandler().ImportViaDialog(owner, null, TestWorkspace.DataFile("Vehicle.dbc"), ProtocolTypes.FreeRunning, null, null,
                        connector, connector.Factory, false, out errorText);
                }
                finally
                {
                    // Disposing the timer in finally keeps the answer from firing on a later
                    // dialog even if the import throws.
                    answer.Dispose();
                }
            }

            Assert.Equal(DialogResult.OK, result);
            // The names are sorted before comparing, so only the set of listed names is checked,
            // not the grid's order.
            Assert.Equal(new[] { "Efficiency", "Gear", "Mode", "Pressure", "Rpm", "Temp", "Torque", "WheelSpeed" }, listed.OrderBy(n => n));
            IEcu ecu = connector.EcuList.Cast<IEcu>().Single();
            Assert.Equal("Vehicle", ecu.Name);
            // Only the chosen signals are created, each under its own message from the file.
            Assert.Equal(new[] { "EngineTorque.Torque", "BrakeStatus.WheelSpeed" },
                CanDbTests.Messages(ecu).SelectMany(m => m.GetSignalList().Cast<CALVETIX.Acquisition.Model.ISignal>().Select(signal => m.Name + "." + signal.Name)));
        }
    }
}
