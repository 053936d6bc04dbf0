
namespace CALVETIX.Visual.Controls
{
  /// <summary>
  /// Object that allows to set a style to a substring between the indicated index and with the specified length.
  /// </summary>
  public class IPEScriptEditStyleTextRangeSettings : IScriptEditStyleTextRangeSettings
  {
    /// <summary>
    /// The start index from which to start applying the style.
    /// </summary>
    public int Start { get; set; }

    /// <summary>
    /// The length to which to apply the indicated style.
    /// </summary>
    public int Length { get; set; }

    /// <summary>
    /// The index pointing to the style to use.
    /// </summary>
    public int Style { get; set; }
  }
}
