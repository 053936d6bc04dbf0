/*
 * Declares enumerations of measurement units and sensor excitation types, each member taking
 * implicit zero-based values.
 */
namespace CALVETIX.Shared.Types
{
  public enum DensityUnits
  {
    KilogramPerQubicMeter
  }

  public enum FrameRateUnits
  {
    /// <summary>
    /// Being first, FramesPerSecond is the default FrameRateUnits value.
    /// </summary>
    FramesPerSecond,
    FramesPerMinute,
    FramesPerHour
  }

  public enum RelativeHumidityUnits
  {
    RelativeHumidity
  }

  public enum TedsSensorExcitationType
  {
    DC,
    BipolarDC,
    ACrms
  }

  public enum TransferRateUnits
  {
    BytesPerSecond
  }

}
