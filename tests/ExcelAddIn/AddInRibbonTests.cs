namespace CALVETIX.Tests.ExcelAddIn
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using CALVETIX.IPEmotion.DataIO;
    using CALVETIX.Shared;
    using CALVETIX.Tests.DataIO;
    using CALVETIX.Tests.Shared;
    using CALVETIX.Tests.VisualControls;
    using Extensibility;
    using IPEmotionImportExcelAddIn;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Excel;
    using Xunit;

    /// <summary>
    /// The spreadsheet add-in (part 028) as its host starts it: the host creates Connect, connects it and calls the
    /// ribbon button's LoadFiles; the user picks a program data file in the open dialog.
    /// </summary>
    [Collection("WinForms")]
    public class AddInRibbonTests
    {
        private class RibbonButton : IRibbonControl
        {
            public string Id => Connect.IPE_LOAD_BUTTON;
        }

        /// <summary>Runs the add-in as its host does; the user picks the files typed into the open dialog.</summary>
        private static _Application LoadFiles(string pick)
        {
            var excel = new _Application();
            // The add-in is installed beside the program and opens the program's workspace file.
            string folder = TestWorkspace.Open();
            string installed = Path.Combine(Path.GetDirectoryName(typeof(ApplicationSettings).Assembly.Location), "Workspace.bin");
            File.Copy(folder + "Workspace.bin", installed, true);
            try
            {
                var addIn = new Connect();
                Array custom = new object[0];
                addIn.OnConnection(excel, ext_ConnectMode.ext_cm_Startup, null, ref custom);
                using (Ui.Answer<Form>(form => Ui.PickFile(form, pick), "DialogForm"))
                {
                    addIn.LoadFiles(new RibbonButton());
                }
                addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            }
            finally
            {
                File.Delete(installed);
                ApplicationSettings.SetWorkspaceFile(folder, "Workspace.bin");
                ApplicationSettings.Init();
            }
            return excel;
        }

        [Fact]
        public void LoadFilesFillsAWorkbookWithTheFileChannels()
        {
            var pool = IPEmotionDataFileTests.MakePool(withParameter: true);
            string file = Path.Combine(Path.GetTempPath(), "addin-run.xra");
            new DataIOManager().ExportData("IPEMOTION", file, pool, pool.GetGroupList(), true, "Default");
            var excel = LoadFiles(file);

            object Cell(int sheet, int row, int column) => ((Worksheet)excel.Sheets[sheet]).Cells[row, column].Value2;
            // The new workbook keeps only its first sheet, which takes the group parameters; each group adds a sheet.
            Assert.Equal(new[] { "Brake", "Engine", "Project parameter" }, Enumerable.Range(1, excel.Sheets.Count).Select(i => ((Worksheet)excel.Sheets[i]).Name));
            Assert.Equal(new object[] { "Engine", "Driver", "Anna" }, new[] { Cell(3, 1, 1), Cell(3, 2, 1), Cell(3, 2, 2) });
            Assert.Equal(new object[] { "pressure.X", "pressure", "s", "bar", 0.0, 1.5 },
                         new[] { Cell(1, 1, 1), Cell(1, 1, 2), Cell(1, 2, 1), Cell(1, 2, 2), Cell(1, 4, 1), Cell(1, 4, 2) });
            Assert.Equal(new object[] { "speed", "gear", "km/h", "-", 15.0, null, 2.0 },
                         new[] { Cell(2, 1, 2), Cell(2, 1, 3), Cell(2, 2, 2), Cell(2, 2, 3), Cell(2, 6, 2), Cell(2, 6, 3), Cell(2, 5, 3) });
        }

        /// <summary>Two files picked at once: each gets its own workbook holding that file's data only.</summary>
        [Fact]
        public void LoadFilesGivesEachPickedFileAWorkbookOfItsOwn()
        {
            string folder = Path.Combine(Path.GetTempPath(), "addin-two");
            Directory.CreateDirectory(folder);
            var first = IPEmotionDataFileTests.MakePool(withParameter: true);
            new DataIOManager().ExportData("IPEMOTION", Path.Combine(folder, "a.xra"), first, first.GetGroupList(), true, "Default");
            var second = new CALVETIX.IPEmotion.DataPool.DataPool();
            second.CreateGroup("Oil").AddVector("temperature", CALVETIX.Shared.Types.DataType.FLOAT64).Add(90);
            new DataIOManager().ExportData("IPEMOTION", Path.Combine(folder, "b.xra"), second, second.GetGroupList(), true, "Default");

            var excel = LoadFiles("\"" + Path.Combine(folder, "a.xra") + "\" \"" + Path.Combine(folder, "b.xra") + "\"");

            Assert.Equal(new[] { "Oil", "Sheet1" }, Enumerable.Range(1, excel.Sheets.Count).Select(i => ((Worksheet)excel.Sheets[i]).Name));
        }
    }
}
