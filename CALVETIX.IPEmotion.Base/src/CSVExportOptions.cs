using System.Globalization;
using System.Text;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>
    /// Describes the parameters provided to a ExportContext object.
    /// </summary>
    public class CSVExportOptions
    {
        #region Attributes (7) 

        /// <summary>
        /// Section and key names as stored in the settings file; renaming them makes earlier saved
        /// values unreadable. The separator key is spelled "separator" in the file.
        /// </summary>
        private const string NODE_NAME_CSV_EXPORT_OPTIONS = "CSVExportOptions";
        private const string NODE_NAME_ENCODING = "encoding";
        private const string NODE_NAME_QUOTE_STRINGS = "quoteStrings";
        private const string NODE_NAME_SEPERATOR = "separator";

        private Encoding encoding = Encoding.Default;

        private bool quoteStrings = true;

        /// <summary>
        /// Used only until ReadUserSettings runs; the read default is the culture list separator,
        /// not this semicolon.
        /// </summary>
        private string separator = ";";
        #endregion Attributes 

        #region Properties (3) 

        /// <summary>
        /// Gets or sets the encoding.
        /// </summary>
        public Encoding Encoding
        {
            get
            {
                return encoding;
            }
            set
            {
                encoding = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether quote strings.
        /// </summary>
        public bool QuoteStrings
        {
            get
            {
                return quoteStrings;
            }
            set
            {
                quoteStrings = value;
            }
        }

        /// <summary>
        /// Gets or sets the separator.
        /// </summary>
        public string Separator
        {
            get
            {
                return separator;
            }
            set
            {
                separator = value;
            }
        }
        #endregion Properties 

        #region Methods (5) 

        /* -----------------------------------------------------
         * method ReadUserSettings
         */

        /// <summary>
        /// Define and read the program user settings.
        /// User settings in this case are provided from an object outside
        /// this class
        /// </summary>
        /// <param name="settings">class containing the needed user settings</param>
        internal void ReadUserSettings(PagePreviewExportOptionsSettings settings)
        {
            // Missing entries fall back to the system default encoding, quoting on, and the
            // current culture's list separator, e.g. ";" on a German system or "," on an English
            // one.
            encoding = settings.GetEncodingEntry(NODE_NAME_CSV_EXPORT_OPTIONS, NODE_NAME_ENCODING, Encoding.Default);
            quoteStrings = settings.GetBoolEntry(NODE_NAME_CSV_EXPORT_OPTIONS, NODE_NAME_QUOTE_STRINGS, true);
            separator = settings.GetEntry(NODE_NAME_CSV_EXPORT_OPTIONS, NODE_NAME_SEPERATOR, 
                                                CultureInfo.CurrentCulture.TextInfo.ListSeparator);
        }

        /* -----------------------------------------------------
         * method WriteUserSettings
         */

        /// <summary>
        /// Define and write the program user settings.
        /// User settings in this class are written to an object outside
        /// this class.
        /// </summary>
        /// <param name="settings">to write user settings for</param>
        internal void WriteUserSettings(PagePreviewExportOptionsSettings settings)  //PRQA S 6404
        {
            // Keys and sections must match ReadUserSettings so that a saved value is found again
            // on the next start.
            settings.MakeEntry(NODE_NAME_CSV_EXPORT_OPTIONS, NODE_NAME_ENCODING, encoding);
            settings.MakeEntry(NODE_NAME_CSV_EXPORT_OPTIONS, NODE_NAME_QUOTE_STRINGS, quoteStrings);
            settings.MakeEntry(NODE_NAME_CSV_EXPORT_OPTIONS, NODE_NAME_SEPERATOR, separator);
        }
        #endregion Methods 
    }
}
