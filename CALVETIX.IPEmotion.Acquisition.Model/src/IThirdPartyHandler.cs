namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// Handler of third party hardware.
  /// </summary>
  public interface IThirdPartyHandler
  {
    /// <summary>
    /// Initializes the driver.
    /// </summary>
    void InitDriver();

    /// <summary>
    /// Detects the hardware.
    /// </summary>
    /// <returns>the detected system</returns>
    MalSystem DetectHardware();

    /// <summary>
    /// Initializes the hardware.
    /// </summary>
    void InitHardware();

    /// <summary>
    /// Creates a support file.
    /// </summary>
    /// <param name="fileName">name of the file</param>
    /// <param name="description">description to add</param>
    void CreateSupportFile(string fileName, string description);
  }
}
