using CALVETIX.Shared.Types;

namespace CALVETIX.Acquisition.Model
{
    /// <summary>
    /// Import signal from a Can/Can-FD dbc file.
    /// </summary>
    public interface ICanDBSignal : IImportedMultiplexedSignal
    {
        /// <summary>
        /// Get/sets the Can ID.
        /// </summary>
        uint CanID { get; set; }

        /// <summary>
        /// Adds a data filter for this signal.
        /// </summary>
        /// <param name="dataFilter">the data filter to add</param>
        void AddDataFilter(IDataFilter dataFilter);

        /// <summary>
        /// Removes a data filter from this signal.
        /// </summary>
        /// <param name="dataFilter">the data filter to remove</param>
        void RemoveDataFilter(IDataFilter dataFilter);

        /// <summary>
        /// Gets the data filters.
        /// </summary>
        IGenericParamObjectCollection<IDataFilter> DataFilters { get; }

        /// <summary>
        /// Get/sets the timeout.
        /// </summary>
        double Timeout { get; set; }

        /// <summary>
        /// Get/sets the update bit position.
        /// </summary>
        int UpdateBitPosition { get; set; }

        /// <summary>
        /// Gets/sets the signal defining the send condition by raw value (in chain expressions only the RAW value can be used)
        /// </summary>
        string SendConditions { get; set; }
    }
}
