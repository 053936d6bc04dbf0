namespace CALVETIX.IPEmotion.Base
{
    /// <summary>
    /// Describes the document settings for the PDF export.
    /// </summary>
    public class PDFDocumentOptions
    {
        #region Attributes (6) 

        /// <summary>
        /// Own section for the document fields, kept apart from the PDF export section, so the
        /// title key here does not mix with the HTML title.
        /// </summary>
        private const string NODE_NAME_PDF_EXPORT_DOCUMENT_OPTIONS = "PDFExportDocumentOptions";
        private const string NODE_NAME_APPLICATION = "application";
        private const string NODE_NAME_AUTHOR = "author";
        private const string NODE_NAME_KEYWORDS = "keywords";
        private const string NODE_NAME_SUBJECT = "subject";
        private const string NODE_NAME_TITLE = "title";

        /// <summary>
        /// All document fields default to empty strings, both here and when a key is missing in the
        /// file.
        /// </summary>
        private string application = string.Empty; // PRQA S 3218 10

        private string author = string.Empty;

        private string keywords = string.Empty;

        private string subject = string.Empty;

        private string title = string.Empty;
        #endregion Attributes 

        #region Properties (5) 

        /// <summary>
        /// Gets or sets the application.
        /// </summary>
        public string Application
        {
            get
            {
                return application;
            }
            set
            {
                application = value;
            }
        }

        /// <summary>
        /// Gets or sets the author.
        /// </summary>
        public string Author
        {
            get
            {
                return author;
            }
            set
            {
                author = value;
            }
        }

        /// <summary>
        /// Gets or sets the keywords.
        /// </summary>
        public string Keywords
        {
            get
            {
                return keywords;
            }
            set
            {
                keywords = value;
            }
        }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        public string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }

        /// <summary>
        /// Gets or sets title.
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
            // Each missing key gives an empty string, so a fresh settings file leaves all document
            // fields empty.
            application = settings.GetEntry(NODE_NAME_PDF_EXPORT_DOCUMENT_OPTIONS, NODE_NAME_APPLICATION, string.Empty);
            author = settings.GetEntry(NODE_NAME_PDF_EXPORT_DOCUMENT_OPTIONS, NODE_NAME_AUTHOR, string.Empty);
            keywords = settings.GetEntry(NODE_NAME_PDF_EXPORT_DOCUMENT_OPTIONS, NODE_NAME_KEYWORDS, string.Empty);
            subject = settings.GetEntry(NODE_NAME_PDF_EXPORT_DOCUMENT_OPTIONS, NODE_NAME_SUBJECT, string.Empty);
            title = settings.GetEntry(NODE_NAME_PDF_EXPORT_DOCUMENT_OPTIONS, NODE_NAME_TITLE, string.Empty);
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
            // Called from PDFExportOptions so document fields are saved together with the other
            // PDF values.
            settings.MakeEntry(NODE_NAME_PDF_EXPORT_DOCUMENT_OPTIONS, NODE_NAME_APPLICATION, application);
            settings.MakeEntry(NODE_NAME_PDF_EXPORT_DOCUMENT_OPTIONS, NODE_NAME_AUTHOR, author);
            settings.MakeEntry(NODE_NAME_PDF_EXPORT_DOCUMENT_OPTIONS, NODE_NAME_KEYWORDS, keywords);
            settings.MakeEntry(NODE_NAME_PDF_EXPORT_DOCUMENT_OPTIONS, NODE_NAME_SUBJECT, subject);
            settings.MakeEntry(NODE_NAME_PDF_EXPORT_DOCUMENT_OPTIONS, NODE_NAME_TITLE, title);
        }
        #endregion Methods 
    }
}
