using DevExpress.XtraReports.UI;
using CALVETIX.Shared;
using CALVETIX.Visual.Types;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// The base of the program's report layouts: field commands in texts, the folder of fallback pictures and
    /// the mouse events of the layout.
    /// </summary>
    public class RALVAZALayoutBase : XtraReport
    {
        /// <summary>
        /// Resolves the field commands in the layout's texts.
        /// </summary>
        public IFieldCommandHandler FieldCommandHandler { get; set; }

        /// <summary>
        /// Shows field commands resolved (true) or as written (false).
        /// </summary>
        public bool ShowFieldCommandContent { get; set; }

        /// <summary>
        /// Folder searched for a picture that is not found where its path says.
        /// </summary>
        public string FallbackDirectoryPicture { get; set; } = string.Empty;

        /// <summary>
        /// Occurs on a mouse event on the layout.
        /// </summary>
        public event ReportingMouseEventHandler MouseEvents;

        /// <summary>
        /// Raises <see cref="MouseEvents"/>.
        /// </summary>
        public void FireMouseEvents(MouseClickEvent mouseEvent)
        {
            MouseEvents?.Invoke(this, new ReportingMouseEventArgs(mouseEvent));
        }
    }
}
