using CALVETIX.Acquisition.Model;
using CALVETIX.Shared.Base;

namespace CALVETIX.Import.Handler
{ 

    /// <summary>
    /// Acquisition class for ImportedCanMessageList.
    /// </summary>
    public class ImportedCanMessageList : SignalList, ICanMessageList
    {
        /// <summary>
        /// This method appends a canMsgToAdd to the list of CAN-messages.
        /// </summary>
        /// <param name="canMsgToAdd"></param>
        public void AddCanMsg(ICanMessage canMsgToAdd)
        {
            // The parent is set before the message is added to the children.
            canMsgToAdd.Parent = this;
            AddChild(canMsgToAdd);
        }

        /// <summary>
        /// This method removes a canMsgToRemove from the list of CAN-messages.
        /// </summary>
        /// <param name="canMsgToRemove"></param>
        public void RemoveCanMsg(ICanMessage canMsgToRemove)
        {
            // This does not clear canMsgToRemove.Parent.
            RemoveChild(canMsgToRemove);
        }
    }
}
