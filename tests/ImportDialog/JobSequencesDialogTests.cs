/*
 * Checks the job-sequence dialog against one sequence holding one cyclic job. The grid shows the
 * job's request rate as a frequency, and the value typed into that cell is written back to the
 * same job object once OK is clicked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Dialog;
using CALVETIX.Import.Handler;
using CALVETIX.Import.Interfaces;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.AcquisitionModel;
using CALVETIX.Tests.VisualControls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace CALVETIX.Tests.ImportDialog
{
    [Collection("WinForms")]
    public class JobSequencesDialogTests
    {
        /// <summary>
        /// The job-sequence dialog, opened as the PDX import opens it, lists a sequence's cyclic job
        /// with its request frequency (a rate of 100 ms shows 10) and writes a chosen frequency back
        /// to the job as its rate.
        /// </summary>
        [Fact]
        public void JobSequenceDialogShowsAndSetsTheRequestFrequencyOfACyclicJob()
        {
            CALVETIX.Shared.Base.UnitConverter.Init(string.Empty);
            // A begin-of-measurement job that also repeats, with a request rate of 100.
            var readVin = new ImportedDiagnosticJob { Name = "ReadVin", Mode = JobMode.BeginOfMea | JobMode.PeriodicallyMea, JobRequestRate = 100 };
            var sequence = new ImportedDiagnosticJobSequence { Name = "Cyclic" };
            sequence.AddJob(readVin);
            // The available jobs list a job of the same name in begin-of-measurement mode only.
            var available = new List<IDiagnosticJob> { new ImportedDiagnosticJob { Name = "ReadVin", Mode = JobMode.BeginOfMea } };
            using (var dialog = new JobSequencesDialog())
            {
                dialog.Init("ecu.pdx", ProtocolTypes.UDS, new List<IDiagnosticJobSequence> { sequence }, available, new ImportedSignalList(Fake.Of<IBusConnectorImporter>(), false));
                string shown = null;
                var result = Ui.ShowDialog(dialog, () =>
                {
                    var jobs = (GridView)Ui.All<GridControl>(dialog).Single(g => g.Name == "ipeGridServices").MainView;
                    // Frequency and rate are reciprocal in thousandths: 1000 / 100 = 10 is shown.
                    shown = jobs.GetRowCellDisplayText(0, "JobRequestFrequencyString");
                    // Entering 100 gives a rate of 1000 / 100 = 10, asserted below.
                    jobs.SetRowCellValue(0, "JobRequestFrequencyString", "100");
                    // The OK button is found by its DialogResult rather than its name.
                    Ui.All<DevExpress.XtraEditors.SimpleButton>(dialog).First(b => b.DialogResult == DialogResult.OK).PerformClick();
                });

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("10", shown);
                // readVin is the object the sequence holds, so the dialog changed it in place.
                Assert.Equal(10u, readVin.JobRequestRate);
            }
        }
    }
}
