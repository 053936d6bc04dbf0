namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Interface for all objects with signals
    /// </summary>
    public interface ISignalList
    {
        /// <summary>
        /// The signal lists
        /// </summary>
        /// <returns>Returns the signal list</returns>
        ISignalArray GetSignalList();

        /// <summary>
        /// Gets the active signal list
        /// </summary>
        /// <returns>Returns the active signal list</returns>
        ISignalArray GetActiveSignalList();
    }
}
