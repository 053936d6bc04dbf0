using System.Collections.Generic;
using CALVETIX.IPEmotion.Project.Model;

namespace CALVETIX.IPEmotion.Acquisition.Base
{
  /// <summary>
  /// Converts raw recordings into one destination file.
  /// </summary>
  public interface IRawDataConverter
  {
    /// <summary>
    /// Load, convert and save given raw data.
    /// </summary>
    /// <param name="destinationFile">file to save converted data into</param>
    /// <param name="rawFiles">dict with file names as key and data group names as value</param>
    /// <param name="projectConfiguration">project configuration node</param>
    void ConvertRawData(string destinationFile, Dictionary<string, string> rawFiles, ProjectConfiguration projectConfiguration);
  }
}
