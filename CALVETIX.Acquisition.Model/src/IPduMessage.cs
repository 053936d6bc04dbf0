using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Represents a message within a pdu container
    /// </summary>
    public interface IPduMessage : IParamObject, ISignalList, IPduMessageHeader
    {
        #region Operations
        /// <summary>
        /// Adds a signal to this message
        /// </summary>
        /// <param name="signal">signal to add</param>
        void AddSignal(IPduSignal signal);

        /// <summary>
        /// Removes a signal from this message
        /// </summary>
        /// <param name="signal">signal to remove</param>
        void RemoveSignal(IPduSignal signal);
        #endregion
    }
}
