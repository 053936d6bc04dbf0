using System.Drawing;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>
    /// Describes the parameters provided to a ExportContext object.
    /// </summary>
    public class HTMLExportOptions
    {
        #region Attributes (8) 
        /// <summary>
        /// Keys for values found only in this section; the shared keys come from
        /// PagePreviewExportOptions.
        /// </summary>
        private const string NODE_NAME_HTML_EXPORT_OPTIONS = "HTMLExportOptions";
        private const string NODE_NAME_CHARACTER_SET = "characterSet";
        private const string NODE_NAME_REMOVE_SECONDARY_SYMBOLS = "removeSecondarySymbols";
        private const string NODE_NAME_TITLE = "title";

        private string characterSet = "utf-8";

        /// <summary>
        /// Read back as the integer 1 when missing; this only agrees with SingleFile if that member
        /// has the value 1.
        /// </summary>
        private ExportModes exportMode = ExportModes.SingleFile;

        private Color pageBorderColor = Color.Black;

        private int pageBorderWidth = 1;

        /// <summary>
        /// Empty means no page range was given.
        /// </summary>
        private string pageRange = string.Empty;

        private bool removeSecondarySymbols;
        private string title = string.Empty;
        #endregion Attributes 

        #region Properties (7) 

        /// <summary>
        /// Gets or sets the character set.
        /// </summary>
        public string CharacterSet
        {
            get
            {
                return characterSet;
            }
            set
            {
                characterSet = value;
            }
        }

        /// <summary>
        /// Gets or sets the export mode.
        /// </summary>
        public ExportModes ExportMode
        {
            get
            {
                return exportMode;
            }
            set
            {
                exportMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the page border color.
        /// </summary>
        public Color PageBorderColor
        {
            get
            {
                return pageBorderColor;
            }
            set
            {
                pageBorderColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the page border width.
        /// </summary>
        public int PageBorderWidth
        {
            get
            {
                return pageBorderWidth;
            }
            set
            {
                pageBorderWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the page range.
        /// </summary>
        public string PageRange
        {
            get
            {
                return pageRange;
            }
            set
            {
                pageRange = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether remove secondary symbols.
        /// </summary>
        public bool RemoveSecondarySymbols
        {
            get
            {
                return removeSecondarySymbols;
            }
            set
            {
                removeSecondarySymbols = value;
            }
        }
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }
        #endregion Properties 

        #region Methods (3) 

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
            // Missing entries give "utf-8", export mode 1, black border one unit wide, empty page
            // range, secondary symbols kept and an empty title.
            characterSet = settings.GetEntry(NODE_NAME_HTML_EXPORT_OPTIONS, NODE_NAME_CHARACTER_SET, "utf-8");
            // The mode is stored as an integer and cast back without a range check, so an unknown
            // number in the file becomes an undefined enum value.
            exportMode = (ExportModes) settings.GetIntEntry(NODE_NAME_HTML_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_EXPORT_MODE, 1);
            pageBorderColor = settings.GetColorEntry(NODE_NAME_HTML_EXPORT_OPTIONS, 
                                                PagePreviewExportOptions.NODE_NAME_PAGE_BORDER_COLOR, Color.Black);
            pageBorderWidth = settings.GetIntEntry(NODE_NAME_HTML_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_PAGE_BORDER_WIDTH, 1);
            pageRange = settings.GetEntry(NODE_NAME_HTML_EXPORT_OPTIONS, 
                                                PagePreviewExportOptions.NODE_NAME_PAGE_RANGE, string.Empty);
            removeSecondarySymbols = settings.GetBoolEntry(NODE_NAME_HTML_EXPORT_OPTIONS, NODE_NAME_REMOVE_SECONDARY_SYMBOLS, false);
            title = settings.GetEntry(NODE_NAME_HTML_EXPORT_OPTIONS, NODE_NAME_TITLE, string.Empty);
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
        internal void WriteUserSettings(PagePreviewExportOptionsSettings settings)   //PRQA S 6404
        {
            settings.MakeEntry(NODE_NAME_HTML_EXPORT_OPTIONS, NODE_NAME_CHARACTER_SET, characterSet);
            // Written as an integer to mirror the cast in ReadUserSettings.
            settings.MakeEntry(NODE_NAME_HTML_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_EXPORT_MODE, (int) exportMode);
            settings.MakeEntry(NODE_NAME_HTML_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_PAGE_BORDER_COLOR, pageBorderColor);
            settings.MakeEntry(NODE_NAME_HTML_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_PAGE_BORDER_WIDTH, pageBorderWidth);
            settings.MakeEntry(NODE_NAME_HTML_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_PAGE_RANGE, pageRange);
            settings.MakeEntry(NODE_NAME_HTML_EXPORT_OPTIONS, NODE_NAME_REMOVE_SECONDARY_SYMBOLS, removeSecondarySymbols);
            settings.MakeEntry(NODE_NAME_HTML_EXPORT_OPTIONS, NODE_NAME_TITLE, title);
        }
        #endregion Methods 
    }
}
