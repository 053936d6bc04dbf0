/*
 * Holds CAN messages as children; adding and removing go straight to the inherited child methods.
 */
namespace CALVETIX.IPEmotion.Acquisition.Base
{
    using CALVETIX.Acquisition.Model;
    using CALVETIX.Shared.Model;
    public class CanDbMessageList : ImporterObject, ICanMessageList
    {
        public void AddCanMsg(ICanMessage canMsgToAdd) {
            AddChild(canMsgToAdd);
        }
        public void RemoveCanMsg(ICanMessage canMsgToRemove) {
            RemoveChild(canMsgToRemove);
        }
    }
}
