/*
 * Turns a user-chosen CSV file into a tree list filter and turns filter criteria back into a
 * readable name. GetCsvFilterString asks for a file and keeps the first field of each line via
 * SplitCSVLine. It joins those values into one Or expression on a single column. GetFilterName
 * renders And groups operand by operand and hands Or groups to GetOrGroupName. The last used
 * folder is kept in one static field for every caller.
 */
using DevExpress.Data.Filtering;
using DevExpress.Skins;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using CALVETIX.Visual.Controls.Properties;
using CALVETIX.Visual.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// CsvFilterHelper Class which contains useful csv filtering methods for further use
    /// </summary>
    public class CsvFilterHelper
    {
        /// <summary>
        /// Static, so the folder chosen in any dialog becomes the starting folder for the next one
        /// in the whole process.
        /// </summary>
        private static string lastCsvDir = String.Empty;

        internal static string CsvFilterDirectory { get => lastCsvDir; set => lastCsvDir = value; }

        internal static string GetCsvFilterString(Control ctrl, DevExpress.Skins.Skin currentGridSkin, string fieldName, string defaultDirectory)
        {
            var csvFilterString = String.Empty;

            var csvProductFilesDescription = Resources.GRIDVIEW_CSV_FILTER_DESCRIPTION;
            var defaultFilterIndex = 1;
            // The caller's default directory is only used until a file has been picked once.
            if ((String.IsNullOrEmpty(lastCsvDir)) && (!String.IsNullOrEmpty(defaultDirectory))) lastCsvDir = defaultDirectory;
            var csvNamespaces = new string[] { };
            var initialDir = lastCsvDir;
            var parForm = default(Form);
            // Walks up the parent chain and stops at the first parent that is a Form; the starting
            // control itself is never tested, and the owner stays null if no Form is found.
            while ((parForm == null) && (ctrl != null))
            {
                parForm = ctrl.Parent as Form;
                ctrl = ctrl.Parent;
            }

            // If the dialog is not confirmed, the empty string is returned and no filter is
            // applied.
            if (!RALVAZADefaultFileOpenDialog.ShowFileOpenDialog(
                parForm,
                "CALVETIX",
                currentGridSkin,
                initialDir,
                "",
                false,
                true,
                csvProductFilesDescription,
                ref defaultFilterIndex,
                out csvNamespaces,
                ""))
                return csvFilterString;

            if ((csvNamespaces == null) || (csvNamespaces.Length < 1))
                return csvFilterString;

            var csvFilterFile = csvNamespaces[0];
            // Remembers the chosen file's folder for the next call.
            lastCsvDir = (new FileInfo(csvFilterFile)).DirectoryName;

            // FileShare.ReadWrite lets the file be read even while another process has it open for
            // writing.
            using (FileStream fileStream = new FileStream(csvFilterFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new System.IO.StreamReader(fileStream, System.Text.Encoding.Default, true))
            {
                try
                {
                    while (!reader.EndOfStream)
                    {
                        // Each line gives one value: the line is trimmed and then cut down to its
                        // first field.
                        var lineEntry = SplitCSVLine(reader.ReadLine().Trim());

                        if (String.IsNullOrEmpty(lineEntry))
                            continue;

                        var secQuotIndex = 0;
                        // Doubles every single quote so the value stays inside the quoted criteria
                        // literal, e.g. O'Neil becomes O''Neil; the search then jumps past the
                        // pair.
                        while ((secQuotIndex = lineEntry.IndexOf('\'', secQuotIndex)) >= 0)
                        {
                            lineEntry = lineEntry.Insert(secQuotIndex, "'");
                            secQuotIndex = secQuotIndex + 2;
                        }

                        // Values are joined with Or, e.g. lines A and B for field Name give [Name]
                        // = 'A' Or [Name] = 'B'.
                        if (csvFilterString == String.Empty)
                            csvFilterString = "[" + fieldName + "] = '" + lineEntry + "'";
                        else
                            csvFilterString = csvFilterString + " " + GroupOperatorType.Or.ToString() + " " + "[" + fieldName + "] = '" + lineEntry + "'";
                    }
                }
                catch (System.IO.IOException)
                {
                    // Only read errors are caught here, and values read before the error remain in
                    // the result; errors opening the file are not caught in this method.
                    IPEMessageBox.Show(string.Format(Resources.ERROR_FILE_LOCKED, csvFilterFile), " ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }
            }

            return csvFilterString;
        }

        /// <summary>
        /// Returns an empty name unless the control is an IPETreeList and the criteria is a
        /// GroupOperator. A top-level And joins each operand with the localized AND word.
        /// </summary>
        internal static string GetFilterName(Control ctrl, CriteriaOperator mainCriteria)
        {
            var filterName = String.Empty;
            if (!(ctrl is IPETreeList iPETreeList))
                return filterName;

            var operatorCriteria = mainCriteria as GroupOperator;
            if (!ReferenceEquals(operatorCriteria, null))
            {
                var controlLocalizer = Localizer.CreateDefaultLocalizer();
                var publicNodeClassTypes_OperandConnection = controlLocalizer.GetLocalizedString(StringId.FilterBuilderOperandConnectionAND);

                var operandElem = GroupOperatorType.And;
                if (operatorCriteria.OperatorType == operandElem)
                {
                    foreach (var critElem in operatorCriteria.Operands)
                    {
                        if (!String.IsNullOrEmpty(filterName))
                            filterName = filterName + " " + publicNodeClassTypes_OperandConnection + " ";

                        var tmpOpCriteria = critElem as GroupOperator;
                        if (ReferenceEquals(tmpOpCriteria, null))
                        {
                            filterName = filterName + LocalaizableCriteriaToStringProcessor.Process(Localizer.Active, critElem);
                        }
                        else
                        {
                            // For now only first level grouping is supported so only first level grouping will be used for name
                            if (tmpOpCriteria.OperatorType == GroupOperatorType.Or)
                            {
                                filterName = filterName + GetOrGroupName(iPETreeList, tmpOpCriteria);
                            }
                        }
                    }
                }
                else if (operatorCriteria.OperatorType == GroupOperatorType.Or)
                {
                    filterName = filterName + GetOrGroupName(iPETreeList, operatorCriteria);
                }
            }

            return filterName;
        }

        /// <summary>
        /// An Or group is assumed to be a CSV filter of one column, so the caption is taken from its
        /// first operand when it is a BinaryOperator; otherwise the group text is used.
        /// </summary>
        private static string GetOrGroupName(IPETreeList iPETreeList, GroupOperator orGroup)
        {
            var firstCondition = orGroup.Operands[0] as BinaryOperator;
            if (ReferenceEquals(firstCondition, null))
                return LocalaizableCriteriaToStringProcessor.Process(Localizer.Active, orGroup);

            // The caption comes from the column that the first comparison refers to, and it is
            // inserted into the CSV filter name format.
            var columnCaption = iPETreeList.GetColumnCaption(iPETreeList, firstCondition);
            return string.Format(Resources.GRIDVIEW_CSV_FILTER_FUNCTION_NAME, columnCaption);
        }

        /// <summary>
        /// Returns the first semicolon-separated field of a line. A quoted field loses its outer
        /// quotes, and each doubled quote inside it becomes one.
        /// </summary>
        internal static string SplitCSVLine(string entry)
        {
            if (String.IsNullOrEmpty(entry))
                return entry;

            int sepIndex = 0;
            bool foundCSVString = false;
            if (entry.Length > 1)
            {
                // Runs only when the line starts with a quote. A doubled quote moves the index
                // onto its second quote, so the search goes on past it. A lone quote counts as the
                // closing one.
                while (entry[sepIndex] == '"')
                {
                    sepIndex = entry.IndexOf('"', sepIndex + 1);
                    if (sepIndex < 0) break;
                    else if (entry.Length > sepIndex + 1 && entry[sepIndex + 1] == '"') sepIndex++;
                    else
                    {
                        foundCSVString = true;
                        break;
                    }
                }
            }

            // If no closing quote was found, the index is -1 and the line is returned unchanged.
            if (sepIndex >= 0)
            {
                if (foundCSVString)
                {
                    // Worked example: for "a""b";c the closing quote is at index 5. Cutting there
                    // and removing the opening quote leaves a""b. Removing one quote of each pair
                    // then gives a"b.
                    entry = entry.Remove(sepIndex);
                    entry = entry.Remove(0, 1);
                    sepIndex = 0;
                    while (sepIndex >= 0 && sepIndex < entry.Length)
                    {
                        sepIndex = entry.IndexOf('"', sepIndex);
                        if (sepIndex >= 0)
                        {
                            entry = entry.Remove(sepIndex, 1);
                            sepIndex++;
                        }
                    }
                    sepIndex = 0;
                }
                else
                {
                    // An unquoted line is cut at its first semicolon and trimmed, so abc ; def
                    // gives abc. A semicolon at index 0 leaves the line unchanged.
                    sepIndex = entry.IndexOf(';', sepIndex);
                }
                if (sepIndex > 0)
                    entry = entry.Remove(sepIndex).Trim();
            }
            return entry;
        }
    }
}
