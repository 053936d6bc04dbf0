
namespace CALVETIX.Visual.Controls
{
  /// <summary>
  /// IPEScriptEditStyleSettings represents a unique text style to use for all the words in a collection of words.
  /// </summary>
  public class IPEScriptEditStyleSettings : IScriptEditStyleSettings
  {
    /// <summary>
    /// @see IScriptEditStyleSettings.ForeColor
    /// </summary>
    public int ForeColor { get; set; }

    /// <summary>
    /// @see IScriptEditStyleSettings.Bold
    /// </summary>
    public bool Bold { get; set; }

    /// <summary>
    /// @see IScriptEditStyleSettings.Italic
    /// </summary>
    public bool Italic { get; set; }
  }
}
