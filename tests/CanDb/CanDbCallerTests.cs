/*
 * Exercises three callers of the CAN database importer through real forms: the acceptance-filter
 * dialog's select-by-DBC button, the signal synchronisation of the import handler, and the CAN
 * database node of the acquisition model. Ui.Answer registers a responder for the next form of a
 * given type before the code that opens that form runs, so each modal dialog is answered without a
 * user. ChooseSignals is the responder for the import dialog, and CanDbImportDialogTests reuses
 * it. The shared WinForms collection makes xUnit run these form tests one after another instead of
 * in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Dialog;
using CALVETIX.Import.Handler;
using CALVETIX.IPEmotion.Acquisition.Base;
using CALVETIX.IPEmotion.Acquisition.Model;
using CALVETIX.Shared.Base;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.Shared;
using CALVETIX.Tests.VisualControls;
using CALVETIX.Visual.Controls;
using Xunit;

namespace CALVETIX.Tests.CanDb
{
    /// <summary>
    /// The other callers of the CAN database importer (044): the acceptance-filter dialog's
    /// "select by DBC" and the signal synchronisation of the import dialogs (032), and the CAN
    /// database node of the acquisition model (004).
    /// </summary>
    [Collection("WinForms")]
    public class CanDbCallerTests
    {
        /// <summary>Chooses the signals in the import dialog and confirms it.</summary>
        internal static void ChooseSignals(CALVETIX.Import.Dialog.ImportDialog dialog, params string[] names)
        {
            // Takes the dialog's first grid as the signal list; a name with no matching signal is
            // ignored, and a signal that is already selected stays selected.
            foreach (IImportDialogSignal signal in ((IList<IImportDialogSignal>)Ui.All<IPEGrid>(dialog).First().DataSource).Where(signal => names.Contains(signal.Name)))
                signal.Selected = true;
            // Clicks OK so the import dialog closes with the chosen signals.
            Ui.All<IPEButton>(dialog).First(b => b.Name == "ipeButtonOK").PerformClick();
        }

        [Fact]
        public void SelectByDbcInTheAcceptanceFilterDialogAddsTheIdsOfTheMessagesWithChosenSignalsAndTheirFilters()
        {
            TestWorkspace.Open();
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            string file = TestWorkspace.DataFile("Vehicle.dbc");
            List<string> ranges = null, filters = null;
            using (Form owner = new Form { Text = "CALVETIX" })
            using (RALVAZAAcceptanceFilterDialog dialog = new RALVAZAAcceptanceFilterDialog(owner, null, (string)null, new CanDbConnector()))
            {
                // The body runs while the modal dialog is shown; both answers must be registered
                // before the button click, which opens the file picker and the import dialog
                // modally.
                Ui.ShowDialog(dialog, () =>
                {
                    using (Ui.Answer<Form>(form => Ui.PickFile(form, file), "DialogForm"))
                    using (Ui.Answer<CALVETIX.Import.Dialog.ImportDialog>(import => ChooseSignals(import, "Rpm", "Torque")))
                    {
                        Ui.All<IPEButton>(dialog).First(b => b.Name == "ralvazaButtonSelectByDbc").PerformClick();
                    }
                    // Each range is formatted in hex as "start-end message signals accept", so the
                    // extended id keeps its top bit here, 98FF0001, while the filter below holds
                    // 18FF0001 with the 29-bit mask 1FFFFFFF; the standard id 0x100 gets the
                    // 11-bit mask 7FF.
                    ranges = dialog.CanIdRanges.Select(r => string.Format("{0:X}-{1:X} {2} {3} {4}", r.StartCanId, r.EndCanId, r.MessageName, string.Join(",", r.SignalNames), r.Accept)).ToList();
                    filters = dialog.Filters.Where(f => f.FilterUsed).Select(f => string.Format("{0} {1:X}/{2:X}", f.FilterType, f.Value, f.Mask)).ToList();
                    // Cancel closes the dialog once its state has been captured, letting the shown
                    // dialog return.
                    dialog.DialogResult = DialogResult.Cancel;
                });
            }

            // Only the messages that carry a chosen signal get a range: EngineData for Rpm and
            // EngineTorque for Torque.
            Assert.Equal(new[] { "100-100 EngineData Rpm True", "98FF0001-98FF0001 EngineTorque Torque True" }, ranges);
            Assert.Equal(new[] { "Standard 100/7FF", "Extended 18FF0001/1FFFFFFF" }, filters);
        }

        [Fact]
        public void SynchronisingWithANewerDbcTakesTheChangedScalingAndReportsTheRemovedSignal()
        {
            string folder = TestWorkspace.Open();
            UnitConverter.Init(Path.Combine(Path.GetTempPath(), "no-such-units-file.xml"));
            string oldFile = Path.Combine(folder, "Vehicle.dbc");
            string newFile = Path.Combine(folder, "Vehicle2.dbc");
            string text = File.ReadAllText(TestWorkspace.DataFile("Vehicle.dbc"));
            File.WriteAllText(oldFile, text);
            // The newer file doubles Rpm's factor and range (0.25 to 0.5, 16383.75 to 32767.5) and
            // drops the Temp line; that removal only matches if the data file ends that line with
            // a bare LF.
            File.WriteAllText(newFile, text.Replace("(0.25,0) [0|16383.75]", "(0.5,0) [0|32767.5]").Replace(" SG_ Temp : 16|8@1- (1,-40) [-168|87] \"degC\" Dash\n", ""));
            CanDbConnector connector = new CanDbConnector();
            // The old file is imported first, with no UI, so the connector already holds the
            // signals that synchronisation compares against the newer file.
            new ImportHandlerNoUi().ImportCompleteProtocolsFromFile(oldFile, ProtocolTypes.FreeRunning, connector, connector.Factory, false);
            List<ISignal> missing;
            DialogResult result;
            using (Form owner = new Form())
            using (Ui.Answer<SynchronizationDialog>(dialog => Ui.All<IPEButton>(dialog).First(b => b.Name == "ipeButtonOK").PerformClick()))
            {
                result = new CALVETIX.Import.Dialog.ImportHandler().SynchronizeSignalsFromFileWithDialog(owner, null, oldFile, newFile, connector, connector.Factory,
                    SyncDialogMode.AllChanges, MissingSignalHandling.KeepSignals, out missing, new List<string>(), false);
            }

            Assert.Equal(DialogResult.OK, result);
            // Temp, present only in the old file, comes back as the single missing signal.
            Assert.Equal(new[] { "Temp" }, missing.Select(signal => signal.Name));
            ICanDBSignal rpm = CanDbTests.Messages(connector.EcuList.Cast<IEcu>().Single()).SelectMany(m => m.GetSignalList().Cast<ICanDBSignal>()).Single(signal => signal.Name == "Rpm");
            // The Rpm signal in the connector now carries the newer factor.
            Assert.Equal(0.5, ((IFactorOffsetScaling)rpm.OptScaling).Factor);
        }

        [Fact]
        public void TheCanDbNodeGetsAChannelForEachSignalOfTheFile()
        {
            TestWorkspace.Open();
            MalNodeCanDb node = new MalNodeCanDb();

            Assert.True(node.ImportCanDb(TestWorkspace.DataFile("Vehicle.dbc")));

            List<ChannelCanDb> channels = node.GetChildList().Cast<ChannelCanDb>().ToList();
            // The node is named after the file's base name with a "CANdb: " prefix, and its
            // channels follow the file's signal order, each keeping its message's id with the
            // extended top bit, 0x98FF0001.
            Assert.Equal("CANdb: Vehicle", node.Name);
            Assert.Equal(new[] { "Rpm", "Temp", "Gear", "Torque", "Efficiency", "Mode", "Pressure", "WheelSpeed" }, channels.Select(c => c.Name));
            Assert.Equal(new uint[] { 0x100, 0x100, 0x100, 0x98FF0001, 0x98FF0001, 0x200, 0x200, 0x200 }, channels.Select(c => c.Message.CanID));
            Assert.Equal(ByteOrder.MOTOROLA, channels.Single(c => c.Name == "Torque").ByteOrder);
        }
    }
}

