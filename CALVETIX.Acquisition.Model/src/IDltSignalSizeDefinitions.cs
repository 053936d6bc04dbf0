namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Ordered collection of size definitions for DLT signals, accessed by index. Valid indexes run
    /// from 0 to GetEntryCount() - 1. AddEntryClone adds a copy based on the source object's
    /// values, so later edits to the source do not reach the new entry. Clear empties the
    /// collection and leaves it ready for new entries.
    /// </summary>
    public interface IDltSignalSizeDefinitions
    {
        /// <summary>
        /// Creates an empty standard value size description
        /// </summary>
        /// <returns></returns>
        IDltSignalSizeDefinition CreateNewEntry();

        /// <summary>
        /// adds a value size description, based on the values of the source value size description object
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        IDltSignalSizeDefinition AddEntryClone(IDltSignalSizeDefinition source);

        /// <summary>
        /// removes all value size description objects from the available collection
        /// </summary>
        void Clear();

        /// <summary>
        /// returns the amount of elements within the data collection
        /// </summary>
        /// <returns></returns>
        int GetEntryCount();

        /// <summary>
        /// returns a value size description at a fixed index within the collection
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        IDltSignalSizeDefinition GetEntry(int index);
    }
}
