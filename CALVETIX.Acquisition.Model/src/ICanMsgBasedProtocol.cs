namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Base class for CAN signals with DBC files.
    /// </summary>
    public interface ICanMsgBasedProtocol : ICanBasedProtocol
    {
        #region Ecu Types

        /// <summary>
        /// Gets the Can Message List.
        /// </summary>
        ICanMessageList CanMessageList { get; }

        /// <summary>
        /// Adds a can message list.
        /// </summary>
        /// <param name="canMsgListToAdd">the can message list to add</param>
        void AddCanMsgList(ICanMessageList canMsgListToAdd);

        /// <summary>
        /// Removes a can message list.
        /// </summary>
        /// <param name="canMsgListToRemove">the message list to remove</param>
        void RemoveCanMsgList(ICanMessageList canMsgListToRemove);

        #endregion Ecu Types
    }
}
