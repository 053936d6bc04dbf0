/*
 * Defines the key strings under which integer pool properties keep their lower and upper bounds.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
  public abstract class MalPropertyGenericInt : MalProperty
  {
    // Constants :
    //============
    public const string PARAMETER_MIN_VALUE = "minValue";
    public const string PARAMETER_MAX_VALUE = "maxValue";
  }
}
