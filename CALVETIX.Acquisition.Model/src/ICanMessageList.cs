namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Represents a list of CAN messages
    /// </summary>
    public interface ICanMessageList : Shared.Model.IParamObject, ISignalList
    {
        #region Methodes
        /// <summary>
        /// Add a Can Message
        /// </summary>
        /// <param name="canMsgToAdd"></param>
        void AddCanMsg(ICanMessage canMsgToAdd);

        /// <summary>
        /// Remove a Can Message
        /// </summary>
        /// <param name="canMsgToRemove"></param>
        void RemoveCanMsg(ICanMessage canMsgToRemove);
        #endregion Methodes
    }
}
