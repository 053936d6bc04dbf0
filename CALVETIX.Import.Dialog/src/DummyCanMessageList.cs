using CALVETIX.Acquisition.Model;

using CALVETIX.Shared.Model;

namespace CALVETIX.Import.Dialog
{
  /// <summary>
  /// This class defines a dummy Can message list
  /// </summary>
  internal class DummyCanMessageList : DummySignalList, ICanMessageList
  {
    /// <summary>
    /// Stores the CAN message in the same underlying list used for signals, so messages and signals
    /// share one collection.
    /// </summary>
    public void AddCanMsg(ICanMessage canMsgToAdd)
    {
      Add(canMsgToAdd);
    }

    public void RemoveCanMsg(ICanMessage canMsgToRemove)
    {
      this.Remove(canMsgToRemove);
    }
  }
}
