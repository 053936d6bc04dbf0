using System.Drawing;

namespace CALVETIX.Visual.Types
{
  /// <summary>
  /// Predefined values for reporting will be stored here
  /// </summary>
  public class ReportingTypes
  {
    /// <summary>
    /// Image size mode
    /// </summary>
    public enum ImageSizeMode
    {
      /// <summary>
      /// Image normal size
      /// </summary>
      Normal,
      /// <summary>
      /// Stretch image
      /// </summary>
      StretchImage,
      /// <summary>
      /// Center image
      /// </summary>
      CenterImage,
      /// <summary>
      /// Zoom image
      /// </summary>
      ZoomImage
    };

    /// <summary>
    /// Alignment of a text box in a document
    /// </summary>
    public enum TextAlignment
    {
      /// <summary>
      /// Alignment top and left
      /// </summary>
      TopLeft,
      /// <summary>
      /// Alignment top and center
      /// </summary>
      TopCenter,
      /// <summary>
      /// Alignment top and right
      /// </summary>
      TopRight,
      /// <summary>
      /// Alignment top and justify
      /// </summary>
      TopJustify,
      /// <summary>
      /// Alignment middle and left
      /// </summary>
      MiddleLeft,
      /// <summary>
      /// Alignment middle and center
      /// </summary>
      MiddleCenter,
      /// <summary>
      /// Alignment middle and right
      /// </summary>
      MiddleRight,
      /// <summary>
      /// Alignment bottom and left
      /// </summary>
      BottomLeft,
      /// <summary>
      /// Alignment bottom and center
      /// </summary>
      BottomCenter,
      /// <summary>
      /// Alignment bottom and right
      /// </summary>
      BottomRight
    };

    /// <summary>
    /// Dash style for graph lines
    /// </summary>
    public enum DashStyle
    {
      /// <summary>
      /// Solid line
      /// </summary>
      Solid,
      /// <summary>
      /// Dashed line
      /// </summary>
      Dash,
      /// <summary>
      /// Dotted line
      /// </summary>
      Dot,
      /// <summary>
      /// Alternate between dots and dashes
      /// </summary>
      DashDot,
      /// <summary>
      /// An alternating pattern of dash, dot, dot
      /// </summary>
      DashDotDot
    };

    /// <summary>
    /// Direction of a graphical line
    /// </summary>
    public enum LineDirection
    {
      /// <summary>
      /// Horizontal line from left to right
      /// </summary>
      Horizontal,
      /// <summary>
      /// Vertical line from top to bottom
      /// </summary>
      Vertical,
      /// <summary>
      /// Slant line from top left to bottom right
      /// </summary>
      Slant,
      /// <summary>
      /// Back slant line from bottom left to top right
      /// </summary>
      BackSlant,
    };
  }
}
