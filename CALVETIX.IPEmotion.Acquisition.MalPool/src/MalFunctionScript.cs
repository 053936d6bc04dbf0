/*
 * A function member with no behaviour of its own beyond MalFunction.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
  public class MalFunctionScript : MalFunction
  {
  }
}
