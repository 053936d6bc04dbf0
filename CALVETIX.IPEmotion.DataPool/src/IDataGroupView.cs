using System.Drawing;
using CALVETIX.IPEmotion.Model;
using CALVETIX.Acquisition.Model;

namespace CALVETIX.IPEmotion.DataPool
{
    /// <summary>
    /// Interface describes grouped access to DataObjects
    /// </summary>
    public interface IDataGroupView : IDataObjectCollection
    {
        /// <summary>
        /// Name of the DataGroup
        /// </summary>
        string Name { get; }
        /// <summary>
        /// An image that visualizes the data group
        /// </summary>
        Image Symbol { get; }
        /// <summary>
        /// Determines whether the content of group is visible to the user or not 
        /// </summary>
        bool Expanded { get; set; }
    }
}
