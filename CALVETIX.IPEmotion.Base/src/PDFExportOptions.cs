namespace CALVETIX.IPEmotion.Base
{
    /// <summary>
    /// Describes the parameters provided to a ExportContext object.
    /// </summary>
    public class PDFExportOptions
    {
        #region Attributes (8) 

        /// <summary>
        /// Section and key names for the PDF values; the document fields go under their own section
        /// through PDFDocumentOptions.
        /// </summary>
        private const string NODE_NAME_PDF_EXPORT_OPTIONS = "PDFExportOptions";
        private const string NODE_NAME_COMPRESSED = "compressed";
        private const string NODE_NAME_IMAGE_QUALITY = "imageQuality";
        private const string NODE_NAME_NEVER_EMBEDDED_FONTS = "neverEmbeddedFonts";
        private const string NODE_NAME_CONVERT_IMAGES_TO_JPEG = "convertImagesToJpeg";

        private bool compressed = true;

        /// <summary>
        /// Read-only and created once; callers change its fields but cannot replace it.
        /// </summary>
        private readonly PDFDocumentOptions documentOptions = new PDFDocumentOptions();

        private bool convertImagesToJpeg;
        /// <summary>
        /// Field default is Highest, while a missing key reads as 4; both stand for the same
        /// setting only if Highest has the value 4.
        /// </summary>
        private JPEGImageQuality imageQuality = JPEGImageQuality.Highest;

        private string neverEmbeddedFonts = string.Empty;

        private string pageRange = string.Empty;
        #endregion Attributes 

        #region Properties (6) 

        /// <summary>
        /// Gets or sets a value indicating whether compressed.
        /// </summary>
        public bool Compressed
        {
            get
            {
                return compressed;
            }
            set
            {
                compressed = value;
            }
        }

        /// <summary>
        /// Gets DocumentOptions.
        /// </summary>
        public PDFDocumentOptions DocumentOptions
        {
            get
            {
                return documentOptions;
            }
        }

        /// <summary>
        /// Gets or sets the image quality.
        /// </summary>
        public JPEGImageQuality ImageQuality
        {
            get
            {
                return imageQuality;
            }
            set
            {
                imageQuality = value;
            }
        }

        /// <summary>
        /// Gets or sets the never embedded fonts.
        /// </summary>
        public string NeverEmbeddedFonts
        {
            get
            {
                return neverEmbeddedFonts;
            }
            set
            {
                neverEmbeddedFonts = value;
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
        /// Gets or sets a value indicating whether the images should be converted to jpeg or not.
        /// The image has to be compresssed to upgrade the render quality of the pdf created from the report.
        /// </summary>
        public bool ConvertImagesToJpeg
        {
            get
            {
                return convertImagesToJpeg;
            }
            set
            {
                convertImagesToJpeg = value;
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
            // Missing entries give compression on, quality 4, no never-embedded fonts, an empty
            // page range and no conversion to JPEG.
            compressed = settings.GetBoolEntry(NODE_NAME_PDF_EXPORT_OPTIONS, NODE_NAME_COMPRESSED, true);
            // Document options are read from the same settings object, in their own section.
            documentOptions.ReadUserSettings(settings);
            // Stored as an integer and cast without a range check.
            imageQuality = (JPEGImageQuality) settings.GetIntEntry(NODE_NAME_PDF_EXPORT_OPTIONS,
                                                    NODE_NAME_IMAGE_QUALITY, 4);
            neverEmbeddedFonts = settings.GetEntry(NODE_NAME_PDF_EXPORT_OPTIONS, NODE_NAME_NEVER_EMBEDDED_FONTS, string.Empty);
            pageRange = settings.GetEntry(NODE_NAME_PDF_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_PAGE_RANGE, string.Empty);
            convertImagesToJpeg = settings.GetBoolEntry(NODE_NAME_PDF_EXPORT_OPTIONS, NODE_NAME_CONVERT_IMAGES_TO_JPEG, false);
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
            settings.MakeEntry(NODE_NAME_PDF_EXPORT_OPTIONS, NODE_NAME_COMPRESSED, compressed);
            // Document options are written through their own class so their keys stay in their own
            // section.
            documentOptions.WriteUserSettings(settings);
            settings.MakeEntry(NODE_NAME_PDF_EXPORT_OPTIONS, NODE_NAME_IMAGE_QUALITY, (int) imageQuality);
            settings.MakeEntry(NODE_NAME_PDF_EXPORT_OPTIONS, NODE_NAME_NEVER_EMBEDDED_FONTS, neverEmbeddedFonts);
            settings.MakeEntry(NODE_NAME_PDF_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_PAGE_RANGE, pageRange);
            settings.MakeEntry(NODE_NAME_PDF_EXPORT_OPTIONS, NODE_NAME_CONVERT_IMAGES_TO_JPEG, convertImagesToJpeg);
        }
        #endregion Methods 
    }
}
