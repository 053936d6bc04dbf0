/*
 * Holds the options for exporting a page preview to an XLS file: hyperlink export, whether to
 * ignore the 256-column and 65536-row limits, the sheet name, grid lines and native format.
 * ReadUserSettings loads them from entries under the XLSExportOptions group node of a
 * PagePreviewExportOptionsSettings object. WriteUserSettings stores them under the same tags, so
 * both methods must keep using the same constants. The properties pass values straight through to
 * the fields.
 */
using System.Drawing.Printing;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>Options for exporting a cPagePreview document to a xls file.</summary>
    /// <date>2010-01-25</date>
    public class XLSExportOptions
    {
        /// <summary>
        /// Group node for every XLS export entry. Changing it, or any tag constant, leaves
        /// previously saved values unread.
        /// </summary>
        private const string NODE_NAME_XLS_EXPORT_OPTIONS = "XLSExportOptions";
        private const string NODE_NAME_EXPORT_HYPERLINKS = "exportHyperlinks";
        private const string NODE_NAME_IGNORE_256_COLUMNS_LIMIT = "ignore256ColumnsLimit";
        private const string NODE_NAME_IGNORE_65536_ROWS_LIMIT = "ignore65536RowsLimit";
        private const string NODE_NAME_SHEET_NAME = "sheetName";
        private const string NODE_NAME_SHOW_GRID_LINES = "showGridLines";
        private const string NODE_NAME_USE_NATIVE_FORMAT = "useNativeFormat";

        private bool exportHyperlinks = false;
        private bool ignore256ColumnsLimit = false;
        private bool ignore65536RowsLimit = false;
        private string sheetName = string.Empty;
        private bool showGridLines = false;
        /// <summary>
        /// useNativeFormat is the only option that starts as true, and its read default is also
        /// true. Every other flag starts as false and defaults to false.
        /// </summary>
        private bool useNativeFormat = true;

        /// <summary>Gets or sets exportHyperlinks.</summary>
        public bool ExportHyperlinks
        {
            get { return exportHyperlinks; }
            set { exportHyperlinks = value; }
        }

        /// <summary>Gets or sets ignore256ColumnsLimit.</summary>
        public bool Ignore256ColumnsLimit
        {
            get { return ignore256ColumnsLimit; }
            set { ignore256ColumnsLimit = value; }
        }

        /// <summary>Gets or sets ignore65536RowsLimit.</summary>
        public bool Ignore65536RowsLimit
        {
            get { return ignore65536RowsLimit; }
            set { ignore65536RowsLimit = value; }
        }

        /// <summary>Gets or sets sheetName.</summary>
        public string SheetName
        {
            get { return sheetName; }
            set { sheetName = value; }
        }

        /// <summary>Gets or sets showGridLines.</summary>
        public bool ShowGridLines
        {
            get { return showGridLines; }
            set { showGridLines = value; }
        }

        /// <summary>Gets or sets useNativeFormat.</summary>
        public bool UseNativeFormat
        {
            get { return useNativeFormat; }
            set { useNativeFormat = value; }
        }

        /// <summary>
        /// Each field is overwritten from its entry, using the same default as its initializer.
        /// Calling this therefore replaces all six options, not just those present in the settings.
        /// </summary>
        internal void ReadUserSettings(PagePreviewExportOptionsSettings settings)
        {
            exportHyperlinks = settings.GetBoolEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_EXPORT_HYPERLINKS, false);
            ignore256ColumnsLimit = settings.GetBoolEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_IGNORE_256_COLUMNS_LIMIT, false);
            ignore65536RowsLimit = settings.GetBoolEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_IGNORE_65536_ROWS_LIMIT, false);
            // The sheet name defaults to an empty string rather than null, and nothing here picks
            // a name when it is empty.
            sheetName = settings.GetEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_SHEET_NAME, string.Empty);
            showGridLines = settings.GetBoolEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_SHOW_GRID_LINES, false);
            useNativeFormat = settings.GetBoolEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_USE_NATIVE_FORMAT, true);
        }

        /// <summary>
        /// Writes all six options, each under its own tag in the group node that ReadUserSettings
        /// reads, so a value saved here is restored there.
        /// </summary>
        internal void WriteUserSettings(PagePreviewExportOptionsSettings settings)
        {
            settings.MakeEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_EXPORT_HYPERLINKS, exportHyperlinks);

            settings.MakeEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_IGNORE_256_COLUMNS_LIMIT, ignore256ColumnsLimit);

            settings.MakeEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_IGNORE_65536_ROWS_LIMIT, ignore65536RowsLimit);

            settings.MakeEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_SHEET_NAME, sheetName);

            settings.MakeEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_SHOW_GRID_LINES, showGridLines);

            settings.MakeEntry(NODE_NAME_XLS_EXPORT_OPTIONS, NODE_NAME_USE_NATIVE_FORMAT, useNativeFormat);
        }
    }
}
