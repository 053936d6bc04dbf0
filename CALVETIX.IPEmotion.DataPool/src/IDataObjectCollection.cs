using System.Collections.Generic;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Interface for data objects containing no direct access to its value (data)
    /// </summary>
    public interface IDataObjectCollection
    {
        /// <summary>
        /// property specifies the count of used signals / channels 
        /// </summary>
        int ChannelCount { get; }
        /// <summary>
        /// Enumerates the contained data objects; ChannelCount gives how many are used.
        /// </summary>
        IEnumerator<DataObject> GetEnumerator();	
    }
}
