namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// File signal of a function generator.
  /// </summary>
  public interface IFunctionGeneratorFile
  {
    /// <summary>
    /// Sets the file filter name.
    /// </summary>
    /// <param name="filterName">name of the filter</param>
    /// <param name="filename">name of the file</param>
    void SetFileFilterName(string filterName, string filename);

    /// <summary>
    /// Gets or sets the path of the signal file.
    /// </summary>
    string SignalFilePath { get; set; }

    /// <summary>
    /// Gets or sets the index of the signal.
    /// </summary>
    int SignalIndex { get; set; }

    /// <summary>
    /// Gets the data group and channel name.
    /// </summary>
    string DataGroupAndChannelName { get; }

    /// <summary>
    /// Gets or sets the id of the file filter.
    /// </summary>
    string FileFilterId { get; set; }

    /// <summary>
    /// Gets or sets the name of the signal.
    /// </summary>
    string SignalName { get; set; }

    /// <summary>
    /// Gets or sets the data group of the signal.
    /// </summary>
    string SignalDataGroup { get; set; }
  }
}
