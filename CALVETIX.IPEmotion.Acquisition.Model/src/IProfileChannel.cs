using System.Collections.Generic;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Channel of a profile generator.
  /// </summary>
  public interface IProfileChannel
  {
    /// <summary>
    /// Time points of the profile, paired by index with the reference and tolerance lists.
    /// </summary>
    List<double> TimeValues { get; }

    List<double> ReferenceValues { get; }

    List<double> LowerToleranceValues { get; }

    List<double> UpperToleranceValues { get; }

    /// <summary>
    /// Number of times the profile is repeated.
    /// </summary>
    uint LoopCount { get; }

    Channel SourceChannel { get; }

    Channel TimeChannel { get; }

    /// <summary>
    /// Upper and lower bounds of the display range.
    /// </summary>
    double DisplayMax { get; }

    double DisplayMin { get; }

    /// <summary>
    /// Raised when the node changed.
    /// </summary>
    event AcquisitionNodeChangedEventHandler NodeChanged;
  }
}
