/*
 * Opens two import dialogs and answers them from the test. Handler sets a fake importer that
 * reports a fixed signal count and reaches the base class's non-public SelectProtocol through
 * reflection, offering Free Running and XCP on UDP; the first fact cancels one choice and picks
 * the second entry in another. The second fact fills the missing-signals dialog, saves its list as
 * CSV through the program's save dialog into a fresh folder, and checks both the shown lines and
 * the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALVETIX.Import.Dialog;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.AcquisitionModel;
using CALVETIX.Tests.Shared;
using CALVETIX.Tests.VisualControls;
using CALVETIX.Visual.Controls;
using Xunit;

namespace CALVETIX.Tests.ImportDialog
{
    /// <summary>The import dialogs that open from their own resources: the protocol choice and the missing signals.</summary>
    [Collection("WinForms")]
    public class DialogResourcesTests
    {
        /// <summary>The handler after a file offering CAN and XCP on UDP, with the given signal count each, was read.</summary>
        private sealed class Handler : CALVETIX.Import.Dialog.ImportHandler
        {
            public Handler(int signals) { Importer = Fake.Of<IImporterInterface>("ProtocolSignalCount", signals); }

            /// <summary>The handler's own protocol choice, as its import makes it.</summary>
            public ProtocolTypes SelectProtocol(Form owner, params ProtocolTypes[] conflicted)
            {
                // Looked up by name among non-public instance methods; Invoke wraps any exception
                // thrown inside in a TargetInvocationException.
                MethodInfo select = typeof(CALVETIX.Import.Dialog.ImportHandler).GetMethod("SelectProtocol", BindingFlags.NonPublic | BindingFlags.Instance);
                // The offered protocols go in as one flag value, Free Running and XCP on UDP,
                // followed by the owner and the conflicted protocols as a list.
                return (ProtocolTypes)select.Invoke(this, new object[] { ProtocolTypes.FreeRunning | ProtocolTypes.XCPonUDP, owner, conflicted.ToList() });
            }
        }

        [Fact]
        public void ProtocolChoiceListsTheProtocolsWithTheirWarningsAndGivesTheOnePickedWithOkAndNoneOnCancel()
        {
            TestWorkspace.Open();
            // Holding the progress dialog keeps the handler from starting its own after the choice.
            IProgress progress = IPEThreadedProgressDialog.AcquireInstance();
            string[] listed = null, faked = null;
            try
            {
                using (var owner = new Form())
                {
                    ProtocolTypes cancelled, chosen;
                    using (Ui.Answer<ProtocolSelect>(d =>
                    {
                        // Captured from the run with count -3: its second entry, asserted below,
                        // reads 3 signals with the note that the protocol holds only invalid
                        // signals.
                        faked = Ui.All<IPEListBox>(d).Single().Items.Cast<object>().Select(i => i.ToString()).ToArray();
                        Ui.All<IPEButton>(d).Single(b => b.Name == "ipeButtonCancel").PerformClick();
                    }))
                        cancelled = new Handler(-3).SelectProtocol(owner);
                    using (Ui.Answer<ProtocolSelect>(d =>
                    {
                        var list = Ui.All<IPEListBox>(d).Single();
                        listed = list.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                        // Index 1 is XCP on UDP, the entry after Free Running.
                        list.SelectedIndex = 1;
                        Ui.All<IPEButton>(d).Single(b => b.Name == "ipeButtonOK").PerformClick();
                    }))
                        chosen = new Handler(3).SelectProtocol(owner, ProtocolTypes.XCPonUDP);

                    Assert.Equal(ProtocolTypes.None, cancelled);
                    Assert.Equal(ProtocolTypes.XCPonUDP, chosen);
                }
            }
            finally
            {
                // The release is null-conditional and runs even when an assertion above fails.
                progress?.ReleaseInstance();
            }
            Assert.Equal(new[] { "Protocol [Free Running] contained 3 signals.",
                "Protocol [XCP on UDP] contained 3 signals.  (Protocol [XCP on UDP] already exists on the selected ECU and/or connection of the target project.)" }, listed);
            Assert.Equal("Protocol [XCP on UDP] contained 3 signals.  (Protocol [XCP on UDP] contains only invalid signals and is therefore replaced with an empty CAN message protocol.)", faked[1]);
        }

        [Fact]
        public void MissingSignalsAreListedAndSavedAsCsvFileThroughTheProgramsSaveDialog()
        {
            // A fresh folder per run, named from a GUID in its 32-digit form without hyphens.
            string folder = Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Temp has no message name, which shows as an empty field on screen.
                var signals = new List<ImportHandlerNoUi.CsvSelectedSignal>
                {
                    new ImportHandlerNoUi.CsvSelectedSignal("Rpm", "Engine", "Body", 10),
                    new ImportHandlerNoUi.CsvSelectedSignal("Temp", null, "Body", 10),
                };
                using (var dialog = new MissingSignalsDialog(folder, "signals.csv", false))
                {
                    dialog.SetMissingSignalsList(signals, true, true);
                    string[] shown = null;
                    var result = Ui.ShowDialog(dialog, () =>
                    {
                        shown = Ui.All<IPEMemoEdit>(dialog).Single().Lines;
                        using (Ui.Answer<RALVAZAFileSaveDialog>(save =>
                        {
                            // Types the file name into the program's save dialog and confirms it,
                            // so the CSV lands in the dialog's folder as missing.csv.
                            save.Controls.Find("textEditOpenFileName", true).Single().Text = "missing.csv";
                            ((IPEButton)save.Controls.Find("simpleButtonOpenFile", true).Single()).PerformClick();
                        }))
                            Ui.All<IPEButton>(dialog).Single(b => b.Name == "ipeButtonSaveAsCsv").PerformClick();
                        // Closing without OK makes the result Cancel.
                        dialog.Close();
                    });

                    Assert.Equal(DialogResult.Cancel, result);
                    // The memo writes a null message name as nothing after the separator, "Temp;",
                    // while the CSV below writes just "Temp".
                    Assert.Equal(new[] { "Rpm;Engine", "Temp;" }, shown);
                }
                // The file opens with a filter line and a header row before the signals.
                Assert.Equal(new[] { "IPEmotionCSVFilter", "SignalName;MessageName", "Rpm;Engine", "Temp" }, File.ReadAllLines(Path.Combine(folder, "missing.csv")));
            }
            finally
            {
                // The recursive delete removes the CSV with the folder, even after a failure.
                Directory.Delete(folder, true);
            }
        }
    }
}
