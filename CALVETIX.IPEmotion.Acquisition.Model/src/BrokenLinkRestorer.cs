namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Broken link kinds of a classification.
  /// </summary>
  public enum BrokenLinkClassification
  {
    /// <summary>
    /// The same member names appear in several of these enums, so always qualify them with the enum
    /// name.
    /// </summary>
    SourceChannel,
    SourceChannelCompound
  }

  /// <summary>
  /// Broken link kinds of a control.
  /// </summary>
  public enum BrokenLinkControl
  {
    InputChannel,
    OutputChannel,
    ReferenceChannel
  }

  /// <summary>
  /// Broken link kinds of a limit check.
  /// </summary>
  public enum BrokenLinkLimit
  {
    /// <summary>
    /// SourceChannel here is a different type from BrokenLinkClassification.SourceChannel.
    /// </summary>
    SourceChannel,
    OutputChannel
  }
}
