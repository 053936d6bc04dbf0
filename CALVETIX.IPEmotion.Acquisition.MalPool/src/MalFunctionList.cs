/*
 * An empty pool object type that groups function members.
 */
namespace CALVETIX.IPEmotion.Acquisition.MalPool
{
  public class MalFunctionList : MalPoolObject
  {
  }
}
