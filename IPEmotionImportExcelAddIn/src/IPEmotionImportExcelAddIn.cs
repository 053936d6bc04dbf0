using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CALVETIX.IPEmotion.DataIO;
using CALVETIX.IPEmotion.DataPool;
using CALVETIX.IPEmotion.ImportPluginInterface;
using Excel = Microsoft.Office.Interop.Excel;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared.Types;
using System.Reflection;
using System.Threading;

namespace IPEmotionImportExcelAddIn
{
    /// <summary>
    /// Addin for importing IPEmotion XRA-Files into Microsoft Office Excel.
    /// </summary>
    /// <seealso href="https://msdn.microsoft.com/de-de/library/bb149086.aspx"/>
    /// <seealso href="https://msdn.microsoft.com/de-de/library/bb158434.aspx"/>
    public class IPEmotionImportExcelAddIn
    {
        #region constants/vars
        public static string FRIENDLY_ADD_IN_NAME = "IPEmotionImportExcelAddIn";
        public static readonly string[] AllowedFormats = { "IPEMOTION" };
        private const string NO_VALUE_VALUE = "NOVALUE";
        private const int MAXIMUM_ROW_COUNT = 1048576;
        private const int MAXIMUM_COL_COUNT = 16384;
        private readonly DataIOManager dataIoManager;
        private readonly DataPool dataPool;
        #endregion constants/vars

        #region constructors
        public IPEmotionImportExcelAddIn()
        {
            dataIoManager = new DataIOManager();
            dataPool = new DataPool();
        }
        #endregion constructors

        #region functions

        #region OpenFile
        /// <summary>
        /// Shows a OpenFileDialog so the user can select a XRA File.
        /// </summary>
        /// <param name="dialogCaption">The headline of the dialog.</param>
        /// <param name="filterIndex">inout filterIndex</param>
        /// <returns>Returns the file paths that were selected, if the user canceled the dialog null is returned.</returns>
        public string[] OpenFile(string dialogCaption, ref int filterIndex)
        {
            string[] dialogResult = null;

            try
            {
                string filter = String.Empty;
                DataIOManager dataIoManager = new DataIOManager();

                List<FileFilter> fileFilters = dataIoManager.GetDataFileExtensionFilters(FileFilter.Type.LOAD, AllowedFormats);
                foreach (FileFilter fileFilter in fileFilters)
                {
                    if (filter != "")
                        filter += "|";
                    // Each entry is written as name|extension; the entries themselves are
                    // separated by |.
                    filter += fileFilter.Name + "|" + fileFilter.Extension + ";";
                }

                string directoryPath = String.Empty;
                // directoryPath is always empty at this point, so no start file name is set.
                OpenFileDialog dlg = new OpenFileDialog();
                if (directoryPath != String.Empty)
                    dlg.FileName = directoryPath;
                dlg.Filter = filter;
                dlg.Multiselect = true;
                dlg.CheckFileExists = true;
                dlg.RestoreDirectory = true;
                dlg.Title = (String.IsNullOrEmpty(dialogCaption)) ? String.Empty : dialogCaption;

                // Cancelling the dialog returns null before filterIndex is assigned, so the
                // caller's value is left as it was.
                if (dlg.ShowDialog() != DialogResult.OK)
                    return null;
                dialogResult = dlg.FileNames;
                filterIndex = dlg.FilterIndex;
                // DoEvents lets pending window messages run so the area under the closed dialog is
                // repainted before the import starts.
                Application.DoEvents();

                if (dialogResult == null)
                    return null;
            }
            catch (RuntimeException re)
            {
                IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Base, "EXCEPTION", "IPEmotionImportExcelAddIn::OpenFile(): RuntimeException: {0}", re.ToString());
            }
            return dialogResult;
        }
        #endregion OpenFile

        #region DoImport
        /// <summary>
        /// Imports the Data from the specified IPEmotion file into the data pool.
        /// </summary>
        /// <param name="fileName">The file to import.</param>
        /// <param name="fileImportFormatId">The ID of the importer to use.</param>
        /// <returns>true, if import was successful.</returns>
        public bool DoImport(string fileName, string fileImportFormatId)
        {
            // Both fields are set in the constructor; the check returns false before any importer
            // is requested.
            if (dataIoManager == null || dataPool == null)
            {
                return false;
            }

            // Default return value
            bool result = true;

            // Get importer interface for importing the file with the passed importer object id
            IImportPlugin importer = null;
            try
            {
                // When no importer matches the format id, nothing is imported and the method still
                // returns true.
                importer = dataIoManager.GetImporter(fileImportFormatId);
                if (importer != null)
                {
                    importer.StateChanged += new StateChangedEventHandler(this.importer_StateChanged);

                    // Element or container import
                    dataIoManager.ImportData(importer, fileName, dataPool, false, false, String.Empty, true);
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the pending abort so the thread continues and the method can
                // return false, which would not happen if the abort were left to propagate.
                Thread.ResetAbort();
                IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Base, "EXCEPTION",
                               "IPEmotionImportExcelAddIn::DoImport(): Der Thread wurde abgebrochen");
                result = false;
            }
            catch (Exception exc)
            {
                IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Base, "EXCEPTION",
                               "IPEmotionImportExcelAddIn::DoImport(): Unerwartete Exception: {0}", exc.ToString());
                IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Base, "EXCEPTION",
                               "IPEmotionImportExcelAddIn::DoImport(): Unerwartete Exception Message: {0}", exc.Message);
                // Unexpected errors are shown to the user as well as traced; a thread abort is
                // only traced.
                ShowMessagebox(exc.Message, IpeTrace.Severity.Exception);
                result = false;
            }
            finally
            {
                // The handler is removed in finally so the importer holds no reference to this
                // instance after a failed import either.
                if (importer != null)
                {
                    importer.StateChanged -= new StateChangedEventHandler(this.importer_StateChanged);
                }
            }

            return result;
        }
        #endregion DoImport

        #region WriteData
        /// <summary>
        /// Fills a Excel Worksheet with the data of the IPEmotion File.
        /// </summary>
        /// <param name="excelApplication">The COM-Object from Excel.</param>
        public void WriteData(Excel._Application excelApplication)
        {
            bool truncate = false;

            foreach (DataGroup dataGroup in dataPool)
            {
                IDataObjectCollection dataCollection = dataGroup;
                // With a shared time view the group's own collection is replaced by the library's
                // view of it, and channels are read from that view.
                if (dataPool.SharedTimeComponentView)
                {
                    dataCollection = dataGroup.GetSharedTimeComponentView(true);
                }
                // Each group gets a newly added sheet, so groups that are written later sit in
                // front of earlier ones.
                Excel.Worksheet activeWorksheet = (Excel.Worksheet)excelApplication.Sheets.Add(System.Reflection.Missing.Value,
                                                System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);

                // Seems that excel doesn't allow a longer name
                string worksheetName = dataGroup.Name;
                // Names longer than 31 characters are cut to 31 before the sheet is named; two
                // groups whose names share those first 31 characters give the same sheet name.
                if (worksheetName.Length > 31)
                    worksheetName = worksheetName.Substring(0, 31);
                try
                {
                    activeWorksheet.Name = worksheetName;
                }
                catch (System.Runtime.InteropServices.COMException exc)
                {
                    // Excel rejected the name; the sheet keeps its default name.
                    IpeTrace.Trace(IpeTrace.Severity.Warning, IpeTrace.Filter.Base, "WARNING",
                                    "IPEmotionImportExcelAddIn::WriteData(): Sheet name not set: {0}", exc.Message);
                }
                List<Vector> vectors = new List<Vector>();
                GetVectors(dataCollection, vectors);

                WriteChannelInformation(vectors, activeWorksheet);

                int count = vectors.Count;
                // for each Vector
                for (int vectorCt = 0; vectorCt < count; vectorCt++)
                {

                    // Column indexes are zero-based here, so at vectorCt == 16384 all of Excel's
                    // columns are used; the remaining vectors of this group are dropped and the
                    // loop moves on to the next group.
                    if (vectorCt >= MAXIMUM_COL_COUNT)
                    {
                        ShowMessagebox(string.Format(Properties.Resources.WARNING_EXCEEDED_MAX_COL_COUNT, dataGroup.Name, MAXIMUM_COL_COUNT), IpeTrace.Severity.Warning);
                        break;
                    }

                    Vector values = vectors[vectorCt];
                    int dataLength = values.Count;
                    // Check the data volume
                    if (dataLength > MAXIMUM_ROW_COUNT - 3)
                    {
                        dataLength = MAXIMUM_ROW_COUNT - 3;
                        // The prompt is shown only while truncate is false; once the user answers
                        // Yes it stays true for all later groups in this call, so further cut
                        // columns are shortened without any message.
                        if (!truncate)
                        {
                            DialogResult dr = ShowMessageboxWithYesNoButtons(String.Format(Properties.Resources.WARNING_EXCEEDED_MAX_ROW_COUNT + Properties.Resources.INFORMATION_TRUNCATE_REMAINING_VALUES + Environment.NewLine + Environment.NewLine + Properties.Resources.INFORMATION_HIDE_MESSAGE, values.Name, MAXIMUM_ROW_COUNT));
                            if (dr == System.Windows.Forms.DialogResult.Yes)
                            {
                                truncate = true; // No more messages inside the file
                            }
                        }
                    }

                    // The values are collected into one two-dimensional array so the whole column
                    // is written with a single Value2 assignment instead of one COM call per cell.
                    object[,] curColData = new object[dataLength, 1];

                    for (int valueCt = 0; valueCt < dataLength; valueCt++)
                    {
                        if (values is NumericVector)
                        {
                            var numericVector = values as INumericVector;
                            // Absolute-time channels are written as formatted text; other numeric
                            // channels keep their raw number so Excel can calculate with them.
                            bool isAbsoluteTime = TestDriveHelper.IsAbsoluteTimeChannel(numericVector);
                            if (valueCt < dataLength)
                            {
                                if (!values.IsNoValue(valueCt))
                                {
                                    if (isAbsoluteTime)
                                    {
                                        curColData[valueCt, 0] = numericVector.GetFormattedValue(valueCt);
                                    }
                                    else
                                    {
                                        curColData[valueCt, 0] = numericVector[valueCt];
                                    }
                                }
                                else
                                {
                                    // Samples marked as having no value are written as the NOVALUE
                                    // text, so gaps stay visible and are not read as zero.
                                    curColData[valueCt, 0] = NO_VALUE_VALUE;
                                }
                            }
                        }
                        else if (values is TextVector)
                        {
                            var textVector = values as TextVector;
                            if (valueCt < dataLength)
                            {
                                if (!values.IsNoValue(valueCt))
                                {
                                    curColData[valueCt, 0] = textVector.GetFormattedValue(valueCt);
                                }
                                else
                                {
                                    curColData[valueCt, 0] = NO_VALUE_VALUE;
                                }
                            }
                        }
                        else if (values is BlockVector)
                        {
                            var blockVector = values as BlockVector;
                            if (valueCt < dataLength)
                            {
                                if (!values.IsNoValue(valueCt))
                                {
                                    curColData[valueCt, 0] = blockVector.GetFormattedValue(valueCt);
                                }
                                else
                                {
                                    curColData[valueCt, 0] = NO_VALUE_VALUE;
                                }
                            }
                        }

                    }
                    try
                    {
                        // An empty vector writes nothing, since a range ending at row 3 would
                        // overwrite the header.
                        if (dataLength > 0)
                        {
                            // Values start at row 4 below the three header rows; the range spans
                            // dataLength rows in column vectorCt + 1, e.g. 10 values in the first
                            // vector fill A4:A13.
                            Excel.Range targetRange = GetRows(4, dataLength + 3, vectorCt + 1, (vectorCt + 1), activeWorksheet);
                            targetRange.Value2 = curColData;
                        }
                    }
                    catch (OutOfMemoryException oem)
                    {
                        ShowMessagebox(Properties.Resources.ERROR_IMPORT_LESS_MEMORY_AVAILABLE, IpeTrace.Severity.Exception);
                        // After a memory failure the active window is closed without saving, and
                        // WriteData returns without writing further groups.
                        excelApplication.ActiveWindow.Close(false); // Discard existing data.
                        IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Base, "EXCEPTION",
                                        "IPEmotionImportExcelAddIn::WriteData(): OutOfMemoryException: {0}", oem.Message);
                        IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Base, "EXCEPTION",
                                        "IPEmotionImportExcelAddIn::WriteData(): OutOfMemoryException: {0}", oem.ToString());
                        return; // leave WriteData, we have no data now
                    }
                    catch (Exception exc)
                    {
                        IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Base, "EXCEPTION",
                                        "IPEmotionImportExcelAddIn::WriteData(): Exception: {0}", exc.Message);
                        IpeTrace.Trace(IpeTrace.Severity.Exception, IpeTrace.Filter.Base, "EXCEPTION",
                                "IPEmotionImportExcelAddIn::WriteData(): Exception: {0}", exc.ToString());
                    }
                }
                // AutoFit is measured on the name row only and is skipped when the group has no
                // vectors.
                if (count > 0)
                {
                    Excel.Range formatRange = GetRows(1, 1, 1, count, activeWorksheet);
                    formatRange.Columns.AutoFit();
                }
            }
        }

        /// <summary>
        /// Displays the specified message in a message box.
        /// </summary>
        /// <param name="message">The message to display.</param>
        private static void ShowMessagebox(string message, IpeTrace.Severity severity)
        {
            System.Windows.Forms.MessageBox.Show(message, FRIENDLY_ADD_IN_NAME);
            // The trace is written after the box is closed and always names WriteData, even when
            // the message comes from DoImport.
            IpeTrace.Trace(severity, IpeTrace.Filter.Base, "WARNING", "IPEmotionImportExcelAddIn::WriteData(): ShowMessagebox: {0}", message);
        }
        /// <summary>
        /// Displays the specified message in a message box with Yes/No Buttons
        /// </summary>
        /// <param name="message">The message to display.</param>
        private static DialogResult ShowMessageboxWithYesNoButtons(string message)
        {
            IpeTrace.Trace(IpeTrace.Severity.Error, IpeTrace.Filter.Base, "WARNING", "IPEmotionImportExcelAddIn::WriteData(): ShowMessageboxWithYesNoButtons: {0}", message);
            return System.Windows.Forms.MessageBox.Show(message, FRIENDLY_ADD_IN_NAME, MessageBoxButtons.YesNo);
        }

        /// <summary>
        /// Writes the channel information into the specified worksheet.
        /// This function writes the name, the unit and the comment of each vector to the worksheet.
        /// </summary>
        /// <param name="vectors">The vectors to write.</param>
        /// <param name="activeWorksheet">the worksheet to write to.</param>
        private void WriteChannelInformation(List<Vector> vectors, Excel.Worksheet activeWorksheet)
        {
            int vectorCt = 0;
            // Row 0 holds names, row 1 units, row 2 comments, one column per vector, matching the
            // three header rows above the data.
            string[,] vectorInfo = new string[3, vectors.Count];
            foreach (Vector vector in vectors)
            {
                vectorInfo[0, vectorCt] = vector.Name;
                vectorInfo[1, vectorCt] = vector.Unit;
                vectorInfo[2, vectorCt] = vector.Comment;
                vectorCt++;
            }

            // The header is written for every vector, including any beyond the column limit that
            // the data loop stops at.
            if (vectorCt == 0)
                return;
            Excel.Range headerRange = GetRows(1, 3, 1, vectorCt, activeWorksheet);
            headerRange.Value2 = vectorInfo;
            Excel.Range nameRowRange = GetRows(1, 1, 1, vectorCt, activeWorksheet);
            nameRowRange.Font.Bold = true;

        }


        /// <summary>
        /// Returns a range of cells from activeWorksheet.
        /// </summary>
        /// <param name="startRow">Topleft x position</param>
        /// <param name="endRow">Bottomright x position</param>
        /// <param name="startColumn">Topleft y position</param>
        /// <param name="endColumn">Bottomright y position</param>
        /// <param name="activeWorksheet">The current worksheet</param>
        /// <returns>The range between the two cells.</returns>
        private Excel.Range GetRows(int startRow, int endRow, int startColumn, int endColumn, Excel.Worksheet activeWorksheet)
        {
            object startCell = activeWorksheet.Cells[startRow, startColumn];
            object endCell = activeWorksheet.Cells[endRow, endColumn];
            return activeWorksheet.Range[startCell, endCell];
        }

        /// <summary>
        /// Counts the DataObject an add the subVectors into a List.
        /// </summary>
        /// <param name="dataCollection">A collection of DataObject which will be parsed.</param>
        /// <param name="vectors">A List in which the subVectors are stored.</param>
        /// <returns>The length of the longest Vector.</returns>
        private int GetVectors(IDataObjectCollection dataCollection, List<Vector> vectors)
        {
            // Only X's length counts for signals, while both X and Y are added as columns.
            int datalength = 0;
            foreach (CALVETIX.IPEmotion.DataPool.DataObject curObject in dataCollection)
            {
                if (curObject is NumericVector)
                {
                    NumericVector numericVector = curObject as NumericVector;
                    if (numericVector.Count > datalength)
                    {
                        datalength = numericVector.Count;
                    }
                    vectors.Add(numericVector);
                }
                else if (curObject is Signal)
                {
                    Signal signal = curObject as Signal;
                    if (signal.X.Count > datalength)
                    {
                        datalength = signal.X.Count;
                    }
                    vectors.Add(signal.X);
                    vectors.Add(signal.Y);
                }
                else if (curObject is Matrix)
                {
                    Matrix matrix = curObject as Matrix;
                    // Each vector of a matrix becomes its own column, in the order the matrix
                    // returns them.
                    foreach (INumericVector vector in matrix.Vectors)
                    {
                        if (vector.Count > datalength)
                        {
                            datalength = vector.Count;
                        }
                        vectors.Add(vector as Vector);
                    }
                }
                else if (curObject is TextVector)
                {
                    TextVector textVector = (TextVector)curObject;
                    if (textVector.Count > datalength)
                    {
                        datalength = textVector.Count;
                    }
                    vectors.Add(textVector);
                }
                else if (curObject is BlockSignal)
                {
                    BlockSignal blockVector = (BlockSignal)curObject;
                    // If the data-type of Y-Axis is not textual, it must be a BlockVector. No support right now
                    if (blockVector.Y.DataFormatType.IsText())
                    {
                        if (blockVector.X.Count > datalength)
                        {
                            datalength = blockVector.X.Count;
                        }
                        vectors.Add(blockVector.X);
                        vectors.Add(blockVector.Y);
                    }
                }

            }
            return datalength;
        }
        #endregion WriteData

        #region WriteProjectParameterSheet
        /// <summary>
        /// Writes the ProjectParameter from the IPEmotion XRA file into Excel.
        /// </summary>
        /// <param name="excelApplication"></param>
        public void WriteProjectParameterSheet(Excel._Application excelApplication)
        {
            bool containsData = false;
            foreach (DataGroup dataGroup in dataPool)
            {
                // The sheet is only touched when at least one group has user parameters, so an
                // import without parameters leaves the first sheet unchanged.
                if (dataGroup.UserPropertyList.Count > 0)
                {
                    containsData = true;
                    break;
                }
            }
            if (!containsData)
                return;

            // The first sheet of the workbook is reused and renamed; it is not a newly added
            // sheet.
            Excel.Worksheet activeWorksheet = (Excel.Worksheet)excelApplication.Sheets[1];
            activeWorksheet.Name = "Project parameter";
            uint row = 1;
            foreach (DataGroup dataGroup in dataPool)
            {
                if (dataGroup.UserPropertyList.Count > 0)
                {
                    Excel.Range currRange = activeWorksheet.Cells[row, 1];
                    currRange.Font.Bold = true;
                    currRange.Value2 = dataGroup.Name;
                    row++;
                    foreach (UserParameter userParameter in dataGroup.UserPropertyList)
                    {
                        string key = userParameter.Key;
                        string val = userParameter.Value;
                        activeWorksheet.Cells[row, 1].Value2 = key;
                        activeWorksheet.Cells[row, 2].Value2 = val;
                        row++;
                        
                    }
                    // Three rows are added after each group's last parameter, which leaves two
                    // empty rows between groups: 1 for the heading, n for parameters, then the
                    // next heading at row n + 5.
                    row += 3;
                }
            }
        }
        #endregion WriteProjectParameterSheet

        #region Close
        /// <summary>
        /// Resets the currently loaded DataPool and frees its memory.
        /// </summary>
        public void Close()
        {
            if (dataPool != null)
            {
                dataPool.Reset();
                // The collection is forced right after Reset so the memory of large imports is
                // released at once rather than at the next automatic collection.
                GC.Collect();
            }
        }
        #endregion Close
        #region callbacks
        /// <summary>
        /// Handles the StateChanged event of the Importer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CALVETIX.IPEmotion.ImportPluginInterface.StateChangedEventArgs"/> instance containing the event data.</param>
        private void importer_StateChanged(object sender, StateChangedEventArgs e)
        {
        }
        #endregion callbacks

        #region helper
        /// <summary>
        /// Returns the directory path of the AddIn, which contains the DLl file.
        /// </summary>
        /// <returns>The directory path of the AddIn.</returns>
        public static String GetDirectoryOfLibrary()
        {

            AssemblyName currAssemblyName = Assembly.GetExecutingAssembly().GetName();
            // CodeBase is a file URI; the UriBuilder path is escaped, so it is unescaped before
            // the directory is taken, which keeps spaces in the path intact.
            UriBuilder uri = new UriBuilder(currAssemblyName.CodeBase);
            string path = Uri.UnescapeDataString(uri.Path);
            return Path.GetDirectoryName(path);
        }
        #endregion helper
        #endregion functions
    }
}
