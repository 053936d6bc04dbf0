using System.Drawing;
using System.Drawing.Imaging;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>
    /// Describes the parameters provided to a ExportContext object.
    /// </summary>
    public class ImageExportOptions
    {
        #region Attributes (7) 

        /// <summary>
        /// Section and key names as stored in the settings file; the border, range and mode keys
        /// are the shared ones.
        /// </summary>
        private const string NODE_NAME_IMAGE_EXPORT_OPTIONS = "ImageExportOptions";
        private const string NODE_NAME_IMAGE_FORMAT = "format";
        private const string NODE_NAME_RESOLUTION = "resolution";

        private ExportModes exportMode = ExportModes.SingleFile;

        private ImageFormat format = ImageFormat.Bmp;

        private Color pageBorderColor = Color.Black;

        private int pageBorderWidth = 1;

        private string pageRange = string.Empty;

        /// <summary>
        /// Dots per inch used for the image, 96 unless a saved value is found.
        /// </summary>
        private int resolution = 96;
        #endregion Attributes 

        #region Properties (6) 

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
        /// Gets or sets the format.
        /// </summary>
        public ImageFormat Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;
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
        /// Gets or sets the resolution.
        /// </summary>
        public int Resolution
        {
            get
            {
                return resolution;
            }
            set
            {
                resolution = value;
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
            exportMode = (ExportModes)settings.GetIntEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, 
                                                    PagePreviewExportOptions.NODE_NAME_EXPORT_MODE, 1);
            // Missing entries give bitmap format, a black border one unit wide, an empty page
            // range and 96 as resolution.
            format = settings.GetImageFormatEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, NODE_NAME_IMAGE_FORMAT, ImageFormat.Bmp);
            pageBorderColor = settings.GetColorEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, 
                                                PagePreviewExportOptions.NODE_NAME_PAGE_BORDER_COLOR, Color.Black);
            pageBorderWidth = settings.GetIntEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_PAGE_BORDER_WIDTH, 1);
            pageRange = settings.GetEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, 
                                                PagePreviewExportOptions.NODE_NAME_PAGE_RANGE, string.Empty);
            resolution = settings.GetIntEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, NODE_NAME_RESOLUTION, 96);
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
            // Mode goes out as an integer so ReadUserSettings can cast it back.
            settings.MakeEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_EXPORT_MODE, (int) exportMode);
            settings.MakeEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, NODE_NAME_IMAGE_FORMAT, format);
            settings.MakeEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_PAGE_BORDER_COLOR, pageBorderColor);
            settings.MakeEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_PAGE_BORDER_WIDTH, pageBorderWidth);
            settings.MakeEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, PagePreviewExportOptions.NODE_NAME_PAGE_RANGE, pageRange);
            settings.MakeEntry(NODE_NAME_IMAGE_EXPORT_OPTIONS, NODE_NAME_RESOLUTION, resolution);
        }
        #endregion Methods 
    }
}
