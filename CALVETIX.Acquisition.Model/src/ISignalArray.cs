using System.Collections.Generic;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Base class for a Array of signals.
    /// </summary>
    public interface ISignalArray : IList<ISignal>
    {
        /// <summary>
        /// Adds range to list
        /// </summary>
        /// <param name="collection">Collection to copy</param>
        new void AddRange(IEnumerable<ISignal> collection);
    }
}
