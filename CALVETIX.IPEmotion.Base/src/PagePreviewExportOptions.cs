/*
 * Loads the user's export preferences from an XML file in the user settings directory when an
 * instance is built. They are spread over one option object per export format plus print options,
 * and each object reads its own section of a shared settings store. Callers change those objects
 * through the getters. SaveUserSettings collects their values back into the same store and writes
 * it to a file in the directory they pass. Nothing is persisted until SaveUserSettings is called.
 */
using System;
using System.IO;

using CALVETIX.Shared;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>
    /// Describes the parameters provided to a ExportContext object.
    /// </summary>
    public class PagePreviewExportOptions
    {
        #region Attributes (10) 
        /// <summary>
        /// file name of the export options settings file
        /// </summary>
        private const string EXPORT_OPTIONS_SETTINGS_FILE_NAME = "PagePreviewExportOptions.xml";

        /// <summary>
        /// Several format option classes store these keys under their own section, so each key
        /// occurs once per section, not once overall.
        /// </summary>
        internal const string NODE_NAME_EXPORT_MODE = "exportMode";
        internal const string NODE_NAME_PAGE_BORDER_COLOR = "pageBorderColor";
        internal const string NODE_NAME_PAGE_BORDER_WIDTH = "pageBorderWidth";
        internal const string NODE_NAME_PAGE_RANGE = "pageRange";

        /// <summary>
        /// One store serves every option object for both reading and writing. It starts empty and
        /// is filled from the file only when that file is found.
        /// </summary>
        private readonly PagePreviewExportOptionsSettings settings;

        /// <summary>
        /// Gets CSVExportOptions.
        /// </summary>
        public CSVExportOptions CSVExportOptions
        {
            get
            {
                // Each getter returns the same instance every time, so changes made through it are
                // what SaveUserSettings writes out.
                return csvExportOptions;
            }
        }

        /// <summary>
        /// Gets HTMLExportOptions.
        /// </summary>
        public HTMLExportOptions HTMLExportOptions
        {
            get
            {
                return htmlExportOptions;
            }
        }
        /// <summary>
        /// Gets ImageExportOptions.
        /// </summary>
        public ImageExportOptions ImageExportOptions
        {
            get
            {
                return imageExportOptions;
            }
        }
        /// <summary>
        /// Gets PDFExportOptions.
        /// </summary>
        public PDFExportOptions PDFExportOptions
        {
            get
            {
                return pdfExportOptions;
            }
        }
        /// <summary>
        /// Gets RTFExportOptions.
        /// </summary>
        public RTFExportOptions RTFExportOptions
        {
            get
            {
                return rtfExportOptions;
            }
        }
        /// <summary>
        /// Gets XLSExportOptions.
        /// </summary>
        public XLSExportOptions XLSExportOptions
        {
            get
            {
                return xlsExportOptions;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these objects already exist with
        /// their own defaults when the constructor reads settings into them.
        /// </summary>
        private readonly CSVExportOptions csvExportOptions = new CSVExportOptions();
        private readonly HTMLExportOptions htmlExportOptions = new HTMLExportOptions();
        private readonly ImageExportOptions imageExportOptions = new ImageExportOptions();
        private readonly PDFExportOptions pdfExportOptions = new PDFExportOptions();


        private readonly RTFExportOptions rtfExportOptions = new RTFExportOptions();
        private readonly XLSExportOptions xlsExportOptions = new XLSExportOptions();

        /// <summary>
        /// Print options are read and saved together with the rest but have no public getter here.
        /// </summary>
        private readonly PagePreviewPrintOptions printerOptions = new PagePreviewPrintOptions();
        #endregion Attributes 

        #region Constructors (1) 

        /// <summary>
        /// Constructs a PagePreviewExportOptions.
        /// </summary>
        public PagePreviewExportOptions()
        {

            string path = ApplicationSettings.GetApplicationDataDirectory("UserSettings");

            settings = new PagePreviewExportOptionsSettings();
            // With an empty directory or no settings file, the store stays empty and each option
            // falls back to the defaults passed in its Get...Entry calls.
            if (path != String.Empty)
            {
                // The directory string is joined to the file name without adding a separator.
                string settingsFilePath = path + EXPORT_OPTIONS_SETTINGS_FILE_NAME;

                if (File.Exists(settingsFilePath))
                {
                    settings.Load(settingsFilePath);
                }
            }

            csvExportOptions.ReadUserSettings(settings); // PRQA S 3701,3702 8
            htmlExportOptions.ReadUserSettings(settings);
            imageExportOptions.ReadUserSettings(settings);
            pdfExportOptions.ReadUserSettings(settings);
            rtfExportOptions.ReadUserSettings(settings);
            xlsExportOptions.ReadUserSettings(settings);
            printerOptions.ReadUserSettings(settings);
        }

        /// <summary>
        /// path is the target directory. It is joined to the file name the same way as in the
        /// constructor and is not checked for being empty. Writing every section into the store
        /// first makes the saved file match the current option values.
        /// </summary>
        public void SaveUserSettings(string path)
        {
            csvExportOptions.WriteUserSettings(settings); // PRQA S 3701,3702 7
            htmlExportOptions.WriteUserSettings(settings);
            imageExportOptions.WriteUserSettings(settings);
            pdfExportOptions.WriteUserSettings(settings);
            rtfExportOptions.WriteUserSettings(settings);
            xlsExportOptions.WriteUserSettings(settings);
            printerOptions.WriteUserSettings(settings);

            string settingsFilePath = path + EXPORT_OPTIONS_SETTINGS_FILE_NAME;

            // Indented formatting changes only the layout of the XML text, not its content.
            settings.Save(settingsFilePath, System.Xml.Formatting.Indented);
        }
        #endregion Constructors 
    }
}
