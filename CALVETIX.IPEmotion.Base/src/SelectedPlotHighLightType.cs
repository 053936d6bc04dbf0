using CALVETIX.Shared.Types;
namespace CALVETIX.IPEmotion.Base
{
  /// <summary>
  /// possible highlighting types of selected plots
  /// </summary>
  public enum SelectedPlotHighLightType : uint
  {
    /// <summary>
    /// No highlighting of selected plots
    /// </summary>
    None = 0x00,  
    /// <summary>
    /// selected plots are displayed bold
    /// </summary>
    Bold = 0x01,
    /// <summary>
    /// selected plots are displayed flashing
    /// </summary>
    Flash = 0x02
  };
}
