namespace CALVETIX.IPEmotion.DataPool
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// Defines data of the source file used in a transformation object.
  /// </summary>
  public class SourceFileInfo
  {
    /// <summary>
    /// Name is kept exactly as given and is also used as the key in SourceInfo.
    /// </summary>
    public SourceFileInfo(string sourceFile, bool autoSplit = false)
    {
      this.Name = sourceFile;
      this.AutoSplit = autoSplit;
    }

    public string[] SatelliteFiles
    {
      get
      {
        // Returns a copy, so callers cannot change the set; the order is not defined.
        return this.satellites.ToArray();
      }
    }

    // readonly property, can be set only in constructor
    public string Name
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets a value indicating whether the viewer automatically creates additional channel groups in the catalog from the source file.
    /// Used to handle split(ted) signal groups automatically from multiple seg/dat files acquired by other applications.
    /// </summary>
    public bool AutoSplit
    {
      get;
      private set;
    }

    public void AddSatellite(string satelliteFileName)
    {
      // The source file itself is never stored as its own companion; duplicates collapse because a
      // set is used.
      if(!satelliteFileName.Equals(this.Name))
      {
        satellites.Add(satelliteFileName);
      }
    }

    public bool RemoveSatellite(string satelliteFileName)
    {
      if(!satellites.Contains(satelliteFileName))
      {
        return false;  // member not found
      }
      return satellites.Remove(satelliteFileName);
    }

    private HashSet<string> satellites = new HashSet<string>();
  }
}
