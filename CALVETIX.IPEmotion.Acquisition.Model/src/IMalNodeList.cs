using System.Collections;
using CALVETIX.IPEmotion.Acquisition.MalPool;

namespace CALVETIX.IPEmotion.Acquisition.Model
{
  /// <summary>
  /// List of mal nodes.
  /// </summary>
  public interface IMalNodeList : IList
  {
    /// <summary>
    /// Gets the harmonized member of the given name.
    /// </summary>
    /// <param name="memberName">name of the member</param>
    /// <returns></returns>
    MalMember GetHarmonizedMember(string memberName);
  }
}
