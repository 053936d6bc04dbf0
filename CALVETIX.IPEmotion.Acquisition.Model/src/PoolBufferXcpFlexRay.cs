namespace CALVETIX.IPEmotion.Acquisition.Model
{
  using CALVETIX.IPEmotion.Model;

  /// <summary>
  /// The XCP on FlexRay buffer class representing buffers in the data provider pool
  /// </summary>
  public class PoolBufferXcpFlexRay : ValueObjectEx
  {
  }
}
