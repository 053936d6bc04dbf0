using CALVETIX.Acquisition.Model;
namespace CALVETIX.Import.Handler
{
    /// <summary>
    /// Pairs a signal key with its data filter collection and an active flag, all set only by the
    /// constructor.
    /// </summary>
    internal class CanDbSignalWithFilter
    {
        /// <summary>
        /// Arguments are stored as given, without checks, so a null key or filter passes through
        /// unchanged.
        /// </summary>
        public CanDbSignalWithFilter(string key, IGenericParamObjectCollection<IDataFilter> filter, bool activeState)
        {
            SignalKey = key;
            DataFilter = filter;
            IsActive = activeState;
       }
        public string SignalKey { get; private set; }
        public IGenericParamObjectCollection<IDataFilter> DataFilter { get; private set; }

        public bool IsActive { get; private set; }
    }
}
