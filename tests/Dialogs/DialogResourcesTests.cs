/*
 * Opens dialogs modally through the test UI helper and drives each one from a callback that runs
 * while it is shown. The first test creates every dialog from a factory, records its visible
 * button texts and the buttons a visible grid overlaps, then closes it by Cancel, Close or OK. The
 * second opens the offset-adjust dialog twice over one layout folder: the first showing sets a
 * column width and a client size, and the second reads back what it shows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Acquisition.Model;
using CALVETIX.Import.Handler;
using CALVETIX.Shared.SensorDatabase;
using CALVETIX.Shared.Types;
using CALVETIX.Tests.AcquisitionModel;
using CALVETIX.Tests.VisualControls;
using CALVETIX.Visual.Controls;
using CALVETIX.Visual.Dialogs;
using CALVETIX.Visual.Types;
using Xunit;

namespace CALVETIX.Tests.Dialogs
{
    /// <summary>The dialogs of 039 whose resources were missing open from their callers' call and close by OK or Cancel.</summary>
    [Collection("WinForms")]
    public class DialogResourcesTests
    {
        /// <summary>
        /// Factories rather than forms, so each dialog is created only when the test reaches it and
        /// is disposed by the test's using block before the next one opens.
        /// </summary>
        internal static IEnumerable<Func<Form>> Dialogs()
        {
            var daqList = new ImportedCcpDaqList("DAQ1", 1, 0, DaqType.TimeSync) { ListLength = 3 };
            var signals = new ISignal[] { new ImportedXcpSignal(true, "Rpm", "Rpm", "engine speed"), new ImportedXcpSignal(true, "Rpm", "Rpm2", "engine speed") };
            yield return () => new IpAddressRangeDialog();
            yield return () => new FormLoggerWakeupConfigDialog(new LoggerWakeupConfiguration());
            yield return () => new OffsetAdjustDialog(new BindingList<IOffsetAdjustChannel>(),
                Fake.Of<IOffsetAdjust>("Groups", new List<IOffsetAdjustGroup>(), "Mode", EMode.Config, "PathToLayoutFile", System.IO.Path.GetTempPath()));
            yield return () => new IPEForumlaEditor(new List<FormulaElement>(), new List<FormulaOperand>(), new FormulaPoolElement[0], null);
            yield return () => new DaqListFillForm(new List<IDaqList> { daqList });
            yield return () => new DuplicateSignalNamesDialog(Fake.Of<ISignalList>("GetSignalList", new CALVETIX.Tests.AcquisitionModel.SignalArray(), "GetActiveSignalList", new CALVETIX.Tests.AcquisitionModel.SignalArray()), signals, null, new List<DuplicateSignalNamesDialog.ResolutionStrategy> { DuplicateSignalNamesDialog.ResolutionStrategy.NoSignalNameChange });
            yield return () => new ShuntCheckDialog(new List<IShuntCheckChannel>(), Fake.Of<IShuntCheck>("Mode", EMode.Config, "PathToLayoutFile", System.IO.Path.GetTempPath()));
        }

        [Fact]
        public void DialogsOpenWithTheirTextsAndCloseByOkOrCancel()
        {
            foreach (var create in Dialogs())
            {
                using (Form form = create())
                {
                    // These stay null if the callback never runs, which the first assertion then
                    // reports under the dialog's type name.
                    string[] texts = null, covered = null;
                    DialogResult result = Ui.ShowDialog(form, () =>
                    {
                        var buttons = Ui.All<DevExpress.XtraEditors.SimpleButton>(form).Where(b => b.Visible).ToArray();
                        texts = buttons.Select(b => b.Text).ToArray();
                        // Button and grid bounds are both turned into screen coordinates through
                        // their own parents, so controls nested in different panels are compared
                        // on one basis; any overlap lists the button's text.
                        covered = buttons.Where(b => Ui.All<IPEGrid>(form).Any(g => g.Visible && g.Parent.RectangleToScreen(g.Bounds).IntersectsWith(b.Parent.RectangleToScreen(b.Bounds)))).Select(b => b.Text).ToArray();
                        // A cancelling or closing button is preferred, and OK is used only when
                        // there is none; First throws if there is no OK either.
                        var button = buttons.FirstOrDefault(b => b.DialogResult == DialogResult.Cancel || b.Text == "Cancel" || b.Text == "Close")
                            ?? buttons.First(b => b.Text == "OK");
                        button.PerformClick();
                        // A button may leave the dialog open, so the form is closed directly to
                        // let ShowDialog return.
                        if (form.Visible) form.Close();
                    });
                    Assert.True(texts != null, form.GetType().Name);
                    Assert.NotEqual(DialogResult.Abort, result);
                    Assert.NotEmpty(form.Text);
                    Assert.All(texts, t => Assert.False(string.IsNullOrEmpty(t)));
                    Assert.Empty(covered);
                }
            }
        }

        [Fact]
        public void AReopenedDialogShowsItsRestoredColumnWidthAndItsBottomRowInASmallerClientArea()
        {
            // A fresh folder for each run, so no layout saved by an earlier run exists when the
            // dialog first opens.
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "offset-layout-" + Guid.NewGuid());
            System.IO.Directory.CreateDirectory(folder);
            var channels = new BindingList<IOffsetAdjustChannel> { Fake.Of<IOffsetAdjustChannel>(), Fake.Of<IOffsetAdjustChannel>() };
            var offsetAdjust = Fake.Of<IOffsetAdjust>("Groups", new List<IOffsetAdjustGroup>(), "Mode", EMode.Config, "PathToLayoutFile", folder);
            int shownWidth = 0;
            var closeBounds = System.Drawing.Rectangle.Empty;
            var client = System.Drawing.Rectangle.Empty;
            // The first opening changes the column width and the client size and then closes; the
            // second only records what it shows, so the asserts check what was carried over.
            for (int opening = 0; opening < 2; opening++)
            {
                using (var form = new OffsetAdjustDialog(channels, offsetAdjust))
                {
                    bool first = opening == 0;
                    Ui.ShowDialog(form, () =>
                    {
                        var column = ((DevExpress.XtraGrid.Views.Grid.GridView)Ui.All<IPEGrid>(form).First(g => g.Name == "ipeGridOffsetAdjust").MainView).Columns.First(c => c.Name == "gridColumnChannel");
                        var close = Ui.All<DevExpress.XtraEditors.SimpleButton>(form).First(b => b.Text == "Close");
                        if (first)
                        {
                            column.Width = 210;
                            form.ClientSize = new System.Drawing.Size(900, 640);
                        }
                        else
                        {
                            // The displayed width is read from the DataGridView column whose Tag
                            // is this opening's grid column object.
                            shownWidth = Ui.All<DataGridView>(form).SelectMany(g => g.Columns.Cast<DataGridViewColumn>()).First(c => c.Tag == column).Width;
                            // The Close button's bounds are mapped through screen coordinates into
                            // the form's client coordinates, so they can be compared with
                            // ClientRectangle.
                            closeBounds = form.RectangleToClient(close.Parent.RectangleToScreen(close.Bounds));
                            client = form.ClientRectangle;
                        }
                        close.PerformClick();
                    });
                }
            }
            Assert.Equal(210, shownWidth);
            Assert.Equal(new System.Drawing.Size(900, 640), client.Size);
            // The whole button must lie inside the client area, so the bottom row is not cut off
            // at 900 by 640.
            Assert.True(client.Contains(closeBounds), closeBounds.ToString());
        }
    }
}
