/*
 * Tests the import handler without its dialog. A test importer fills an ImportedSignalList with a
 * Body ECU, and signals are marked selected by name. A Handler subclass sets the BusConnector,
 * Factory, Importer and signalList fields and calls TransferSelectedSignalsToModel, which writes
 * to the connector's ECU list. The synchronization tests instead construct a SynchronizingEcu from
 * a reimported and a configured ECU and walk its object tree with Flatten. The remaining tests
 * call static helpers for data types and CSV filters, protocol name formatting, and the parent
 * links of the imported model classes; each test builds its own connector and ECU list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.AcquisitionModel;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.ImportHandler
{
    public class ImportHandlerTests
    {
        /// <summary>A CAN description file importer: ECU "Body" with the given "Message.Signal"s.</summary>
        private sealed class TestImporter : IImporterInterface
        {
            private IAcquisitionFactory factory;
            /// <summary>
            /// Each entry is Message.Signal, split at the dot during Import.
            /// </summary>
            public string[] Signals = { "Engine.Rpm", "Engine.Temp" };
            /// <summary>
            /// Copied to every signal the importer creates.
            /// </summary>
            public bool Cyclic = true;
            /// <summary>
            /// Protocol bits for which ProtocolSignalCount reports -2.
            /// </summary>
            public ProtocolTypes FakeProtocols;

            public void Init(string fileName, IBusConnectorImporter connector, IAcquisitionFactory inFactory) { SourceFileName = fileName; factory = inFactory; }
            public void PrescanFile() { }
            public void Import(ProtocolTypes selectedProto)
            {
                IEcu ecu = factory.CreateEcu(selectedProto);
                ecu.Name = "Body";
                ecu.A2LFile = SourceFileName;
                IFreeRunningProtocol can = factory.CreateFreeRunningProtocol(ecu);
                can.AddCanMsgList(factory.CreateCanMessageList());
                ecu.AddProtocol(can);
                // names[0] is the message and names[1] the signal, so an entry without a dot
                // throws at names[1].
                foreach (string[] names in Signals.Select(s => s.Split('.')))
                {
                    // Reuses a message created for an earlier entry, so Engine.Rpm and Engine.Temp
                    // share one Engine message.
                    ICanMessage message = can.CanMessageList.Cast<ICanMessage>().FirstOrDefault(m => m.Name == names[0]);
                    if (message == null)
                    {
                        message = factory.CreateCanMessage();
                        message.Name = names[0];
                        message.Length = 8;
                        can.CanMessageList.AddCanMsg(message);
                    }
                    ICanDBSignal signal = factory.CreateCanDBSignal();
                    signal.SignalKey = names[1];
                    signal.Name = names[1];
                    signal.BitCount = 16;
                    signal.Cyclic = Cyclic;
                    message.AddSignal(signal);
                }
            }
            public Dictionary<string, IVTabImporter> VerbalTables { get; } = new Dictionary<string, IVTabImporter>();
            public bool SetOnlyVTabIdentifier { get; }
            public ProtocolTypes AvailableProtocols => ProtocolTypes.FreeRunning;
            /// <summary>
            /// Any bit shared with FakeProtocols gives -2, otherwise 2. With FakeProtocols =
            /// XCPonCAN, XCPonCAN gives -2 and FreeRunning gives 2; with the default None every
            /// protocol gives 2.
            /// </summary>
            public int ProtocolSignalCount(ProtocolTypes proto) => (proto & FakeProtocols) != 0 ? -2 : 2;
            public IList<IEcu> ImportedEcuList { get; } = new List<IEcu>();
            public string ProjectVersion { get; }
            public string ProjectNumber { get; }
            public string ProjectComment { get; }
            public List<uint> CanIdsToCheck(ProtocolTypes proto) => new List<uint>();
            public event EventHandler<MessageEventArgs> ErrorMessageHandler { add { } remove { } }
            public bool UseNotAssignedDaqList { get; set; }
            public string SourceFileName { get; private set; }
            public event EventHandler<EventArgs> ProgressHandler { add { } remove { } }
        }

        /// <summary>The handler as the import dialog uses it: importer in, chosen signals out to the connector.</summary>
        private sealed class Handler : ImportHandlerNoUi
        {
            /// <summary>
            /// Runs the importer as a file import does: Init, PrescanFile, Import for FreeRunning,
            /// then selection by name, then Transfer. It returns the importer's ECU from the
            /// imported list, not the one created on the connector, and the synchronization tests
            /// use it as the reimported side.
            /// </summary>
            public IEcu Import(IImporterInterface importer, IBusConnectorImporter connector, params string[] selected)
            {
                var imported = new ImportedSignalList(connector, false);
                importer.Init("Body.dbc", connector, imported);
                importer.PrescanFile();
                importer.Import(ProtocolTypes.FreeRunning);
                foreach (IImportDialogSignal signal in imported.AllSignals)
                    signal.Selected = selected.Contains(signal.Name);
                Transfer(imported, importer, connector);
                return imported.EcuList[0];
            }

            /// <summary>
            /// Sets the fields the base transfer reads, then transfers the selected signals.
            /// Factory is a fresh ImportedSignalList on the same connector, and the tests vary only
            /// the sync flag.
            /// </summary>
            public void Transfer(ImportedSignalList imported, IImporterInterface importer, IBusConnectorImporter connector, bool sync = false)
            {
                signalList = imported;
                BusConnector = connector;
                Factory = new ImportedSignalList(connector, false);
                Importer = importer;
                TransferSelectedSignalsToModel(false, sync, false, false);
            }

            /// <summary>
            /// Sets only the connector and returns the handler, so a synchronization can be built
            /// on it within one expression.
            /// </summary>
            public Handler On(IBusConnectorImporter connector)
            {
                BusConnector = connector;
                return this;
            }
        }

        /// <summary>
        /// Reports every property as editable, whatever its name.
        /// </summary>
        private sealed class EditableDaqList : ImportedXcpDaqList, ISynchronizableImporterObject
        {
            public bool IsPropertyEditable(string propertyName) => true;
        }

        /// <summary>An ECU "Body" with XCP on UDP holding the given DAQ list, after XCP on TCP if asked.</summary>
        private static IEcu XcpEcu(IAcquisitionFactory factory, IXcpDaqList daqList, bool tcpFirst = false)
        {
            // With tcpFirst the UDP protocol goes to index 1, behind a TCP one. The given DAQ list
            // is renamed DAQ1 and set to time-sync.
            IEcu ecu = factory.CreateEcu(ProtocolTypes.XCPonUDP);
            ecu.Name = "Body";
            if (tcpFirst)
                ecu.AddProtocol(factory.CreateXcpProtocol(ecu, factory.CreateXcpProtocolTcp(ecu)));
            IXcpProtocol udp = factory.CreateXcpProtocol(ecu, factory.CreateXcpProtocolUdp(ecu));
            ecu.AddProtocol(udp);
            daqList.Name = "DAQ1";
            daqList.DaqType = DaqType.TimeSync;
            udp.AddDaqList(daqList);
            return ecu;
        }

        private sealed class EditableDltMessage : ImportedDltMessage, ISynchronizableImporterObject
        {
            public bool IsPropertyEditable(string propertyName) => true;
        }

        /// <summary>
        /// Builds a Body ECU whose DLT over UDP protocol is created with new rather than through
        /// the factory, holding the given message renamed Log.
        /// </summary>
        private static IEcu DltEcu(IAcquisitionFactory factory, IDltMessage message)
        {
            IEcu ecu = factory.CreateEcu(ProtocolTypes.DltUdp);
            ecu.Name = "Body";
            var dlt = new ImportedProtocolDltUdp();
            ecu.AddProtocol(dlt);
            message.Name = "Log";
            dlt.AddMessage(message);
            return ecu;
        }

        /// <summary>
        /// A connector that answers only the supported sample rates, with an empty list.
        /// </summary>
        private static IBusConnectorImporter XcpConnector() =>
            Fake.Of<IBusConnectorImporter>("GetSupportedSampleRates", new List<CALVETIX.Shared.Base.DoubleValueRange>());

        private sealed class EcuList : ImportedParamObjectList, IEcuList
        {
            public void AddEcu(IEcu ecuToAdd) => Add(ecuToAdd);
            public void RemoveEcu(IEcu ecuToRemove) => Remove(ecuToRemove);
            public ISignalArray GetSignalList() => null;
            public ISignalArray GetActiveSignalList() => null;
        }

        /// <summary>
        /// Opens the workspace and wraps the connector from Fake.Of in a DummyBusConnectorImporter
        /// with a new EcuList, so each call gives a connector with its own ECUs.
        /// </summary>
        private static DummyBusConnectorImporter Connector()
        {
            TestWorkspace.Open();
            var connector = new DummyBusConnectorImporter(Fake.Of<IBusConnectorImporter>("SupportedProtocols", ProtocolTypes.FreeRunning));
            connector.AddEcuList(new EcuList());
            return connector;
        }

        /// <summary>
        /// Reads the signals of every message in the ECU's first protocol. An ECU whose first
        /// protocol is not free-running fails the cast.
        /// </summary>
        private static IEnumerable<ISignal> Signals(IEcu ecu) =>
            ((IFreeRunningProtocol)ecu.Protocols[0]).CanMessageList.Cast<ICanMessage>().SelectMany(m => m.GetSignalList());

        [Fact]
        public void ImportTransfersTheSelectedSignalsOfTheImporterToANewEcuOnTheConnector()
        {
            var connector = Connector();
            new Handler().Import(new TestImporter(), connector, "Rpm");

            // Single fails unless exactly one ECU was created.
            IEcu ecu = connector.EcuList.Cast<IEcu>().Single();
            Assert.Equal("Body", ecu.Name);
            // The created protocol is expected to carry the ECU's name.
            Assert.Equal("Body", ((IProtocol)ecu.Protocols[0]).Name);
            Assert.Equal(new[] { "Rpm" }, Signals(ecu).Select(s => s.Name));
        }

        /// <summary>
        /// With supported false the signal is expected to be cyclic even though the importer made
        /// it non-cyclic; with supported true it stays non-cyclic.
        /// </summary>
        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void AnEventSignalIsCreatedNonCyclicOnlyWhereTheConnectorSupportsEventSignals(bool supported, bool cyclic)
        {
            TestWorkspace.Open();
            var connector = Fake.Of<IBusConnectorImporter>("SupportedProtocols", ProtocolTypes.FreeRunning, "EcuList", new EcuList(), "SupportsEventTriggeredSignals", supported);
            new Handler().Import(new TestImporter { Cyclic = false }, connector, "Rpm");

            Assert.Equal(cyclic, ((IImportedSignal)Signals(connector.EcuList.Cast<IEcu>().Single()).Single()).Cyclic);
        }

        [Fact]
        public void ImportOfTheSameFileAgainAddsToTheEcuAndNothingSelectedCreatesNoEcu()
        {
            var connector = Connector();
            new Handler().Import(new TestImporter(), connector, "Rpm");
            // The second import of the same file adds Temp to the ECU that the first import
            // created, instead of adding a second ECU.
            new Handler().Import(new TestImporter(), connector, "Temp");
            var empty = Connector();
            // A separate connector receives an import with nothing selected.
            new Handler().Import(new TestImporter(), empty);

            Assert.Equal(new[] { "Rpm", "Temp" }, Signals(connector.EcuList.Cast<IEcu>().Single()).Select(s => s.Name));
            Assert.Empty(empty.EcuList.Cast<IEcu>());
        }

        [Fact]
        public void SynchronizingAReimportListsAndDeactivatesTheSignalsOfAMessageThatIsGone()
        {
            var connector = Connector();
            // The configured ECU holds Engine.Rpm and Brake.Pressure. The reimport runs on a
            // separate connector and has no Brake message.
            new Handler().Import(new TestImporter { Signals = new[] { "Engine.Rpm", "Brake.Pressure" } }, connector, "Rpm", "Pressure");
            IEcu configured = connector.EcuList.Cast<IEcu>().Single();
            var handler = new Handler();
            IEcu reimported = handler.Import(new TestImporter { Signals = new[] { "Engine.Rpm" } }, Connector(), "Rpm");

            // Only the constructor runs, and with DisableMissingSignals it already changes the
            // configured ECU.
            var sync = new SynchronizingEcu(handler, reimported, configured, MissingSignalHandling.DisableMissingSignals, false, false);

            // Single also requires that no other missing-signal node appears, so Rpm, which is
            // present on both sides, is not reported.
            SynchronizingObject missing = Flatten(sync).OfType<SynchronizingMissingSignal>().Single();
            Assert.Equal("Brake", missing.ParentObject.Name);
            Assert.Equal("Pressure", missing.Name);
            Assert.False(Signals(configured).Single(s => s.Name == "Pressure").Active);
        }

        [Fact]
        public void SynchronizingASignalWhoseOptionalScalingIsUnsetDoesNotAbort()
        {
            var connector = Connector();
            new Handler().Import(new TestImporter(), connector, "Rpm");
            IEcu configured = connector.EcuList.Cast<IEcu>().Single();
            var handler = new Handler();
            // The optional scaling is cleared below on the reimported side only; the constructor
            // call further down must get through that case.
            IEcu reimported = handler.Import(new TestImporter(), Connector(), "Rpm");
            ((IImportedSignal)Signals(reimported).Single(s => s.Name == "Rpm")).OptScaling = null;

            var sync = new SynchronizingEcu(handler, reimported, configured, MissingSignalHandling.DisableMissingSignals, true, false);

            // Finding Rpm in the tree shows that the construction completed.
            Assert.Contains(Flatten(sync), o => o.Name == "Rpm");
        }

        /// <summary>
        /// Pre-order walk: the node itself, then each child's subtree in order.
        /// </summary>
        private static IEnumerable<SynchronizingObject> Flatten(SynchronizingObject o) => new[] { o }.Concat(o.Childs.SelectMany(Flatten));

        [Fact]
        public void AnXcpProtocolIsSynchronizedWithItsOldCounterpartBehindAnXcpProtocolOfAnotherTransport()
        {
            TestWorkspace.Open();
            var connector = XcpConnector();
            var factory = new ImportedSignalList(connector, false);
            // The configured ECU has XCP on TCP at index 0 and UDP at index 1, while the reimport
            // has UDP at index 0.
            IEcu configured = XcpEcu(factory, new EditableDaqList(), tcpFirst: true);
            IEcu reimported = XcpEcu(factory, new EditableDaqList());

            var sync = new SynchronizingEcu(new Handler().On(connector), reimported, configured, MissingSignalHandling.DisableMissingSignals, false, false);

            // A single child, so the protocols are matched by transport and not by position, and
            // the TCP protocol gets no node.
            Assert.Equal(new[] { "XCP on UDP" }, sync.Childs.Select(c => c.Name));
        }

        /// <summary>An imported ECU "Body" of Body.a2l whose XCP protocol on the given layer holds the DAQ list with the selected signal "Rpm".</summary>
        private static ImportedSignalList XcpImport(IBusConnectorImporter connector, ProtocolTypes type, Func<ImportedSignalList, IEcu, IXcpProtocolTransLayer> createLayer, IXcpDaqList daq)
        {
            var imported = new ImportedSignalList(connector, false);
            IEcu ecu = imported.CreateEcu(type);
            ecu.Name = "Body";
            ecu.A2LFile = "Body.a2l";
            IXcpProtocol xcp = imported.CreateXcpProtocol(ecu, createLayer(imported, ecu));
            ecu.AddProtocol(xcp);
            daq.Name = "DAQ1";
            daq.DaqType = DaqType.TimeSync;
            xcp.AddDaqList(daq);
            IXcpSignal signal = imported.CreateXcpSignal();
            signal.Name = signal.SignalKey = "Rpm";
            daq.AddSignal(signal, false);
            ((IImportDialogSignal)signal).Selected = true;
            // Rpm was marked selected above, so a transfer carries it and, with it, the ECU and
            // the protocol.
            return imported;
        }

        [Fact]
        public void AnXcpOnTcpFxProtocolCreatedByTheImportTakesTheImportedTransportSettings()
        {
            TestWorkspace.Open();
            var connector = Fake.Of<IBusConnectorImporter>("EcuList", new EcuList(), "GetSupportedSampleRates", new List<CALVETIX.Shared.Base.DoubleValueRange>());
            ImportedSignalList imported = XcpImport(connector, ProtocolTypes.XCPonTCPfx, (factory, ecu) =>
            {
                IXcpProtocolIxxatFlexRay fx = factory.CreateXcpProtocolIxxatFlexRay(ecu);
                fx.DestIpAddress = "192.168.1.5";
                return fx;
            }, new EditableDaqList());

            // The importer reports system variables exported (a negative count) for every protocol.
            new Handler().Transfer(imported, Fake.Of<IImporterInterface>("ProtocolSignalCount", -1), connector);

            // The connector's only ECU holds the protocol the transfer created. Its layer is
            // expected to carry the destination address set on the imported layer.
            IXcpProtocol created = (IXcpProtocol)connector.EcuList.Cast<IEcu>().Single().Protocols[0];
            Assert.Equal("192.168.1.5", ((IXcpProtocolIxxatFlexRay)created.TransportLayer).DestIpAddress);
        }

        [Fact]
        public void AReimportThatOffersXcpOnCanOnlyAsAFakeKeepsTheCanIdsOfTheExistingProtocol()
        {
            TestWorkspace.Open();
            var connector = Fake.Of<IBusConnectorImporter>("EcuList", new EcuList(), "GetSupportedSampleRates", new List<CALVETIX.Shared.Base.DoubleValueRange>());
            // First pass: a plain transfer creates the protocol with master CAN ID 0x100. Second
            // pass: master 0, sync true, and an importer that lists XCPonCAN in FakeProtocols. The
            // kept protocol must still read 0x100 rather than 0.
            foreach (uint master in new uint[] { 0x100, 0 })
            {
                ImportedSignalList imported = XcpImport(connector, ProtocolTypes.XCPonCAN, (factory, ecu) =>
                {
                    IXcpProtocolCan can = factory.CreateXcpProtocolCan(ecu);
                    can.CanIDMaster = master;
                    return can;
                }, new ImportedXcpDaqListCan());
                // The second file, synchronized into the first, has XCP on CAN only as a fake (a negative count).
                new Handler().Transfer(imported, new TestImporter { FakeProtocols = master == 0 ? ProtocolTypes.XCPonCAN : ProtocolTypes.None }, connector, master == 0);
            }

            IXcpProtocol kept = (IXcpProtocol)connector.EcuList.Cast<IEcu>().Single().Protocols[0];
            Assert.Equal(0x100u, ((IXcpProtocolCan)kept.TransportLayer).CanIDMaster);
        }

        [Fact]
        public void AReimportOfASplitGmLanArrayReusesItsExistingElements()
        {
            TestWorkspace.Open();
            var connector = Fake.Of<IBusConnectorImporter>("EcuList", new EcuList(), "GetSupportedSampleRates", new List<CALVETIX.Shared.Base.DoubleValueRange>());
            // Two identical passes into one connector.
            for (int pass = 0; pass < 2; pass++)
            {
                var imported = new ImportedSignalList(connector, false);
                IEcu ecu = imported.CreateEcu(ProtocolTypes.GMLan);
                ecu.Name = "Body";
                ecu.A2LFile = "Body.pdx";
                IGmLanProtocol gmLan = imported.CreateGmLanProtocol(ecu);
                ecu.AddProtocol(gmLan);
                ITransmissionClass fast = imported.CreateGmLanTransmissionClass(TransmissionCategory.Fast);
                gmLan.AddTransmissionClass(fast);
                // ArrayIndex 3 with SplitArray is expected to become three elements with indices
                // 0, 1 and 2. If the second pass added new elements, six would appear.
                var speed = new ImportedGmLanSignal(true, "Speed", "Speed", "Speed") { PID = 0x10, ArrayIndex = 3, SplitArray = true };
                fast.AddSignal(speed);
                // The second pass imports the same file again, into the elements the first one created.
                new Handler().Transfer(imported, Fake.Of<IImporterInterface>(), connector);
            }

            IGmLanProtocol kept = (IGmLanProtocol)connector.EcuList.Cast<IEcu>().Single().Protocols[0];
            // Collects the signals of every transmission class, in order.
            Assert.Equal(new[] { 0, 1, 2 }, kept.TransmissionClassList.Cast<ITransmissionClass>().SelectMany(c => c.GetSignalList()).Select(s => ((IArraySignal)s).ArrayIndex));
        }

        [Fact]
        public void AReimportOfASplitUdsArrayReusesItsExistingElements()
        {
            TestWorkspace.Open();
            var connector = Fake.Of<IBusConnectorImporter>("EcuList", new EcuList(), "GetSupportedSampleRates", new List<CALVETIX.Shared.Base.DoubleValueRange>());
            for (int pass = 0; pass < 2; pass++)
            {
                var imported = new ImportedSignalList(connector, false);
                IEcu ecu = imported.CreateEcu(ProtocolTypes.UDS);
                ecu.Name = "Body";
                ecu.A2LFile = "Body.pdx";
                var uds = new ImportedProtocolUdsOnCan { TesterRxCanID = 0x7E8, TesterTxCanID = 0x7E0 };
                ecu.AddProtocol(uds);
                // As in the GMLAN test, ArrayIndex 3 is expected to split into indices 0 to 2, and
                // the second pass must reuse those three elements.
                var speed = new ImportedUdsSignal(true, "Speed", "Speed", "Speed") { Address = 0x1000, BitCount = 16, ArrayIndex = 3, SplitArray = true };
                uds.AddSignal(speed);
                // The second pass imports the same file again, into the elements the first one created.
                new Handler().Transfer(imported, Fake.Of<IImporterInterface>(), connector);
            }

            IUdsProtocolBase kept = (IUdsProtocolBase)connector.EcuList.Cast<IEcu>().Single().Protocols[0];
            Assert.Equal(new[] { 0, 1, 2 }, kept.GetSignalList().Cast<IUdsSignal>().Select(s => s.ArrayIndex));
        }

        [Fact]
        public void ResettingTheSampleCountValuesOfADaqListRestoresTheOldValuesWithTheCurrentCount()
        {
            TestWorkspace.Open();
            var connector = XcpConnector();
            var factory = new ImportedSignalList(connector, false);
            // Both lists have a count of 2, and only the last value differs, 4 against 8.
            var old = new EditableDaqList { DaqPackedModeSampleCount = 2, DaqPackedModeSampleCountValues = new ushort[] { 1, 2, 4 } };
            var imported = new EditableDaqList { DaqPackedModeSampleCount = 2, DaqPackedModeSampleCountValues = new ushort[] { 1, 2, 8 } };
            var sync = new SynchronizingEcu(new Handler().On(connector), XcpEcu(factory, imported), XcpEcu(factory, old), MissingSignalHandling.DisableMissingSignals, false, false);

            // Single requires exactly one property row with that name in the whole tree.
            SynchronizingProperty values = Flatten(sync).SelectMany(o => o.Properties).Single(p => p.Property == "DaqPackedModeSampleCountValues");
            // Resetting takes the configured list's values into the imported one, so 1, 2, 8
            // becomes 1, 2, 4.
            values.Object.ResetProperty(values);

            Assert.Equal(new ushort[] { 1, 2, 4 }, imported.DaqPackedModeSampleCountValues);
        }

        [Fact]
        public void ResettingTheLengthOfADltMessageRestoresTheOldLength()
        {
            TestWorkspace.Open();
            var factory = new ImportedSignalList(Fake.Of<IBusConnectorImporter>(), false);
            // The imported length is 12 and the configured length is 8; the reset is expected to
            // set the imported message back to 8.
            var imported = new EditableDltMessage { Length = 12 };
            var sync = new SynchronizingEcu(new Handler(), DltEcu(factory, imported), DltEcu(factory, new EditableDltMessage { Length = 8 }), MissingSignalHandling.DisableMissingSignals, false, false);

            SynchronizingProperty length = Flatten(sync).SelectMany(o => o.Properties).Single(p => p.Property == "Length");
            length.Object.ResetProperty(length);

            Assert.Equal(8u, imported.Length);
        }

        [Fact]
        public void SynchronizingAUdsOnCanFdProtocolLeavesTheTesterCanIdsOfTheImportAsTheyAre()
        {
            TestWorkspace.Open();
            var factory = new ImportedSignalList(Fake.Of<IBusConnectorImporter>(), false);
            // Both sides carry the same tester IDs. The constructor alone is the action, and
            // afterwards the imported protocol must still hold its IDs.
            var imported = new ImportedProtocolUdsOnCanFd { TesterRxCanID = 0x7E8, TesterTxCanID = 0x7E0 };
            IEcu UdsEcu(IProtocol uds)
            {
                IEcu ecu = factory.CreateEcu(ProtocolTypes.UDSonCANFD);
                ecu.Name = "Body";
                ecu.AddProtocol(uds);
                return ecu;
            }

            new SynchronizingEcu(new Handler(), UdsEcu(imported), UdsEcu(new ImportedProtocolUdsOnCanFd { TesterRxCanID = 0x7E8, TesterTxCanID = 0x7E0 }), MissingSignalHandling.DisableMissingSignals, false, false);

            Assert.Equal(0x7E8u, imported.TesterRxCanID);
            Assert.Equal(0x7E0u, imported.TesterTxCanID);
        }

        [Fact]
        public void MergingSignalsMarksOnlyTheDifferingPropertiesAsMixed()
        {
            // a and b differ only in BitCount, 16 against 12.
            var a = new ImportedCanDbSignal(false, "Rpm", "Rpm", "Rpm") { BitCount = 16, StartBit = 0 };
            var b = new ImportedCanDbSignal(false, "Rpm", "Rpm", "Rpm") { BitCount = 12, StartBit = 0 };
            var tables = new ImportedSignalList(Fake.Of<IBusConnectorImporter>(), false);
            foreach (var signal in new[] { a, b })
            {
                ICompuTabScaling table = tables.CreateCompuTabScaling(signal);
                // Entry 1 of each table takes the signal's bit count, so the two tables differ and
                // CompuTab counts as mixed.
                table[1] = signal.BitCount;
                signal.OptScaling = table;
            }

            var merged = new ImportedMergedCanDbSignal(a);
            // Compares b with the merged a and sets a flag for each property that differs.
            merged.CompareSignalProperties(b);

            Assert.True(merged.BitCountMixed);
            Assert.False(merged.StartBitMixed);
            Assert.False(merged.NameMixed);
            Assert.True(merged.CompuTabMixed);
            // Neither signal sets that range, so it stays unmixed.
            Assert.False(merged.CompuVTabRangeMixed);
        }

        /// <summary>
        /// J1939WithDiagnostic gives the same name as J1939, and None gives Message Protocol.
        /// </summary>
        [Theory]
        [InlineData(ProtocolTypes.None, "Message Protocol")]
        [InlineData(ProtocolTypes.CCP, "CCP")]
        [InlineData(ProtocolTypes.J1939, "J1939")]
        [InlineData(ProtocolTypes.J1939WithDiagnostic, "J1939")]
        [InlineData(ProtocolTypes.XCPonCANFD, "XCP on CAN FD")]
        [InlineData(ProtocolTypes.DltUdp, "DLT over UDP")]
        public void ProtocolNamesFollowTheProtocolBits(ProtocolTypes proto, string name)
        {
            Assert.Equal(name, new EProtocolToString(proto).ToString());
        }

        [Fact]
        public void UnsupportedDataTypesAreConvertedOrRejected()
        {
            var connectorTypes = new List<DataType> { DataType.INT8, DataType.U_INT16 };
            var bit = new ImportedCanDbSignal(false, "Flag", "Flag", "Flag") { DataType = DataType.BIT, BitCount = 1 };
            var wide = new ImportedCanDbSignal(false, "Wide", "Wide", "Wide") { DataType = DataType.U_INT16, BitCount = 24 };
            // The widest connector type is U_INT16, so the limit is 16 bits.
            int maxBits = ImportHandlerNoUi.GetMaxSignalBitCount(connectorTypes);

            Assert.Equal(16, maxBits);
            // The BIT signal is accepted, and its data type is rewritten to INT8, a type the
            // connector lists.
            Assert.True(ImportHandlerNoUi.IsSignalDataTypeSupported(bit, maxBits, connectorTypes, out _));
            Assert.Equal(DataType.INT8, bit.DataType);
            // 24 bits exceeds the 16-bit limit, so the wide signal is refused with the bit-count
            // reason.
            Assert.False(ImportHandlerNoUi.IsSignalDataTypeSupported(wide, maxBits, connectorTypes, out ImportHandlerNoUi.SignalRejectReason reason));
            Assert.Equal(ImportHandlerNoUi.SignalRejectReason.BitCountExceedsPlugInLimit, reason);
        }

        [Fact]
        public void ACsvFilterNamesTheSignalsWithTheirMessageIdsAndReportsUnknownColumns()
        {
            // The first line names the filter and the second lists the columns. The data row holds
            // Rpm with message ID 0x100, which is 256.
            var csv = new System.IO.StreamReader(new System.IO.MemoryStream(System.Text.Encoding.ASCII.GetBytes("IPEmotionCSVFilter\nSignalName;MessageId;Colour\nRpm;0x100;red\n")));
            var unknown = new List<string>();

            // No folder is passed, so the column order can only come from the header lines in the
            // text itself.
            var signal = ImportHandlerNoUi.ReadCsvFile(csv, null, ProtocolTypes.FreeRunning, unknown, true).Single();

            Assert.Equal("Rpm", signal.SignalName);
            Assert.Equal(0x100, signal.MessageId);
            // Colour is reported as unknown, and the row is still read.
            Assert.Equal(new[] { "Colour" }, unknown);
        }

        [Fact]
        public void AnUnknownColumnOfTheFilterFileKeepsTheFollowingColumnsInPlace()
        {
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(dir);
            // The column order comes from this xml file in the folder: Colour, SignalName,
            // MessageId.
            System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "IPEmotionCSVFilter.xml"),
                "<IPEmotionCSVFilter><Column>Colour</Column><Column>SignalName</Column><Column>MessageId</Column></IPEmotionCSVFilter>");
            // The text has no header lines, and its single row follows the xml's column order.
            var csv = new System.IO.StreamReader(new System.IO.MemoryStream(System.Text.Encoding.ASCII.GetBytes("red;Rpm;0x100\n")));
            var unknown = new List<string>();

            // The unknown first column is skipped by position, so SignalName and MessageId are
            // still read from the second and third fields.
            var signal = ImportHandlerNoUi.ReadCsvFile(csv, dir, ProtocolTypes.FreeRunning, unknown, false).Single();
            System.IO.Directory.Delete(dir, true);

            Assert.Equal("Rpm", signal.SignalName);
            Assert.Equal(0x100, signal.MessageId);
            Assert.Equal(new[] { "Colour" }, unknown);
        }

        [Fact]
        public void ASignalTakenOutOfItsDltMessageLosesItsParent()
        {
            // The message gets a protocol as its parent before the signal is added.
            var message = new ImportedDltMessage { Parent = new ImportedProtocolDltUdp() };
            var signal = new ImportedDltSignal(false, "Speed", "Speed", "Speed");
            message.AddSignal(signal);

            message.RemoveChild(signal); // as the synchronisation removes a signal of an unsupported data type

            Assert.Null(signal.Parent);
        }

        [Fact]
        public void AGmLanSignalInATransmissionClassOfItsProtocolReadsTheProtocolSettings()
        {
            var gmLan = new ImportedProtocolGmLan { PhysicalRequestCanId = 0x241 };
            var fast = new ImportedGmLanTransmissionClass(TransmissionCategory.Fast);
            gmLan.AddTransmissionClass(fast);
            var speed = new ImportedGmLanSignal(true, "Speed", "Speed", "Speed");

            // The class was added to the protocol before this call, so the signal added last
            // reaches the protocol's request CAN ID through its class.
            fast.AddSignal(speed); // as an importer fills the protocol

            Assert.Equal(0x241u, speed.PhysicalRequestCanId);
        }

        [Fact]
        public void AFileTypeWithoutImporterIsRefused()
        {
            TestWorkspace.Open();
            var factory = Fake.Of<IAcquisitionFactory>();

            // No importer handles the .xyz extension, and the call is expected to throw
            // NotSupportedException.
            Assert.Throws<NotSupportedException>(() => new ImportHandlerNoUi().ImportCompleteProtocolsFromFile("Body.xyz", ProtocolTypes.FreeRunning, Connector(), factory, false));
        }
    }
}
