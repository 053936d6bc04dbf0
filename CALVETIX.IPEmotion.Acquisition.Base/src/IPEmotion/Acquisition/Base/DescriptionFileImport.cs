namespace CALVETIX.IPEmotion.Acquisition.Base
{
  /// <summary>
  /// Holds the importers and the traffic mapping of a description file import.
  /// </summary>
  public class DescriptionFileImport
  {
    /// <summary>
    /// Gets or sets the database file import.
    /// </summary>
    /// <value>
    /// The database file import.
    /// </value>
    public CanDbImport CanDbImport { get; set; }

    /// <summary>
    /// Gets or sets the FlexRay cluster import.
    /// </summary>
    /// <value>
    /// The FlexRay cluster import.
    /// </value>
    public FlexRayImporter FlexRayImport { get; set; }

    /// <summary>
    /// Gets or sets the traffic description file mapping.
    /// </summary>
    /// <value>
    /// The traffic description file mapping.
    /// </value>
    public TrafficDescriptionFileMapping TrafficDescriptionFileMapping { get; set; }
  }
}
