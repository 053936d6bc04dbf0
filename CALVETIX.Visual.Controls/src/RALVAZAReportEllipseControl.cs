using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.Utils.Serializing;
using DevExpress.XtraPrinting.Shape;

namespace CALVETIX.Visual.Controls
{
    /// <summary>
    /// Provides the base functionality of a RALVAZAReportEllipseControl.
    /// </summary>
    public class RALVAZAReportEllipseControl : RALVAZAReportShapeControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the RALVAZAReportEllipseControl class.
        /// </summary>
        public RALVAZAReportEllipseControl()
        {
            // The ellipse is the control's shape, created here so a new control always starts with
            // one.
            Shape = new ShapeEllipse();
        }
        #endregion

        #region private properts
        
        private ShapeEllipse ShapeEllipse
        {
            // Returns null if Shape has been replaced with a non-ellipse shape.
            get { return Shape as ShapeEllipse; }
            set { Shape = value; }
        }
        #endregion         
    }
}
