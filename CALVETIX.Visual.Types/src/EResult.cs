using System.ComponentModel;

namespace CALVETIX.Visual.Types
{
  /// <summary>
  /// Enumeration outlines the EResult type for reporting. Describes whether a test or something else works.
  /// </summary>
  [Localizable(true)]
  public enum EResult
  {
    /// <summary>
    /// Not defined
    /// </summary>
    [Description("Not defined")]
    NotDefined,

    /// <summary>
    /// OK
    /// </summary>
    [Description("OK")]
    Ok,

    /// <summary>
    /// Warning but proceedable
    /// </summary>
    [Description("Warning")]
    Warning,

    /// <summary>
    /// Abort of test
    /// </summary>
    [Description("Error")]
    Error
  }
}
