using CALVETIX.Shared.Model;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Import signal with array.
    /// </summary>
    public interface IArraySignal : ISignal
    {
        /// <summary>
        /// Doesn't have to be set for the xcp protocol. Not in XSD
        /// </summary>
        int ArrayIndex { get; set; }

        /// <summary>
        /// Read-only here; only ArrayIndex can be set through this interface.
        /// </summary>
        string SplittedName { get;}
    }
}
