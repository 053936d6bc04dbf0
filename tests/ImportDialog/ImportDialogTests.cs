/*
 * Runs the import dialog in process. A Handler subclass fills the base ImportHandler's fields, a
 * test importer adds a Body ECU to the signal list, and ReOpenImportDialog shows the modal dialog.
 * While the dialog is shown, a WinForms timer or a Ui.Answer callback inspects the grids, edits or
 * selects, and then presses OK or closes the dialog. Results are read afterwards from the
 * connector's ECU list or from the importer's DAQ list. Every dialog test opens the test workspace
 * and initialises the unit converter first, and the XCP tests reset static DaqListFillLevelInfo
 * flags in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.AcquisitionModel;
using CALVETIX.Tests.Shared;
using CALVETIX.Tests.VisualControls;
using CALVETIX.Visual.Controls;
using DevExpress.XtraVerticalGrid.Rows;
using Xunit;

namespace CALVETIX.Tests.ImportDialog
{
    /// <summary>
    /// Tests in the same xUnit collection do not run in parallel with each other, so these dialogs
    /// do not overlap with other tests of that collection.
    /// </summary>
    [Collection("WinForms")]
    public class ImportDialogTests
    {
        /// <summary>A CAN description file importer: ECU "Body", message "Engine" with signals Rpm and Temp.</summary>
        private sealed class TestImporter : IImporterInterface
        {
            private IAcquisitionFactory factory;

            public void Init(string fileName, IBusConnectorImporter connector, IAcquisitionFactory inFactory) { SourceFileName = fileName; factory = inFactory; }
            public void PrescanFile() { }
            /// <summary>
            /// The protocol passed in sets the shape of the import. XCP on UDP or on CAN FD gives
            /// one DAQ list that holds Rpm. Any other value gives a free-running protocol with the
            /// message Engine and the 16-bit signals Rpm and Temp.
            /// </summary>
            public void Import(ProtocolTypes selectedProto)
            {
                IEcu ecu = factory.CreateEcu(selectedProto);
                ecu.Name = "Body";
                ecu.A2LFile = SourceFileName;
                ImportedEcuList.Add(ecu);
                if (selectedProto == ProtocolTypes.XCPonUDP || selectedProto == ProtocolTypes.XCPonCANFD)
                {
                    bool canFd = selectedProto == ProtocolTypes.XCPonCANFD;
                    IXcpProtocol xcp = factory.CreateXcpProtocol(ecu, canFd ? (IXcpProtocolTransLayer)factory.CreateXcpProtocolCanFd(ecu) : factory.CreateXcpProtocolUdp(ecu));
                    ecu.AddProtocol(xcp);
                    // The DAQ list is kept in the public field so that tests can read MaxOdt after
                    // the dialog closes. Only CAN FD passes a CAN DAQ layer, and the cast below
                    // relies on that.
                    xcp.AddDaqList(DaqList = factory.CreateXcpDaqList(canFd ? factory.CreateXcpDaqCan() : null));
                    if (canFd)
                        ((IXcpDaqCan)DaqList).CanID = 0x321;
                    DaqList.Name = "DAQ1";
                    // 4 is the value that a refused edit must leave in place.
                    DaqList.MaxOdt = 4;
                    DaqList.DaqType = DaqType.TimeSync;
                    IXcpSignal rpm = factory.CreateXcpSignal();
                    rpm.SignalKey = rpm.Name = "Rpm";
                    DaqList.AddSignal(rpm, false);
                    return;
                }
                IFreeRunningProtocol can = factory.CreateFreeRunningProtocol(ecu);
                can.AddCanMsgList(factory.CreateCanMessageList());
                ecu.AddProtocol(can);
                ICanMessage message = factory.CreateCanMessage();
                message.Name = "Engine";
                message.Length = 8;
                can.CanMessageList.AddCanMsg(message);
                foreach (string name in new[] { "Rpm", "Temp" })
                {
                    ICanDBSignal signal = factory.CreateCanDBSignal();
                    signal.SignalKey = name;
                    signal.Name = name;
                    signal.BitCount = 16;
                    message.AddSignal(signal);
                }
            }
            public IXcpDaqList DaqList;
            public Dictionary<string, IVTabImporter> VerbalTables { get; } = new Dictionary<string, IVTabImporter>();
            public bool SetOnlyVTabIdentifier { get; }
            /// <summary>
            /// Always FreeRunning, whichever protocol Import is called with later.
            /// </summary>
            public ProtocolTypes AvailableProtocols => ProtocolTypes.FreeRunning;
            public int ProtocolSignalCount(ProtocolTypes proto) => 2;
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

        /// <summary>The dialog's handler after the file was read: it shows the import dialog on what was found.</summary>
        private sealed class Handler : CALVETIX.Import.Dialog.ImportHandler
        {
            /// <summary>
            /// Sets the base fields that ReOpenImportDialog works on, then runs the importer into
            /// signalList before showing, so the dialog opens on signals that are already found.
            /// The importer gets signalList as its factory, while Factory is the editable
            /// destination. It returns the dialog's result after the dialog closes.
            /// </summary>
            public DialogResult Show(Form owner, IBusConnectorImporter connector, ProtocolTypes protocol = ProtocolTypes.FreeRunning)
            {
                BusConnector = connector;
                signalList = new ImportedSignalList(connector, false);
                Factory = new EditableDaqListFactory(connector);
                Importer = new TestImporter();
                Importer.Init("Body.dbc", connector, signalList);
                Importer.Import(protocol);
                SelectedProtocol = protocol;
                return ReOpenImportDialog(owner, "Body.dbc", false, out _);
            }
        }

        /// <summary>A destination whose XCP DAQ lists let MaxOdt and MaxOdtEntries be edited.</summary>
        private sealed class EditableDaqListFactory : ImportedSignalList, IAcquisitionFactory
        {
            public EditableDaqListFactory(IBusConnectorImporter connector) : base(connector, false) { }
            /// <summary>
            /// Because IAcquisitionFactory is declared again, only CreateXcpDaqList maps to this
            /// method; every other member keeps the base ImportedSignalList implementation. The
            /// transport layer argument is ignored.
            /// </summary>
            IXcpDaqList IAcquisitionFactory.CreateXcpDaqList(IXcpDaqTransLayer daqTransLayer) => new EditableDaqList();
        }

        private sealed class EditableDaqList : ImportedXcpDaqList, ISynchronizableImporterObject
        {
            /// <summary>
            /// Reports every property as editable, whatever its name.
            /// </summary>
            public bool IsPropertyEditable(string propertyName) => true;
        }

        /// <summary>
        /// AddEcu and RemoveEcu act on the base collection, which the tests read back through
        /// connector.EcuList. Both signal list getters return null.
        /// </summary>
        private sealed class EcuList : ImportedParamObjectList, IEcuList
        {
            public void AddEcu(IEcu ecuToAdd) => Add(ecuToAdd);
            public void RemoveEcu(IEcu ecuToRemove) => Remove(ecuToRemove);
            public ISignalArray GetSignalList() => null;
            public ISignalArray GetActiveSignalList() => null;
        }

        /// <summary>
        /// Each call builds a connector with its own empty EcuList, so ECUs created in one opening
        /// do not carry into the next. The connector offers every DataType value and a default
        /// sample rate of 100.
        /// </summary>
        private static IBusConnectorImporter FreeRunningConnector()
        {
            return Fake.Of<IBusConnectorImporter>(
                "SupportedProtocols", ProtocolTypes.FreeRunning,
                "EcuList", new EcuList(),
                "GetSupportedDataTypes", Enum.GetValues(typeof(DataType)).Cast<DataType>().ToList(),
                "GetDefaultSampleRate", 100.0);
        }

        [Fact]
        public void ImportDialogListsTheFoundSignalsAndHandsOnTheChosenOnes()
        {
            TestWorkspace.Open();
            // The unit converter is initialised from a path that the test never creates.
            CALVETIX.Shared.Base.UnitConverter.Init(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "no-such-units-file.xml"));
            var connector = FreeRunningConnector();
            string[] listed = null;
            bool buttonsInside = false;
            // A WinForms timer ticks on the UI thread, and the modal dialog's own message loop
            // keeps it ticking while Show blocks. Ticks that come before the dialog is visible do
            // nothing.
            var answer = new Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<CALVETIX.Import.Dialog.ImportDialog>().FirstOrDefault();
                if (dialog == null || !dialog.Visible)
                    return;
                // Stopped before acting, so the answer runs only once even if more ticks arrive
                // while OK is being processed.
                answer.Stop();
                var signals = (IList<IImportDialogSignal>)Ui.All<IPEGrid>(dialog).First().DataSource;
                listed = signals.Select(signal => signal.Name).ToArray();
                signals.First(signal => signal.Name == "Rpm").Selected = true;
                // Each button's client rectangle is converted to screen coordinates and back into
                // the dialog's client coordinates, then tested for containment.
                buttonsInside = Ui.All<IPEButton>(dialog).Where(b => b.Name == "ipeButtonOK" || b.Name == "ipeButtonCancel")
                    .All(b => dialog.ClientRectangle.Contains(dialog.RectangleToClient(b.RectangleToScreen(b.ClientRectangle))));
                Ui.All<IPEButton>(dialog).First(b => b.Name == "ipeButtonOK").PerformClick();
            };
            answer.Start();
            DialogResult result;
            using (var owner = new Form())
            {
                try
                {
                    result = new Handler().Show(owner, connector);
                }
                finally
                {
                    // Disposing in finally stops the timer even when Show throws.
                    answer.Dispose();
                }
            }

            Assert.Equal(DialogResult.OK, result);
            Assert.True(buttonsInside, "OK and Cancel lie inside the dialog's client area");
            // Sorted, because the grid's row order is not part of the check.
            Assert.Equal(new[] { "Rpm", "Temp" }, listed.OrderBy(n => n));
            IEcu ecu = connector.EcuList.Cast<IEcu>().Single();
            // Only Rpm was selected, so only Rpm reaches the Engine message of the connector's
            // single ECU, and Temp is left out.
            var created = ((IFreeRunningProtocol)ecu.Protocols[0]).CanMessageList.Cast<ICanMessage>().SelectMany(m => m.GetSignalList());
            Assert.Equal(new[] { "Rpm" }, created.Select(signal => signal.Name));
        }

        [Fact]
        public void TheDialogsSizeAndAColumnsWidthSetByTheUserComeBackAtTheNextOpenings()
        {
            TestWorkspace.Open();
            CALVETIX.Shared.Base.UnitConverter.Init(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "no-such-units-file.xml"));
            var sizes = new System.Drawing.Size[3];
            var widths = new int[3];
            // Three openings: the first reads the defaults and changes them, and the second and
            // third read what comes back.
            for (int opening = 0; opening < 3; opening++)
            {
                // Copy of the loop counter for the callback to capture.
                int i = opening;
                using (Ui.Answer<CALVETIX.Import.Dialog.ImportDialog>(dialog =>
                {
                    IPEGrid grid = Ui.All<IPEGrid>(dialog).First();
                    var column = ((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).VisibleColumns[0];
                    sizes[i] = dialog.Size;
                    widths[i] = column.Width;
                    if (i == 0)
                    {
                        dialog.Size = new System.Drawing.Size(1000, 600);
                        column.Width = 150;
                    }
                    ((IList<IImportDialogSignal>)grid.DataSource).First().Selected = true;
                    Ui.All<IPEButton>(dialog).First(b => b.Name == "ipeButtonOK").PerformClick();
                }))
                using (var owner = new Form())
                {
                    Assert.Equal(DialogResult.OK, new Handler().Show(owner, FreeRunningConnector()));
                }
            }

            // Both later openings see 1000 by 600 and 150, so the values persist beyond the very
            // next opening. The first opening's defaults are not checked.
            Assert.Equal(new[] { new System.Drawing.Size(1000, 600), new System.Drawing.Size(1000, 600) }, sizes.Skip(1));
            Assert.Equal(new[] { 150, 150 }, widths.Skip(1));
        }

        [Fact]
        public void AMaxOdtEditedInThePropertyGridReachesTheDaqListAndABadOneIsRefused()
        {
            TestWorkspace.Open();
            CALVETIX.Shared.Base.UnitConverter.Init(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "no-such-units-file.xml"));
            // XCPonUDP makes the test importer build a DAQ list instead of the free-running
            // message.
            var connector = Fake.Of<IBusConnectorImporter>("SupportedProtocols", ProtocolTypes.XCPonUDP, "EcuList", new EcuList(),
                "GetSupportedDataTypes", Enum.GetValues(typeof(DataType)).Cast<DataType>().ToList(), "GetDefaultSampleRate", 100.0);
            var handler = new Handler();
            byte afterBadValue = 0;
            bool editable = false;
            var answer = new Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<CALVETIX.Import.Dialog.ImportDialog>().FirstOrDefault();
                if (dialog == null || !dialog.Visible)
                    return;
                answer.Stop();
                var grid = Ui.All<IPEVGrid>(dialog).First();
                // This path depends on the grid layout: the fifth top-level row, its first
                // category row, then the MaxOdt row found by name.
                var maxOdt = grid.Rows[4].ChildRows.OfType<DevExpress.XtraVerticalGrid.Rows.CategoryRow>().First().ChildRows["IMPORT_PROPERTY_XCP_DAQ_LIST_MAX_ODT"];
                editable = !maxOdt.Properties.ReadOnly;
                // 300 exceeds 255, the largest value of the byte MaxOdt. The edit is expected to
                // be refused, so MaxOdt stays at the importer's 4, while the 9 that follows is
                // expected to get through.
                grid.SetCellValue(maxOdt, 0, "300");
                afterBadValue = ((TestImporter)handler.Importer).DaqList.MaxOdt;
                grid.SetCellValue(maxOdt, 0, "9");
                dialog.Close();
            };
            answer.Start();
            using (var owner = new Form())
            {
                try
                {
                    handler.Show(owner, connector, ProtocolTypes.XCPonUDP);
                }
                finally
                {
                    answer.Dispose();
                    // The dialog set these program-wide flags from the test factory's lists.
                    DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEditable = DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEntriesEditable = false;
                }
            }

            Assert.True(editable);
            Assert.Equal(4, afterBadValue);
            Assert.Equal(9, ((TestImporter)handler.Importer).DaqList.MaxOdt);
        }

        [Fact]
        public void TheDaqListsOfXcpOnCanFdAreCanListsAndShowTheirCanId()
        {
            TestWorkspace.Open();
            CALVETIX.Shared.Base.UnitConverter.Init(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "no-such-units-file.xml"));
            var connector = Fake.Of<IBusConnectorImporter>("SupportedProtocols", ProtocolTypes.XCPonCANFD, "EcuList", new EcuList(),
                "GetSupportedDataTypes", Enum.GetValues(typeof(DataType)).Cast<DataType>().ToList(), "GetDefaultSampleRate", 100.0);
            // Flattens the vertical grid rows depth first, each row before its children, so a row
            // is found at any nesting level.
            IEnumerable<BaseRow> All(IEnumerable<BaseRow> rows) => rows.SelectMany(r => new[] { r }.Concat(All(r.ChildRows)));
            object canId = null;
            using (Ui.Answer<CALVETIX.Import.Dialog.ImportDialog>(dialog =>
            {
                // FirstOrDefault and the null-conditional leave canId null when no such row
                // exists, so the assertion fails instead of the callback throwing.
                canId = All(Ui.All<IPEVGrid>(dialog).First().Rows).FirstOrDefault(r => r.Name == "IMPORT_PROPERTY_XCP_DAQ_LIST_CAN_ID")?.Properties.Value;
                dialog.Close();
            }))
            using (var owner = new Form())
            {
                try
                {
                    new Handler().Show(owner, connector, ProtocolTypes.XCPonCANFD);
                }
                finally
                {
                    // The dialog set these program-wide flags from the test factory's lists.
                    DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEditable = DaqListFillLevelInfo.XcpDaqPropertyMaxDtoEntriesEditable = false;
                }
            }

            // 0x321 is the CAN ID the test importer sets for CAN FD. The u suffix matters, because
            // a boxed uint equals only another boxed uint.
            Assert.Equal(0x321u, canId);
        }

        [Fact]
        public void ElementSelectionOfAFileWithSeveralElementsReturnsTheChosenOne()
        {
            // The dialog is given two element names, and it is disposed only after the assertions
            // have read SelectedElement.
            using (var dialog = new CALVETIX.Import.Dialog.ElementSelectionDlg { ElementNames = new List<string> { "Body", "Engine" } })
            {
                string[] listed = null;
                // Ui.ShowDialog runs the callback while the dialog is shown and returns the
                // dialog's result.
                var result = Ui.ShowDialog(dialog, () =>
                {
                    var list = Ui.All<IPEListBox>(dialog).First();
                    listed = list.Items.Cast<string>().ToArray();
                    list.SelectedItem = "Engine";
                    Ui.All<IPEButton>(dialog).First(b => b.Name == "ipeButtonOk").PerformClick();
                });

                Assert.Equal(DialogResult.OK, result);
                // Listed in the order given.
                Assert.Equal(new[] { "Body", "Engine" }, listed);
                Assert.Equal("Engine", dialog.SelectedElement);
            }
        }
    }
}
