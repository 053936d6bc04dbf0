namespace CALVETIX.Tests.ExcelAddIn
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using CALVETIX.Tests.DataIO;
    using CALVETIX.Tests.VisualControls;
    using Microsoft.Office.Interop.Excel;
    using Xunit;

    /// <summary>
    /// The add-in's load button (part 028) in the host stand-in: the user picks a file in the file dialog.
    /// </summary>
    [Collection("WinForms")]
    public class LoadFilesTests
    {
        private class LoadButton : Microsoft.Office.Core.IRibbonControl
        {
            public string Id { get { return IPEmotionImportExcelAddIn.Connect.IPE_LOAD_BUTTON; } }
        }

        [Fact]
        public void LoadedFileGoesIntoANewWorkbookThatKeepsItsFirstSheet()
        {
            // The test plug-in, put beside the data manager as DataIOTests does, reads the file.
            RuntimeHelpers.RunClassConstructor(typeof(DataIOTests).TypeHandle);
            string file = Path.Combine(Path.GetTempPath(), "load28.tv");
            File.WriteAllLines(file, new[] { "speed;1;2.5", "rpm;800" });
            // The add-in reads the workspace file beside it.
            string workspace = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Workspace.bin");
            File.Copy(Path.Combine(CALVETIX.Tests.Shared.TestWorkspace.Open(), "Workspace.bin"), workspace, true);
            var connect = new IPEmotionImportExcelAddIn.Connect();
            File.Delete(workspace);
            var excel = new _Application();
            Array custom = new object[0];
            connect.OnConnection(excel, Extensibility.ext_ConnectMode.ext_cm_Startup, null, ref custom);

            var timer = new Timer { Interval = 300 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (++ticks > 60)
                    {
                        form.Close();
                        continue;
                    }
                    var name = Ui.All<ComboBox>(form).FirstOrDefault(c => c.Parent == form && c.DropDownStyle == ComboBoxStyle.DropDown);
                    var open = Ui.All<Button>(form).FirstOrDefault(b => b.Text.Replace("&", string.Empty) == "Open");
                    if (name != null && open != null)
                    {
                        timer.Stop();
                        name.Text = file;
                        open.PerformClick();
                    }
                }
            };
            string allowed = IPEmotionImportExcelAddIn.IPEmotionImportExcelAddIn.AllowedFormats[0];
            IPEmotionImportExcelAddIn.IPEmotionImportExcelAddIn.AllowedFormats[0] = "TESTVALUES";
            try
            {
                timer.Start();
                connect.LoadFiles(new LoadButton());
            }
            finally
            {
                IPEmotionImportExcelAddIn.IPEmotionImportExcelAddIn.AllowedFormats[0] = allowed;
                timer.Dispose();
                File.Delete(file);
            }

            Assert.Equal(new[] { "load28", "Sheet1" }, Enumerable.Range(1, excel.Sheets.Count).Select(i => ((Worksheet)excel.Sheets[i]).Name));
            Assert.Equal("speed", ((Worksheet)excel.Sheets[1]).Cells[1, 1].Value2);
        }
    }
}
