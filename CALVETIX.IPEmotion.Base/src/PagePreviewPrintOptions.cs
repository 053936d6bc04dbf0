/*
 * Holds the page orientation, four margins, paper format and printer chosen for printing a page
 * preview, and stores them as entries of a PagePreviewExportOptionsSettings object.
 * ReadUserSettings fills the fields from entries under one group node, and WriteUserSettings
 * stores them back under the same node and tag names, so a value written by one is found by the
 * other. The public properties only get and set the fields, with no checks, and nothing here
 * applies the values to a printer.
 */
using System.Drawing.Printing;
using CALVETIX.Shared;
using CALVETIX.Shared.Base.ErrorHandling;

namespace CALVETIX.IPEmotion.Base
{
    /// <summary>Options for printing a cPagePreview document.</summary>
    /// <date>2010-01-25</date>
    public class PagePreviewPrintOptions
    {
        /// <summary>
        /// Group node that holds every print entry, with the tag constants below naming its
        /// children. Renaming any of these constants means ReadUserSettings can no longer reach
        /// values saved under the old name.
        /// </summary>
        private const string NODE_NAME_PRINTER_OPTIONS = "PagePreviewPrintOptions";
        private const string NODE_NAME_LANDSCAPE = "landscape";
        private const string NODE_NAME_MARGIN_TOP = "marginTop";
        private const string NODE_NAME_MARGIN_LEFT = "marginLeft";
        private const string NODE_NAME_MARGIN_RIGHT = "marginRight";
        private const string NODE_NAME_MARGIN_BOTTOM = "marginBottom";
        private const string NODE_NAME_PAPER_KIND = "paperKind";
        private const string NODE_NAME_PAPER_NAME = "paperName";
        private const string NODE_NAME_PRINTER_NAME = "printerName";

        private bool landscape = false;

        /// <summary>
        /// The starting value 100 is the same default that ReadUserSettings passes for each margin.
        /// A new instance therefore matches one read from settings that lack a margin entry,
        /// whenever the lookup falls back to its default argument.
        /// </summary>
        private int topMargin = 100;
        private int leftMargin = 100;
        private int rightMargin = 100;
        private int bottomMargin = 100;

        /// <summary>
        /// The paper kind, paper name and printer name are kept independently. Nothing here checks
        /// that the name matches the kind or that the printer exists.
        /// </summary>
        private PaperKind paperKind = PaperKind.A4;
        private string paperName = string.Empty;
        private string printerName = string.Empty;

        /// <summary>Gets or sets landscape.</summary>
        public bool Landscape
        {
            get { return landscape; }
            set { landscape = value; }
        }

        /// <summary>Gets or sets the page margin.</summary>
        public int TopMargin
        {
            get { return topMargin; }
            set { topMargin = value; }
        }

        /// <summary>Gets or sets the page margin.</summary>
        public int LeftMargin
        {
            get { return leftMargin; }
            set { leftMargin = value; }
        }

        /// <summary>Gets or sets the page margin.</summary>
        public int RightMargin
        {
            get { return rightMargin; }
            set { rightMargin = value; }
        }

        /// <summary>Gets or sets the page margin.</summary>
        public int BottomMargin
        {
            get { return bottomMargin; }
            set { bottomMargin = value; }
        }

        /// <summary>Gets or sets the paper format.</summary>
        public PaperKind PaperKind
        {
            get { return paperKind; }
            set { paperKind = value; }
        }

        /// <summary>Gets or sets the paper format name.</summary>
        public string PaperName
        {
            get { return paperName; }
            set { paperName = value; }
        }

        /// <summary>Gets or sets the printer's name.</summary>
        public string PrinterName
        {
            get { return printerName; }
            set { printerName = value; }
        }

        internal void ReadUserSettings(PagePreviewExportOptionsSettings settings)
        {
            landscape = settings.GetBoolEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_LANDSCAPE, false);

            topMargin = settings.GetIntEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_MARGIN_TOP, 100);
            leftMargin = settings.GetIntEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_MARGIN_LEFT, 100);
            rightMargin = settings.GetIntEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_MARGIN_RIGHT, 100);
            bottomMargin = settings.GetIntEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_MARGIN_BOTTOM, 100);

            // The paper format is stored as its enum number, with A4 being 9. The cast back to
            // PaperKind does no validation, so a stored number that PaperKind does not define
            // still becomes a PaperKind value.
            paperKind = (PaperKind)settings.GetIntEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_PAPER_KIND, (int)PaperKind.A4);
            paperName = settings.GetEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_PAPER_NAME, string.Empty);
            printerName = settings.GetEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_PRINTER_NAME, string.Empty);
        }

        internal void WriteUserSettings(PagePreviewExportOptionsSettings settings)
        {
            settings.MakeEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_LANDSCAPE, landscape);

            settings.MakeEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_MARGIN_TOP, topMargin);
            settings.MakeEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_MARGIN_LEFT, leftMargin);
            settings.MakeEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_MARGIN_RIGHT, rightMargin);
            settings.MakeEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_MARGIN_BOTTOM, bottomMargin);

            // The cast to int makes the entry hold the plain number that ReadUserSettings casts
            // back to PaperKind.
            settings.MakeEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_PAPER_KIND, (int)paperKind);
            settings.MakeEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_PAPER_NAME, paperName);
            settings.MakeEntry(NODE_NAME_PRINTER_OPTIONS, NODE_NAME_PRINTER_NAME, printerName);
        }
    }
}
