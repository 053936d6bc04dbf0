/*
 * Tests the program's own file dialogs against a temporary folder. The folder holds a subfolder
 * "sub", two .txt files and one .dat file, and is made in the constructor and deleted in Dispose.
 * Nested subclasses expose protected members, so a Ui.ShowDialog callback can act as the user
 * while the dialog is modal. The last two tests call the static ShowFile…Dialog helpers instead.
 * Because those calls block, a timer or Ui.Answer finds the dialog and presses its buttons.
 * UseStandardDialog is turned off around each call and set back to true in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVETIX.Visual.Controls;
using Xunit;

namespace CALVETIX.Tests.VisualControls
{
    [Collection("WinForms")]
    public class FileDialogTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens. xUnit builds one instance per test,
        /// so each test gets a folder of its own.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "calvetix-filedialog-" + Guid.NewGuid().ToString("N"));

        public FileDialogTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "a.txt"), "a");
            File.WriteAllText(Path.Combine(folder, "b.txt"), "b");
            File.WriteAllText(Path.Combine(folder, "c.dat"), "c");
        }

        public void Dispose()
        {
            // The recursive delete also removes the files and the "sub" folder.
            Directory.Delete(folder, true);
        }

        /// <summary>Opens the protected members a user works with.</summary>
        private class OpenDialog : RALVAZAFileOpenDialog
        {
            public string[] Entries => FileListControlEntries;
            public int Selected { get => FileListControlSelectedIndex; set => FileListControlSelectedIndex = value; }
            public string TypedName { get => EditorFileName; set => EditorFileName = value; }
            /// <summary>
            /// PerformClick runs the same handler as a user's click on OK.
            /// </summary>
            public void ClickOk() => OpenFileButton.PerformClick();
        }

        private class SaveDialog : RALVAZAFileSaveDialog
        {
            public string[] Entries => FileListControlEntries;
            public string TypedName { get => EditorFileName; set => EditorFileName = value; }
            public void ClickOk() => OpenFileButton.PerformClick();
        }

        [Fact]
        public void OpenDialogListsFolderAndReturnsChosenFile()
        {
            using (var dialog = new OpenDialog { InitialDirectory = folder, Filter = "Text files|*.txt|All files|*.*" })
            {
                string[] listed = null;
                var result = Ui.ShowDialog(dialog, () =>
                {
                    listed = dialog.Entries;
                    // Selects the entry by its position in the listed names. IndexOf yields -1 if
                    // "b.txt" is not listed.
                    dialog.Selected = Array.IndexOf(listed, "b.txt");
                    dialog.ClickOk();
                });
                // The folder comes first, then only the files matching the first filter, *.txt, so
                // c.dat is not listed.
                Assert.Equal(new[] { "sub", "a.txt", "b.txt" }, listed);
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(Path.Combine(folder, "b.txt"), dialog.FileName);
            }
        }

        [Fact]
        public void SaveDialogReturnsTypedNameWithExtension()
        {
            using (var dialog = new SaveDialog { InitialDirectory = folder, Filter = "Data files|*.dat" })
            {
                string[] listed = null;
                string completed = null;
                var result = Ui.ShowDialog(dialog, () =>
                {
                    listed = dialog.Entries;
                    // A name typed without an extension.
                    dialog.TypedName = "new";
                    // The first press only completes the name; the second one saves.
                    dialog.ClickOk();
                    completed = dialog.TypedName;
                    dialog.ClickOk();
                });
                // With the *.dat filter, c.dat is the only file listed beside the subfolder.
                Assert.Equal(new[] { "sub", "c.dat" }, listed);
                // The first press appends the filter's extension: "new" becomes "new.dat".
                Assert.Equal("new.dat", completed);
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(Path.Combine(folder, "new.dat"), dialog.FileName);
            }
        }

        [Fact]
        public void DefaultSaveDialogPresetsSuggestedName()
        {
            // The program's own save dialog (not the Windows one) gets the suggested name, with the filter's extension.
            string shown = null;
            // The timer ticks on the UI thread every 200 ms while the modal save dialog pumps
            // messages.
            var answer = new Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                var box = Application.OpenForms.OfType<RALVAZAFileSaveDialog>().FirstOrDefault();
                // Ticks before the dialog is shown do nothing.
                if (box == null || !box.Visible)
                    return;
                // Stopped first, so a later tick can't read or click a second time.
                answer.Stop();
                // Reads the file-name editor by its control name, as the user would see it.
                shown = box.Controls.Find("textEditOpenFileName", true).Single().Text;
                ((IPEButton)box.Controls.Find("simpleButtonOpenFileCancel", true).Single()).PerformClick();
            };
            // Forces the program's own dialog. It is reset to true in finally, so later tests
            // start from the standard dialog.
            RALVAZADefaultFileSaveDialog.UseStandardDialog = false;
            answer.Start();
            try
            {
                int index = 1;
                RALVAZADefaultFileSaveDialog.ShowFileSaveDialog(null, "Test", null, folder, "report", false, "Data files|*.dat", ref index, out string chosen, null);
            }
            finally
            {
                answer.Dispose();
                RALVAZADefaultFileSaveDialog.UseStandardDialog = true;
            }
            // "report" plus the .dat extension taken from the filter.
            Assert.Equal("report.dat", shown);
        }

        [Fact]
        public void DefaultOpenDialogPreselectsInitialFile()
        {
            // The program's own open dialog (not the Windows one) preselects the given file, so OK opens it.
            var answer = Ui.Answer<RALVAZAFileOpenDialog>(box =>
            {
                ((IPEButton)box.Controls.Find("simpleButtonOpenFile", true).Single()).PerformClick();
                // If OK did not close the dialog with OK, Cancel is pressed so the blocking call
                // returns and the assertion fails instead of hanging.
                if (box.DialogResult != DialogResult.OK)
                    ((IPEButton)box.Controls.Find("simpleButtonOpenFileCancel", true).Single()).PerformClick();
            });
            RALVAZADefaultFileOpenDialog.UseStandardDialog = false;
            string[] chosen;
            try
            {
                int index = 1;
                RALVAZADefaultFileOpenDialog.ShowFileOpenDialog(null, "Test", null, folder, "b.txt", false, true, "Text files|*.txt", ref index, out chosen, null);
            }
            finally
            {
                answer.Dispose();
                RALVAZADefaultFileOpenDialog.UseStandardDialog = true;
            }
            // The preselected b.txt comes back as its full path, the only entry.
            Assert.Equal(new[] { Path.Combine(folder, "b.txt") }, chosen);
        }
    }
}
