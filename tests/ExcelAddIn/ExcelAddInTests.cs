namespace CALVETIX.Tests.ExcelAddIn
{
    using System.IO;
    using System.Runtime.CompilerServices;
    using CALVETIX.Tests.DataIO;
    using Microsoft.Office.Interop.Excel;
    using Xunit;

    /// <summary>
    /// The spreadsheet add-in (part 028): a file imported through the data manager, written into a workbook of the host stand-in.
    /// </summary>
    public class ExcelAddInTests
    {
        [Fact]
        public void WritesImportedChannelsAsColumnsBelowTheirHeader()
        {
            // The test plug-in is put beside the data manager as DataIOTests does.
            RuntimeHelpers.RunClassConstructor(typeof(DataIOTests).TypeHandle);
            string file = Path.Combine(Path.GetTempPath(), "run28.tv");
            File.WriteAllLines(file, new[] { "speed;1;2.5", "rpm;800" });
            var addIn = new IPEmotionImportExcelAddIn.IPEmotionImportExcelAddIn();
            var excel = new _Application();
            excel.Workbooks.Add(System.Reflection.Missing.Value);

            Assert.True(addIn.DoImport(file, "TESTVALUES"));
            addIn.WriteData(excel);

            var sheet = (Worksheet)excel.Sheets[1];
            object Cell(int row, int column) => sheet.Cells[row, column].Value2;
            Assert.Equal("run28", sheet.Name);
            Assert.Equal(new object[] { "speed", "rpm", 1.0, 800.0, 2.5, null },
                         new[] { Cell(1, 1), Cell(1, 2), Cell(4, 1), Cell(4, 2), Cell(5, 1), Cell(5, 2) });
        }
    }
}
