namespace CALVETIX.IPEmotion.Base
{
    /// <summary>
    /// Describes the parameters provided to a ExportContext object.
    /// </summary>
    public class RTFExportOptions
    {
        #region Attributes (3) 
        /// <summary>
        /// Section and key names for RTF values; mode and range use the shared keys.
        /// </summary>
        private const string NODE_NAME_RTF_EXPORT_OPTIONS = "RTFExportOptions";
        private const string NODE_NAME_EXPORT_WATERMARKS = "exportWatermarks";

        private ExportModes exportMode = ExportModes.SingleFile;

        /// <summary>
        /// The field starts false, but a missing key reads as true, so watermarks are on after
        /// loading unless turned off in the saved file.
        /// </summary>
        private bool exportWatermarks;

        private string pageRange = string.Empty;
        #endregion Attributes 

        #region Properties (3) 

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
        /// Gets or sets a value indicating whether export water marks.
        /// </summary>
        public bool ExportWatermarks
        {
            get
            {
                return exportWatermarks;
            }
            set
            {
                exportWatermarks = value;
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
            // Missing mode reads as 1 and is cast without a range check.
            exportMode = (ExportModes)settings.GetIntEntry(NODE_NAME_RTF_EXPORT_OPTIONS, 
                                                    PagePreviewExportOptions.NODE_NAME_EXPORT_MODE, 1);
            exportWatermarks = settings.GetBoolEntry(NODE_NAME_RTF_EXPORT_OPTIONS, NODE_NAME_EXPORT_WATERMARKS, true);
            pageRange = settings.GetEntry(NODE_NAME_RTF_EXPORT_OPTIONS, 
                                                    PagePreviewExportOptions.NODE_NAME_PAGE_RANGE, string.Empty);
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
            // Mode is stored as an integer to match the cast in ReadUserSettings.
            settings.MakeEntry(NODE_NAME_RTF_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_EXPORT_MODE, (int) exportMode);
            settings.MakeEntry(NODE_NAME_RTF_EXPORT_OPTIONS, NODE_NAME_EXPORT_WATERMARKS, exportWatermarks);
            settings.MakeEntry(NODE_NAME_RTF_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_PAGE_RANGE, pageRange);
        }
        #endregion Methods 
    }
}
