namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Special scaling type thats scales a engineering value to
    /// a integer double according to a value table. This table consists
    /// of several value text entries which define the engineering value range
    /// of type double to a display value. The entries do not need to be orderd
    /// by their engineering values
    /// </summary>
    /// <seealso cref="IAcquisitionParamObject" />
    /// <seealso cref="IScaling" />
    public interface IVTabScaling : IFactorOffsetScaling
    {
        /// <summary>
        /// Gets or sets the default text.
        /// </summary>
        /// <value>
        /// The default text.
        /// </value>
        string DefaultText { get; set; }

        /// <summary>
        /// Creates a new IVTabRangeEntry and fills it with default values
        /// </summary>
        /// <returns></returns>
        IVTabRangeEntry CreateNewEntry();

        /// <summary>
        /// Removes all items from the value table
        /// </summary>
        void Clear();

        /// <summary>
        /// Gets the number of value text entries in the value table
        /// </summary>
        /// <returns>The number of value text entries in the value table</returns>
        int GetEntryCount();

        /// <summary>
        /// Gets the value text entry at the specified index
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The value text entry at the specified index.</returns>
        IVTabRangeEntry GetEntry(int index);
    }
}
